/*
 * Maps a 1-based month number to its entry in DateHelper.Months and back. Convert reads index
 * value - 1, so 1 gives the first entry. ConvertBack returns the 1-based position of the first
 * equal string, or -1 when none matches.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class MonthConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DateHelper.Months[(int) value - 1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var i = 1;
            foreach (var month in DateHelper.Months)
            {
                if (month == (string) value)
                {
                    return i;
                }

                i++;
            }

            return -1;
        }
    }
}
