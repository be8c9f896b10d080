using System.Drawing.Printing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Helps the designer to fit a page to a paper.
    /// </summary>
    public static class StiPageHelper
    {
        #region Methods
        /// <summary>
        /// Returns the size of the paper in the units of the page, turned as the page is (a landscape page takes the
        /// long side as its width).
        /// </summary>
        public static SizeD GetPaperSize(StiPage page, PaperSize paperSize)
        {
            var width = page.Unit.ConvertFromHInches((double)paperSize.Width);
            var height = page.Unit.ConvertFromHInches((double)paperSize.Height);

            return page.Orientation == StiPageOrientation.Landscape
                ? new SizeD(height, width)
                : new SizeD(width, height);
        }
        #endregion
    }
}
