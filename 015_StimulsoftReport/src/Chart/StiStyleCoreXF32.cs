using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: pastels: pale blue, peach, mint, cream, lavender and pale teal, on white.
    /// </summary>
    public class StiStyleCoreXF32 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(160, 200, 230),
            Color.FromArgb(240, 180, 160),
            Color.FromArgb(180, 220, 170),
            Color.FromArgb(240, 220, 150),
            Color.FromArgb(210, 180, 220),
            Color.FromArgb(170, 210, 210)
        };
    }
}
