/*
 * Holds the size, margins, segment counts, position and identifiers of one report page as plain
 * values, so they can be compared with another metric or with a StiPage. ConvertToHInches rewrites
 * the length fields in place, and both Equals overloads compare doubles after casting them to
 * decimal.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using System;

namespace Stimulsoft.Server.Reports.Objects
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
        /// <summary>
        /// Converts only the six length fields; PageIndex, PageCount, the segment counts, Guid and
        /// Bookmark stay untouched. Each call converts whatever is stored, so calling it twice
        /// converts twice, and fromUnit must be the unit the values are currently in.
        /// </summary>
        public void ConvertToHInches(StiUnit fromUnit)
        {
            this.PageWidth = fromUnit.ConvertToHInches(this.PageWidth);
            this.PageHeight = fromUnit.ConvertToHInches(this.PageHeight);

            this.MarginLeft = fromUnit.ConvertToHInches(this.MarginLeft);
            this.MarginRight = fromUnit.ConvertToHInches(this.MarginRight);
            this.MarginTop = fromUnit.ConvertToHInches(this.MarginTop);
            this.MarginBottom = fromUnit.ConvertToHInches(this.MarginBottom);
        }

        public override bool Equals(object obj)
        {
            var metric = obj as StiReportPageMetric;
            if (metric == null) return false;

            // Casting each double to decimal rounds it to about 15 significant digits, so 0.1 +
            // 0.2 (stored as 0.30000000000000004) and 0.3 compare equal here. A NaN or infinite
            // dimension makes the cast throw OverflowException instead of returning false.
            return this.PageIndex == metric.PageIndex && this.PageCount == metric.PageCount &&
                (decimal)this.PageWidth == (decimal)metric.PageWidth && (decimal)this.PageHeight == (decimal)metric.PageHeight &&
                (decimal)this.MarginLeft == (decimal)metric.MarginLeft && (decimal)this.MarginRight == (decimal)metric.MarginRight &&
                (decimal)this.MarginTop == (decimal)metric.MarginTop && (decimal)this.MarginBottom == (decimal)metric.MarginBottom &&
                this.SegmentPerWidth == metric.SegmentPerWidth && this.SegmentPerHeight == metric.SegmentPerHeight &&
                this.Guid == metric.Guid && this.Bookmark == metric.Bookmark;
        }

        public bool Equals(StiPage page)
        {
            // Compares only the fields a StiPage offers here, skipping PageIndex and PageCount. No
            // unit conversion happens, so the metric must already hold values in the page's unit;
            // a null page throws NullReferenceException on the first access.
            return (decimal)this.PageWidth == (decimal)page.PageWidth && (decimal)this.PageHeight == (decimal)page.PageHeight &&
                (decimal)this.MarginLeft == (decimal)page.Margins.Left && (decimal)this.MarginRight == (decimal)page.Margins.Right &&
                (decimal)this.MarginTop == (decimal)page.Margins.Top && (decimal)this.MarginBottom == (decimal)page.Margins.Bottom &&
                this.SegmentPerWidth == page.SegmentPerWidth && this.SegmentPerHeight == page.SegmentPerHeight &&
                this.Guid == page.Guid && this.Bookmark == (string)page.Bookmark;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
