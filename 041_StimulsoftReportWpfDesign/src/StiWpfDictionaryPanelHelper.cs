using System.Linq;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Brings the designer's dictionary panel forward (its tab among the designer's panels), so that a column can be
    /// dragged from it.
    /// </summary>
    public static class StiWpfDictionaryPanelHelper
    {
        public static void ActivatePanel(StiWpfDesignerControl designer)
        {
            var service = StiWpfDictionaryPanelService.GetService(designer);
            var tab = designer?.tabControlPanels?.Items.OfType<DockingTabItem>().FirstOrDefault(t => t.Tag == service);
            if (tab != null) tab.IsSelected = true;
        }
    }
}
