/*
 * Abstract contract for theme styles: subclasses fill their colors in InitColors and answer brush
 * and color lookups by name.
 */
using System.Windows.Media;

#region StiThemeStyle
namespace Stimulsoft.Controls.Wpf.Themes.ThemeStyles
{
    public abstract class StiThemeStyle
    {
        #region Methods
        protected abstract void InitColors();
        public abstract SolidColorBrush GetBrush(string name);
        public abstract Color GetColor(string name);
        #endregion
    }
}
#endregion
