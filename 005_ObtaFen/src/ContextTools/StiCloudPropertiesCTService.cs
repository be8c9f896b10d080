/*
 * Builds a small top-panel button that closes the cloud context menu hosting it and then calls
 * SelectPanel on the designer's properties panel service. It reports AllowTopPanel as false while
 * still providing CreateTopMenuButton.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudPropertiesCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override bool AllowTopPanel => false;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Properties;
        #endregion

        #region Methods

        public override RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;
            // The tooltip uses the localized panel name as is, with no "&" stripping. No IsEnabled
            // value is set, so the button is always enabled.
            var button = new RibbonSmallButton
            {
                MinWidth = 22,
                Width = 22,
                Height = 22,
                Content = StiDesignerWpfImages.Panels.Properties().ToDesignerImage(),
                ToolTip = StiLocalization.Get("Panels", "Properties")
            };
            button.Click += ButtonProperties_Click;
            return button;
        }

        private void ButtonProperties_Click(object sender, RoutedEventArgs e)
        {
            var btn = (RibbonSmallButton)sender;
            // Tag must hold the hosting context menu, which is closed before the properties panel
            // is selected.
            var menu = (CloudContextMenu)btn.Tag;
            menu.IsOpen = false;

            designer.PropertiesPanelService.SelectPanel();
        }
        #endregion
    }
}
