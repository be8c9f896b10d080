/*
 * Binding converter that shows an element when an integer count is zero or negative and hides it,
 * keeping its layout space, when the count is positive.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Stimulsoft.Report.Wpf
{
    [ValueConversion(typeof(int), typeof(Visibility))]
    public class StiCountToVisualConverter : IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int; the unboxing cast throws for null or any other type.
            return (int)value > 0 ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }
        #endregion
    }
}
