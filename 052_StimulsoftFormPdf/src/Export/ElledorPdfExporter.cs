/*
 * Produces PDF bytes from a form without touching the caller's form, because all work is done on a
 * clone. When the settings carry an external-parameter getter, every label's text is first
 * rewritten so that each {External('name')} placeholder holds the value the getter returns, and
 * the result is stored as a fixed quoted expression. The prepared clone is then passed to
 * StiExportToPDF together with the PDF/A and read-only flags. Settings are fixed at construction,
 * and the parameterless constructor uses defaults with both flags false and no getter.
 */
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Items.Elements;

using System.Linq;
using System;

namespace Stimulsoft.Form.Pdf.Export
{
    public class ElledorPdfExporter
    {
        private readonly ElledorPdfExporterSettings exportSettings;

        /// <summary>
        /// Exports a form to PDF.
        /// </summary>
        /// <param name="form">The form to export.</param>
        /// <returns>A byte array of the exported PDF.</returns>
        public byte[] ExportForm(Items.StiForm form)
        {
            // The Guid is saved before cloning and written back onto the copy, so the exported
            // form carries the same Guid as the source.
            var oldFormGuid = form.Guid;
            form = (Items.StiForm)form.Clone();
            form.Guid = oldFormGuid;

            // Without a getter, label expressions are exported unchanged and any placeholders stay
            // as written.
            if (exportSettings.ExternalParameterGetter != null)
            {
                SubstituteExternalParameters(form);
            }

            return StiExportToPDF.ExportToPdf(form, exportSettings.UsePdfA, exportSettings.ReadOnly);
        }

        private void SubstituteExternalParameters(Items.StiForm form)
        {
            var labels = form.GetAllItems().OfType<StiLabelElement>();
            foreach (var label in labels)
            {
                // Each placeholder is replaced by the getter's value for its captured name, and a
                // null value becomes empty; e.g. "A{External('p')}B" with getter("p") returning
                // "1" gives "A1B".
                var newValue = ElledorPdfExporterSettings.ExternalParameterRegex.Replace(label.Text.Value, (match) =>
                {
                    if (!match.Success)
                    {
                        return match.Value;
                    }

                    var paramName = match.Groups["ExternalParameterName"].Value;
                    var value = exportSettings.ExternalParameterGetter(paramName);

                    return value ?? string.Empty;
                });

                // The result becomes a quoted expression literal, its backslashes, quotes and line
                // ends escaped as the script reads them.
                label.Text.Expression = $"{{'{newValue.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n")}'}}";
            }
        }

        public ElledorPdfExporter(ElledorPdfExporterSettings exportSettings)
        {
            this.exportSettings = exportSettings;
        }

        public ElledorPdfExporter()
        {
            this.exportSettings = new ElledorPdfExporterSettings();
        }
    }
}
