/*
 * Builds the display format string for a date picker from a date/time kind, an optional culture
 * and an optional time mask. With a culture the patterns come from that culture's DateTimeFormat;
 * without one they come from StiTimeFormatHelper's date format, separator and converted mask.
 * SetDateTimePickerFormat only assigns the resulting string to the picker's CustomFormat.
 */
using System;
using Stimulsoft.Base.Localization;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    public static class StiDateTimeFormatHelper
    {
        #region Methods
        public static void SetDateTimePickerFormat(StiDatePicker picker, StiDateTimeType type, CultureInfo culture = null, string mask = null)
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
                        // A mask equal to StiTimeFormatHelper.HoursMinutes picks the short time
                        // pattern, and any other mask, null included, picks the long one. For
                        // example, en-US with that mask gives "M/d/yyyy, h:mm tt".
                        var timePattern = StiTimeFormatHelper.HoursMinutes == mask ? culture.DateTimeFormat.ShortTimePattern : culture.DateTimeFormat.LongTimePattern;
                        return culture.DateTimeFormat.ShortDatePattern + ", " + timePattern;
                    }

                    // Without a culture the parts are joined as date format, helper separator, one
                    // space, then the local time format built from the mask.
                    return StiTimeFormatHelper.GetDateFormat() + StiTimeFormatHelper.GetSeparator() + " " + GetTimeFormat(mask);

                case StiDateTimeType.YearMonthDay:
                    if (culture == null)
                        return StiTimeFormatHelper.GetDateFormat();

                    return culture.DateTimeFormat.ShortDatePattern;

                case StiDateTimeType.TimeOnly:
                    if (culture != null)
                        return StiTimeFormatHelper.HoursMinutes == mask ? culture.DateTimeFormat.ShortTimePattern : culture.DateTimeFormat.LongTimePattern;

                    return GetTimeFormat(mask);

                // Every other type falls back to the time format alone, the same result as
                // TimeOnly without a culture.
                default:
                    return GetTimeFormat(mask);
            }
        }

        private static string GetTimeFormat(string mask)
        {
            return StiTimeFormatHelper.ConvertTimeFormatToLocal(mask);
        }

        public static bool IsUSADateTimeFormat
        {
            get
            {
                return StiTimeFormatHelper.IsUSADateTimeFormat;
            }
        }
        #endregion
    }
}
