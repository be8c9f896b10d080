/*
 * An abstract base for binding converters: subclasses supply only Convert. ConvertBack always
 * throws NotSupportedException, so a two-way binding fails whenever it writes back.
 */
using System;
using System.Windows.Data;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public abstract class OneWayValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. ConvertBack method is not supported.");
        }
    }
}
