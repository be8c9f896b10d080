using System;
using System.Collections.Generic;

using Stimulsoft.Form;
using System.Drawing.Printing;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Page;


namespace Stimulsoft.Form.Pdf.Export.DateTimeBox
{
    /// <summary>
    /// Writes a validate action that calls AFRange_Validate with both bounds enabled.
    /// </summary>
    internal class StiPdfDateTimeBoxRageValidate : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfDateTimeBox dateTimeBox)
        {
            List<byte> data = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            
            // MinValue and MaxValue are inserted with invariant culture formatting, so a
            // culture using a comma decimal separator does not change the script's argument list.
            StiPdfUtils.AddTextLine(FormattableString.Invariant($"/JS (AFRange_Validate\\(true, {dateTimeBox.MinValue}, true, {dateTimeBox.MaxValue}\\);)"), data);

            StiPdfUtils.AddTextLine("/S /JavaScript", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);

            this.StartByte = data.Count;

            return data;
        }
        #endregion
    }
}
