/*
 * Holds one Width and Height for a run of page indices from StartIndex to EndIndex, with in-place
 * unit conversion of the two sizes.
 */
using Stimulsoft.Report.Units;

namespace Stimulsoft.Server.Reports.Objects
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
            // Ignores both indices and compares through decimal, so double noise beyond about 15
            // significant digits does not make two ranges differ.
            return (decimal)this.Width == (decimal)range.Width && (decimal)this.Height == (decimal)range.Height;
        }

        public void ConvertToHInches(StiUnit fromUnit)
        {
            this.Width = fromUnit.ConvertToHInches(this.Width);
            this.Height = fromUnit.ConvertToHInches(this.Height);
        }
        #endregion
    }
}
