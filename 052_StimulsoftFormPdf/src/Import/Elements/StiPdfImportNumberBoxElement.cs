/*
 * A number box element; Numbers is the value string the helper stores. MinValue, MaxValue and
 * MaxLengthCount each go with an enabling flag. Symbol goes with a flag for its side, JSCodeString
 * goes with IsJSInside, and DecimalDigits, ThousandSeparator and Type are plain settings.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using Stimulsoft.Form.Pdf.Import.Utils;
using System;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportNumberBoxElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal string Numbers { get; set; }
        internal string JSCodeString { get; set; }
        internal string Symbol { get; set; }
        internal bool IsMaxLength { get; set; }
        internal bool IsMinMaxValues { get; set; }
        internal bool SymbolPlaseIsOnRightSyde { get; set; }
        internal bool IsJSInside { get; set; }
        internal decimal MinValue { get; set; }
        internal decimal MaxValue { get; set; }
        internal int DecimalDigits { get; set; }
        internal int ThousandSeparator { get; set; }
        internal int MaxLengthCount { get; set; }
        internal StiImportNumberBoxType Type { get; set; }
        #endregion inner fields (internal)
    }
}
