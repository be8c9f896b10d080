/*
 * Declares three nested export enums for date-time format, horizontal alignment and the send
 * button's four submit formats. They carry no logic.
 */
namespace Stimulsoft.Form.Export.Pdf.Utils
{
    internal class Enums
    {
        internal enum StiDateTimeFormate
        {
            Date,
            Time,
            DateTime
        }

        internal enum StiHorizontalAlignment
        {
            Left,
            Center,
            Right
        }

        internal enum StiSendButtonType
        {
            AllPdf,
            Html,
            XFDF,
            FDF
        }
    }
}
