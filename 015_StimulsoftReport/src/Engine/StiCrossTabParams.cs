using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Where a laid-out cross-tab is rendered: the first column and row of its grid to place, the container that takes
    /// the cells and the rectangle at whose corner they start.
    /// </summary>
    public class StiCrossTabParams
    {
        public int StartColumn { get; set; }

        public int StartRow { get; set; }

        public StiContainer DestinationContainer { get; set; }

        public RectangleM DestinationRectangle { get; set; }

        /// <summary>
        /// Gets or sets whether the cells stay on the page as it is (the page gets no segments for cells beyond it).
        /// </summary>
        public bool ForceNoBreak { get; set; }
    }
}
