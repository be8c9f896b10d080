/*
 * Supplies the Align entry of the designer's context menu for every page type, placed in the
 * layout category. CreateMenuItem stores the designer in the inherited field and returns a submenu
 * that holds only a placeholder. The real commands are built the first time that submenu opens.
 * Each command's click handler marks the event handled and passes the stored designer to the
 * matching StiCloudActions.Layout method, so every command acts on the designer given to the
 * latest CreateMenuItem call.
 */
using System;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Editor.Wpf;
using System.Drawing;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// The PageType and GroupCategory overrides decide where the menu helper groups this service.
    /// The submenu content depends on the selection at the moment it is first opened.
    /// </summary>
    public sealed class StiAlignCTService : StiCTService
    {
        #region StiCTService override

        /// <summary>
        /// Gets the page type supported by this context tool service.
        /// </summary>
        public override StiPageType PageType { get { return StiPageType.All; } }

        /// <summary>
        /// Gets the category to which this context menu item group belongs.
        /// </summary>
        public override StiCTServiceID GroupCategory { get { return StiCTServiceID.Layout; } }

        /// <summary>
        /// Creates the context menu item for the alignment commands.
        /// </summary>
        /// <param name="designer">The designer control for which the menu item is being created.</param>
        /// <returns>A context menu item with alignment command, or null if no component is selected.</returns>
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            // Kept in the inherited field because the click handlers run later and read this
            // field, not the parameter.
            this.designer = designer;
            // No item is returned when nothing is selected or when the first selected component is
            // a page. Only index 0 is tested, so a selection of [Text1, Page] still gets the menu
            // while [Page] gets null.
            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage))
            {
                var menuItem = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "Align") };
                menuItem.SubmenuOpened += MenuItem_SubmenuOpened;
                // The placeholder child gives the item a submenu, so WPF can raise SubmenuOpened.
                // The placeholder is cleared on first open.
                menuItem.Items.Add("Loading...");
                return menuItem;
            }
            return null;
        }

        /// <summary>
        /// Handles the Submenu Opened event by dynamically loading alignment commands.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The routed event arguments.</param>
        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var itemMain = (StiMenuItem)sender;
            // Unsubscribing before building means the items are generated once per menu item, from
            // the selection as it is at first open. Reopening the submenu shows the same list
            // without rebuilding it.
            itemMain.SubmenuOpened -= this.MenuItem_SubmenuOpened;
            itemMain.Items.Clear();

            // Localized headers mark access keys with '&', while WPF uses '_', so a header such as
            // "A&bc" becomes "A_bc". Every item below applies the same replacement.
            var itemAlignToGrid = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "AlignToGrid").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.AlignToGrid(StiImageSize.Small).ToImage()
            };
            itemAlignToGrid.Click += ButtonAlignToGrid_Click;
            itemMain.Items.Add(itemAlignToGrid);

            // Aligning components against each other needs at least two of them. With a single
            // selected component, only Align to Grid is offered.
            if (this.designer.SelectedComponentsOnPage.Count > 1)
            {
                // Separators split the commands into three groups: horizontal edges, vertical
                // edges, and centering.
                itemMain.Items.Add(new StiMenuItemSeparator());
                var itemAlignLeft = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignLeft").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Layout.ContentAlignLeft(StiImageSize.Small).ToImage()
                };
                itemAlignLeft.Click += ButtonAlignLeft_Click;
                itemMain.Items.Add(itemAlignLeft);

                var itemAlignCenter = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "AlignCenter").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Layout.ContentAlignCenter().ToImage()
                };
                itemAlignCenter.Click += ButtonAlignCenter_Click;
                itemMain.Items.Add(itemAlignCenter);

                var itemAlignRight = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "AlignRight").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Layout.ContentAlignRight().ToImage()
                };
                itemAlignRight.Click += ButtonAlignRight_Click;
                itemMain.Items.Add(itemAlignRight);

                itemMain.Items.Add(new StiMenuItemSeparator());
                var itemAlignTop = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "AlignTop").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Layout.ContentAlignTop().ToImage()
                };
                itemAlignTop.Click += ButtonAlignTop_Click;
                itemMain.Items.Add(itemAlignTop);

                var itemAlignMiddle = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "AlignMiddle").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Layout.ContentAlignMiddle().ToImage()
                };
                itemAlignMiddle.Click += ButtonAlignMiddle_Click;
                itemMain.Items.Add(itemAlignMiddle);

                var itemAlignBottom = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "AlignBottom").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Layout.ContentAlignBottom().ToImage()
                };
                itemAlignBottom.Click += ButtonAlignBottom_Click;
                itemMain.Items.Add(itemAlignBottom);

                itemMain.Items.Add(new StiMenuItemSeparator());
                // Go by the header and the handler here, not by the variable name. This item is
                // labelled CenterHorizontally and is wired to the horizontal-centering handler,
                // and the next item is the vertical one.
                var itemCenterVertically = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "CenterHorizontally").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.CenterHorizontally().ToImage()
                };
                itemCenterVertically.Click += ButtonCenterHorizontally_Click;
                itemMain.Items.Add(itemCenterVertically);

                var itemCenterHorizontally = new StiMenuItem()
                {
                    Header = StiLocalization.Get("Toolbars", "CenterVertically").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.CenterVertically().ToImage()
                };
                itemCenterHorizontally.Click += ButtonCenterVertically_Click;
                itemMain.Items.Add(itemCenterHorizontally);
            }
        }

        #endregion

        #region Event handlers

        private void ButtonAlignToGrid_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed Click as handled stops it from bubbling further to handlers on
            // the parent menu items. The other handlers do the same.
            e.Handled = true;
            // Acts on the designer captured in CreateMenuItem, not on anything carried by the
            // sender.
            StiCloudActions.Layout.InvokeAlignToGrid(designer);
        }

        private void ButtonAlignLeft_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignLeft(designer);
        }

        private void ButtonAlignCenter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignCenter(designer);
        }

        private void ButtonAlignRight_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignRight(designer);
        }

        private void ButtonAlignTop_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignTop(designer);
        }

        private void ButtonAlignMiddle_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignMiddle(designer);
        }

        private void ButtonAlignBottom_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignBottom(designer);
        }

        private void ButtonCenterVertically_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeCenterVertically(designer);
        }

        private void ButtonCenterHorizontally_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiCloudActions.Layout.InvokeCenterHorizontally(designer);
        }

        #endregion
    }
}
