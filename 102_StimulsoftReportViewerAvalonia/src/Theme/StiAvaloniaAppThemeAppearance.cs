namespace Stimulsoft.Report.Viewer.Avalonia.Theme;

/// <summary>
/// The appearance of the viewer's theme: the light or the dark style (StiAvaloniaTheme.ApplyNewTheme).
/// </summary>
public enum StiAvaloniaAppThemeAppearance
{
    Light,
    Dark
}
