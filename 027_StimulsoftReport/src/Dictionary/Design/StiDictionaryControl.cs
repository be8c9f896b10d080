/*
 * Shows a report dictionary as a tree in a designer side panel and turns dragged nodes into
 * designer components or expression text. Build clears the tree and adds the root categories in a
 * fixed order. Most categories get a single "Loading" child; the BeforeExpand handler picks a
 * filler by the category's string Tag and replaces that child on first expansion, and
 * BeforeCollapse puts it back for data source categories. The fillers read the dictionary through
 * Designer, so Build(StiReport) must set Designer before any category expands. Selecting a
 * function or system variable shows its description in a bottom panel, and the search box walks
 * the tree, expanding nodes as it goes.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Kept out of the toolbox and the property browser. The public flags below let a host choose
    /// some of the categories that appear and which kinds of node can be dragged.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class StiDictionaryControl : UserControl, IStiVisualThemeControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Created lazily by whichever of BuildData, BuildDataX or BuildBusinessObjects runs first,
        /// with the Used* tables current at that moment, and reused after that. Data source and
        /// business object subtrees are built through it, and so is expanding or collapsing any
        /// node whose Tag is not a string.
        /// </summary>
        private StiDataBuilder dataBuilder;
        private IContainer components;
        /// <summary>
        /// Main tree in which every category node is a root. Its BeforeExpand, BeforeCollapse,
        /// ItemDrag, AfterSelect and DragDrop events are wired to the handlers below.
        /// </summary>
        public Stimulsoft.Controls.StiTreeView tvData;
        /// <summary>
        /// Read-only rich text box inside panelInformation that shows the description of the
        /// selected function or system variable.
        /// </summary>
        private RichTextBox information;
        /// <summary>
        /// Bottom-docked splitter above panelInformation. Both stay hidden until EnableInformation
        /// shows them, and moving the splitter stores the panel height in settings.
        /// </summary>
        private Splitter splitter;
        private Panel panelInformation;
        /// <summary>
        /// Top strip that holds searchBox. It is exposed both publicly and through PanelSearchBox.
        /// </summary>
        public Panel panelSearch;
        private Stimulsoft.Report.Design.Controls.StiSearchBox searchBox;
        #endregion

        #region IStiVisualThemeControl
        /// <summary>
        /// The tree and the information box share the input foreground and background colors, and
        /// the splitter also takes the input background. The search strip uses the general
        /// background. The constructor calls this once, after the controls are built.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            this.tvData.ForeColor =
            this.information.ForeColor = StiUX.InputForeground;

            this.tvData.BackColor =
            this.information.BackColor =
            this.splitter.BackColor = StiUX.InputBackground;

            this.panelSearch.BackColor = StiUX.Background;
        }
        #endregion

        #region Properties
        /// <summary>
        /// When true, ItemDrag wraps a non-empty path that contains no "{" in braces, so a column
        /// path Customers.Name is dragged as {Customers.Name}. A system variable tag is already
        /// braced and is left as it is.
        /// </summary>
        [DefaultValue(true)]
        public bool AddParentheses { get; set; } = true;

        /// <summary>
        /// Each CanDragDrop flag below gates one Tag type in TreeViewData_ItemDrag. When a flag is
        /// false, the matching node keeps a null path because its Tag is not a string, and dragging
        /// it does nothing.
        /// </summary>
        [DefaultValue(true)]
        public bool CanDragDropDataSource { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropBusinessObjectColumn { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropDataColumn { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropResource { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropTextFormat { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropHtmlTags { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropProperty { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropVariable { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropFunction { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropTotals { get; set; } = true;

        [DefaultValue(true)]
        public bool CanDragDropDataParameter { get; set; } = true;

        /// <summary>
        /// Checked only by BuildTotalsFunctions, which then adds no Totals node.
        /// </summary>
        [DefaultValue(true)]
        public bool CanBuildTotals { get; set; } = true;

        /// <summary>
        /// When false, Build adds no Format category.
        /// </summary>
        [DefaultValue(true)]
        public bool CanBuildFormats { get; set; } = true;

        /// <summary>
        /// The getter ignores any stored value and returns the theme input background, while the
        /// setter still passes the value to the base control. The property is hidden from the
        /// designer, so the value is not serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return StiUX.InputBackground;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Set by Build(StiReport) from the report's designer control. The expansion fillers, drag
        /// handling and OnMouseUp read the report through it, so it has to be non-null before nodes
        /// expand or the mouse is released on the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDesignerControl Designer { get; set; }

        /// <summary>
        /// When true, a drag carries only the path string instead of a designer component, and a
        /// format node becomes a Format(...) expression.
        /// </summary>
        [DefaultValue(false)]
        public bool SimpleDragDrop { get; set; }

        /// <summary>
        /// Passed on when column paths are built. For variables it selects the ToExpression form
        /// instead of the name-corrected report text.
        /// </summary>
        [DefaultValue(false)]
        public bool IsDataExpression { get; set; }

        /// <summary>
        /// Off by default, so the HTML Tags category appears only when a host turns it on.
        /// </summary>
        [DefaultValue(false)]
        public bool CanBuildHtmlTags { get; set; }

        [DefaultValue(false)]
        public bool CanBuildDatabase { get; set; }

        [DefaultValue(false)]
        public bool CanBuildParameters { get; set; }

        /// <summary>
        /// Off by default. ItemDrag returns at once unless this is true.
        /// </summary>
        [DefaultValue(false)]
        public bool CanDragDrop { get; set; }

        /// <summary>
        /// Holds the last node that started a drag past the first checks. It is not cleared when
        /// the drag ends.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeNode DraggedNode { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Panel PanelSearchBox { get { return this.panelSearch; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Stimulsoft.Report.Design.Controls.StiSearchBox SearchBox { get { return this.searchBox; } }

        /// <summary>
        /// Optional. When it is set, Build saves which nodes are expanded before clearing the tree
        /// and loads that state again after EndUpdate, so a rebuild keeps what the user had open.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiNodesMemory NodesMemory { get; set; }

        /// <summary>
        /// The three Used* tables come from RetrievalData when Build is asked to show used objects,
        /// and are null otherwise. They reach StiDataBuilder only through its constructor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Hashtable UsedDataSources { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Hashtable UsedColumns { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Hashtable UsedRelations { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a Totals node under the given node, with one child per enabled aggregate service
        /// that has a non-empty name. Each child is tagged with its service, so a drag yields the
        /// service name plus "()", for example Sum() for a service named Sum. Build does not call
        /// this method, and it does nothing when CanBuildTotals is false.
        /// </summary>
        public void BuildTotalsFunctions(TreeNode functionsNode)
        {
            if (!CanBuildTotals) return;

            var mainNode = new TreeNode(Loc.GetMain("Totals")) { ImageKey = "Total", SelectedImageKey = "Total" };
            
            foreach (StiAggregateFunctionService service in StiOptions.Services.AggregateFunctions
                .Where(s => s.ServiceEnabled && s.ServiceName.Length > 0))
            {
                var node = new TreeNode(service.ServiceName);
                node.ImageKey = node.SelectedImageKey = "Total";
                node.Tag = service;

                mainNode.Nodes.Add(node);
            }
            
            functionsNode.Nodes.Add(mainNode);
        }

        /// <summary>
        /// Picks the image key for a data category. The checks run in order, so a transformation
        /// wins over everything else. A category with no database shows the store icon when its
        /// data is in the store and the failure icon otherwise. Example: a category created from a
        /// CSV source with an empty NameInSource has no database and DataInStore false, so it gets
        /// DatabaseFail.
        /// </summary>
        private string GetCategoryImageKey(DataInfo info)
        {
            if (info.IsDataTransformation)
                return "DatabaseTransformation";

            if (info.IsDbUserSource)
                return "DataStore";

            if (info.Database == null)
            {
                if (!info.DataInStore)
                    return "DatabaseFail";

                return "DataStore";
            }

            if (info.Database is StiUndefinedDatabase)
                return "Undefined Database";

            if (info.Database.Inherited)
                return "LockedDatabase";

            return "Database";
        }

        /// <summary>
        /// Adds a Connections root that lists each database the restrictions allow to show, each
        /// tagged with its database. Build does not call this method. With no Designer the root is
        /// added empty, because the restrictions are read from the designer's report rather than
        /// from the passed collection.
        /// </summary>
        public void BuildDatabases(PriviVelCollection databases)
        {
            TreeNode dbNode = new TreeNode(Loc.GetMain("CategoryConnections")) { ImageKey = "Database", SelectedImageKey = "Database" };

            if (this.Designer != null)
            {
                foreach (PriviVel database in databases)
                {
                    if (this.Designer.Report.Dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                    {
                        TreeNode dbType = new TreeNode(database.ToString())
                        {
                            ImageKey = database.Inherited ? "LockedDatabase" : "Database",
                            SelectedImageKey = database.Inherited ? "LockedDatabase" : "Database"
                        };
                        if (database is StiUndefinedDatabase)
                            dbType.ImageKey = dbType.SelectedImageKey = "UndefinedDatabase";

                        dbType.Tag = database;
                        dbNode.Nodes.Add(dbType);
                    }
                }
            }

            this.tvData.Nodes.Add(dbNode);
        }

        /// <summary>
        /// Shows the information panel and prepares it for new text.
        /// </summary>
        public void EnableInformation()
        {
            this.panelInformation.Visible = true;
            this.splitter.Visible = true;
            // The panel is sent to the back last, so it docks first along the bottom edge. The
            // splitter then docks just above it, between the panel and the tree.
            this.splitter.SendToBack();
            this.panelInformation.SendToBack();

            StiSettings.Load();
            // Restores the height that Splitter_SplitterMoved saved under this control's Name and
            // the VerticalSplitter key. The current height is used when nothing is stored.
            int height = StiSettings.GetInt(this.Name, "VerticalSplitter", panelInformation.Height, false);

            if (height != this.panelInformation.Height)
                this.panelInformation.Height = height;

            // Clears the text and resets the selection font, so bold runs from the previous
            // description do not carry into the next one.
            this.information.SelectAll();
            this.information.Text = string.Empty;
            this.information.SelectionFont = this.information.Font;
        }

        /// <summary>
        /// Hides only the panel. The splitter keeps its visibility, unlike the hide paths in
        /// TreeViewData_AfterSelect.
        /// </summary>
        public void DisableInformation()
        {
            this.panelInformation.Visible = false;
        }

        /// <summary>
        /// Nothing happens in design mode or when the report has no designer. Designer is taken
        /// from the report's designer control and becomes null when that control is not a
        /// StiDesignerControl. The tree is then rebuilt without used-object marks.
        /// </summary>
        public void Build(StiReport report)
        {
            if (!DesignMode && report != null && report.Designer != null)
            {
                this.Designer = report.Designer.DesignerControl as StiDesignerControl;
                Build(report, false);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree inside one BeginUpdate/EndUpdate pair. The root categories
        /// appear in the order of the Build* calls, and an empty optional category can be left out.
        /// </summary>
        public void Build(StiReport report, bool showUsedObjects)
        {
            this.tvData.BeginUpdate();

            // The Used* tables are set before BuildData because a StiDataBuilder created during
            // this pass captures them. A builder kept from an earlier pass is reused as it is.
            if (showUsedObjects)
            {
                report.Dictionary.RetrievalData(
                    out Hashtable reportRelations,
                    out Hashtable reportDataSource,
                    out Hashtable reportDataColumns);
                
                this.UsedRelations = reportRelations;
                this.UsedDataSources = reportDataSource;
                this.UsedColumns = reportDataColumns;
            }
            else
            {
                this.UsedRelations = null;
                this.UsedDataSources = null;
                this.UsedColumns = null;
            }

            // Expanded state is saved before Clear and loaded after EndUpdate, once the new
            // category nodes exist.
            this.NodesMemory?.SaveExpNodes(this.tvData);
            this.tvData.Nodes.Clear();
            
            BuildData(report.Dictionary);
            BuildBusinessObjects(report.Dictionary);
            BuildVariables(report.Dictionary);
            BuildSystemVariables();
            BuildFunctions();
            BuildFormats();
            BuildHtmlTags();
            BuildResources(report.Dictionary);
            
            this.tvData.EndUpdate();
            this.NodesMemory?.LoadExpNodes(this.tvData, true);
        }

        /// <summary>
        /// Builds the data sources tree for a specific dictionary
        /// </summary>
        /// <param name="dictionary">The dictionary for which to build tree</param>
        public void BuildData(StiDictionary dictionary)
        {
            // With this option set, BuildDataX builds the category instead and tags it
            // DataSourcesX, so its expansion goes to ExpandedDataX.
            if (StiOptions.Dictionary.NotIdenticalNameAndAliasAtRegistrationOfNewData)
            {
                BuildDataX(dictionary);
                return;
            }

            // Shares the builder with BuildBusinessObjects; whichever method runs first creates
            // it.
            if (this.dataBuilder == null)
                this.dataBuilder = new StiDataBuilder(this.UsedRelations, this.UsedDataSources, this.UsedColumns, this.tvData);

            this.dataBuilder.ShowParameters = true;
            // The category counts as non-empty if any of three checks passes. They are tried in
            // turn and each stops at its first hit: a database the restrictions allow, store data
            // that is not report data, or a data source allowed as a data expression.
            bool hasItems = false;

            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    hasItems = true;
                    break;
                }
            }

            if (!hasItems)
            {
                foreach (StiData data in dictionary.DataStore)
                {
                    if (!data.IsReportData)
                    {
                        hasItems = true;
                        break;
                    }
                }
            }

            if (!hasItems)
            {
                foreach (StiDataSource dataSource in dictionary.DataSources)
                {
                    if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataExpression))
                    {
                        hasItems = true;
                        break;
                    }
                }
            }
            
            // An empty category is still shown when the option asks for it. It gets no Loading
            // child, however, so it has nothing to expand.
            if (hasItems || StiOptions.Designer.Panels.Dictionary.ShowEmptyDataSourcesCategory)
            {
                var dataSourcesNode = new TreeNodeEx(Loc.GetMain("DataSources"));
                dataSourcesNode.Tag = "DataSources";
                dataSourcesNode.ImageKey = "DataSource";
                dataSourcesNode.SelectedImageKey = "DataSource";
                (this.tvData).Nodes.Add(dataSourcesNode);
                if (hasItems)
                {
                    // The placeholder lets the tree show an expander. Expand here fires
                    // BeforeExpand at once, so ExpandedData runs during Build and needs Designer
                    // to be set already.
                    TreeNode fakeNode = new TreeNode("Loading");
                    dataSourcesNode.Nodes.Add(fakeNode);
                    this.tvData.SelectedNode = dataSourcesNode;
                    dataSourcesNode.Expand();
                }
            }
        }

        /// <summary>
        /// Fills the data sources category, grouping each data source under the connection or store
        /// entry whose lowercased name matches the data source's category name. The guard lets this
        /// run only while the single child is the Loading placeholder, so a category that is
        /// already filled is left as it is.
        /// </summary>
        private void ExpandedData(TreeNode dataSourcesNode)
        {
            if (dataSourcesNode.Nodes.Count != 1 || dataSourcesNode.Nodes[0].Text != "Loading")
                return;

            dataSourcesNode.Nodes.Clear();
            // Reads Designer's report dictionary rather than the dictionary that was passed to
            // BuildData.
            var dict = this.Designer.Report.Dictionary;
            this.dataBuilder.ShowParameters = true;

            // dataList maps a lowercased key to the list of data sources shown under that entry.
            // nodeList holds one DataInfo per entry and is sorted later.
            var nodeList = new List<DataInfo>();
            var dataList = new Hashtable();
            // Every database the restrictions allow gets an entry keyed by its lowercased Name.
            // Its display text uses the alias only when both the option and the designer's
            // UseAliases are on.
            foreach (PriviVel database in dict.Databases)
            {
                if (dict.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    var name = database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && this.Designer.UseAliases);
                    DataInfo info = new DataInfo(database.Name.ToLowerInvariant(), name, database, null);
                    dataList[info.Key] = new List<StiDataSource>();
                    nodeList.Add(info);
                }
            }

            foreach (StiData data in dict.DataStore)
            {
                // A store table whose name contains "." plus its table name also gets a prefix
                // key. Example: Name Demo.Customers with TableName Customers gives dataFullName
                // Demo, since 14 - 9 - 1 leaves 4 characters.
                string dataFullName = data.Name;
                DataTable table = data.Data as DataTable;
                if (table != null && data.Name.Contains("." + table.TableName))
                    dataFullName = data.Name.Substring(0, data.Name.Length - table.TableName.Length - 1);

                var dataStoreInfo = dataList[data.Alias.ToLowerInvariant()];
                // Store data gets an entry only when it is not report data and its alias key is
                // still free. The same list is stored under both the alias key and the prefix key,
                // so data sources whose category names either one land under a single node.
                if (!data.IsReportData && dataStoreInfo == null)
                {
                    DataInfo info = new DataInfo(data.Alias.ToLowerInvariant(), data.Alias, null, data.Alias);
                    info.DataInStore = true;
                    info.Data = data;
                    var ds = new List<StiDataSource>();
                    dataList[info.Key] = ds;
                    dataList[dataFullName.ToLowerInvariant()] = ds;
                    nodeList.Add(info);
                }
            }

            foreach (StiDataSource dataSource in dict.DataSources)
            {
                if (dict.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataExpression))
                {
                    // The category name is cut down to the text between the last "[" and the last
                    // "]" when both exist, so a name such as Main [Demo] gives Demo. Without
                    // brackets, the whole name becomes the key.
                    string dataName = dataSource.GetCategoryName();
                    int i = dataName.LastIndexOf("[", StringComparison.InvariantCulture);
                    int n = dataName.LastIndexOf("]", StringComparison.InvariantCulture);
                    if (i != -1 && n != -1)
                        dataName = dataName.Substring(i + 1, n - i - 1);

                    var key = dataName.ToLowerInvariant();
                    var dataSources = dataList[key] as List<StiDataSource>;
                    // No entry matched, so the data source's own category becomes a new entry,
                    // flagged by the kind of source. Cross-tab, user, virtual and transformation
                    // sources count as in-store data; dBase and CSV sources count only when their
                    // NameInSource is non-empty.
                    if (dataSources == null)
                    {
                        dataSources = new List<StiDataSource>();
                        DataInfo info = new DataInfo(key, dataName, null, dataName);
                        if (dataSource is StiCrossTabDataSource || dataSource is StiUserSource || dataSource is StiVirtualSource ||
                            dataSource is StiDataTransformation)
                            info.DataInStore = true;
                        info.IsDataTransformation = dataSource is StiDataTransformation;
                        info.IsDbUserSource = dataSource is StiDbUserSource;

                        if (dataSource is StiDBaseSource || dataSource is StiCsvSource)
                        {
                            StiDataStoreSource dataStoreSource = dataSource as StiDataStoreSource;
                            if (!string.IsNullOrEmpty(dataStoreSource.NameInSource))
                                info.DataInStore = true;
                        }
                        dataList[info.Key] = dataSources;
                        nodeList.Add(info);
                    }
                    dataSources.Add(dataSource);
                }
            }

            // Entries are sorted by display Name with ordinal comparison, using a throwaway
            // DataInfo as the comparer.
            nodeList.Sort(new DataInfo());
            foreach (var dataInfo in nodeList)
            {
                TreeNode dataNode = null;
                // Every entry built above has either a database or a data name, so one of the two
                // branches sets dataNode. Database nodes carry the database as their Tag; other
                // entry nodes carry no Tag.
                if (dataInfo.Database != null)
                {
                    string dataPresentation = dataInfo.Database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && this.Designer.UseAliases);
                            
                    dataNode = new TreeNode
                    {
                        Text = dataPresentation,
                        Tag = dataInfo.Database,
                    };
                }
                else if (dataInfo.DataName != null)
                    dataNode = new TreeNode(dataInfo.DataName);

                dataNode.ImageKey = dataNode.SelectedImageKey = GetCategoryImageKey(dataInfo);
                dataSourcesNode.Nodes.Add(dataNode);
                // An entry with an empty list still gets its node, so allowed connections without
                // data sources appear as leaves.
                var dataSources = dataList[dataInfo.Key] as List<StiDataSource>;
                if (dataSources != null)
                {
                    foreach (StiDataSource dataSource in dataSources)
                    {
                        var dataSourceNode = new TreeNodeEx();
                        // The builder fills each data source node. Its image is then set by kind
                        // and by inheritance, and an undefined source's image is set last so that
                        // it overrides the others.
                        dataBuilder.BuildDataSource(dataSource, ref dataSourceNode, true, false);
                        if (dataSource is StiDataTransformation)
                            dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = dataSource.Inherited ? "LockedDataTransformation" : "DataTransformation";
                        else
                            dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = dataSource.Inherited ? "LockedDataSource" : "DataSource";
                        
                        if (dataSource is StiUndefinedDataSource)
                            dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = "UndefinedDataSource";

                        dataNode.Nodes.Add(dataSourceNode);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the category for the NotIdenticalNameAndAliasAtRegistrationOfNewData option. It
        /// runs the same three emptiness checks, but adds the category only when something is
        /// found, and neither selects nor expands it, so ExpandedDataX runs on the user's first
        /// expansion.
        /// </summary>
        private void BuildDataX(StiDictionary dictionary)
        {
            if (this.dataBuilder == null)
                this.dataBuilder = new StiDataBuilder(this.UsedRelations, this.UsedDataSources, this.UsedColumns, this.tvData);

            this.dataBuilder.ShowParameters = true;
            bool hasItems = false;

            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    hasItems = true;
                    break;
                }
            }

            if (!hasItems)
            {
                foreach (StiData data in dictionary.DataStore)
                {
                    if (!data.IsReportData)
                    {
                        hasItems = true;
                        break;
                    }
                }
            }

            if (!hasItems)
            {
                foreach (StiDataSource dataSource in dictionary.DataSources)
                {
                    if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataExpression))
                    {
                        hasItems = true;
                        break;
                    }
                }
            }

            if (hasItems)
            {
                var dataSourcesNode = new TreeNodeEx(Loc.GetMain("DataSources"));
                dataSourcesNode.Tag = "DataSourcesX";
                dataSourcesNode.ImageKey = "DataSource";
                dataSourcesNode.SelectedImageKey = "DataSource";
                TreeNode fakeNode = new TreeNode("Loading");
                dataSourcesNode.Nodes.Add(fakeNode);

                this.tvData.Nodes.Add(dataSourcesNode);
            }
        }

        /// <summary>
        /// Alternate filler that matches data sources to entries by source name as well as by key.
        /// Data sources that match no entry are not added to the tree.
        /// </summary>
        private void ExpandedDataX(TreeNode dataSourcesNode)
        {
            if (dataSourcesNode.Nodes.Count != 1 || dataSourcesNode.Nodes[0].Text != "Loading")
                return;

            dataSourcesNode.Nodes.Clear();
            var dict = this.Designer.Report.Dictionary;
            this.dataBuilder.ShowParameters = true;

            var nodeList = new List<DataInfo>();
            var dataList = new Hashtable();
            foreach (PriviVel database in dict.Databases)
            {
                if (dict.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    // Database entries keep the database Name as SourceName for the later match.
                    DataInfo info = new DataInfo(database.Name.ToLowerInvariant(), database.ToString(), database, null);
                    info.SourceName = database.Name;
                    dataList[info.Key] = new List<StiDataSource>();
                    nodeList.Add(info);
                }
            }

            foreach (StiData data in dict.DataStore)
            {
                 // Store entries are keyed by the lowercased alias but display and match on
                 // SourceName. SourceName drops a trailing .TableName the same way ExpandedData
                 // does, or keeps the full data Name otherwise. Unlike in ExpandedData, each entry
                 // gets its own list under the alias key only.
                 if (!data.IsReportData && dataList[data.Alias.ToLowerInvariant()] == null)
                 {
                    DataInfo info = new DataInfo(data.Alias.ToLowerInvariant(), data.Alias, null, data.Alias);
                    
                    DataTable table = data.Data as DataTable;
                    if (table != null && data.Name.Contains("." + table.TableName))
                    {
                        var dataFullName = data.Name.Substring(0, data.Name.Length - table.TableName.Length - 1);                        
                        info.SourceName = dataFullName;
                    }
                    else
                        info.SourceName = data.Name;
                    
                    info.DataInStore = true;
                    info.Data = data;
                    dataList[info.Key] = new List<StiDataSource>();
                    nodeList.Add(info);
                }
            }

            foreach (StiDataSource dataSource in dict.DataSources)
            {
                if (dict.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataExpression))
                {
                    var dataName = dataSource.GetCategoryName();
                    var sourceName = dataName;

                    // Only table sources have their bracketed part cut out; other sources match on
                    // their whole category name.
                    if (dataSource is StiDataTableSource)
                    {
                        var i = dataName.LastIndexOf("[", StringComparison.InvariantCulture);
                        var n = dataName.LastIndexOf("]", StringComparison.InvariantCulture);
                        if (i != -1 && n != -1)
                            sourceName = dataName.Substring(i + 1, n - i - 1);
                    }

                    var key = string.Empty;
                    var found = false;

                    // Linear scan for the first entry whose SourceName equals the source name
                    // exactly, or whose key equals it lowercased. For example, the source name
                    // Demo matches an entry keyed demo even when that entry's SourceName differs.
                    foreach (DataInfo info in nodeList)
                    {
                        if (info.SourceName == sourceName || info.Key == sourceName.ToLowerInvariant())
                        {
                            key = info.Key;
                            found = true;
                            break;
                        }
                    }

                    if (found)
                        (dataList[key] as List<StiDataSource>)?.Add(dataSource);
                }
            }

            nodeList.Sort(new DataInfo());
            if (nodeList.Count > 0)
            {
                foreach (var dataInfo in nodeList)
                {
                    TreeNode dataNode = null;
                    // Database nodes show the plain ToString without the alias option that
                    // ExpandedData applies. Store and category nodes show SourceName.
                    if (dataInfo.Database != null)
                        dataNode = new TreeNode(dataInfo.Database.ToString()) { Tag = dataInfo.Database };
                    else if (dataInfo.DataName != null)
                        dataNode = new TreeNode(dataInfo.SourceName);

                    dataNode.ImageKey = dataNode.SelectedImageKey = GetCategoryImageKey(dataInfo);

                    var dataSources = dataList[dataInfo.Key] as List<StiDataSource>;
                    if (dataSources != null)
                    {
                        foreach (StiDataSource dataSource in dataSources)
                        {
                            var dataSourceNode = new TreeNodeEx();
                            dataBuilder.BuildDataSource(dataSource, ref dataSourceNode, true, false);
                            if (dataSource is StiDataTransformation)
                                dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = dataSource.Inherited ? 
                                "LockedDataTransformation" : "DataTransformation";
                            else
                                dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = dataSource.Inherited ? "LockedDataSource" : "DataSource";

                            if (dataSource is StiUndefinedDataSource)
                                dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = "UndefinedDataSource";

                            dataNode.Nodes.Add(dataSourceNode);
                        }
                    }

                    // The entry node is attached only after its children are built, whereas
                    // ExpandedData attaches it first.
                    dataSourcesNode.Nodes.Add(dataNode);
                }
            }
        }

        /// <summary>
        /// Builds tree nodes for business object
        /// </summary>
        /// <param name="dictionary">The dictionary to build nodes</param>
        public void BuildBusinessObjects(StiDictionary dictionary)
        {
            // Business objects are built eagerly by the shared builder, with no Loading
            // placeholder. The root is a plain TreeNode, so BeforeExpand ignores it.
            if (this.dataBuilder == null)
                this.dataBuilder = new StiDataBuilder(this.UsedRelations, this.UsedDataSources, this.UsedColumns, this.tvData);

            this.dataBuilder.ShowParameters = true;
            // The option forces the category to appear. Otherwise it appears when some business
            // object either has no dictionary or is allowed by its own dictionary's restrictions.
            bool hasItems = StiOptions.Designer.Panels.Dictionary.ShowEmptyBusinessObjectsCategory;

            if (!hasItems)
            {
                foreach (StiBusinessObject bo in dictionary.BusinessObjects)
                {
                    if (bo.Dictionary == null || bo.Dictionary.Restrictions.IsAllowShow(bo.Name, StiDataType.BusinessObject))
                    {
                        hasItems = true;
                        break;
                    }
                }
            }

            if (hasItems)
            {
                var boNode = new TreeNode(Loc.GetReport("BusinessObjects"));
                boNode.Tag = "BusinessObjects";
                boNode.ImageKey = "BusinessObject";
                boNode.SelectedImageKey = "BusinessObject";
                dataBuilder.BuildBusinessObjects(dictionary.BusinessObjects, boNode, true, true);

                this.tvData.Nodes.Add(boNode);
            }
        }

        /// <summary>
        /// Builds tree nodes for variables
        /// </summary>
        /// <param name="dictionary">The dictionary to build nodes</param>
        public void BuildVariables(StiDictionary dictionary)
        {
            // Root for variables. It gets a Loading child only when at least one variable is
            // allowed, and it is added when there is something to show or the empty-category
            // option is set.
            var varsNode = new TreeNodeEx(Loc.GetMain("Variables"));
            varsNode.Tag = "Variables";
            varsNode.ImageKey = "Variables";
            varsNode.SelectedImageKey = "Variables";

            //fake_node
            bool hasItems = false;

            foreach (StiVariable variable in dictionary.Variables)
            {
                if (dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                {
                    hasItems = true;
                    break;
                }
            }

            if (hasItems)
            {
                var fakeNode = new TreeNode("Loading");
                varsNode.Nodes.Add(fakeNode);
            }

            if (hasItems || StiOptions.Designer.Panels.Dictionary.ShowEmptyVariablesCategory)
            
                this.tvData.Nodes.Add(varsNode);
            
        }

        /// <summary>
        /// Fills the Variables category. Each allowed variable goes under a category node when its
        /// Category is non-empty, and directly under the root otherwise. Example: variables From
        /// and To with Category Dates produce one Dates node that holds both leaves.
        /// </summary>
        private void ExpandedVariables(TreeNodeEx variablesNode)
        {
            if (variablesNode.Nodes.Count != 1 || variablesNode.Nodes[0].Text != "Loading")
                return;

            variablesNode.Nodes.Clear();
            var dict = this.Designer.Report.Dictionary;

            // A ToList snapshot is iterated because GetCategoryVariable may add a new category
            // variable to this collection while the loop runs.
            foreach (StiVariable variable in dict.Variables.ToList())
            {
                if (dict.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                {
                    TreeNode parentNode = variablesNode;
                    if (variable.Category.Length > 0)
                    {
                        // Every child of the root carries a StiVariable tag, either a leaf's own
                        // variable or a category's marker variable, so the cast yields a variable
                        // here. The last child with the same Category becomes the parent.
                        foreach (TreeNode node in variablesNode.Nodes)
                        {
                            var var = node.Tag as StiVariable;
                            if (var.Category == variable.Category)
                                parentNode = node;
                        }

                        if (parentNode == variablesNode)
                        {
                            var node = new TreeNode(variable.Category);
                            node.SelectedImageKey = node.ImageKey = variable.Inherited ? "LockedCategory" : "Category";
                            // The category node is tagged with the variable itself when that
                            // variable is the category marker. Otherwise it gets the marker found
                            // or created by GetCategoryVariable.
                            node.Tag = variable.IsCategory ? variable : GetCategoryVariable(variable.Category);
                            variablesNode.Nodes.Add(node);
                            parentNode = node;
                        }
                    }

                    // A variable with an empty Name adds no leaf, although it can still create its
                    // category node above.
                    if (variable.Name.Length > 0)
                    {
                        string nodeName = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && this.Designer.UseAliases);
                        string nodeImage = StiDataImages.GetImageKeyFromVariable(variable);
                        parentNode.Nodes.Add(new TreeNode
                        {
                            Text = nodeName,
                            ImageKey = nodeImage,
                            SelectedImageKey = nodeImage,
                            Tag = variable
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first category-marker variable with the given Category from the designer's
        /// report. When none exists, it creates one and adds it to the report dictionary, so
        /// expanding the tree can change the report.
        /// </summary>
        private StiVariable GetCategoryVariable(string category)
        {
            var variable = this.Designer.Report.Dictionary.Variables.ToList().FirstOrDefault(v => v.Category == category && v.IsCategory);

            if (variable == null)
            {
                variable = new StiVariable(category);
                this.Designer.Report.Dictionary.Variables.Add(variable);
            }

            return variable;
        }
        
        /// <summary>
        /// Builds tree nodes for system variables
        /// </summary>
        public void BuildSystemVariables()
        {
            // System variables are always listed, so this category always gets a Loading child and
            // is always added.
            var sysVarsNode = new TreeNodeEx(Loc.GetMain("SystemVariables"));
            sysVarsNode.Tag = "SystemVariables";
            sysVarsNode.ImageKey = "SystemVariables";
            sysVarsNode.SelectedImageKey = "SystemVariables";
            var fakeNode = new TreeNode("Loading");
            sysVarsNode.Nodes.Add(fakeNode);

            this.tvData.Nodes.Add(sysVarsNode);
        }

        /// <summary>
        /// Each node's Tag is the name wrapped in braces, so Line becomes {Line}, and that string
        /// is the drag path. The image key is SystemVariable plus the name.
        /// </summary>
        private void ExpandedSystemVariables(TreeNodeEx systemVariablesNode)
        {
            if (systemVariablesNode.Nodes.Count != 1 || systemVariablesNode.Nodes[0].Text != "Loading")
                return;

            systemVariablesNode.Nodes.Clear();
            var dict = this.Designer.Report.Dictionary;

            var vars = StiSystemVariablesHelper.GetSystemVariables(dict.Report);
            foreach (string var in vars)
            {
                var node = new TreeNode(var);
                node.ImageKey = node.SelectedImageKey = "SystemVariable" + var;
                node.Tag = "{" + var + "}";
                systemVariablesNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Builds tree nodes for functions
        /// </summary>
        public void BuildFunctions()
        {
            // Functions are always listed; the Loading child defers the work to ExpandedFunctions.
            var funcNode = new TreeNodeEx(Loc.GetMain("Functions"));
            funcNode.Tag = "Functions";
            funcNode.ImageKey = "Function";
            funcNode.SelectedImageKey = "Function";

            var fakeNode = new TreeNode("Loading");
            funcNode.Nodes.Add(fakeNode);

            this.tvData.Nodes.Add(funcNode);
        }

        /// <summary>
        /// Builds category nodes from the built-in function table plus the categories of the
        /// report's user functions, sorted by name. Each category holds its built-in functions by
        /// group, followed by the user functions of that category.
        /// </summary>
        private void ExpandedFunctions(TreeNodeEx functionsNode)
        {
            if (functionsNode.Nodes.Count != 1 || functionsNode.Nodes[0].Text != "Loading")
                return;

            functionsNode.Nodes.Clear();
            var dict = this.Designer.Report.Dictionary;

            var funcHT = StiFunctions.GetFunctionsGrouppedInCategories();

            var categories = new List<string>();
            foreach (string name in funcHT.Keys)
            {
                categories.Add(name);
            }

            var userCategories = new List<string>();
            var userFuncs = dict.UserFunctions.ToList();

            // A user function's category is its CustomCategory when the category is User, "Date
            // Time" when it is DateTime, and the enum name otherwise. Categories that user
            // functions contribute to get the CategoryUserFunction image.
            foreach (StiUserFunction func in userFuncs)
            {
                string category = null;
                if (func.Category == StiFunctionCategory.User)
                {
                    category = func.CustomCategory;
                }
                else 
                {
                    category = func.Category != StiFunctionCategory.DateTime ? func.Category.ToString() : "Date Time";
                }                    

                if (!userCategories.Contains(category))
                {
                    userCategories.Add(category);
                }
                if (!categories.Contains(category))
                {
                    categories.Add(category);
                }
            }

            categories.Sort();
            foreach (string category in categories)
            {
                string imgKey = userCategories.Contains(category) ? "CategoryUserFunction" : "Category";
                var catNode = new TreeNode(category);
                catNode.SelectedImageKey = catNode.ImageKey = imgKey;
                functionsNode.Nodes.Add(catNode);

                // Categories that come only from user functions have no built-in list, so an empty
                // one is used.
                var funcCol = funcHT[category] as List<StiFunction>;
                if (funcCol == null)
                    funcCol = new List<StiFunction>();

                // The hashtable collapses duplicate group names; the distinct names are then
                // copied out and sorted.
                var hashTagretGroups = new Hashtable();
                foreach (var function in funcCol)
                {
                    hashTagretGroups[function.GroupFunctionName] = function.GroupFunctionName;
                }

                var groupFunctions = new string[hashTagretGroups.Count];
                hashTagretGroups.Keys.CopyTo(groupFunctions, 0);
                Array.Sort(groupFunctions);

                foreach (var groupName in groupFunctions)
                {
                    // A group with more than one function gets its own node under the category,
                    // while a group with one function puts its leaf straight on the category.
                    // Example: three overloads in a group Abs make an Abs node with three
                    // children.
                    var funcSubCol = StiFunctions.GetFunctions(dict.Report, groupName, false);
                    Array.Sort(funcSubCol);

                    var curParentNode = catNode;

                    if (funcSubCol.Length > 1)
                    {
                        curParentNode = new TreeNode(groupName);
                        curParentNode.ImageKey = curParentNode.SelectedImageKey = "Function";
                        catNode.Nodes.Add(curParentNode);
                    }

                    foreach (var function in funcSubCol)
                    {
                        var funcNode = new TreeNode(function.GetFunctionString(dict.Report.ScriptLanguage));
                        funcNode.ImageKey = funcNode.SelectedImageKey = "Function";
                        funcNode.Tag = function;

                        curParentNode.Nodes.Add(funcNode);
                    }
                }

                // User functions that StiUserFunctionHelper.GetCategoryName assigns to this
                // category are added after the built-in ones and removed from userFuncs. The loop
                // runs over a separate array, so the removal does not disturb it.
                var subFuncCol = userFuncs.Where(x => StiUserFunctionHelper.GetCategoryName(x) == category).ToArray();
                if (subFuncCol.Length != 0)
                {
                    foreach (StiUserFunction function in subFuncCol)
                    {
                        userFuncs.Remove(function);
                        var funcNode = new TreeNode(StiUserFunctionHelper.GenerateFunctionNameForDictionary(function));
                        funcNode.ImageKey = funcNode.SelectedImageKey = "UserFunction";
                        funcNode.Tag = function;
                        catNode.Nodes.Add(funcNode);
                    }
                }
            }

            // User functions whose helper category matched none of the listed categories end up
            // directly under the Functions root.
            if (userFuncs.Count > 0)
            {
                foreach (StiUserFunction function in userFuncs)
                {
                    var funcNode = new TreeNode(StiUserFunctionHelper.GenerateFunctionNameForDictionary(function));
                    funcNode.ImageKey = funcNode.SelectedImageKey = "UserFunction";
                    funcNode.Tag = function;
                    functionsNode.Nodes.Add(funcNode);
                }
            }
        }

        /// <summary>
        /// Builds tree nodes for format collection
        /// </summary>
        public void BuildFormats()
        {
            if (!CanBuildFormats) return;

            var formatsNode = new TreeNodeEx(Loc.GetMain("Format"));
            formatsNode.Tag = "Format";
            formatsNode.ImageKey = "Format";
            formatsNode.SelectedImageKey = "Format";

            var fakeNode = new TreeNode("Loading");
            formatsNode.Nodes.Add(fakeNode);

            this.tvData.Nodes.Add(formatsNode);
        }

        /// <summary>
        /// Lists the enabled format services, each tagged with its service. The first matching type
        /// in the chain picks the image, and any other type keeps Format. Dragging one places a
        /// text component whose TextFormat is a clone of the service.
        /// </summary>
        private void ExpandedFormats(TreeNodeEx formatsNode)
        {
            if (formatsNode.Nodes.Count != 1 || formatsNode.Nodes[0].Text != "Loading")
                return;

            formatsNode.Nodes.Clear();

            foreach (StiFormatService service in StiOptions.Services.Formats
                .Where(s => s.ServiceEnabled))
            {
                string imgKey = "Format";
                if (service is StiGeneralFormatService)
                    imgKey = "FormatGeneral";
                else if (service is StiPercentageFormatService)
                    imgKey = "FormatPercentage";
                else if (service is StiCurrencyFormatService)
                    imgKey = "FormatCurrency";
                else if (service is StiBooleanFormatService)
                    imgKey = "FormatBoolean";
                else if (service is StiDateFormatService)
                    imgKey = "FormatDate";
                else if (service is StiNumberFormatService)
                    imgKey = "FormatNumber";
                else if (service is StiTimeFormatService)
                    imgKey = "FormatTime";

                formatsNode.Nodes.Add(new TreeNode(service.ServiceName) 
                {
                    ImageKey = imgKey, 
                    SelectedImageKey = imgKey, 
                    Tag = service
                });
            }
        }

        /// <summary>
        /// Builds tree nodes for html tags
        /// </summary>
        public void BuildHtmlTags()
        {
            if (!CanBuildHtmlTags)
                return;

            var htmlTagsNode = new TreeNodeEx(Loc.GetMain("HtmlTags"));
            htmlTagsNode.Tag = "HtmlTags";
            htmlTagsNode.ImageKey = "HtmlTag";
            htmlTagsNode.SelectedImageKey = "HtmlTag";
            var fakeNode = new TreeNode("Loading");
            htmlTagsNode.Nodes.Add(fakeNode);

            this.tvData.Nodes.Add(htmlTagsNode);
        }

        /// <summary>
        /// Fixed list of tag snippets. The node text shows the tag with a blank inside, and the Tag
        /// holds the text inserted on drag, with IDENT between the tags. These Tags contain no "{",
        /// so with AddParentheses on, dragging the bold entry yields {&lt;b&gt;IDENT&lt;/b&gt;}.
        /// </summary>
        private void ExpandedHtmlTags(TreeNodeEx htmlNode)
        {
            if (htmlNode.Nodes.Count != 1 || htmlNode.Nodes[0].Text != "Loading")
                return;

            htmlNode.Nodes.Clear();

            var node = new TreeNode("<b> </b>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<b>IDENT</b>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<i> </i>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<i>IDENT</i>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<u> </u>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<u>IDENT</u>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<s> </s>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<s>IDENT</s>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<sub> </sub>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<sub>IDENT</sub>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<sup> </sup>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<sup>IDENT</sup>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<font color=\"red\" face=\"Arial\" size=\"8\"> </font>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<font color=\"red\" face=\"Arial\" size=\"8\">IDENT</font>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<font-name=\"Arial\"> </font-name>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<font-name=\"Arial\">IDENT</font-name>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<font-size=\"8\"> </font-size>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<font-size=\"8\">IDENT</font-size>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<font-color=\"red\"> </font-color>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<font-color=\"red\">IDENT</font-color>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<color=\"red\"> </color>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<color=\"red\">IDENT</color>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<background-color=\"red\"> </background-color>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<background-color=\"red\">IDENT</background-color>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<letter-spacing=\"0\"> </letter-spacing>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<letter-spacing=\"0\">IDENT</letter-spacing>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<word-spacing=\"0\"> </word-spacing>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<word-spacing=\"0\">IDENT</word-spacing>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<line-height=\"1\"> </line-height>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<line-height=\"1\">IDENT</line-height>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<text-align=\"left\"> </text-align>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<text-align=\"left\">IDENT</text-align>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<text-align=\"center\"> </text-align>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<text-align=\"center\">IDENT</text-align>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<text-align=\"right\"> </text-align>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<text-align=\"right\">IDENT</text-align>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<text-align=\"justify\"> </text-align>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<text-align=\"justify\">IDENT</text-align>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("<br>");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "<br>";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("&amp;");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "&amp;";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("&lt;");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "&lt;";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("&gt;");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "&gt;";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("&quot;");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "&quot;";
            htmlNode.Nodes.Add(node);

            node = new TreeNode("&nbsp;");
            node.ImageKey = node.SelectedImageKey = "HtmlTag";
            node.Tag = "&nbsp;";
            htmlNode.Nodes.Add(node);
        }

        public class HtmlTag
        {
            public string Tag { get; }
            public HtmlTag(string tag)
            {
                this.Tag = tag;
            }
        }

        /// <summary>
        /// Builds tree nodes for resource
        /// </summary>
        /// <param name="dictionary">The dictionary to build</param>
        public void BuildResources(StiDictionary dictionary)
        {
            // Root for resources. It is added with a Loading child when at least one resource is
            // allowed, or without children when only the empty-category option asks for it.
            var resourcesNode = new TreeNodeEx(Loc.GetMain("Resources"));
            resourcesNode.Tag = "Resources";
            resourcesNode.ImageKey = "Resources";
            resourcesNode.SelectedImageKey = "Resources";

            //fake_node
            bool hasItems = false;
            foreach (StiResource res in dictionary.Resources)
            {
                if (dictionary.Restrictions.IsAllowShow(res.Name, StiDataType.Resource))
                {
                    hasItems = true;
                    break;
                }
            }

            if (hasItems)
            {
                var fakeNode = new TreeNode("Loading");
                resourcesNode.Nodes.Add(fakeNode);                
            }

            if (hasItems || StiOptions.Designer.Panels.Dictionary.ShowEmptyResourcesCategory)

                this.tvData.Nodes.Add(resourcesNode);
        }

        /// <summary>
        /// Lists each allowed resource that has a name directly under the root. parentNode stays
        /// the root, so resources are not grouped.
        /// </summary>
        private void ExpandedResources(TreeNodeEx resourcesNode)
        {
            if (resourcesNode.Nodes.Count != 1 || resourcesNode.Nodes[0].Text != "Loading")
                return;

            resourcesNode.Nodes.Clear();
            var dict = this.Designer.Report.Dictionary;

            foreach (StiResource resource in dict.Resources)
            {
                if (dict.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                {
                    TreeNode parentNode = resourcesNode;
                    if (resource.Name.Length > 0)
                    {
                        string nodeName = resource.ToString(StiOptions.Dictionary.ShowOnlyAliasForResource && this.Designer.UseAliases);
                        string nodeImage = StiDataImages.GetImageKeyFromResource(resource);
                        parentNode.Nodes.Add(new TreeNode
                        {
                            Text = nodeName,
                            ImageKey = nodeImage,
                            SelectedImageKey = nodeImage,
                            Tag = resource
                        });
                    }
                }
            }
        }
        #endregion

        #region IStiLocalize
        /// <summary>
        /// Only the search hint is localized here; the category captions are read each time Build
        /// runs.
        /// </summary>
        public void Localize()
        {
            this.searchBox.Hint = Loc.Get("Editor", "TypeToSearch");
        }
        #endregion

        /// <summary>
        /// Assigns the shared StiDataImages list, which holds the image keys named throughout this
        /// class. It also sizes the search strip, the search box and the splitter from design
        /// values through StiScaleUI.
        /// </summary>
        internal void DoScaling()
        {
            this.tvData.ImageList = StiDataImages.Images;
            this.panelSearch.Height = StiScaleUI.I(34);
            this.panelSearch.Padding = new Padding(StiScaleUI.I4, StiScaleUI.I4, StiScaleUI.I4, StiScaleUI.I7);
            this.searchBox.Height = StiScaleUI.I(24);

            this.splitter.Height = StiScaleUI.I16;
        }

        #region Methods.SearchNode
        /// <summary>
        /// Searches for the search text, starting from the current selection. When nothing matches,
        /// an explicit search (button or Enter) shows a message box, while typing only marks the
        /// box as errored; focus returns to the box in both cases.
        /// </summary>
        private void ProcessFindComponent(bool showErrorMessage = false)
        {
            this.searchBox.IsErrored = false;

            if (string.IsNullOrEmpty(this.searchBox.Text))
                return;

            TreeNode foundNode = FindAndSelectNodeByName(this.searchBox.Text);
            if (foundNode == null)
            {
                if (showErrorMessage)
                {
                    string text = string.Format(Loc.Get("DesignerFx", "TextNotFound"), this.searchBox.Text);
                    Stimulsoft.Controls.StiMessageBox.Show(text, Loc.Get("Editor", "titleFind"), MessageBoxButtons.OK);
                }
                else
                {
                    this.searchBox.IsErrored = true;
                }

                this.lastSearchText = string.Empty;
                this.searchBox.Focus();
            }
        }

        /// <summary>
        /// Runs the BeforeExpand handler directly, so a lazy category gets its children without
        /// being expanded on screen. A null node is ignored.
        /// </summary>
        public void ExpandTreeNode(TreeNode node)
        {
            if (node == null)
                return;

            TreeViewCancelEventArgs args = new TreeViewCancelEventArgs(node, false, TreeViewAction.Expand);
            TreeNode_Expand(node.TreeView, args);
        }
        #endregion

        #region Methods.Information
        /// <summary>
        /// Fills the information box with the signature, the description, the parameter list and
        /// the return description, noting where each header starts and ends. Fonts and colors are
        /// applied by selection only after all the text is in place, because each Text assignment
        /// replaces the content.
        /// </summary>
        private void SetInfoForFunction(
            string functionName,
            string longFunctionString,
            string description,
            string[] argumentNames,
            string[] argumentDescriptions,
            Type[] argumentTypes,
            string returnDescription)
        {
            //fill information for function
            EnableInformation();

            string text = this.information.Text = longFunctionString + "\n\n";
            this.information.Text = text;
            // Example: a signature Abs(value) gives the header "Abs(value)\n\n", so
            // lengthFuncString is 12 and the range 0 to 12 is recolored below.
            int lengthFuncString = this.information.Text.Length;
            this.information.Text += description + "\n";

            int lengthStartArgs = -1;
            int lengthEndArgs = -1;

            if ((argumentNames != null) && (argumentNames.Length > 0))
            {
                lengthStartArgs = this.information.Text.Length;
                this.information.Text += "\n" + Loc.GetMain("Parameters") + " \n";
                lengthEndArgs = this.information.Text.Length;
                int i = 0;
                // Arguments are paired with descriptions by position. An array-typed argument
                // shows only its description, other arguments show name - description, and once
                // the descriptions run out only the name is written.
                foreach (string name in argumentNames)
                {
                    if (argumentDescriptions != null && i < argumentDescriptions.Length)
                    {
                        if (argumentTypes != null && argumentTypes[i].IsArray)
                            this.information.Text += argumentDescriptions[i++] + "\n";
                        else this.information.Text += name + " - " + argumentDescriptions[i++] + "\n";
                    }
                    else this.information.Text += name + "\n";
                }
            }

            int lengthStartReturn = -1;
            int lengthEndReturn = -1;

            if (!string.IsNullOrEmpty(returnDescription))
            {
                lengthStartReturn = this.information.Text.Length;
                this.information.Text += "\n" + Loc.GetMain("ReturnValue") + "\n";
                lengthEndReturn = this.information.Text.Length;
                this.information.Text += returnDescription;
            }

            this.information.Select(0, lengthFuncString);
            this.information.SelectionColor = StiUX.InputForeground;

            // The function name is looked up inside the header, and that occurrence is made bold.
            int findIndex = text.IndexOf(functionName, StringComparison.InvariantCulture);
            int length = functionName.Length;
            this.information.Select(findIndex, length);
            this.information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
            this.information.SelectionColor = StiUX.InputForeground;

            // The Parameters and ReturnValue headers are bolded using the offsets recorded above;
            // -1 means that section was not written.
            if (lengthStartArgs != -1)
            {
                this.information.Select(lengthStartArgs, lengthEndArgs - lengthStartArgs);
                this.information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
            }

            if (lengthEndReturn != -1)
            {
                this.information.Select(lengthStartReturn, lengthEndReturn - lengthStartReturn);
                this.information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
            }
        }
        #endregion

        private string lastSearchText;

        #region Methods.Tree
        /// <summary>
        /// Depth-first walk, parent before children, comparing with object reference equality.
        /// Nodes still hidden behind a Loading placeholder are not searched.
        /// </summary>
        private TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag)
                    return node;

                TreeNode retvalue = GetNodeByTag(node.Nodes, tag);
                if (retvalue != null)
                    return retvalue;
            }

            return null;
        }

        public TreeNode GetNodeByKey(string key)
        {
            return GetNodeByKey(this.tvData.Nodes, key);
        }

        /// <summary>
        /// Same walk as GetNodeByTag, but it matches tags that implement IStiAppCell and whose
        /// GetKey equals the key.
        /// </summary>
        private TreeNode GetNodeByKey(TreeNodeCollection nodes, string key)
        {
            foreach (TreeNode node in nodes)
            {
                var cell = node.Tag as IStiAppCell;
                if (cell != null && cell.GetKey() == key)
                    return node;

                TreeNode retvalue = GetNodeByKey(node.Nodes, key);
                if (retvalue != null)
                    return retvalue;
            }

            return null;
        }

        public TreeNode GetNodeByTag(object tag)
        {
            return GetNodeByTag(this.tvData.Nodes, tag);
        }

        /// <summary>
        /// A null tag returns null without touching the selection. Otherwise the selection becomes
        /// the found node, or null when nothing matches, and a found node is scrolled into view.
        /// </summary>
        public TreeNode SelectNodeByTag(object tag)
        {
            if (tag == null)
                return null;

            this.tvData.SelectedNode = GetNodeByTag(tag);
            this.tvData.SelectedNode?.EnsureVisible();

            return this.tvData.SelectedNode;
        }

        public TreeNode SelectNodeByKey(string key)
        {
            if (key == null)
                return null;

            this.tvData.SelectedNode = GetNodeByKey(key);
            this.tvData.SelectedNode?.EnsureVisible();

            return this.tvData.SelectedNode;
        }

        public TreeNode FindAndSelectNodeByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            this.tvData.SelectedNode = FindNodeByName(name);
            this.tvData.SelectedNode?.EnsureVisible();

            return this.tvData.SelectedNode;
        }

        /// <summary>
        /// With nothing selected, the search starts at the top. Otherwise it covers the selected
        /// node's descendants first, then the nodes after it and after each of its ancestors. It
        /// does not wrap back to the top.
        /// </summary>
        public TreeNode FindNodeByName(string name)
        {
            this.tvData.BeginUpdate();

            try
            {
                TreeNode selNode = this.tvData.SelectedNode;
                if (selNode == null)
                    return FindNodeByName(this.tvData.Nodes, name);

                TreeNode node = FindNodeByName(selNode.Nodes, name);
                if (node != null)
                    return node;

                return FindNodeByNameAfterNode(selNode, name);
            }
            finally
            {
                this.tvData.EndUpdate();
            }
        }

        private TreeNode FindNodeByNameAfterNode(TreeNode selectedNode, string name)
        {
            if (selectedNode == null)
                return null;

            // Each following sibling is expanded so that its lazy children load, then tested and
            // searched. It is collapsed again when nothing inside it matches.
            TreeNode node = selectedNode.NextNode;

            while (node != null)
            {
                node.Expand();

                if (NodeContainName(node, name))
                    return node;

                TreeNode subNode = FindNodeByName(node.Nodes, name);
                if (subNode != null)
                    return subNode;

                node.Collapse();
                node = node.NextNode;
            }

            // Once the siblings are exhausted, the search climbs to the parent and continues after
            // it. At a root the parent is null, so null is returned.
            var parentNode = FindNodeByNameAfterNode(selectedNode.Parent, name);
            if (parentNode != null)
                return parentNode;

            return null;
        }

        public TreeNode FindNodeByName(TreeNodeCollection nodes, string name)
        {
            this.tvData.BeginUpdate();
            try
            {
                foreach (TreeNode node in nodes)
                {
                    // A selected leaf met here is skipped, so a repeated search does not return it
                    // again.
                    if (this.tvData.SelectedNode == node && node.Nodes.Count == 0)
                        continue;

                    // Expanding before the test fires BeforeExpand, which replaces a Loading
                    // placeholder with real children. A node without a match is collapsed again,
                    // which puts the placeholder back for data source categories, while the path
                    // down to a match stays expanded.
                    node.Expand();
                    if (NodeContainName(node, name))
                        return node;

                    TreeNode subNode = FindNodeByName(node.Nodes, name);
                    if (subNode != null)
                        return subNode;

                    node.Collapse();
                }
                return null;
            }
            finally
            {
                this.tvData.EndUpdate();
            }
        }

        /// <summary>
        /// Case-insensitive substring test on the displayed text, so cust matches Customers.
        /// </summary>
        private bool NodeContainName(TreeNode node, string name)
        {
            return node.Text.ToLowerInvariant().Contains(name.ToLowerInvariant());
        }
        #endregion

        #region Handlers
        /// <summary>
        /// BeforeCollapse handler; only TreeNodeEx nodes with a Tag take part. Data source
        /// categories drop their children and get a new Loading child, so the next expansion
        /// rebuilds them from the current dictionary. Other string-tagged categories keep their
        /// children, and non-string tags go to the data builder.
        /// </summary>
        private void TreeNode_Collapsed(object sender, TreeViewCancelEventArgs e)
        {
            if (!(e.Node is TreeNodeEx) || e.Node.Tag == null)
                return;

            var tag = e.Node.Tag;
            var tagData = tag as string;
            if (tagData != null)
            {
                switch (tagData)
                {
                    case "DataSources":
                    case "DataSourcesX":
                        e.Node.Nodes.Clear();
                        TreeNode fakeNode = new TreeNode("Loading");
                        e.Node.Nodes.Add(fakeNode);
                        break;
                }
            }
            else
                this.dataBuilder.CollapsedNode(e.Node);
        }

        /// <summary>
        /// BeforeExpand handler that dispatches on the category's string Tag. Each filler returns
        /// early once its Loading child is gone, so expanding again does not rebuild. Nodes with
        /// other tags are expanded through the data builder, which BuildData, BuildDataX or
        /// BuildBusinessObjects must have created.
        /// </summary>
        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
        {
            var eNode = e.Node as TreeNodeEx;
            if (eNode == null || e.Node.Tag == null)
                return;

            var tag = e.Node.Tag;
            var tagData = tag as string;
            if (tagData != null)
            {
                this.tvData.BeginUpdate();
                switch (tagData)
                {
                    case "DataSources":
                        ExpandedData(eNode);
                        break;
                    case "DataSourcesX":
                        ExpandedDataX(eNode);
                        break;
                    case "Variables":
                        ExpandedVariables(eNode);
                        break;
                    case "Resources":
                        ExpandedResources(eNode);
                        break;
                    case "SystemVariables":
                        ExpandedSystemVariables(eNode);
                        break;
                    case "Functions":
                        ExpandedFunctions(eNode);
                        break;
                    case "Format":
                        ExpandedFormats(eNode);
                        break;
                    case "HtmlTags":
                        ExpandedHtmlTags(eNode);
                        break;
                }
                this.tvData.EndUpdate();
            }
            else
                this.dataBuilder.ExpandedNode(eNode as TreeNodeEx, true);
        }

        /// <summary>
        /// Turns a dragged node into a path expression, a label name and a designer component
        /// suited to what the designer has selected. It then starts the designer's drag, or drags
        /// the plain path in simple mode. Root categories, items that are not tree nodes, and any
        /// drag while CanDragDrop is false are ignored.
        /// </summary>
        private void TreeViewData_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!(e.Item is TreeNode) || ((TreeNode)e.Item).Parent == null || !CanDragDrop)
                return;

            var node = e.Item as TreeNode;
            this.DraggedNode = node;
            bool addToComponentList = false;
            string path = null;
            string resPath = null;
            // By default the label name is the node text with its braces removed, and a string Tag
            // becomes the path. The checks below replace both for typed tags.
            string name = node.Text.Replace("{", "").Replace("}", "");
            string resPath2 = null;

            var tag = node.Tag as string;
            if (tag != null)
                path = tag;

            // Each of these flags selects a special component later, replacing the default
            // component chosen for the path.
            bool bSelectCheckBoxForm = false;
            bool bSelectCheckBoxPage = false;
            bool bSelectImageControlPage = false;
            bool bSelectImageControlDashboard = false;
            bool bSelectImageControlApp = false;
            bool bSelectResourcePage = false;
            bool bSelectResourceDashboard = false;

            var dataColumn = node.Tag as StiDataColumn;
            if (dataColumn != null && CanDragDropDataColumn)
            {
                // Boolean columns become check boxes on forms or pages. Image or byte-array
                // columns become image components on dashboards, screens or pages.
                path = StiDataBuilder.GetColumnPathFromNode(node, false, IsDataExpression);
                name = dataColumn.Alias;

                if (dataColumn.Type == typeof(bool))
                {
                    if (this.Designer.IsFormSelected)
                        bSelectCheckBoxForm = true;
                    if (this.Designer.IsPageSelected)
                        bSelectCheckBoxPage = true;
                }
                else if (dataColumn.Type == typeof(System.Drawing.Image) || dataColumn.Type == typeof(byte[]))
                {
                    if (this.Designer.IsDashboardSelected)
                        bSelectImageControlDashboard = true;
                    
                    if (this.Designer.IsScreenSelected)
                        bSelectImageControlApp = true;

                    if (this.Designer.IsPageSelected)
                        bSelectImageControlPage = true;
                }
            }

            var resource = node.Tag as StiResource;
            if (resource != null && CanDragDropResource)
            {
                // Image, text and report resources are dragged as a resource name created by
                // StiHyperlinkProcessor, and they produce their special component only on a page
                // or a dashboard.
                if (resource.Type == StiResourceType.Image || 
                    resource.Type == StiResourceType.TextFromFile || resource.Type == StiResourceType.ReportFromFile || 
                    resource.Type == StiResourceType.ReportFromString
                    )
                {
                    bSelectResourcePage = this.Designer.IsPageSelected;
                    bSelectResourceDashboard = this.Designer.IsDashboardSelected;
                    resPath2 = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    name = resource.Alias;
                    path = resPath2;
                }
            }

            // A map file counts only when StiCustomMapFinder accepts it. The path is then the raw
            // resource name, and addToComponentList selects a map component.
            if (resource != null && CanDragDropResource && resource.Type == StiResourceType.FileFromMaps)
            {
                if (StiCustomMapFinder.IsCorrectMap(this.Designer.Report, resource.Name))
                {
                    bSelectResourcePage = this.Designer.IsPageSelected;
                    bSelectResourceDashboard = this.Designer.IsDashboardSelected;
                    resPath2 = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                    name = resource.Alias;
                    path = resource.Name;
                    resPath = resource.Name;
                    addToComponentList = true;
                }
            }

            var parameter = node.Tag as StiDataParameter;
            if (parameter != null && CanDragDropDataParameter)
            {
                path = StiDataBuilder.GetParameterPathFromNode(node);
                name = null;
            }

            var prop = node.Tag as PropertyInfo;
            if (prop != null && CanDragDropProperty)
            {
                path = StiDataBuilder.GetPropertyInfoPathFromNode(node);
                name = prop.Name;
            }

            var totals = node.Tag as StiAggregateFunctionService;
            if (totals != null && CanDragDropTotals)
            {
                path = totals.ServiceName + "()";
                name = Loc.GetMain("Total");
            }

            var variable = node.Tag as StiVariable;
            if (variable != null && CanDragDropVariable)
            {
                var exp = StiVariable.GetExpressionString(variable);
                // The variable's expression string becomes the path, either as an expression when
                // IsDataExpression is set or passed through StiNameValidator.CorrectName
                // otherwise.
                path = IsDataExpression ? exp.ToExpression() : StiNameValidator.CorrectName(exp, Designer?.Report, false);
                name = variable.Alias;
            }

            var func = node.Tag as StiFunction;
            if (func != null && CanDragDropFunction)
            {
                // Argument slots are shown as commas, so three argument names give Name(,,) and
                // none give Name().
                path = string.Format("{0}({1})", func.FunctionName, func.ArgumentNames == null || func.ArgumentNames.Length == 0
                    ? string.Empty : new string(',', func.ArgumentNames.Length - 1));
                name = func.FunctionName;
            }

            var userFunc = node.Tag as StiUserFunction;
            if (userFunc != null && CanDragDropFunction)
            {
                path = string.Format("{0}({1})", userFunc.Name, userFunc.Arguments == null || userFunc.Arguments.Count == 0
                    ? string.Empty : new string(',', userFunc.Arguments.Count - 1));
                name = userFunc.Name;
            }

            var format = node.Tag as StiFormatService;
            if (format != null && CanDragDropTextFormat)
            {
                // Formats, data sources and business objects get an empty, non-null path. They
                // therefore continue to component creation but are not wrapped in braces.
                path = string.Empty;
                name = null;
            }

            var dataSource = node.Tag as StiDataSource;
            if (dataSource != null && CanDragDropDataSource)
            {
                path = string.Empty;
                name = null;
            }

            var bo = node.Tag as StiBusinessObject;
            if (bo != null && CanDragDropBusinessObjectColumn)
            {
                path = string.Empty;
                name = null;
            }
            
            if (path != null)
            {
                if (this.AddParentheses && path.Length > 0 && path.IndexOfInvariant("{") == -1)
                    path = "{" + path + "}";

                Components.StiComponent comp;
                // The default component depends on what the node is and on whether a form, a
                // dashboard or a screen is selected. A system variable is recognised by its
                // parent's caption.
                if (node.Parent != null && node.Parent.Text == Loc.GetMain("SystemVariables"))
                {
                    if (this.Designer.IsFormSelected)
                        comp = StiDialogsProvider.GetProvider(this.Designer.Report).CreateTextBoxControl() as Components.StiComponent;
                    else if (this.Designer.IsDashboardSelected)
                    {
                        comp = StiDashboardCreator.CreateTextElement(Designer.Report) as Components.StiComponent;
                        (comp as IStiTextElement).Text = path;
                    }
                    else
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                }
                else if (totals != null)
                {
                    if (this.Designer.IsFormSelected)
                        comp = StiDialogsProvider.GetProvider(this.Designer.Report).CreateTextBoxControl() as Components.StiComponent;
                    else if (this.Designer.IsDashboardSelected)
                    {
                        comp = StiDashboardCreator.CreateTextElement(Designer.Report) as Components.StiComponent;
                        (comp as IStiTextElement).Text = path;
                    }
                    else
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                }
                else if (variable != null && StiTypeFinder.FindType(variable.Type, typeof(System.Drawing.Image)))
                {
                    if (this.Designer.IsFormSelected)
                        comp = StiDialogsProvider.GetProvider(this.Designer.Report).CreatePictureBoxControl() as Components.StiComponent;
                    else if (this.Designer.IsDashboardSelected)
                    {
                        comp = StiDashboardCreator.CreateImageElement(Designer.Report) as Components.StiComponent;
                        (comp as IStiImageElement).ImageHyperlink = StiHyperlinkProcessor.CreateVariableName(variable.Name);
                    }
                    else if (this.Designer.IsScreenSelected)
                    {
                        comp = StiAppCreator.CreateImageUI(Designer.Report) as Components.StiComponent;
                        (comp as IStiImageUI).SourceURL = StiHyperlinkProcessor.CreateVariableName(variable.Name);
                    }
                    else
                    {
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                        (comp as StiImage).ImageData.Value = "{" + variable.Name + "}";
                    }
                }
                else if (format != null)
                {
                    // A format dropped on a form or a dashboard has no component, so the drag
                    // stops at the null check below.
                    if (this.Designer.IsFormSelected)
                        comp = null;
                    else if (this.Designer.IsDashboardSelected)
                        comp = null;
                    else
                    {
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                        (comp as StiText).TextFormat = (format as StiFormatService).Clone() as StiFormatService;
                    }
                }
                else
                {
                    if (this.Designer.IsFormSelected)
                        comp = StiDialogsProvider.GetProvider(this.Designer.Report).CreateTextBoxControl() as Components.StiComponent;
                    else if (this.Designer.IsDashboardSelected)
                    {
                        // On a dashboard, map resources become map elements. Variables become
                        // filter elements by type: a date or date range gives a date picker, a
                        // numeric type a number box, and anything else a combo box. Date columns
                        // become date pickers and everything else a text element, and a column's
                        // readable alias becomes the title.
                        if (addToComponentList)
                        {
                            comp = StiDashboardCreator.CreateMapElement(Designer.Report) as Components.StiComponent;
                            (comp as IStiRegionMapElement).MapIdent = resPath;
                        }
                        else
                        {
                            #region Create Meters

                            if (variable != null)
                            {
                                if (variable.Type == typeof(DateTime) || variable.Type == typeof(DateTime?) || variable.Type == typeof(DateTimeRange))
                                {
                                    comp = StiDashboardCreator.CreateDatePickerElement(Designer.Report) as Components.StiComponent;
                                    (comp as IStiDatePickerElement).AddValueMeter(variable);
                                }
                                else if (variable.Type.IsNumericOrIntegerType())
                                {
                                    comp = StiDashboardCreator.CreateNumericUpDownElement(Designer.Report) as Components.StiComponent;
                                    (comp as IStiNumberBoxElement).AddValueMeter(variable);
                                }
                                else
                                {
                                    comp = StiDashboardCreator.CreateComboBoxElement(Designer.Report) as Components.StiComponent;
                                    (comp as IStiComboBoxElement).AddKeyMeter(variable);
                                }
                            }
                            else if (dataColumn != null && (dataColumn.Type == typeof(DateTime) || dataColumn.Type == typeof(DateTime?)))
                            {
                                comp = StiDashboardCreator.CreateDatePickerElement(Designer.Report) as Components.StiComponent;
                                (comp as IStiDatePickerElement).AddValueMeter(dataColumn);
                            }
                            else
                            {
                                comp = StiDashboardCreator.CreateTextElement(Designer.Report) as Components.StiComponent;
                                (comp as IStiTextElement).Text = path;
                            }

                            var titleElement = comp as IStiTitleElement;
                            if (titleElement != null && dataColumn != null)
                            {
                                titleElement.Title.Text = dataColumn.Alias.GetHumanReadableName();
                            }
                            #endregion
                        }
                    }
                    else if (addToComponentList)
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Map) as Maps.StiMap;
                    else
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                }

                // These special cases override the default component in this order, each replacing
                // whatever was chosen before it.
                if (bSelectCheckBoxForm)
                {
                    comp = StiDialogsProvider.GetProvider(this.Designer.Report).CreateCheckBoxControl() as Components.StiComponent;
                    (comp as IStiCheckBoxControl).Text = dataColumn.Alias;
                    (comp as IStiCheckBoxControl).CheckedBinding = path;
                    name = null;
                }

                if (bSelectImageControlPage)
                {
                    comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                    (comp as StiImage).DataColumn = path.Replace("{", "").Replace("}", "");
                }

                if (bSelectImageControlDashboard)
                {
                    var dataColumnName = StiHyperlinkProcessor.CreateDataColumnName(path.Replace("{", "").Replace("}", ""));
                    comp = StiDashboardCreator.CreateImageElement(Designer.Report) as Components.StiComponent;
                    (comp as IStiImageElement).ImageHyperlink = dataColumnName;
                    var elementTitle = comp as IStiTitleElement;
                    if (elementTitle != null && dataColumn != null)
                    {
                        elementTitle.Title.Text = dataColumn.Alias.GetHumanReadableName();
                    }
                }

                if (bSelectImageControlApp)
                {
                    var dataColumnName = StiHyperlinkProcessor.CreateDataColumnName(path.Replace("{", "").Replace("}", ""));
                    comp = StiAppCreator.CreateImageUI(Designer.Report) as Components.StiComponent;
                    (comp as IStiImageUI).SourceURL = dataColumnName;
                }

                // Page components for resources. resPath2 is the created resource name, and
                // resPath is the raw map name.
                if (bSelectResourcePage)
                {
                    switch (resource.Type)
                    {
                        case StiResourceType.Image:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                            (comp as StiImage).ImageURL.Value = resPath2;                            
                            break;
                        case StiResourceType.FileFromMaps:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Map) as Maps.StiMap;
                            (comp as Maps.StiMap).MapIdent = resPath;
                            break;
                        case StiResourceType.TextFromFile:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.RickText) as StiRichText;
                            (comp as StiRichText).DataUrl.Value = resPath2;
                            break;
                        case StiResourceType.ReportFromFile:
                        case StiResourceType.ReportFromString:
                            comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.SubReport) as StiSubReport;
                            (comp as StiSubReport).SubReportUrl = resPath2;
                            break;
                    }
                }

                if (bSelectResourceDashboard)
                {
                    if (addToComponentList)
                    {
                        comp = StiDashboardCreator.CreateMapElement(Designer.Report) as Components.StiComponent;
                        (comp as IStiRegionMapElement).MapIdent = resPath;
                    }
                    else
                    {
                        comp = StiDashboardCreator.CreateImageElement(Designer.Report) as Components.StiComponent;
                        (comp as IStiImageElement).ImageHyperlink = resPath2;
                        var elementTitle = comp as IStiTitleElement;
                        if (elementTitle != null && resource != null)
                        {
                            elementTitle.Title.Text = resource.Alias.GetHumanReadableName();
                        }
                    }
                }

                if (bSelectCheckBoxPage)
                {
                    comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.CheckBox) as StiCheckBox;
                    (comp as StiCheckBox).Checked.Value = path;
                }

                // Data sources and business objects become a table element on a dashboard, with
                // meters and auto-sizing for data sources, or a data band elsewhere. The name is
                // "Table" or "Data", or the localized component name, followed by the source name,
                // such as TableCustomers or DataCustomers, and CreateName then processes it.
                if (dataSource != null || bo != null)
                {
                    if (this.Designer.IsDashboardSelected)
                    {
                        var tableElement = StiDashboardCreator.CreateTableElement(Designer.Report);
                        comp = tableElement as Components.StiComponent;

                        if (dataSource != null)
                        {
                            var titleElement = tableElement as IStiTitleElement;
                            if (titleElement != null)
                            {
                                titleElement.Title.Text = dataSource.Alias.GetHumanReadableName();
                            }
                            tableElement.CreateMeters(dataSource);
                            var autosizer = StiDashboardHelperCreator.CreateTableElementAutoSizer(tableElement);
                            autosizer?.AutoMeasureToTable(tableElement);
                        }

                        var sourceName = dataSource?.Name ?? bo?.Name;
                        comp.Name = StiNameCreation.CreateName(Designer.Report, Designer.Report.Info.GenerateLocalizedName ?
                            comp.LocalizedName + sourceName : "Table" + sourceName, false, false, true);
                    }
                    else
                    {
                        comp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
                        if (dataSource != null)
                            (comp as StiDataBand).DataSourceName = StiNameValidator.CorrectName(dataSource.Name, this.Designer.Report, false);
                        else
                            (comp as StiDataBand).BusinessObjectGuid = bo.Guid;

                        comp.Name = StiNameCreation.CreateName(Designer.Report,
                            Designer.Report.Info.GenerateLocalizedName ? comp.LocalizedName + (comp as StiDataBand).DataSourceName :
                            "Data" + (comp as StiDataBand).DataSourceName, false, false, true);
                    }
                }

                // No component means no drag, and that includes the case of a format dropped on a
                // form.
                if (comp == null)
                    return;

                // The label name is cleared when the designer does not create labels or when the
                // dictionary panel service hides that option.
                if (!this.Designer.CreateLabel)
                {
                    name = null;
                }
                else
                {
                    var panelService = Stimulsoft.Report.Design.Panels.StiDictionaryPanelService.GetService(this.Designer);
                    if (!panelService.ShowCreateLabel)
                        name = null;
                }

                //call event for drop
                var eventParams = new StiDragDropFromDictionaryEventArgs(path, name, false);

                // Global handlers receive the path and the name and can cancel the drag. The
                // designer drag is given the event's Text and TextLabel.
                StiOptions.Engine.GlobalEvents.InvokeDragDropFromDictionary(this, eventParams);
                if (!eventParams.Cancel)
                {
                    // Simple mode drags the local path string with the Move effect, and a format
                    // becomes Format("native string", IDENT).
                    if (this.SimpleDragDrop)
                    {
                        if (format != null)
                        {
                            path = "Format(\"" + format.NativeFormatString + "\", IDENT)";
                        }
                        base.DoDragDrop(path, DragDropEffects.Move);
                    }
                    else
                    {
                        // The component is created on this thread and is now controlled
                        // by the Drag & Drop. We can't delete this component until the
                        // operation is completed.
                        StiDesignerDragDrop.StartDragDrop(Designer, comp, this, eventParams.Text, eventParams.TextLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drop on the tree by resetting the designer's select tool action and the
        /// components-moving flag.
        /// </summary>
        private void TreeViewData_DragDrop(object sender, DragEventArgs e)
        {
            Designer.SelectTool.Action = StiAction.None;
            Designer.Report.Info.IsComponentsMoving = false;
        }

        /// <summary>
        /// Typing searches without showing message boxes. The key handler has already cleared the
        /// selection, so each change searches again from the top.
        /// </summary>
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            ProcessFindComponent(false);
        }

        /// <summary>
        /// A button click searches from the current selection and reports a miss in a message box.
        /// </summary>
        private void SearchBox_Click(object sender, EventArgs e)
        {
            ProcessFindComponent(true);
        }

        /// <summary>
        /// Enter repeats the search from the current match, which moves to the next one. Any other
        /// key clears the selection, so the following TextChanged search starts from the top.
        /// </summary>
        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                ProcessFindComponent(true);
                e.Handled = true;
            }
            else
            {
                this.tvData.SelectedNode = null;
            }
        }

        /// <summary>
        /// Shows help for a function (the full signature text), for a user function that has a
        /// description (the node text plus the description), or for a system variable with known
        /// info. A system variable without info leaves the panel as it is, and any other node, or
        /// no node, hides the panel and the splitter.
        /// </summary>
        private void TreeViewData_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                var func = e.Node.Tag as StiFunction;
                if (func != null)
                {
                    var longStr = func.GetLongFunctionString(this.Designer.Report.ScriptLanguage);
                    var desc = func.Description;
                    var args = func.ArgumentNames;
                    var argsDesc = func.ArgumentDescriptions;
                    var retDesc = func.ReturnDescription;
                    var name = func.FunctionName;

                    SetInfoForFunction(name, longStr, desc, args, argsDesc, func.ArgumentTypes, retDesc);
                }
                else
                {
                    var userFunc = e.Node.Tag as StiUserFunction;
                    if (userFunc != null && !string.IsNullOrEmpty(userFunc.Description))
                    {
                        EnableInformation();

                        this.information.Text = e.Node.Text + Environment.NewLine + Environment.NewLine;

                        int lengthFuncString = this.information.Text.Length;
                        this.information.Text += userFunc.Description;

                        this.information.Select(0, lengthFuncString);
                        this.information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
                    }
                    else
                    {
                        if (e.Node.Parent != null && e.Node.Parent.Text == Loc.GetMain("SystemVariables"))
                        {
                            var varName = e.Node.Text;
                            var desc = StiSystemVariablesHelper.GetSystemVariableInfo(varName);
                            if (desc != null)
                            {
                                EnableInformation();
                                this.information.Text = e.Node.Text + "\n";

                                int lengthFuncString = this.information.Text.Length;
                                this.information.Text += desc;

                                this.information.Select(0, lengthFuncString);
                                this.information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
                            }
                        }
                        else
                        {
                            this.panelInformation.Visible = false;
                            this.splitter.Visible = false;
                        }
                    }
                }
            }
            else
            {
                this.panelInformation.Visible = false;
                this.splitter.Visible = false;
            }
        }


        /// <summary>
        /// Saves the information panel height under the control Name and the VerticalSplitter key,
        /// which EnableInformation reads back. It saves only while the tree is visible.
        /// </summary>
        private void Splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (this.tvData.Visible)
            {
                StiSettings.Load();
                StiSettings.Set(this.Name, "VerticalSplitter", this.panelInformation.Height, false);
                StiSettings.Save();
            }
        }

        private void Splitter_Paint(object sender, PaintEventArgs e)
        {
            int x = (this.splitter.Width - StiScaleUI.I(100)) / 2;
            int y = this.splitter.Height / 2;

            using (Pen pen = new Pen(StiUX.Separator))
            {
                e.Graphics.DrawLine(pen, x, y, x + StiScaleUI.I(100), y);
            }
        }
        #endregion

        #region MouseEvents
        /// <summary>
        /// Any mouse release on the control clears the components-moving flag of the designer's
        /// report.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.Designer.Report.Info.IsComponentsMoving = false;
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.tvData.ImageList = null;
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvData = new Stimulsoft.Controls.StiTreeView();
            this.information = new System.Windows.Forms.RichTextBox();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelInformation = new System.Windows.Forms.Panel();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.searchBox = new Stimulsoft.Report.Design.Controls.StiSearchBox();
            this.panelInformation.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvData
            // 
            this.tvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvData.HideSelection = false;
            this.tvData.Location = new System.Drawing.Point(0, 60);
            this.tvData.Margin = new System.Windows.Forms.Padding(6);
            this.tvData.Name = "tvData";
            this.tvData.Size = new System.Drawing.Size(640, 548);
            this.tvData.TabIndex = 0;
            this.tvData.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeNode_Collapsed);
            this.tvData.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeNode_Expand);
            this.tvData.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeViewData_ItemDrag);
            this.tvData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewData_AfterSelect);
            this.tvData.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewData_DragDrop);
            // 
            // information
            // 
            this.information.BackColor = System.Drawing.Color.White;
            this.information.Dock = System.Windows.Forms.DockStyle.Fill;
            this.information.ForeColor = System.Drawing.SystemColors.InfoText;
            this.information.Location = new System.Drawing.Point(8, 8);
            this.information.Margin = new System.Windows.Forms.Padding(6);
            this.information.Name = "information";
            this.information.ReadOnly = true;
            this.information.Size = new System.Drawing.Size(632, 76);
            this.information.TabIndex = 1;
            this.information.Text = "";
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.ForeColor = System.Drawing.Color.Black;
            this.splitter.Location = new System.Drawing.Point(0, 608);
            this.splitter.Margin = new System.Windows.Forms.Padding(6);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(640, 8);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            this.splitter.Visible = false;
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.Splitter_SplitterMoved);
            // 
            // panelInformation
            // 
            this.panelInformation.Controls.Add(this.information);
            this.panelInformation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelInformation.Location = new System.Drawing.Point(0, 616);
            this.panelInformation.Margin = new System.Windows.Forms.Padding(4);
            this.panelInformation.Name = "panelInformation";
            this.panelInformation.Padding = new System.Windows.Forms.Padding(8, 8, 0, 8);
            this.panelInformation.Size = new System.Drawing.Size(640, 92);
            this.panelInformation.TabIndex = 3;
            this.panelInformation.Visible = false;
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.searchBox);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSearch.Margin = new System.Windows.Forms.Padding(4);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(640, 60);
            this.panelSearch.TabIndex = 4;
            // 
            // searchBox
            // 
            this.searchBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchBox.Location = new System.Drawing.Point(0, 0);
            this.searchBox.Margin = new System.Windows.Forms.Padding(4);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(640, 48);
            this.searchBox.TabIndex = 0;
            this.searchBox.ButtonClick += new System.EventHandler(this.SearchBox_Click);
            this.searchBox.TextChanged += new System.EventHandler(this.SearchBox_TextChanged);
            this.searchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchBox_KeyDown);
            // 
            // StiDictionaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvData);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panelInformation);
            this.Controls.Add(this.panelSearch);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiDictionaryControl";
            this.Size = new System.Drawing.Size(640, 708);
            this.panelInformation.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        /// <summary>
        /// Describes info about a data category of the dictionary
        /// </summary>
        public class DataInfo : IComparer<DataInfo>
        {
            #region IComparer
            /// <summary>
            /// Ordinal comparison by Name, so uppercase letters sort before lowercase ones and Zeta
            /// sorts before alpha.
            /// </summary>
            public int Compare(DataInfo x, DataInfo y)
            {
                return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
            }
            #endregion

            #region Properties
            /// <summary>
            /// Gets or sets a key value
            /// </summary>
            public string Key { get; set; }
            /// <summary>
            /// Gets or sets a presentation of the data category
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Gets or sets a database of the data category
            /// </summary>
            public PriviVel Database { get; set; }
            /// <summary>
            /// Gets or sets a data FullName
            /// </summary>
            public string DataName { get; set; }
            /// <summary>
            /// Gets or sets a data name
            /// </summary>
            public string SourceName { get; set; }
            /// <summary>
            /// Gets or sets a flag indicates that this data is store in a report
            /// </summary>
            public bool DataInStore { get; set; }
            /// <summary>
            /// Gets or sets a flag that this is data transformation
            /// </summary>
            public bool IsDataTransformation { get; set; }
            /// <summary>
            /// Gets or sets a flag that this is database user source
            /// </summary>
            public bool IsDbUserSource { get; set; }
            /// <summary>
            /// Gets or sets a data in a store
            /// </summary>
            public StiData Data { get; set; }
            #endregion

            #region Methods
            public override string ToString()
            {
                return this.Name;
            }
            #endregion
            #region Constructors
            /// <summary>
            /// The parameterless form lets an instance serve as the comparer for List.Sort.
            /// </summary>
            public DataInfo()
            {

            }
            /// <summary>
            /// Key is the lowercased lookup key and Name the display text used for sorting.
            /// Database is set for connection entries, and DataName for store or category entries.
            /// </summary>
            public DataInfo(string key, string name, PriviVel database, string dataName)
            {
                this.Key = key;
                this.Name = name;
                this.Database = database;
                this.DataName = dataName;
            }
            #endregion
        }

        /// <summary>
        /// In design mode only the generated layout runs. Otherwise the borders are removed, and
        /// then the theme colors, the scaling (which also assigns the image list) and the
        /// localization are applied.
        /// </summary>
        public StiDictionaryControl()
        {
            InitializeComponent();

            if (DesignMode)
                return;

            this.tvData.BorderStyle = BorderStyle.None;
            this.information.BorderStyle = BorderStyle.None;

            RefreshThemeColors();
            DoScaling();
            Localize();
        }
    }
}
