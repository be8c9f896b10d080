/*
 * Supplies a small Delete button for the top panel of the cloud context menu. Clicking it closes
 * the menu and runs the shared delete action on the designer stored by CreateTopMenuButton.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudObjectDeleteCTService : StiCloudCTService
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
            // Enabled only while the page selection is non-empty. The tooltip drops the "&"
            // access-key marker from the menu text.
            var button = new RibbonSmallButton
            {
                MinWidth = 22,
                Width = 22,
                Height = 22,
                Content = StiDesignerWpfImages.Actions.Delete().ToDesignerImage(),
                ToolTip = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", string.Empty),
                IsEnabled = designer.SelectedComponentsOnPage.Count > 0
            };
            button.Click += ButtonObjectDelete_Click;
            return button;
        }

        private void ButtonObjectDelete_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed Click as handled stops it from bubbling further up to parent
            // elements.
            e.Handled = true;

            var btn = (RibbonSmallButton)sender;
            // Tag must hold the hosting context menu, which is closed before the delete runs.
            var menu = (CloudContextMenu)btn.Tag;
            menu.IsOpen = false;

            StiCloudActions.Clipboard.InvokeDelete(designer);
        }
        #endregion
    }
}
