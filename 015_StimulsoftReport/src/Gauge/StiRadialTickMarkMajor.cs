using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a round scale: a tick mark at each major step of the value.
    /// </summary>
    public class StiRadialTickMarkMajor : StiTickMarkBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(false, null);
        }
    }
}
