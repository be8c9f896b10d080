using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Controls.Wpf.Themes.ThemeStyles
{
    /// <summary>
    /// The brushes of the V3 controls for an accent colour chosen in the application (StiUXTheme's
    /// actual colour): the light or dark table of the system styles built from that colour, as a
    /// resource dictionary.
    /// </summary>
    public sealed class StiCustomThemeStyle : StiThemeStyle
    {
        #region Fields
        private Dictionary<string, SolidColorBrush> brushes;
        #endregion

        #region Methods
        protected override void InitColors()
        {
            var appTheme = StiUXTheme.ActualAppTheme;
            StiSystemThemeStyle style = appTheme == StiAppThemeAppearance.Light || appTheme == StiAppThemeAppearance.Colorful
                ? new StiLightSystemThemeStyle(StiUXTheme.ActualColor)
                : new StiDarkSystemThemeStyle(StiUXTheme.ActualColor);

            this.brushes = style.GetBrushes();
        }

        public ResourceDictionary GetResources()
        {
            var dictionary = new ResourceDictionary();
            foreach (var entry in this.brushes)
                dictionary[entry.Key] = entry.Value;

            return dictionary;
        }

        public override SolidColorBrush GetBrush(string name)
        {
            return this.brushes.TryGetValue(name, out var brush) ? brush : null;
        }

        public override Color GetColor(string name)
        {
            return this.brushes.TryGetValue(name, out var brush) ? brush.Color : Colors.Black;
        }
        #endregion

        public StiCustomThemeStyle()
        {
            InitColors();
        }
    }
}
