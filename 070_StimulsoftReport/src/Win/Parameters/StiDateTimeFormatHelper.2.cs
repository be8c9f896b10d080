/*
 * Builds DateTimePicker custom format strings for date, time or date-and-time parameters. The two
 * SetDateTimePickerFormat overloads, one for the WinForms picker and one for StiDateTimePicker,
 * both just assign the string from GetDateTimeFormat. When a culture is given, its short date
 * pattern and its short or long time pattern are used. Otherwise the patterns come from the shared
 * StiTimeFormatHelper, and the time mask is converted to a local format.
 */
#region Using directives

using System.Globalization;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;

#endregion ;

namespace Stimulsoft.Report.Win.Parameters
{
    public static class StiDateTimeFormatHelper
    {
        public static void SetDateTimePickerFormat(DateTimePicker picker, StiDateTimeType type, CultureInfo culture = null, string mask = null)
        {
            picker.CustomFormat = GetDateTimeFormat(type, culture, mask);
        }

        public static void SetDateTimePickerFormat(StiDateTimePicker picker, StiDateTimeType type, CultureInfo culture = null, string mask = null)
        {
            picker.CustomFormat = GetDateTimeFormat(type, culture, mask);
        }

        public static string GetDateTimeFormat(StiDateTimeType type, CultureInfo culture = null, string mask = null)
        {
            switch (type)
            {
                case StiDateTimeType.DateAndTime:
                    if (culture != null)
                    {
                        // With en-US and the hours-minutes mask this gives "M/d/yyyy, h:mm tt".
                        // Any other mask, including null, selects the long time pattern, which has
                        // seconds.
                        return culture.DateTimeFormat.ShortDatePattern + ", " + (Stimulsoft.Base.StiTimeFormatHelper.HoursMinutes == mask ? culture.DateTimeFormat.ShortTimePattern : culture.DateTimeFormat.LongTimePattern);
                    }
                    // Without a culture, the separator comes from StiTimeFormatHelper and is
                    // followed by a space, unlike the fixed ", " above.
                    return Stimulsoft.Base.StiTimeFormatHelper.GetDateFormat() + Stimulsoft.Base.StiTimeFormatHelper.GetSeparator() + " " + GetTimeFormat(mask);

                case StiDateTimeType.Date:
                    if (culture != null)
                    {
                        return culture.DateTimeFormat.ShortDatePattern;
                    }
                    return Stimulsoft.Base.StiTimeFormatHelper.GetDateFormat();

                case StiDateTimeType.Time:
                    if (culture != null)
                    {
                        return Stimulsoft.Base.StiTimeFormatHelper.HoursMinutes == mask ? culture.DateTimeFormat.ShortTimePattern : culture.DateTimeFormat.LongTimePattern;
                    }
                    return GetTimeFormat(mask);

                // Any other type is formatted as time only.
                default:
                    return GetTimeFormat(mask);
            }
        }

        private static string GetTimeFormat(string mask)
        {
            return Stimulsoft.Base.StiTimeFormatHelper.ConvertTimeFormatToLocal(mask);
        }

        /// <summary>
        /// Passes through the shared helper's setting unchanged.
        /// </summary>
        public static bool IsUSADateTimeFormat =>
            Stimulsoft.Base.StiTimeFormatHelper.IsUSADateTimeFormat;
    }
}
