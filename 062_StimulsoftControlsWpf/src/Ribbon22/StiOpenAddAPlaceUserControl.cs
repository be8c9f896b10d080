/*
 * Panel listing places that can be added, filled with one cloud server entry; a mouse-up on the
 * selected entry opens the recent-files connector's authorization window as a modal dialog. The
 * constructor stores the root open control, which supplies the owner window handle for that
 * dialog, adds the single list item, and fills the localized header and description.
 */
namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiOpenAddAPlaceUserControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiOpenAddAPlaceUserControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Root control whose ribbon menu provides the owner handle for the authorization dialog.
        /// </summary>
        private StiRibbonOpenUserControl rootControl;
        #endregion

        #region Methods
        public void Localize()
        {
            // Header
            this.labelHeader.Text = Base.Localization.StiLocalization.Get("RecentFiles", "AddAPlace");

            // Desc
            this.labelDesc.Text = Base.Localization.StiLocalization.Get("RecentFiles", "AddAPlaceDesc");
        }

        private void ListBoxPlaces_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var item = this.listBoxPlaces.SelectedItem as ControlsV3.Ribbon22ImportListBoxItem;
            if (item == null)
                return;

            // The position is taken in the item's own coordinates, so only a release inside the
            // item's bounds acts; releasing elsewhere in the list does nothing.
            if (new System.Windows.Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(e.GetPosition(item)) == true)
            {
                e.Handled = true;

                Base.Server.IStiAuthorizationWindow authWindow = Base.RecentFiles.StiRecent.Connector.GetAuthorizationWindow();
                // Owned by the ribbon menu's window so the dialog stays above it.
                authWindow.ShowDialog(this.rootControl.RibbonMenu.GetOwnerWindowHandle());

                // Clearing the selection lets the same entry be clicked again later, since it is
                // then reselected.
                this.listBoxPlaces.SelectedItem = null;
            }
        }
        #endregion

        public StiOpenAddAPlaceUserControl(StiRibbonOpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            this.listBoxPlaces.Items.Add(new ControlsV3.Ribbon22ImportListBoxItem()
            {
                Icon = Images.StiControlsWpfImages.ToImage(Images.StiControlsWpfImages.Actions.BigCloud()),
                Text = "Stimulsoft Server",
            });
            
            this.Localize();
        }
    }
}
