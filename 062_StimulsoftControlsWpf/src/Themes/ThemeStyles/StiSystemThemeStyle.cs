/*
 * Shared base for system theme styles that hold one accent color and serve every brush from a
 * name-keyed dictionary. Each subclass fills that dictionary in InitColors, which the constructor
 * calls right after storing the color.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Stimulsoft.Base.Theme;

#region StiSystemThemeStyle
namespace Stimulsoft.Controls.Wpf.Themes.ThemeStyles
{
    public abstract class StiSystemThemeStyle : StiThemeStyle
    {
        #region Properties
        public System.Drawing.Color ThemeColor { get; }
        #endregion

        #region Properties.Override
        public abstract StiAppThemeAppearance ThemeAppearance { get; }
        #endregion

        #region Fields
        protected Dictionary<string, SolidColorBrush> brushes;
        #endregion

        #region Methods
        public Dictionary<string, SolidColorBrush> GetBrushes() => this.brushes;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Returns the stored brush instance itself, or null for an unknown name, so callers must
        /// handle null.
        /// </summary>
        public override SolidColorBrush GetBrush(string name)
        {
            if (this.brushes.ContainsKey(name))
                return this.brushes[name];
            else
                return null;
        }

        /// <summary>
        /// Unlike GetBrush, an unknown name falls back to black instead of null.
        /// </summary>
        public override Color GetColor(string name)
        {
            if (this.brushes.ContainsKey(name))
                return this.brushes[name].Color;
            else
                return Colors.Black;
        }
        #endregion

        #region Constructor
        public StiSystemThemeStyle(System.Drawing.Color themeColor)
        {
            this.ThemeColor = themeColor;
            // Called after ThemeColor is set so that overrides can derive brushes from it; the
            // override must assign brushes, since the field stays null until it does.
            this.InitColors();
        }
        #endregion

    }
}
#endregion
