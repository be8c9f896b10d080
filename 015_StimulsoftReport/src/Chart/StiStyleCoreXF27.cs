using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: shades of one grey blue, from dark to light, on white.
    /// </summary>
    public class StiStyleCoreXF27 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(50, 70, 100),
            Color.FromArgb(80, 105, 140),
            Color.FromArgb(115, 140, 175),
            Color.FromArgb(150, 175, 205),
            Color.FromArgb(185, 205, 230),
            Color.FromArgb(30, 45, 70)
        };
    }
}
