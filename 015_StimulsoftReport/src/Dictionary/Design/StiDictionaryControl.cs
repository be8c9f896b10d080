/*
 * Shows a report's dictionary as a tree in the designer and turns dragged tree items into report
 * components or expression text. Build clears the tree and refills it through the Build* methods,
 * which tag each node with the object it stands for: a database, data source, variable, function,
 * total service, format service or a braced system-variable string. tvData_ItemDrag reads that tag
 * to work out an expression and a label alias, picks a component to create, and hands both to the
 * designer's drag-drop helper. Selecting a function or system-variable node fills a read-only rich
 * text panel below the tree, whose height is kept in StiSettings. Designer must be set, by
 * Build(StiReport) or by the caller, before functions are built or items are dragged.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Data;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Panels;

#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Represents the Dictionary panel in the report designer.
    /// </summary>
    [
    ToolboxItem(false),
    Browsable(false)
    ]
    public class StiDictionaryControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Tree of dictionary items; every node's Tag decides what dragging or selecting it does.
        /// </summary>
        public StiTreeView tvData;
        private ContextMenu cmData;
        private MenuItem miExpandAll;
        private MenuItem miCollapseAll;
        private ImageList ilContext;
        private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
        private IContainer components;

        /// <summary>
        /// Help panel for the selected function or system variable; it starts hidden and is shown
        /// by EnableInformation.
        /// </summary>
        private RichTextBox information;
        private Splitter splitter1;
        internal StiDesigner Designer;


        /// <summary>
        /// When true, a drag carries only the expression string instead of a designer component.
        /// </summary>
        private bool simpleDragDrop = false;
        private bool canBuildDatabase = false;
        private bool canBuildParameters = false;

        /// <summary>
        /// When true, non-empty expressions that contain no '{' are wrapped in braces before
        /// dragging.
        /// </summary>
        private bool addParentheses = true;

        /// <summary>
        /// Master switch for dragging, off by default; tvData_ItemDrag returns at once while it is
        /// false.
        /// </summary>
        private bool canDragDrop = false;
        private bool canDragDropDataSource = true;
        private bool canDragDropDataColumn = true;
        private bool canDragDropTextFormat = true;
        private bool canDragDropProperty = true;
        private bool canDragDropVariable = true;
        private bool canDragDropFunction = true;
        private bool canDragDropTotals = true;
        private bool canDragDropDataParameter = true;
        private bool canBuildTotals = true;
        private bool canBuildFormats = true;

        /// <summary>
        /// Node from the most recent drag start; it is set when dragging begins and keeps that
        /// value after the drop.
        /// </summary>
        private TreeNode draggedNode = null;

        /// <summary>
        /// Optional; when set, Build saves the tree's expanded nodes before clearing it and
        /// restores them afterwards.
        /// </summary>
        internal StiNodesMemory NodesMemory;

        /// <summary>
        /// Filled by RetrievalData only when Build runs with showUsedObjects; otherwise null. All
        /// three tables are passed to StiDataBuilder.
        /// </summary>
        internal Hashtable UsedDataSources = null;
        internal Hashtable UsedColumns = null;
        internal Hashtable UsedRelations = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Represents a panel Dictionary for the designer.
        /// </summary>
        public StiDictionaryControl()
        {
            // Localize is skipped in design mode, so the designer-generated English menu texts
            // stay.
            this.InitializeComponent();
            if (!this.DesignMode)
                this.Localize();

            // The shared StiDataBuilder image list backs the numeric image indices used by every
            // Build* method, such as 1 for data sources and 30 for functions.
            this.tvData.ImageList = StiDataBuilder.Images;
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The tree is detached from the shared static image list before disposal, so the
                // disposed tree no longer refers to it.
                this.tvData.ImageList = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Localize()
        {
            // Replaces the fixed English menu texts set in InitializeComponent with localized
            // ones.
            this.miExpandAll.Text = StiLocalization.Get("Report", "ExpandAll");
            this.miCollapseAll.Text = StiLocalization.Get("Report", "CollapseAll");
        }

        /// <summary>
        /// Designer-generated layout. tvData is added first to Controls so that, as the Fill
        /// control, it takes the space left after the bottom-docked splitter and info box. Both of
        /// those start hidden. The context menu icons come from resources, at indices 0 and 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiDictionaryControl));
            this.tvData = new Stimulsoft.Controls.StiTreeView();
            this.cmData = new System.Windows.Forms.ContextMenu();
            this.miExpandAll = new System.Windows.Forms.MenuItem();
            this.miCollapseAll = new System.Windows.Forms.MenuItem();
            this.ilContext = new System.Windows.Forms.ImageList(this.components);
            this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
            this.information = new System.Windows.Forms.RichTextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            // 
            // tvData
            // 
            this.tvData.ContextMenu = this.cmData;
            this.tvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvData.HideSelection = false;
            this.tvData.ImageIndex = -1;
            this.tvData.Name = "tvData";
            this.tvData.SelectedImageIndex = -1;
            this.tvData.Size = new System.Drawing.Size(320, 268);
            this.tvData.TabIndex = 0;
            this.tvData.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvData_DragDrop);
            this.tvData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvData_AfterSelect);
            this.tvData.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvData_ItemDrag);
            // 
            // cmData
            // 
            this.cmData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                this.miExpandAll,
                                                                                this.miCollapseAll});
            // 
            // miExpandAll
            // 
            this.stiMenuProvider1.SetDraw(this.miExpandAll, true);
            this.stiMenuProvider1.SetImageIndex(this.miExpandAll, 0);
            this.stiMenuProvider1.SetImageList(this.miExpandAll, this.ilContext);
            this.miExpandAll.Index = 0;
            this.miExpandAll.Text = "Expand All";
            this.miExpandAll.Click += new System.EventHandler(this.miExpandAll_Click);
            // 
            // miCollapseAll
            // 
            this.stiMenuProvider1.SetDraw(this.miCollapseAll, true);
            this.stiMenuProvider1.SetImageIndex(this.miCollapseAll, 1);
            this.stiMenuProvider1.SetImageList(this.miCollapseAll, this.ilContext);
            this.miCollapseAll.Index = 1;
            this.miCollapseAll.Text = "Collapse All";
            this.miCollapseAll.Click += new System.EventHandler(this.miCollapseAll_Click);
            // 
            // ilContext
            // 
            this.ilContext.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilContext.ImageSize = new System.Drawing.Size(16, 16);
            this.ilContext.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilContext.ImageStream")));
            this.ilContext.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // stiMenuProvider1
            // 
            this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
            // 
            // information
            // 
            this.information.BackColor = System.Drawing.SystemColors.Info;
            this.information.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.information.ForeColor = System.Drawing.SystemColors.InfoText;
            this.information.Location = new System.Drawing.Point(0, 272);
            this.information.Name = "information";
            this.information.ReadOnly = true;
            this.information.Size = new System.Drawing.Size(320, 96);
            this.information.TabIndex = 1;
            this.information.Text = "";
            this.information.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 268);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(320, 4);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // StiDictionaryControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.tvData,
                                                                          this.splitter1,
                                                                          this.information});
            this.Name = "StiDictionaryControl";
            this.Size = new System.Drawing.Size(320, 368);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// Read by tvData_ItemDrag just before the drag starts; it chooses a plain string drag over
        /// a component drag.
        /// </summary>
        public bool SimpleDragDrop
        {
            get
            {
                return this.simpleDragDrop;
            }
            set
            {
                this.simpleDragDrop = value;
            }
        }

        /// <summary>
        /// Applied in tvData_ItemDrag. For example, a column path Customers.Name becomes
        /// {Customers.Name}, while an empty string or one already containing '{' is left unchanged.
        /// </summary>
        public bool AddParentheses
        {
            get
            {
                return this.addParentheses;
            }
            set
            {
                this.addParentheses = value;
            }
        }

        /// <summary>
        /// Each CanDragDrop* flag gates one tag type in tvData_ItemDrag. When a flag is false, that
        /// type falls back to no expression, so the drag ends without creating a component.
        /// </summary>
        public bool CanDragDropDataSource
        {
            get
            {
                return this.canDragDropDataSource;
            }
            set
            {
                this.canDragDropDataSource = value;
            }
        }

        public bool CanDragDropDataColumn
        {
            get
            {
                return this.canDragDropDataColumn;
            }
            set
            {
                this.canDragDropDataColumn = value;
            }
        }

        public bool CanDragDropTextFormat
        {
            get
            {
                return this.canDragDropTextFormat;
            }
            set
            {
                this.canDragDropTextFormat = value;
            }
        }

        public bool CanDragDropProperty
        {
            get
            {
                return this.canDragDropProperty;
            }
            set
            {
                this.canDragDropProperty = value;
            }
        }

        public bool CanDragDropVariable
        {
            get
            {
                return this.canDragDropVariable;
            }
            set
            {
                this.canDragDropVariable = value;
            }
        }

        public bool CanDragDropFunction
        {
            get
            {
                return this.canDragDropFunction;
            }
            set
            {
                this.canDragDropFunction = value;
            }
        }

        public bool CanDragDropTotals
        {
            get
            {
                return this.canDragDropTotals;
            }
            set
            {
                this.canDragDropTotals = value;
            }
        }

        public bool CanDragDropDataParameter
        {
            get
            {
                return this.canDragDropDataParameter;
            }
            set
            {
                this.canDragDropDataParameter = value;
            }
        }


        /// <summary>
        /// Checked by BuildAggregateFunctions; when false, the Totals branch is left out of the
        /// tree.
        /// </summary>
        public bool CanBuildTotals
        {
            get
            {
                return this.canBuildTotals;
            }
            set
            {
                this.canBuildTotals = value;
            }
        }

        /// <summary>
        /// Checked by BuildFormats; when false, the Format branch is left out of the tree.
        /// </summary>
        public bool CanBuildFormats
        {
            get
            {
                return this.canBuildFormats;
            }
            set
            {
                this.canBuildFormats = value;
            }
        }

        /// <summary>
        /// Off by default; Build adds the connections branch only when this is true and the
        /// dictionary has databases.
        /// </summary>
        public bool CanBuildDatabase
        {
            get
            {
                return this.canBuildDatabase;
            }
            set
            {
                this.canBuildDatabase = value;
            }
        }

        public bool CanBuildParameters
        {
            get
            {
                return this.canBuildParameters;
            }
            set
            {
                this.canBuildParameters = value;
            }
        }

        /// <summary>
        /// Must be set true by the host for any drag to start.
        /// </summary>
        public bool CanDragDrop
        {
            get
            {
                return this.canDragDrop;
            }
            set
            {
                this.canDragDrop = value;
            }
        }

        /// <summary>
        /// Read-only view of the node stored at the last drag start.
        /// </summary>
        public TreeNode DraggedNode
        {
            get
            {
                return this.draggedNode;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a Totals root with one child per registered aggregate function service. Services
        /// with an empty ServiceName are skipped. The service itself becomes the Tag, which
        /// tvData_ItemDrag turns into a "Name()" expression.
        /// </summary>
        public void BuildAggregateFunctions(StiDictionary dictionary, StiLanguage language)
        {
            if (this.CanBuildTotals)
            {
                TreeNode node = new TreeNode(StiLocalization.Get("PropertyMain", "Totals"), 7, 7);
                this.tvData.Nodes.Add(node);
                StiServiceContainer aggregateFunctionServiceContainer = StiConfig.Services.GetServices(typeof(StiAggregateFunctionService));

                foreach (StiAggregateFunctionService service in aggregateFunctionServiceContainer)
                {
                    if (service.ServiceName.Length > 0)
                    {
                        TreeNode func = new TreeNode(service.ServiceName);
                        func.ImageIndex = 7;
                        func.SelectedImageIndex = 7;
                        func.Tag = service;
                        node.Nodes.Add(func);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Format root with one child per registered format service, after sorting them with
        /// StiTextFormatPositionComparer. Each node's Tag is the service, which a drag copies onto
        /// a new text component.
        /// </summary>
        public void BuildFormats()
        {
            if (this.CanBuildFormats)
            {
                TreeNode node = new TreeNode(StiLocalization.Get("PropertyMain", "Format"), 12, 12);
                this.tvData.Nodes.Add(node);
                StiServiceContainer textFormatServiceContainer = StiConfig.Services.GetServices(typeof(StiFormatService));

                StiService[] arr = textFormatServiceContainer.ToArray();
                Array.Sort(arr, StiTextFormatPositionComparer.Comparer);

                int imageIndex;
                foreach (StiService service in arr)
                {
                    // Image 12 is the default. Because the type checks run in sequence without
                    // else, a service matching several of these types gets the index of the last
                    // match.
                    imageIndex = 12;
                    if (service is StiGeneralFormatService)
                        imageIndex = 13;
                    if (service is StiCurrencyFormatService)
                        imageIndex = 15;
                    if (service is StiBooleanFormatService)
                        imageIndex = 14;
                    if (service is StiDateFormatService)
                        imageIndex = 16;
                    if (service is StiNumberFormatService)
                        imageIndex = 17;
                    if (service is StiPercentageFormatService)
                        imageIndex = 18;
                    if (service is StiTimeFormatService)
                        imageIndex = 19;

                    TreeNode textFormatNode = new TreeNode(service.ServiceName);
                    textFormatNode.ImageIndex = imageIndex;
                    textFormatNode.SelectedImageIndex = imageIndex;
                    textFormatNode.Tag = service;
                    node.Nodes.Add(textFormatNode);
                }
            }
        }

        /// <summary>
        /// Adds a System Variables root. Each child's Tag is the variable name already wrapped in
        /// braces, so the drag code uses it as is. tvData_AfterSelect and tvData_ItemDrag recognize
        /// these nodes by comparing the parent's text with the same localized caption.
        /// </summary>
        public void BuildSystemVariables(StiDictionary dictionary)
        {
            #region System
            string[] variables = StiSystemVariablesHelper.GetSystemVariables();

            TreeNode parent = new TreeNode(StiLocalization.Get("PropertyMain", "SystemVariables"), 9, 9);
            tvData.Nodes.Add(parent);

            foreach (string str in variables)
            {
                TreeNode node;
                node = new TreeNode(str, 9, 9);
                node.Tag = "{" + str + "}";
                parent.Nodes.Add(node);
            }
            #endregion
        }

        /// <summary>
        /// Adds a Variables root, grouping variables that have a category under one node per
        /// category. Variables hidden by the dictionary's restrictions are skipped, and variables
        /// with an empty name only create their category node.
        /// </summary>
        public void BuildVariables(StiDictionary dictionary)
        {
            #region Variables
            if (dictionary.Variables.Count > 0)
            {
                TreeNode variablesNode = new TreeNode(StiLocalization.Get("PropertyMain", "Variables"), 8, 8);
                tvData.Nodes.Add(variablesNode);

                foreach (StiVariable variable in dictionary.Variables)
                {
                    if (dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    {
                        // Variables without a category hang directly off the root.
                        TreeNode variableCategoryNode = variablesNode;
                        if (variable.Category.Length > 0)
                        {
                            // A category node's Tag is the first variable of that category, so its
                            // Category identifies the group. Root-level variable nodes have an
                            // empty Category and never match a non-empty one. The scan has no
                            // break, so the last match wins.
                            foreach (TreeNode node in variablesNode.Nodes)
                            {
                                StiVariable var = node.Tag as StiVariable;					
                                if (var.Category == variable.Category)
                                    variableCategoryNode = node;
                            }

                            if (variableCategoryNode == variablesNode)
                            {
                                TreeNode nd = new TreeNode(variable.Category);
                                // Inherited variables use image 20 for a new category node and 27
                                // for the variable itself; others use 10 and 8.
                                nd.SelectedImageIndex = nd.ImageIndex = variable.Inherited ? 20 : 10;
                                nd.Tag = variable;
                                variablesNode.Nodes.Add(nd);
                                variableCategoryNode = nd;
                            }
                        }

                        if (variable.Name.Length > 0)
                        {
                            TreeNode variableNode = new TreeNode(variable.ToString());
                            variableNode.SelectedImageIndex = variableNode.ImageIndex = variable.Inherited ? 27 : 8;
                            variableNode.Tag = variable;
                            variableCategoryNode.Nodes.Add(variableNode);
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Adds a Functions root with category nodes sorted by name, and sorted function names
        /// inside each category. All overloads of a name come from StiFunctions.GetFunctions for
        /// this report. Node texts use the designer report's script language, so Designer must be
        /// set.
        /// </summary>
        public void BuildFunctions(StiDictionary dictionary)
        {
            Hashtable functionsCategory = StiFunctions.GetFunctionsGrouppedInCategories();
            string[] functionCategoriesArray = new string[functionsCategory.Keys.Count];
            functionsCategory.Keys.CopyTo(functionCategoriesArray, 0);
            Array.Sort(functionCategoriesArray);

            TreeNode functionsNode = new TreeNode(StiLocalization.Get("PropertyMain", "Functions"), 30, 30);
            tvData.Nodes.Add(functionsNode);

            foreach (string category in functionCategoriesArray)
            {
                TreeNode node = new TreeNode(category);
                node.SelectedImageIndex = node.ImageIndex = 10;
                functionsNode.Nodes.Add(node);

                ArrayList functionNames = functionsCategory[category] as ArrayList;
                // The category list can hold one entry per overload. Keying a hashtable by name
                // removes duplicates, so each name is looked up only once.
                Hashtable tempNames = new Hashtable();
                foreach (StiFunction func in functionNames)
                {
                    tempNames[func.FunctionName] = func.FunctionName;
                }

                string[] names = new string[tempNames.Count];
                tempNames.Keys.CopyTo(names, 0);
                Array.Sort(names);

                foreach (string functionName in names)
                {
                    StiFunction[] functions = StiFunctions.GetFunctions(dictionary.Report, functionName);
                    TreeNode parentNode = node;
                    // When a name has several overloads, they are grouped under an extra node
                    // named after the function. A single overload sits directly under the
                    // category.
                    if (functions.Length > 1)
                    {
                        parentNode = new TreeNode(functionName, 30, 30);
                        node.Nodes.Add(parentNode);
                    }
                    foreach (StiFunction function in functions)
                    {
                        TreeNode fnode = new TreeNode(function.GetFunctionString(this.Designer.Report.ScriptLanguage), 30, 30);
                        fnode.Tag = function;
                        parentNode.Nodes.Add(fnode);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a Data Sources root with one category node per distinct GetCategoryName value, in
        /// first-seen order. Restrictions can hide sources. StiDataBuilder receives the used-object
        /// tables and fills in each source's subtree, including parameters.
        /// </summary>
        public void BuildDataSources(StiDictionary dictionary)
        {
            #region DataSources/DataColumns
            TreeNode parentNode = new TreeNode(StiLocalization.Get("PropertyMain", "DataSources"), 1, 1);
            tvData.Nodes.Add(parentNode);
            StiDataBuilder dataBuilder = new StiDataBuilder(this.UsedRelations, this.UsedDataSources, this.UsedColumns, this.tvData);
            dataBuilder.ShowParameters = true;

            StiDataSourcesCollection dataSources = dictionary.DataSources;

            foreach (StiDataSource dataSource in dataSources)
            {
                if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                {
                    string cat = dataSource.GetCategoryName();

                    TreeNode nd = null;
                    // Linear search for an existing category node by its text; a new one is
                    // created only on a miss.
                    foreach (TreeNode n in parentNode.Nodes)
                    {
                        if (n.Text == cat)
                        {
                            nd = n;
                            break;
                        }
                    }
                    if (nd == null)
                    {
                        nd = new TreeNode(cat, 11, 11);
                        parentNode.Nodes.Add(nd);
                    }

                    // The node is added before the builder runs and passed by ref for it to fill.
                    // The image is set afterwards: 21 if inherited, 1 otherwise, and 28 for
                    // undefined sources, which overrides both.
                    TreeNode node = new TreeNode();
                    nd.Nodes.Add(node);
                    dataBuilder.BuildDataSource(dataSource, ref node, true);
                    node.ImageIndex = node.SelectedImageIndex = dataSource.Inherited ? 21 : 1;
                    if (dataSource is StiUndefinedDataSource)
                        node.ImageIndex = node.SelectedImageIndex = 28;
                }
            }

            #endregion
        }

        /// <summary>
        /// Adds a connections root listing each database under its ToString text. With no Designer,
        /// restrictions are not consulted and every database is listed. Images are 26 for
        /// inherited, 11 otherwise, and 29 for undefined databases.
        /// </summary>
        public void BuildDatabases(PriviVelCollection databases)
        {
            TreeNode parentNode = new TreeNode(StiLocalization.Get("PropertyMain", "CategoryConnections"), 11, 11);
            tvData.Nodes.Add(parentNode);
            foreach (PriviVel database in databases)
            {
                if (this.Designer == null || this.Designer.Report.Dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    TreeNode node = new TreeNode(database.ToString());
                    node.ImageIndex = node.SelectedImageIndex = database.Inherited ? 26 : 11;
                    if (database is StiUndefinedDatabase)
                        node.ImageIndex = node.SelectedImageIndex = 29;
                    node.Tag = database;
                    parentNode.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Entry point for a live report. It does nothing in design mode or for a null report, and
        /// otherwise records the report's designer before building without used-object marking.
        /// </summary>
        public void Build(StiReport report)
        {
            if (!this.DesignMode && report != null)
            {
                this.Designer = report.Designer;
                this.Build(report, false);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree between BeginUpdate and EndUpdate. The roots always appear in
        /// this order: connections, data sources, variables, system variables, functions, totals,
        /// formats. The first three appear only when the dictionary has items, and Build* flags can
        /// drop connections, totals and formats.
        /// </summary>
        public void Build(StiReport report, bool showUsedObjects)
        {
            this.tvData.BeginUpdate();
            if (showUsedObjects)
                report.Dictionary.RetrievalData(out this.UsedRelations, out this.UsedDataSources, out this.UsedColumns);
            else
            {
                this.UsedRelations = null;
                this.UsedDataSources = null;
                this.UsedColumns = null;
            }

            #region Save and clear treeview
            // Expansion state must be saved before Clear, because clearing discards the nodes it
            // is read from.
            if (this.NodesMemory != null) this.NodesMemory.SaveExpNodes(this.tvData);
            this.tvData.Nodes.Clear();
            #endregion

            if (this.CanBuildDatabase && report.Dictionary.Databases.Count > 0)
            {
                this.BuildDatabases(report.Dictionary.Databases);
            }

            if (report.Dictionary.DataSources.Count > 0)
            {
                this.BuildDataSources(report.Dictionary);
            }

            if (report.Dictionary.Variables.Count > 0)
            {
                this.BuildVariables(report.Dictionary);
            }

            #region SystemVariables
            this.BuildSystemVariables(report.Dictionary);
            #endregion

            #region Functions
            this.BuildFunctions(report.Dictionary);
            #endregion

            #region AggregateFunctions
            this.BuildAggregateFunctions(report.Dictionary, report.Language);
            #endregion

            #region Formats
            this.BuildFormats();
            #endregion

            #region Restore NodesMemory
            // Restoring after every root is built lets the saved expansion state be reapplied to
            // the new nodes.
            if (this.NodesMemory != null) this.NodesMemory.LoadExpNodes(this.tvData, true);
            #endregion

            this.tvData.EndUpdate();
        }		
		
        /// <summary>
        /// Shows the help panel and its splitter, restores the saved panel height stored under this
        /// control's Name, and empties the text. The selection font is reset so bold formatting
        /// left from a previous item does not carry into new text.
        /// </summary>
        private void EnableInformation()
        {
            information.Visible = true;
            splitter1.Visible = true;
            StiSettings.Load();
            int verticalSplitter = StiSettings.GetInt(this.Name, "VerticalSplitter", information.Height);
            if (verticalSplitter != information.Height) information.Height = verticalSplitter;
            information.SelectAll();
            information.Text = string.Empty;
            information.SelectionFont = information.Font;
        }

        /// <summary>
        /// Builds the function help text in stages: signature, description, an optional Parameters
        /// block and an optional return block. It records the start and end of each heading.
        /// Formatting is applied only after all text is in place, because each assignment to Text
        /// would discard earlier formatting.
        /// </summary>
        private void SetInfoForFunction(string functionName, string longFunctionString, string description, 
            string[] argumentNames, string[] argumentDescriptions, Type[] argumentTypes, string returnDescription)
        {
            EnableInformation();
            string mainText = information.Text = longFunctionString + "\n\n";
            information.Text = mainText;
            // For example, a signature of "Abs(value)" makes mainText "Abs(value)\n\n", so the
            // description starts at index 12.
            int descStart = information.Text.Length;
            information.Text += description + "\n";
            int parameterStart = -1;
            int parameterEnd = -1;
            
            if (argumentNames != null && argumentNames.Length > 0)
            {
                parameterStart = information.Text.Length;
                information.Text += string.Format("\n{0} \n", StiLocalization.Get("PropertyMain","Parameters"));
                parameterEnd = information.Text.Length;
                int counter = 0;
                foreach (string argument in argumentNames)
                {
                    // The counter advances only when a description is printed. Array-typed
                    // arguments print their description alone; the others print "name -
                    // description". Arguments beyond the descriptions array print just their name.
                    if (argumentDescriptions != null && counter < argumentDescriptions.Length)
                    {
                        if (argumentTypes != null && argumentTypes[counter].IsArray)
                            information.Text += argumentDescriptions[counter++] + "\n";
                        else information.Text += string.Format("{0} - {1}\n",argument,argumentDescriptions[counter++]);
                    }
                    else information.Text += argument + "\n";
                }
            }

            int returnStart = -1;
            int returnEnd = -1;
            if (returnDescription != null && returnDescription.Length > 0)
            {
                returnStart = information.Text.Length;
                information.Text += string.Format("\n{0}\n",StiLocalization.Get("PropertyMain","ReturnValue"));
                returnEnd = information.Text.Length;
                information.Text += returnDescription;
            }


            // The whole signature is colored navy first. Then the function name inside it is made
            // bold and black, found by its first occurrence in mainText: index 0 in the Abs
            // example.
            information.Select(0, descStart);
            information.SelectionColor = Color.Navy;
            int functionStart = mainText.IndexOf(functionName);
            int functionLength = functionName.Length;
            information.Select(functionStart, functionLength);
            information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
            information.SelectionColor = Color.Black;
            // The headings are bolded only when their blocks were written; -1 means the block was
            // skipped.
            if (parameterStart != -1)
            {
                information.Select(parameterStart, parameterEnd - parameterStart);
                information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
            }
            if (returnStart != -1)
            {
                information.Select(returnStart, returnEnd - returnStart);
                information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Depth-first, pre-order search comparing Tag by reference, returning the first match or
        /// null.
        /// </summary>
        private TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag) return node;
                TreeNode n = GetNodeByTag(node.Nodes, tag);
                if (n != null) return n;
            }
            return null;
        }

        public TreeNode GetNodeByTag(object tag)
        {
            return GetNodeByTag(this.tvData.Nodes, tag);
        }

        /// <summary>
        /// Clears the selection when no node carries the tag; otherwise selects the node and
        /// scrolls it into view.
        /// </summary>
        public void SelectNodeByTag(object tag)
        {
            this.tvData.SelectedNode = GetNodeByTag(tag);
            if (this.tvData.SelectedNode != null)
                this.tvData.SelectedNode.EnsureVisible();
        }

        #endregion

        #region Handlers
        private void miExpandAll_Click(object sender, EventArgs e)
        {
            tvData.ExpandAll();
        }

        private void miCollapseAll_Click(object sender, EventArgs e)
        {
            tvData.CollapseAll();
        }
        #endregion

        #region Events
        /// <summary>
        /// Starts a drag for a non-root node when CanDragDrop is set. It derives an expression
        /// (indentString) and a label alias from the node's Tag, chooses a component to create, and
        /// then either drags plain text or hands off to StiDesignerDragDrop.
        /// </summary>
        private void tvData_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if ((!(e.Item is TreeNode)) || (!(((TreeNode)e.Item).Parent != null)) || (!this.CanDragDrop)) return;

                TreeNode node = e.Item as TreeNode;
                draggedNode = node;
                if (node == null)
                    return;

                string indentString = null;
                // Default alias is the node text without braces. A string Tag, as on
                // system-variable nodes, is used directly as the expression.
                string alias = node.Text.Replace("{", "").Replace("}", "");

                string str = node.Tag as string;
                if (str != null) indentString = str;

                bool isBool = false;

                StiDataColumn dColumn = node.Tag as StiDataColumn;
                if (dColumn != null && this.CanDragDropDataColumn)
                {
                    indentString = StiDataBuilder.GetColumnPathFromNode(node);
                    alias = dColumn.Alias;
                    // A boolean column dragged onto a dialog form page later becomes a check box
                    // instead of a text box.
                    if (dColumn.Type == typeof(bool) && this.Designer.Report.GetCurrentPage() is IStiForm)
                        isBool = true;
                }

                StiDataParameter dParameter = node.Tag as StiDataParameter;
                if (dParameter != null && this.CanDragDropDataParameter)
                {
                    indentString = StiDataBuilder.GetParameterPathFromNode(node);
                    alias = null;
                }

                PropertyInfo pInfo = node.Tag as PropertyInfo;
                if (pInfo != null && this.CanDragDropProperty)
                {
                    indentString = StiDataBuilder.GetPropertyInfoPathFromNode(node);
                    alias = pInfo.Name;
                }

                StiAggregateFunctionService afService = node.Tag as StiAggregateFunctionService;
                if (afService != null && this.CanDragDropTotals)
                {
                    // Totals produce e.g. "Sum()" and, after bracing, "{Sum()}".
                    indentString = afService.ServiceName + "()"; //"()" important!
                    alias = StiLocalization.Get("PropertyMain", "Total");
                }

                StiVariable variable = node.Tag as StiVariable;
                if (variable != null && this.CanDragDropVariable)
                {
                    indentString = StiVariable.GetExpressionString(variable);
                    alias = variable.Alias;
                }

                StiFunction function = node.Tag as StiFunction;
                if (function != null && this.CanDragDropFunction)
                {
                    // For N arguments this leaves N-1 commas as empty slots, e.g. three arguments
                    // give "Name(,,)"; null or empty ArgumentNames give "Name()".
                    indentString = string.Format("{0}({1})", function.FunctionName, function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1));
                    alias = function.FunctionName;
                }

                StiFormatService formatService = node.Tag as StiFormatService;
                if (formatService != null && this.CanDragDropTextFormat)
                {
                    // Formats and data sources get an empty expression. This keeps indentString
                    // non-null so a component is still created, and the empty string is never
                    // wrapped in braces.
                    indentString = string.Empty;
                    alias = null;
                }

                StiDataSource dataSource = node.Tag as StiDataSource;

                if (dataSource != null && this.CanDragDropDataSource)
                {
                    indentString = string.Empty;
                    alias = null;
                }

                // A null expression means no enabled tag type matched, so nothing is dragged.
                if (indentString != null)
                {
                    if (this.AddParentheses && indentString.Length > 0 && indentString.IndexOf("{") == -1)
                        indentString = '{' + indentString + '}';

                    StiComponent targetComponent = null;

                    // The component chosen follows the page type: dialog forms get dialog controls
                    // from StiDialogsProvider, other pages get report components of the types
                    // configured in StiOptions.
                    if (node.Parent != null && node.Parent.Text == StiLocalization.Get("PropertyMain", "SystemVariables"))
                    {
                        if (this.Designer.Report.GetCurrentPage() is IStiForm) 
                            targetComponent = StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                        else targetComponent = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    }

                    else if (afService != null)
                    {
                        if (this.Designer.Report.GetCurrentPage() is IStiForm)
                            targetComponent = StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                        else targetComponent = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    }

                    else if (variable != null && StiTypeFinder.FindType(variable.Type, typeof(Image)))
                    {
                        if (this.Designer.Report.GetCurrentPage() is IStiForm)
                            targetComponent = StiDialogsProvider.GetProvider(Designer.Report).CreatePictureBoxControl() as StiComponent;
                        else
                        {
                            // An image variable is bound through the image component's ImageData
                            // expression.
                            targetComponent = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                            ((StiImage)targetComponent).ImageData.Value = "{" + variable.Name + "}";
                        }
                    }

                    else if (formatService != null)
                    {
                        if (this.Designer.Report.GetCurrentPage() is IStiForm)
                            targetComponent = null;
                        else
                        {
                            // The format is cloned, so the new text component does not share the
                            // service object held by the tree node.
                            targetComponent = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                            ((StiText)targetComponent).TextFormat = formatService.Clone() as StiFormatService;
                        }
                    }

                    else
                    {
                        if (this.Designer.Report.GetCurrentPage() is IStiForm)
                            targetComponent = StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                        else targetComponent = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    }

                    // This overrides the component chosen above. The check box shows the column
                    // alias and binds its checked state to the expression, and the separate label
                    // is dropped.
                    if (isBool)
                    {
                        targetComponent = StiDialogsProvider.GetProvider(Designer.Report).CreateCheckBoxControl() as StiComponent;
                        ((IStiCheckBoxControl)targetComponent).Text = dColumn.Alias;
                        ((IStiCheckBoxControl)targetComponent).CheckedBinding = indentString;
                        alias = null;
                    }

                    // A data source becomes a data band bound by name, with a unique generated
                    // name built from the localized or "Data" prefix plus the source name. On
                    // dialog forms nothing is created.
                    if (dataSource != null)
                    {
                        if (this.Designer.Report.GetCurrentPage() is IStiForm)
                            targetComponent = null;
                        else
                        {
                            targetComponent = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
                            ((StiDataBand)targetComponent).DataSourceName = dataSource.Name;
                            targetComponent.Name = StiNameCreation.CreateName(this.Designer.Report, this.Designer.Report.Info.GenerateLocalizedName ? targetComponent.LocalizedName + ((StiDataBand)targetComponent).DataSourceName : "Data" + ((StiDataBand)targetComponent).DataSourceName, false, false, true);
                        }
                    }

                    // No component means nothing to drop, for example a format or data source
                    // dragged on a dialog form.
                    if (targetComponent == null) return;

                    // The alias is kept only when both the designer's CreateLabel and the
                    // dictionary panel service's ShowCreateLabel are true.
                    if (!this.Designer.CreateLabel)
                        alias = null;
                    else
                    {
                        StiDictionaryPanelService service = StiDictionaryPanelService.GetService(this.Designer);
                        if (!service.ShowCreateLabel) alias = null;
                    }
                                  
                    if (this.SimpleDragDrop)
                    {
                        // In simple mode a format is dragged as a Format call around the
                        // placeholder IDENT, using the format's native string. The method returns
                        // so no component drag is started.
                        if (formatService != null)
                            indentString = "Format(\"" + formatService.NativeFormatString + "\", IDENT)";
                        this.DoDragDrop(indentString, DragDropEffects.Copy);
                        return;
                    }

                StiDesignerDragDrop.StartDragDrop(this.Designer, targetComponent, this, indentString, alias);

            }
        }

        private void tvData_DragDrop(object sender, DragEventArgs e)
        {
            // A drop back onto the tree cancels the designer's pending select-tool action.
            this.Designer.SelectTool.Action = StiAction.None;
        }

        /// <summary>
        /// Shows help for function nodes and for system-variable children that have a description.
        /// Any other node hides the panel and splitter.
        /// </summary>
        private void tvData_AfterSelect(object sender, TreeViewEventArgs e)
        {
            StiFunction function = e.Node.Tag as StiFunction;
            if (function != null)
            {
                string longFunctionString = function.GetLongFunctionString(this.Designer.Report.ScriptLanguage);
                string description = function.Description;
                string[] argumentNames = function.ArgumentNames;
                string[] argumentDescriptions = function.ArgumentDescriptions;
                string returnDescription = function.ReturnDescription;
                string functionName = function.FunctionName;
                SetInfoForFunction(functionName, longFunctionString, description, argumentNames, argumentDescriptions, function.ArgumentTypes, returnDescription);
                return;
            }

            if (e.Node.Parent != null && e.Node.Parent.Text == StiLocalization.Get("PropertyMain", "SystemVariables"))
            {
                string name = e.Node.Text;
                string description = StiSystemVariablesHelper.GetSystemVariableInfo(name);
                if (description != null)
                {
                    EnableInformation();
                    // For a node named X, the text becomes "X\n", so i is 2 and only the name line
                    // is bolded.
                    information.Text = e.Node.Text + "\n";
                    int i = information.Text.Length;
                    information.Text += description;
                    information.Select(0, i);
                    information.SelectionFont = new Font("Arial", 8, FontStyle.Bold);
                }
                return;
            }
            information.Visible = false;
            splitter1.Visible = false;
        }

        /// <summary>
        /// Saves the help panel height under this control's Name and "VerticalSplitter", the same
        /// key EnableInformation reads. Settings are loaded before Set and Save.
        /// </summary>
        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (this.tvData.Visible)
            {
                StiSettings.Load();
                StiSettings.Set(this.Name, "VerticalSplitter", information.Height);
                StiSettings.Save();
            }
        }

        #endregion
    }
}
