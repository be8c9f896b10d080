/*
 * Supplies a small Select All button for the top panel of the cloud context menu. Clicking it
 * closes the menu and runs the shared select-all action on the stored designer.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudObjectSelectAllCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override bool AllowTopPanel => true;

        public override StiCTServiceID GroupCategory => StiCTServiceID.SelectAll;
        #endregion

        #region Methods

        public override RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;
            // No IsEnabled value is set, so the button stays enabled whatever is selected. The
            // tooltip is the menu text with "&" removed.
            var button = new RibbonSmallButton
            {
                MinWidth = 22,
                Width = 22,
                Height = 22,
                Content = StiDesignerWpfImages.Editor.SelectAll().ToDesignerImage(),
                ToolTip = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", string.Empty)
            };
            button.Click += ButtonSelectAll_Click;
            return button;
        }

        private void ButtonSelectAll_Click(object sender, EventArgs e)
        {
            var btn = (RibbonSmallButton)sender;
            // Tag must hold the hosting context menu, which is closed before select-all runs.
            var menu = (CloudContextMenu)btn.Tag;
            menu.IsOpen = false;

            StiCloudActions.Clipboard.InvokeSelectAll(designer);
        }
        #endregion
    }
}
