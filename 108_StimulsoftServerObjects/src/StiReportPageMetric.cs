/*
 * Describes one page's index, count, size, margins, segment counts, guid and bookmark so it can be
 * compared with another metric or with a live StiPage. ConvertToHInches rewrites the size and
 * margin values in place from the given unit. Comparisons are only meaningful when both sides are
 * in the same unit. Both Equals overloads compare the doubles after casting them to decimal and
 * compare the strings with ==.
 */
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Server.Objects
{
    public class StiReportPageMetric
    {
        #region Properties
        public int PageIndex { get; set; }

        public int PageCount { get; set; }

        public double PageWidth { get; set; }

        public double PageHeight { get; set; }

        public double MarginLeft { get; set; }

        public double MarginRight { get; set; }

        public double MarginTop { get; set; }

        public double MarginBottom { get; set; }

        public int SegmentPerWidth { get; set; }

        public int SegmentPerHeight { get; set; }

        public string Guid { get; set; }

        public string Bookmark { get; set; }
        #endregion

        #region Methods
        public void ConvertToHInches(StiUnit fromUnit)
        {
            // Converts in place, so calling it twice applies the conversion twice. PageIndex,
            // PageCount and the segment counts are not changed.
            PageWidth = fromUnit.ConvertToHInches(PageWidth);
            PageHeight = fromUnit.ConvertToHInches(PageHeight);
            MarginLeft = fromUnit.ConvertToHInches(MarginLeft);
            MarginRight = fromUnit.ConvertToHInches(MarginRight);
            MarginTop = fromUnit.ConvertToHInches(MarginTop);
            MarginBottom = fromUnit.ConvertToHInches(MarginBottom);
        }
        #endregion

        #region Methods.override
        public override bool Equals(object obj)
        {
            StiReportPageMetric page = obj as StiReportPageMetric;

            // Sizes and margins are compared as decimals. The guid and bookmark use string ==,
            // which is ordinal and treats two nulls as equal.
            return
                this.PageIndex == page.PageIndex &&
                this.PageCount == page.PageCount &&
                (decimal) this.PageWidth == (decimal) page.PageWidth &&
                (decimal) this.PageHeight == (decimal) page.PageHeight &&
                (decimal) this.MarginLeft == (decimal) page.MarginLeft &&
                (decimal) this.MarginRight == (decimal) page.MarginRight &&
                (decimal) this.MarginTop == (decimal) page.MarginTop &&
                (decimal) this.MarginBottom == (decimal) page.MarginBottom &&
                this.SegmentPerWidth == page.SegmentPerWidth &&
                this.SegmentPerHeight == page.SegmentPerHeight &&
                this.Guid == page.Guid &&
                this.Bookmark == page.Bookmark;
        }

        /// <summary>
        /// Compares against a page directly. PageIndex and PageCount play no part, and margins come
        /// from page.Margins. A missing page bookmark becomes a null string through ?., so it
        /// matches a metric whose Bookmark is null.
        /// </summary>
        public bool Equals(StiPage page)
        {
            return
                (decimal) this.PageWidth == (decimal) page.PageWidth &&
                (decimal) this.PageHeight == (decimal) page.PageHeight &&
                (decimal) this.MarginLeft == (decimal) page.Margins.Left &&
                (decimal) this.MarginRight == (decimal) page.Margins.Right &&
                (decimal) this.MarginTop == (decimal) page.Margins.Top &&
                (decimal) this.MarginBottom == (decimal) page.Margins.Bottom &&
                this.SegmentPerWidth == page.SegmentPerWidth &&
                this.SegmentPerHeight == page.SegmentPerHeight &&
                this.Guid == page.Guid &&
                this.Bookmark == page.Bookmark?.Value;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
