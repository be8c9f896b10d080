using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine.Aggregates;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// The rendering state of one report: renders the pages of the template into the rendered pages of the report
    /// (interpretation mode: the expressions are evaluated by StiParser).
    /// </summary>
    public partial class StiEngine
    {
        #region Properties
        /// <summary>
        /// The report rendered by this engine.
        /// </summary>
        public StiReport Report { get; }

        /// <summary>
        /// Gets what the parser keeps of the expressions it rewrote while the report renders (by a key of the caller's).
        /// </summary>
        public System.Collections.Hashtable ParserConversionStore { get; } = new System.Collections.Hashtable();

        /// <summary>
        /// Totals registered for interpretation mode; null until the first one is registered.
        /// </summary>
        public StiAggregatesRegistry AggregatesRegistry { get; set; }

        /// <summary>
        /// The number (from 1) of the column in which the row of a data band with columns is placed; 1 for other bands.
        /// </summary>
        public int Column { get; private set; } = 1;
        #endregion

        #region Fields
        private StiPage templatePage;
        private bool titleBeforeHeader;
        private StiPage renderedPage;
        private double currentY;
        private double freeBottom;
        private double firstFreeY;
        private List<StiBand> pageHeaders;
        private List<StiBand> pageFooters;
        private float? pendingBreak;
        private StiBand lastColumnBand;
        private StiComponent lastColumnCopy;
        private int column;
        private int rowInColumn;
        private double columnTop;
        private int pageColumn;
        private double pageColumnTop;
        private readonly Dictionary<StiGroupHeaderBand, int[]> groupRows = new Dictionary<StiGroupHeaderBand, int[]>();
        private readonly Dictionary<StiDataBand, int> groupFirstRows = new Dictionary<StiDataBand, int>();
        private readonly List<int> pageCounts = new List<int>();
        private int[] lastPageCounts = new int[0];
        private readonly Dictionary<StiDataBand, int[]> pageRows = new Dictionary<StiDataBand, int[]>();
        private readonly List<StiBand> repeatedHeaders = new List<StiBand>();
        private readonly List<KeyValuePair<StiSimpleText, StiSimpleText>> pageEndTexts = new List<KeyValuePair<StiSimpleText, StiSimpleText>>();
        private readonly List<KeyValuePair<StiSimpleText, StiSimpleText>> reportEndTexts = new List<KeyValuePair<StiSimpleText, StiSimpleText>>();
        private readonly List<KeyValuePair<Chart.StiChart, Chart.StiChart>> reportEndCharts = new List<KeyValuePair<Chart.StiChart, Chart.StiChart>>();
        private readonly HashSet<StiBand> printedBands = new HashSet<StiBand>();
        private readonly Dictionary<StiComponent, StiParserParameters> registeredTexts = new Dictionary<StiComponent, StiParserParameters>();
        private readonly Dictionary<StiComponent, KeyValuePair<StiBand, int>> placedBands = new Dictionary<StiComponent, KeyValuePair<StiBand, int>>();
        private StiComponent keepFirst;
        private StiComponent keepWhole;
        private StiComponent lastRowCopy;
        private List<(string Text, int Page, int Level)> contentsEntries = new List<(string Text, int Page, int Level)>();
        #endregion

        #region Methods
        /// <summary>
        /// The rows (first and last position in its data band) of the group of the header that is being rendered;
        /// the totals of its group header and footer run over them. False when the group is not being rendered.
        /// </summary>
        public bool TryGetGroupRows(StiGroupHeaderBand groupHeader, out int firstRow, out int lastRow)
        {
            firstRow = lastRow = -1;
            if (groupHeader == null || !groupRows.TryGetValue(groupHeader, out var rows) || rows[1] < rows[0])
                return false;

            firstRow = rows[0];
            lastRow = rows[1];
            return true;
        }

        /// <summary>
        /// The number (from 1) of the current row of the data band within its innermost group; for a band without
        /// groups, its row number.
        /// </summary>
        public int GetGroupLine(StiDataBand dataBand)
        {
            groupFirstRows.TryGetValue(dataBand, out var firstRow);
            return dataBand.Position - firstRow + 1;
        }

        /// <summary>
        /// The rows (first and last position) of the data band placed on the page that is being rendered; the page
        /// totals run over them. Without rows on the page the last row is before the first.
        /// </summary>
        public bool TryGetPageRows(StiDataBand dataBand, out int firstRow, out int lastRow)
        {
            firstRow = 0;
            lastRow = -1;
            if (dataBand != null && pageRows.TryGetValue(dataBand, out var rows))
            {
                firstRow = rows[0];
                lastRow = rows[1];
            }
            return renderedPage != null;
        }

        /// <summary>
        /// Renders every page of the template into Report.RenderedPages.
        /// </summary>
        public void Render()
        {
            Report.InvokeBeginRender();
            RegisterTotals();

            Report.TotalPageCount = Report.TotalPageCountThrough = 0;
            lastPageCounts = new int[0];
            contentsEntries.Clear();
            RenderPages();

            // A text that shows the number of pages (or whether its page is the last) needs a second pass, which knows
            // that number: the pages of the whole report and of each numbering of the first pass. A table of contents
            // lists the bookmarks on the pages where the pass before placed them; its lines move them, so the passes
            // go on (three at most) until they stay.
            var usesTotal = UsesTotalPageCount();
            var contents = Report.GetComponents().OfType<StiTableOfContents>().FirstOrDefault(t => t.Enabled);
            for (var pass = 0; pass < 3; pass++)
            {
                var entries = contents == null ? contentsEntries : ReadContents();
                if (!(usesTotal && pass == 0) && entries.SequenceEqual(contentsEntries)) break;

                contentsEntries = entries;
                lastPageCounts = usesTotal ? pageCounts.ToArray() : lastPageCounts;
                Report.TotalPageCountThrough = usesTotal ? Report.RenderedPages.Count : 0;
                RenderPages();
            }

            // The report keeps the pages up to the one where it asks the rendering to stop (StopBeforePage; 0: all).
            if (Report.StopBeforePage > 0)
            {
                while (Report.RenderedPages.Count > Report.StopBeforePage)
                    Report.RenderedPages.RemoveAt(Report.RenderedPages.Count - 1);
            }

            Report.TotalPageCount = Report.TotalPageCountThrough = Report.RenderedPages.Count;
            foreach (var pair in reportEndTexts)
                EvaluateText(pair.Key, pair.Value);
            foreach (var pair in reportEndCharts)
                StiChartV2Builder.RenderSeries(pair.Key, pair.Value);

            // The bands gave their data sources the rows they walk (filtered, sorted, the details of a row); the totals
            // of the summary and of the texts above run over those rows. The sources now walk their own rows again.
            foreach (var dataBand in Report.GetComponents().OfType<StiDataBand>())
                dataBand.DataSource?.ResetDetails();

            StiAggregatesHelper.Clear(Report);
            Report.InvokeEndRender();
        }

        /// <summary>
        /// Registers the totals of the texts with the aggregates registry (when the options turn it on); such a text
        /// is evaluated with the parser that compiled it, so that its totals are read from the registry.
        /// </summary>
        private void RegisterTotals()
        {
            if (!StiAggregatesHelper.IsEnabled(Report)) return;

            foreach (StiComponent comp in Report.GetComponents())
            {
                if (comp is StiText text)
                    StiAggregatesHelper.Register(Report, text);
            }

            foreach (var item in AggregatesRegistry?.Items ?? new List<StiAggregateItem>())
                registeredTexts[item.Owner] = new StiParserParameters { Parser = item.Parser };
        }

        private void RenderPages()
        {
            Report.RenderedPages.Clear();
            Report.PageNumber = 0;
            pageCounts.Clear();
            printedBands.Clear();
            reportEndTexts.Clear();
            reportEndCharts.Clear();
            placedBands.Clear();
            collapsingIndexes.Clear();
            keepFirst = keepWhole = lastRowCopy = null;

            var pageIndex = 0;
            foreach (StiPage page in Report.Pages)
            {
                Report.ProgressOfRendering = 100 * pageIndex++ / Math.Max(1, Report.Pages.Count);
                if (page.Enabled && !(page is Dialogs.StiForm) && StiSubReport.GetSubReportForPage(page) == null)
                    RenderPage(page);
            }
            Report.ProgressOfRendering = 100;
        }

        private bool UsesTotalPageCount()
        {
            foreach (StiPage page in Report.Pages)
            {
                if (UsesTotalPageCount(page)) return true;
            }
            return false;
        }

        private static bool UsesTotalPageCount(StiComponent comp)
        {
            if (comp is StiSimpleText text && text.Text?.Value != null && Regex.IsMatch(text.Text.Value, "TotalPageCount|IsLastPage|PageNofM"))
                return true;

            if (comp is StiContainer cont)
            {
                foreach (StiComponent child in cont.Components)
                {
                    if (UsesTotalPageCount(child)) return true;
                }
            }
            return false;
        }

        private void RenderPage(StiPage page)
        {
            templatePage = page;
            pageHeaders = new List<StiBand>();
            pageFooters = new List<StiBand>();

            foreach (StiComponent comp in page.Components)
            {
                if (comp is StiPageHeaderBand header && header.Enabled) pageHeaders.Add(header);
                else if (comp is StiPageFooterBand footer && footer.Enabled) pageFooters.Add(footer);
            }

            page.InvokeBeginRender();
            titleBeforeHeader = page.TitleBeforeHeader;
            if (page.ResetPageNumber) Report.PageNumber = 0;
            NewPage();
            RenderContainer(page);
            FinishPage();
            page.InvokeEndRender();
        }

        /// <summary>
        /// Renders the bands of a page (or of the page of a sub-report): the report title first, the data bands
        /// without master with their headers, footers, groups and details, the other components, the summary last.
        /// </summary>
        private void RenderContainer(StiContainer container)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (comp is StiReportTitleBand title)
                    RenderBand(title);
            }

            // With TitleBeforeHeader the page headers of the first page come below the report title.
            if (titleBeforeHeader && container == templatePage)
            {
                titleBeforeHeader = false;
                PlacePageHeaders();
            }

            // A table puts its bands in its place while it is rendered, so the components are walked as they were.
            foreach (StiComponent comp in container.Components.Cast<StiComponent>().ToList())
            {
                if (!comp.Enabled) continue;

                if (comp is Components.Table.StiTable table)
                    RenderTable(table);

                else if (comp is StiTableOfContents tableOfContents && tableOfContents.IsFirstInReport)
                    RenderTableOfContents(tableOfContents);

                else if (comp is StiDataBand dataBand && dataBand.MasterComponent == null)
                    RenderDataBand(dataBand);

                else if (!(comp is StiBand))
                    renderedPage.Components.Add(CreateCopy(comp));
            }

            foreach (StiComponent comp in container.Components)
            {
                if (comp is StiReportSummaryBand summary)
                {
                    // A summary kept together with the data does not begin a page without the last row.
                    if (summary.KeepReportSummaryTogether) keepFirst = lastRowCopy;
                    RenderBand(summary);
                    keepFirst = null;
                }
            }
        }

        /// <summary>
        /// Renders the rows of a data band with its headers, footers, groups and detail bands.
        /// </summary>
        private void RenderDataBand(StiDataBand dataBand)
        {
            var comps = dataBand.Parent.Components;
            var index = comps.IndexOf(dataBand);

            var headers = new List<StiHeaderBand>();
            var groupHeaders = new List<StiGroupHeaderBand>();
            for (var i = index - 1; i >= 0; i--)
            {
                if (comps[i] is StiHeaderBand header) headers.Insert(0, header);
                else if (comps[i] is StiGroupHeaderBand groupHeader) groupHeaders.Insert(0, groupHeader);
                else if (comps[i] is StiBand && !(comps[i] is StiChildBand)) break;
            }

            var footers = new List<StiFooterBand>();
            var groupFooters = new List<StiGroupFooterBand>();
            for (var i = index + 1; i < comps.Count; i++)
            {
                if (comps[i] is StiFooterBand footer) footers.Add(footer);
                else if (comps[i] is StiGroupFooterBand groupFooter) groupFooters.Add(groupFooter);
                else if (comps[i] is StiBand && !(comps[i] is StiChildBand)) break;
            }

            // The first group footer closes the innermost group.
            var groupFootersOfHeaders = new StiGroupFooterBand[groupHeaders.Count];
            for (var i = 0; i < groupFooters.Count && i < groupHeaders.Count; i++)
                groupFootersOfHeaders[groupHeaders.Count - 1 - i] = groupFooters[i];

            // A detail walks the rows of the current master row, a band without master all rows of its data.
            if (dataBand.MasterComponent is StiDataBand && !string.IsNullOrEmpty(dataBand.DataRelationName))
                dataBand.DataSource?.SetDetails(dataBand.DataRelationName);
            else
                dataBand.DataSource?.ResetDetails();

            var keys = PrepareRows(dataBand, groupHeaders);
            dataBand.First();
            if (keys.Count == 0)
            {
                foreach (var header in headers)
                {
                    if (header.PrintIfEmpty) RenderBand(header);
                }
                foreach (var footer in footers)
                {
                    if (footer.PrintIfEmpty) RenderBand(footer);
                }
                dataBand.IsEof = false;
                return;
            }

            dataBand.InvokeBeginRender();
            var repeatedCount = repeatedHeaders.Count;

            // The bands kept together go to the next page with the band that does not fit (see PrintBand): a header with
            // the first row, a group header with the first row of its group, the last row with the group footers and
            // footers; with KeepGroupTogether the whole data of the band (headers, rows, footers), or the whole group.
            var outerWhole = keepWhole;
            var keepsWhole = dataBand.KeepGroupTogether && OnPage(keepWhole) == null;
            var groupWhole = new StiComponent[groupHeaders.Count];

            // A group that a viewer collapsed (the outermost one, else groupHeaders.Count) prints no inner groups and rows,
            // and no footer of its own with CollapseGroupFooter.
            var collapsed = groupHeaders.Count;
            StiGroupFooterBand FooterOf(int level) => level > collapsed ||
                level == collapsed && ((StiBandInteraction)groupHeaders[level].Interaction).CollapseGroupFooter ? null : groupFootersOfHeaders[level];
            void StartWhole(StiComponent copy)
            {
                if (!keepsWhole || copy == null) return;
                keepWhole = copy;
                keepsWhole = false;
            }

            foreach (var header in headers)
            {
                var copy = RenderBand(header);
                StartWhole(copy);
                if (header.KeepHeaderTogether && dataBand.KeepHeaderTogether && OnPage(keepFirst) == null) keepFirst = copy;
                if (header.PrintOnAllPages) repeatedHeaders.Add(header);
            }

            for (var row = 0; row < keys.Count; row++)
            {
                // The outermost group whose condition changed: it and every inner group restart.
                var changed = 0;
                if (row > 0)
                {
                    while (changed < groupHeaders.Count && Equals(keys[row][changed], keys[row - 1][changed])) changed++;

                    dataBand.Position = row - 1;
                    for (var level = groupHeaders.Count - 1; level >= changed; level--)
                    {
                        RenderGroupFooter(groupHeaders[level], FooterOf(level), row - 1);
                        if (groupWhole[level] != null) keepWhole = outerWhole;
                    }
                    if (collapsed >= changed) collapsed = groupHeaders.Count;
                }
                dataBand.Position = row;
                if (changed < groupHeaders.Count) groupFirstRows[dataBand] = row;

                for (var level = changed; level < groupHeaders.Count && level <= collapsed; level++)
                {
                    var groupHeader = groupHeaders[level];
                    if (row > 0 && level == changed && groupHeader.StartNewPage)
                        BreakPage(groupHeader.StartNewPageIfLessThan);

                    // The rows of the group are known before it is rendered, so totals in its header can run over them.
                    var lastRow = row;
                    while (lastRow + 1 < keys.Count && keys[lastRow + 1].Take(level + 1).SequenceEqual(keys[row].Take(level + 1))) lastRow++;
                    groupRows[groupHeader] = new[] { row, lastRow };

                    groupHeader.InvokeBeginRender();
                    var copy = RenderBand(groupHeader);
                    if (IsCollapsed(groupHeader, copy)) collapsed = level;
                    StartWhole(copy);
                    groupWhole[level] = groupHeader.KeepGroupTogether && OnPage(keepWhole) == null ? copy : null;
                    if (groupWhole[level] != null) keepWhole = copy;
                    if (groupHeader.KeepGroupHeaderTogether && OnPage(keepFirst) == null) keepFirst = copy;
                    if (groupHeader.PrintOnAllPages) repeatedHeaders.Add(groupHeader);
                }

                // The rows of a collapsed group are not printed: its header is kept with none.
                if (collapsed < groupHeaders.Count)
                {
                    keepFirst = null;
                    continue;
                }
                if (row > 0 && changed == groupHeaders.Count && dataBand.StartNewPage)
                    BreakPage(dataBand.StartNewPageIfLessThan);

                dataBand.InvokeRendering();
                // The row, with the headers kept with it, is kept with its details and the footers after it.
                var rowCopy = RenderBand(dataBand);
                var detailsCollapsed = IsCollapsed(dataBand, rowCopy);
                StartWhole(rowCopy);
                rowCopy = rowCopy == null ? null : OnPage(keepFirst) ?? rowCopy;
                keepFirst = null;
                lastRowCopy = rowCopy ?? lastRowCopy;
                if (pageRows.TryGetValue(dataBand, out var rows)) rows[1] = row;
                else pageRows[dataBand] = new[] { row, row };

                if (!detailsCollapsed) RenderDetails(dataBand, rowCopy);
            }

            dataBand.Position = keys.Count - 1;
            for (var level = groupHeaders.Count - 1; level >= 0; level--)
            {
                RenderGroupFooter(groupHeaders[level], FooterOf(level), keys.Count - 1);
                if (groupWhole[level] != null) keepWhole = outerWhole;
            }

            repeatedHeaders.RemoveRange(repeatedCount, repeatedHeaders.Count - repeatedCount);
            foreach (var footer in footers)
            {
                if (footer.KeepFooterTogether && dataBand.KeepFooterTogether) keepFirst = lastRowCopy;
                RenderBand(footer);
                keepFirst = null;
            }
            keepWhole = outerWhole;

            dataBand.InvokeEndRender();
            dataBand.IsEof = false;
        }

        /// <summary>
        /// Renders the footer of a group whose last row is known, then closes the group.
        /// </summary>
        private void RenderGroupFooter(StiGroupHeaderBand groupHeader, StiGroupFooterBand groupFooter, int lastRow)
        {
            if (groupRows.TryGetValue(groupHeader, out var rows))
                rows[1] = lastRow;

            repeatedHeaders.Remove(groupHeader);
            if (groupFooter != null)
            {
                if (groupFooter.KeepGroupFooterTogether) keepFirst = lastRowCopy;
                RenderBand(groupFooter);
                keepFirst = null;
            }

            groupHeader.InvokeEndRender();
            groupRows.Remove(groupHeader);
        }

        /// <summary>
        /// Renders the data bands whose master is the given band, for its current row (placed as the given copy). As
        /// KeepDetails asks, the row stays on one page with the first row of its first detail (KeepFirstDetailTogether),
        /// of each detail (KeepFirstRowTogether) or with all its details (KeepDetailsTogether, when they fit on a page).
        /// </summary>
        private void RenderDetails(StiDataBand master, StiComponent rowCopy)
        {
            var outerWhole = keepWhole;
            if (master.KeepDetails == StiKeepDetails.KeepDetailsTogether && OnPage(keepWhole) == null) keepWhole = rowCopy;

            var first = true;
            foreach (StiComponent comp in master.Parent.Components)
            {
                if (comp is StiDataBand detail && detail.Enabled && detail.MasterComponent == master)
                {
                    if (master.KeepDetails == StiKeepDetails.KeepFirstRowTogether || first && master.KeepDetails == StiKeepDetails.KeepFirstDetailTogether)
                        keepFirst = OnPage(keepFirst) ?? rowCopy;
                    first = false;

                    var position = master.Position;
                    RenderDataBand(detail);
                    master.Position = position;
                    master.IsEof = false;
                }
            }
            keepFirst = null;
            keepWhole = outerWhole;
        }

        private static object GetConditionValue(StiGroupHeaderBand groupHeader)
        {
            var condition = groupHeader.Condition?.Value;
            return string.IsNullOrEmpty(condition) ? null : StiParser.ParseTextValue(condition, groupHeader);
        }

        /// <summary>
        /// Renders a table as the bands its rows make: its header rows a header band, the rows between a data band
        /// over its data (with its filters and sort), its footer rows a footer band. The bands stand in the place of
        /// the table for the time of the rendering.
        /// </summary>
        private void RenderTable(Components.Table.StiTable table)
        {
            var tops = table.GetRowTops();
            var headerRows = Math.Min(table.HeaderRowsCount, tops.Length);
            var footerRows = Math.Min(table.FooterRowsCount, tops.Length - headerRows);

            StiContainer Band(StiContainer band, int first, int last)
            {
                var top = first < tops.Length ? tops[first] : 0;
                var bottom = last + 1 < tops.Length ? tops[last + 1] : table.Height;
                band.ClientRectangle = new RectangleD(table.Left, 0, table.Width, bottom - top);
                foreach (StiComponent cell in table.Components)
                {
                    if (cell.Top < top || cell.Top >= bottom || (cell as Components.Table.IStiTableCell)?.Merged == true) continue;
                    var copy = (StiComponent)cell.Clone();
                    copy.Top -= top;
                    band.Components.Add(copy);
                }
                return band;
            }

            var dataBand = (StiDataBand)Band(new StiDataBand(), headerRows, tops.Length - footerRows - 1);
            dataBand.Name = table.Name + "_DB";
            dataBand.DataSourceName = table.DataSourceName;
            dataBand.DataRelationName = table.DataRelationName;
            dataBand.MasterComponent = table.MasterComponent;
            dataBand.Filters = table.Filters;
            dataBand.FilterOn = table.FilterOn;
            dataBand.FilterMode = table.FilterMode;
            dataBand.Sort = table.Sort;
            dataBand.CountData = table.CountData;

            var bands = new List<StiComponent>();
            if (headerRows > 0) bands.Add(Band(new StiHeaderBand(), 0, headerRows - 1));
            bands.Add(dataBand);
            if (footerRows > 0) bands.Add(Band(new StiFooterBand(), tops.Length - footerRows, tops.Length - 1));

            var comps = table.Parent.Components;
            var index = comps.IndexOf(table);
            comps.RemoveAt(index);
            for (var band = 0; band < bands.Count; band++)
                comps.Insert(index + band, bands[band]);
            try
            {
                RenderDataBand(dataBand);
            }
            finally
            {
                foreach (var band in bands)
                    comps.Remove(band);
                comps.Insert(index, table);
            }
        }

        /// <summary>
        /// The bookmarks of the rendered pages, in their order: the text, the page (from 1) and the level (the number of
        /// bookmarked containers around it).
        /// </summary>
        private List<(string Text, int Page, int Level)> ReadContents()
        {
            var entries = new List<(string Text, int Page, int Level)>();
            void Read(StiContainer cont, int page, int level)
            {
                foreach (StiComponent comp in cont.Components)
                {
                    var text = comp.BookmarkValue?.ToString();
                    if (!string.IsNullOrEmpty(text)) entries.Add((text, page, level));
                    if (comp is StiContainer child) Read(child, page, string.IsNullOrEmpty(text) ? level : level + 1);
                }
            }
            for (var index = 0; index < Report.RenderedPages.Count; index++)
                Read(Report.RenderedPages[index], index + 1, 0);
            return entries;
        }

        /// <summary>
        /// Prints the table of contents as a line a bookmark (of the pass before): its text with a leader of dots and
        /// its page at the right, in the style of its level (the last style for the deeper ones), indented by level
        /// within the margins of the table, as the designer draws its sample lines.
        /// </summary>
        private void RenderTableOfContents(StiTableOfContents contents)
        {
            var styles = contents.GetStylesList();
            var margins = contents.Margins;
            foreach (var entry in contentsEntries)
            {
                var style = styles.Count == 0 ? null : styles[Math.Min(entry.Level, styles.Count - 1)];
                var font = style != null && style.AllowUseFont && style.Font != null ? style.Font : new StiText().Font;
                var height = Report.Unit.ConvertFromHInches(font.SizeInPoints / 72 * 100 * 1.5 * (style?.LineSpacing ?? 1));
                var indent = Report.Unit.ConvertFromHInches(contents.Indent) * entry.Level;
                var width = contents.Width - margins.Left - margins.Right - indent;
                var left = margins.Left + (contents.RightToLeft ? 0 : indent);

                var line = new StiChildBand(new RectangleD(contents.Left, 0, contents.Width, height + margins.Top + margins.Bottom))
                {
                    Name = contents.Name,
                    Parent = contents.Parent
                };
                var number = new StiText(new RectangleD(left, margins.Top, width, height), entry.Page.ToString())
                {
                    HorAlignment = contents.RightToLeft ? StiTextHorAlignment.Left : StiTextHorAlignment.Right
                };
                var heading = new StiText(new RectangleD(left, margins.Top, width, height), entry.Text + " " + new string('.', 300))
                {
                    HorAlignment = contents.RightToLeft ? StiTextHorAlignment.Right : StiTextHorAlignment.Left,
                    WordWrap = false
                };
                // The heading leaves the room of the page number, its dots cut there.
                heading.Width -= Report.Unit.ConvertFromHInches(font.SizeInPoints / 72 * 100 * entry.Page.ToString().Length);
                if (contents.RightToLeft) heading.Left += width - heading.Width;
                foreach (var text in new[] { number, heading })
                {
                    style?.SetStyleToComponent(text);
                    line.Components.Add(text);
                }
                PrintBand(line);
            }
        }

        /// <summary>
        /// Renders the band, then the child bands after it (a child of a disabled band only with PrintIfParentDisabled);
        /// a child kept together with its band (KeepChildTogether of both) does not begin a page without it. Returns
        /// the copy of the band placed, null when it took no place.
        /// </summary>
        private StiComponent RenderBand(StiBand band)
        {
            var copy = PrintBand(band);

            var kept = keepFirst;
            var comps = band.Parent?.Components;
            for (var index = comps?.IndexOf(band) + 1 ?? 0; comps != null && index < comps.Count && comps[index] is StiChildBand child; index++)
            {
                if (band.Enabled || child.PrintIfParentDisabled)
                {
                    keepFirst = child.KeepChildTogether && (band as StiDataBand)?.KeepChildTogether != false ? OnPage(kept) ?? copy : kept;
                    PrintBand(child);
                }
            }
            keepFirst = kept;
            return copy;
        }

        /// <summary>
        /// The copy when it stands on the page being rendered, else null.
        /// </summary>
        private StiComponent OnPage(StiComponent copy)
        {
            return copy != null && renderedPage.Components.Contains(copy) ? copy : null;
        }

        /// <summary>
        /// Places a rendered copy of the band below the bands already placed, starting a new page when it does not
        /// fit or when the band asks for one (NewPageBefore, except at its first printing with SkipFirst; NewPageAfter).
        /// The bands kept together with it go along to the new page. Returns the copy, null when it took no place.
        /// </summary>
        private StiComponent PrintBand(StiBand band)
        {
            if (!band.Enabled) return null;

            var dynamicBand = band as StiDynamicBand;
            if (pendingBreak != null)
                BreakPage(pendingBreak.Value);
            else if (dynamicBand != null && dynamicBand.NewPageBefore && (!dynamicBand.SkipFirst || printedBands.Contains(band)))
                BreakPage(dynamicBand.BreakIfLessThan);
            pendingBreak = null;

            // The texts of a band with columns are evaluated again once their column is known.
            Column = 1;

            // A band that its BeforePrint or a condition disabled takes no place.
            var registered = pageEndTexts.Count;
            var copy = (StiBand)CreateCopy(band);
            if (!copy.Enabled) return null;

            // A data band with columns puts its rows side by side. Across then down: the next column of the line of
            // columns just placed. Down then across: below the row just placed while its column has rows (an even share,
            // at least MinRowsInColumn) and room left, else at the top of the next column.
            var dataBand = band as StiDataBand;
            var columns = dataBand?.Columns ?? 0;
            var down = dataBand?.ColumnDirection == StiColumnDirection.DownThenAcross;
            var inLine = columns > 1 && band == lastColumnBand &&
                renderedPage.Components.Count > 0 && renderedPage.Components[renderedPage.Components.Count - 1] == lastColumnCopy;

            var top = currentY;
            if (inLine && !down)
            {
                inLine = column < columns;
                if (inLine) top = columnTop;
            }
            else if (inLine)
            {
                var below = lastColumnCopy.Top + lastColumnCopy.Height;
                var perColumn = Math.Max(dataBand.MinRowsInColumn, (dataBand.Count + columns - 1) / columns);
                if (rowInColumn < perColumn && below + copy.Height <= freeBottom)
                    top = below;
                else if (column + 1 < columns)
                {
                    column++;
                    rowInColumn = 0;
                    top = columnTop;
                }
                else
                    inLine = false;
            }

            // The copy moves to the new page as it was evaluated, but for its texts that show the page (its number,
            // page totals); its texts processed at the end of the page go with it, and so do the bands kept with it.
            if (top + copy.Height > freeBottom && top > firstFreeY)
            {
                var kept = TakeKeptCopies(top + copy.Height);
                var keptTexts = new HashSet<StiComponent>(kept.SelectMany(c => ((StiContainer)c).GetComponentsList()));
                var endOfPage = new List<KeyValuePair<StiSimpleText, StiSimpleText>>();
                for (var index = pageEndTexts.Count - 1; index >= 0; index--)
                {
                    if (index < registered && !keptTexts.Contains(pageEndTexts[index].Value)) continue;
                    endOfPage.Insert(0, pageEndTexts[index]);
                    pageEndTexts.RemoveAt(index);
                }
                // A page with columns goes on at the top of its next column (with the headers printed on all pages).
                if (pageColumn + 1 < templatePage.Columns)
                {
                    pageColumn++;
                    currentY = pageColumnTop;
                    foreach (var header in repeatedHeaders)
                        PlaceBand(header);
                    firstFreeY = currentY;
                }
                else
                    BreakPage(100);
                pageEndTexts.AddRange(endOfPage);
                PlaceKeptCopies(kept);
                EvaluateTexts(band, copy, ShowsPage);
                inLine = false;
                top = currentY;
            }

            if (columns > 1)
            {
                if (!inLine)
                {
                    column = 0;
                    rowInColumn = 0;
                    columnTop = top;
                }
                copy.Width = dataBand.GetColumnWidth();
                copy.Left = dataBand.Left + (dataBand.RightToLeft ? columns - 1 - column : column) * (copy.Width + dataBand.ColumnGaps);
                Column = column + 1;
                EvaluateTexts(band, copy, t => Shows(t.Text?.Value, "Column"));
                if (!down) column++;
                rowInColumn++;
                lastColumnBand = band;
                lastColumnCopy = copy;
            }
            AddCopy(copy, top);
            placedBands[copy] = new KeyValuePair<StiBand, int>(band, dataBand?.Position ?? -1);

            printedBands.Add(band);
            if (dynamicBand != null && dynamicBand.NewPageAfter)
                pendingBreak = dynamicBand.BreakIfLessThan;
            return copy;
        }

        /// <summary>
        /// Takes from the page the copies that go to the next page with a band that does not fit there (ending at the
        /// given bottom): those placed from the first copy of a whole kept together, else from the first copy kept
        /// with the next band; only when something stays on the page and they fit with the band on an empty one.
        /// Their rows no longer count for the page.
        /// </summary>
        private List<StiComponent> TakeKeptCopies(double bottom)
        {
            foreach (var first in new[] { OnPage(keepWhole), OnPage(keepFirst) })
            {
                if (first == null || first.Top <= firstFreeY || bottom - first.Top > freeBottom - firstFreeY) continue;

                var index = renderedPage.Components.IndexOf(first);
                var kept = renderedPage.Components.Cast<StiComponent>().Skip(index).Where(placedBands.ContainsKey).ToList();
                foreach (var copy in kept)
                {
                    renderedPage.Components.Remove(copy);
                    copy.Left -= PageColumnLeft;
                    var placed = placedBands[copy];
                    if (placed.Key is StiDataBand dataBand && pageRows.TryGetValue(dataBand, out var rows))
                        rows[1] = Math.Min(rows[1], placed.Value - 1);
                }
                return kept;
            }
            return new List<StiComponent>();
        }

        /// <summary>
        /// Places the copies taken from the last page at the top of the new one as they stood, and evaluates again their
        /// texts that show the page (a row at its own position); a header printed on all pages stands there already.
        /// </summary>
        private void PlaceKeptCopies(List<StiComponent> kept)
        {
            double? offset = null;
            foreach (var copy in kept)
            {
                var placed = placedBands[copy];
                if (repeatedHeaders.Contains(placed.Key)) continue;

                offset = offset ?? currentY - copy.Top;
                copy.Top += offset.Value;
                copy.Left += PageColumnLeft;
                renderedPage.Components.Add(copy);
                currentY = Math.Max(currentY, copy.Top + copy.Height);

                var dataBand = placed.Key as StiDataBand;
                var position = dataBand?.Position ?? -1;
                if (dataBand != null) dataBand.Position = placed.Value;
                EvaluateTexts(placed.Key, copy, ShowsPage);
                if (dataBand == null) continue;

                dataBand.Position = position;
                if (pageRows.TryGetValue(dataBand, out var rows)) rows[1] = placed.Value;
                else pageRows[dataBand] = new[] { placed.Value, placed.Value };
            }
        }

        /// <summary>
        /// Whether the text shows the page: its number (or another system variable of the page) or a page total.
        /// </summary>
        private static bool ShowsPage(StiSimpleText text)
        {
            return Shows(text.Text?.Value, PageVariables) || text is StiText total && HasPageTotal(total);
        }

        /// <summary>
        /// Starts a new page when something is placed on this one and less than the given share (in percent) of
        /// its free height is left.
        /// </summary>
        private void BreakPage(float ifLessThan)
        {
            // A sub-report (rendered with no bottom) is not broken.
            if (currentY <= firstFreeY || freeBottom == double.MaxValue || freeBottom - currentY >= (freeBottom - firstFreeY) * ifLessThan / 100) return;

            FinishPage();
            NewPage();
        }

        /// <summary>
        /// Makes the rendered copy of a component: its values are evaluated, then BeforePrint is raised on it, so that
        /// what a handler changes (the text, colors, sizes, the enabled state) stays.
        /// </summary>
        private StiComponent CreateCopy(StiComponent comp)
        {
            var copy = (StiComponent)(comp is StiContainer cont ? cont.Clone(true, true) : comp.Clone(true));
            Evaluate(comp, copy);
            if (InvokeBeforePrint(copy) && copy is StiContainer contCopy)
                Grow(contCopy);
            return copy;
        }

        /// <summary>
        /// Raises BeforePrint on the copy and its components; a text whose handler gave it another text shows that text,
        /// evaluated and formatted. Returns whether a handler gave a text another text (the container grows again).
        /// The bands rendered into a sub-report had theirs raised when they were made.
        /// </summary>
        private static bool InvokeBeforePrint(StiComponent copy)
        {
            var text = copy as StiSimpleText;
            var value = text?.Text?.Value;
            copy.InvokeBeforePrint(copy, EventArgs.Empty);

            var changed = text != null && text.Text?.Value != value;
            if (changed)
            {
                var newValue = StiParser.ParseTextValue(text.Text?.Value, text);
                if (text is StiText formatted) formatted.SetText(formatted, newValue, true, null, false);
                else text.SetText(newValue);
                text.Text = new StiExpression(text.TextValue ?? string.Empty);
            }

            if (copy is StiContainer cont && !(copy is StiSubReport))
            {
                foreach (StiComponent comp in cont.Components)
                    changed |= InvokeBeforePrint(comp);
            }
            return changed;
        }

        private static void InvokeAfterPrint(StiComponent copy)
        {
            if (copy is StiContainer cont)
            {
                foreach (StiComponent comp in cont.Components)
                    InvokeAfterPrint(comp);
            }
            copy.InvokeAfterPrint(copy, EventArgs.Empty);
        }

        /// <summary>
        /// Gives the copy the values of the expressions of the template: the text (in its text format), the checked
        /// value of a check box, the image of an image component, the text of a shape, the bookmark, hyperlink, tag and
        /// tool tip; then the texts grow or shrink to their content, and the containers with them.
        /// </summary>
        private void Evaluate(StiComponent template, StiComponent copy)
        {
            if (template is StiSimpleText text && copy is StiSimpleText textCopy)
            {
                EvaluateText(text, textCopy);

                // A text processed at the end of the page or of the report is evaluated again then.
                if (text.ProcessAt == StiProcessAt.EndOfPage) pageEndTexts.Add(new KeyValuePair<StiSimpleText, StiSimpleText>(text, textCopy));
                else if (text.ProcessAt == StiProcessAt.EndOfReport) reportEndTexts.Add(new KeyValuePair<StiSimpleText, StiSimpleText>(text, textCopy));
            }
            else if (template is StiCheckBox checkBox && copy is StiCheckBox checkBoxCopy)
            {
                checkBoxCopy.CheckedValue = EvaluateProperty(checkBox.Checked?.Value, checkBox);
                checkBoxCopy.ExcelValue = EvaluateProperty(checkBox.ExcelDataValue?.Value, checkBox)?.ToString();
            }
            else if (template is StiImage image && copy is StiImage imageCopy)
                imageCopy.ImageToDraw = GetImage(image);
            else if (template is StiShape shape && copy is StiShape shapeCopy)
                shapeCopy.Text = new StiExpression(Convert.ToString(EvaluateProperty(shape.Text?.Value, shape)));
            else if (template is BarCodes.StiBarCode barCode && copy is BarCodes.StiBarCode barCodeCopy)
                barCodeCopy.CodeValue = Convert.ToString(EvaluateProperty(barCode.Code?.Value, barCode));
            else if (template is Chart.StiChart chart && copy is Chart.StiChart chartCopy)
            {
                // A chart processed at the end of the report takes its data then.
                if (chart.ProcessAtEnd) reportEndCharts.Add(new KeyValuePair<Chart.StiChart, Chart.StiChart>(chart, chartCopy));
                else StiChartV2Builder.RenderSeries(chart, chartCopy);
            }
            else if (template is Gauge.StiGauge gauge && copy is Gauge.StiGauge gaugeCopy)
                StiGaugeV2Builder.RenderGauge(gauge, gaugeCopy);
            else if (template is Maps.StiMap map && copy is Maps.StiMap mapCopy)
                StiMapV2Builder.RenderMap(map, mapCopy);
            else if (template is StiSparkline sparkline && copy is StiSparkline sparklineCopy)
                sparklineCopy.Values = sparkline.FetchValues();
            else if (template is StiZipCode zipCode && copy is StiZipCode zipCodeCopy)
                zipCodeCopy.CodeValue = Convert.ToString(EvaluateProperty(zipCode.Code?.Value, zipCode));
            else if (template is StiMathFormula formula && copy is StiMathFormula formulaCopy)
                formulaCopy.Value = formula.GetFormulaString();

            ApplyConditions(template, copy);
            copy.BookmarkValue = EvaluateProperty(template.Bookmark?.Value, template);
            copy.HyperlinkValue = EvaluateProperty(template.Hyperlink?.Value, template);
            copy.DrillDownParameters = GetDrillDownParameters(template);
            copy.TagValue = EvaluateProperty(template.Tag?.Value, template);
            copy.ToolTipValue = EvaluateProperty(template.ToolTip?.Value, template);

            if (template is CrossTab.StiCrossTab crossTab && copy is CrossTab.StiCrossTab crossTabCopy)
                StiCrossTabV2Builder.RenderCells(crossTab, crossTabCopy);

            else if (template is StiSubReport subReport && subReport.SubReportPage != null)
                RenderSubReport(subReport.SubReportPage, (StiContainer)copy);

            else if (template is StiContainer cont && copy is StiContainer contCopy)
            {
                for (var index = 0; index < cont.Components.Count && index < contCopy.Components.Count; index++)
                {
                    contCopy.Components[index].ClientRectangle = cont.Components[index].ClientRectangle;
                    Evaluate(cont.Components[index], contCopy.Components[index]);
                }

                contCopy.Height = cont.Height;
                Grow(contCopy);
            }
        }

        /// <summary>
        /// Gives the copy the colors, font, borders (or the style) and enabled state of each condition of the template
        /// that is true (a multi condition: its filters joined by its mode; as its permissions allow), and a text the value of its assign expression; BreakIfTrue stops the checks.
        /// </summary>
        private static void ApplyConditions(StiComponent template, StiComponent copy)
        {
            foreach (var condition in template.Conditions.OfType<StiCondition>())
            {
                // A condition of several filters is true as its filters joined by its mode are; it needs one at least.
                var dataSourceName = StiAggregatesHelper.GetNearestDataBand(template)?.DataSourceName;
                var isTrue = condition is StiMultiCondition multiCondition
                    ? multiCondition.Filters.Count > 0 && StiDataFilterHelper.IsTrue(multiCondition.Filters, multiCondition.FilterMode, dataSourceName, e => Evaluate(e, template))
                    : StiDataFilterHelper.IsTrue(condition, dataSourceName, e => Evaluate(e, template));
                if (!isTrue) continue;

                // A style chosen for the condition takes the place of its colors, borders and font.
                var style = template.Report?.Styles[condition.Style];
                var permissions = condition.Permissions;
                if (style != null)
                    style.SetStyleToComponent(copy);
                else
                {
                    if ((permissions & StiConditionPermissions.TextColor) != 0 && copy is IStiTextBrush textBrush)
                        textBrush.TextBrush = new StiSolidBrush(condition.TextColor);
                    if ((permissions & StiConditionPermissions.BackColor) != 0 && copy is IStiBrush brush)
                        brush.Brush = new StiSolidBrush(condition.BackColor);
                    if ((permissions & StiConditionPermissions.Borders) != 0 && condition.BorderSides != StiConditionBorderSides.NotAssigned && copy is IStiBorder border && border.Border != null)
                    {
                        border.Border = (StiBorder)border.Border.Clone();
                        border.Border.Side = (StiBorderSides)condition.BorderSides;
                    }
                    StiConditionHelper.ApplyFont(copy, condition.Font, permissions);
                }
                copy.Enabled = condition.Enabled;

                if (condition.CanAssignExpression && copy is StiText text)
                {
                    text.SetText(text, StiParser.ParseTextValue(condition.AssignExpression, template), true, null, false);
                    text.Text = new StiExpression(text.TextValue ?? string.Empty);
                }

                if (condition.BreakIfTrue) break;
            }
        }

        private void EvaluateText(StiSimpleText text, StiSimpleText textCopy)
        {
            registeredTexts.TryGetValue(text, out var parameters);

            // A rich text shows the text of its data column, else its RTF with the expressions evaluated.
            var richText = text as StiRichText;
            var value = richText == null ? StiParser.ParseTextValue(text.Text?.Value, text, text, parameters)
                : string.IsNullOrEmpty(richText.DataColumn) ? EvaluateRtf(richText) : Evaluate(richText.DataColumn, text);

            // A handler of GetValue (the script of a compiled report) gives the final text in place of the expression's
            // value: StiReport.ToString has formatted it.
            var args = new StiGetValueEventArgs { Value = value };
            textCopy.InvokeGetValue(textCopy, args);
            value = args.Value;

            if (textCopy is StiText formatted && !textCopy.HasGetValueHandler)
                formatted.SetText(formatted, value, true, null, false);
            else
                textCopy.SetText(value);
            textCopy.Text = new StiExpression(textCopy.TextValue ?? string.Empty);
        }

        /// <summary>
        /// Evaluates the expressions of an RTF text: typed in the text as {expression}, they stand in the RTF as \{…\}
        /// (the other braces are the groups of the RTF). Their values go in with the RTF escapes of \, { and }.
        /// </summary>
        private static string EvaluateRtf(StiRichText richText)
        {
            return Regex.Replace(richText.RtfText ?? string.Empty, @"\\\{(.*?)\\\}", match =>
                Regex.Replace(Convert.ToString(StiParser.ParseTextValue("{" + match.Groups[1].Value + "}", richText)), @"[\\{}]", @"\$0"));
        }

        /// <summary>
        /// Renders the bands of the page of a sub-report into its copy, one below the other without page breaks;
        /// the sub-report grows to hold them.
        /// </summary>
        private void RenderSubReport(StiPage page, StiContainer copy)
        {
            var outerPage = renderedPage;
            var outer = new[] { currentY, freeBottom, firstFreeY };
            var outerKept = new[] { keepFirst, keepWhole, lastRowCopy };
            var outerColumn = pageColumn;
            pageColumn = 0;
            renderedPage = (StiPage)page.Clone(true, false);
            currentY = firstFreeY = 0;
            freeBottom = double.MaxValue;
            try
            {
                RenderContainer(page);
            }
            finally
            {
                copy.Components.Clear();
                foreach (StiComponent band in renderedPage.Components.Cast<StiComponent>().ToList())
                    copy.Components.Add(band);

                copy.Height = Math.Max(copy.Height, currentY);
                renderedPage = outerPage;
                currentY = outer[0];
                freeBottom = outer[1];
                firstFreeY = outer[2];
                keepFirst = outerKept[0];
                keepWhole = outerKept[1];
                lastRowCopy = outerKept[2];
                pageColumn = outerColumn;
            }
        }

        /// <summary>
        /// Evaluates again the texts of a copy that show what changed since it was made: the page it moved to (its
        /// number or a page total), the column it is placed in.
        /// </summary>
        private void EvaluateTexts(StiComponent template, StiComponent copy, Func<StiSimpleText, bool> shows)
        {
            if (template is StiSimpleText text && copy is StiSimpleText textCopy && shows(text))
                EvaluateText(text, textCopy);

            if (template is StiContainer cont && copy is StiContainer contCopy && !(template is StiSubReport))
            {
                for (var index = 0; index < cont.Components.Count && index < contCopy.Components.Count; index++)
                    EvaluateTexts(cont.Components[index], contCopy.Components[index], shows);
            }
        }

        /// <summary>
        /// The system variables that tell of the page.
        /// </summary>
        private const string PageVariables = "PageNumber|PageNumberThrough|PageNofM|PageNofMThrough|IsFirstPage|IsFirstPageThrough|IsLastPage|IsLastPageThrough";

        /// <summary>
        /// Whether an expression of the text (in braces) names one of the names (separated by |).
        /// </summary>
        private static bool Shows(string text, string names)
        {
            return text != null && Regex.IsMatch(text, @"\{[^}]*\b(" + names + @")\b");
        }

        /// <summary>
        /// Finds the texts of a page header with page totals; they are evaluated again when the page is finished.
        /// </summary>
        private void CollectPageTotals(StiComponent template, StiComponent copy)
        {
            if (template is StiText text && copy is StiText textCopy && HasPageTotal(text))
                pageEndTexts.Add(new KeyValuePair<StiSimpleText, StiSimpleText>(text, textCopy));

            if (template is StiContainer cont && copy is StiContainer contCopy)
            {
                for (var index = 0; index < cont.Components.Count && index < contCopy.Components.Count; index++)
                    CollectPageTotals(cont.Components[index], contCopy.Components[index]);
            }
        }

        private static bool HasPageTotal(StiText text)
        {
            var asm = StiParser.ParseTextValue(text.Text?.Value, text, text, new StiParserParameters { ReturnAsmList = true }) as List<StiParser.StiAsmCommand>;
            return asm != null && asm.Any(c => c.Type == StiParser.StiAsmCommandType.PushFunction &&
                StiAggregateFunctionFactory.GetInfo((StiParser.StiFunctionType)c.Parameter1)?.IsPage == true);
        }

        /// <summary>
        /// Gives the image of the first source of the component that is set: the ImageData expression, the data
        /// column, the ImageURL expression, the file. A value holds an image, its bytes or base64 text, or names a
        /// resource, variable, file or web address; null when there is no image.
        /// </summary>
        private static Image GetImage(StiImage image)
        {
            var value = EvaluateProperty(image.ImageData?.Value, image);
            if (value == null && !string.IsNullOrEmpty(image.DataColumn))
                value = Evaluate(image.DataColumn, image);
            if (value == null)
                value = EvaluateProperty(image.ImageURL?.Value, image);
            if (value == null && !string.IsNullOrEmpty(image.File))
                value = image.File;

            if (value is string hyperlink)
                value = StiHyperlinkProcessor.GetBytes(image.Report, hyperlink, false, false) ?? (object)hyperlink;
            return value?.GetImageFromObject();
        }

        private static object EvaluateProperty(string expression, StiComponent component)
        {
            return string.IsNullOrEmpty(expression) ? null : StiParser.ParseTextValue(expression, component);
        }

        /// <summary>
        /// Sizes the texts with CanGrow or CanShrink to their content, moves the components below a text that changed
        /// (those with Shift), then lets the container grow (CanGrow) or shrink (CanShrink) to its components and
        /// stretches the components with GrowToHeight to its bottom.
        /// </summary>
        private static void Grow(StiContainer cont)
        {
            var comps = cont.Components.Cast<StiComponent>().Where(c => c.Enabled).ToList();
            foreach (var comp in comps.Where(c => c is StiText && (c.CanGrow || c.CanShrink)).OrderBy(c => c.Top).ToList())
            {
                var height = comp.GetActualSize().Height;
                var delta = height - comp.Height;
                if (delta > 0 && !comp.CanGrow || delta < 0 && !comp.CanShrink || delta == 0) continue;

                var bottom = comp.Top + comp.Height;
                foreach (var other in comps)
                {
                    if (other != comp && other.Shift && other.Top >= bottom && other.Left < comp.Left + comp.Width && comp.Left < other.Left + other.Width)
                        other.Top += delta;
                }
                comp.Height = height;
            }

            var contentBottom = comps.Count == 0 ? 0 : comps.Max(c => c.Top + c.Height);
            if (contentBottom > cont.Height && cont.CanGrow || contentBottom < cont.Height && cont.CanShrink)
                cont.Height = contentBottom;

            foreach (var comp in comps.Where(c => c.GrowToHeight))
                comp.Height = Math.Max(comp.Height, cont.Height - comp.Top);
        }

        private void NewPage()
        {
            renderedPage = (StiPage)templatePage.Clone(true, false);
            Report.RenderedPages.Add(renderedPage);

            // The page numbers count on (from 1 again after a page that resets them); the pages of each numbering are
            // counted, and in the second pass the numbering of the page has the count of the first as its total.
            Report.PageNumber++;
            Report.PageNumberThrough = Report.RenderedPages.Count;
            if (Report.PageNumber == 1) pageCounts.Add(0);
            pageCounts[pageCounts.Count - 1]++;
            if (pageCounts.Count <= lastPageCounts.Length) Report.TotalPageCount = lastPageCounts[pageCounts.Count - 1];
            templatePage.InvokeBeforePrint(renderedPage, EventArgs.Empty);
            pageRows.Clear();

            currentY = 0;
            pageEndTexts.Clear();
            if (!titleBeforeHeader)
                PlacePageHeaders();

            var footersHeight = 0d;
            foreach (var footer in pageFooters)
                footersHeight += footer.Height;

            freeBottom = templatePage.PageHeight - templatePage.Margins.Top - templatePage.Margins.Bottom - footersHeight;

            // The headers printed on all pages of the data (or group) being rendered come again.
            pageColumnTop = currentY;
            foreach (var header in repeatedHeaders)
                PlaceBand(header);

            firstFreeY = currentY;
        }

        private void PlacePageHeaders()
        {
            foreach (var header in pageHeaders)
            {
                var copy = CreateCopy(header);
                CollectPageTotals(header, copy);
                AddCopy(copy, currentY);
            }
        }

        private void PlaceBand(StiBand band)
        {
            AddCopy(CreateCopy(band), currentY);
        }

        /// <summary>
        /// Places the copy of a band at the given position, without the components that were disabled.
        /// </summary>
        private void AddCopy(StiComponent copy, double top)
        {
            RemoveDisabled((StiContainer)copy);

            // On a page with columns a band, but for the page header and footer, takes the width of a column, in the
            // column being filled.
            if (renderedPage.Columns > 1 && !(copy is StiPageHeaderBand || copy is StiPageFooterBand))
            {
                copy.Width = Math.Min(copy.Width, renderedPage.GetColumnWidth());
                copy.Left += PageColumnLeft;
            }
            copy.Top = top;
            renderedPage.Components.Add(copy);
            currentY = Math.Max(currentY, top + copy.Height);
            InvokeAfterPrint(copy);
        }

        private static void RemoveDisabled(StiContainer cont)
        {
            foreach (var comp in cont.Components.Cast<StiComponent>().ToList())
            {
                if (!comp.Enabled) cont.Components.Remove(comp);
                else if (comp is StiContainer child) RemoveDisabled(child);
            }
        }

        /// <summary>
        /// The offset of the column of the page being filled from the first one.
        /// </summary>
        private double PageColumnLeft => pageColumn * (renderedPage.GetColumnWidth() + renderedPage.ColumnGaps);

        private void FinishPage()
        {
            pageColumn = 0;

            // The page totals of the page headers are known once the rows of the page are placed.
            foreach (var pair in pageEndTexts)
                EvaluateText(pair.Key, pair.Value);

            currentY = freeBottom;
            foreach (var footer in pageFooters)
                PlaceBand(footer);

            templatePage.InvokeAfterPrint(renderedPage, EventArgs.Empty);
        }
        #endregion

        public StiEngine(StiReport report)
        {
            this.Report = report;
        }
    }
}
