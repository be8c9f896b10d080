using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A chart style of the styles tab of the chart form: autumn colors: rust, amber, dark red, ochre, brown and straw, on white.
    /// </summary>
    public class StiStyleCoreXF26 : StiStyleCoreXF
    {
        public override Color[] StyleColors => new[]
        {
            Color.FromArgb(200, 80, 30),
            Color.FromArgb(230, 160, 40),
            Color.FromArgb(150, 50, 40),
            Color.FromArgb(190, 130, 70),
            Color.FromArgb(110, 80, 40),
            Color.FromArgb(240, 200, 110)
        };
    }
}
