/*
 * Turns a form into PDF bytes. The exporter clones the form and restores its Guid on the clone.
 * When a parameter callback is set, it rewrites each label's {External('name')} placeholders with
 * values from that callback. Finally it passes the clone to the PDF writer with the PDF/A and
 * read-only flags.
 */
using Stimulsoft.Form.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Stimulsoft.Form.Export.Pdf
{
    public class StiPdfExporter
    {
        private readonly StiPdfExporterSettings exportSettings;

        public byte[] ExportForm(StiForm form)
        {
            var guid = form.Guid;

            // The Guid is reassigned after cloning so the copy keeps the caller's form identity.
            form = (StiForm) ((StiFormObject) form).Clone();
            form.Guid = guid;

            if (exportSettings.ExternalParameterGetter != null)
            {
                SubstituteExternalParameters(form);
            }

            return StiExportToPDF.ExportToPdf(form, exportSettings.UsePdfA, exportSettings.ReadOnly);
        }

        private void SubstituteExternalParameters(StiForm form)
        {
            var labelElems = form.GetAllItems().OfType<StiLabelElement>();

            foreach (var labelElem in labelElems)
            {
                // The lazy .*? stops at the first ')}', so "{External('a')} {External('b')}" is
                // replaced as two matches. With a getter returning "Bob" for "a", the label
                // becomes "Bob " followed by b's value. A null result becomes empty text.
                var externalParameterSubstitutedText = StiPdfExporterSettings.ExternalParameterRegex.Replace(
                    labelElem.Text,
                    match =>
                    {
                        if (!match.Success)
                        {
                            return match.Value;
                        }

                        var paramName = match.Groups["ExternalParameterName"].Value;

                        var param = exportSettings.ExternalParameterGetter.Invoke(paramName);

                        return param ?? string.Empty;
                    }
                );

                // Backslashes are escaped first so the backslashes added for quotes and line
                // breaks are not doubled. For example, it's becomes {'it\'s'}.
                labelElem.Expression = "{'" + externalParameterSubstitutedText.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "'}";
            }
        }

        public StiPdfExporter(StiPdfExporterSettings exportSettings)
        {
            this.exportSettings = exportSettings;
        }
    }

    public class StiPdfExporterSettings
    {
        public bool UsePdfA { get; set; }

        public bool ReadOnly { get; set; }

        public Func<string, string> ExternalParameterGetter { get; set; }

        internal static readonly Regex ExternalParameterRegex = new Regex("{External\\('(?<ExternalParameterName>.*?)'\\)}");
    }
}
