/*
 * Records a run of pages, from StartIndex to EndIndex, that share one width and height. It offers
 * a unit conversion for the size and a check for equal size against another range.
 */
using Stimulsoft.Report.Units;

namespace Stimulsoft.Server.Objects
{
    public class StiReportPageMetricRange
    {
        #region Properties
        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
        #endregion

        #region Methods
        public bool IsWidthHeightSame(StiReportPageMetricRange range)
        {
            // Only the size is compared, as decimals. Two ranges at different page positions with,
            // for example, 827 by 1169 on both sides count as the same.
            return
                (decimal) this.Width == (decimal) range.Width &&
                (decimal) this.Height == (decimal) range.Height;
        }

        public void ConvertToHInches(StiUnit fromUnit)
        {
            // Converts in place, so both values must still be in fromUnit. The indexes are left as
            // they are.
            Width = fromUnit.ConvertToHInches(Width);
            Height = fromUnit.ConvertToHInches(Height);
        }
        #endregion
    }
}
