/*
 * Adds a Duplicate entry to the page group of the cloud context menu. Clicking it runs the shared
 * page-duplicate action on the designer stored when the entry was built.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudPageDuplicateCTService : StiCloudCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.TopPanel;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Page;
        #endregion

        #region Methods

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;
            // Unlike the Delete Page entry, this one is always created and enabled, whatever the
            // page count or selection.
            var menu = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Duplicate"),
                Icon = StiDesignerWpfImages.Actions.Duplicate().ToDesignerImage()
            };
            menu.Click += MenuItem_Click;
            return menu;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.MainMenu.InvokePageDuplicate(designer);
        }
        #endregion
    }
}
