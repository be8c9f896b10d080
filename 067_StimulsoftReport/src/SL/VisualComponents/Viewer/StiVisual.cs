using System.Windows.Controls;

namespace Stimulsoft.Report.SL.VisualComponents.Viewer
{
    /// <summary>
    /// A visual of the viewer's view (a page), placed on the view's canvas.
    /// </summary>
    public class StiVisual : Canvas
    {
    }
}
