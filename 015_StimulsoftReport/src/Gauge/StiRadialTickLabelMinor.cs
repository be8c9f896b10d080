using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a round scale: the value at each minor step between the major ones.
    /// </summary>
    public class StiRadialTickLabelMinor : StiTickLabelBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(true, TextFormat);
        }

        public StiRadialTickLabelMinor()
        {
            Font = new Font("Arial", 7);
        }
    }
}
