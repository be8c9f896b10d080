/*
 * Adds a Size submenu to the context menu only when more than one component on the page is
 * selected. It offers commands that make sizes, widths or heights match one reference component
 * and that equalize horizontal or vertical spacing. The submenu starts with a placeholder and is
 * filled on its first opening. The designer captured in CreateMenuItem is shared by every click
 * handler, and each handler forwards to StiCloudActions.Layout.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using Stimulsoft.Report.Components;

namespace ObtaFen.ContextTools
{
    public sealed class StiSizeCTService : StiCTService
    {
        public override StiPageType PageType => StiPageType.All;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Layout;

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            // Stored for MenuItem_SubmenuOpened and the click handlers, which run later.
            this.designer = designer;

            // With zero or one selected component there is nothing to size against, so null is
            // returned instead of an item.
            if (designer.SelectedComponentsOnPage.Count > 1)
            {
                var menuItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "Size")
                };
                menuItem.SubmenuOpened += MenuItem_SubmenuOpened;
                // A WPF menu item with no children has no submenu to open, so this placeholder
                // lets SubmenuOpened fire. It is cleared there.
                menuItem.Items.Add("Loading...");
                return menuItem;
            }
            return null;
        }

        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var menuItem = (StiMenuItem)sender;
            // Unsubscribing first means the items are built on the first opening only. Later
            // openings reuse them, with headers naming the component that was first when they were
            // built.
            menuItem.SubmenuOpened -= MenuItem_SubmenuOpened;

            menuItem.Items.Clear();

            var componentsList = new StiComponentsCollection();
            foreach (StiComponent comp in designer.SelectedComponentsOnPage)
            {
                // This list only picks the name shown in the size headers and decides whether any
                // items are built. The actions themselves receive the designer, not this list.
                if (StiRestrictionsHelper.IsAllowChange(comp))
                    componentsList.Add(comp);
            }
            // After sorting by selection tick, element 0 is the component the others are sized to,
            // and its name goes into the headers. If every selected component is blocked by
            // restrictions the list is empty and no items are built.
            componentsList.SortBySelectionTick();
            if (componentsList.Count == 0)
                return;

            // The localized format receives the reference component's name. Replacing '&' with '_'
            // turns a WinForms-style access-key marker into the WPF one, e.g. '&Size' becomes
            // '_Size'. Because the replace runs after formatting, an '&' in the component name is
            // converted too.
            var buttonSize = new StiMenuItem
            {
                Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), componentsList[0].Name).Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MakeSameSizeAs().ToImage()
            };
            buttonSize.Click += ButtonMakeSameSize_Click;
            menuItem.Items.Add(buttonSize);

            var buttonWidth = new StiMenuItem
            {
                Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), componentsList[0].Name).Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MakeSameWidthAs().ToImage()
            };
            buttonWidth.Click += ButtonMakeSameWidth_Click;
            menuItem.Items.Add(buttonWidth);

            var buttonHeight = new StiMenuItem
            {
                Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), componentsList[0].Name).Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MakeSameHeightAs().ToImage()
            };
            buttonHeight.Click += ButtonMakeSameHeight_Click;
            menuItem.Items.Add(buttonHeight);

            // Separates the three size commands from the two spacing commands.
            menuItem.Items.Add(new StiMenuItemSeparator());

            // Spacing headers are not formatted with the reference name, only localized and given
            // the access-key replacement.
            var buttonHorzSpacing = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MakeHorizontalSpacingEqual().ToImage()
            };
            buttonHorzSpacing.Click += ButtonMakeHorizontalSpacingEqual_Click;
            menuItem.Items.Add(buttonHorzSpacing);

            var buttonVertSpacing = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MakeVerticalSpacingEqual().ToImage()
            };
            buttonVertSpacing.Click += ButtonMakeVerticalSpacingEqual_Click;
            menuItem.Items.Add(buttonVertSpacing);
        }

        private void ButtonMakeSameSize_Click(object sender, RoutedEventArgs e)
        {
            // Each handler passes only the designer, so the filtered and sorted list built in
            // MenuItem_SubmenuOpened is not handed to the action.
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
