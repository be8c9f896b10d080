/*
 * Supplies the light viewer palette, parsing each hex color through StiColorHelper whenever a
 * property is read. White toolbar and window surfaces sit on a pale gray viewer background, with
 * dark text.
 */
using Avalonia.Media;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Theme;

internal sealed class StiLightAvaloniaThemeStyle : StiAvaloniaThemeStyle
{
    public override StiAvaloniaAppThemeAppearance Appearance =>
        StiAvaloniaAppThemeAppearance.Light;
    public override IBrush AccentBrush => StiColorHelper.ParseHexColor("#2b579a");
    /// <summary>
    /// The viewer background is slightly darker than the white toolbar and window surfaces, which
    /// keeps the panels distinct from the page area.
    /// </summary>
    public override IBrush ViewerBackground => StiColorHelper.ParseHexColor("#f5f5f5");
    public override IBrush ToolBarBackground => StiColorHelper.ParseHexColor("#ffffff");
    public override IBrush ToolBarStroke => StiColorHelper.ParseHexColor("#aaaaaa");
    public override IBrush ToolBarForeground => StiColorHelper.ParseHexColor("#2b2b2b");
    /// <summary>
    /// The status bar takes the accent brush with white text, the same as in the dark style, so it
    /// looks the same in both themes.
    /// </summary>
    public override IBrush StatusBarBackground => AccentBrush;
    public override IBrush StatusBarForeground => StiColorHelper.ParseHexColor("#ffffff");
    public override IBrush WindowBrush => StiColorHelper.ParseHexColor("#ffffff");
    public override IBrush WindowStroke => StiColorHelper.ParseHexColor("#c0c0c0");
    public override IBrush WindowLabelForeground => StiColorHelper.ParseHexColor("#767676");
}
