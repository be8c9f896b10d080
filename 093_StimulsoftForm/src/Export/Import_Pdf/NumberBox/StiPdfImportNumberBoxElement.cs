/*
 * Holds a number field's data on top of the shared element: the value text, an optional length
 * limit, an optional minimum and maximum, the number type, decimal digits, the thousand separator
 * setting, and the symbol together with the side it appears on.
 */
using System;
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Utils.Enums;

namespace Stimulsoft.Form.Export.Import_Pdf.NumberBox
{
    //Elements from acroform
    internal class StiPdfImportNumberBoxElement : StiPdfImportElement
    {        
        internal string Numbers { get; set; }

        internal bool IsMaxLength { get; set; }

        internal int MaxLengthCount { get; set; }

        internal bool IsMinMaxValues { get; set; }

        internal decimal MinValue { get; set; }

        internal decimal MaxValue { get; set; }

        internal StiNumberBoxType Type { get; set; }

        internal int DecimalDigits { get; set; }

        internal int ThousandSeparator { get; set; }

        internal string Symbol { get; set; }

        internal bool SymbolPlaseIsOnRightSyde { get; set; }
    }
}
