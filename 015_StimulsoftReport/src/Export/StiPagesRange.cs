#region Using directives
using System;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The pages that an export or a print takes: all pages, the current page, or the pages that a
    /// text such as "1-3, 5" names (numbers from 1).
    /// </summary>
    public sealed class StiPagesRange
    {
        #region Properties.Static
        /// <summary>
        /// Gets a new range of all pages.
        /// </summary>
        public static StiPagesRange All => new StiPagesRange();
        #endregion

        #region Properties
        public StiRangeType RangeType { get; set; } = StiRangeType.All;

        /// <summary>
        /// Gets or sets the page numbers and ranges of numbers (from 1), separated by commas or
        /// semicolons, that the Pages range takes: "1-3, 5".
        /// </summary>
        public string PageRanges { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the index (from 0) of the page that the CurrentPage range takes.
        /// </summary>
        public int CurrentPage { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the indexes (from 0) of the pages of the range, in order, among pageCount pages;
        /// numbers past the last page are left out.
        /// </summary>
        public List<int> GetSelectedPageIndexes(int pageCount)
        {
            var indexes = new List<int>();
            switch (RangeType)
            {
                case StiRangeType.CurrentPage:
                    if (CurrentPage >= 0 && CurrentPage < pageCount)
                        indexes.Add(CurrentPage);
                    break;

                case StiRangeType.Pages:
                    var selected = new SortedSet<int>();
                    foreach (var part in (PageRanges ?? string.Empty).Split(',', ';'))
                    {
                        var item = part.Trim();
                        if (item.Length == 0) continue;

                        var dash = item.IndexOf('-');
                        int from, to;
                        if (dash < 0)
                        {
                            if (!int.TryParse(item, out from)) continue;
                            to = from;
                        }
                        else
                        {
                            if (!int.TryParse(item.Substring(0, dash).Trim(), out from)) continue;
                            // "3-" runs to the last page.
                            var end = item.Substring(dash + 1).Trim();
                            if (end.Length == 0) to = pageCount;
                            else if (!int.TryParse(end, out to)) continue;
                        }

                        for (var number = Math.Max(1, Math.Min(from, to)); number <= Math.Min(pageCount, Math.Max(from, to)); number++)
                            selected.Add(number - 1);
                    }
                    indexes.AddRange(selected);
                    break;

                default:
                    for (var index = 0; index < pageCount; index++)
                        indexes.Add(index);
                    break;
            }
            return indexes;
        }

        /// <summary>
        /// Returns the pages of the range, in order.
        /// </summary>
        public List<StiPage> GetSelectedPages(StiPagesCollection pages)
        {
            var result = new List<StiPage>();
            foreach (var index in GetSelectedPageIndexes(pages.Count))
                result.Add(pages[index]);
            return result;
        }
        #endregion

        /// <summary>
        /// Creates a range of all pages.
        /// </summary>
        public StiPagesRange()
        {
        }

        /// <summary>
        /// Creates a range of the page with the index (from 0).
        /// </summary>
        public StiPagesRange(int currentPage)
            : this(StiRangeType.CurrentPage, string.Empty, currentPage)
        {
        }

        /// <summary>
        /// Creates a range of the pages that the text names ("1-3, 5"); an empty text takes all pages.
        /// </summary>
        public StiPagesRange(string pageRanges)
            : this(string.IsNullOrWhiteSpace(pageRanges) ? StiRangeType.All : StiRangeType.Pages, pageRanges, 0)
        {
        }

        public StiPagesRange(StiRangeType rangeType, string pageRanges, int currentPage)
        {
            this.RangeType = rangeType;
            this.PageRanges = pageRanges ?? string.Empty;
            this.CurrentPage = currentPage;
        }
    }
}
