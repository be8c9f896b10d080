using System.Linq;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Brings the designer's properties panel forward (its tab among the designer's panels), showing the object given.
    /// </summary>
    public static class StiWpfPropertiesPanelHelper
    {
        public static void ActivatePanel(StiWpfDesignerControl designer, object selectedObject = null)
        {
            if (designer == null) return;
            if (selectedObject != null)
                designer.SelectedObject = selectedObject;

            var service = StiWpfPropertiesPanelService.GetService(designer);
            var tab = designer.tabControlPanels?.Items.OfType<DockingTabItem>().FirstOrDefault(t => t.Tag == service);
            if (tab != null) tab.IsSelected = true;
        }
    }
}
