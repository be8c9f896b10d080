#if STIDRAWING
using System;
using System.Globalization;
using System.Windows.Data;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ValueConversion(typeof(Int32), typeof(string))]
    class StiPageIndexToTextConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value is Int32)
            {
                var pageIndex = (Int32)value;

                return (pageIndex + 1).ToString(CultureInfo.InvariantCulture);
            }

            return value;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
#endif
