#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to MHT, a web archive: a MIME message of multipart/related
    /// content holding the HTML document and its images, each part in base64.
    /// </summary>
    public class StiMhtExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Mht;

        public override string DefaultExtension => "mht";

        public override string GroupCategory => "Web";

        public override int Position => 22;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeMhtFile");

        public override string GetFilter()
        {
            return GetFileFilter("MhtFiles", "*.mht");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportMht(report, stream, settings as StiHtmlExportSettings ?? new StiMhtExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as a web archive.
        /// </summary>
        public void ExportMht(StiReport report, Stream stream, StiHtmlExportSettings settings)
        {
            var images = new List<KeyValuePair<string, byte[]>>();
            var html = new MemoryStream();
            var service = new StiHtmlExportService();
            service.Exporting += (sender, e) =>
            {
                InvokeExporting(e.Value, e.Maximum, e.CurrentPass, e.MaximumPass);
                service.IsStopped = IsStopped;
            };
            service.ExportHtml(report, html, settings, false, images);

            var boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            var fileName = StiHtmlExportService.GetFileName(report) + ".html";
            var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true) { NewLine = "\r\n" };

            writer.WriteLine("MIME-Version: 1.0");
            writer.WriteLine($"Subject: {StiHtmlExportService.GetFileName(report)}");
            writer.WriteLine($"Content-Type: multipart/related; type=\"text/html\"; boundary=\"{boundary}\"");
            writer.WriteLine();
            writer.WriteLine("This is a multi-part message in MIME format.");

            WritePart(writer, boundary, $"text/html; charset=\"{(settings.Encoding ?? Encoding.UTF8).WebName}\"", fileName, html.ToArray());
            foreach (var image in images)
            {
                var extension = Path.GetExtension(image.Key).TrimStart('.');
                WritePart(writer, boundary, "image/" + (extension == "jpg" ? "jpeg" : extension), image.Key, image.Value);
            }

            writer.WriteLine();
            writer.WriteLine($"--{boundary}--");
            writer.Flush();
        }

        private static void WritePart(StreamWriter writer, string boundary, string contentType, string location, byte[] bytes)
        {
            writer.WriteLine();
            writer.WriteLine($"--{boundary}");
            writer.WriteLine($"Content-Type: {contentType}");
            writer.WriteLine("Content-Transfer-Encoding: base64");
            writer.WriteLine($"Content-Location: {location}");
            writer.WriteLine();
            writer.WriteLine(Convert.ToBase64String(bytes, Base64FormattingOptions.InsertLineBreaks));
        }
        #endregion
    }
}
