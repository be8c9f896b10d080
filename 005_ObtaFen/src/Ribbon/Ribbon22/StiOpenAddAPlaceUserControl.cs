/*
 * Panel listing places that can be added to the recent-files view, holding the parent open control
 * for later use. The constructor adds a single Stimulsoft Server entry and localizes the labels.
 * Releasing the mouse over the selected entry opens the connector's authorization window modally
 * over the designer's root window, then clears the selection.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiOpenAddAPlaceUserControl
    {
        #region Fields
        private StiRibbon22OpenUserControl rootControl;
        #endregion

        #region Methods.Localization
        public void Localize()
        {
            labelHeader.Text = StiLocalization.Get("RecentFiles", "AddAPlace");
            labelDesc.Text = StiLocalization.Get("RecentFiles", "AddAPlaceDesc");
        }
        #endregion

        #region Handlers
        private void ListBoxPlaces_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = listBoxPlaces.SelectedItem as Ribbon22ImportListBoxItem;
            if (item == null)
            {
                return;
            }

            // The rectangle is in the item's own coordinates, so a release outside the item's
            // bounds, such as after dragging off it, does nothing.
            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (!rect.Contains(e.GetPosition(item)))
            {
                return;
            }

            e.Handled = true;

            var authWindow = StiRecent.Connector.GetAuthorizationWindow();
            authWindow.ShowDialog(rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindowHandle());

            // Clearing the selection lets the same entry be selected and clicked again.
            listBoxPlaces.SelectedItem = null;
        }
        #endregion

        public StiOpenAddAPlaceUserControl(StiRibbon22OpenUserControl rootControl)
        {
            InitializeComponent();
            this.rootControl = rootControl;

            listBoxPlaces.Items.Add(new Ribbon22ImportListBoxItem { Icon = StiDesignerWpfImages.Actions.BigCloud().ToDesignerImage(), Text = "Stimulsoft Server" });

            Localize();
        }
    }
}
