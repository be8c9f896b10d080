using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: sea colors: deep blue, teal, sea green, navy, sky and dark cyan, on white.
    /// </summary>
    public class StiStyleCoreXF24 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(20, 90, 140),
            Color.FromArgb(40, 150, 170),
            Color.FromArgb(90, 180, 150),
            Color.FromArgb(10, 60, 90),
            Color.FromArgb(120, 170, 210),
            Color.FromArgb(60, 120, 110)
        };
    }
}
