/*
 * Multi-binding converter that yields true only when exactly two values arrive, both are ints and
 * they are equal. A null array, any other count or a non-int value yields false.
 */
using System;
using System.Globalization;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class IsCurrentMonthConverter : OneWayMultiValueConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length != 2)
            {
                return false;
            }

            if (!(values[0] is int month) || !(values[1] is int currentMonth))
            {
                return false;
            }

            return month == currentMonth;
        }
    }
}
