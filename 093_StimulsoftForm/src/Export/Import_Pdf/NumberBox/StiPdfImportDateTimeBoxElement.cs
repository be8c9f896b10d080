/*
 * Adds to the shared element the field's value text, its date, date-time or time format, an
 * optional length limit, and an optional minimum and maximum read from the field's range script.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Utils.Enums;

namespace Stimulsoft.Form.Export.Import_Pdf.NumberBox
{
    internal class StiPdfImportDateTimeBoxElement : StiPdfImportElement
    {
        internal string Date { get; set; }

        internal StiDateTimeFormate DateFormat { get; set; }

        internal bool IsMaxLength { get; set; }

        internal int MaxLengthCount { get; set; }

        internal bool IsMinMaxValues { get; set; }

        internal decimal MinValue { get; set; }

        internal decimal MaxValue { get; set; }
    }
}
