using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The first chart style: blue, orange, grey, gold and green series on white.
    /// </summary>
    public class StiStyleCoreXF01 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(68, 114, 196),
            Color.FromArgb(237, 125, 49),
            Color.FromArgb(165, 165, 165),
            Color.FromArgb(255, 192, 0),
            Color.FromArgb(91, 155, 213),
            Color.FromArgb(112, 173, 71)
        };
    }
}
