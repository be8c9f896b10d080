using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a straight scale: a tick mark at each minor step between the major ones.
    /// </summary>
    public class StiLinearTickMarkMinor : StiTickMarkBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(true, null);
        }

        public StiLinearTickMarkMinor()
        {
            RelativeWidth = 0.025f; RelativeHeight = 0.008f;
        }
    }
}
