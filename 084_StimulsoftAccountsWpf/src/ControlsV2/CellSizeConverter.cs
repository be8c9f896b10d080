/*
 * Converts a double size into a cell dimension chosen by the converter parameter. "widthCell"
 * splits the width across seven columns, "widthCellContainer" subtracts a margin, and any other
 * parameter, a null parameter or a NaN input returns 20.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public class CellSizeConverter : OneWayValueConverter
    {
        private const int DaysToFitHorizontal = 7;
        private const double MinimumValue = 10.0;

        public override object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = (double) value;

            if (parameter != null && !double.IsNaN(val))
            {
                if (parameter.ToString() == "widthCell")
                {
                    // For example, a width of 700 gives 100 - 2 = 98, and a width of 35 is raised
                    // to 10, giving 8.
                    return System.Math.Max(val / DaysToFitHorizontal, MinimumValue) - 2;
                }

                if (parameter.ToString() == "widthCellContainer")
                {
                    return System.Math.Max(val - MinimumValue, MinimumValue);
                }
            }

            return 20.0;
        }
    }
}
