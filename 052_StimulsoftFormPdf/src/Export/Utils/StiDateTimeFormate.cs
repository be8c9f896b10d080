/*
 * Choices for formatting a value as a date, a time or both.
 */
namespace Stimulsoft.Form.Pdf.Export.Utils
{
    internal enum StiDateTimeFormate
    {
        Date,
        Time,
        DateTime
    }
}
