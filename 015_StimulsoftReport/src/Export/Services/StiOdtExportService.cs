#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to the OpenDocument text (odt): each page a table of the rows and
    /// columns of the edges of its components (StiExportSheet) with the fonts, colors, borders and
    /// alignment of its texts, markdown as paragraphs and the other components as pictures; page
    /// breaks between the pages and the page header and footer bands as the header and footer of
    /// the page style.
    /// </summary>
    public class StiOdtExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Odt;

        public override string DefaultExtension => "odt";

        public override string GroupCategory => "Word";

        public override int Position => 32;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeWriterFile");

        public override string GetFilter()
        {
            return GetFileFilter("OdtFiles", "*.odt");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportOdt(report, stream, settings as StiOdtExportSettings ?? new StiOdtExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as an odt document.
        /// </summary>
        public void ExportOdt(StiReport report, Stream stream, StiOdtExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                var document = new StiOdfDocument(settings.ImageQuality);
                bool InBand<T>(StiComponent comp) => StiExportDataTable.GetBand(comp) is T || comp is T;
                Func<StiComponent, bool> body = null;
                if (settings.UsePageHeadersAndFooters)
                    body = comp => !InBand<StiPageHeaderBand>(comp) && !InBand<StiPageFooterBand>(comp);

                var pageBreak = document.RegisterStyle("paragraph", "<style:paragraph-properties fo:break-after=\"page\" fo:margin-top=\"0in\" fo:margin-bottom=\"0in\"/><style:text-properties fo:font-size=\"1pt\"/>");
                var last = document.RegisterStyle("paragraph", "<style:paragraph-properties fo:margin-top=\"0in\" fo:margin-bottom=\"0in\"/><style:text-properties fo:font-size=\"1pt\"/>");
                var sb = new StringBuilder("<office:text>");
                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    var sheet = GetSheet(pages[index], settings, body);
                    if (!settings.RemoveEmptySpaceAtBottom)
                    {
                        var rest = StiExportHelper.GetContentSize(pages[index]).Height - sheet.Rows.Sum();
                        if (rest > 1) sheet.Rows.Add(rest);
                    }
                    if (sheet.Columns.Count > 0 && sheet.Rows.Count > 0)
                        sb.Append(document.GetTable(sheet, $"Page{index + 1}", false, 0));
                    sb.Append($"<text:p text:style-name=\"{(index + 1 < pages.Count ? pageBreak : last)}\"/>");
                }
                sb.Append("</office:text>");

                string header = null, footer = null;
                var page = pages.FirstOrDefault();
                if (settings.UsePageHeadersAndFooters && page != null)
                {
                    header = GetBandTable(document, page, settings, c => InBand<StiPageHeaderBand>(c), "Header");
                    footer = GetBandTable(document, page, settings, c => InBand<StiPageFooterBand>(c), "Footer");
                }

                document.Save(stream, "application/vnd.oasis.opendocument.text", report, sb.ToString(), page, header, footer);
            }
            finally
            {
                FinishExport(report);
            }
        }

        private static StiExportSheet GetSheet(StiPage page, StiOdtExportSettings settings, Func<StiComponent, bool> include)
        {
            return StiExportSheet.Create(new List<StiPage> { page }, StiDataExportMode.AllBands, true, false, settings.ImageResolution, i => null, include)[0];
        }

        private static string GetBandTable(StiOdfDocument document, StiPage page, StiOdtExportSettings settings, Func<StiComponent, bool> include, string name)
        {
            var sheet = GetSheet(page, settings, include);
            if (sheet.Cells.Count == 0 && sheet.Pictures.Count == 0) return null;

            var first = Math.Min(sheet.Cells.Select(c => c.Row).DefaultIfEmpty(int.MaxValue).Min(), sheet.Pictures.Select(p => p.Row).DefaultIfEmpty(int.MaxValue).Min());
            return document.GetTable(sheet, name, false, first);
        }
        #endregion
    }
}
