#if STIDRAWING
using System;
using System.Windows.Data;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ValueConversion(typeof(Brush), typeof(Brush))]
    class StiColorToSelectedColorConverter : IValueConverter
    {
        #region IValueConverter
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is SolidColorBrush brush))
                return value;

            var color = brush.Color.ToNetColor();
            var newColor = color.GetBrightness() > 0.5 ? StiColorUtils.ChangeDarkness(color, 0.2f) : StiColorUtils.ChangeLightness(color, 0.2f);
            return newColor.ToWpfBrush();
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
#endif
