using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    /// <summary>
    /// Validate action that rejects values outside MinValue..MaxValue, both bounds inclusive.
    /// </summary>
    internal class StiPdfNumberBoxRageValidate : StiPdfObject
    {
        internal List<byte> Save(StiPdfNumberBox numberBox)
        {
            var span = new List<byte>();

            AddStartObject(ID, span);
            AddTextLine("<<", span);

            // MinValue and MaxValue are written with invariant formatting, so the script always
            // gets a dot decimal separator.
            AddTextLine(FormattableString.Invariant($"/JS (AFRange_Validate\\(true, {numberBox.MinValue}, true, {numberBox.MaxValue}\\);)"), span);

            AddTextLine("/S /JavaScript", span); //JavaScript	
            AddTextLine(">>", span);

            AddEndObject(span);

            StartByte = span.Count;
            return span;
        }
    }
}
