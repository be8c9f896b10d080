/*
 * Rebuilds a ribbon menu's items so it holds one entry per report component, each with its type's
 * icon, localized name, the toolbox service's click and mouse-move handlers, and a tooltip.
 * FillSmall walks the list and AddComponentSmallButton builds each entry.
 */
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace ObtaFen.Toolbars
{
    static class StiListToolboxHelper
    {
        public static void FillSmall(RibbonMenuItem rootItem, StiCloudToolboxToolbarService service, List<StiComponent> comps, StiDesignerControl designer, FrameworkElement yContainer)
        {
            // A null list leaves the existing items as they are, while an empty list clears them.
            if (comps == null) return;

            // Clearing first keeps repeated calls from stacking duplicate entries.
            rootItem.Items.Clear();
            foreach (StiComponent comp in comps)
            {
                rootItem.Items.Add(AddComponentSmallButton(service, designer, yContainer, comp));
            }
        }

        static StiMenuItem AddComponentSmallButton(StiCloudToolboxToolbarService service, 
            StiDesignerControl designer, FrameworkElement yContainer, StiComponent comp)
        {
            // The icon is looked up by the component's runtime type name, and Tag keeps the
            // component itself on the button.
            var button = new StiMenuItem
            {
                Icon = StiControlsWpfImages.Toolbox.GetByName(comp.GetType().Name).ToImage(),
                Header = comp.LocalizedName,
                Tag = comp
            };
            button.Click += service.OnButtonToolboxClick;
            button.PreviewMouseMove += service.OnButtonMouseMove;

            designer.ToolTipService.SetCloudToolboxToolTip(button, comp, yContainer, false);

            return button;
        }
    }
}
