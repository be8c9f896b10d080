/*
 * A WPF dialog that binds a map component to one data source or business object of its report and
 * picks five columns for it: key, name, value, group and color. The constructor copies the map's
 * current binding into fields and fills the five drop-button headers; the source tree and the five
 * column trees are built only when the window has loaded. Picking a source or double-clicking a
 * column writes to the map at once, so the map is edited live. Window_Closed writes the copied
 * binding back unless DialogResult is true. Each column TreeView's Tag holds its drop button, and
 * the handlers rely on that pairing.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using System.Windows.Input;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using System.Reflection;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Stimulsoft.Report.Components;
using Image = System.Windows.Controls.Image;

#endregion

using Stimulsoft.Controls.Wpf.Images;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
using StiEmptyTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiEmptyTreeViewItem;
using DropDownButtonWithBorder = Stimulsoft.Report.Wpf.ControlsV2.DropDownButtonWithBorder;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiMapTabDataSourceWindow : Window
    {
        #region Fields
        /// <summary>
        /// One builder instance serves the source tree, the five column trees and the lazy
        /// expansion handler. BuildDataSources sets its ShowColumns to false before building
        /// business objects, and that setting stays on the instance for every later call.
        /// </summary>
        private StiWpfDataBuilderEx builder = new StiWpfDataBuilderEx();
        private StiMap map;
        private StiMapDesignerWindow designerWindow;
        /// <summary>
        /// Set to "Office2013/" under the Office 2013 theme and to an empty string otherwise.
        /// </summary>
        private string path2013;
        /// <summary>
        /// These seven fields hold the map's binding as it was when the window opened.
        /// Window_Closed writes them back unless the dialog was confirmed.
        /// </summary>
        private string dataSourceName;
        private string businessObjectGuid;
        private string dataColumnKey;
        private string dataColumnName;
        private string dataColumnValue;
        private string dataColumnGroup;
        private string dataColumnColor;
        #endregion

        #region Constructor
        public StiMapTabDataSourceWindow(StiMapDesignerWindow designerWindow, StiMap map)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, so the theme, the map and the tree
            // setup never run there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Wpf.StiThemesHelper.LoadTheme(this);

            this.designerWindow = designerWindow;
            this.map = map;

            // Only the buttons are disabled; the click handlers themselves do not check these
            // options.
            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
            {
                this.buttonNewDataSource.IsEnabled = false;
            }

            if (!StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem)
            {
                this.buttonNewBusinessObject.IsEnabled = false;
            }

            this.path2013 = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? "Office2013/" : string.Empty;
            this.InitImage();

            Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvDataSources);

            // The trees are filled in OnLoaded rather than here, and the selection handler is
            // attached only after that first build.
            Loaded += OnLoaded;

            this.Localize();

            // A map bound to neither a data source nor a business object gets its five columns
            // cleared before the copy below. A cancel therefore restores them cleared, not with
            // their earlier text.
            if (string.IsNullOrEmpty(this.map.DataSourceName) && string.IsNullOrEmpty(this.map.BusinessObjectGuid))
            {
                this.map.KeyDataColumn = null;
                this.map.NameDataColumn = null;
                this.map.ValueDataColumn = null;
                this.map.GroupDataColumn = null;
                this.map.ColorDataColumn = null;
            }

            // The copy is taken after the possible clearing above, so it matches what the dialog
            // starts from.
            this.dataColumnKey = this.map.KeyDataColumn;
            this.dataColumnName = this.map.NameDataColumn;
            this.dataColumnValue = this.map.ValueDataColumn;
            this.dataColumnGroup = this.map.GroupDataColumn;
            this.dataColumnColor = this.map.ColorDataColumn;
            this.dataSourceName = this.map.DataSourceName;
            this.businessObjectGuid = this.map.BusinessObjectGuid;

            // The tree-to-button link is read back in TreeViewMouseDoubleClick, which finds the
            // button to update through treeView.Tag.
            this.treeViewColumnKey.Tag = this.dropButtonColumnKey;
            this.treeViewColumnName.Tag = this.dropButtonColumnName;
            this.treeViewColumnValue.Tag = this.dropButtonColumnValue;
            this.treeViewColumnGroup.Tag = this.dropButtonColumnGroup;
            this.treeViewColumnColor.Tag = this.dropButtonColumnColor;

            // BuildColumns later reads these headers to reselect the matching node. NoColumn
            // stands for an empty or null column in both places.
            this.dropButtonColumnKey.Header = string.IsNullOrEmpty(this.map.KeyDataColumn) ? StiWpfDataBuilderEx.NoColumn : this.map.KeyDataColumn;
            this.dropButtonColumnName.Header = string.IsNullOrEmpty(this.map.NameDataColumn) ? StiWpfDataBuilderEx.NoColumn : this.map.NameDataColumn;
            this.dropButtonColumnValue.Header = string.IsNullOrEmpty(this.map.ValueDataColumn) ? StiWpfDataBuilderEx.NoColumn : this.map.ValueDataColumn;
            this.dropButtonColumnGroup.Header = string.IsNullOrEmpty(this.map.GroupDataColumn) ? StiWpfDataBuilderEx.NoColumn : this.map.GroupDataColumn;
            this.dropButtonColumnColor.Header = string.IsNullOrEmpty(this.map.ColorDataColumn) ? StiWpfDataBuilderEx.NoColumn : this.map.ColorDataColumn;

            // Expanded and Collapsed are routed events that bubble from nested items, so one
            // handler pair on each tree covers items at every depth.
            this.treeViewColumnKey.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded));
            this.treeViewColumnKey.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed));
            this.treeViewColumnKey.MouseDoubleClick += TreeViewMouseDoubleClick;
            this.treeViewColumnName.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded));
            this.treeViewColumnName.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed));
            this.treeViewColumnName.MouseDoubleClick += TreeViewMouseDoubleClick;
            this.treeViewColumnValue.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded));
            this.treeViewColumnValue.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed));
            this.treeViewColumnValue.MouseDoubleClick += TreeViewMouseDoubleClick;
            this.treeViewColumnGroup.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded));
            this.treeViewColumnGroup.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed));
            this.treeViewColumnGroup.MouseDoubleClick += TreeViewMouseDoubleClick;
            this.treeViewColumnColor.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded));
            this.treeViewColumnColor.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed));
            this.treeViewColumnColor.MouseDoubleClick += TreeViewMouseDoubleClick;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Map", "LinkDataForm");

            this.labelNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            this.labelNewBusinessObject.Text = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");

            this.labelColumnKey.Text = StiLocalization.Get("PropertyMain", "Key") + ":";
            this.labelColumnName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelColumnValue.Text = StiLocalization.Get("Report", "LabelValue");
            this.labelColumnGroup.Text = StiLocalization.Get("FormTitles", "GroupConditionForm") + ":";
            this.labelColumnColor.Text = StiLocalization.Get("Report", "LabelColor");

            this.groupBoxColumns.Header = StiLocalization.Get("FormCrossTabDesigner", "Columns");

            // WPF marks access keys with an underscore, so the ampersand marker in the localized
            // text is swapped for one.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void InitImage()
        {
            StiControlsWpfImages.Dictionary.BusinessObject().InitImage(this.imageBusinessObjectNew);
            StiControlsWpfImages.Dictionary.DataSource().InitImage(this.imageDataSourceNew);
        }

        /// <summary>
        /// Rebuilds the source tree from scratch, then rebuilds all five column trees, because the
        /// column lists depend on which source the map holds.
        /// </summary>
        private void BuildDataSources()
        {
            this.tvDataSources.Items.Clear();

            var item0 = new StiTreeViewItem { Header = StiTreeViewHelper.GetNodeContent(string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned")), StiControlsWpfImages.Dictionary.Close()) };
            this.tvDataSources.Items.Add(item0);
            // The not-assigned node is selected first, so it stays selected when the map has no
            // matching source. A later IsSelected on a matching node moves the selection.
            item0.IsSelected = true;

            var dataSources = this.map.Report.Dictionary.DataSources;

            if (dataSources.Count > 0)
            {
                foreach (StiDataSource dataSource in dataSources)
                {
                    StiTreeViewItem node = new StiTreeViewItem();

                    node.Header = StiTreeViewHelper.GetNodeContent(dataSource.ToString(), StiControlsWpfImages.Dictionary.DataSource());
                    node.Tag = dataSource;

                    // Sources are grouped under one top-level node per category, found by
                    // comparing node text with the category name. For example, two sources in
                    // "Demo" and one in "Sql" give the top level [not assigned], Demo with two
                    // children, and Sql with one.
                    string catName = dataSource.GetCategoryName();

                    StiTreeViewItem nodeCat = null;
                    foreach (StiTreeViewItem nd in this.tvDataSources.Items)
                    {
                        if ((string)StiTreeViewHelper.GetTextFromNode(nd) == catName)
                        {
                            nodeCat = nd;
                            break;
                        }
                    }

                    if (nodeCat == null)
                    {
                        nodeCat = new StiTreeViewItem();
                        nodeCat.Header = StiTreeViewHelper.GetNodeContent(catName, StiControlsWpfImages.Dictionary.Database());

                        this.tvDataSources.Items.Add(nodeCat);
                    }

                    nodeCat.Items.Add(node);

                    // The node matching the map's current data source is selected. This is how the
                    // dialog opens with the existing binding highlighted.
                    if (dataSource == this.map.DataSource)
                    {
                        node.IsSelected = true;
                    }
                }
            }

            if (this.map.Report.Dictionary.BusinessObjects.Count > 0)
            {
                // All business objects go under one expanded node. The builder fills it, and the
                // map's current business object is then selected by its tag.
                StiTreeViewItem node = new StiTreeViewItem { IsExpanded = true, Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"), StiControlsWpfImages.Dictionary.BusinessObject()) };
                this.tvDataSources.Items.Add(node);

                this.builder.ShowColumns = false;
                this.builder.BuildBusinessObjects(this.map.Report.Dictionary.BusinessObjects, node.Items, this.map.Report.Dictionary, false, false);

                Report.Wpf.StiTreeViewHelper.SelectNodeByTag(this.tvDataSources, map.BusinessObject);
            }

            StiTreeViewHelper.ExpandAll(this.tvDataSources);

            // The column trees are built after the source tree, from the map's DataSource or
            // BusinessObject.
            this.BuildColumns(this.dropButtonColumnKey, this.treeViewColumnKey);
            this.BuildColumns(this.dropButtonColumnName, this.treeViewColumnName);
            this.BuildColumns(this.dropButtonColumnValue, this.treeViewColumnValue);
            this.BuildColumns(this.dropButtonColumnGroup, this.treeViewColumnGroup);
            this.BuildColumns(this.dropButtonColumnColor, this.treeViewColumnColor);
        }

        /// <summary>
        /// The tree always starts with a no-column node, then lists the columns of the map's data
        /// source, or of the whole hierarchy from the top parent of its business object. With
        /// neither set, the no-column node is the only item. The drop button's header decides which
        /// node is selected. For example, a header "Country" selects the node SelectNode matches
        /// for that text. If nothing matches, the no-column node is selected, while the header and
        /// the map property keep the old text.
        /// </summary>
        private void BuildColumns(DropDownButtonWithBorder dropButton, TreeView treeView)
        {
            treeView.Items.Clear();
            // BeginInit and EndInit bracket the rebuild and selection, so the tree finishes
            // initialising once everything has been added.
            treeView.BeginInit();

            StiTreeViewItem item = new StiTreeViewItem { Header = StiWpfDataBuilderEx.GetNodeContent(StiWpfDataBuilderEx.NoColumn, StiControlsWpfImages.Dictionary.Close()) };
            treeView.Items.Add(item);

            if (this.map.DataSource != null)
            {
                this.builder.BuildDataSource(this.map.DataSource, treeView.Items, false);
            }
            else if (this.map.BusinessObject != null)
            {
                this.builder.BuildBusinessObject(this.map.BusinessObject.GetTopParentBusinessObject(), treeView.Items, this.map.Report.Dictionary, true, true);
            }

            bool nodeSelected = false;
            string text = dropButton.Header.ToString();
            if (text != StiWpfDataBuilderEx.NoColumn)
            {
                nodeSelected = StiTreeViewHelper.SelectNode(text, treeView.Items, this.map.Report);
            }

            if (!nodeSelected) ((StiTreeViewItem)treeView.Items[0]).IsSelected = true;

            treeView.EndInit();
        }

        #region EventHandlers
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the first build run once even if Loaded fires again.
            this.Loaded -= OnLoaded;

            this.BuildDataSources();

            // The handler is attached after the build, so the initial selection cannot fire it and
            // wipe the map's columns.
            this.tvDataSources.SelectedItemChanged += OnDataSourcesSelectedItemChanged;
        }

        private void buttonNewBusinessObjectClick(object sender, RoutedEventArgs e)
        {
            if (this.map.Report.Designer != null)
            {
                // Nothing happens when the report has no designer; otherwise the designer's
                // dictionary panel service shows its own dialog.
                var panelService = StiWpfDictionaryPanelService.GetService(this.map.Report.Designer.DesignerControl as StiWpfDesignerControl);
                panelService.InvokeBusinessObjectNew();
                // The tree is rebuilt after the designer's own dialog so the new object appears.
                // The selection handler is detached meanwhile, as on the first build, so the
                // rebuild keeps the map's source and columns.
                this.tvDataSources.SelectedItemChanged -= OnDataSourcesSelectedItemChanged;
                this.BuildDataSources();
                this.tvDataSources.SelectedItemChanged += OnDataSourcesSelectedItemChanged;
            }
        }

        /// <summary>
        /// Same flow as buttonNewBusinessObjectClick, using the designer's new-data-source dialog.
        /// </summary>
        private void buttonNewDataSource_Click(object sender, RoutedEventArgs e)
        {
            if (this.map.Report.Designer != null)
            {
                var panelService = StiWpfDictionaryPanelService.GetService(this.map.Report.Designer.DesignerControl as StiWpfDesignerControl);
                panelService.InvokeDataSourceNew();
                this.tvDataSources.SelectedItemChanged -= OnDataSourcesSelectedItemChanged;
                this.BuildDataSources();
                this.tvDataSources.SelectedItemChanged += OnDataSourcesSelectedItemChanged;
            }
        }

        /// <summary>
        /// Runs for every selection change after loading. It rebinds the map to the picked source
        /// and resets all five columns, since columns of the old source no longer apply.
        /// </summary>
        private void OnDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            StiTreeViewItem node = this.tvDataSources.SelectedItem as StiTreeViewItem;

            // At most one of DataSourceName and BusinessObjectGuid is left set. Category nodes,
            // the business-object group node and the not-assigned node fall to the last branch and
            // clear both.
            if (node == null)
            {
                this.map.DataSourceName = null;
                this.map.BusinessObjectGuid = null;
            }
            else if (node.Tag is StiDataSource)
            {
                this.map.DataSourceName = (node.Tag as StiDataSource).Name;
                this.map.BusinessObjectGuid = null;
            }
            else if (node.Tag is StiBusinessObject)
            {
                this.map.BusinessObjectGuid = (node.Tag as StiBusinessObject).Guid;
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

            // Headers are reset before BuildColumns, which therefore finds no column text to match
            // and selects the no-column node in every tree.
            this.dropButtonColumnKey.Header = StiWpfDataBuilderEx.NoColumn;
            this.dropButtonColumnName.Header = StiWpfDataBuilderEx.NoColumn;
            this.dropButtonColumnValue.Header = StiWpfDataBuilderEx.NoColumn;
            this.dropButtonColumnGroup.Header = StiWpfDataBuilderEx.NoColumn;
            this.dropButtonColumnColor.Header = StiWpfDataBuilderEx.NoColumn;

            this.BuildColumns(this.dropButtonColumnKey, this.treeViewColumnKey);
            this.BuildColumns(this.dropButtonColumnName, this.treeViewColumnName);
            this.BuildColumns(this.dropButtonColumnValue, this.treeViewColumnValue);
            this.BuildColumns(this.dropButtonColumnGroup, this.treeViewColumnGroup);
            this.BuildColumns(this.dropButtonColumnColor, this.treeViewColumnColor);
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown as a dialog. Window_Closed then sees true
            // and keeps the live changes.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Close leaves DialogResult null, which Window_Closed treats as cancel.
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Any close without a true result restores the copied binding. That includes Cancel,
            // the title-bar close and an explicit false.
            if (this.DialogResult == null || this.DialogResult == false)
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

        /// <summary>
        /// Runs on a double-click in any of the five column trees and writes the chosen column into
        /// the map property that tree belongs to.
        /// </summary>
        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeView treeView = sender as TreeView;
            StiTreeViewItem item = treeView.SelectedItem as StiTreeViewItem;
            string path = StiWpfDataBuilderEx.NoColumn;

            DropDownButtonWithBorder btn;
            if (item.Tag is StiDataColumn)
            {
                // For a data source the path text is cut after its first dot. For example,
                // "Orders.Customer.Name" becomes "Customer.Name", and a path with no dot gives
                // IndexOf -1, so Substring(0) keeps the whole string.
                string newPath = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(item);

                int index = newPath.IndexOf(".", StringComparison.InvariantCulture);

                // When a business object is bound, the path comes from GetColumnPathFromNode with
                // false instead, and the dot-stripping above is not applied.
                if (this.map.BusinessObject != null)
                {
                    path = StiWpfDataBuilderEx.GetColumnPathFromNode(item, false);
                }
                else
                {
                    path = newPath.Substring(index + 1);
                }
            }

            // Only data-column nodes set a column; any other node clears the property, while the
            // header gets the no-column text from path's initial value.
            string column = item.Tag is StiDataColumn ? path : null;
            if (treeView == this.treeViewColumnKey)
            {
                this.map.KeyDataColumn = column;
            }
            else if (treeView == this.treeViewColumnName)
            {
                this.map.NameDataColumn = column;
            }
            else if (treeView == this.treeViewColumnValue)
            {
                this.map.ValueDataColumn = column;
            }
            else if (treeView == this.treeViewColumnGroup)
            {
                this.map.GroupDataColumn = column;
            }
            else
            {
                this.map.ColorDataColumn = column;
            }

            // Each column tree's Tag holds its drop button. For a node that is not a column, the
            // header shows the no-column text, the map property is cleared and the popup closes.
            btn = treeView.Tag as DropDownButtonWithBorder;
            btn.Header = path;
            btn.IsChecked = false;
        }

        /// <summary>
        /// Children of data nodes are filled only when the node is expanded. Nodes whose tag is a
        /// data source, business object, relation, column or PropertyInfo are handed to the
        /// builder; other nodes, such as the no-column node, are ignored.
        /// </summary>
        private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem treeViewItem = e.OriginalSource as StiTreeViewItem;
            object tag = treeViewItem.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject ||
                    tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    this.builder.ExpandedDataObject(treeViewItem, true, true);
                }
            }
        }

        /// <summary>
        /// Collapsing a group node whose InternalTag is the string "DataSources" or
        /// "BusinessObjects", or a source, business-object or relation node, drops its children. An
        /// InternalTag with any other value skips the Tag check and leaves the node as it is.
        /// </summary>
        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool collapse = false;

            StiTreeViewItem treeViewItem = e.OriginalSource as StiTreeViewItem;
            object internalTag = treeViewItem.InternalTag;
            if (internalTag != null)
            {
                string internalType = internalTag as string;
                if (internalType != null && (internalType == "DataSources" || internalType == "BusinessObjects"))
                {
                    collapse = true;
                }
            }
            else
            {
                object tag = treeViewItem.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        collapse = true;
                    }
                }
            }

            if (collapse)
            {
                // One empty placeholder child keeps the node showing as expandable, and the next
                // expansion rebuilds its real children through TreeViewExpanded.
                treeViewItem.Items.Clear();
                var node = new StiEmptyTreeViewItem();
                treeViewItem.Items.Add(node);
            }
        }
        #endregion
        #endregion
    }
}
