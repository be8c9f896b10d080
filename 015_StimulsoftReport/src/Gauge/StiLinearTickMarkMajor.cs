using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a straight scale: a tick mark at each major step of the value.
    /// </summary>
    public class StiLinearTickMarkMajor : StiTickMarkBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(false, null);
        }
    }
}
