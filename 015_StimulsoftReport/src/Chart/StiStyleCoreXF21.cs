using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: earth tones: brown, olive, tan, slate, brick and taupe, on white.
    /// </summary>
    public class StiStyleCoreXF21 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(139, 94, 60),
            Color.FromArgb(96, 128, 56),
            Color.FromArgb(196, 148, 84),
            Color.FromArgb(70, 90, 110),
            Color.FromArgb(170, 80, 60),
            Color.FromArgb(120, 110, 90)
        };
    }
}
