/*
 * Abstract GDI visualizer base: subclasses turn a dashboard element into a Windows Forms control.
 */
namespace Stimulsoft.Dashboard.Visualizers
{
    #region StiGdiVisualizer
    public abstract class StiGdiVisualizer : StiVisualizer
    {
        #region Methods
        public abstract System.Windows.Forms.Control Render(Stimulsoft.Report.Dashboard.IStiElement element);
        #endregion
    }
    #endregion
}
