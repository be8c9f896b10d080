/*
 * Windows Forms variant of a dashboard visualizer, returning a control for an element.
 */
using System.Windows.Forms;

namespace Stimulsoft.Report.Dashboard.Visualizers
{
    public abstract class StiGdiVisualizer : StiVisualizer
    {
        #region Methods

        public abstract Control Render(IStiElement element);

#endregion
    }
}
