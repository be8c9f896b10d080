/*
 * Shows the report dictionary's data sources in a tree grouped by category, and shows a no-data
 * control with a create link when the dictionary has none. Build clears and refills the tree from
 * Report.Dictionary.DataSources, so Report must be set before it is called. Build runs again after
 * a connection is created from the button or link, and after dictionary or data files are dropped
 * on the control. In CheckBoxes mode each data source is a checkable leaf, and checked leaves are
 * moved to the top of their category. Check changes bubble out as AfterChecked, and double-clicks
 * are forwarded as TreeViewDataSourcesDoubleClick.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Wizard.Wpf.Dictionary;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    [DesignTimeVisible(false)]
    public sealed partial class StiDataSourcePanel : UserControl
    {
        #region Routed Events

        /// <summary>
        /// Bubbling routed event, raised by TreeViewCheckBoxItemCheckedUnchecked with the toggled
        /// checkbox as its source, so ancestor elements can also handle it.
        /// </summary>
        public static readonly RoutedEvent AfterCheckedEvents = EventManager.RegisterRoutedEvent(
            nameof(AfterChecked), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiDataSourcePanel));

        public event RoutedEventHandler AfterChecked
        {
            add => AddHandler(AfterCheckedEvents, value);
            remove => RemoveHandler(AfterCheckedEvents, value);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with a null sender and empty args for any double-click in the tree, whichever
        /// item is under the mouse.
        /// </summary>
        public event EventHandler TreeViewDataSourcesDoubleClick;

        private void InvokeTreeViewDataSourcesDoubleClick()
        {
            TreeViewDataSourcesDoubleClick?.Invoke(null, EventArgs.Empty);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created on the first Build that finds no data sources, then kept and only shown or
        /// hidden by later Builds.
        /// </summary>
        private StiNoDataControl noDataControl = null;
        /// <summary>
        /// Set only by the constructor; it is handed to connection creation and reactivated after
        /// the new data source click.
        /// </summary>
        private readonly Window ownerWindow = null;
        private readonly object designer = null;

        #endregion

        #region Properties

        /// <summary>
        /// Chooses Build's layout: checkable data source leaves when true, data sources with their
        /// columns when false. Set it before calling Build.
        /// </summary>
        public bool CheckBoxes { get; set; }

        public StiReport Report { get; set; }

        /// <summary>
        /// Yields null when a category or column item is selected, because only data source items
        /// carry a StiDataSource in Tag.
        /// </summary>
        public StiDataSource SelectedDataSource
        {
            get
            {
                if (treeViewDataSources.SelectedItem == null) return null;

                return ((StiTreeViewItem)treeViewDataSources.SelectedItem).Tag as StiDataSource;
            }
        }

        /// <summary>
        /// Scans only the direct children of each top-level category. Returns null both when
        /// checkboxes are off and when nothing is checked. The order follows the tree, which
        /// nodeCheckedUnchecked keeps with checked nodes first.
        /// </summary>
        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                if (!CheckBoxes) return null;

                var dataSources = new StiDataSourcesCollection(null);
                foreach (TreeViewItem categoryItem in treeViewDataSources.Items)
                {
                    foreach (TreeViewItem item in categoryItem.Items)
                    {
                        if (item is NodeTreeViewItem node && node.IsChecked && node.Tag is StiDataSource)
                            dataSources.Add(node.Tag as StiDataSource);
                    }
                }

                if (dataSources.Count == 0) return null;

                return dataSources;
            }
        }

        #endregion

        #region Methods

        public void Build()
        {
            buttonNewDataSource.IsEnabled = this.Report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            // Clearing first keeps repeated Build calls from duplicating items.
            treeViewDataSources.Items.Clear();

            if (this.Report.Dictionary.DataSources.Count > 0)
            {
                toolBar.Visibility = Visibility.Visible;
                treeViewDataSources.Visibility = Visibility.Visible;
                if (noDataControl != null)
                    noDataControl.Visibility = Visibility.Collapsed;

                foreach (StiDataSource dataSource in this.Report.Dictionary.DataSources)
                {
                    if (CheckBoxes)
                    {
                        // In checkbox mode a data source becomes a leaf with no column children.
                        var node = NodeTreeViewItem.GetCheckedNodeTreeViewItem(dataSource.ToString(),
                            StiControlsWpfImages.Dictionary.DataSource(StiImageSize.Normal));
                        node.Checked += nodeCheckedUnchecked;
                        node.Unchecked += nodeCheckedUnchecked;
                        node.Tag = dataSource;

                        // Categories are matched by their header text. Sources in categories A, B,
                        // A give two category items, and the second A source joins the first A
                        // item.
                        var categoryName = dataSource.GetCategoryName();
                        StiTreeViewItem categoryItem = null;
                        foreach (StiTreeViewItem item in treeViewDataSources.Items)
                        {
                            if (GetTextFromTreeViewItem(item) == categoryName)
                            {
                                categoryItem = item;
                                break;
                            }
                        }

                        if (categoryItem == null)
                        {
                            categoryItem = new StiTreeViewItem
                            {
                                Header = StiWpfDataBuilder.GetNodeContent(categoryName, StiControlsWpfImages.Dictionary.Database(StiImageSize.Normal))
                            };
                            treeViewDataSources.Items.Add(categoryItem);
                        }

                        categoryItem.Items.Add(node);
                        // A category is selected when it receives its first child.
                        if (categoryItem.Items.Count == 1)
                            categoryItem.IsSelected = true;
                    }
                    else
                    {
                        var dataSourceItem = new StiTreeViewItem
                        {
                            Header = StiWpfDataBuilder.GetNodeContent(dataSource.ToString(), StiControlsWpfImages.Dictionary.DataSource(StiImageSize.Normal)),
                            Tag = dataSource
                        };

                        // Calculated columns are not listed; all other columns become children
                        // tagged with their StiDataColumn.
                        foreach (StiDataColumn column in dataSource.Columns)
                        {
                            if (column is StiCalcDataColumn) continue;

                            var columnItem = new StiTreeViewItem
                            {
                                Header = StiWpfDataBuilder.GetNodeContent(column.Name, StiWpfDataBuilder.GetScaleImageFromDataColumnType(column.Type)),
                                Tag = column
                            };
                            dataSourceItem.Items.Add(columnItem);
                        }

                        var categoryName = dataSource.GetCategoryName();
                        StiTreeViewItem categoryItem = null;
                        foreach (StiTreeViewItem item in treeViewDataSources.Items)
                        {
                            if (GetTextFromTreeViewItem(item) == categoryName)
                            {
                                categoryItem = item;
                                break;
                            }
                        }

                        if (categoryItem == null)
                        {
                            categoryItem = new StiTreeViewItem
                            {
                                Header = StiWpfDataBuilder.GetNodeContent(categoryName, StiControlsWpfImages.Dictionary.Database(StiImageSize.Normal))
                            };
                            treeViewDataSources.Items.Add(categoryItem);
                        }

                        categoryItem.Items.Add(dataSourceItem);
                        if (categoryItem.Items.Count == 1)
                            categoryItem.IsSelected = true;
                    }
                }

                // Categories are expanded so the data sources are visible without clicking.
                foreach (StiTreeViewItem item in treeViewDataSources.Items)
                {
                    item.IsExpanded = true;
                }
                // Returning here skips the no-data branch below.
                return;
            }

            toolBar.Visibility = Visibility.Collapsed;
            treeViewDataSources.Visibility = Visibility.Collapsed;

            if (noDataControl == null)
            {
                noDataControl = new StiNoDataControl();
                // Subscribed only once, because the control is created only once.
                noDataControl.emptyDataHyperlink.Click += OnNewDataSourceClick;
                // Spans two rows of rootPanel, so it fills the area left by the collapsed toolbar
                // and tree.
                Grid.SetRowSpan(noDataControl, 2);
                rootPanel.Children.Add(noDataControl);
            }

            noDataControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reads the second child of the header StackPanel as the label text. It returns null for
        /// items whose header is not a StackPanel or whose second child is not a TextBlock.
        /// </summary>
        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return null;

            var panel = item.Header as StackPanel;
            if (panel == null) return null;

            var textBlock = panel.Children[1] as TextBlock;
            if (textBlock == null) return null;

            return textBlock.Text;
        }

        /// <summary>
        /// Matches the exact runtime type against the registered database services, so subclasses
        /// do not match. It returns a fresh instance of that type, or null when none is registered.
        /// </summary>
        internal static StiFileDatabase CreateNewDatabase(Type type)
        {
            var database = StiOptions.Services.Databases.FirstOrDefault(d => d.GetType() == type) as StiFileDatabase;
            if (database == null) return null;

            return StiActivator.CreateObject(database.GetType()) as StiFileDatabase;
        }

        /// <summary>
        /// Maps a file extension to a new file database. Any unlisted extension gives null.
        /// </summary>
        private static StiFileDatabase NewDatabaseFromExtension(string file)
        {
            if (file.EndsWithInvariant(".dbf"))
                return CreateNewDatabase(typeof(StiDBaseDatabase));

            if (file.EndsWithInvariant(".csv"))
                return CreateNewDatabase(typeof(StiCsvDatabase));

            if (file.EndsWithInvariant(".xml"))
                return CreateNewDatabase(typeof(StiXmlDatabase));

            if (file.EndsWithInvariant(".json"))
                return CreateNewDatabase(typeof(StiJsonDatabase));

            if (file.EndsWithInvariant(".wkt"))
                return CreateNewDatabase(typeof(StiGisDatabase));

            if (file.EndsWithInvariant(".xls") || file.EndsWithInvariant(".xlsx"))
                return CreateNewDatabase(typeof(StiExcelDatabase));

            return null;
        }

        /// <summary>
        /// Starts from the file name without extension, Unicode-normalized. For example,
        /// "Sales.csv" gives "Sales". If that connection name exists, a generated name replaces it,
        /// and if that also exists, one more name is generated without a further check.
        /// </summary>
        private string GetNewDatabaseName(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file).Normalize();
            if (StiNameCreation.IsConnectionNameExists(this.Report, name))
            {
                name = StiNameCreation.CreateConnectionName(this.Report, name);
                if (StiNameCreation.IsConnectionNameExists(this.Report, name))
                    name = StiNameCreation.CreateConnectionName(this.Report, name);
            }
            return name;
        }

        /// <summary>
        /// Moves the toggled node to just after the leading run of checked siblings. Example: [A✓,
        /// B, C], check C: removing C gives [A✓, B], the scan stops at B (index 1), and the result
        /// is [A✓, C✓, B]. Unchecking A then gives [C✓, A, B].
        /// </summary>
        private void nodeCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var node = sender as NodeTreeViewItem;
            var parent = node.Parent as StiTreeViewItem;
            var parentTreeView = node.Parent as StiTreeView;

            // Falls back to the tree's own items when the node sits at top level.
            var items = parent != null ? parent.Items : parentTreeView.Items;

            // A lone sibling has nowhere to move.
            if (items.Count > 1)
            {
                items.Remove(node);

                var index = 0;
                for (; index < items.Count; index++)
                {
                    if (!(items[index] is NodeTreeViewItem targetNode) || !targetNode.IsChecked) break;
                }
                items.Insert(index, node);
            }
        }

        /// <summary>
        /// Handled is set first, so the click does not bubble further.
        /// </summary>
        private async void OnNewDataSourceClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (StiWizardSettings.CurrentData != null)
            {
                // AllowDrop decides whether the async or the synchronous creation path is used.
                if (StiWizardSettings.CurrentData.AllowAsync)
                    await StiWizardSettings.CurrentData.CreateNewConnectionAsync(this.designer, this.Report, this.ownerWindow);
                else
                    StiWizardSettings.CurrentData.CreateNewConnection(this.designer, this.Report, this.ownerWindow);

                // Relations are synchronized before rebuilding, so the dictionary is consistent
                // when the tree is refilled.
                this.Report.Dictionary.SynchronizeRelations();

                Build();
            }

            // When CurrentData is null nothing is created or rebuilt; only the owner window is
            // reactivated.
            ownerWindow?.Activate();
        }

        /// <summary>
        /// Receives the Checked and Unchecked events bubbling from any checkbox in the tree. It
        /// expects each StiCheckBox's Tag to hold its tree item.
        /// </summary>
        private void TreeViewCheckBoxItemCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var checkBox = e.OriginalSource as StiCheckBox;
            if (checkBox == null) return;

            ((StiTreeViewItem)checkBox.Tag).IsSelected = true;
            // The event is re-raised as AfterChecked, with the checkbox as its source.
            var args = new RoutedEventArgs(AfterCheckedEvents, checkBox);

            this.RaiseEvent(args);
        }

        /// <summary>
        /// Handles dropped files in order. A .dct file loads into the dictionary, and processing
        /// then stops for all remaining files. Each supported data file adds one database, and
        /// Build runs after each addition.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data == null) return;

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null) return;

            e.Handled = true;

            foreach (var file in files)
            {
                // The lowered copy is used only for comparisons; the original path is used to load
                // files.
                var fileStr = file.ToLower();

                if (fileStr.EndsWith(".dct", StringComparison.InvariantCulture))
                {
                    // A missing .dct file or a null Report also ends the loop, not just this file.
                    if (!File.Exists(file) || this.Report == null) return;

                    try
                    {
                        this.Report.Dictionary.Load(file);

                        this.Build();
                    }
                    catch (Exception ex)
                    {
                        Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex, null, false);
                    }
                    return;
                }

                if (fileStr.EndsWith(".dbf") || fileStr.EndsWith(".csv") || fileStr.EndsWith(".xml") ||
                    fileStr.EndsWith(".json") || fileStr.EndsWith(".xls") || fileStr.EndsWith(".xlsx"))
                {
                    try
                    {
                        var newDB = NewDatabaseFromExtension(file);
                        // A null database ends the loop for all later files.
                        if (newDB == null) break;

                        newDB.Name = newDB.Alias = GetNewDatabaseName(file);
                        newDB.PathData = file;

                        if (fileStr.EndsWith(".xml") && newDB is StiXmlDatabase xmlDB)
                        {
                            // Looks for a companion schema among the dropped files. Dropping
                            // "Data.xml" with "Data.xsd" sets PathSchema and AdoNetXml; without
                            // one, the plain Xml type is used.
                            xmlDB.PathSchema = files.FirstOrDefault(f => f.ToLowerInvariant() == Path.ChangeExtension(fileStr, "xsd"));

                            xmlDB.XmlType = string.IsNullOrWhiteSpace(xmlDB.PathSchema) ? StiXmlType.Xml : StiXmlType.AdoNetXml;
                        }

                        // The database must be in the dictionary before CreateDataSources fills
                        // that dictionary with its tables.
                        this.Report.Dictionary.Databases.Add(newDB);

                        newDB.CreateDataSources(this.Report.Dictionary);

                        this.Build();
                    }
                    catch (Exception ex)
                    {
                        // A failing file is reported, and the loop continues with the next file.
                        Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts any drag that carries files. Other data keeps the default effects.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Handled = true;
                e.Effects = DragDropEffects.All;
            }
        }

        private void TreeViewDataSources_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            InvokeTreeViewDataSourcesDoubleClick();
        }

        #endregion

        public StiDataSourcePanel(Window ownerWindow, object designer)
        {
            InitializeComponent();

            // In the XAML designer, construction stops after InitializeComponent, so no owner,
            // designer or handlers are set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.ownerWindow = ownerWindow;
            this.designer = designer;

            // Build recomputes this state as well, and also disables the button when Report is
            // null.
            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
                buttonNewDataSource.IsEnabled = false;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewDataSources);
            buttonNewDataSource.Content = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");

            // Registered on the tree, so toggles from any nested checkbox reach one handler.
            treeViewDataSources.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItemCheckedUnchecked));
            treeViewDataSources.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItemCheckedUnchecked));

            this.AllowDrop = true;
            this.DragOver += OnDragOver;
            this.Drop += OnDrop;
        }
    }
}
