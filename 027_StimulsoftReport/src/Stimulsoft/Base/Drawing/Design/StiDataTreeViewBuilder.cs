/*
 * Builds and runs a popup for choosing the data binding of one component property: a tree of the
 * report's data sources, columns, relations and variables, with an optional search box,
 * value/label combos and an incompatible-types checkbox. ProcessBindData closes the editor's own
 * drop-down, builds the panel through CreateDataBindingPanel and hosts it in a ToolStripDropDown
 * that closes only through CloseDropDown. FillTreeView rebuilds the whole tree from the report
 * dictionary whenever the search text or the checkbox changes. It prunes nodes through the
 * optional compatibility provider and the search text, and caches each node's compatibility and
 * ungrayed image keys in the shared dictionaries. Double-clicking or pressing Ok writes the chosen
 * path through StiAppBindingHelper, or removes the binding when no path results.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Keeps the state of the popup in instance fields that the tree builders and event handlers
    /// share. CreateDataBindingPanel recreates dataBuilder, and FillTreeView clears the per-node
    /// caches, but other fields such as searchText and showIncompatibleTypes carry over between
    /// fills.
    /// </summary>
    internal class StiDataTreeViewBuilder
    {
        #region Fields

        /// <summary>
        /// The search panel is shown only when more than this many visible items exist. Counting
        /// stops as soon as the total passes it, so 11 visible variables already show the box
        /// without looking at any columns.
        /// </summary>
        const int SearchItemsThreshold = 10;

        /// <summary>
        /// Builds the data source subtree and loads the children of lazy TreeNodeEx nodes on
        /// expand, on search and when a stored binding path is walked.
        /// </summary>
        StiDataBuilder dataBuilder;
        /// <summary>
        /// Whether a node itself may be committed. ApplyCompatibility fills it and
        /// IsSelectedNodeCompatible reads it, and it is cleared on every FillTreeView.
        /// </summary>
        readonly Dictionary<TreeNode, bool> nodeDirectCompatibility = new Dictionary<TreeNode, bool>();
        /// <summary>
        /// Whether a node or any of its descendants is compatible. A parent reads its children's
        /// entries here to decide whether it keeps them.
        /// </summary>
        readonly Dictionary<TreeNode, bool> nodeCompatibility = new Dictionary<TreeNode, bool>();
        /// <summary>
        /// The image keys a node had before any graying, recorded on first sight so that unchecking
        /// the incompatible-types box restores the real icons.
        /// </summary>
        readonly Dictionary<TreeNode, string> nodeImageKeys = new Dictionary<TreeNode, string>();
        readonly Dictionary<TreeNode, string> nodeSelectedImageKeys = new Dictionary<TreeNode, string>();
        /// <summary>
        /// Set only by CloseDropDown. DropDownBinding_Closing cancels every other close, and
        /// AutoClose is off, so clicks outside the popup do not dismiss it.
        /// </summary>
        bool allowDropDownClose;
        /// <summary>
        /// Both modes are captured by CreateDataTreeView so that later refills from search or the
        /// checkbox rebuild the same kind of tree.
        /// </summary>
        bool dataSourcesOnlyMode;
        bool openDataSourcesMode;
        /// <summary>
        /// When true, incompatible nodes stay visible but grayed; when false, ApplyCompatibility
        /// removes them. It starts true if the current binding already points at an incompatible
        /// target, so that target can still be shown and selected.
        /// </summary>
        bool showIncompatibleTypes;
        bool includeCalcColumn;
        bool dataSourcesOnly;
        /// <summary>
        /// These three are parsed from a stored "DS.Value;DS.Label" binding by SelectCurrentBinding
        /// and used by FillValueLabelCombos to preselect the combos.
        /// </summary>
        string dataSourceNameValue;
        string valueColumnItem;
        string labelColumnItem;
        string propName;
        /// <summary>
        /// Null or whitespace means no search is active, and IsSearchMatch trims it before
        /// matching.
        /// </summary>
        string searchText;
        StiComponent component;
        ToolStripDropDown dropDownBinding;
        IWindowsFormsEditorService editor;
        StiPanel panelValueLabel;
        StiSearchBox searchBox;
        StiComboBox comboBoxValues;
        StiComboBox comboBoxLabels;
        StiTreeView treeViewBinding;
        /// <summary>
        /// Optional. While it is null the compatibility filter is off and every value counts as
        /// compatible.
        /// </summary>
        IStiBindingValueCompatibilityProvider compatibilityProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores its arguments; no controls exist until ProcessBindData or
        /// CreateDataBindingPanel runs.
        /// </summary>
        public StiDataTreeViewBuilder(
            IWindowsFormsEditorService editor,
            StiComponent component,
            string propName,
            bool includeCalcColumn = false,
            IStiBindingValueCompatibilityProvider compatibilityProvider = null,
            bool dataSourcesOnly = false)
        {
            this.editor = editor;
            this.component = component;
            this.propName = propName;
            this.includeCalcColumn = includeCalcColumn;
            this.compatibilityProvider = compatibilityProvider;
            this.dataSourcesOnly = dataSourcesOnly;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the popup with its top-left corner at the control's screen origin, with a Remove
        /// button in the toolbar.
        /// </summary>
        internal void ProcessEditDataBinding(Control control)
        {
            var pos = control.PointToScreen(Point.Empty);
            ProcessBindData(pos, true);
        }

        internal void ProcessBindData(Point location, bool createRemoveButton = false)
        {
            dataBuilder = new StiDataBuilder();
            // The editor's own drop-down is closed first, because the binding panel is shown in a
            // separate ToolStripDropDown rather than inside the editor.
            editor.CloseDropDown();
            var pnl = CreateDataBindingPanel(true, createRemoveButton);
            // The tree is looked up only as a focus target for the timer below.
            var tree = pnl.Controls.OfType<StiTreeView>().FirstOrDefault();

            // AutoSize is off so the host keeps the panel's fixed popup size instead of measuring
            // its content.
            var popupCtrl = new ToolStripControlHost(pnl)
            {
                Margin = Padding.Empty,
                Padding = Padding.Empty,
                AutoSize = false
            };

            dropDownBinding = new ToolStripDropDown();
            dropDownBinding.Padding = Padding.Empty;
            // With AutoClose off and the Closing handler cancelling unless allowDropDownClose is
            // set, the popup closes only through Escape, Ok, Cancel, Remove or a commit.
            dropDownBinding.AutoClose = false;
            dropDownBinding.Closing += DropDownBinding_Closing;
            dropDownBinding.Items.Add(popupCtrl);
            dropDownBinding.Show(location.X, location.Y);
            // Focus is deferred by 200 ms until the drop-down is on screen. It then goes to the
            // search box when one exists, else to the tree, and the timer disposes itself after
            // its single tick.
            var timer = new System.Windows.Forms.Timer
            {
                Interval = 200
            };

            timer.Tick += new EventHandler((a, b) =>
            {
                timer.Stop();
                timer.Dispose();
                ((Control)searchBox ?? tree).Focus();
            });

            timer.Start();
        }
        #endregion

        #region Tree View
        /// <summary>
        /// Creates the tree, records the modes FillTreeView reads, decides the initial
        /// incompatible-types setting and fills the tree before wiring its events.
        /// </summary>
        StiTreeView CreateDataTreeView(bool dataSourcesOnly = false, bool openDataSources = false)
        {
            // HideSelection is false here so the selected node stays highlighted while focus sits
            // in the search box or the combos.
            treeViewBinding = CreateDataTreeView(editor, false);
            dataSourcesOnlyMode = dataSourcesOnly;
            openDataSourcesMode = openDataSources;
            // This must run before FillTreeView: if the stored binding resolves to an incompatible
            // target, hiding incompatible types would prune that target and nothing could reselect
            // it.
            if (IsBindingCompatibilityFilterEnabled() && IsCurrentBindingIncompatible())
            {
                showIncompatibleTypes = true;
            }
            FillTreeView(treeViewBinding);
            // The handlers are attached only after the first fill, so the initial selection raises
            // no AfterSelect here; CreateDataBindingPanel updates the value/label panel explicitly
            // for that reason.
            treeViewBinding.BeforeExpand += TreeView_BeforeExpand;
            treeViewBinding.KeyDown += PopupControl_KeyDown;
            treeViewBinding.DoubleClick += TreeView_DoubleClick;
            treeViewBinding.AfterSelect += TreeView_AfterSelect;
            treeViewBinding.BackColor = StiUX.Background;
            treeViewBinding.Dock = DockStyle.Fill;
            return treeViewBinding;
        }

        /// <summary>
        /// Rebuilds the tree from scratch on creation, on every search change and on every checkbox
        /// toggle. All nodes and the per-node caches are discarded inside Begin/EndUpdate, so any
        /// expansion state must be restored by the caller.
        /// </summary>
        void FillTreeView(StiTreeView treeView)
        {
            treeView.BeginUpdate();
            try
            {
                treeView.Nodes.Clear();
                nodeDirectCompatibility.Clear();
                nodeCompatibility.Clear();
                nodeImageKeys.Clear();
                nodeSelectedImageKeys.Clear();
                // The None node is recognised elsewhere by its "Close" image key. It is always
                // compatible and is dropped only when a search is active and its text does not
                // match.
                var root = new TreeNode(Loc.GetEnum("DialogResultNone")) { ImageKey = "Close", SelectedImageKey = "Close" };
                if (!IsSearchActive() || IsSearchMatch(root))
                {
                    nodeDirectCompatibility[root] = true;
                    nodeCompatibility[root] = true;
                    nodeImageKeys[root] = root.ImageKey;
                    nodeSelectedImageKeys[root] = root.SelectedImageKey;
                    treeView.Nodes.Add(root);
                }

                // During a search, the lazy subtrees are fully loaded before filtering so that
                // columns under collapsed nodes and relations can match.
                var ds = BuildDataSources(dataSourcesOnlyMode);
                if (IsSearchActive())
                    ExpandNodesForSearch(ds);
                // The order is null check, then compatibility pruning, then the search filter, and
                // the && stops early. The group is added only when something survives both.
                if (ds != null && ApplyCompatibility(ds, treeView) && ApplySearchFilter(ds))
                {
                    treeView.Nodes.Add(ds);
                    // A search expands every level so that matches are visible; without a search
                    // only the top data source level opens, and only in openDataSourcesMode.
                    if (IsSearchActive())
                        ds.ExpandAll();
                    else if (openDataSourcesMode)
                        ds.Expand();
                }

                // Variables follow the same load, prune and filter steps, but stay collapsed when
                // no search is active.
                var vars = BuildVariables();
                if (IsSearchActive())
                    ExpandNodesForSearch(vars);
                if (vars != null && ApplyCompatibility(vars, treeView) && ApplySearchFilter(vars))
                {
                    treeView.Nodes.Add(vars);
                    if (IsSearchActive())
                        vars.ExpandAll();
                }

                // During a search the first committable node or the None node is selected;
                // otherwise the stored binding is reselected. If neither picks a node, the first
                // top-level node is chosen.
                if (IsSearchActive())
                    treeView.SelectedNode = FindFirstSelectableNode(treeView.Nodes) ?? treeView.Nodes.Cast<TreeNode>().FirstOrDefault();
                else
                    SelectCurrentBinding(treeView, ds, vars);
                if (treeView.SelectedNode == null && treeView.Nodes.Count > 0)
                    treeView.SelectedNode = treeView.Nodes[0];
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Re-selects the node the stored binding points to. For "Orders.OrderID;Orders.Name" it
        /// sets Orders, OrderID and Name into the three fields and selects the Orders node. It then
        /// splits the whole text on '.' into "Orders", "OrderID;Orders" and "Name"; the walk
        /// expands Orders but finds no child named "OrderID;Orders", so the Orders selection stays.
        /// </summary>
        void SelectCurrentBinding(StiTreeView treeView, TreeNode rootDataSources, TreeNode rootVariables)
        {
            string text = StiAppBindingHelper.GetBindingValue(component, this.propName);
            dataSourceNameValue = null;
            valueColumnItem = null;
            labelColumnItem = null;
            // A null binding skips the value/label parsing and is treated below as a single empty
            // part, so the same lookups still run.
            if (text != null)
            {
                if (text.Contains(';'))
                {
                    var partsAll = text.Split(';');
                    if (partsAll.Length > 0)
                    {
                        var str = partsAll[0];
                        // A first part without a dot leaves all three fields null, so the combos
                        // later fall back to their first column.
                        if (str.Contains('.'))
                        {
                            dataSourceNameValue = str.Split('.')[0];
                            valueColumnItem = str.Split('.')[1];
                        }
                    }

                    if (partsAll.Length > 1)
                    {
                        var str = partsAll[1];
                        if (str.Contains('.'))
                            labelColumnItem = str.Split('.')[1];
                    }

                    if (!string.IsNullOrEmpty(dataSourceNameValue) && rootDataSources != null)
                        SelectDataSourceNode(new string[] { dataSourceNameValue }, 0, rootDataSources.Nodes, treeView);
                }
            }
            // A plain path such as "Orders.Customer.Name" is walked level by level, matching
            // relation nodes by their source name.
            string[] strs = text?.Split('.') ?? new string[] { string.Empty };
            if (rootDataSources != null)
                SelectDataSourceNode(strs, 0, rootDataSources.Nodes, treeView);
            // Variables are searched only when no data source node was selected and the binding
            // has no dot, because variable paths are single names.
            if (treeView.SelectedNode == null && rootVariables != null && strs.Length == 1)
                SelectVariableNode(strs[0], rootVariables.Nodes, treeView);
        }

        /// <summary>
        /// Maps one dotted path to a variable, data source or column, or null when any step fails.
        /// A single name prefers a variable over a data source. "Orders.Customers.Name" resolves
        /// Orders, then the parent data source through relation "Customers", then that source's
        /// column "Name".
        /// </summary>
        object ResolveBindingTarget(string bindingValue)
        {
            if (string.IsNullOrWhiteSpace(bindingValue) || component?.Report?.Dictionary == null)
                return null;

            string text = bindingValue.Trim();
            string[] strs = text.Split('.');
            if (strs.Length == 0)
                return null;

            var variable = component.Report.Dictionary.Variables[strs[0]];
            if (variable != null && strs.Length == 1)
                return variable;

            var dataSource = component.Report.Dictionary.DataSources[strs[0]];
            if (dataSource == null) 
                return null;

            if (strs.Length == 1)
                return dataSource;

            // Two parts need no relation walk: the second part is looked up directly as a column
            // of the data source.
            if (strs.Length == 2)
                return dataSource.Columns[strs[1]];

            StiDataSource parent = dataSource;
            // Each middle part is a relation name leading to a parent data source; the last part
            // is always the column.
            for (int index = 1; index < strs.Length - 1; index++)
            {
                parent = parent?.GetParentDataSource(strs[index], true);
                if (parent == null)
                    return null;
            }

            return parent.Columns[strs[strs.Length - 1]];
        }

        /// <summary>
        /// Post-order pass that records each node's compatibility, grays or removes children, and
        /// returns whether the node should stay. It walks backwards so that RemoveAt does not shift
        /// children still to be visited.
        /// </summary>
        bool ApplyCompatibility(TreeNode node, StiTreeView treeView)
        {
            if (!IsBindingCompatibilityFilterEnabled())
                return true;

            bool directCompatibility = IsDirectCompatible(node);
            bool hasCompatibleChildren = false;
            for (int index = node.Nodes.Count - 1; index >= 0; index--)
            {
                var child = node.Nodes[index];
                // A "Loading" placeholder stands for children not yet built. It keeps the parent
                // only when the parent is directly compatible, and is never removed, so expanding
                // can still load the real children.
                if (IsLoadingNode(child))
                {
                    if (directCompatibility)
                        hasCompatibleChildren = true;
                    continue;
                }

                if (!ApplyCompatibility(child, treeView))
                {
                    node.Nodes.RemoveAt(index);
                    continue;
                }

                if (nodeCompatibility.TryGetValue(child, out bool childCompatibility) && childCompatibility)
                    hasCompatibleChildren = true;
            }

            // For example, the DataSources root has a null tag and is not directly compatible, so
            // it survives only if some data source below it is compatible, or when incompatible
            // types are shown grayed.
            bool compatibility = directCompatibility || hasCompatibleChildren;
            nodeDirectCompatibility[node] = directCompatibility;
            nodeCompatibility[node] = compatibility;
            UpdateNodeAppearance(node, treeView, compatibility);
            return showIncompatibleTypes || compatibility;
        }

        /// <summary>
        /// Records the ungrayed keys on first sight, then either grays the text and icons or
        /// restores them. Graying applies only to nodes kept while incompatible types are shown;
        /// Color.Empty returns the node to the tree's own color.
        /// </summary>
        void UpdateNodeAppearance(TreeNode node, StiTreeView treeView, bool compatibility)
        {
            if (!nodeImageKeys.ContainsKey(node))
                nodeImageKeys[node] = node.ImageKey;
            if (!nodeSelectedImageKeys.ContainsKey(node))
                nodeSelectedImageKeys[node] = node.SelectedImageKey;

            bool gray = showIncompatibleTypes && !compatibility;
            node.ForeColor = gray ? SystemColors.GrayText : Color.Empty;
            node.ImageKey = gray ? GetGrayImageKey(treeView, nodeImageKeys[node]) : nodeImageKeys[node];
            node.SelectedImageKey = gray ? GetGrayImageKey(treeView, nodeSelectedImageKeys[node]) : nodeSelectedImageKeys[node];
        }

        const string GrayImageSuffix = ".Gray";
        /// <summary>
        /// Returns the key of a grayscale copy of an icon, creating it in the tree's image list on
        /// first use under the key plus ".Gray". An empty key, or a key with no source image in
        /// StiDataImages, is returned unchanged.
        /// </summary>
        string GetGrayImageKey(StiTreeView treeView, string imageKey)
        {
            if (string.IsNullOrEmpty(imageKey))
                return imageKey;

            string grayImageKey = imageKey + GrayImageSuffix;
            if (treeView.ImageList.Images.ContainsKey(grayImageKey))
                return grayImageKey;

            var image = StiDataImages.Get(imageKey);
            if (image == null)
                return imageKey;

            // The image is copied into a temporary bitmap that is disposed after conversion; only
            // the grayscale result is added to the list.
            using (var bmp = new Bitmap(image))
                treeView.ImageList.Images.Add(grayImageKey, StiImageUtils.ConvertToGrayscale(bmp));

            return grayImageKey;
        }

        /// <summary>
        /// Returns null when there is no dictionary or no data sources. Otherwise dataBuilder
        /// builds the nodes into a throwaway TreeView and they are moved under a new DataSources
        /// node.
        /// </summary>
        TreeNode BuildDataSources(bool dataSourcesOnly = false)
        {
            var dict = component?.Report?.Dictionary;
            if (dict == null || dict.DataSources.Count == 0)
                return null;

            var nodes = new TreeView();
            dataBuilder.Build(nodes.Nodes, dict, true, false, dataSourcesOnly);

            var res = new TreeNode(Loc.GetMain("DataSources"));
            res.ImageKey = res.SelectedImageKey = "DataSource";

            var list = nodes.Nodes.Cast<TreeNode>().ToArray();
            // The nodes are cleared from the temporary tree before AddRange, because a WinForms
            // TreeNode cannot belong to two collections at once.
            nodes.Nodes.Clear();
            res.Nodes.AddRange(list);

            return res;
        }

        /// <summary>
        /// Returns null when there are no variables. The root is a TreeNodeEx tagged with the
        /// string "Variables", and each variable is placed by ExpandedVariables in dictionary
        /// order.
        /// </summary>
        public TreeNode BuildVariables()
        {
            var dict = this.component?.Report?.Dictionary;
            if (dict == null || dict.Variables.Count == 0)
                return null;

            var nodes = new TreeNodeEx(Loc.GetMain("Variables"))
            {
                Tag = "Variables",
                ImageKey = "Variables",
                SelectedImageKey = "Variables"
            };

            // The loop runs over a snapshot because GetCategoryVariable can add category variables
            // to this collection while it runs.
            foreach (StiVariable var in dict.Variables.ToList())
                this.ExpandedVariables(nodes, var);

            return nodes;
        }

        /// <summary>
        /// Finds the category marker variable for a category name and, when none exists, creates
        /// one and adds it to the dictionary, so building the tree can change the report. Callers
        /// reach it only after the dictionary was checked.
        /// </summary>
        StiVariable GetCategoryVariable(string category)
        {
            var dictionary = component?.Report?.Dictionary;
            var catVar = dictionary.Variables.ToList().FirstOrDefault(v => v.Category == category && v.IsCategory);

            if (catVar == null)
            {
                catVar = new StiVariable(category);
                dictionary.Variables.Add(catVar);
            }

            return catVar;
        }

        /// <summary>
        /// Places one variable under the Variables root, or under its category node, creating that
        /// node on first use. Variables hidden by the dictionary restrictions are skipped.
        /// </summary>
        void ExpandedVariables(TreeNode variablesNode, StiVariable variable)
        {
            var dictionary = component?.Report?.Dictionary;
            if (!dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                return;

            TreeNode catNode = null;
            if (variable.Category.Length > 0)
            {
                // Top-level nodes are compared by the category of the variable in their tag; when
                // several match, the last one wins.
                foreach (TreeNode node in variablesNode.Nodes)
                {
                    StiVariable wprkVar = node.Tag as StiVariable;
                    if (wprkVar.Category == variable.Category)
                        catNode = node;
                }

                if (catNode == null)
                {
                    catNode = new TreeNode(variable.Category);
                    catNode.SelectedImageKey = catNode.ImageKey = variable.Inherited ? "LockedCategory" : "Category";
                    // The category node carries a marker variable as its tag. When the variable
                    // itself is the marker, it only creates the node and is not listed as a child.
                    catNode.Tag = variable.IsCategory ? variable : this.GetCategoryVariable(variable.Category);

                    variablesNode.Nodes.Add(catNode);
                    if (variable.IsCategory)
                        return;
                }
            }

            // The alias alone is shown only when both the global option and the designer's
            // UseAliases are on.
            string name = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && dictionary.Report.Designer.UseAliases);
            string imageKey = StiDataImages.GetImageKeyFromVariable(variable);
            if (catNode == null)
                catNode = variablesNode;
            catNode.Nodes.Add(new TreeNode { Text = name, ImageKey = imageKey, SelectedImageKey = imageKey, Tag = variable });
        }

        /// <summary>
        /// Walks one path part per tree level, comparing each node's corrected name, or a
        /// relation's NameInSource, with the part. It descends into the first match only.
        /// </summary>
        protected void SelectDataSourceNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            var sName = strs[index];
            foreach (TreeNode node in nodes)
            {
                string text = node.Text;
                if (node.Tag is StiDataRelation rel)
                    text = rel.NameInSource;

                text = StiNameValidator.CorrectName(text, false);

                if (text == sName)
                {
                    // Stops at a leaf or at the path's last part, so a bare data source name
                    // selects the data source node itself.
                    if (node.Nodes.Count == 0 || index + 1 >= strs.Length)
                    {
                        view.SelectedNode = node;
                        break;
                    }

                    // A collapsed node is expanded and its lazy children are loaded before the
                    // walk descends, since those levels may not exist yet.
                    if (!node.IsExpanded)
                    {
                        node.Expand();
                        if (node is TreeNodeEx nodeEx && node.Tag != null)
                            this.dataBuilder.ExpandedNode(nodeEx, this.includeCalcColumn);
                    }
                    this.SelectDataSourceNode(strs, index + 1, node.Nodes, view);
                    break;
                }
            }
        }

        /// <summary>
        /// The flag is set first so the Closing handler lets the close through. dropDownBinding is
        /// null when the panel is embedded through the parameterless CreateDataBindingPanel, so
        /// only the editor's drop-down closes then.
        /// </summary>
        private void CloseDropDown()
        {
            this.allowDropDownClose = true;
            this.dropDownBinding?.Close();
            this.editor?.CloseDropDown();
        }

        /// <summary>
        /// Depth-first search for a non-category variable by its Name, not its displayed alias. It
        /// stops as soon as any selection exists, so callers call it only while SelectedNode is
        /// null.
        /// </summary>
        protected void SelectVariableNode(string str, TreeNodeCollection nodes, TreeView view)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is StiVariable var && !var.IsCategory && var.Name == str)
                {
                    view.SelectedNode = node;
                    break;
                }

                if (node.Nodes.Count > 0)
                {
                    this.SelectVariableNode(str, node.Nodes, view);
                    if (view.SelectedNode != null)
                        break;
                }
            }
        }

        /// <summary>
        /// Lists every column of the data source in both combos in the same order. The columns
        /// parsed from the stored binding are preselected when present, else the first column.
        /// Selecting another data source without an OrderID column puts its first column into the
        /// value combo.
        /// </summary>
        void FillValueLabelCombos(StiDataSource dataSource)
        {
            if (this.comboBoxValues == null || this.comboBoxLabels == null)
                return;

            this.comboBoxValues.BeginUpdate();
            this.comboBoxLabels.BeginUpdate();
            this.comboBoxValues.Items.Clear();
            this.comboBoxLabels.Items.Clear();

            if (dataSource?.Columns != null)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    string columnName = column.Name;
                    this.comboBoxValues.Items.Add(columnName);
                    this.comboBoxLabels.Items.Add(columnName);
                }
            }

            if (!string.IsNullOrEmpty(this.valueColumnItem) && this.comboBoxValues.Items.Contains(this.valueColumnItem))
                this.comboBoxValues.SelectedItem = this.valueColumnItem;
            else if (this.comboBoxValues.Items.Count > 0)
                this.comboBoxValues.SelectedIndex = 0;

            if (!string.IsNullOrEmpty(this.labelColumnItem) && this.comboBoxLabels.Items.Contains(this.labelColumnItem))
                this.comboBoxLabels.SelectedItem = this.labelColumnItem;
            else if (this.comboBoxLabels.Items.Count > 0)
                this.comboBoxLabels.SelectedIndex = 0;

            this.comboBoxLabels.EndUpdate();
            this.comboBoxValues.EndUpdate();
        }

        /// <summary>
        /// Also resets the selection and text, so each disabled combo paints its hint through
        /// PaintComboBoxItem's empty-index branch.
        /// </summary>
        void ClearValueLabelCombos()
        {
            if (this.comboBoxValues == null || this.comboBoxLabels == null)
                return;

            this.comboBoxValues.Items.Clear();
            this.comboBoxLabels.Items.Clear();
            this.comboBoxValues.SelectedIndex = -1;
            this.comboBoxLabels.SelectedIndex = -1;
            this.comboBoxValues.Text = string.Empty;
            this.comboBoxLabels.Text = string.Empty;
        }

        /// <summary>
        /// The value/label panel exists only in data-sources-only mode. While the compatibility
        /// filter is on, it stays cleared and disabled, so a data source node then yields no
        /// value/label path on commit.
        /// </summary>
        void UpdateValueLabelPanelState(TreeNode node)
        {
            if (this.panelValueLabel == null)
                return;

            if (IsBindingCompatibilityFilterEnabled())
            {
                ClearValueLabelCombos();
                this.panelValueLabel.Enabled = false;
                return;
            }

            if (node?.Tag is StiDataSource dataSource)
            {
                this.FillValueLabelCombos(dataSource);
                this.panelValueLabel.Enabled = true;
            }
            else
            {
                ClearValueLabelCombos();
                this.panelValueLabel.Enabled = false;
            }
        }

        /// <summary>
        /// Whitespace-only text counts as no search, which matches the trimming done in
        /// IsSearchMatch.
        /// </summary>
        bool IsSearchActive()
        {
            return !string.IsNullOrWhiteSpace(this.searchText);
        }

        /// <summary>
        /// Counts visible items until the total passes the threshold: non-category variables
        /// allowed by the restrictions, countable data source columns, and countable business
        /// object columns. Data source and relation nodes themselves are not counted. For example,
        /// 4 variables and 7 columns give 11, which shows the search box.
        /// </summary>
        bool ShouldShowSearch()
        {
            var dictionary = component?.Report?.Dictionary;
            if (dictionary == null)
                return false;

            int count = 0;
            int threshold = StiDataTreeViewBuilder.SearchItemsThreshold;

            foreach (StiVariable variable in dictionary.Variables)
            {
                if (variable.IsCategory)
                    continue;

                if (!dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    continue;

                count++;
                if (count > threshold)
                    return true;
            }

            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (!IsCountableColumn(column, dataSource.Name, dictionary))
                        continue;

                    count++;
                    if (count > threshold)
                        return true;
                }
            }

            foreach (StiBusinessObject businessObject in dictionary.BusinessObjects)
            {
                count += GetVisibleBusinessObjectColumnCount(businessObject, dictionary);
                if (count > threshold)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A column counts only if calculated columns are included or it is not one, the
        /// restrictions allow "Owner.Column", and it is not a business object helper column. Any
        /// name starting with "_ID", "_parentID" or "_Current" is excluded, so "_IDCustomer" is
        /// skipped too.
        /// </summary>
        bool IsCountableColumn(StiDataColumn column, string ownerName, StiDictionary dictionary)
        {
            if (column == null || dictionary == null)
                return false;

            if (column is StiCalcDataColumn && !this.includeCalcColumn)
                return false;

            if (!dictionary.Restrictions.IsAllowShow(ownerName + "." + column.Name, StiDataType.Column))
                return false;

            if (column.DataSource is StiBusinessObjectSource &&
                (StringExt.StartsWithInvariant(column.Name, "_ID") ||
                 StringExt.StartsWithInvariant(column.Name, "_parentID") ||
                 StringExt.StartsWithInvariant(column.Name, "_Current")))
                return false;

            return true;
        }

        /// <summary>
        /// Counts countable columns of a business object and its children recursively, returning
        /// early once the count passes the threshold. The result can therefore be partial and is
        /// only meaningful for the greater-than-threshold test in ShouldShowSearch.
        /// </summary>
        int GetVisibleBusinessObjectColumnCount(StiBusinessObject businessObject, StiDictionary dictionary)
        {
            int count = 0;
            int threshold = StiDataTreeViewBuilder.SearchItemsThreshold;

            if (businessObject == null || dictionary == null)
                return count;

            foreach (StiDataColumn column in businessObject.Columns)
            {
                if (!IsCountableColumn(column, businessObject.Name, dictionary))
                    continue;

                count++;
                if (count > threshold)
                    return count;
            }

            foreach (StiBusinessObject child in businessObject.BusinessObjects)
            {
                count += GetVisibleBusinessObjectColumnCount(child, dictionary);
                if (count > threshold)
                    return count;
            }

            return count;
        }

        /// <summary>
        /// Loads the lazy children of every TreeNodeEx with a tag and then recurses into the new
        /// children, so the search sees the whole subtree, including relation chains.
        /// </summary>
        void ExpandNodesForSearch(TreeNode node)
        {
            if (!this.IsSearchActive() || node == null)
                return;

            if (node is TreeNodeEx nodeEx && node.Tag != null)
                this.dataBuilder.ExpandedNode(nodeEx, this.includeCalcColumn);

            foreach (TreeNode child in node.Nodes)
                this.ExpandNodesForSearch(child);
        }

        /// <summary>
        /// Post-order prune: a node stays if it matches or keeps any child. Children are filtered
        /// even under a matching node, so searching "ord" keeps an Orders data source but drops its
        /// non-matching columns.
        /// </summary>
        bool ApplySearchFilter(TreeNode node)
        {
            if (!this.IsSearchActive() || node == null)
                return true;

            bool hasVisibleChildren = false;
            for (int index = node.Nodes.Count - 1; index >= 0; index--)
            {
                TreeNode child = node.Nodes[index];
                if (!this.ApplySearchFilter(child))
                {
                    node.Nodes.RemoveAt(index);
                    continue;
                }

                hasVisibleChildren = true;
            }

            return hasVisibleChildren || this.IsSearchMatch(node);
        }

        /// <summary>
        /// Case-insensitive substring test, first on the displayed text and then on the names in
        /// the tag. A variable shown by alias as "Start Date" but named "StartDate" still matches
        /// "startd" through its Name. Nodes with other tags or no tag match only by their text.
        /// </summary>
        bool IsSearchMatch(TreeNode node)
        {
            if (node == null)
                return false;

            string search = this.searchText?.Trim();
            if (string.IsNullOrEmpty(search))
                return true;

            var comparison = StringComparison.InvariantCultureIgnoreCase;
            if (!string.IsNullOrEmpty(node.Text) && node.Text.IndexOf(search, comparison) >= 0)
                return true;

            if (node.Tag is StiDataSource dataSource)
                return dataSource.Name.IndexOf(search, comparison) >= 0;

            if (node.Tag is StiDataColumn column)
                return column.Name.IndexOf(search, comparison) >= 0;

            if (node.Tag is StiDataRelation relation)
                return  (!string.IsNullOrEmpty(relation.Name) && relation.Name.IndexOf(search, comparison) >= 0) ||
                        (!string.IsNullOrEmpty(relation.NameInSource) && relation.NameInSource.IndexOf(search, comparison) >= 0);

            if (node.Tag is StiVariable variable)
                return (!string.IsNullOrEmpty(variable.Name) && variable.Name.IndexOf(search, comparison) >= 0) ||
                       (!string.IsNullOrEmpty(variable.Category) && variable.Category.IndexOf(search, comparison) >= 0);

            return false;
        }

        /// <summary>
        /// Pre-order search for the first node a commit can use, or the None node. Group, category
        /// and relation nodes are passed over in favour of their descendants.
        /// </summary>
        TreeNode FindFirstSelectableNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is StiDataColumn ||
                    node.Tag is StiVariable ||
                    node.Tag is StiDataSource ||
                    node.ImageKey == "Close")
                    return node;

                var result = this.FindFirstSelectableNode(node.Nodes);
                if (result != null)
                    return result;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Embedded use: no border, a Remove button, and no popup of its own, so CloseDropDown
        /// reaches only the editor.
        /// </summary>
        internal StiPanel CreateDataBindingPanel() => CreateDataBindingPanel(false, true);

        /// <summary>
        /// Assembles the panel. WinForms docks the last added control first, so the header sits
        /// above the search panel, the toolbar is lowest with the group line above it, and the tree
        /// fills the space that remains.
        /// </summary>
        private StiPanel CreateDataBindingPanel(bool allowDrawBorder, bool createRemoveButton)
        {
            dataBuilder = new StiDataBuilder();
            var res = new StiPanel
            {
                Size = new Size(StiPopupConsts.PopupWidth, StiPopupConsts.PopupHeight),
                AllowDrawBorder = allowDrawBorder,
                BackFill = StiFill.Popup,
                Padding = new Padding(Base.StiScale.I8),
            };

            var tree = this.CreateDataTreeView(this.dataSourcesOnly, true);
            tree.Dock = DockStyle.Fill;
            res.Controls.Add(tree);

            // The field is reset when no search box is made, so the focus timer and the Down-key
            // handling fall back to the tree.
            if (ShouldShowSearch())
                res.Controls.Add(this.CreateSearchPanel());
            else
                this.searchBox = null;

            if (this.dataSourcesOnly)
            {
                this.panelValueLabel = this.CreateValueLabelPanel();
                res.Controls.Add(panelValueLabel);
                // Called explicitly because the tree's AfterSelect handler was not attached during
                // the initial fill.
                UpdateValueLabelPanelState(tree.SelectedNode);
            }

            if (IsBindingCompatibilityFilterEnabled())
                res.Controls.Add(this.CreateShowIncompatibleTypesCheckBox(tree));

            res.Controls.Add(CreateHeader());
            res.Controls.Add(CreateGroupLine());
            res.Controls.Add(CreateToolbar(tree, createRemoveButton));

            // Deferred focus, as in ProcessBindData, so in that path two such timers run and both
            // focus the same control.
            var timer = new System.Windows.Forms.Timer
            {
                Interval = 200
            };

            timer.Tick += new EventHandler((a, b) =>
            {
                timer.Stop();
                timer.Dispose();
                ((Control)searchBox ?? tree).Focus();
            });

            timer.Start();

            return res;
        }

        private Control CreateSearchPanel()
        {
            // Text is restored from searchText before TextChanged is hooked, so a rebuilt panel
            // keeps an earlier search without a second refill.
            this.searchBox = new StiSearchBox
            {
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = StiUX.ItemBackground,
                FixedHeight = false,
                Height = Base.StiScale.I(24),
                Dock = DockStyle.Fill,
                Text = searchText
            };
            // Each keystroke sets searchText and rebuilds the whole tree.
            this.searchBox.TextChanged += this.SearchBox_TextChanged;
            this.searchBox.KeyDown += this.SearchBox_KeyDown;

            var searchPanel = new Panel
            {
                BackColor = StiUX.ItemBackground,
                Dock = DockStyle.Top,
                Height = Base.StiScale.I(30),
                Padding = new Padding(Base.StiScale.I4),
                BorderStyle = BorderStyle.None
            };
            searchPanel.Controls.Add(this.searchBox);

            return searchPanel;
        }

        static StiHeaderPanel CreateHeader()
        {
            return new StiHeaderPanel
            {
                Dock = DockStyle.Top,
                Height = Base.StiScale.I(32),
                Text = Loc.GetMain("DataBinding"),
                BackFill = StiFill.BandHeader
            };
        }

        /// <summary>
        /// Builds the Values and Labels rows, which start disabled until a data source node is
        /// selected. Top-docked children are added bottom-up, so the group line ends up topmost,
        /// then Values, the spacer, and Labels.
        /// </summary>
        StiPanel CreateValueLabelPanel()
        {
            var pnlVal = new StiPanel
            {
                Dock = DockStyle.Bottom,
                Height = Base.StiScale.I(90),
                BackFill = StiFill.Popup,
                Enabled = false
            };
            // Both labels share this width so that the two combos line up.
            int labelWidth = (Base.StiScale.I(140));

            var pnlLabel = new StiPanel
            {
                Height = StiUX.DefaultBoxHeight,
                Dock = DockStyle.Top,
                BackFill = StiFill.BandHeader
            };
            // Drop-down lists are owner-drawn through PaintComboBoxItem so that an empty disabled
            // combo can show its hint.
            this.comboBoxLabels = new StiComboBox { DrawMode = DrawMode.OwnerDrawFixed, DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBoxLabels.Dock = DockStyle.Fill;
            this.comboBoxLabels.Hint = Loc.Get("FormTitles", "DataSourceSelectForm");
            this.comboBoxLabels.ShowTextInDisabled = true;
            this.comboBoxLabels.DrawItem += this.ComboBoxLabels_DrawItem;
            this.comboBoxLabels.KeyDown += PopupControl_KeyDown;
            pnlLabel.Controls.Add(comboBoxLabels);

            var lblLabel = new StiLabel
            {
                Text = Loc.GetMain("Labels"),
                AutoSize = false,
                Width = labelWidth,
                TextAlign = ContentAlignment.MiddleLeft,
                BackFill = StiFill.Popup,
                Dock = DockStyle.Left
            };
            pnlLabel.Controls.Add(lblLabel);
            pnlVal.Controls.Add(pnlLabel);

            pnlVal.Controls.Add(new StiPanel
            {
                Dock = DockStyle.Top,
                Height = Base.StiScale.I8,
                BackFill = StiFill.BandHeader
            });

            var pnlValue = new StiPanel
            {
                Height = StiUX.DefaultBoxHeight,
                Dock = DockStyle.Top,
                BackFill = StiFill.BandHeader
            };
            this.comboBoxValues = new StiComboBox { DrawMode = DrawMode.OwnerDrawFixed, DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBoxValues.Dock = DockStyle.Fill;
            this.comboBoxValues.Hint = Loc.Get("FormTitles", "DataSourceSelectForm");
            this.comboBoxValues.ShowTextInDisabled = true;
            this.comboBoxValues.DrawItem += this.ComboBoxValues_DrawItem;
            this.comboBoxValues.KeyDown += PopupControl_KeyDown;
            pnlValue.Controls.Add(comboBoxValues);

            var lblValue = new StiLabel
            {
                Text = Loc.GetMain("Values"),
                AutoSize = false,
                Width = labelWidth,
                TextAlign = ContentAlignment.MiddleLeft,
                BackFill = StiFill.Popup,
                Dock = DockStyle.Left
            };
            pnlValue.Controls.Add(lblValue);
            pnlVal.Controls.Add(pnlValue);

            var lineValue = CreateGroupLine();
            lineValue.Dock = DockStyle.Top;
            lineValue.Height = Base.StiScale.I(24);
            lineValue.BackFill = StiFill.BandHeader;
            pnlVal.Controls.Add(lineValue);

            // The initial height of 90 is replaced by the group line plus both box rows plus 12
            // scaled pixels, so it follows the box height of the current scale.
            pnlVal.Height = lineValue.Height + pnlValue.Height + pnlLabel.Height + Base.StiScale.I12;

            return pnlVal;
        }

        /// <summary>
        /// Docked to the bottom by default; CreateValueLabelPanel re-docks its copy to the top.
        /// </summary>
        private static StiGroupLine CreateGroupLine()
        {
            return new StiGroupLine
            {
                Dock = DockStyle.Bottom,
                Height = Base.StiScale.I16,
                LinePosition = StiLinePosition.Center,
                BackFill = StiFill.Popup
            };
        }

        /// <summary>
        /// Remove docks left; Ok, the spacer and Cancel dock right in that order, so Cancel is
        /// rightmost and Ok sits left of the spacer.
        /// </summary>
        private StiToolBar CreateToolbar(StiTreeView treeView, bool createRemoveButton = false)
        {
            var pnlButtons = new StiToolBar
            {
                LeftMargin = -4,
                RightMargin = -4,
                Dock = DockStyle.Bottom,
                BackFill = StiFill.Popup
            };

            if (createRemoveButton)
            {
                var btnRemove = new StiButton
                {
                    Text = Loc.Get("Buttons", "Remove"),
                    AutoWidth = true,
                    Dock = DockStyle.Left,
                    BackgroundFill = StiFill.Popup
                };
                btnRemove.Click += (a, b) =>
                {
                    // Removes the binding and refreshes the component's property descriptors so a
                    // property grid shows the change. Unlike a commit, the report designer is not
                    // refreshed.
                    StiAppBindingHelper.RemoveBinding(component, propName);
                    TypeDescriptor.Refresh(component);
                    this.CloseDropDown();
                };
                pnlButtons.Controls.Add(btnRemove);
            }

            var btnOk = new StiButton
            {
                Text = Loc.Get("Buttons", "Ok"),
                AutoWidth = true,
                MinAutoWidth = Base.StiScale.I(40),
                IsDefaultState = true,
                Dock = DockStyle.Right,
                BackgroundFill = StiFill.Popup
            };
            btnOk.Click += (a, b) =>
            {
                // Ok reuses the double-click handler with the tree as sender, so both commit
                // through the same checks.
                TreeView_DoubleClick(treeView, EventArgs.Empty);
            };
            pnlButtons.Controls.Add(btnOk);

            var pnlSpaces = new StiToolButton
            {
                Width = Base.StiScale.I8,
                Dock = DockStyle.Right,
                Size = new Size(16, 52),
                Style = StiToolBarButtonStyle.Separator
            };
            pnlButtons.Controls.Add(pnlSpaces);

            var btnCancel = new StiButton
            {
                Text = Loc.Get("Buttons", "Cancel"),
                AutoWidth = true,
                MinAutoWidth = Base.StiScale.I(40),
                Dock = DockStyle.Right,
                BackgroundFill = StiFill.Popup
            };
            btnCancel.Click += (a, b) => { this.CloseDropDown(); };
            pnlButtons.Controls.Add(btnCancel);

            return pnlButtons;
        }

        #region Helper Methods
        /// <summary>
        /// The box starts in the state chosen when the tree was first built. Each toggle rebuilds
        /// the tree, and StiNodesMemory saves and restores the expanded nodes around the rebuild
        /// because FillTreeView discards every node.
        /// </summary>
        CheckBox CreateShowIncompatibleTypesCheckBox(StiTreeView treeView)
        {
            var checkBox = new CheckBox
            {
                Dock = DockStyle.Bottom,
                Height = StiUX.DefaultBoxHeight,
                Text = Loc.GetReport("ShowIncompatibleTypes"),
                Checked = this.showIncompatibleTypes,
                BackColor = Color.Transparent,
                ForeColor = StiUX.PropertyGridForeground
            };
            checkBox.CheckedChanged += new EventHandler((a, b) =>
            {
                showIncompatibleTypes = checkBox.Checked;
                var mem = new StiNodesMemory(true);
                mem.SaveExpNodes(treeView);
                FillTreeView(treeView);
                mem.LoadExpNodes(treeView, true);
            });
            checkBox.KeyDown += PopupControl_KeyDown;

            return checkBox;
        }

        /// <summary>
        /// Resolves each ';'-separated part of the stored binding; any part that resolves to an
        /// incompatible target makes the result true. Parts that do not resolve are ignored, and an
        /// empty binding is never incompatible.
        /// </summary>
        bool IsCurrentBindingIncompatible()
        {
            string bindingValue = StiAppBindingHelper.GetBindingValue(component, this.propName);
            if (string.IsNullOrWhiteSpace(bindingValue))
                return false;

            var pairs = bindingValue.Split(';');
            foreach (string pair in pairs)
            {
                object target = this.ResolveBindingTarget(pair);
                if (target != null && !IsBindingTargetCompatible(target))
                    return true;
            }

            return false;
        }

        bool IsBindingTargetCompatible(object target)
        {
            if (target == null || !IsBindingCompatibilityFilterEnabled())
                return true;

            // A data source counts as compatible when at least one of its columns is.
            if (target is StiDataSource dataSource)
                return dataSource.Columns.Cast<StiDataColumn>().Any(column => IsBindingValueCompatible(column));

            return IsBindingValueCompatible(target);
        }

        /// <summary>
        /// Uses direct compatibility, so a node kept only for its compatible children, such as a
        /// relation group or the DataSources root, cannot be committed. A node with no cache entry
        /// is refused, while showing incompatible types allows any node.
        /// </summary>
        bool IsSelectedNodeCompatible(TreeNode node)
        {
            if (node == null || !IsBindingCompatibilityFilterEnabled())
                return true;

            if (showIncompatibleTypes)
                return true;

            return nodeDirectCompatibility.TryGetValue(node, out bool compatibility) && compatibility;
        }

        /// <summary>
        /// With no provider, the filter is off.
        /// </summary>
        bool IsBindingCompatibilityFilterEnabled()
        {
            return compatibilityProvider != null && compatibilityProvider.IsBindingCompatibilityFilterEnabled();
        }

        /// <summary>
        /// With no provider, every value is compatible.
        /// </summary>
        bool IsBindingValueCompatible(object value)
        {
            return compatibilityProvider == null || compatibilityProvider.IsBindingValueCompatible(value);
        }

        /// <summary>
        /// Matches the placeholder child left under nodes whose real children have not been loaded:
        /// no tag and the text "Loading".
        /// </summary>
        private static bool IsLoadingNode(TreeNode node)
        {
            return node != null && node.Tag == null && node.Text == "Loading";
        }

        /// <summary>
        /// The None node is always compatible. A node with no tag never is. A data source needs one
        /// compatible column. Tags that are not bind targets, such as relations, categories or the
        /// Variables root string, pass, and only columns and non-category variables are asked of
        /// the provider.
        /// </summary>
        bool IsDirectCompatible(TreeNode node)
        {
            if (!IsBindingCompatibilityFilterEnabled() || node == null)
                return true;

            if (node.ImageKey == "Close")
                return true;

            object tag = node.Tag;
            if (tag == null)
                return false;

            if (tag is StiDataSource dataSource)
                return dataSource.Columns.Cast<StiDataColumn>().Any(column => IsBindingValueCompatible(column));

            if (!IsCompatibilityTarget(tag))
                return true;

            return IsBindingValueCompatible(tag);
        }

        private static bool IsCompatibilityTarget(object tag)
        {
            if (tag is StiDataColumn)
                return true;

            return tag is StiVariable variable && !variable.IsCategory;
        }

        /// <summary>
        /// Creates a borderless tree using the data image list, 300 scaled pixels wide, holding a
        /// single None node that FillTreeView later replaces.
        /// </summary>
        internal static StiTreeView CreateDataTreeView(IWindowsFormsEditorService service, bool hideSelection = true)
        {
            int height = CalculateTreeViewHeight(service);
            var tree = new StiTreeView
            {
                Width = StiScaleUI.YYI(300),
                Height = height,
                ImageList = StiDataImages.Images,
                BorderStyle = BorderStyle.None,
                HideSelection = hideSelection
            };
            var root = new TreeNode(Loc.GetEnum("DialogResultNone"));
            root.ImageKey = root.SelectedImageKey = "Close";
            tree.Nodes.Add(root);

            return tree;
        }

        /// <summary>
        /// Starts at 300 scaled pixels. When the editor service is a control inside a form and half
        /// the screen's working area is under 500 scaled pixels, half the area is used instead. A
        /// 900-pixel working area at scale 1 gives 450; a 1400-pixel one keeps 300.
        /// </summary>
        internal static int CalculateTreeViewHeight(IWindowsFormsEditorService service)
        {
            int height = StiScaleUI.YYI(300);
            if (service is Control control)
            {
                if (control.TopLevelControl is Form form)
                {
                    var screen = Screen.FromControl(form);
                    int maxHeight = screen.WorkingArea.Height / 2;
                    if (maxHeight < StiScaleUI.YYI(500))
                        height = maxHeight;
                }
            }

            return height;
        }

        /// <summary>
        /// Paints the background for every item. Index -1 means no item, and then only a disabled
        /// combo with a hint draws that hint in gray; otherwise the item's text is drawn.
        /// </summary>
        private static void PaintComboBoxItem(DrawItemEventArgs e, StiComboBox comboBox)
        {
            Rectangle bounds = e.Bounds;
            Graphics g = e.Graphics;

            comboBox.PaintItemBackground(g, e.State, bounds);

            if (e.Index == -1)
            {
                if (!comboBox.Enabled && !string.IsNullOrEmpty(comboBox.Hint))
                    TextRenderer.DrawText(g, comboBox.Hint, comboBox.Font, bounds, SystemColors.GrayText,
                        comboBox.BackColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            else
            {
                comboBox.PaintItemText(e, bounds, comboBox.Items[e.Index] as string ?? string.Empty);
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Every close that does not come through CloseDropDown is cancelled.
        /// </summary>
        private void DropDownBinding_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (!allowDropDownClose)
                e.Cancel = true;
        }

        /// <summary>
        /// Escape on the tree, the combos, the checkbox or the search box closes the popup without
        /// committing, and the key press is swallowed.
        /// </summary>
        private void PopupControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;

            CloseDropDown();
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Refills without saving expansion; during a search FillTreeView expands every remaining
        /// node anyway.
        /// </summary>
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            searchText = searchBox?.Text;
            if (this.treeViewBinding != null)
                FillTreeView(this.treeViewBinding);
        }

        /// <summary>
        /// Down moves focus from the search box into the tree; every other key falls through to the
        /// Escape handling.
        /// </summary>
        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.treeViewBinding?.Focus();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            this.PopupControl_KeyDown(sender, e);
        }

        private void ComboBoxValues_DrawItem(object sender, DrawItemEventArgs e)
        {
            PaintComboBoxItem(e, this.comboBoxValues);
        }

        private void ComboBoxLabels_DrawItem(object sender, DrawItemEventArgs e)
        {
            PaintComboBoxItem(e, this.comboBoxLabels);
        }

        /// <summary>
        /// Loads a lazy node's children before it expands, then reruns the compatibility pass on
        /// that node so the new children are pruned or grayed and gain cache entries. The result of
        /// that pass is ignored, so the node being expanded stays.
        /// </summary>
        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node is TreeNodeEx nodeEx && e.Node.Tag != null)
            {
                this.dataBuilder.ExpandedNode(nodeEx, this.includeCalcColumn);
                if (sender is StiTreeView tree && IsBindingCompatibilityFilterEnabled())
                    this.ApplyCompatibility(e.Node, tree);
            }
        }

        /// <summary>
        /// Commits the selected node. A column gives its full column path and a variable gives its
        /// name. A data source with combos gives "DS.Value;DS.Label", or only "DS.Value" when no
        /// label is chosen. A variable category commits nothing. Any other node that yields no
        /// path, such as the None node, removes the binding instead.
        /// </summary>
        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            var treeview = sender as TreeView;
            // With the filter on and incompatible types hidden, a node that is not directly
            // compatible commits nothing and leaves the popup open.
            if (treeview.SelectedNode == null || !IsSelectedNodeCompatible(treeview.SelectedNode))
                return;

            string path = null;
            if (treeview.SelectedNode.Tag is StiDataColumn)
                path = StiDataBuilder.GetColumnPathFromNode(treeview.SelectedNode, true, false);

            if (treeview.SelectedNode.Tag is StiVariable var)
            {
                if (var.IsCategory)
                    return;
                path = var.Name;
            }

            // Combos exist only in data-sources-only mode, so elsewhere a data source node yields
            // no path. With value OrderID and label Name on Orders the path is
            // "Orders.OrderID;Orders.Name".
            if (treeview.SelectedNode.Tag is StiDataSource dataSource && this.comboBoxValues != null && this.comboBoxLabels != null)
            {
                string valueColumn = this.comboBoxValues.SelectedItem as string;
                string labelColumn = this.comboBoxLabels.SelectedItem as string;
                if (!string.IsNullOrEmpty(valueColumn) && !string.IsNullOrEmpty(labelColumn))
                    path = $"{dataSource.Name}.{valueColumn};{dataSource.Name}.{labelColumn}";
                else if (!string.IsNullOrEmpty(valueColumn))
                    path = $"{dataSource.Name}.{valueColumn}";
            }

            if (path != null)
            {
                StiAppBindingHelper.SetBinding(this.component, propName, path);
                // The designer is refreshed so report components show the new binding before the
                // property grid is refreshed.
                this.component?.Report?.Designer?.Refresh();
                TypeDescriptor.Refresh(this.component);
            } else
            {
                StiAppBindingHelper.RemoveBinding(component, propName);
                TypeDescriptor.Refresh(this.component);
            }

            this.CloseDropDown();
        }

        /// <summary>
        /// Keeps the value/label combos in step with the selected node.
        /// </summary>
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.UpdateValueLabelPanelState(e.Node);
        }
        #endregion
    }
}
