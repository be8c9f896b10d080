using System.Drawing;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The colors and sizes of the user interface for the light and the dark control themes.
    /// The Get methods take the theme to use; without it (and for the properties) the current Theme
    /// is used. Sizes are in pixels at the current UI scale.
    /// </summary>
    public static class StiUX
    {
        #region Properties.Theme
        /// <summary>
        /// Gets or sets the current control theme.
        /// </summary>
        public static StiControlTheme Theme { get; set; } = StiControlTheme.Light;

        public static bool IsDark => Theme == StiControlTheme.Dark;

        public static bool IsLight => Theme == StiControlTheme.Light;

        /// <summary>
        /// Gets the accent color of the current theme.
        /// </summary>
        public static Color Accent => StiUXTheme.ActualColor;

        private static bool Dark(StiControlTheme? theme)
        {
            return (theme ?? Theme) == StiControlTheme.Dark;
        }
        #endregion

        #region Properties.Sizes
        public static int DefaultBoxHeight => (int)(24 * StiScale.Factor);

        public static int DefaultButtonHeight => (int)(24 * StiScale.Factor);

        public static int DefaultButtonPanelHeight => (int)(44 * StiScale.Factor);

        public static int DefaultCheckBoxSize => (int)(14 * StiScale.Factor);

        public static int DefaultDropDownButtonWidth => (int)(20 * StiScale.Factor);

        public static int DefaultItemHeight => (int)(24 * StiScale.Factor);

        public static int DefaultLongRangeParameterWidth => (int)(300 * StiScale.Factor);

        public static int DefaultParameterHeight => (int)(26 * StiScale.Factor);

        public static int DefaultParameterWidth => (int)(200 * StiScale.Factor);

        public static int DefaultRadioButtonSize => (int)(14 * StiScale.Factor);

        public static int DefaultSwitchBoxHeight => (int)(20 * StiScale.Factor);

        public static int DefaultSwitchBoxWidth => (int)(36 * StiScale.Factor);

        public static int DefaultTabHeaderHeight => (int)(30 * StiScale.Factor);

        public static int DefaultToolbarHeight => (int)(32 * StiScale.Factor);

        public static int EditorTabHeaderHeight => (int)(30 * StiScale.Factor);
        #endregion

        #region Properties.CornerRadius
        public static float DefaultButtonCornerRadius => 4f;

        public static float DefaultCheckBoxCornerRadius => 2f;

        public static float DefaultInputBoxCornerRadius => 4f;

        public static float DefaultItemCornerRadius => 4f;
        #endregion

        #region Properties.Colors
        public static Color Background => GetBackground();

        public static Color BackgroundDark => IsDark ? Color.FromArgb(32, 32, 32) : Color.FromArgb(243, 242, 241);

        public static Color BackgroundLight => IsDark ? Color.FromArgb(58, 58, 58) : Color.White;

        public static Color ButtonBackground => GetButtonBackground();

        public static Color ButtonBackgroundActive => GetButtonBackgroundActive();

        public static Color ButtonBackgroundActiveDisabled => GetButtonBackgroundActiveDisabled();

        public static Color ButtonBackgroundActiveMouseOver => GetButtonBackgroundActiveMouseOver();

        public static Color ButtonBackgroundActivePressed => GetButtonBackgroundActivePressed();

        public static Color ButtonBackgroundChecked => GetButtonBackgroundChecked();

        public static Color ButtonBackgroundDisabled => GetButtonBackgroundDisabled();

        public static Color ButtonBackgroundMouseOver => GetButtonBackgroundMouseOver();

        public static Color ButtonBackgroundPressed => GetButtonBackgroundPressed();

        public static Color ButtonBorder => GetButtonBorder();

        public static Color ButtonBorderActiveFocused => GetButtonBorderActiveFocused();

        public static Color ButtonBorderChecked => GetButtonBorderChecked();

        public static Color ButtonBorderDisabled => GetButtonBorderDisabled();

        public static Color ButtonBorderFocused => GetButtonBorderFocused();

        public static Color ButtonForeground => GetButtonForeground();

        public static Color ButtonForegroundActive => GetButtonForegroundActive();

        public static Color ButtonForegroundActiveDisabled => GetButtonForegroundActiveDisabled();

        public static Color ButtonForegroundChecked => IsDark ? Color.White : Color.FromArgb(32, 31, 30);

        public static Color ButtonForegroundDisabled => GetButtonForegroundDisabled();

        public static Color ButtonForegroundMouseOver => IsDark ? Color.White : Color.FromArgb(32, 31, 30);

        public static Color ButtonForegroundPressed => IsDark ? Color.White : Color.FromArgb(32, 31, 30);

        public static Color CheckBorder => GetCheckBorder();

        public static Color CheckBorderMouseOver => GetCheckBorderMouseOver();

        public static Color DesignerRulerBorder => IsDark ? Color.FromArgb(70, 70, 70) : Color.FromArgb(200, 198, 196);

        public static Color DesignerRulerDarkBackground => IsDark ? Color.FromArgb(40, 40, 40) : Color.FromArgb(225, 223, 221);

        public static Color DesignerRulerForeground => IsDark ? Color.FromArgb(200, 198, 196) : Color.FromArgb(96, 94, 92);

        public static Color DesignerRulerLightBackground => IsDark ? Color.FromArgb(58, 58, 58) : Color.White;

        public static Color DesignerRulerSelection => IsDark ? StiColorUtils.ChangeDarkness(Accent, 0.4f) : StiColorUtils.ChangeLightness(Accent, 0.6f);

        public static Color DesignerWorkspaceBackground => IsDark ? Color.FromArgb(30, 30, 30) : Color.FromArgb(230, 230, 230);

        public static Color ErrorBackground => IsDark ? Color.FromArgb(68, 39, 38) : Color.FromArgb(253, 231, 233);

        public static Color ErrorForeground => IsDark ? Color.FromArgb(241, 112, 123) : Color.FromArgb(164, 38, 44);

        public static Color Foreground => GetForeground();

        public static Color GridBackgroundSelected => IsDark ? StiColorUtils.ChangeDarkness(Accent, 0.5f) : StiColorUtils.ChangeLightness(Accent, 0.75f);

        public static Color GridCellBackground => IsDark ? Color.FromArgb(43, 43, 43) : Color.White;

        public static Color GridForeground => IsDark ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);

        public static Color GridForegroundActiveSelected => IsDark ? Color.White : Color.White;

        public static Color GridHeaderBackground => IsDark ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);

        public static Color GridHeaderBackgroundActiveMouseOver => IsDark ? StiColorUtils.ChangeDarkness(Accent, 0.6f) : StiColorUtils.ChangeLightness(Accent, 0.85f);

        public static Color GridHeaderBackgroundSelected => IsDark ? Color.FromArgb(72, 72, 72) : Color.FromArgb(225, 223, 221);

        public static Color GridSeparator => IsDark ? Color.FromArgb(70, 70, 70) : Color.FromArgb(225, 223, 221);

        public static Color HeaderBackground => GetHeaderBackground();

        public static Color HeaderForeground => GetHeaderForeground();

        public static Color Hyperlink => IsDark ? Color.FromArgb(100, 170, 255) : Color.FromArgb(0, 102, 204);

        public static Color HyperlinkMouseOver => IsDark ? Color.FromArgb(150, 200, 255) : Color.FromArgb(0, 69, 138);

        public static Color InputBackground => GetInputBackground();

        public static Color InputBackgroundDisabled => GetInputBackgroundDisabled();

        public static Color InputBackgroundMouseOver => GetInputBackgroundMouseOver();

        public static Color InputBackgroundReadOnly => GetInputBackgroundReadOnly();

        public static Color InputBorder => GetInputBorder();

        public static Color InputBorderDisabled => GetInputBorderDisabled();

        public static Color InputBorderFocused => GetInputBorderFocused();

        public static Color InputBorderMouseOver => GetInputBorderMouseOver();

        public static Color InputButtonBackgroundPressed => GetInputButtonBackgroundPressed();

        public static Color InputButtonBackgroundReadOnly => GetInputButtonBackgroundReadOnly();

        public static Color InputForeground => GetInputForeground();

        public static Color InputForegroundDisabled => GetInputForegroundDisabled();

        public static Color InputForegroundHint => GetInputForegroundHint();

        public static Color InputForegroundReadOnly => GetInputForegroundReadOnly();

        public static Color InputGlyph => GetInputGlyph();

        public static Color InputGlyphDisabled => GetInputGlyphDisabled();

        public static Color InputGlyphReadOnly => GetInputGlyphReadOnly();

        public static Color ItemBackground => GetItemBackground();

        public static Color ItemBackgroundActiveMouseOver => IsDark ? StiColorUtils.ChangeDarkness(Accent, 0.6f) : StiColorUtils.ChangeLightness(Accent, 0.85f);

        public static Color ItemBackgroundActiveSelected => IsDark ? StiColorUtils.ChangeDarkness(Accent, 0.5f) : StiColorUtils.ChangeLightness(Accent, 0.75f);

        public static Color ItemBackgroundMouseOver => GetItemBackgroundMouseOver();

        public static Color ItemBackgroundPressed => GetItemBackgroundPressed();

        public static Color ItemBackgroundSelected => GetItemBackgroundSelected();

        public static Color ItemBorder => GetItemBorder();

        public static Color ItemForeground => GetItemForeground();

        public static Color ItemForegroundActiveMouseOver => IsDark ? Color.White : Color.FromArgb(32, 31, 30);

        public static Color ItemForegroundDisabled => GetItemForegroundDisabled();

        public static Color ItemForegroundMouseOver => GetItemForegroundMouseOver();

        public static Color ItemForegroundSelected => GetItemForegroundSelected();

        public static Color ItemSelection => IsDark ? Accent : Accent;

        public static Color ItemSeparator => GetItemSeparator();

        public static Color PropertyGridForeground => IsDark ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);

        public static Color PropertyGridViewBackground => IsDark ? Color.FromArgb(43, 43, 43) : Color.White;

        public static Color RibbonControl => IsDark ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);

        public static Color RibbonStartMenuMouseOver => IsDark ? StiColorUtils.ChangeLightness(Accent, 0.1f) : StiColorUtils.ChangeDarkness(Accent, 0.1f);

        public static Color RibbonStartMenuSelected => IsDark ? StiColorUtils.ChangeLightness(Accent, 0.25f) : StiColorUtils.ChangeDarkness(Accent, 0.25f);

        public static Color ScrollBarArea => IsDark ? Color.FromArgb(43, 43, 43) : Color.FromArgb(243, 242, 241);

        public static Color ScrollBarArrow => IsDark ? Color.FromArgb(200, 198, 196) : Color.FromArgb(96, 94, 92);

        public static Color ScrollBarThumb => IsDark ? Color.FromArgb(100, 100, 100) : Color.FromArgb(200, 198, 196);

        public static Color Separator => GetSeparator();

        public static Color TabBorder => IsDark ? Color.FromArgb(70, 70, 70) : Color.FromArgb(225, 223, 221);

        public static Color TabHeaderBackground => IsDark ? Color.FromArgb(43, 43, 43) : Color.FromArgb(243, 242, 241);

        public static Color TabHeaderBackgroundMouseOver => IsDark ? Color.FromArgb(62, 62, 62) : Color.FromArgb(237, 235, 233);

        public static Color TabHeaderBackgroundPressed => IsDark ? Color.FromArgb(80, 80, 80) : Color.FromArgb(225, 223, 221);

        public static Color TabHeaderBackgroundSelected => IsDark ? Color.FromArgb(58, 58, 58) : Color.White;

        public static Color TabHeaderForegroundDisabled => IsDark ? Color.FromArgb(121, 119, 117) : Color.FromArgb(161, 159, 157);

        public static Color TabHeaderSelection => IsDark ? Accent : Accent;

        public static Color TabPageBackground => IsDark ? Color.FromArgb(43, 43, 43) : Color.White;

        public static Color TrackIndicator => IsDark ? Accent : Accent;
        #endregion

        #region Methods.Colors
        public static Color GetBackground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(43, 43, 43) : Color.White;
        }

        public static Color GetButtonBackground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(60, 60, 60) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetButtonBackgroundActive(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Accent : Accent;
        }

        public static Color GetButtonBackgroundActiveDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetButtonBackgroundActiveMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? StiColorUtils.ChangeLightness(Accent, 0.1f) : StiColorUtils.ChangeDarkness(Accent, 0.1f);
        }

        public static Color GetButtonBackgroundActivePressed(StiControlTheme? theme = null)
        {
            return Dark(theme) ? StiColorUtils.ChangeLightness(Accent, 0.25f) : StiColorUtils.ChangeDarkness(Accent, 0.25f);
        }

        public static Color GetButtonBackgroundChecked(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(90, 90, 90) : Color.FromArgb(200, 198, 196);
        }

        public static Color GetButtonBackgroundDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetButtonBackgroundMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(80, 80, 80) : Color.FromArgb(225, 223, 221);
        }

        public static Color GetButtonBackgroundPressed(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(100, 100, 100) : Color.FromArgb(200, 198, 196);
        }

        public static Color GetButtonBorder(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(110, 110, 110) : Color.FromArgb(138, 136, 134);
        }

        public static Color GetButtonBorderActiveFocused(StiControlTheme? theme = null)
        {
            return Dark(theme) ? StiColorUtils.ChangeLightness(Accent, 0.4f) : StiColorUtils.ChangeDarkness(Accent, 0.4f);
        }

        public static Color GetButtonBorderChecked(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(130, 130, 130) : Color.FromArgb(138, 136, 134);
        }

        public static Color GetButtonBorderDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(70, 70, 70) : Color.FromArgb(225, 223, 221);
        }

        public static Color GetButtonBorderFocused(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(160, 160, 160) : Color.FromArgb(96, 94, 92);
        }

        public static Color GetButtonForeground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetButtonForegroundActive(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.White : Color.White;
        }

        public static Color GetButtonForegroundActiveDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(121, 119, 117) : Color.FromArgb(161, 159, 157);
        }

        public static Color GetButtonForegroundDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(121, 119, 117) : Color.FromArgb(161, 159, 157);
        }

        public static Color GetCheckBackground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(32, 32, 32) : Color.White;
        }

        public static Color GetCheckBackgroundMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetCheckBorder(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(200, 200, 200) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetCheckBorderDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(90, 90, 90) : Color.FromArgb(200, 198, 196);
        }

        public static Color GetCheckBorderFocused(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Accent : Accent;
        }

        public static Color GetCheckBorderMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.White : Color.FromArgb(32, 31, 30);
        }

        public static Color GetCheckBorderPressed(StiControlTheme? theme = null)
        {
            return Dark(theme) ? StiColorUtils.ChangeLightness(Accent, 0.25f) : StiColorUtils.ChangeDarkness(Accent, 0.25f);
        }

        public static Color GetForeground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetHeaderBackground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetHeaderForeground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetInputBackground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(32, 32, 32) : Color.White;
        }

        public static Color GetInputBackgroundDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetInputBackgroundMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(38, 38, 38) : Color.White;
        }

        public static Color GetInputBackgroundReadOnly(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(45, 45, 45) : Color.FromArgb(250, 249, 248);
        }

        public static Color GetInputBorder(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(110, 110, 110) : Color.FromArgb(138, 136, 134);
        }

        public static Color GetInputBorderDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(70, 70, 70) : Color.FromArgb(200, 198, 196);
        }

        public static Color GetInputBorderFocused(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Accent : Accent;
        }

        public static Color GetInputBorderMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(200, 200, 200) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetInputButtonBackgroundPressed(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(80, 80, 80) : Color.FromArgb(225, 223, 221);
        }

        public static Color GetInputButtonBackgroundReadOnly(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(50, 50, 50) : Color.FromArgb(243, 242, 241);
        }

        public static Color GetInputForeground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetInputForegroundDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(121, 119, 117) : Color.FromArgb(161, 159, 157);
        }

        public static Color GetInputForegroundHint(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(161, 159, 157) : Color.FromArgb(121, 119, 117);
        }

        public static Color GetInputForegroundHintDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(100, 100, 100) : Color.FromArgb(190, 187, 184);
        }

        public static Color GetInputForegroundReadOnly(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(200, 198, 196) : Color.FromArgb(96, 94, 92);
        }

        public static Color GetInputGlyph(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(200, 198, 196) : Color.FromArgb(96, 94, 92);
        }

        public static Color GetInputGlyphDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(100, 100, 100) : Color.FromArgb(190, 187, 184);
        }

        public static Color GetInputGlyphReadOnly(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(121, 119, 117) : Color.FromArgb(161, 159, 157);
        }

        public static Color GetItemBackground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(43, 43, 43) : Color.White;
        }

        public static Color GetItemBackgroundMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(62, 62, 62) : Color.FromArgb(237, 235, 233);
        }

        public static Color GetItemBackgroundPressed(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(80, 80, 80) : Color.FromArgb(225, 223, 221);
        }

        public static Color GetItemBackgroundSelected(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(72, 72, 72) : Color.FromArgb(225, 223, 221);
        }

        public static Color GetItemBorder(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(90, 90, 90) : Color.FromArgb(200, 198, 196);
        }

        public static Color GetItemForeground(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(240, 240, 240) : Color.FromArgb(50, 49, 48);
        }

        public static Color GetItemForegroundDisabled(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(121, 119, 117) : Color.FromArgb(161, 159, 157);
        }

        public static Color GetItemForegroundMouseOver(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.White : Color.FromArgb(32, 31, 30);
        }

        public static Color GetItemForegroundSelected(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.White : Color.FromArgb(32, 31, 30);
        }

        public static Color GetItemSeparator(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(70, 70, 70) : Color.FromArgb(225, 223, 221);
        }

        public static Color GetSeparator(StiControlTheme? theme = null)
        {
            return Dark(theme) ? Color.FromArgb(70, 70, 70) : Color.FromArgb(225, 223, 221);
        }
        #endregion
    }
}
