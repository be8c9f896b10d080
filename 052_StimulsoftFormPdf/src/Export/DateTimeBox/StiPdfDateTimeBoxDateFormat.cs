/*
 * Writes a PDF JavaScript action object for a date-time box. Its /JS script calls AFDate_FormatEx
 * or AFTime_FormatEx with the box's format string. The box's DateFormat picks both the function
 * and whether DateFormatString or TimeFormatString is used. The text is built from pieces: some go
 * through StiPdfUtils.DateTimeStringToByteEncoder, while the parentheses of the call are appended
 * as raw UTF-8 bytes. Each one is preceded by a backslash, so it is escaped inside the PDF literal
 * string. The result is wrapped in object start/end markers with /S /JavaScript, and StartByte is
 * set to the total byte length.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Stimulsoft.Form;
using System.Drawing.Printing;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Page;


namespace Stimulsoft.Form.Pdf.Export.DateTimeBox
{
    internal class StiPdfDateTimeBoxDateFormat : StiPdfObject
    {
        #region Properties     
        internal StiPdfDateTimeBox DateTimeBox { get; set; }
        #endregion

        #region Methods
        internal List<byte> Save()
        {
            List<byte> data = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, data);
            StiPdfUtils.AddTextLine("<<", data);

            // Date, DateTime and the default branch write identical output. Only Time differs,
            // using AFTime_FormatEx with TimeFormatString.
            switch (DateTimeBox.DateFormat)
            {
                case StiDateTimeFormate.Date:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFDate_FormatEx\\", data);
                        // The encoded piece ended with a backslash, so this raw "(" is escaped and
                        // does not end the /JS string.
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        // The format string is wrapped in double quotes so the script receives it
                        // as a JavaScript string literal.
                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + this.DateTimeBox.DateFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        // This final ")" has no backslash before it, so it closes the /JS literal
                        // string opened by "/JS (".
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
                case StiDateTimeFormate.DateTime:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFDate_FormatEx\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + this.DateTimeBox.DateFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
                // Time mode switches to AFTime_FormatEx and reads TimeFormatString instead of
                // DateFormatString.
                case StiDateTimeFormate.Time:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFTime_FormatEx\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + this.DateTimeBox.TimeFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
                // Any other DateFormat value is treated the same as Date.
                default:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFDate_FormatEx\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + this.DateTimeBox.DateFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));
                        
                        StiPdfUtils.AddEndLine(data);

                        break;
                    }
            }
            // /S /JavaScript marks the dictionary as a JavaScript action, so the /JS text is run
            // as script.
            StiPdfUtils.AddTextLine("/S /JavaScript", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);

            // StartByte records the byte length of this object after it is fully built.
            this.StartByte = data.Count;

            return data;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The box is kept so that Save reads DateFormat and the format strings at save time, not
        /// at construction.
        /// </summary>
        internal StiPdfDateTimeBoxDateFormat(StiPdfDateTimeBox dateTimeBox)
        {
            this.DateTimeBox = dateTimeBox;
        }
        #endregion
    }
}
