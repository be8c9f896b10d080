/*
 * Holds one gauge with its series label, its computed value and an optional target; Value and
 * Target are settable only within the assembly.
 */
#region Usings
using Stimulsoft.Report.Gauge;
#endregion

namespace Stimulsoft.Dashboard.Visuals.Gauge
{
    public class StiGaugeIteration
    {
        #region Methods
        public StiGauge Gauge { get; set; }

        public string Series { get; set; }

        public decimal Value { get; internal set; }

        public decimal? Target { get; internal set; }
        #endregion
    }
}
