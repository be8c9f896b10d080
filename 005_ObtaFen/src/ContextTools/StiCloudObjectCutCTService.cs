/*
 * Supplies a small Cut button for the top panel of the cloud context menu. Clicking it closes the
 * menu and runs the shared cut action on the designer that CreateTopMenuButton stored.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudObjectCutCTService : StiCloudCTService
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
            // The tooltip is the localized menu text with "&" removed. The button starts disabled
            // when no component on the page is selected.
            var button = new RibbonSmallButton
            {
                MinWidth = 22,
                Width = 22,
                Height = 22,
                Content = StiDesignerWpfImages.Actions.Cut().ToDesignerImage(),
                ToolTip = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty),
                IsEnabled = designer.SelectedComponentsOnPage.Count > 0
            };
            button.Click += ButtonObjectCut_Click;
            return button;
        }

        private void ButtonObjectCut_Click(object sender, RoutedEventArgs e)
        {
            var btn = (RibbonSmallButton)sender;
            // Relies on Tag holding the hosting context menu. The menu is closed first, then the
            // cut is invoked.
            var menu = (CloudContextMenu)btn.Tag;
            menu.IsOpen = false;

            StiCloudActions.Clipboard.InvokeCut(designer);
        }
        #endregion
    }
}
