/*
 * Adds a Size submenu to the designer's context menu when more than one component is selected, on
 * a page of any type, grouped with the layout tools. CreateMenuItem stores the designer and
 * returns a header holding only a placeholder entry. The real entries are built the first time the
 * submenu opens, and their headers name the first changeable selected component after sorting by
 * selection tick. Each click passes the stored designer to the matching StiCloudActions.Layout
 * call: same size, same width, same height, or equal horizontal or vertical spacing.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudSizeCTService : StiCloudCTService
    {
        public override StiPageType PageType { get { return StiPageType.All; } }

        public override StiCTServiceID GroupCategory { get { return StiCTServiceID.Layout; } }

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            // Kept so the submenu and click handlers, which run later, can reach the same
            // designer.
            this.designer = designer;

            // With zero or one component selected there is nothing to size against another, so
            // null is returned and no Size entry appears.
            if (designer.SelectedComponentsOnPage.Count > 1)
            {
                StiMenuItem itemSize = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "Size")
                };

                itemSize.SubmenuOpened += MenuItem_SubmenuOpened;

                // The placeholder gives the item a child so WPF treats it as a submenu and raises
                // SubmenuOpened; it is removed when the submenu opens.
                itemSize.Items.Add("Loading...");

                return itemSize;
            }

            return null;
        }

        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            StiMenuItem menuItem = (StiMenuItem)sender;
            // Unsubscribing first means the entries are built only on the first opening; later
            // openings of this same item show the entries already built.
            menuItem.SubmenuOpened -= MenuItem_SubmenuOpened;
            menuItem.Items.Clear();

            // Only components that pass the change restriction are named in the headers; if none
            // pass, no entries are added.
            StiComponentsCollection comps = new StiComponentsCollection();
            foreach (StiComponent comp in designer.SelectedComponentsOnPage)
            {
                if (StiRestrictionsHelper.IsAllowChange(comp)) comps.Add(comp);
            }
            if (comps.Count == 0) return;
            // After sorting, comps[0] is the component whose name goes into the three size
            // headers.
            comps.SortBySelectionTick();

            StiMenuItem itemMakeSameSize = new StiMenuItem()
            {
                Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), comps[0].Name).Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.MakeSameSizeAs()),
            };
            itemMakeSameSize.Click += ButtonMakeSameSize_Click;
            menuItem.Items.Add(itemMakeSameSize);

            StiMenuItem itemMakeSameWidth = new StiMenuItem()
            {
                Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), comps[0].Name).Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.MakeSameWidthAs()),
            };
            itemMakeSameWidth.Click += ButtonMakeSameWidth_Click;
            menuItem.Items.Add(itemMakeSameWidth);

            StiMenuItem itemMakeSameHeight = new StiMenuItem()
            {
                Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), comps[0].Name).Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.MakeSameHeightAs()),
            };
            itemMakeSameHeight.Click += ButtonMakeSameHeight_Click;
            menuItem.Items.Add(itemMakeSameHeight);

            // Separates the size commands from the spacing commands.
            menuItem.Items.Add(new StiMenuItemSeparator());

            StiMenuItem itemMakeHorizontalSpacingEqual = new StiMenuItem()
            {
                Header = StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual").Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.MakeHorizontalSpacingEqual()),
            };
            itemMakeHorizontalSpacingEqual.Click += ButtonMakeHorizontalSpacingEqual_Click;
            menuItem.Items.Add(itemMakeHorizontalSpacingEqual);

            StiMenuItem itemMakeVerticalSpacingEqual = new StiMenuItem()
            {
                Header = StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual").Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.MakeVerticalSpacingEqual()),
            };
            itemMakeVerticalSpacingEqual.Click += ButtonMakeVerticalSpacingEqual_Click;
            menuItem.Items.Add(itemMakeVerticalSpacingEqual);
        }

        private void ButtonMakeSameSize_Click(object sender, RoutedEventArgs e)
        {
            // Acts on the designer as it is at click time, not on the filtered list used to build
            // the headers.
            StiCloudActions.Layout.InvokeMakeSameSize(designer);
        }

        private void ButtonMakeSameWidth_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMakeSameWidth(designer);
        }

        private void ButtonMakeSameHeight_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMakeSameHeight(designer);
        }

        private void ButtonMakeHorizontalSpacingEqual_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMakeHorizontalSpacingEqual(designer);
        }

        private void ButtonMakeVerticalSpacingEqual_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMakeVerticalSpacingEqual(designer);
        }
    }
}
