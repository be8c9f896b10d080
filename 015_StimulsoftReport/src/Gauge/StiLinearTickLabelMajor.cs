using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a straight scale: the value at each major step.
    /// </summary>
    public class StiLinearTickLabelMajor : StiTickLabelBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(false, TextFormat);
        }
    }
}
