/*
 * Base for multi-binding converters that only convert sources to the target. Derived classes
 * supply Convert, and ConvertBack always throws NotSupportedException, so bindings that use them
 * must not write back to their sources.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// MultiValueConverter class which does not support ConvertBack method
    /// </summary>
    public abstract class OneWayMultiValueConverter : IMultiValueConverter
    {
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. ConvertBack method is not supported.");
        }
    }
}
