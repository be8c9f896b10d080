using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: sand and slate in turn, on white.
    /// </summary>
    public class StiStyleCoreXF33 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(200, 170, 120),
            Color.FromArgb(90, 100, 110),
            Color.FromArgb(230, 210, 170),
            Color.FromArgb(60, 70, 80),
            Color.FromArgb(160, 130, 90),
            Color.FromArgb(130, 140, 150)
        };
    }
}
