using System;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine.Aggregates;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// The rendering state of one report: renders the pages of the template into the rendered pages of the report
    /// (interpretation mode: the expressions are evaluated by StiParser).
    /// </summary>
    public class StiEngine
    {
        #region Properties
        /// <summary>
        /// The report rendered by this engine.
        /// </summary>
        public StiReport Report { get; }

        /// <summary>
        /// Totals registered for interpretation mode; null until the first one is registered.
        /// </summary>
        public StiAggregatesRegistry AggregatesRegistry { get; set; }
        #endregion

        #region Fields
        private StiPage templatePage;
        private StiPage renderedPage;
        private double currentY;
        private double freeBottom;
        private double firstFreeY;
        private List<StiBand> pageHeaders;
        private List<StiBand> pageFooters;
        private readonly Dictionary<StiGroupHeaderBand, int[]> groupRows = new Dictionary<StiGroupHeaderBand, int[]>();
        #endregion

        #region Methods
        /// <summary>
        /// The rows (first and last position in its data band) of the group of the header that is being rendered;
        /// the totals of a group footer run over them. False when the group is not being rendered.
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
        /// Renders every page of the template into Report.RenderedPages.
        /// </summary>
        public void Render()
        {
            Report.TotalPageCount = 0;
            RenderPages();

            // A text that shows the number of pages needs a second pass, which knows that number.
            if (UsesTotalPageCount())
            {
                Report.TotalPageCount = Report.RenderedPages.Count;
                RenderPages();
            }

            Report.TotalPageCount = Report.RenderedPages.Count;
        }

        private void RenderPages()
        {
            Report.RenderedPages.Clear();
            Report.PageNumber = 1;

            foreach (StiPage page in Report.Pages)
            {
                if (page.Enabled)
                    RenderPage(page);
            }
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
            if (comp is StiSimpleText text && text.Text?.Value != null && text.Text.Value.Contains("TotalPageCount"))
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

            NewPage();

            // The report title comes first and the report summary last, wherever they are in the template.
            foreach (StiComponent comp in page.Components)
            {
                if (comp is StiReportTitleBand title && title.Enabled)
                    RenderBand(title);
            }

            foreach (StiComponent comp in page.Components)
            {
                if (!comp.Enabled) continue;

                if (comp is StiDataBand dataBand && dataBand.MasterComponent == null)
                    RenderDataBand(dataBand);

                else if (!(comp is StiBand))
                    AddComponent(comp);
            }

            foreach (StiComponent comp in page.Components)
            {
                if (comp is StiReportSummaryBand summary && summary.Enabled)
                    RenderBand(summary);
            }

            FinishPage();
        }

        /// <summary>
        /// Renders the rows of a data band with its headers, footers, groups and detail bands.
        /// </summary>
        private void RenderDataBand(StiDataBand dataBand)
        {
            var comps = dataBand.Parent.Components;
            var index = comps.IndexOf(dataBand);

            var headers = new List<StiBand>();
            var groupHeaders = new List<StiGroupHeaderBand>();
            for (var i = index - 1; i >= 0; i--)
            {
                if (comps[i] is StiHeaderBand header) headers.Insert(0, header);
                else if (comps[i] is StiGroupHeaderBand groupHeader) groupHeaders.Insert(0, groupHeader);
                else break;
            }

            var footers = new List<StiBand>();
            var groupFooters = new List<StiGroupFooterBand>();
            for (var i = index + 1; i < comps.Count; i++)
            {
                if (comps[i] is StiFooterBand footer) footers.Add(footer);
                else if (comps[i] is StiGroupFooterBand groupFooter) groupFooters.Add(groupFooter);
                else break;
            }

            // The first group footer closes the innermost group.
            var groupFootersOfHeaders = new StiGroupFooterBand[groupHeaders.Count];
            for (var i = 0; i < groupFooters.Count && i < groupHeaders.Count; i++)
                groupFootersOfHeaders[groupHeaders.Count - 1 - i] = groupFooters[i];

            var master = dataBand.MasterComponent as StiDataBand;
            if (master != null && !string.IsNullOrEmpty(dataBand.DataRelationName))
                dataBand.DataSource?.SetDetails(dataBand.DataRelationName);

            dataBand.First();
            if (dataBand.IsEmpty || dataBand.IsEof)
            {
                dataBand.IsEof = false;
                return;
            }

            foreach (var header in headers)
                RenderBand(header);

            var values = new object[groupHeaders.Count];
            var started = false;
            for (var row = 0; row < dataBand.Count && !dataBand.IsEof; row++)
            {
                // The outermost group whose condition changed: it and every inner group restart.
                var changed = started ? groupHeaders.Count : 0;
                for (var level = 0; level < groupHeaders.Count; level++)
                {
                    var value = GetConditionValue(groupHeaders[level]);
                    if (started && changed == groupHeaders.Count && !Equals(value, values[level]))
                        changed = level;
                    values[level] = value;
                }

                if (started)
                {
                    dataBand.Prior();
                    for (var level = groupHeaders.Count - 1; level >= changed; level--)
                        RenderGroupFooter(groupHeaders[level], groupFootersOfHeaders[level], dataBand.Position);
                    dataBand.Next();
                }

                for (var level = changed; level < groupHeaders.Count; level++)
                {
                    // The last row of the group is known only when its footer is rendered.
                    groupRows[groupHeaders[level]] = new[] { dataBand.Position, -1 };
                    RenderBand(groupHeaders[level]);
                }

                RenderBand(dataBand);
                RenderDetails(dataBand);

                started = true;
                dataBand.Next();
            }

            if (started)
            {
                dataBand.Last();
                for (var level = groupHeaders.Count - 1; level >= 0; level--)
                    RenderGroupFooter(groupHeaders[level], groupFootersOfHeaders[level], dataBand.Position);
            }

            foreach (var footer in footers)
                RenderBand(footer);

            dataBand.IsEof = false;
        }

        /// <summary>
        /// Renders the footer of a group whose last row is known, then closes the group.
        /// </summary>
        private void RenderGroupFooter(StiGroupHeaderBand groupHeader, StiGroupFooterBand groupFooter, int lastRow)
        {
            if (groupRows.TryGetValue(groupHeader, out var rows))
                rows[1] = lastRow;

            if (groupFooter != null)
                RenderBand(groupFooter);

            groupRows.Remove(groupHeader);
        }

        /// <summary>
        /// Renders the data bands whose master is the given band, for its current row.
        /// </summary>
        private void RenderDetails(StiDataBand master)
        {
            foreach (StiComponent comp in master.Parent.Components)
            {
                if (comp is StiDataBand detail && detail.Enabled && detail.MasterComponent == master)
                {
                    var position = master.Position;
                    RenderDataBand(detail);
                    master.Position = position;
                    master.IsEof = false;
                }
            }
        }

        private static object GetConditionValue(StiGroupHeaderBand groupHeader)
        {
            var condition = groupHeader.Condition?.Value;
            return string.IsNullOrEmpty(condition) ? null : StiParser.ParseTextValue(condition, groupHeader);
        }

        /// <summary>
        /// Places a rendered copy of the band below the bands already placed, starting a new page when it does not fit.
        /// </summary>
        private void RenderBand(StiBand band)
        {
            if (!band.Enabled) return;

            if (currentY + band.Height > freeBottom && currentY > firstFreeY)
            {
                FinishPage();
                Report.PageNumber++;
                NewPage();
            }

            PlaceBand(band, currentY);
            currentY += band.Height;
        }

        private void PlaceBand(StiBand band, double top)
        {
            var copy = (StiBand)band.Clone(true, true);
            copy.Top = top;
            EvaluateTexts(band, copy);
            renderedPage.Components.Add(copy);
        }

        private void AddComponent(StiComponent comp)
        {
            var copy = (StiComponent)comp.Clone(true);
            EvaluateTexts(comp, copy);
            renderedPage.Components.Add(copy);
        }

        /// <summary>
        /// Gives each text of the copy the value of the expression of the matching text of the template.
        /// </summary>
        private static void EvaluateTexts(StiComponent template, StiComponent copy)
        {
            if (template is StiSimpleText text && copy is StiSimpleText textCopy)
            {
                var value = StiParser.ParseTextValue(text.Text?.Value, text);
                var str = value?.ToString();
                textCopy.Text = new StiExpression(str ?? string.Empty);
                textCopy.TextValue = str;
            }

            if (template is StiContainer cont && copy is StiContainer contCopy)
            {
                for (var index = 0; index < cont.Components.Count && index < contCopy.Components.Count; index++)
                    EvaluateTexts(cont.Components[index], contCopy.Components[index]);
            }
        }

        private void NewPage()
        {
            renderedPage = (StiPage)templatePage.Clone(true, false);
            Report.RenderedPages.Add(renderedPage);

            currentY = 0;
            foreach (var header in pageHeaders)
            {
                PlaceBand(header, currentY);
                currentY += header.Height;
            }
            firstFreeY = currentY;

            var footersHeight = 0d;
            foreach (var footer in pageFooters)
                footersHeight += footer.Height;

            freeBottom = templatePage.PageHeight - templatePage.Margins.Top - templatePage.Margins.Bottom - footersHeight;
        }

        private void FinishPage()
        {
            var top = freeBottom;
            foreach (var footer in pageFooters)
            {
                PlaceBand(footer, top);
                top += footer.Height;
            }
        }
        #endregion

        public StiEngine(StiReport report)
        {
            this.Report = report;
        }
    }
}
