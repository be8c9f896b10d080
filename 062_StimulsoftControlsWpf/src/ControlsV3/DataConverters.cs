/*
 * Value converters for WPF bindings that turn a bool or a string into a Visibility, plus an
 * abstract base for converters that only convert from source to target. The converters keep no
 * state and ignore targetType, parameter and culture, so one instance can serve many bindings.
 * They differ in what false maps to: Hidden keeps the element's layout space, while Collapsed
 * gives it up.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Subclasses supply only Convert. ConvertBack throws NotSupportedException, so a derived
    /// converter suits OneWay or OneTime bindings and throws when a TwoWay binding pushes a value
    /// back.
    /// </summary>
    public abstract class OneWayValueConverter : IValueConverter
    {
        #region IValueConverter

        public abstract object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. ConvertBack method is not supported.");
        }

        #endregion IValueConverter
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class StiBoolToVisual2Converter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed bool. False yields Hidden, so the element is
            // invisible but still reserves its space in layout.
            return (bool)value ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }

        #endregion IValueConverter
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class StiBoolToNotVisual2Converter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is the inverse of StiBoolToVisual2Converter: true hides the element and keeps
            // its space, and false shows it.
            return (bool)value ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }

        #endregion IValueConverter
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class StiBoolToVisualConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False yields Collapsed here, so the hidden element takes no layout space.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }

        #endregion IValueConverter
    }

    [ValueConversion(typeof(string), typeof(Visibility))]
    public class StiStringNullOrEmptyBoolConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var strVal = value as string;
            // A non-string value becomes null through the as cast, and null, empty or
            // whitespace-only strings all give Hidden. For example, "Total" gives Visible, while "
            // " or the number 5 gives Hidden.
            return !string.IsNullOrWhiteSpace(strVal) ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return true;
        }

        #endregion IValueConverter
    }
}
