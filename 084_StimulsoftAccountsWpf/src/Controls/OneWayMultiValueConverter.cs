/*
 * Base for WPF multi-value converters used one way: subclasses implement Convert, and converting a
 * target value back always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    public abstract class OneWayMultiValueConverter : IMultiValueConverter
    {
        #region Methods
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Bindings that push values back to their sources hit this exception.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. ConvertBack method is not supported.");
        }
        #endregion
    }
}
