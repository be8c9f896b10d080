#if STIDRAWING
using System;
using System.Windows.Data;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ValueConversion(typeof(Brush), typeof(Brush))]
    class StiColorToHotSelectedColorConverter : IValueConverter
    {
        #region IValueConverter
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is SolidColorBrush brush))
                return value;

            var color = brush.Color.ToNetColor();
            var color1 = color.GetBrightness() > 0.5 ? StiColorUtils.ChangeDarkness(color, 0.2f) : StiColorUtils.ChangeLightness(color, 0.2f);
            var color2 = color1.GetBrightness() > 0.5 ? StiColorUtils.ChangeDarkness(color1, 0.1f) : StiColorUtils.ChangeLightness(color1, 0.1f);
            return color2.ToWpfBrush();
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
