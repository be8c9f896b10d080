#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to XPS (the XML Paper Specification): a fixed document of a
    /// fixed page a page, with backgrounds, borders, lines and texts as vectors (the texts as the
    /// glyphs of the fonts, embedded as the glyphs they use), markdown through its vector renderer,
    /// the other components as images (JPEG, PNG where transparent) and hyperlinks.
    /// </summary>
    public class StiXpsExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Xps;

        public override string DefaultExtension => "xps";

        public override string GroupCategory => "Document";

        public override int Position => 11;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeXpsFile");

        public override string GetFilter()
        {
            return GetFileFilter("XpsFiles", "*.xps");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportXps(report, stream, settings as StiXpsExportSettings ?? new StiXpsExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as an XPS document.
        /// </summary>
        public void ExportXps(StiReport report, Stream stream, StiXpsExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                var package = new StiOpenXmlPackage();
                var pdfFonts = new PdfFonts();
                var fontUris = new Dictionary<StiPdfFontFace, string>();
                var imageCount = 0;
                var document = new StringBuilder("<FixedDocument xmlns=\"http://schemas.microsoft.com/xps/2005/06\">");
                var written = 0;

                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    var page = pages[index];
                    var unit = page.Unit;
                    var width = unit.ConvertToHInches(page.PageWidth);
                    var height = unit.ConvertToHInches(page.PageHeight);
                    var margins = StiExportHelper.GetMargins(page);
                    var resources = new List<string>();

                    Tuple<StiPdfFontFace, string> GetFont(Font font)
                    {
                        var face = pdfFonts.GetFace(font);
                        if (face == null) return Tuple.Create<StiPdfFontFace, string>(null, null);
                        if (!fontUris.TryGetValue(face, out var uri))
                        {
                            uri = $"/Resources/Fonts/{fontUris.Count + 1}.ttf";
                            fontUris[face] = uri;
                        }
                        if (!resources.Contains(uri)) resources.Add(uri);
                        return Tuple.Create(face, uri);
                    }

                    string AddImage(Image image)
                    {
                        var transparent = Image.IsAlphaPixelFormat(image.PixelFormat);
                        var uri = $"/Resources/Images/{++imageCount}.{(transparent ? "png" : "jpg")}";
                        package.Add(uri.Substring(1), GetImageData(image, transparent, settings.ImageQuality), null);
                        resources.Add(uri);
                        return uri;
                    }

                    var writer = new StiXpsPageWriter(width, height, margins.Left, margins.Top, GetFont, AddImage);
                    var background = StiBrush.ToColor(page.Brush);
                    if (background.A > 0)
                        writer.FillRect(new RectangleF((float)-margins.Left, (float)-margins.Top, (float)width, (float)height), background);

                    foreach (var comp in StiExportHelper.GetComponents(page))
                    {
                        var rect = StiExportHelper.GetRect(comp).ToRectangleF();
                        StiExportHelper.DrawComponent(writer, comp, rect, StiExportFormat.Xps, settings.ImageResolution, settings.ExportRtfTextAsImage);

                        var link = comp.HyperlinkValue?.ToString()?.Trim();
                        if (!string.IsNullOrEmpty(link) && !link.StartsWith("#", StringComparison.Ordinal) && rect.Width > 0 && rect.Height > 0)
                            writer.AddLink(rect, link);
                    }

                    written++;
                    var pagePart = $"Documents/1/Pages/{written}.fpage";
                    package.Add(pagePart, writer.Content, "application/vnd.ms-package.xps-fixedpage+xml");
                    package.AddRelationships(pagePart, resources.Select((uri, i) =>
                        Tuple.Create($"R{i + 1}", "http://schemas.microsoft.com/xps/2005/06/required-resource", uri)).ToList());
                    document.Append($"<PageContent Source=\"Pages/{written}.fpage\" Width=\"{StiPdfWriter.F(width * 0.96)}\" Height=\"{StiPdfWriter.F(height * 0.96)}\"/>");
                }
                document.Append("</FixedDocument>");

                foreach (var font in fontUris)
                    package.Add(font.Value.Substring(1), font.Key.GetFontFile(false), "application/vnd.ms-opentype");

                package.Add("FixedDocumentSequence.fdseq", "<FixedDocumentSequence xmlns=\"http://schemas.microsoft.com/xps/2005/06\"><DocumentReference Source=\"Documents/1/FixedDocument.fdoc\"/></FixedDocumentSequence>",
                    "application/vnd.ms-package.xps-fixeddocumentsequence+xml");
                package.Add("Documents/1/FixedDocument.fdoc", document.ToString(), "application/vnd.ms-package.xps-fixeddocument+xml");
                package.AddRelationships(string.Empty, new[]
                {
                    Tuple.Create("R1", "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation", "FixedDocumentSequence.fdseq")
                });
                package.Save(stream, null);
            }
            finally
            {
                FinishExport(report);
            }
        }

        /// <summary>
        /// Returns the image as PNG (keeping its transparency) or JPEG of the quality.
        /// </summary>
        private static byte[] GetImageData(Image image, bool png, float quality)
        {
            using (var stream = new MemoryStream())
            {
                if (png)
                {
                    image.Save(stream, ImageFormat.Png);
                }
                else
                {
                    var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    using (var parameters = new EncoderParameters(1))
                    {
                        parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(1, Math.Min(100, quality * 100)));
                        image.Save(stream, encoder, parameters);
                    }
                }
                return stream.ToArray();
            }
        }
        #endregion
    }
}
