/*
 * Defines the brushes a viewer theme must supply (accent, viewer, toolbar, status bar and dialog
 * window colors) and the appearance it represents. The dark and light styles implement it with
 * fixed hex colors.
 */
using Avalonia.Media;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Theme;

internal abstract class StiAvaloniaThemeStyle
{
    public abstract StiAvaloniaAppThemeAppearance Appearance { get; }
    public abstract IBrush AccentBrush { get; }
    public abstract IBrush ViewerBackground { get; }
    public abstract IBrush ToolBarBackground { get; }
    public abstract IBrush ToolBarStroke { get; }
    public abstract IBrush ToolBarForeground { get; }
    public abstract IBrush StatusBarBackground { get; }
    public abstract IBrush StatusBarForeground { get; }
    public abstract IBrush WindowBrush { get; }
    public abstract IBrush WindowStroke { get; }
    public abstract IBrush WindowLabelForeground { get; }
}
