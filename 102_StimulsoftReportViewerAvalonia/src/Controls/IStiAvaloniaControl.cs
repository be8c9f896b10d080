namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
    /// <summary>
    /// A control of the viewer whose theme is loaded by its ID (StiAvaloniaThemeHelper.LoadControlTheme).
    /// </summary>
    public interface IStiAvaloniaControl
    {
        StiAvaloniaControlID GetID();
    }
}
