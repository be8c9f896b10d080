/*
 * Provides a modal designer window that binds a map component to a report data source or business
 * object and picks its key, name, value, group and color columns. The constructor locks the
 * designer's panels and saves the map's current binding. OnLoaded fills the source tree and the
 * five column trees, and only then attaches the selection handler. Choosing a source or a column
 * writes to the map at once. When the window closes, the panels are unlocked, and the saved
 * binding is written back unless ResDialogResult was set to true, which the OK button does.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen
{
    /// <summary>
    /// Interaction logic for StiMapTabDataSourceWindow.xaml
    /// </summary>
    public partial class StiMapTabDataSourceWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Panel state returned by designerControl.Lock in the constructor, handed back to Unlock
        /// when the window closes.
        /// </summary>
        private StiPanelsState windowState;

        private StiDesignerControl designerControl;

        private StiMap map;

        /// <summary>
        /// Fills the business-object branch of the source tree and all five column trees, and loads
        /// child nodes when a node is expanded.
        /// </summary>
        private StiCloudDataBuilderEx builder = new StiCloudDataBuilderEx();

        private StiMapDesignerWindow designerWindow;

        /// <summary>
        /// This field and the five column fields below are a snapshot of the map's binding, taken
        /// in the constructor and restored on close unless the dialog result is true.
        /// </summary>
        private string dataSourceName;

        private string businessObjectGuid;

        private string dataColumnKey;

        private string dataColumnName;

        private string dataColumnValue;

        private string dataColumnGroup;

        private string dataColumnColor;
        
        /// <summary>
        /// Result value from modal window. True - Succesful, false - Failed.
        /// </summary>
        private bool resDialogResult;


        #endregion

        #region Properties
        /// <summary>
        /// Result value from modal window. True - Succesful, false - Failed.
        /// </summary>		
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            // The flag is stored before Close is called because OnWindowClosed reads it to decide
            // whether to restore the saved binding.
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
        }
        #endregion

        #region Methods
        public StiMapTabDataSourceWindow(StiDesignerControl designerControl, StiMapDesignerWindow designerWindow, StiMap map)
        {
            this.InitializeComponent();

            // In a design-time surface the constructor stops after InitializeComponent, so no
            // designer, map or panel is touched.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.designerWindow = designerWindow;
            this.map = map;            

            // The property grid stops acting as the main grid while this window is open;
            // OnWindowClosed sets it back and unlocks with the saved state.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
                this.buttonNewDataSource.IsEnabled = false;

            if (!StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem)
                this.buttonNewBusinessObject.IsEnabled = false;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvDataSources);
            
            this.Localize();

            // A map bound to neither a data source name nor a business object guid has its columns
            // cleared here, before the snapshot, so cancelling leaves them cleared too.
            if (string.IsNullOrEmpty(this.map.DataSourceName) && string.IsNullOrEmpty(this.map.BusinessObjectGuid))
            {
                this.map.KeyDataColumn = null;
                this.map.NameDataColumn = null;
                this.map.ValueDataColumn = null;
                this.map.GroupDataColumn = null;
                this.map.ColorDataColumn = null;
            }

            this.dataColumnKey = this.map.KeyDataColumn;
            this.dataColumnName = this.map.NameDataColumn;
            this.dataColumnValue = this.map.ValueDataColumn;
            this.dataColumnGroup = this.map.GroupDataColumn;
            this.dataColumnColor = this.map.ColorDataColumn;
            this.dataSourceName = this.map.DataSourceName;
            this.businessObjectGuid = this.map.BusinessObjectGuid;
                        
            // Each column tree's Tag holds its drop button, so the double-click handler can update
            // the right button from the sender alone.
            this.treeViewColumnKey.Tag = this.dropButtonColumnKey;
            this.treeViewColumnName.Tag = this.dropButtonColumnName;
            this.treeViewColumnValue.Tag = this.dropButtonColumnValue;
            this.treeViewColumnGroup.Tag = this.dropButtonColumnGroup;
            this.treeViewColumnColor.Tag = this.dropButtonColumnColor;

            // The button header doubles as the current selection: BuildColumns reads it back to
            // pick the matching node, and the no-column text means no column.
            this.dropButtonColumnKey.Header = string.IsNullOrEmpty(this.map.KeyDataColumn) ? StiCloudDataBuilderEx.NoColumn : this.map.KeyDataColumn;
            this.dropButtonColumnName.Header = string.IsNullOrEmpty(this.map.NameDataColumn) ? StiCloudDataBuilderEx.NoColumn : this.map.NameDataColumn;
            this.dropButtonColumnValue.Header = string.IsNullOrEmpty(this.map.ValueDataColumn) ? StiCloudDataBuilderEx.NoColumn : this.map.ValueDataColumn;
            this.dropButtonColumnGroup.Header = string.IsNullOrEmpty(this.map.GroupDataColumn) ? StiCloudDataBuilderEx.NoColumn : this.map.GroupDataColumn;
            this.dropButtonColumnColor.Header = string.IsNullOrEmpty(this.map.ColorDataColumn) ? StiCloudDataBuilderEx.NoColumn : this.map.ColorDataColumn;
            
            StiDictionaryImagesCache.SetImage(ref this.imageNewBusinessObject, "BusinessObjectNew", 16);
            StiDictionaryImagesCache.SetImage(ref this.imageNewDataSource, "DataSourceNew", 16);
            
            // Every column tree shares the same expand, collapse and double-click handlers; the
            // handlers tell the trees apart through the sender.
            this.treeViewColumnKey.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded), false);
            this.treeViewColumnKey.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed), false);
            this.treeViewColumnKey.MouseDoubleClick += new MouseButtonEventHandler(this.TreeViewMouseDoubleClick);

            this.treeViewColumnName.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded), false);
            this.treeViewColumnName.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed), false);
            this.treeViewColumnName.MouseDoubleClick += new MouseButtonEventHandler(this.TreeViewMouseDoubleClick);

            this.treeViewColumnValue.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded), false);
            this.treeViewColumnValue.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed), false);
            this.treeViewColumnValue.MouseDoubleClick += new MouseButtonEventHandler(this.TreeViewMouseDoubleClick);

            this.treeViewColumnGroup.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded), false);
            this.treeViewColumnGroup.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed), false);
            this.treeViewColumnGroup.MouseDoubleClick += new MouseButtonEventHandler(this.TreeViewMouseDoubleClick);

            this.treeViewColumnColor.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded), false);
            this.treeViewColumnColor.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed), false);
            this.treeViewColumnColor.MouseDoubleClick += new MouseButtonEventHandler(this.TreeViewMouseDoubleClick);
        }

        public void Localize()
        {
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Map", "LinkDataForm");
            this.labelNewDataSource.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            this.labelNewBusinessObject.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            this.labelColumnKey.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Key") + ":";
            this.labelColumnName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelName");
            this.labelColumnValue.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelValue");
            this.labelColumnGroup.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormTitles", "GroupConditionForm") + ":";
            this.labelColumnColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelColor");
            this.groupBoxColumns.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormCrossTabDesigner", "Columns");
            // WPF marks access keys with an underscore rather than an ampersand, so the localized
            // button texts are converted.
            this.buttonOk.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Rebuilds the source tree from scratch and then the five column trees. Callers detach the
        /// selection handler first, because the selections made here would otherwise clear the
        /// map's columns.
        /// </summary>
        private void BuildDataSources()
        {            
            this.tvDataSources.Items.Clear();
            var nodeNone = new StiTreeViewItem()
            {
                Header = StiTreeViewHelper.GetCloudNodeContent($"[{Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned")}]", "Close.png")
            };
            this.tvDataSources.Items.Add(nodeNone);           
            // The not-assigned node is selected first, so it stays selected when the map matches
            // no data source or business object node.
            nodeNone.IsSelected = true;

            #region DataSources

            var dataSources = map.Report.Dictionary.DataSources;
            if (dataSources.Count > 0)
            {
                foreach (StiDataSource dataSource in dataSources)
                {
                    var childNode = new StiTreeViewItem()
                    {
                        Header = StiTreeViewHelper.GetCloudNodeContent(dataSource.ToString(), "DataSource.png"),
                        Tag = dataSource
                    };

                    // Data sources are grouped under one top-level node per category name; two
                    // sources with category "Sales" share one node, created when the first of them
                    // is met.
                    var currDataSourceCategory = dataSource.GetCategoryName();

                    StiTreeViewItem nodeCategory = null;
                    // Finds an existing category node by comparing the text of each top-level node
                    // with the category name.
                    foreach (StiTreeViewItem item in this.tvDataSources.Items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(item) == currDataSourceCategory)
                        {
                            nodeCategory = item;
                            break;
                        }
                    }
                    if (nodeCategory == null)
                    {
                        nodeCategory = new StiTreeViewItem() { Header = StiTreeViewHelper.GetCloudNodeContent(currDataSourceCategory, "Connection.png") };
                        this.tvDataSources.Items.Add(nodeCategory);
                    }

                    nodeCategory.Items.Add(childNode);

                    // Marks the map's current data source as selected, replacing the default
                    // not-assigned selection.
                    if (dataSource == map.DataSource)
                    {
                        childNode.IsSelected = true;
                    }
                }
            }

            #endregion

            #region BusinessObjects

            if (this.map.Report.Dictionary.BusinessObjects.Count > 0)
            {
                var businessObjectsNode = new StiTreeViewItem()
                    {
                        IsExpanded = true,
                        Header = StiCloudDataBuilderEx.GetNodeContent(Stimulsoft.Base.Localization.StiLocalization.Get("Report", "BusinessObjects"), StiDictionaryImagesCache.GetImage(StiImagesID.BusinessObject))
                    };
                this.tvDataSources.Items.Add(businessObjectsNode);

                // Only objects are listed in the source tree; columns are shown in the separate
                // column trees.
                this.builder.ShowColumns = false;
                this.builder.BuildBusinessObjects(this.map.Report.Dictionary.BusinessObjects, businessObjectsNode.Items, this.map.Report.Dictionary, false, false);

                // The map's business object node is selected by its tag, replacing any earlier
                // selection.
                if (this.map.BusinessObject != null) this.tvDataSources.SelectNodeByTag(this.map.BusinessObject);
            }
            #endregion

            StiTreeViewHelper.ExpandAll(this.tvDataSources);

            this.BuildColumns(this.dropButtonColumnKey, this.treeViewColumnKey);
            this.BuildColumns(this.dropButtonColumnName, this.treeViewColumnName);
            this.BuildColumns(this.dropButtonColumnValue, this.treeViewColumnValue);
            this.BuildColumns(this.dropButtonColumnGroup, this.treeViewColumnGroup);
            this.BuildColumns(this.dropButtonColumnColor, this.treeViewColumnColor);
        }

        /// <summary>
        /// Fills one column tree with the columns of the map's data source or business object and
        /// selects the node named in the drop button header. The no-column node is always added
        /// first, so index 0 is the fallback selection when nothing matches.
        /// </summary>
        private void BuildColumns(DropDownButtonWithBorder dropButton, TreeView treeView)
        {
            treeView.Items.Clear();

            // BeginInit and EndInit wrap the rebuild; the tree was already cleared before
            // BeginInit.
            treeView.BeginInit();

            var none = new StiTreeViewItem() { Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NoColumn, StiDictionaryImagesCache.GetImage(StiImagesID.Close)) };
            treeView.Items.Add(none);

            // A data source wins over a business object. With neither, the tree holds only the
            // no-column node.
            if (this.map.DataSource != null)
            {
                this.builder.BuildDataSource(this.map.DataSource, treeView.Items, false);
            }
            else if (this.map.BusinessObject != null)
            {
                // The tree starts at the top parent of the map's business object, so nested
                // objects are reached from their root.
                this.builder.BuildBusinessObject(this.map.BusinessObject.GetTopParentBusinessObject(), treeView.Items, map.Report.Dictionary, true, true);
            }

            var isSelected = false;
            var columnName = dropButton.Header.ToString();
            if (columnName != StiCloudDataBuilderEx.NoColumn)
            {
                // A stored column name is searched in the new nodes; if it is not found (for
                // example after the source changed), the no-column node is selected below.
                isSelected = StiTreeViewHelper.SelectNode(columnName, treeView.Items, this.map.Report);
            }

            if (!isSelected)
            {
                (treeView.Items[0] as StiTreeViewItem).IsSelected = true;
            }

            treeView.EndInit();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the trees are built only on the first Loaded event.
            this.Loaded -= this.OnLoaded;

            this.BuildDataSources();
            
            this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;            
            // Attached only after the first build, so the initial selection made by
            // BuildDataSources does not clear the map's columns.
            this.tvDataSources.SelectedItemChanged += this.OnDataSourcesSelectedItemChanged;
        }

        /// <summary>
        /// Runs for every way of closing: OK, Cancel, Escape or the window frame. Only OK sets the
        /// result to true; every other path restores the saved source, business object and columns.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            this.designerControl.Unlock(this.windowState);

            if (!this.ResDialogResult)
            {
                this.map.KeyDataColumn = this.dataColumnKey;
                this.map.NameDataColumn = this.dataColumnName;
                this.map.ValueDataColumn = this.dataColumnValue;
                this.map.GroupDataColumn = this.dataColumnGroup;
                this.map.ColorDataColumn = this.dataColumnColor;

                this.map.DataSourceName = this.dataSourceName;
                this.map.BusinessObjectGuid = this.businessObjectGuid;
            }
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting the result, so OnWindowClosed restores the saved
            // binding; marking the key handled stops further processing of it.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonNewBusinessObjectClick(object sender, RoutedEventArgs e)
        {
            // The dictionary action is invoked only when the report has a designer; otherwise the
            // click does nothing.
            if (this.map.Report.Designer != null)
            {
                this.designerWindow.DesignerControl.DictionaryPanelService.InvokeBusinessObjectNew();

                // Rebuilt so the new business object shows in the tree. The selection handler is
                // detached meanwhile, as on the first build, so the map keeps its source and columns.
                this.tvDataSources.SelectedItemChanged -= this.OnDataSourcesSelectedItemChanged;
                this.BuildDataSources();
                this.tvDataSources.SelectedItemChanged += this.OnDataSourcesSelectedItemChanged;
            }
        }

        private async void buttonNewDataSource_Click(object sender, RoutedEventArgs e)
        {
            if (this.map.Report.Designer != null)
            {
                // The tree is rebuilt only after the new data source has been created, with the
                // selection handler detached as on the first build.
                await this.designerWindow.DesignerControl.DictionaryPanelService.InvokeDataSourceNewAsync();

                this.tvDataSources.SelectedItemChanged -= this.OnDataSourcesSelectedItemChanged;
                this.BuildDataSources();
                this.tvDataSources.SelectedItemChanged += this.OnDataSourcesSelectedItemChanged;
            }
        }

        /// <summary>
        /// Writes the chosen source into the map at once and resets all five columns, since columns
        /// of the previous source may not exist in the new one.
        /// </summary>
        private void OnDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null item occurs when the selection is lost.
            var itemForSelect = this.tvDataSources.SelectedItem as StiTreeViewItem;
            if (itemForSelect == null)
            {
                this.map.DataSourceName = null;
                this.map.BusinessObjectGuid = null;
            }
            else if (itemForSelect.Tag is StiDataSource)
            {
                this.map.DataSourceName = (itemForSelect.Tag as StiDataSource).Name;
                this.map.BusinessObjectGuid = null;
            }
            else if (itemForSelect.Tag is StiBusinessObject)
            {
                this.map.BusinessObjectGuid = (itemForSelect.Tag as StiBusinessObject).Guid;
                this.map.DataSourceName = null;
            }
            else
            {
                this.map.DataSourceName = null;
                this.map.BusinessObjectGuid = null;
            }

            this.map.KeyDataColumn = null;
            this.map.NameDataColumn = null;
            this.map.ValueDataColumn = null;
            this.map.GroupDataColumn = null;
            this.map.ColorDataColumn = null;

            // Resetting the headers makes each BuildColumns call below select the no-column node.
            this.dropButtonColumnKey.Header = StiCloudDataBuilderEx.NoColumn;
            this.dropButtonColumnName.Header = StiCloudDataBuilderEx.NoColumn;
            this.dropButtonColumnValue.Header = StiCloudDataBuilderEx.NoColumn;
            this.dropButtonColumnGroup.Header = StiCloudDataBuilderEx.NoColumn;
            this.dropButtonColumnColor.Header = StiCloudDataBuilderEx.NoColumn;

            // BuildColumns reads map.DataSource and map.BusinessObject after the name and guid
            // above were set.
            this.BuildColumns(this.dropButtonColumnKey, this.treeViewColumnKey);
            this.BuildColumns(this.dropButtonColumnName, this.treeViewColumnName);
            this.BuildColumns(this.dropButtonColumnValue, this.treeViewColumnValue);
            this.BuildColumns(this.dropButtonColumnGroup, this.treeViewColumnGroup);
            this.BuildColumns(this.dropButtonColumnColor, this.treeViewColumnColor);
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // The property setter closes the window after storing true, so the Closed handler sees
            // the result and keeps the new binding.
            this.ResDialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing with the result still false makes OnWindowClosed restore the saved binding.
            this.Close();
        }

        /// <summary>
        /// Sets one map column from the node double-clicked in a column tree and shows the choice
        /// on that tree's drop button.
        /// </summary>
        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {            
            var treeView = sender as TreeView;
            var item = treeView.SelectedItem as StiTreeViewItem;
            // Double-clicking a node that is not a column clears the map's column and shows the
            // no-column text on the button.
            var dataColumnName = StiCloudDataBuilderEx.NoColumn;

            if (item.Tag is StiDataColumn)
            {
                // The path includes the source as its first segment; for a data source that
                // segment is dropped.
                var columnPath = StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(item);
                var tempIndex = columnPath.IndexOf(".", StringComparison.InvariantCulture);
                                
                if (this.map.BusinessObject != null)
                {
                    // Business object columns use the full node path without aliases instead.
                    dataColumnName = StiCloudDataBuilderEx.GetColumnPathFromNode(item, false);
                }
                else
                {
                    // With path "Orders.Customer.Name" the first dot is at index 6, so
                    // Substring(7) gives "Customer.Name"; a path without a dot gives index -1 and
                    // the whole path is kept.
                    dataColumnName = columnPath.Substring(tempIndex + 1);
                }
            }

            // The map gets null for a non-column node, while the button shows the no-column text.
            var mapColumn = item.Tag is StiDataColumn ? dataColumnName : null;
            // The sender tree chooses the map property; any tree other than the first four sets
            // the color column.
            if (treeView == this.treeViewColumnKey) this.map.KeyDataColumn = mapColumn;
            else if (treeView == this.treeViewColumnName) this.map.NameDataColumn = mapColumn;
            else if (treeView == this.treeViewColumnValue) this.map.ValueDataColumn = mapColumn;
            else if (treeView == this.treeViewColumnGroup) this.map.GroupDataColumn = mapColumn;
            else this.map.ColorDataColumn = mapColumn;

            var dropButton = treeView.Tag as DropDownButtonWithBorder;
            dropButton.Header = dataColumnName;
            // The drop button is unchecked once a node has been chosen.
            dropButton.IsChecked = false;
        }

        /// <summary>
        /// Only nodes tagged with a data source, business object, relation, column or PropertyInfo
        /// are passed to the builder's ExpandedDataObject on expansion; other nodes are left as
        /// they are.
        /// </summary>
        private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tempTag = item.Tag;
            if (tempTag != null)
            {
                if ((tempTag is StiDataSource) ||
                    (tempTag is StiBusinessObject) ||
                    (tempTag is StiDataRelation) ||
                    (tempTag is StiDataColumn) ||
                    (tempTag is System.Reflection.PropertyInfo))
                {
                    this.builder.ExpandedDataObject(item, true, true);
                    return;
                }
            }            
        }

        /// <summary>
        /// On collapse, the children of data-source or business-object nodes and relation nodes are
        /// replaced by a single StiEmptyTreeViewItem, so the node keeps one child item.
        /// </summary>
        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool needClear = false;
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tempInternalTag = item.InternalTag;
            // A node with a non-null InternalTag is judged only by that string; its Tag is checked
            // only when InternalTag is null.
            if (tempInternalTag != null)
            {
                var strTag = tempInternalTag as string;
                if (strTag != null && (strTag == "DataSources" || strTag == "BusinessObjects"))
                {
                    needClear = true;
                }
            }
            else
            {
                var tempTag = item.Tag;
                if (tempTag != null)
                {
                    if (tempTag is StiDataSource || tempTag is StiBusinessObject || tempTag is StiDataRelation)
                    {
                        needClear = true;
                    }
                }
            }

            if (needClear)
            {
                item.Items.Clear();
                StiEmptyTreeViewItem empty = new StiEmptyTreeViewItem();
                item.Items.Add(empty);
            }
        }
        #endregion
    }
}
