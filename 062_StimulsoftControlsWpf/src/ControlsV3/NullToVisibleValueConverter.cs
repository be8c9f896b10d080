/*
 * Shows an element only while its bound value is non-null. Null maps to Visibility.Collapsed,
 * which also frees the layout space, and anything else maps to Visible; ConvertBack returns the
 * value unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [ValueConversion(typeof (object), typeof (Visibility))]
    public class NullToVisibleValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
