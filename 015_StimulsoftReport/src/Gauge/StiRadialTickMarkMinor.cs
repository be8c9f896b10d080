using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a round scale: a tick mark at each minor step between the major ones.
    /// </summary>
    public class StiRadialTickMarkMinor : StiTickMarkBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(true, null);
        }

        public StiRadialTickMarkMinor()
        {
            RelativeWidth = 0.025f; RelativeHeight = 0.008f;
        }
    }
}
