/*
 * Hosts a StiCloudDataSelectionControl in a window for editing the data settings of one report
 * component. The constructor restores the saved window size (default 650x400), stores the
 * designer, component and start tab, and localizes captions. The selection control is built only
 * when the window first loads, where the requested tab is selected and double-clicks on three tree
 * views are hooked. Confirming, by the OK button or by double-clicking a tree node, marks the
 * report modified, saves the control's data, redraws the designer, sets WindowDialogResult and
 * closes. Cancel and Escape close without saving.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudBandWindow : StiWindow
    {
        #region Fields

        private StiDesignerControl designerControl;
        private StiComponent component;
        private StiCloudDataSelectionControl.StartTab startTab;
        /// <summary>
        /// Stays null until This_Loaded runs, so code reached before loading must check it.
        /// </summary>
        private StiCloudDataSelectionControl DataSelection;

        #endregion

        #region Properties
        /// <summary>
        /// Becomes true only on the OK path; every other way of closing leaves it false.
        /// </summary>
        public bool WindowDialogResult { get; private set; }
        #endregion

        #region Methods.Localize
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Data");
            // Removes every '&' character from the localized button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // The constructor calls Localize before Loaded has created DataSelection, so this
            // check skips it on that first call.
            if (this.DataSelection != null)
                this.DataSelection.Localize();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Walks up the visual tree from the clicked element to the nearest StiTreeViewItem.
        /// Returns null if the walk runs out of parents, or if it meets an element named "expander"
        /// first, so a double-click there is not treated as a node double-click.
        /// </summary>
        private StiTreeViewItem IsNode(FrameworkElement obj)
        {
            if (obj == null) return null;
            if (obj is StiTreeViewItem) return (StiTreeViewItem)obj;
            do
            {
                obj = System.Windows.Media.VisualTreeHelper.GetParent(obj) as FrameworkElement;
                if (obj == null) return null;
                if (obj.Name == "expander")
                    return null;
            }
            while (!(obj is StiTreeViewItem));
            return (StiTreeViewItem)obj;
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Unsubscribing makes the control creation and handler hookup run once, even if Loaded
            // is raised again.
            this.Loaded -= this.This_Loaded;

            this.DataSelection = new StiCloudDataSelectionControl(designerControl, this);
            this.rootGrid.Children.Add(this.DataSelection);

            this.DataSelection.Component = this.component;

            switch (this.startTab)
            {
                case StiCloudDataSelectionControl.StartTab.DataSource:
                    this.DataSelection.pageDataSource.IsSelected = true;
                    break;

                case StiCloudDataSelectionControl.StartTab.DataRelation:
                    // A hidden page is not selected, so the control's default tab stays selected.
                    if (this.DataSelection.pageDataSourceDataRelation.Visibility == Visibility.Visible)
                        this.DataSelection.pageDataSourceDataRelation.IsSelected = true;
                    break;

                case StiCloudDataSelectionControl.StartTab.MasterComponent:
                    if (this.DataSelection.pageDataSourceMasterComponent.Visibility == Visibility.Visible)
                        this.DataSelection.pageDataSourceMasterComponent.IsSelected = true;
                    break;

                case StiCloudDataSelectionControl.StartTab.Filters:
                    // When the data-source filters page is hidden, the business-object filters
                    // page is selected instead; Sort below falls back the same way.
                    if (this.DataSelection.pageDataSourceFilters.Visibility == Visibility.Visible)
                        this.DataSelection.pageDataSourceFilters.IsSelected = true;
                    else
                        this.DataSelection.pageBusinessObjectFilters.IsSelected = true;
                    break;

                case StiCloudDataSelectionControl.StartTab.Sort:
                    if (this.DataSelection.pageDataSourceSort.Visibility == Visibility.Visible)
                        this.DataSelection.pageDataSourceSort.IsSelected = true;
                    else
                        this.DataSelection.pageBusinessObjectSort.IsSelected = true;

                    break;
            }

            // A double-click on a node in any of these trees confirms the dialog as if OK were
            // pressed.
            this.DataSelection.tvDataSources.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            this.DataSelection.tvMasterComponent.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            this.DataSelection.tvRelations.MouseDoubleClick += this.TreeView_MouseDoubleClick;
        }

        private void This_OKClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // Data is saved before the redraw so the designer shows the new settings.
            this.DataSelection.SaveData();
            this.designerControl.SimpleRedraw();

            this.WindowDialogResult = true;
            this.Close();
        }

        private void This_CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var control = IsNode(e.OriginalSource as FrameworkElement);
            if (control != null)
                this.This_OKClick(null, null);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from reaching other handlers after the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Uses the same default size the constructor passes to LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }
        #endregion

        #region Methods
        public StiCloudBandWindow(StiDesignerControl designerControl, StiComponent component, StiCloudDataSelectionControl.StartTab startTab)
        {
            this.InitializeComponent();

            // In the designer preview, setup stops here, and the fields stay unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/report_internals_creating_lists_data_source_of_data_band.htm";
            this.Name = StiWindowHelper.GetName(this);

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            this.designerControl = designerControl;
            this.component = component;
            this.startTab = startTab;

            this.Localize();
        }
        #endregion
    }
}
