#region Using directives
using System.IO;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to an HTML5 document: each page a block of absolutely placed
    /// divs, written through the HTML export.
    /// </summary>
    public class StiHtml5ExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Html5;

        public override string DefaultExtension => "html";

        public override string GroupCategory => "Web";

        public override int Position => 21;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeHtml5File");

        public override string GetFilter()
        {
            return GetFileFilter("HtmlFiles", "*.html;*.htm");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportHtml(report, stream, settings as StiHtmlExportSettings ?? new StiHtml5ExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as HTML5.
        /// </summary>
        public void ExportHtml(StiReport report, Stream stream, StiHtmlExportSettings settings)
        {
            var service = new StiHtmlExportService();
            service.Exporting += (sender, e) =>
            {
                InvokeExporting(e.Value, e.Maximum, e.CurrentPass, e.MaximumPass);
                service.IsStopped = IsStopped;
            };
            service.ExportHtml(report, stream, settings, true, null);
        }
        #endregion
    }
}
