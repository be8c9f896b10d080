/*
 * Alignment, number-box and date-time format choices for the PDF import, grouped as nested enums
 * of one class.
 */
using System;

namespace Stimulsoft.Form.Export.Import_Pdf.Utils
{
    class Enums
    {
        internal enum StiHorizontalAlignment
        {
            Left,
            Center,
            Right
        }

        internal enum StiNumberBoxType
        {
            Integer,
            Decimal,
            Currency
        }

        internal enum StiDateTimeFormate
        {
            DateTime,
            Date,
            Time
        }
    }
}
