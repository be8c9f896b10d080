using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// On a round scale: the value at each major step.
    /// </summary>
    public class StiRadialTickLabelMajor : StiTickLabelBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        protected override List<KeyValuePair<float, string>> GetOwnValues()
        {
            return GetIntervalValues(false, TextFormat);
        }
    }
}
