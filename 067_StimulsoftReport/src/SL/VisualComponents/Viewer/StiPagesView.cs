using System.Windows.Controls;

namespace Stimulsoft.Report.SL.VisualComponents.Viewer
{
    /// <summary>
    /// The viewer's view: the canvas that holds its visuals (the pages), in view order.
    /// </summary>
    public class StiPagesView : Canvas
    {
        public UIElementCollection Visuals => Children;
    }
}
