using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The flat chart style that the dashboards and the sankey series fall back on: strong colors on white.
    /// </summary>
    public class StiStyleCoreXF29 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(35, 154, 218),
            Color.FromArgb(236, 85, 66),
            Color.FromArgb(143, 189, 65),
            Color.FromArgb(251, 177, 37),
            Color.FromArgb(123, 90, 172),
            Color.FromArgb(27, 188, 156)
        };

        public override System.Drawing.Color ChartAreaBorderColor => Color.Transparent;

        public override Dashboard.StiElementStyleIdent StyleIdent => Dashboard.StiElementStyleIdent.AliceBlue;

        public override bool AllowDashboard => true;
    }
}
