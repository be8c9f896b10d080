/*
 * Horizontal interlacing for a chart, whose color-and-visibility constructor is registered as
 * "InterlacingHor" and passes both values to the base class.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public class StiHorChartInterlacing : StiChartInterlacing
    {
        #region Methods

        public StiHorChartInterlacing()
        {
        }

        [StiUniversalConstructor("InterlacingHor")]
        public StiHorChartInterlacing(global::System.Drawing.Color color, bool visible) : base(color, visible)
        {
        }

        #endregion Methods
    }
}
