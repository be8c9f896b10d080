/*
 * Converts a double width into a day-cell width for seven columns or into a container width,
 * choosing by the parameter text; a null or unknown parameter, or a NaN value, yields 20.
 */
using System;
using System.Globalization;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class CellSizeConverter : OneWayValueConverter
    {
        private const int DaysToFitHorizontal = 7;
        private const double MinimumValue = 10;

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (double)value;

            if (parameter != null && !double.IsNaN(val))
            {
                if (parameter.ToString() == "widthCell")
                {
                    // E.g. 280 gives 280 / 7 = 40, minus 2 = 38; below 70 the floor of 10 applies,
                    // giving 8.
                    return Math.Max(val / DaysToFitHorizontal, MinimumValue) - 2;
                }

                if (parameter.ToString() == "widthCellContainer")
                {
                    // E.g. 100 gives 90; the result never drops below 10.
                    return Math.Max(val - MinimumValue, MinimumValue);
                }
            } 

            return 20d;
        }
    }
}
