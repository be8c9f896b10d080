/*
 * Supplies the dark viewer palette. Each getter calls StiColorHelper.ParseHexColor on every read,
 * and nothing is cached in this class. Toolbar and window backgrounds share one gray, and light
 * text sits on the darker surfaces.
 */
using Avalonia.Media;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Theme;

internal sealed class StiDarkAvaloniaThemeStyle : StiAvaloniaThemeStyle
{
    public override StiAvaloniaAppThemeAppearance Appearance =>
        StiAvaloniaAppThemeAppearance.Dark;
    /// <summary>
    /// The accent color matches the light style, so switching themes changes only surface, stroke
    /// and text colors.
    /// </summary>
    public override IBrush AccentBrush => StiColorHelper.ParseHexColor("#2b579a");
    public override IBrush ViewerBackground => StiColorHelper.ParseHexColor("#282828");
    public override IBrush ToolBarBackground => StiColorHelper.ParseHexColor("#333333");
    public override IBrush ToolBarStroke => StiColorHelper.ParseHexColor("#4b4b4b");
    public override IBrush ToolBarForeground => StiColorHelper.ParseHexColor("#ffffff");
    /// <summary>
    /// The status bar reuses AccentBrush, so changing the accent also recolors the status bar.
    /// </summary>
    public override IBrush StatusBarBackground => AccentBrush;
    public override IBrush StatusBarForeground => StiColorHelper.ParseHexColor("#ffffff");
    public override IBrush WindowBrush => StiColorHelper.ParseHexColor("#333333");
    public override IBrush WindowStroke => StiColorHelper.ParseHexColor("#4f4f4f");
    public override IBrush WindowLabelForeground => StiColorHelper.ParseHexColor("#a7a7a7");
}
