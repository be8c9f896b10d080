using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a straight scale: the value at each minor step between the major ones.
    /// </summary>
    public class StiLinearTickLabelMinor : StiTickLabelBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(true, TextFormat);
        }

        public StiLinearTickLabelMinor()
        {
            Font = new Font("Arial", 7);
        }
    }
}
