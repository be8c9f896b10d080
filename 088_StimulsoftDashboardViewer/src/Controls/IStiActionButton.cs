namespace Stimulsoft.Dashboard.Viewer.Controls
{
    /// <summary>
    /// A button of the viewer's or an element's action bar; the viewer shows its tooltip on hover.
    /// </summary>
    public interface IStiActionButton
    {
        string ToolTip { get; set; }
    }
}
