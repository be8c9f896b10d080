using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Theme
{
    /// <summary>
    /// The current theme of the user interface: its appearance, accent color and icon set, and the
    /// events raised when they change.
    /// </summary>
    public static class StiUXTheme
    {
        #region Events
        /// <summary>
        /// Occurs after a new theme is applied and the change is announced.
        /// </summary>
        public static event EventHandler ThemeChanged;

        /// <summary>
        /// Occurs after every new theme, announced or not.
        /// </summary>
        public static event EventHandler ThemeInternalChanged;

        /// <summary>
        /// Occurs when the actual accent color changes.
        /// </summary>
        public static event EventHandler ActualColorChanged;

        public static event EventHandler IconSetChanged;

        public static event EventHandler IconSetInternalChanged;

        public static event EventHandler ViewerIconSetChanged;

        public static event EventHandler ViewerIconSetInternalChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the appearance chosen by the user; Auto follows the light appearance.
        /// </summary>
        public static StiThemeAppearance Appearance { get; private set; } = StiThemeAppearance.Light;

        /// <summary>
        /// Gets the accent color chosen by the user.
        /// </summary>
        public static StiThemeAccentColor AccentColor { get; private set; } = StiThemeAccentColor.Blue;

        /// <summary>
        /// Gets the color used when the accent color is Custom.
        /// </summary>
        public static Color CustomAccentColor { get; private set; } = Color.FromArgb(0, 120, 212);

        /// <summary>
        /// Gets the appearance which is drawn.
        /// </summary>
        public static StiAppThemeAppearance ActualAppTheme
        {
            get
            {
                switch (Appearance)
                {
                    case StiThemeAppearance.Dark:
                        return StiAppThemeAppearance.Dark;

                    case StiThemeAppearance.LightGray:
                        return StiAppThemeAppearance.LightGray;

                    default:
                        return StiAppThemeAppearance.Light;
                }
            }
        }

        /// <summary>
        /// Gets the accent color which is drawn.
        /// </summary>
        public static Color ActualColor => GetAccentColor(AccentColor);

        private static StiUIIconSet iconSet = StiUIIconSet.Monoline;
        /// <summary>
        /// Gets or sets the icon set of the user interface.
        /// </summary>
        public static StiUIIconSet IconSet
        {
            get
            {
                return iconSet;
            }
            set
            {
                if (iconSet == value)
                    return;

                iconSet = value;

                IconSetInternalChanged?.Invoke(null, EventArgs.Empty);
                IconSetChanged?.Invoke(null, EventArgs.Empty);
                ViewerIconSetInternalChanged?.Invoke(null, EventArgs.Empty);
                ViewerIconSetChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user interface is made with WinForms (not WPF).
        /// </summary>
        public static bool IsWinFormsMode { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Applies the appearance and the accent color; raiseEvents announces the change by ThemeChanged.
        /// </summary>
        public static void ApplyNewTheme(StiThemeAppearance appearance, StiThemeAccentColor accentColor, bool raiseEvents)
        {
            ApplyNewTheme(appearance, accentColor, CustomAccentColor, raiseEvents);
        }

        public static void ApplyNewTheme(StiThemeAppearance appearance, StiThemeAccentColor accentColor, Color customAccentColor, bool raiseEvents)
        {
            var prevColor = ActualColor;

            Appearance = appearance;
            AccentColor = accentColor;

            if (AllowCustomAccentColor(customAccentColor))
                CustomAccentColor = customAccentColor;

            StiUX.Theme = ActualAppTheme == StiAppThemeAppearance.Dark ? StiControlTheme.Dark : StiControlTheme.Light;

            ThemeInternalChanged?.Invoke(null, EventArgs.Empty);

            if (prevColor != ActualColor)
                ActualColorChanged?.Invoke(null, EventArgs.Empty);

            if (raiseEvents)
                ThemeChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Returns true if the color can be an accent color: opaque and neither too light nor too dark
        /// to show white text.
        /// </summary>
        public static bool AllowCustomAccentColor(Color color)
        {
            return color.A == 255 && !StiColorUtils.IsItTooLight(color) && !StiColorUtils.IsItTooDark(color);
        }

        private static Color GetAccentColor(StiThemeAccentColor accentColor)
        {
            switch (accentColor)
            {
                case StiThemeAccentColor.Custom:
                    return CustomAccentColor;

                case StiThemeAccentColor.Violet:
                    return Color.FromArgb(136, 23, 152);

                case StiThemeAccentColor.Carmine:
                    return Color.FromArgb(164, 38, 44);

                case StiThemeAccentColor.Teal:
                    return Color.FromArgb(0, 130, 135);

                case StiThemeAccentColor.Green:
                    return Color.FromArgb(16, 124, 16);

                case StiThemeAccentColor.Orange:
                    return Color.FromArgb(202, 80, 16);

                default:
                    return Color.FromArgb(0, 120, 212);
            }
        }
        #endregion
    }
}
