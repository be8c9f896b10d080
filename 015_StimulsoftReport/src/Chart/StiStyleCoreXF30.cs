using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: greens of a forest, dark to pale, on white.
    /// </summary>
    public class StiStyleCoreXF30 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(34, 100, 60),
            Color.FromArgb(70, 140, 80),
            Color.FromArgb(120, 170, 90),
            Color.FromArgb(170, 200, 120),
            Color.FromArgb(20, 70, 50),
            Color.FromArgb(100, 130, 60)
        };
    }
}
