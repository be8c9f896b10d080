/*
 * Hosts a StiDataSelectionControl that edits the data settings of one report component in a
 * dialog. The constructor stores the designer, the component and the requested start tab, restores
 * the saved window state and localizes the window. The selection control is created only when the
 * window loads; at that point the start tab is picked and double-click handlers are attached. OK,
 * Enter, or a double-click on a tree node saves the data, marks the report modified, redraws the
 * designer, sets WindowDialogResult to true and closes. Cancel and Escape close and leave it
 * false.
 */
#region Using

using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
#endregion

namespace ObtaFen.Components
{
    public sealed partial class StiBandWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiComponent component;
        /// <summary>
        /// Read once in This_Loaded to choose which page of the selection control opens first.
        /// </summary>
        private StiDataSelectionControl.StartTab startTab;
        /// <summary>
        /// Stays null until This_Loaded runs, so any member that touches it before loading must
        /// check for null, as Localize does.
        /// </summary>
        private StiDataSelectionControl DataSelection;
        #endregion

        #region Properties

        /// <summary>
        /// Stays false unless the OK path runs, so callers can tell a save from Cancel, Escape or a
        /// plain close.
        /// </summary>
        public bool WindowDialogResult { get; private set; }

        #endregion

        #region Methods

        public void Localize()
        {
            Title = StiLocalization.Get("PropertyMain", "Data");

            // Removes every '&' from the localized text, so "&Ok" is shown as "Ok".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // Localize is called from the constructor before the selection control exists, so this
            // branch runs only on later calls.
            if (this.DataSelection != null)
                this.DataSelection.Localize();
        }


        /// <summary>
        /// Walks up the visual tree from the clicked element and returns the first StiTreeViewItem
        /// it meets, or null if none is found.
        /// </summary>
        private StiTreeViewItem IsNode(FrameworkElement obj)
        {
            if (obj == null) return null;
            if (obj is StiTreeViewItem) return obj as StiTreeViewItem;

            do
            {
                obj = VisualTreeHelper.GetParent(obj) as FrameworkElement;
                if (obj == null) return null;
                // Reaching an element named "expander" ends the search with null, so a
                // double-click there does not confirm the dialog.
                if (obj.Name == "expander") return null;

            } while (!(obj is StiTreeViewItem));

            return obj as StiTreeViewItem;
        }

        #endregion

        #region Events
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Unsubscribing keeps the selection control from being built and added a second time
            // if Loaded fires again.
            this.Loaded -= This_Loaded;

            this.DataSelection = new StiDataSelectionControl(this.designerControl, this);
            this.rootGrid.Children.Add(this.DataSelection);
            // The component must be assigned before the pages are selected below, because the page
            // visibility checks depend on it.
            this.DataSelection.Component = this.component;

            switch (this.startTab)
            {
                case StiDataSelectionControl.StartTab.DataSource:
                    this.DataSelection.pageDataSource.IsSelected = true;
                    break;

                case StiDataSelectionControl.StartTab.DataRelation:
                    // If the relation page is hidden, nothing is selected here and the control
                    // keeps its own default page; the master component case works the same way.
                    if (this.DataSelection.pageDataSourceDataRelation.Visibility == Visibility.Visible)
                    {
                        this.DataSelection.pageDataSourceDataRelation.IsSelected = true;
                    }
                    break;

                case StiDataSelectionControl.StartTab.MasterComponent:
                    if (this.DataSelection.pageDataSourceMasterComponent.Visibility == Visibility.Visible)
                    {
                        this.DataSelection.pageDataSourceMasterComponent.IsSelected = true;
                    }
                    break;

                case StiDataSelectionControl.StartTab.Filters:
                    if (this.DataSelection.pageDataSourceFilters.Visibility == Visibility.Visible)
                    {
                        this.DataSelection.pageDataSourceFilters.IsSelected = true;
                    }
                    else
                    {
                        // When the data source filters page is hidden, the business object filters
                        // page opens instead; the Sort case below follows the same rule.
                        this.DataSelection.pageBusinessObjectFilters.IsSelected = true;
                    }
                    break;

                case StiDataSelectionControl.StartTab.Sort:
                    if (this.DataSelection.pageDataSourceSort.Visibility == Visibility.Visible)
                    {
                        this.DataSelection.pageDataSourceSort.IsSelected = true;
                    }
                    else
                    {
                        this.DataSelection.pageBusinessObjectSort.IsSelected = true;
                    }
                    break;
            }
			#region OnMouseDoubleClick
            // All three trees share one handler, so a double-click on a node in any of them acts
            // like OK.
            this.DataSelection.treeViewDataSources.MouseDoubleClick += TreeView_MouseDoubleClick;
            this.DataSelection.treeViewMasterComponent.MouseDoubleClick += TreeView_MouseDoubleClick;
            this.DataSelection.treeViewRelations.MouseDoubleClick += TreeView_MouseDoubleClick;
			#endregion
        }

        #region Buttons.OK, Cancel
        private void This_OKClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            // SaveData writes the edited settings back; the redraw that follows shows them on the
            // design surface.
            this.DataSelection.SaveData();
            this.designerControl.SimpleRedraw();

            this.WindowDialogResult = true;
            this.Close();
        }

        private void This_CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
		
		#region TreeView.MouseDoubleClick
        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var node = this.IsNode(e.OriginalSource as FrameworkElement);
            if (node != null)
            {
                // The arguments are passed as null because This_OKClick does not read them.
                This_OKClick(null, null);
            }
        }
        #endregion

        /// <summary>
        /// Enter acts as OK: the data is saved, WindowDialogResult is set, and the window closes.
        /// Escape closes without saving, as Cancel does.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                This_OKClick(null, null);
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        private void This_Closed(object sender, EventArgs e)
        {
            // Uses the same 650 by 400 default as LoadStateWindow in the constructor, so the
            // window reopens with the size it had when closed.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }
        #endregion

        #region Initalization
        public StiBandWindow(
            StiDesignerControl designerControl, StiComponent component, StiDataSelectionControl.StartTab startTab)
        {
            this.InitializeComponent();
            // In the visual designer, setup ends after InitializeComponent, so no icon, state or
            // data is loaded there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.CreatingListsDataSourceOfDataBand;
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
