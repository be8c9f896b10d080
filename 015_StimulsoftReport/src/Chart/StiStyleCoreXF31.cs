using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: warm and cool colors in turn: red, blue, yellow, green, violet and grey, on white.
    /// </summary>
    public class StiStyleCoreXF31 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(220, 60, 60),
            Color.FromArgb(60, 110, 200),
            Color.FromArgb(240, 180, 50),
            Color.FromArgb(70, 170, 120),
            Color.FromArgb(150, 80, 180),
            Color.FromArgb(90, 90, 90)
        };
    }
}
