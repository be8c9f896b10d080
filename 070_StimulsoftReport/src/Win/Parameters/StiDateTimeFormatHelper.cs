/*
 * Builds the custom format string a date-time picker shows, from the kind of date-time value, an
 * optional culture and an optional time mask. Both setters pass their arguments to
 * GetDateTimeFormat and assign its result. GetDateTimeFormat takes patterns from the culture when
 * one is given and otherwise from StiTimeFormatHelper.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using System.Globalization;
using System.Windows.Forms;
#endregion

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
                // Any kind other than Date, DateAndTime and Time falls back to the time format
                // built from the mask.
                default:
                    return GetTimeFormat(mask);

                case StiDateTimeType.Date:
                    if (culture == null)
                        return StiTimeFormatHelper.GetDateFormat();
                    else
                        return culture.DateTimeFormat.ShortDatePattern;

                case StiDateTimeType.DateAndTime:
                    if (culture != null)
                    {
                        // Only a mask equal to HoursMinutes picks the short time pattern; any
                        // other mask, null included, picks the long one. For en-US with that mask
                        // the result is "M/d/yyyy, h:mm tt".
                        var timeMask = StiTimeFormatHelper.HoursMinutes == mask ? culture.DateTimeFormat.ShortTimePattern : culture.DateTimeFormat.LongTimePattern;
                        return culture.DateTimeFormat.ShortDatePattern + ", " + timeMask;
                    }
                    else
                    {
                        // Without a culture, the date and time parts are joined by the helper's
                        // separator followed by a space.
                        return StiTimeFormatHelper.GetDateFormat() + StiTimeFormatHelper.GetSeparator() + " " + GetTimeFormat(mask);
                    }

                case StiDateTimeType.Time:
                    if (culture != null)
                    {
                        return StiTimeFormatHelper.HoursMinutes == mask ? culture.DateTimeFormat.ShortTimePattern : culture.DateTimeFormat.LongTimePattern;
                    }
                    else
                    {
                        return GetTimeFormat(mask);
                    }
            }
        }

        public static bool IsUSADateTimeFormat => StiTimeFormatHelper.IsUSADateTimeFormat;

        private static string GetTimeFormat(string mask)
        {
            return StiTimeFormatHelper.ConvertTimeFormatToLocal(mask);
        }
	}
}
