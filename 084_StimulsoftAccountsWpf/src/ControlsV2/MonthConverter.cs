/*
 * Converts a 1-based month number to its entry in DateHelper.Months, for example 3 to the item at
 * index 2. ConvertBack searches the list for the given name and returns its 1-based position, or
 * -1 when no entry matches.
 */
using System;
using System.Windows.Data;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public class MonthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (DateHelper.Months)[(int)value - 1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var num = 1;
            foreach (var item in DateHelper.Months)
            {
                if (item == (string)value)
                    return num;
                num++;
            }
            return -1;
        }
    }
}
