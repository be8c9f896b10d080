using Avalonia.Controls;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    /// <summary>
    /// The list input of the parameters panel as its items see it: an item removes itself from it.
    /// </summary>
    public interface IStiListButtonXControl
    {
        void RemoveItem(Control control);
    }
}
