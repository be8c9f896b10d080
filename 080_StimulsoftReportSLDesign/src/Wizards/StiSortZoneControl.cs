/*
 * Lets the user pick a sort column from a tree view shown as buttonColumn's drop-down, raising
 * ColumnChanged on each choice and on selection changes handled by ComboBoxOrderSelectionChanged.
 * In design mode the constructor returns early, leaving TreeViewControl null.
 */
namespace Stimulsoft.Report.SLDesign.Wizards
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    internal sealed partial class StiSortZoneControl : System.Windows.Controls.UserControl
    {
        internal readonly Stimulsoft.Controls.SL.StiTreeView TreeViewControl;
        /// <summary>
        /// When true, tree selection changes are ignored, so code can set the selected item without
        /// updating the button text or raising ColumnChanged.
        /// </summary>
        internal bool Lock;
        public event System.EventHandler ColumnChanged;

        public StiSortZoneControl()
        {
            InitializeComponent();
            if (Stimulsoft.Report.SL.StiApplicationHelper.IsInDesignMode)
                return;

            imageFunction.Source = (System.Windows.Media.ImageSource)Stimulsoft.Report.SLDesign.ImageCache.StiSLDictionaryImageCache.GetSource((Stimulsoft.Report.StiDictionaryImageId)128);
            TreeViewControl = new Stimulsoft.Controls.SL.StiTreeView();
            buttonColumn.Content = string.Empty;
            buttonColumn.DropDownContent = TreeViewControl;
            TreeViewControl.SelectedItemChanged += TreeViewSelectedItemChanged;
            TreeViewControl.BorderThickness = new System.Windows.Thickness(0);
            TreeViewControl.Width = 320;
            TreeViewControl.Height = 300;
            TreeViewControl.Tag = this;
        }

        private void ComboBoxOrderSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            InvokeColumnChenged();
        }

        private void InvokeColumnChenged()
        {
            // Copies the delegate first so a handler removed between the null check and the call
            // cannot cause a null invocation.
            var handler = ColumnChanged;
            if (handler != null)
                handler(null, null);
        }

        private void TreeViewSelectedItemChanged(object sender, Stimulsoft.Controls.SL.StiTreeViewEventArgs e)
        {
            if (Lock || e.Item == null)
                return;

            // A tree item with no Tag means no sorting, so the button shows the localized NoSort
            // text in brackets.
            if (e.Item.Tag == null)
                buttonColumn.Content = "[" + Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "NoSort") + "]";
            else
                buttonColumn.Content = e.Item.Tag.ToString();

            // Closes the drop-down once a column is chosen, before listeners are notified.
            buttonColumn.ClosePopup();
            InvokeColumnChenged();
        }
    }
}
