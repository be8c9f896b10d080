/*
 * Toggles a designer docking panel: a hidden panel is opened and a visible one is closed. A
 * visible properties panel asked only to activate is instead brought to the front and focused.
 * After any of these, the designer's parameters are saved and it is refreshed.
 */
#region Using

using Stimulsoft.Report.Design.Panels;
using System.Windows.Forms;

#endregion

namespace Stimulsoft.Report.Design
{
    public class StiDockingPanelSelector
    {
        #region Methods

        internal static void PropertiesPanelSelect(StiDesignerControl designer)
        {
            var service = StiPropertiesPanelService.GetService(designer);
            PanelSelect(service, true, true);
        }

        internal static void PanelSelect(StiPanelService service, bool onlyActivate, bool panelFocus = true)
        {
            if (service == null) return;

            if (service.DockingItem.Visible)
            {                
                if (service is StiPropertiesPanelService && onlyActivate)
                {
                    // The item becomes the bar's selected container only when the bar holds it;
                    // focus is still set below either way.
                    if (service.DockingBar.Items.Contains(service.DockingItem))
                        service.DockingBar.SelectedDockContainerItem = service.DockingItem;

                    if (panelFocus)
                    {
                        var propertiesPage = (StiPropertiesPanelService)(object)service;
                        propertiesPage.PropertyGrid.Focus();
                        propertiesPage.DockingItem.Selected = true;
                    }
                }
                else
                {
                    StiDesignerControl.DockPanelClose(service);
                }
            }
            else
            {
                StiDesignerControl.DockPanelOpen(service);
            }

            // Runs after opens, closes and activations alike, but only when a designer is
            // attached.
            service.Designer?.SaveDesignerParam();
            service.Designer?.Refresh();
        }
        #endregion

    }
}
