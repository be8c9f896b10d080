/*
 * Keeps one current theme style, starting light, and swaps it for a dark or light style on
 * request, then raises ThemeChanged so listeners can restyle.
 */
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Theme;

public static class StiAvaloniaTheme
{
    #region Properties
    internal static StiAvaloniaThemeStyle Current { get; private set; } = new StiLightAvaloniaThemeStyle();

    public static StiAvaloniaAppThemeAppearance Appearance => Current.Appearance;
    #endregion

    #region Methods
    public static void ApplyNewTheme(StiAvaloniaAppThemeAppearance appearance)
    {
        // Requesting the current appearance again returns early: no new style, no event.
        if (appearance == Appearance) return;

        if (appearance == StiAvaloniaAppThemeAppearance.Dark)
            Current = new StiDarkAvaloniaThemeStyle();
        else
            Current = new StiLightAvaloniaThemeStyle();

        ThemeChanged?.Invoke(null, EventArgs.Empty);
    }
    #endregion

    #region Event handler

    public static event EventHandler ThemeChanged;

    #endregion
}
