/*
 * One indicator data point: its series name, value and optional target.
 */
#region Using directives

#endregion

namespace Stimulsoft.Dashboard.Visuals.Indicator
{
    public class StiIndicatorIteration
    {
        public string Series { get; set; }
        public decimal Value { get; set; }
        public decimal? Target { get; set; }
    }
}
