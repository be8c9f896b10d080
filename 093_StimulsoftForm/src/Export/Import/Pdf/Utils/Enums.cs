/*
 * Declares four nested enums for import settings: date-time format, horizontal alignment, line
 * weight and number box type. All of them are grouped inside one internal class and carry no
 * logic.
 */
namespace Stimulsoft.Form.Export.Import.Pdf.Utils
{
    internal class Enums
    {
        internal enum StiImportDateTimeFormat
        {
            DateTime,
            Date,
            Time
        }

        internal enum StiImportHorizontalAlignment
        {
            Left,
            Center,
            Right
        }

        internal enum StiImportLineWeight
        {
            Thin,
            Normal,
            Thick
        }

        internal enum StiImportNumberBoxType
        {
            Integer,
            Decimal,
            Currency
        }
    }
}
