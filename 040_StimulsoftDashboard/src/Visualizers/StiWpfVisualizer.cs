/*
 * Abstract WPF visualizer base: subclasses render an element for a viewer as an untyped object.
 */
namespace Stimulsoft.Dashboard.Visualizers
{
    #region StiWpfVisualizer
    public abstract class StiWpfVisualizer : StiVisualizer
    {
        #region Methods
        public abstract object Render(object viewer, Stimulsoft.Report.Dashboard.IStiElement element);
        #endregion
    }
    #endregion
}
