/*
 * Adds an Align entry to the designer's cloud context menu for selected report components, and
 * fills its submenu only when the submenu first opens. CreateMenuItem stores the designer in the
 * inherited field and returns an item whose only child is a placeholder. MenuItem_SubmenuOpened
 * replaces that placeholder with align-to-grid and, when more than one component is selected, the
 * relative alignment and centering commands. Each click handler marks its event handled and passes
 * the stored designer to the matching StiCloudActions.Layout call, so CreateMenuItem must run
 * before any of these items can be clicked.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudAlignCTService : StiCloudCTService
    {
		#region Properties
		/// <summary>
		/// Fixed page type reported to the service host; it does not depend on the designer or the
		/// selection.
		/// </summary>
		public override StiPageType PageType
		{
			get
			{
                return StiPageType.MobileLandscape;
			}
		}

        /// <summary>
        /// The context menu helper groups services by this key. AllowTopPanel is not overridden
        /// here, so this service goes into the menu body, in the Layout block, and not into the top
        /// button row.
        /// </summary>
        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Layout;
            }
        }
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            // The click handlers run later and reach the designer only through this field; each
            // call to CreateMenuItem overwrites it.
            this.designer = designer;

            // Returns null when nothing is selected or when the first selected item is the page
            // itself; the helper skips null items, so the menu then has no Align entry.
            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage))
            {
                var mAlign = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "Align")
                };
                // The dummy child makes WPF draw the item as a submenu, so SubmenuOpened can fire;
                // the real children are built only when the user opens it.
                mAlign.SubmenuOpened += MenuItem_SubmenuOpened;
                mAlign.Items.Add("Loading...");

                return mAlign;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Event based callback for loading menu items
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var mnu = (StiMenuItem)sender;
            // Unsubscribing means the items are built once per menu item; opening the submenu
            // again keeps the first set instead of adding a second one.
            mnu.SubmenuOpened -= MenuItem_SubmenuOpened;
            mnu.Items.Clear();

            // Localized headers mark the access key with &, which WPF writes as _, hence the
            // Replace on every header. Align to grid is offered for any selection, including a
            // single component.
            var mAlignToGrid = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "AlignToGrid").Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.AlignToGrid())
            };
            mAlignToGrid.Click += ButtonAlignToGrid_Click;
            mnu.Items.Add(mAlignToGrid);

            // Relative alignment needs at least two components, so with one selected the submenu
            // holds only align-to-grid. The count is read when the submenu opens, not when the
            // Align item was created.
            if (designer.SelectedComponentsOnPage.Count > 1)
            {
                // Separators split the commands into three blocks: left, center and right; top,
                // middle and bottom; then the two centering commands.
                mnu.Items.Add(new StiMenuItemSeparator());

                var mAlignLeft = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignLeft").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.ContentAlignLeft())
                };
                mAlignLeft.Click += ButtonAlignLeft_Click;
                mnu.Items.Add(mAlignLeft);

                var mAlignCenter = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignCenter").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.ContentAlignCenter())
                };
                mAlignCenter.Click += ButtonAlignCenter_Click;
                mnu.Items.Add(mAlignCenter);

                var mAlignRight = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignRight").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.ContentAlignRight())
                };
                mAlignRight.Click += ButtonAlignRight_Click;
                mnu.Items.Add(mAlignRight);

                mnu.Items.Add(new StiMenuItemSeparator());

                var mAlignTop = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignTop").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.ContentAlignTop())
                };
                mAlignTop.Click += ButtonAlignTop_Click;
                mnu.Items.Add(mAlignTop);

                var mAlignMiddle = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignMiddle").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.ContentAlignMiddle())
                };
                mAlignMiddle.Click += ButtonAlignMiddle_Click;
                mnu.Items.Add(mAlignMiddle);

                var mAlignBottom = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "AlignBottom").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.ContentAlignBottom())
                };
                mAlignBottom.Click += ButtonAlignBottom_Click;
                mnu.Items.Add(mAlignBottom);

                mnu.Items.Add(new StiMenuItemSeparator());

                var mCenterHorizontally = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "CenterHorizontally").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.CenterHorizontally())
                };
                mCenterHorizontally.Click += ButtonCenterHorizontally_Click;
                mnu.Items.Add(mCenterHorizontally);

                var mCenterVertically = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "CenterVertically").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Layout.CenterVertically())
                };
                mCenterVertically.Click += ButtonCenterVertically_Click;
                mnu.Items.Add(mCenterVertically);
            }
        }

        private void ButtonAlignToGrid_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed Click as handled stops it from bubbling up to the parent menu
            // items.
            e.Handled = true;
            StiCloudActions.Layout.InvokeAlignToGrid(designer);
        }

        private void ButtonAlignLeft_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Acts on the designer stored by the last CreateMenuItem call.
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
    }
}
