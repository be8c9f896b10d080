#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to PDF: backgrounds, borders, lines and texts as vectors (the
    /// fonts embedded as the glyphs that the texts use, referenced by name, or the standard fonts
    /// of PDF, as the settings say), markdown through its vector renderer, the other components as
    /// the images that their Gdi painters draw; bookmarks as the outline, hyperlinks as links,
    /// editable texts as form fields; encrypted with the passwords and rights of the settings,
    /// signed with a certificate, as PDF/A.
    /// </summary>
    public class StiPdfExportService : StiExportService
    {
        /// <summary>
        /// Occurs where a handler splits the texts into lines by its own measuring (the WPF text helper subscribes); the export
        /// itself lays the texts out as the GDI painters do and raises it for none.
        /// </summary>
        public static event Func<object, StiSplitTextIntoLinesEventArgs, string> SplitTextIntoLinesEvent;

        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Pdf;

        public override string DefaultExtension => "pdf";

        public override string GroupCategory => "Document";

        public override int Position => 10;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypePdfFile");

        public override string GetFilter()
        {
            return GetFileFilter("PdfFiles", "*.pdf");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportPdf(report, stream, settings as StiPdfExportSettings ?? new StiPdfExportSettings());
        }
        #endregion

        #region Fields
        private const int SignatureLength = 16384;

        private StiPdfWriter writer;
        private StiPdfResources resources;
        private StiPdfExportSettings settings;
        private List<int> pageNumbers;
        private List<double> pageHeights;
        private List<Outline> outlines;
        private List<Annotation> annotations;
        private List<int> fields;
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as a PDF file.
        /// </summary>
        public void ExportPdf(StiReport report, Stream stream, StiPdfExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                this.settings = settings;
                writer = new StiPdfWriter { Compressed = settings.Compressed };
                pageNumbers = new List<int>();
                pageHeights = new List<double>();
                outlines = new List<Outline>();
                annotations = new List<Annotation>();
                fields = new List<int>();

                var pdfA = settings.PdfComplianceMode != StiPdfComplianceMode.None;
                var fileId = Guid.NewGuid().ToByteArray();
                var secured = !pdfA && (!string.IsNullOrEmpty(settings.PasswordInputUser) || !string.IsNullOrEmpty(settings.PasswordInputOwner)
                    || settings.UserAccessPrivileges != StiUserAccessPrivileges.All);
                if (secured)
                    writer.Security = new StiPdfSecurity(settings.PasswordInputUser, settings.PasswordInputOwner, settings.UserAccessPrivileges, settings.KeyLength, fileId);

                writer.WriteHeader(pdfA ? (settings.PdfComplianceMode == StiPdfComplianceMode.A1 ? "1.4" : "1.7") : writer.Security?.PdfVersion ?? "1.4");

                var catalog = writer.NewObject();
                var pagesRoot = writer.NewObject();
                var info = writer.NewObject();
                resources = new StiPdfResources(writer, settings);

                var certificate = settings.UseDigitalSignature ? GetCertificate() : null;
                var signatureField = certificate != null ? writer.NewObject() : 0;

                for (var index = 0; index < pages.Count; index++)
                {
                    pageNumbers.Add(writer.NewObject());
                    pageHeights.Add(0);
                }

                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    WritePage(pages[index], index, pagesRoot, index == 0 ? signatureField : 0);
                }

                foreach (var annotation in annotations)
                    WriteAnnotation(annotation);
                resources.Write();

                var written = pageNumbers.Take(pages.Count).ToList();
                writer.WriteObject(pagesRoot, $"<< /Type /Pages /Kids [{string.Join(" ", written.Select(n => n + " 0 R"))}] /Count {written.Count} >>");

                var catalogBody = new StringBuilder($"<< /Type /Catalog /Pages {pagesRoot} 0 R ");
                var outlineRoot = WriteOutlines();
                if (outlineRoot > 0) catalogBody.Append($"/Outlines {outlineRoot} 0 R /PageMode /UseOutlines ");
                if (settings.AutoPrintMode != StiPdfAutoPrintMode.None && !pdfA)
                {
                    var print = settings.AutoPrintMode == StiPdfAutoPrintMode.Dialog
                        ? "this.print({bUI:true,bSilent:false,bShrinkToFit:true});"
                        : "this.print({bUI:false,bSilent:true,bShrinkToFit:true});";
                    catalogBody.Append($"/OpenAction << /S /JavaScript /JS {writer.String(print, catalog)} >> ");
                }
                if (pdfA)
                    catalogBody.Append(WritePdfA(report));

                long signatureOffset = 0;
                if (certificate != null)
                {
                    var signature = writer.NewObject();
                    fields.Add(signatureField);
                    writer.WriteObject(signatureField, $"<< /Type /Annot /Subtype /Widget /FT /Sig /T {writer.String("Signature1", signatureField)} /Rect [0 0 0 0] /F 132 " +
                        $"/P {pageNumbers[0]} 0 R /V {signature} 0 R >>");
                    signatureOffset = WriteSignatureDictionary(signature);
                }
                if (fields.Count > 0)
                {
                    catalogBody.Append($"/AcroForm << /Fields [{string.Join(" ", fields.Select(n => n + " 0 R"))}] ");
                    if (certificate != null) catalogBody.Append("/SigFlags 3 ");
                    if (fields.Count > (certificate != null ? 1 : 0))
                        catalogBody.Append($"/NeedAppearances true /DA {writer.String("/Helv 0 Tf 0 g", catalog)} /DR << /Font << /Helv << /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >> >> >> ");
                    catalogBody.Append(">> ");
                }
                catalogBody.Append(">>");
                writer.WriteObject(catalog, catalogBody.ToString());

                WriteInfo(report, info);

                var encrypt = 0;
                if (writer.Security != null)
                {
                    encrypt = writer.NewObject();
                    writer.WriteObject(encrypt, writer.Security.GetDictionary());
                }
                writer.WriteTrailer(catalog, info, encrypt, fileId);

                var bytes = writer.Output.ToArray();
                if (certificate != null)
                    Sign(bytes, signatureOffset, certificate);
                stream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                FinishExport(report);
            }
        }

        /// <summary>
        /// Writes the page: its background, its components in the order of painting, its links,
        /// bookmarks and fields.
        /// </summary>
        private void WritePage(StiPage page, int index, int pagesRoot, int signatureField)
        {
            var unit = page.Unit;
            var width = unit.ConvertToHInches(page.PageWidth);
            var height = unit.ConvertToHInches(page.PageHeight);
            var margins = StiExportHelper.GetMargins(page);
            pageHeights[index] = height;

            var content = new StiPdfPageWriter(resources, height, margins.Left, margins.Top);
            var background = StiBrush.ToColor(page.Brush);
            if (background.A > 0)
                content.FillRect(new RectangleF((float)-margins.Left, (float)-margins.Top, (float)width, (float)height), background);

            foreach (var comp in StiExportHelper.GetComponents(page))
                WriteComponent(comp, content, index, margins);

            var contentNumber = writer.NewObject();
            writer.WriteStream(contentNumber, string.Empty, Encoding.GetEncoding(1252).GetBytes(content.Content));

            var annots = annotations.Where(a => a.Page == index).Select(a => a.Number).ToList();
            if (signatureField > 0) annots.Add(signatureField);

            var body = new StringBuilder($"<< /Type /Page /Parent {pagesRoot} 0 R /MediaBox [0 0 {StiPdfWriter.F(width * 0.72)} {StiPdfWriter.F(height * 0.72)}] ");
            body.Append($"/Resources {resources.Number} 0 R /Contents {contentNumber} 0 R ");
            if (annots.Count > 0) body.Append($"/Annots [{string.Join(" ", annots.Select(n => n + " 0 R"))}] ");
            body.Append(">>");
            writer.WriteObject(pageNumbers[index], body.ToString());
        }

        /// <summary>
        /// Writes what the component shows, and notes its bookmark, hyperlink and field.
        /// </summary>
        private void WriteComponent(StiComponent comp, StiPdfPageWriter content, int pageIndex, StiMargins margins)
        {
            var rect = StiExportHelper.GetRect(comp).ToRectangleF();

            if (comp.BookmarkValue != null && !string.IsNullOrEmpty(comp.BookmarkValue.ToString()))
                outlines.Add(new Outline { Title = comp.BookmarkValue.ToString(), Page = pageIndex, Top = rect.Top + margins.Top });

            if (settings.AllowEditable == StiPdfAllowEditable.Yes && comp is StiText editable && editable.Editable && !editable.IsExportAsImage(StiExportFormat.Pdf))
            {
                content.FillRect(rect, StiExportHelper.GetBackColor(comp));
                AddField(editable, pageIndex, rect, margins);
                content.DrawBorder(StiExportHelper.GetBorder(comp), rect);
            }
            else
            {
                StiExportHelper.DrawComponent(content, comp, rect, StiExportFormat.Pdf, settings.ImageResolution, settings.ExportRtfTextAsImage);
            }

            var hyperlink = comp.HyperlinkValue?.ToString();
            if (!string.IsNullOrWhiteSpace(hyperlink))
            {
                var number = writer.NewObject();
                annotations.Add(new Annotation { Number = number, Page = pageIndex, Rect = ToPageRect(rect, pageIndex, margins), Link = hyperlink.Trim() });
            }
        }

        /// <summary>
        /// Adds a text field of the form for the editable text.
        /// </summary>
        private void AddField(StiText text, int pageIndex, RectangleF rect, StiMargins margins)
        {
            var number = writer.NewObject();
            fields.Add(number);
            annotations.Add(new Annotation
            {
                Number = number,
                Page = pageIndex,
                Rect = ToPageRect(rect, pageIndex, margins),
                FieldName = $"{text.Name}_{number}",
                FieldValue = StiExportHelper.GetText(text) ?? string.Empty,
                FontSize = text.Font?.SizeInPoints ?? 10
            });
        }

        /// <summary>
        /// Returns the rectangle (hundredths of an inch inside the margins) in the coordinates of
        /// the page (points from its bottom left corner).
        /// </summary>
        private double[] ToPageRect(RectangleF rect, int pageIndex, StiMargins margins)
        {
            var height = pageHeights[pageIndex];
            return new[]
            {
                (margins.Left + rect.Left) * 0.72, (height - margins.Top - rect.Bottom) * 0.72,
                (margins.Left + rect.Right) * 0.72, (height - margins.Top - rect.Top) * 0.72
            };
        }

        private void WriteAnnotation(Annotation annotation)
        {
            var rect = string.Join(" ", annotation.Rect.Select(StiPdfWriter.F));
            var number = annotation.Number;
            if (annotation.FieldName != null)
            {
                writer.WriteObject(number, $"<< /Type /Annot /Subtype /Widget /FT /Tx /F 4 /Rect [{rect}] /P {pageNumbers[annotation.Page]} 0 R " +
                    $"/T {writer.String(annotation.FieldName, number)} /V {writer.String(annotation.FieldValue, number)} " +
                    $"/DA {writer.String($"/Helv {StiPdfWriter.F(annotation.FontSize)} Tf 0 g", number)} /Ff 4096 >>");
                return;
            }

            string action;
            if (annotation.Link.StartsWith("#", StringComparison.Ordinal))
            {
                var target = outlines.FirstOrDefault(o => o.Title == annotation.Link.Substring(1));
                action = target == null ? string.Empty : $"/Dest [{pageNumbers[target.Page]} 0 R /XYZ 0 {StiPdfWriter.F((pageHeights[target.Page] - target.Top) * 0.72)} 0]";
            }
            else
            {
                action = $"/A << /S /URI /URI {writer.String(annotation.Link, number)} >>";
            }
            writer.WriteObject(number, $"<< /Type /Annot /Subtype /Link /Rect [{rect}] /Border [0 0 0] {action} >>");
        }

        /// <summary>
        /// Writes the outline of the bookmarks; returns its number, 0 when there are none.
        /// </summary>
        private int WriteOutlines()
        {
            if (outlines.Count == 0) return 0;

            var root = writer.NewObject();
            var numbers = outlines.Select(o => writer.NewObject()).ToList();
            for (var index = 0; index < outlines.Count; index++)
            {
                var outline = outlines[index];
                var number = numbers[index];
                var body = new StringBuilder($"<< /Title {writer.String(outline.Title, number)} /Parent {root} 0 R ");
                if (index > 0) body.Append($"/Prev {numbers[index - 1]} 0 R ");
                if (index + 1 < numbers.Count) body.Append($"/Next {numbers[index + 1]} 0 R ");
                body.Append($"/Dest [{pageNumbers[outline.Page]} 0 R /XYZ 0 {StiPdfWriter.F((pageHeights[outline.Page] - outline.Top) * 0.72)} 0] >>");
                writer.WriteObject(number, body.ToString());
            }
            writer.WriteObject(root, $"<< /Type /Outlines /First {numbers[0]} 0 R /Last {numbers[numbers.Count - 1]} 0 R /Count {numbers.Count} >>");
            return root;
        }

        private void WriteInfo(StiReport report, int info)
        {
            var date = "D:" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            var body = new StringBuilder("<< ");
            body.Append($"/Title {writer.String(string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias, info)} ");
            if (!string.IsNullOrEmpty(report.ReportAuthor)) body.Append($"/Author {writer.String(report.ReportAuthor, info)} ");
            if (!string.IsNullOrEmpty(report.ReportDescription)) body.Append($"/Subject {writer.String(report.ReportDescription, info)} ");
            if (!string.IsNullOrEmpty(settings.KeywordsString)) body.Append($"/Keywords {writer.String(settings.KeywordsString, info)} ");
            body.Append($"/Creator {writer.String(string.IsNullOrEmpty(settings.CreatorString) ? "Stimulsoft Reports" : settings.CreatorString, info)} ");
            body.Append($"/Producer {writer.String("Stimulsoft Reports", info)} ");
            body.Append($"/CreationDate {writer.String(date, info)} /ModDate {writer.String(date, info)} >>");
            writer.WriteObject(info, body.ToString());
        }

        /// <summary>
        /// Writes the XMP metadata that names the part of PDF/A and the output intent of sRGB;
        /// returns the entries of the catalog that name them.
        /// </summary>
        private string WritePdfA(StiReport report)
        {
            var part = (int)settings.PdfComplianceMode;
            var title = System.Security.SecurityElement.Escape(string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias);
            var date = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
            var xmp = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n" +
                "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n" +
                "<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">" +
                $"<pdfaid:part>{part}</pdfaid:part><pdfaid:conformance>{(part == 1 ? "A" : "B")}</pdfaid:conformance></rdf:Description>\n" +
                $"<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">{title}</rdf:li></rdf:Alt></dc:title></rdf:Description>\n" +
                $"<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreateDate>{date}</xmp:CreateDate><xmp:ModifyDate>{date}</xmp:ModifyDate>" +
                $"<xmp:CreatorTool>{System.Security.SecurityElement.Escape(string.IsNullOrEmpty(settings.CreatorString) ? "Stimulsoft Reports" : settings.CreatorString)}</xmp:CreatorTool></rdf:Description>\n" +
                "<rdf:Description rdf:about=\"\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\"><pdf:Producer>Stimulsoft Reports</pdf:Producer></rdf:Description>\n" +
                "</rdf:RDF></x:xmpmeta>\n<?xpacket end=\"w\"?>";

            var metadata = writer.NewObject();
            var compressed = writer.Compressed;
            writer.Compressed = false;
            writer.WriteStream(metadata, "/Type /Metadata /Subtype /XML", Encoding.UTF8.GetBytes(xmp));
            writer.Compressed = compressed;

            var profile = writer.NewObject();
            writer.WriteStream(profile, "/N 3", StiIccProfile.GetSrgb());
            var intent = writer.NewObject();
            writer.WriteObject(intent, $"<< /Type /OutputIntent /S /GTS_PDFA1 /OutputConditionIdentifier {writer.String("sRGB", intent)} " +
                $"/Info {writer.String("sRGB IEC61966-2.1", intent)} /DestOutputProfile {profile} 0 R >>");

            return $"/Metadata {metadata} 0 R /OutputIntents [{intent} 0 R] " + (part == 1 ? "/MarkInfo << /Marked true >> " : string.Empty);
        }
        #endregion

        #region Methods.Signature
        /// <summary>
        /// Returns the certificate of the signature: from the data of the settings, chosen in the
        /// certificate dialog of the system, or found by its subject name in the store of the user
        /// or of the machine.
        /// </summary>
        private X509Certificate2 GetCertificate()
        {
            if (settings.CertificateData != null)
                return new X509Certificate2(settings.CertificateData, settings.CertificatePassword, X509KeyStorageFlags.Exportable);

            var store = new X509Store(StoreName.My, settings.UseLocalMachineCertificates ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                var candidates = new X509Certificate2Collection(store.Certificates.Cast<X509Certificate2>().Where(c => c.HasPrivateKey).ToArray());
                X509Certificate2Collection found;
                if (settings.GetCertificateFromCryptoUI)
                    found = X509Certificate2UI.SelectFromCollection(candidates, "Digital signature", "Select a certificate", X509SelectionFlag.SingleSelection);
                else
                    found = candidates.Find(X509FindType.FindBySubjectName, settings.SubjectNameString ?? string.Empty, false);

                if (found.Count == 0)
                    throw new CryptographicException("No certificate with a private key was found for the digital signature.");
                return found[0];
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Writes the signature dictionary with room for the signature; returns the place of its
        /// byte range.
        /// </summary>
        private long WriteSignatureDictionary(int number)
        {
            var start = writer.Output.Length;
            var body = new StringBuilder("<< /Type /Sig /Filter /Adobe.PPKLite /SubFilter /adbe.pkcs7.detached ");
            body.Append("/ByteRange [0 0000000000 0000000000 0000000000] ");
            body.Append($"/Contents <{new string('0', SignatureLength * 2)}> ");
            if (!string.IsNullOrEmpty(settings.DigitalSignatureReason)) body.Append($"/Reason {writer.String(settings.DigitalSignatureReason, number)} ");
            if (!string.IsNullOrEmpty(settings.DigitalSignatureLocation)) body.Append($"/Location {writer.String(settings.DigitalSignatureLocation, number)} ");
            if (!string.IsNullOrEmpty(settings.DigitalSignatureContactInfo)) body.Append($"/ContactInfo {writer.String(settings.DigitalSignatureContactInfo, number)} ");
            body.Append($"/M {writer.String("D:" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), number)} >>");
            writer.WriteObject(number, body.ToString());
            return start;
        }

        /// <summary>
        /// Fills the byte range and the detached PKCS #7 signature of the bytes outside the
        /// signature's contents.
        /// </summary>
        private static void Sign(byte[] bytes, long dictionaryOffset, X509Certificate2 certificate)
        {
            var text = Encoding.GetEncoding(1252).GetString(bytes, (int)dictionaryOffset, Math.Min(bytes.Length - (int)dictionaryOffset, SignatureLength * 2 + 512));
            var rangeAt = (int)dictionaryOffset + text.IndexOf("/ByteRange [", StringComparison.Ordinal) + "/ByteRange [".Length;
            var contentsAt = (int)dictionaryOffset + text.IndexOf("/Contents <", StringComparison.Ordinal) + "/Contents ".Length;
            var contentsEnd = contentsAt + SignatureLength * 2 + 2;

            var range = $"0 {contentsAt:D10} {contentsEnd:D10} {bytes.Length - contentsEnd:D10}";
            Encoding.ASCII.GetBytes(range, 0, range.Length, bytes, rangeAt);

            var signed = new byte[contentsAt + bytes.Length - contentsEnd];
            Array.Copy(bytes, 0, signed, 0, contentsAt);
            Array.Copy(bytes, contentsEnd, signed, contentsAt, bytes.Length - contentsEnd);

            var cms = new SignedCms(new ContentInfo(signed), true);
            var signer = new CmsSigner(certificate) { IncludeOption = X509IncludeOption.EndCertOnly };
            signer.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.Now));
            cms.ComputeSignature(signer, true);
            var hex = BitConverter.ToString(cms.Encode()).Replace("-", string.Empty);
            if (hex.Length > SignatureLength * 2)
                throw new CryptographicException("The digital signature is too long.");
            Encoding.ASCII.GetBytes(hex, 0, hex.Length, bytes, contentsAt + 1);
        }
        #endregion

        #region class Outline, Annotation
        private sealed class Outline
        {
            public string Title { get; set; }

            public int Page { get; set; }

            public double Top { get; set; }
        }

        private sealed class Annotation
        {
            public int Number { get; set; }

            public int Page { get; set; }

            public double[] Rect { get; set; }

            public string Link { get; set; }

            public string FieldName { get; set; }

            public string FieldValue { get; set; }

            public float FontSize { get; set; }
        }
        #endregion
    }
}
