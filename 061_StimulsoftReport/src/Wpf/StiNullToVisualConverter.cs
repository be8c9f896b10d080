/*
 * Binding converter that shows an element for a non-null value and collapses it for null;
 * Collapsed, unlike Hidden, also frees the element's layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Stimulsoft.Report.Wpf
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class StiNullToVisualConverter : IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
