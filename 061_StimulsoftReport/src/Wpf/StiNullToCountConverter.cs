/*
 * Binding converter that maps null to 0 and any other value to 1, turning a presence check into a
 * count.
 */
using System;
using System.Windows.Data;

namespace Stimulsoft.Report.Wpf
{
    [ValueConversion(typeof(object), typeof(int))]
    public class StiNullToCountConverter : IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null ? 0 : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
