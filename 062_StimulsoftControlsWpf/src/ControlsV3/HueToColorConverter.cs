/*
 * One-way WPF binding converter that maps a hue to the color at full saturation and full value;
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Stimulsoft.Controls.Wpf.ControlsV3;

public class HueToColorConverter : IValueConverter
{
    #region Methods
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The unboxing cast throws unless the bound value is a boxed double.
        var hue = (double)value;

        return ColorHelper.ConvertHsvToRgb(hue, 1.0, 1.0);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
    #endregion
}
