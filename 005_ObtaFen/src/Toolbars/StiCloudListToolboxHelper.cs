/*
 * Builds ribbon menu entries for cloud toolbox components: FillBig and FillSmall each replace a
 * root item's children with one entry per component, either a large RibbonMainMenuItem or a
 * compact StiMenuItem. Every entry stores its component in Tag, sends Click and PreviewMouseMove
 * to the given toolbar service's handlers, and gets a designer tooltip.
 */
namespace ObtaFen.Toolbars
{
    using System.Collections.Generic;
    using System.Windows;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using ObtaFen.Images;

    internal static class StiCloudListToolboxHelper
    {
        #region Methods

        public static void FillBig(RibbonMenuItem rootItem, StiCloudToolboxToolbarService service, StiComponent[] comps,
            StiDesignerControl designer, FrameworkElement yContainer)
        {
            // A null array leaves the menu's current items untouched, while an empty array clears
            // them and adds nothing.
            if (comps != null)
            {
                rootItem.Items.Clear();
                foreach (var c in comps)
                {
                    rootItem.Items.Add(AddComponentBigButton(service, designer, yContainer, c));
                }
            }
        }

        /// <summary>
        /// Same as FillBig, but builds compact StiMenuItem entries from a List.
        /// </summary>
        public static void FillSmall(RibbonMenuItem rootItem, StiCloudToolboxToolbarService service, List<StiComponent> comps,
            StiDesignerControl designer, FrameworkElement yContainer)
        {
            if (comps != null)
            {
                rootItem.Items.Clear();
                foreach (var c in comps)
                {
                    rootItem.Items.Add(AddComponentSmallButton(service, designer, yContainer, c));
                }
            }
        }

        /// <summary>
        /// Large entry: the icon comes from the 16-pixel toolbox image set, looked up by the
        /// component's runtime type name, and is vertically centred with a 6-pixel gap before the
        /// header text.
        /// </summary>
        private static RibbonMainMenuItem AddComponentBigButton(StiCloudToolboxToolbarService service, StiDesignerControl designer,
            FrameworkElement yContainer, StiComponent comp)
        {
            var icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(comp.GetType().Name));
            icon.VerticalAlignment = VerticalAlignment.Center;
            icon.Margin = new Thickness(0, 0, 6, 0);
            // Tag holds the component instance itself. The Click and PreviewMouseMove handlers are
            // the same two service methods for every entry.
            var button = new RibbonMainMenuItem
            {
                Icon = icon,
                Header = comp.LocalizedName,
                Tag = comp
            };
            button.Click += service.OnButtonToolboxClick;
            button.PreviewMouseMove += service.OnButtonMouseMove;
            designer.ToolTipService.SetCloudToolboxToolTip(button, comp, yContainer, false);
            return button;
        }

        private static StiMenuItem AddComponentSmallButton(StiCloudToolboxToolbarService service, StiDesignerControl designer,
            FrameworkElement yContainer, StiComponent comp)
        {
            // Unlike the large entry, the icon keeps its default alignment and margin.
            var button = new StiMenuItem
            {
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(comp.GetType().Name)),
                Header = comp.LocalizedName,
                Tag = comp
            };
            button.Click += service.OnButtonToolboxClick;
            button.PreviewMouseMove += service.OnButtonMouseMove;
            designer.ToolTipService.SetCloudToolboxToolTip(button, comp, yContainer, false);
            return button;
        }

        #endregion
    }
}
