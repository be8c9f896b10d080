/*
 * Holds a checkbox group read from a PDF: one placeholder option per child box and the index of
 * the child marked selected.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;

namespace Stimulsoft.Form.Export.Import_Pdf.MultipleSelection
{
    internal class StiPdfImportMultipleSelectionElement : StiPdfImportElement
    {
        internal List<string> Options { get; set; } = new List<string>();
        internal int SelectedCheckBoxIndex { get; set; }
    }
}
