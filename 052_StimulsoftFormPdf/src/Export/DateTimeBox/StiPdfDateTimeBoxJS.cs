/*
 * Writes a PDF object for a date-time box's custom script. When IsJS is set, it is a JavaScript
 * action whose /JS is JSCodeString. Otherwise it is an empty dictionary, so the object still
 * exists with an ID. StartByte receives the byte length.
 */
using System.Collections.Generic;

using Stimulsoft.Form;
using System.Drawing.Printing;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Page;


namespace Stimulsoft.Form.Pdf.Export.DateTimeBox
{
    internal class StiPdfDateTimeBoxJS : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfDateTimeBox dateTimeBox)
        {
            List<byte> data = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, data);
            StiPdfUtils.AddTextLine("<<", data);

            // Both /JS and /S are written only when IsJS is true, so a disabled script leaves "<<
            // >>".
            if (dateTimeBox.IsJS)
            {
                StiPdfUtils.StringToByteEncoder("/JS (", dateTimeBox.JSCodeString, data);
                StiPdfUtils.AddEndLine(data);
                StiPdfUtils.AddTextLine("/S /JavaScript", data);
            }

            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            this.StartByte = data.Count;

            return data;
        }
        #endregion
    }
}
