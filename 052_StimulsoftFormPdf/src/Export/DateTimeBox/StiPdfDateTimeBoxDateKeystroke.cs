/*
 * Writes a PDF JavaScript action object whose script calls AFDate_KeystrokeEx or
 * AFTime_KeystrokeEx, the checks run while the user types into the field. It mirrors the format
 * action exactly except for the function names. DateFormat chooses between date and time. Date,
 * DateTime and unknown values use DateFormatString; Time uses TimeFormatString. The call's
 * parentheses are written as raw bytes after encoded pieces ending in a backslash, so they are
 * escaped inside the PDF literal string. Only the last ")" is left unescaped, and it closes /JS.
 * Object markers frame the dictionary, and StartByte receives the final byte count.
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
    internal class StiPdfDateTimeBoxDateKeystroke : StiPdfObject
    {
        #region Properties
        internal StiPdfDateTimeBox DateTimeBox { get; set; }
        #endregion

        #region Methods
        internal List<byte> Save()
        {
            List<byte> data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);

            // Only Time changes the output. The other three branches produce the same bytes.
            switch (DateTimeBox.DateFormat)
            {
                case StiDateTimeFormate.Date:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFDate_KeystrokeEx\\", data);
                        // This raw "(" follows a backslash written by the encoder, so it stays
                        // part of the script text.
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        // The quotes make the format string a JavaScript string argument.
                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + DateTimeBox.DateFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        // The unescaped ")" ends the /JS literal string.
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
                case StiDateTimeFormate.DateTime:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFDate_KeystrokeEx\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + DateTimeBox.DateFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
                case StiDateTimeFormate.Time:
                    {
                        // Time fields use the time keystroke function with TimeFormatString.
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFTime_KeystrokeEx\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + DateTimeBox.TimeFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
                // Unrecognized DateFormat values fall back to the date keystroke check.
                default:
                    {
                        StiPdfUtils.DateTimeStringToByteEncoder("/JS (", "AFDate_KeystrokeEx\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes("("));

                        StiPdfUtils.DateTimeStringToByteEncoder("", "\"" + DateTimeBox.DateFormatString + "\"\\", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.DateTimeStringToByteEncoder("", ";", data);
                        data.AddRange(Encoding.UTF8.GetBytes(")"));

                        StiPdfUtils.AddEndLine(data);
                        break;
                    }
            }

            // Declares the dictionary a JavaScript action.
            StiPdfUtils.AddTextLine("/S /JavaScript", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);

            // Set after the object is complete, so it equals the byte length of the whole object.
            this.StartByte = data.Count;

            return data;
        }
        #endregion

        #region Ctor
        internal StiPdfDateTimeBoxDateKeystroke(StiPdfDateTimeBox dateTimeBox)
        {
            this.DateTimeBox = dateTimeBox;
        }
        #endregion
    }
}
