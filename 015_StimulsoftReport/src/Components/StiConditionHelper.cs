using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Applies the parts of a condition to a component.
    /// </summary>
    public static class StiConditionHelper
    {
        #region Methods
        /// <summary>
        /// Gives the component (an IStiFont) the parts of the font that the permissions allow: its name, size and
        /// each style; the other parts stay as they are.
        /// </summary>
        public static void ApplyFont(object sender, Font font, StiConditionPermissions permissions)
        {
            if (!(sender is IStiFont comp) || comp.Font == null || font == null) return;

            var current = comp.Font;
            var style = current.Style;
            foreach (var pair in new[]
            {
                new { Permission = StiConditionPermissions.FontStyleBold, Style = FontStyle.Bold },
                new { Permission = StiConditionPermissions.FontStyleItalic, Style = FontStyle.Italic },
                new { Permission = StiConditionPermissions.FontStyleUnderline, Style = FontStyle.Underline },
                new { Permission = StiConditionPermissions.FontStyleStrikeout, Style = FontStyle.Strikeout }
            })
            {
                if ((permissions & pair.Permission) != 0)
                    style = (font.Style & pair.Style) != 0 ? style | pair.Style : style & ~pair.Style;
            }

            comp.Font = new Font(
                (permissions & StiConditionPermissions.FontName) != 0 ? font.FontFamily : current.FontFamily,
                (permissions & StiConditionPermissions.FontSize) != 0 ? font.Size : current.Size,
                style,
                current.Unit);
        }
        #endregion
    }
}
