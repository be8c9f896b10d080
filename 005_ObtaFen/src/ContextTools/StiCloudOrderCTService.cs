/*
 * Adds an Order submenu whose Bring to Front, Send to Back, Move Forward and Move Backward items
 * run the designer's layout actions. The items are built lazily. The submenu starts with a
 * placeholder entry, and the first time it opens that entry is replaced by the four real items.
 * The designer is stored by CreateMenuItem and read by every item's click handler.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudOrderCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Layout;
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;
            // The submenu is offered only when something is selected and the first selected object
            // is not the page itself. Otherwise null is returned and no entry appears.
            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage))
            {
                var menu = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "Order")
                };
                menu.SubmenuOpened += MenuItem_SuMmenuOpened;
                // The placeholder gives the item a child, so WPF treats it as a submenu header and
                // raises SubmenuOpened.
                menu.Items.Add("Loading...");
                return menu;
            }
            return null;
        }

        private void MenuItem_SuMmenuOpened(object sender, RoutedEventArgs e)
        {
            var menu = (StiMenuItem)sender;
            // Unsubscribing first means the items are built only once. Later openings show the
            // items already added.
            menu.SubmenuOpened -= MenuItem_SuMmenuOpened;

            menu.Items.Clear();
            // WPF marks access keys with "_" rather than "&", so each localized header is
            // converted.
            var BringToFront = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "BringToFront").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.BringToFront().ToDesignerImage()
            };
            BringToFront.Click += ButtonBringToFront_Click;
            menu.Items.Add(BringToFront);

            var SendToBack = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "SendToBack").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.SendToBack().ToDesignerImage()
            };
            SendToBack.Click += ButtonSendToBack_Click;
            menu.Items.Add(SendToBack);

            var MoveForward = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "MoveForward").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MoveForward().ToDesignerImage()
            };
            MoveForward.Click += ButtonMoveForward_Click;
            menu.Items.Add(MoveForward);

            var MoveBackward = new StiMenuItem
            {
                Header = StiLocalization.Get("Toolbars", "MoveBackward").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Layout.MoveBackward().ToDesignerImage()
            };
            MoveBackward.Click += ButtonMoveBackward_Click;
            menu.Items.Add(MoveBackward);
        }

        /// <summary>
        /// Each item's handler forwards to the matching layout action, using the designer stored
        /// when the submenu was created.
        /// </summary>
        private void ButtonBringToFront_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeBringToFront(designer);
        }

        private void ButtonSendToBack_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeSendToBack(designer);
        }

        private void ButtonMoveForward_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMoveForward(designer);
        }

        private void ButtonMoveBackward_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMoveBackward(designer);
        }
        #endregion
    }
}
