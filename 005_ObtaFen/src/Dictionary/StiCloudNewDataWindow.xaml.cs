/*
 * Shows a dialog that lists the report dictionary's connections and the configured data adapter
 * services in a tree with two folders, and reports the user's pick through the public
 * SelectedDatabase or SelectedDataAdapterService field. The constructor locks the designer control
 * and keeps the returned panel state, which OnClosed passes back to Unlock, so the designer stays
 * locked while the window is open. BuildConnections fills the tree and may preselect a node.
 * CheckState then enables the edit button only when a PriviVel node is selected, and every
 * selection change runs it again. Creating or editing a connection goes through the designer's
 * dictionary panel service, after which the tree is rebuilt and the affected node reselected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudNewDataWindow.xaml
    /// </summary>
    public sealed partial class StiCloudNewDataWindow : CloudMainWindow
    {
        #region Fields
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Set by OK when the selected node's Tag is a PriviVel; otherwise it stays null.
        /// </summary>
        public PriviVel SelectedDatabase = null;
        public StiDataAdapterService SelectedDataAdapterService = null;
        /// <summary>
        /// Object to preselect on the first build; BuildConnections compares it by reference with
        /// node tags and clears it once matched.
        /// </summary>
        private object selectedObject;
        #endregion

        #region Properties
        public override bool IsSecondaryWindow
        {
            get
            {
                return true;
            }
        }
        #endregion

        public StiCloudNewDataWindow(StiDesignerControl designerControl, object selectedObject)
        {
            this.InitializeComponent();

            // Returns before any use of the designer control, so the XAML designer can create the
            // window without one.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/data_data_dictionary_datasources_creating_data_source.htm";
            this.designerControl = designerControl;
            this.selectedObject = selectedObject;
            // The returned state must be kept, since OnClosed hands it back to Unlock.
            this.windowState = this.designerControl.LockAll(false);

            BuildConnections();
            CheckState();
            Localize();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewConnections);

            this.FocusableControl = this.treeViewConnections;
        }

        #region Methods
        public override void Localize()
        {
            // Strips ampersand access-key markers and ellipses, so a caption like "&New..."
            // becomes "New".
            this.pageTitle.Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("&", string.Empty).Replace("...", string.Empty);
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.textBlockConnectionNew.Text = StiLocalization.Get("MainMenu", "menuEditConnectionNew");
            this.textBlockConnectionEdit.Text = StiLocalization.Get("MainMenu", "menuEditEdit");
        }

        protected override void OnClosed()
        {
            this.designerControl.Unlock(this.windowState, false);
        }

        private void BuildConnections()
        {
            // Clearing first lets the handlers call this again without duplicating nodes.
            this.treeViewConnections.Items.Clear();

            var category = new StiTreeViewItem
            {
                Header = StiTreeViewHelper.GetCloudNodeContent(StiLocalization.Get("PropertyMain", "CategoryConnections"), "Folder.png")
            };
            this.treeViewConnections.Items.Add(category);

            var databasesInfo = new List<StiCloudDictionaryControl.DataInfo>();
            // Only databases the dictionary restrictions allow to be shown get a node; the adapter
            // services below are not filtered this way.
            foreach (PriviVel database in this.designerControl.Report.Dictionary.Databases)
            {
                if (this.designerControl.Report.Dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    var info = new StiCloudDictionaryControl.DataInfo(database.Name.ToLowerInvariant(), database.ToString(), database.Alias, database, null);
                    databasesInfo.Add(info);
                }
            }
            // Tree order follows this comparer, not the order of the dictionary's Databases
            // collection.
            databasesInfo.Sort(new StiCloudDictionaryControl.DataInfoComparer(false));

            foreach (StiCloudDictionaryControl.DataInfo info in databasesInfo)
            {
                StiTreeViewItem item = null;
                if (info.Database != null)
                {
                    item = new StiTreeViewItem
                    {
                        Header = StiTreeViewHelper.GetCloudNodeContent(info.Database.ToString(), GetCategoryImagePath(info)),
                        Tag = info.Database
                    };
                }
                category.Items.Add(item);

                // Clearing selectedObject after a match means later rebuilds keep only the
                // selection the handlers set.
                if (item.Tag == this.selectedObject && this.selectedObject != null)
                {
                    item.IsSelected = true;
                    this.selectedObject = null;
                }
            }

            var category2 = new StiTreeViewItem
            {
                Header = StiTreeViewHelper.GetCloudNodeContent(StiLocalization.Get("PropertyMain", "DataAdapters"), "Folder.png")
            };
            this.treeViewConnections.Items.Add(category2);

            var dssServices = StiConfig.Services.GetServices(typeof(StiDataAdapterService));
            foreach (StiDataAdapterService adapter in dssServices)
            {
                var item = new StiTreeViewItem
                {
                    Header = StiTreeViewHelper.GetCloudNodeContent(adapter.ToString(), "Connection.png"),
                    Tag = adapter
                };
                category2.Items.Add(item);
            }

            StiTreeViewHelper.ExpandAll(this.treeViewConnections);
            // Falls back to the first connection when nothing was preselected; with no visible
            // connections nothing is selected and the edit button stays disabled.
            if (category.Items.Count > 0 && this.treeViewConnections.SelectedItem == null)
            {
                ((StiTreeViewItem)category.Items[0]).IsSelected = true;
            }
        }

        private string GetCategoryImagePath(StiCloudDictionaryControl.DataInfo info)
        {
            if (info.Database != null)
            {
                // Undefined is checked before inherited, so an inherited undefined database still
                // gets the undefined image.
                if (info.Database is StiUndefinedDatabase) return "UndefinedConnection.png";
                if (info.Database.Inherited) return "LockedConnection.png";
                return "Connection.png";
            }
            if (info.DataInStore) return "DataStore.png";
            if (this.designerControl.IsCloud) return "DataStore.png";
            return "ConnectionFail.png";
        }

        private void CheckState()
        {
            if (this.treeViewConnections.SelectedItem != null)
            {
                // Folder nodes carry no Tag and adapter nodes carry a service, so the cast gives
                // null for both and the edit button is disabled.
                PriviVel database = ((StiTreeViewItem)this.treeViewConnections.SelectedItem).Tag as PriviVel;
                if (database != null)
                {
                    this.buttonConnectionEdit.IsEnabled = true;
                }
                else
                {
                    this.buttonConnectionEdit.IsEnabled = false;
                }
            }
            else
            {
                this.buttonConnectionEdit.IsEnabled = false;
            }
        }
        #endregion

        #region Handlers
        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (this.treeViewConnections.SelectedItem != null)
            {
                var tag = ((StiTreeViewItem)this.treeViewConnections.SelectedItem).Tag;
                // A selected folder node has a null Tag, so both public fields stay null while
                // DialogResult is still set to true.
                if (tag is PriviVel) this.SelectedDatabase = tag as PriviVel;
                else if (tag is StiDataAdapterService) this.SelectedDataAdapterService = tag as StiDataAdapterService;
            }

            this.DialogResult = true;
        }

        private async void buttonConnectionNewClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.DictionaryPanelService != null)
            {
                // Taken before the await so the new database can be found by index afterwards: 3
                // databases before and 4 after selects Databases[3], which assumes the new one is
                // appended at the end.
                var count = this.designerControl.Report.Dictionary.Databases.Count;
                var ret = await this.designerControl.DictionaryPanelService.InvokeDataSourceNewAsync();

                if (ret)
                {
                    this.BuildConnections();

                    if (count != this.designerControl.Report.Dictionary.Databases.Count)
                    {
                        var database = this.designerControl.Report.Dictionary.Databases[count];

                        foreach (StiTreeViewItem category in this.treeViewConnections.Items)
                        {
                            // The break leaves only the inner loop; the outer loop still walks the
                            // other folders.
                            foreach (StiTreeViewItem item in category.Items)
                            {
                                if (item.Tag == database)
                                {
                                    item.IsSelected = true;
                                    break;
                                }
                            }
                        }
                    }
                    this.CheckState();
                }
            }
        }

        private async void buttonConnectionEditClick(object sender, RoutedEventArgs e)
        {
            // No null check here: CheckState enables this button only while a PriviVel node is
            // selected.
            PriviVel database = ((StiTreeViewItem)this.treeViewConnections.SelectedItem).Tag as PriviVel;
            if (this.designerControl.DictionaryPanelService != null)
            {
                await this.designerControl.DictionaryPanelService.InvokeConnectionEditAsync(database);
            }
            // Runs even without a panel service; the edited database is reselected by its Tag
            // because the rebuild discards the old nodes.
            this.BuildConnections();
            StiTreeViewHelper.SelectNodeByTag(this.treeViewConnections, database);
        }

        private void treeViewConnectionsSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckState();
        }

        private void treeViewConnectionsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reuses the OK logic; that handler does not read its arguments, so nulls are passed.
            this.buttonOKClick(null, null);
        }
        #endregion
    }
}
