using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    /// <summary>
    /// A child control that takes the mouse events its parent passes on.
    /// </summary>
    public interface IStiMouseEventsControl
    {
        void InvokeMouseEnter();

        void InvokeMouseLeave();

        void InvokeMouseMove(MouseEventArgs e);
    }
}
