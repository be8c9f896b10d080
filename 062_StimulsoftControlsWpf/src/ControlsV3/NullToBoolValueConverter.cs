/*
 * Turns a bound value into a bool by testing it for null. With no converter parameter, a null
 * value gives true; any non-null parameter inverts this, so a non-null value gives true.
 * ConvertBack passes the value through.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [ValueConversion(typeof (object), typeof (bool))]
    public class NullToBoolValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isNull = value == null;

            if (parameter != null)
            {
                return !isNull;
            }

            return isNull;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
