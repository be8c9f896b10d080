/*
 * Adds a New Page entry to the page group of the cloud context menu. Clicking it runs the shared
 * page-new action on the designer stored when the entry was built.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudPageNewCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Page;
        #endregion

        #region Methods

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;
            // Always returns an enabled entry. The designer stored just above is the one the click
            // handler passes to the page-new action.
            var menu = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuFilePageNew"),
                Icon = StiDesignerWpfImages.Actions.PageNew().ToDesignerImage()
            };
            menu.Click += ButtonPageNew_Click;
            return menu;
        }

        private void ButtonPageNew_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.MainMenu.InvokePageNew(designer);
        }
        #endregion
    }
}
