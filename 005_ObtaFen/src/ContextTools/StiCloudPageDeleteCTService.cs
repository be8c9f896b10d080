/*
 * Adds a Delete Page entry to the page group of the context menu. Clicking it calls the shared
 * page-delete action for the stored designer.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudPageDeleteCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Page;
        #endregion

        #region Methods

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;
            // The entry is disabled when the report has a single page, so the last page cannot be
            // removed from here. With Pages.Count equal to 2, it is enabled.
            var menu = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuFilePageDelete"),
                Icon = StiDesignerWpfImages.Actions.Delete().ToDesignerImage(),
                IsEnabled = designer.Report.Pages.Count > 1
            };
            menu.Click += MenuItem_Click;
            return menu;
        }
        
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Uses the designer saved by CreateMenuItem, so that method must have run first.
            StiCloudActions.MainMenu.InvokePageDelete(designer);
        }
        #endregion
    }
}
