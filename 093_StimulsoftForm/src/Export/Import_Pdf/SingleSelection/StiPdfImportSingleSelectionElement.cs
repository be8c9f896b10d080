/*
 * Holds a radio button group read from a PDF: one placeholder option per button and the index of
 * the chosen one.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;

namespace Stimulsoft.Form.Export.Import_Pdf.SingleSelection
{
    internal class StiPdfImportSingleSelectionElement : StiPdfImportElement
    {
        internal List<string> Options { get; set; } = new List<string>();
        internal int SelectedRadiobuttonIndex { get; set; }
    }
}
