/*
 * Produces PDF bytes from a form by exporting a clone, so the caller's form is never altered,
 * while the clone keeps the source Guid. When a parameter getter is set, every label's
 * {External('name')} placeholders are first replaced with the getter's values, and the result
 * becomes the label's expression as a quoted string literal.
 */
using System.Linq;
using Stimulsoft.Form.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;

namespace Stimulsoft.Form.Pdf.Export
{
    public class StiPdfExporter
    {
        private readonly StiPdfExporterSettings exportSettings;

        public byte[] ExportForm(StiForm form)
        {
            var formGuid = form.Guid;
            form = (StiForm) form.Clone();
            form.Guid = formGuid;
            if (exportSettings.ExternalParameterGetter != null)
            {
                SubstituteExternalParameters(form);
            }

            return StiExportToPDF.ExportToPdf(form, exportSettings.UsePdfA, exportSettings.ReadOnly);
        }

        private void SubstituteExternalParameters(StiForm form)
        {
            var labels = form.GetAllItems().OfType<StiLabelElement>();

            foreach (var label in labels)
            {
                var text = StiPdfExporterSettings.ExternalParameterRegex.Replace(label.Text, match =>
                {
                    if (!match.Success)
                    {
                        return match.Value;
                    }

                    var parameterName = match.Groups["ExternalParameterName"].Value;
                    var value = exportSettings.ExternalParameterGetter.Invoke(parameterName);

                    // A null from the getter removes the placeholder instead of leaving it in the
                    // text.
                    return value ?? string.Empty;
                });
                // Backslashes are escaped first so the backslashes added by the later replacements
                // are not doubled; for example, It's becomes {'It\'s'}.
                label.Expression = $"{{'{text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n")}'}}";
            }
        }

        public StiPdfExporter(StiPdfExporterSettings exportSettings)
        {
            this.exportSettings = exportSettings;
        }

        public StiPdfExporter()
        {
            this.exportSettings = new StiPdfExporterSettings();
        }
    }
}
