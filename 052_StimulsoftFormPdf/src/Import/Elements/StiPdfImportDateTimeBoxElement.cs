/*
 * Output of the date box parser. MinValue and MaxValue matter only when IsMinMaxValues is set,
 * MaxLengthCount only when IsMaxLength is set, and DateFormat stays at its default unless a known
 * format is found.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportDateTimeBoxElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal string Date { get; set; }
        internal int MaxLengthCount { get; set; }
        internal bool IsMinMaxValues { get; set; }
        internal bool IsMaxLength { get; set; }
        internal decimal MinValue { get; set; }
        internal decimal MaxValue { get; set; }
        internal StiImportDateTimeFormat DateFormat { get; set; }
        #endregion inner fields (internal)
    }
}
