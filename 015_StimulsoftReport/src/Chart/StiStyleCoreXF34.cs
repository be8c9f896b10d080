using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: bright colors: azure, orange, green, crimson, violet and gold, on white.
    /// </summary>
    public class StiStyleCoreXF34 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(0, 150, 220),
            Color.FromArgb(250, 100, 0),
            Color.FromArgb(0, 180, 90),
            Color.FromArgb(230, 30, 100),
            Color.FromArgb(120, 60, 200),
            Color.FromArgb(250, 200, 0)
        };
    }
}
