/*
 * Supplies a small Copy button for the top panel of the designer's cloud context menu. Clicking it
 * closes that menu and runs the shared copy action. CreateTopMenuButton must run first, because it
 * stores the designer that the click handler uses.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudObjectCopyCTService : StiCloudCTService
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
            // The "&" access-key marker is stripped from the localized menu text for the tooltip.
            // The button is enabled only while at least one component on the page is selected.
            var button = new RibbonSmallButton
            {
                MinWidth = 22,
                Width = 22,
                Height = 22,
                Content = StiDesignerWpfImages.Actions.Copy().ToDesignerImage(),
                ToolTip = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty),
                IsEnabled = designer.SelectedComponentsOnPage.Count > 0
            };
            button.Click += ButtonObjectCopy_Click;
            return button;
        }

        private void ButtonObjectCopy_Click(object sender, EventArgs e)
        {
            var btn = (RibbonSmallButton)sender;
            // The button's Tag is expected to hold the context menu that hosts it, and the cast
            // fails otherwise. The menu is closed before the copy runs.
            var menu = (CloudContextMenu)btn.Tag;
            menu.IsOpen = false;

            StiCloudActions.Clipboard.InvokeCopy(designer);
        }
        #endregion
    }
}
