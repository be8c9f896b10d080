/*
 * Date and time format codes with explicit values from 0 to 2.
 */
using System;

namespace Stimulsoft.Form.Pdf.Import.Utils
{
    internal enum StiImportDateTimeFormat
    {
        DateTime = 0x00,
        Date = 0x01,
        Time = 0x02
    }
}
