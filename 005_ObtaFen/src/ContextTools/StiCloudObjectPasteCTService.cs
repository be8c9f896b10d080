/*
 * Supplies a small Paste button for the top panel of the cloud context menu. Clicking it closes
 * the menu and runs the shared paste action on the designer stored by CreateTopMenuButton.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudObjectPasteCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override bool AllowTopPanel => true;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Object;
        #endregion

        #region Methods

        public override RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;
            // Unlike copy, cut and delete, this button's enabled state depends on the cloud
            // clipboard rather than the selection. It is enabled only while
            // StiCloudClipboard.Get() returns a non-null value.
            var button = new RibbonSmallButton
            {
                MinWidth = 22,
                Width = 22,
                Height = 22,
                Content = StiDesignerWpfImages.Actions.Paste().ToDesignerImage(),
                ToolTip = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty),
                IsEnabled = StiCloudClipboard.Get() != null
            };
            button.Click += ButtonObjectPaste_Click;
            return button;
        }

        private void ButtonObjectPaste_Click(object sender, RoutedEventArgs e)
        {
            var btn = (RibbonSmallButton)sender;
            // Tag must hold the hosting context menu, which is closed before the paste is invoked.
            var menu = (CloudContextMenu)btn.Tag;
            menu.IsOpen = false;

            StiCloudActions.Clipboard.InvokePaste(designer);
        }
        #endregion
    }
}
