/*
 * Maps a variable's date/time kind to a .NET format string. An explicit culture supplies its own
 * patterns; otherwise fixed patterns are used, picked by whether the current culture writes the
 * month first. StiDialogInfoValue calls GetDateTimeFormat without a culture, so its result follows
 * the thread culture.
 */
using Avalonia.Controls;
using Stimulsoft.Report.Dictionary;
using System.Globalization;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters;
public static class StiDateTimeFormatHelper
{
    public static void SetDateTimePickerFormat(DatePicker picker, StiDateTimeType type,
        CultureInfo? culture = null)
    {
    }

    /// <summary>
    /// When a culture is given, DateAndTime joins its short date and long time patterns with a
    /// comma; for en-US that gives "M/d/yyyy, h:mm:ss tt".
    /// </summary>
    public static string GetDateTimeFormat(StiDateTimeType type, CultureInfo? culture = null)
    {
        switch (type)
        {
            case StiDateTimeType.DateAndTime:
            {
                if (culture != null)
                    return culture.DateTimeFormat.ShortDatePattern + ", " + culture.DateTimeFormat.LongTimePattern;
                else if (IsUSADateTimeFormat)
                    return "MM.dd.yyyy; hh:mm:ss tt";
                else
                    return "dd.MM.yyyy, HH:mm:ss";
            }

            case StiDateTimeType.Date:
            {
                if (culture != null)
                    return culture.DateTimeFormat.ShortDatePattern;
                else if (IsUSADateTimeFormat)
                    return "MM.dd.yyyy";
                else
                    return "dd.MM.yyyy";
            }

            case StiDateTimeType.Time:
            {
                if (culture != null)
                    return culture.DateTimeFormat.LongTimePattern;
                else if (IsUSADateTimeFormat)
                    return "HH:mm:ss";
                else
                    return "HH:mm:ss";
            }
        }

        // Any type other than the three handled cases falls through to a 24-hour time pattern.
        if (IsUSADateTimeFormat)
            return "HH:mm:ss";
        else
            return "HH:mm:ss";
    }

    public static bool IsUSADateTimeFormat
    {
        get
        {
            // Reads month-first order from the current culture's short date pattern. en-US
            // "M/d/yyyy" starts with m and gives true, while de-DE "dd.MM.yyyy" gives false.
            // Lowercasing lets both M and m match.
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToLowerInvariant().StartsWith("m");
        }
    }
}
