using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: berry colors: wine, rose, plum, pink, dark wine and lilac, on white.
    /// </summary>
    public class StiStyleCoreXF25 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(150, 40, 90),
            Color.FromArgb(200, 90, 130),
            Color.FromArgb(110, 60, 140),
            Color.FromArgb(230, 150, 170),
            Color.FromArgb(80, 30, 60),
            Color.FromArgb(170, 120, 190)
        };
    }
}
