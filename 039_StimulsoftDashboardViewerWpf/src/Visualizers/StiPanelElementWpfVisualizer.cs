/*
 * Builds a panel control from the panel element and its border's Clone result, cast to
 * StiSimpleBorder. That argument is null if the border is missing or cloned to another type. The
 * viewer is not passed on.
 */
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Panel;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Visualizers
{
    public class StiPanelElementWpfVisualizer : StiWpfVisualizer
    {
        #region Methods.Override
        public override object Render(object viewer, IStiElement element)
        {
            var panel = element as StiPanelElement;
            return new StiWpfPanelElementControl(
                element as StiPanelElement,
                panel!.Border?.Clone() as Base.Drawing.StiSimpleBorder);
        }
        #endregion
    }
}
