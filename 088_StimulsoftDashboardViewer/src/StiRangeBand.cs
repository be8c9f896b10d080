using System.Drawing;

namespace Stimulsoft.Dashboard.Viewer
{
    /// <summary>
    /// A horizontal slice of a dashboard between two edges of its elements: its place in the design (Original...) and
    /// the place the viewer gives it (Top, Bottom). A fixed band keeps its design height.
    /// </summary>
    public class StiRangeBand
    {
        #region Properties
        public int OriginalTop { get; }

        public int OriginalBottom { get; }

        public int OriginalHeight => OriginalBottom - OriginalTop;

        public int Height => OriginalHeight;

        public int Top { get; set; }

        public int Bottom { get; set; }

        public bool IsFixed { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// True where the band crosses the rectangle (of an element, in design units).
        /// </summary>
        public bool Intersect(Rectangle rect)
        {
            return rect.Top < OriginalBottom && rect.Bottom > OriginalTop;
        }
        #endregion

        public StiRangeBand(int top, int bottom)
        {
            OriginalTop = top;
            OriginalBottom = bottom;
            Top = top;
            Bottom = bottom;
        }
    }
}
