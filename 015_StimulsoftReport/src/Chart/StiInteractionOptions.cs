using System;
using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Carries a mouse interaction to the chart geoms and brings back what they ask of the viewer:
    /// redraw the chart, call again after RecallTime, follow a hyperlink, show a tooltip.
    /// </summary>
    public class StiInteractionOptions
    {
        #region Properties
        /// <summary>
        /// The mouse position relative to the chart.
        /// </summary>
        public PointF MousePoint { get; set; }

        public bool SelectOnClick { get; set; }

        /// <summary>
        /// Set by a geom when the chart must be drawn again.
        /// </summary>
        public bool UpdateContext { get; set; }

        public bool RecallEvent { get; set; }

        public TimeSpan RecallTime { get; set; }

        /// <summary>
        /// True when the call comes from the viewer's recall timer.
        /// </summary>
        public bool IsRecalled { get; set; }

        public string InteractionToolTip { get; set; }

        public string InteractionHyperlink { get; set; }

        public StiSeriesInteractionData SeriesInteractionData { get; set; }
        #endregion
    }
}
