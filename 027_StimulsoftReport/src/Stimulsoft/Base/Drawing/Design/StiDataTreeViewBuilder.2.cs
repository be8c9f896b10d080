/*
 * Shows a data-binding picker for one property of a report component: a tree holding a None entry,
 * the dictionary's data sources and its variables, plus an optional search box, a value/label pair
 * of combo boxes for binding a whole data source, and, when a compatibility provider enables it, a
 * checkbox to show incompatible types. Building a panel creates the tree, and FillTreeView
 * rebuilds every node, loads lazy children for search, prunes or grays nodes by compatibility,
 * filters by search text and then reselects the current binding. Search typing and the checkbox
 * both call FillTreeView again, which first clears the per-node caches for compatibility and
 * original image keys. Double-click or OK turns the selected node into a path stored through
 * StiAppBindingHelper, Remove deletes the binding, and every exit goes through CloseDropDown. The
 * data builder must exist before the tree is filled, and the hosting popup stays open until
 * CloseDropDown sets the flag that its Closing handler checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using StiPanel = Stimulsoft.Controls.StiPanel;

namespace Stimulsoft.Base.Drawing.Design
{
    internal class StiDataTreeViewBuilder
    {
        #region Fields

        /// <summary>
        /// Builds the data source subtrees and loads the children of lazily filled nodes; a fresh
        /// instance is created each time a panel is built, before the tree is filled.
        /// </summary>
        private StiDataBuilder dataBuilder;
        /// <summary>
        /// Set only by CloseDropDown; until then DropDownBinding_Closing cancels every close
        /// request of the popup.
        /// </summary>
        private bool allowDropDownClose;
        /// <summary>
        /// Passed to the data builder by FillTreeView when it builds the data sources subtree.
        /// </summary>
        private bool dataSourcesOnlyMode;
        /// <summary>
        /// When true and no search is active, FillTreeView expands the data sources root after
        /// adding it.
        /// </summary>
        private bool openDataSourcesMode;
        /// <summary>
        /// When true, incompatible nodes stay in the tree but are grayed out instead of being
        /// removed, and any node may be committed. Set by the checkbox, or forced on at tree
        /// creation when the existing binding is itself incompatible, so that binding can still be
        /// found and selected.
        /// </summary>
        private bool showIncompatibleTypes;
        private readonly bool includeCalcColumn;
        /// <summary>
        /// The three fields below are parsed from a "Source.Value;Source.Label" binding by
        /// SelectCurrentBinding and used by FillValueLabelCombos to preselect both combos.
        /// </summary>
        private string dataSourceNameValue;
        private string valueColumnItem;
        private string labelColumnItem;
        private string propName;
        /// <summary>
        /// Current search filter; null or whitespace means no search is active.
        /// </summary>
        private string searchText;
        private readonly StiComponent component;
        private ToolStripDropDown dropDownBinding;
        private readonly IWindowsFormsEditorService editor;
        private StiPanel panelValueLabel;
        private StiSearchBox searchBox;
        private StiComboBox comboBoxValues;
        private StiComboBox comboBoxLabels;
        private StiTreeView treeViewBinding;
        private readonly IStiBindingValueCompatibilityProvider compatibilityProvider;
        /// <summary>
        /// Whether each node's own tag is compatible; IsSelectedNodeCompatible uses it so only
        /// directly compatible nodes can be committed while incompatible types are hidden.
        /// </summary>
        private readonly Dictionary<TreeNode, bool> nodeDirectCompatibility = new Dictionary<TreeNode, bool>();
        /// <summary>
        /// Whether a node is compatible itself or through at least one compatible descendant; this
        /// decides whether the node is grayed out.
        /// </summary>
        private readonly Dictionary<TreeNode, bool> nodeCompatibility = new Dictionary<TreeNode, bool>();
        /// <summary>
        /// Original image keys, recorded the first time a node is restyled, so UpdateNodeAppearance
        /// can swap back from a gray key when the node no longer needs graying.
        /// </summary>
        private readonly Dictionary<TreeNode, string> nodeImageKeys = new Dictionary<TreeNode, string>();
        private readonly Dictionary<TreeNode, string> nodeSelectedImageKeys = new Dictionary<TreeNode, string>();
        /// <summary>
        /// Appended to an image key to name the grayscale copy stored in the tree's ImageList.
        /// </summary>
        private const string GrayImageSuffix = ".Gray";
        /// <summary>
        /// The search box is shown only once more than this many visible items are counted, that is
        /// from the eleventh item on.
        /// </summary>
        private const int SearchItemsThreshold = 10;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Opens the popup at the control's top-left corner in screen coordinates, with a Remove
        /// button in the toolbar.
        /// </summary>
        internal void ProcessEditDataBinding(Control control)
        {
            Point point = control.PointToScreen(Point.Empty);
            ProcessBindData(point, true);
        }

        internal void ProcessBindData(Point location, bool createRemoveButton = false)
        {
            // Created before the panel so the data builder is ready when the tree is filled.
            this.dataBuilder = new StiDataBuilder();

            // Closes the editor service's own drop-down first, so only the binding popup remains
            // open.
            this.editor.CloseDropDown();
            var panelBinding = CreateDataBindingPanel(allowDrawBorder: true, createRemoveButton);
            // The tree is looked up again from the panel only to serve as the focus target when no
            // search box exists.
            var treeView = panelBinding.Controls.OfType<StiTreeView>().FirstOrDefault();
            var hostBinding = new ToolStripControlHost(panelBinding)
            {
                Margin = Padding.Empty,
                Padding = Padding.Empty,
                AutoSize = false
            };

            this.dropDownBinding = new ToolStripDropDown();
            this.dropDownBinding.Padding = Padding.Empty;
            // With AutoClose off the popup does not close on outside clicks; it closes only
            // through CloseDropDown.
            this.dropDownBinding.AutoClose = false;
            this.dropDownBinding.Closing += DropDownBinding_Closing;
            this.dropDownBinding.Items.Add(hostBinding);
            this.dropDownBinding.Show(location.X, location.Y);
            // One-shot 200 ms timer that moves focus after the popup has been shown; it stops and
            // disposes itself on its first tick and focuses the search box when one exists,
            // otherwise the tree.
            var focusTimer = new Timer { Interval = 200 };
            focusTimer.Tick += (s, e) =>
            {
                focusTimer.Stop();
                focusTimer.Dispose();
                (this.searchBox ?? (Control)treeView).Focus();
            };
            focusTimer.Start();
        }

        private StiTreeView CreateDataTreeView(bool dataSourcesOnly = false, bool openDataSources = false)
        {
            // Starts from the shared factory's tree; its initial None node is discarded because
            // FillTreeView clears all nodes.
            this.treeViewBinding = CreateDataTreeView(this.editor, false);
            // Both modes are set before FillTreeView, which reads them.
            this.dataSourcesOnlyMode = dataSourcesOnly;
            this.openDataSourcesMode = openDataSources;
            // If the stored binding resolves to an incompatible column, variable or data source,
            // incompatible types are shown from the start so that binding is still visible and
            // selectable.
            if (IsBindingCompatibilityFilterEnabled() && IsCurrentBindingIncompatible())
                this.showIncompatibleTypes = true;
            this.FillTreeView(this.treeViewBinding);
            // BeforeExpand loads lazy children and reapplies compatibility to them; the other
            // handlers cover Escape, committing and the value/label panel state.
            this.treeViewBinding.BeforeExpand += TreeView_BeforeExpand;
            this.treeViewBinding.KeyDown += PopupControl_KeyDown;
            this.treeViewBinding.DoubleClick += TreeView_DoubleClick;
            this.treeViewBinding.AfterSelect += TreeView_AfterSelect;
            this.treeViewBinding.BackColor = StiUX.Background;
            this.treeViewBinding.Dock = DockStyle.Fill;
            return this.treeViewBinding;
        }

        /// <summary>
        /// Rebuilt from scratch on the first fill, on each search change and on each checkbox
        /// toggle, so every cache keyed by node is cleared as well. For each root the order
        /// matters: lazy nodes are loaded for search first so the filter sees deep descendants,
        /// compatibility then prunes or grays, and the search filter runs last. A root is added
        /// only if both steps keep it.
        /// </summary>
        private void FillTreeView(StiTreeView treeView)
        {
            treeView.BeginUpdate();
            try
            {
                treeView.Nodes.Clear();
                this.nodeDirectCompatibility.Clear();
                this.nodeCompatibility.Clear();
                this.nodeImageKeys.Clear();
                this.nodeSelectedImageKeys.Clear();

                // The None entry is always first and always compatible; during a search it appears
                // only when its localized text matches.
                var nodeNone = new TreeNode(Loc.GetEnum("DialogResultNone"))
                {
                    ImageKey = "Close",
                    SelectedImageKey = "Close"
                };
                if (!IsSearchActive() || IsSearchMatch(nodeNone))
                {
                    this.nodeDirectCompatibility[nodeNone] = true;
                    this.nodeCompatibility[nodeNone] = true;
                    this.nodeImageKeys[nodeNone] = nodeNone.ImageKey;
                    this.nodeSelectedImageKeys[nodeNone] = nodeNone.SelectedImageKey;
                    treeView.Nodes.Add(nodeNone);
                }

                // Null when the report has no dictionary or no data sources; the null check below
                // then skips the root.
                var nodeDataSources = this.BuildDataSources(this.dataSourcesOnlyMode);
                if (IsSearchActive())
                    this.ExpandNodesForSearch(nodeDataSources);
                // Short-circuits, so the search filter runs only on a root that compatibility
                // kept.
                if (nodeDataSources != null && ApplyCompatibility(nodeDataSources, treeView) && ApplySearchFilter(nodeDataSources))
                {
                    treeView.Nodes.Add(nodeDataSources);
                    // While searching, the whole kept subtree is expanded so every match is
                    // visible; otherwise the root opens only in open-data-sources mode.
                    if (IsSearchActive())
                        nodeDataSources.ExpandAll();
                    else if (this.openDataSourcesMode)
                        nodeDataSources.Expand();
                }

                var nodeVariables = this.BuildVariables();
                if (IsSearchActive())
                    this.ExpandNodesForSearch(nodeVariables);
                if (nodeVariables != null && ApplyCompatibility(nodeVariables, treeView) && ApplySearchFilter(nodeVariables))
                {
                    treeView.Nodes.Add(nodeVariables);
                    if (IsSearchActive())
                        nodeVariables.ExpandAll();
                }

                // During a search the first column, variable, data source or None node in
                // depth-first order is selected; otherwise the existing binding is located in the
                // new tree.
                if (IsSearchActive())
                    treeView.SelectedNode = this.FindFirstSelectableNode(treeView.Nodes) ?? treeView.Nodes.Cast<TreeNode>().FirstOrDefault();
                else
                    this.SelectCurrentBinding(treeView, nodeDataSources, nodeVariables);
                // Falls back to the first root node when neither step selected anything.
                if (treeView.SelectedNode == null && treeView.Nodes.Count > 0)
                    treeView.SelectedNode = treeView.Nodes[0];
            }
            finally
            {
                // EndUpdate runs in finally so the tree is not left frozen when a step throws.
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Reads the stored binding and selects its node. For "Customers.ID;Customers.Name" the
        /// fields become "Customers", "ID" and "Name", and the Customers node is selected. The
        /// whole value is then also split on dots and walked through the data sources, so
        /// "Orders.Customer.Name" descends through the data source, relation and column. A null
        /// value is treated as a single empty part.
        /// </summary>
        private void SelectCurrentBinding(StiTreeView treeView, TreeNode rootDataSources, TreeNode rootVariables)
        {
            var value = StiAppBindingHelper.GetBindingValue(this.component, this.propName);
            this.dataSourceNameValue = null;
            this.valueColumnItem = null;
            this.labelColumnItem = null;
            if (value != null && value.Contains(';'))
            {
                var strings = value.Split(';');
                if (strings?.Length > 0)
                {
                    var str1 = strings[0];
                    // A first segment without a dot leaves the data source name unset, so no data
                    // source node is selected from it.
                    if (str1.Contains('.'))
                    {
                        this.dataSourceNameValue = str1.Split('.')[0];
                        // Only the text after the first dot is kept; for "A.B.C" the value column
                        // becomes "B".
                        this.valueColumnItem = str1.Split('.')[1];
                    }
                }

                if (strings?.Length > 1)
                {
                    var str2 = strings[1];
                    if (str2.Contains('.'))
                        this.labelColumnItem = str2.Split('.')[1];
                }

                if (!string.IsNullOrEmpty(this.dataSourceNameValue) && rootDataSources != null)
                    this.SelectDataSourceNode(new[] { this.dataSourceNameValue }, 0, rootDataSources.Nodes, treeView);
            }

            var variants = value?.Split('.') ?? new[] { string.Empty };
            if (rootDataSources != null)
                this.SelectDataSourceNode(variants, 0, rootDataSources.Nodes, treeView);
            // Variables are searched only when no data source node was selected and the binding
            // has no dot, since variable bindings are plain names.
            if (treeView.SelectedNode == null && rootVariables != null && variants.Length == 1)
                this.SelectVariableNode(variants[0], rootVariables.Nodes, treeView);
        }

        /// <summary>
        /// Maps a binding path to the dictionary object it names, or null when any part cannot be
        /// found. A single part is looked up as a variable first and as a data source second. Two
        /// parts name a column of a data source. Longer paths follow parent relations:
        /// "Orders.Customer.Name" resolves Orders, then the parent data source through "Customer",
        /// then its "Name" column.
        /// </summary>
        private object ResolveBindingTarget(string bindingValue)
        {
            if (string.IsNullOrWhiteSpace(bindingValue) || this.component?.Report?.Dictionary == null)
                return null;

            var path = bindingValue.Trim();
            var parts = path.Split('.');
            if (parts.Length == 0)
                return null;

            var variable = this.component.Report.Dictionary.Variables[parts[0]];
            if (variable != null && parts.Length == 1)
                return variable;

            var dataSource = this.component.Report.Dictionary.DataSources[parts[0]];
            if (dataSource == null)
                return null;

            if (parts.Length == 1)
                return dataSource;

            if (parts.Length == 2)
                return dataSource.Columns[parts[1]];

            // Each middle part is a relation name leading to the next parent data source; a
            // missing link returns null.
            var currentDataSource = dataSource;
            for (int index = 1; index < parts.Length - 1; index++)
            {
                currentDataSource = currentDataSource != null ? currentDataSource.GetParentDataSource(parts[index], true) : null;
                if (currentDataSource == null)
                    return null;
            }

            return currentDataSource.Columns[parts[parts.Length - 1]];
        }

        /// <summary>
        /// Recursively decides, children first, whether a node stays. Children are walked backwards
        /// so RemoveAt does not shift those not yet visited. A node is compatible when its own tag
        /// is, or when any kept child is; both facts are cached and the node is restyled. The
        /// return value tells the caller whether to keep it: always while incompatible types are
        /// shown, otherwise only when compatible. With the filter off nothing is cached or
        /// restyled.
        /// </summary>
        private bool ApplyCompatibility(TreeNode node, StiTreeView treeView)
        {
            if (!IsBindingCompatibilityFilterEnabled())
                return true;

            var isDirect = IsDirectCompatible(node);
            var hasCompatibleChild = false;
            for (int index = node.Nodes.Count - 1; index >= 0; index--)
            {
                var childNode = node.Nodes[index];
                // An unloaded placeholder child makes the parent count as having a compatible
                // child only when the parent is itself directly compatible, so a compatible node
                // keeps its expand arrow without loading its children.
                if (IsLoadingNode(childNode))
                {
                    if (isDirect)
                        hasCompatibleChild = true;
                    continue;
                }
                if (!ApplyCompatibility(childNode, treeView))
                    node.Nodes.RemoveAt(index);
                else if (this.nodeCompatibility.TryGetValue(childNode, out var childCompatible) && childCompatible)
                    hasCompatibleChild = true;
            }

            var compatibility = isDirect || hasCompatibleChild;
            this.nodeDirectCompatibility[node] = isDirect;
            this.nodeCompatibility[node] = compatibility;
            UpdateNodeAppearance(node, treeView, compatibility);

            return this.showIncompatibleTypes || compatibility;
        }

        /// <summary>
        /// Grays a node only when incompatible nodes are shown, because otherwise incompatible
        /// nodes are removed rather than drawn. Color.Empty returns the node to the tree's own text
        /// color.
        /// </summary>
        private void UpdateNodeAppearance(TreeNode node, StiTreeView treeView, bool compatibility)
        {
            // Original keys are stored only once, so a node that is restyled again never records
            // its gray key as the original.
            if (!this.nodeImageKeys.ContainsKey(node))
                this.nodeImageKeys[node] = node.ImageKey;
            if (!this.nodeSelectedImageKeys.ContainsKey(node))
                this.nodeSelectedImageKeys[node] = node.SelectedImageKey;

            var shouldGray = this.showIncompatibleTypes && !compatibility;
            node.ForeColor = shouldGray ? SystemColors.GrayText : Color.Empty;
            node.ImageKey = shouldGray ? GetGrayImageKey(treeView, this.nodeImageKeys[node]) : this.nodeImageKeys[node];
            node.SelectedImageKey = shouldGray ? GetGrayImageKey(treeView, this.nodeSelectedImageKeys[node]) : this.nodeSelectedImageKeys[node];
        }

        /// <summary>
        /// Returns the key of a grayscale copy of an image, creating the copy in the tree's
        /// ImageList on first use and reusing it afterwards. An empty key, or one for which
        /// StiDataImages has no image, is returned unchanged.
        /// </summary>
        private string GetGrayImageKey(StiTreeView treeView, string imageKey)
        {
            if (string.IsNullOrEmpty(imageKey))
                return imageKey;

            var grayImageKey = imageKey + GrayImageSuffix;
            if (treeView.ImageList.Images.ContainsKey(grayImageKey))
                return grayImageKey;

            var image = StiDataImages.Get(imageKey);
            if (image == null)
                return imageKey;

            // The temporary bitmap copy is disposed once its grayscale version has been added to
            // the list.
            using (var bitmap = new Bitmap(image))
                treeView.ImageList.Images.Add(grayImageKey, StiImageUtils.ConvertToGrayscale(bitmap));
            return grayImageKey;
        }

        /// <summary>
        /// The data builder fills a TreeNodeCollection, so it fills a scratch TreeView whose nodes
        /// are then moved under a new DataSources root.
        /// </summary>
        private TreeNode BuildDataSources(bool dataSourcesOnly = false)
        {
            var dict = this.component?.Report?.Dictionary;
            if (dict == null || dict.DataSources.Count == 0)
                return null;

            var treeView = new TreeView();
            this.dataBuilder.Build(treeView.Nodes, dict, true, false, dataSourcesOnly);
            var node = new TreeNode(Loc.GetMain("DataSources"));
            node.ImageKey = node.SelectedImageKey = "DataSource";
            var nodes = treeView.Nodes.Cast<TreeNode>().ToArray();
            // The nodes are cleared from the scratch tree before AddRange, because a TreeNode can
            // belong to only one collection at a time.
            treeView.Nodes.Clear();
            node.Nodes.AddRange(nodes);
            return node;
        }

        /// <summary>
        /// Returns null when the report has no dictionary or no variables; otherwise each variable
        /// is added under its category node or directly under the root.
        /// </summary>
        public TreeNode BuildVariables()
        {
            var dict = this.component?.Report?.Dictionary;
            if (dict == null || dict.Variables.Count == 0)
                return null;

            var node = new TreeNodeEx(Loc.GetMain("Variables"))
            {
                Tag = "Variables",
                ImageKey = "Variables",
                SelectedImageKey = "Variables"
            };

            // Iterates over a list copy, so variables that GetCategoryVariable adds to the
            // dictionary during the loop do not change the sequence being walked.
            var variables = dict.Variables.ToList();
            foreach (StiVariable variable in variables)
            {
                this.ExpandedVariables(node, variable);
            }
            return node;
        }

        /// <summary>
        /// Returns the category marker variable for a category, adding a new StiVariable named
        /// after the category to the report dictionary when none exists, so building the tree can
        /// change the dictionary. Called only after BuildVariables has checked that the dictionary
        /// exists.
        /// </summary>
        private StiVariable GetCategoryVariable(string category)
        {
            var dict = this.component?.Report?.Dictionary;
            var variable = dict.Variables.ToList().FirstOrDefault(v => v.Category == category && v.IsCategory);
            if (variable == null)
            {
                variable = new StiVariable(category);
                dict.Variables.Add(variable);
            }
            return variable;
        }

        /// <summary>
        /// Adds one variable unless restrictions hide it. Categorized variables go under a category
        /// node, which is created on first use and tagged with the category's marker variable. A
        /// marker variable that creates its category node adds no leaf of its own.
        /// </summary>
        private void ExpandedVariables(TreeNode variablesNode, StiVariable variable)
        {
            var dict = this.component?.Report?.Dictionary;
            if (!dict.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                return;

            TreeNode catNode = null;

            if (variable.Category.Length > 0)
            {
                // Every child of the root is tagged with a StiVariable, because this method adds
                // all of them; when several match, the last one wins.
                foreach (TreeNode node in variablesNode.Nodes)
                {
                    var catVar = node.Tag as StiVariable;
                    if (catVar.Category == variable.Category)
                        catNode = node;
                }

                if (catNode == null)
                {
                    var node = new TreeNode(variable.Category);
                    node.SelectedImageKey = node.ImageKey = variable.Inherited ? "LockedCategory" : "Category";
                    node.Tag = variable.IsCategory ? variable : this.GetCategoryVariable(variable.Category);
                    variablesNode.Nodes.Add(node);
                    if (variable.IsCategory)
                        return;
                }
            }

            // The alias alone is shown only when both the dictionary option and the designer's
            // alias setting are on.
            var text = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && dict.Report.Designer.UseAliases);
            string imageKey = StiDataImages.GetImageKeyFromVariable(variable);
            // Uncategorized variables go directly under the Variables root.
            if (catNode == null)
                catNode = variablesNode;

            catNode.Nodes.Add(new TreeNode
            {
                Text = text,
                ImageKey = imageKey,
                SelectedImageKey = imageKey,
                Tag = variable
            });
        }

        /// <summary>
        /// Matches one path part per tree level. Relation nodes compare by NameInSource, and every
        /// text goes through CorrectName so it compares like a binding name. A node is selected
        /// when it has no children or matches the path's last part. Otherwise the node is expanded,
        /// which loads its children, before descending. Only the first node whose name matches is
        /// tried.
        /// </summary>
        protected void SelectDataSourceNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
        {
            // For "Orders.Name" the Orders node matches part 0, has children and is not the last
            // part, so it is expanded and the search continues with "Name" among its children,
            // where the column node is selected.
            var str = strs[index];
            foreach (TreeNode node in nodes)
            {
                var text = node.Text;
                if (node.Tag is StiDataRelation tag)
                    text = tag.NameInSource;
                text = StiNameValidator.CorrectName(text, false);
                if (text != str)
                    continue;

                if (node.Nodes.Count == 0 || index + 1 >= strs.Length)
                {
                    view.SelectedNode = node;
                    return;
                }
                if (!node.IsExpanded)
                {
                    node.Expand();

                    var nodeEx = node as TreeNodeEx;
                    if (node.Tag != null && nodeEx != null)
                        this.dataBuilder.ExpandedNode(nodeEx, this.includeCalcColumn);
                }
                this.SelectDataSourceNode(strs, index + 1, node.Nodes, view);
                return;
            }
        }

        /// <summary>
        /// Sets the flag before closing so DropDownBinding_Closing lets the popup go, then also
        /// closes the editor service's drop-down. Both calls are null-conditional because a panel
        /// created through the internal overload is hosted without this popup.
        /// </summary>
        private void CloseDropDown()
        {
            this.allowDropDownClose = true;
            this.dropDownBinding?.Close();
            this.editor?.CloseDropDown();
        }

        /// <summary>
        /// Depth-first search for a non-category variable by exact name. The early stop after a
        /// subtree relies on SelectedNode being null on entry, which the only caller checks.
        /// </summary>
        protected void SelectVariableNode(string str, TreeNodeCollection nodes, TreeView view)
        {
            foreach (TreeNode node in nodes)
            {
                var tag = node.Tag as StiVariable;
                if (tag != null && !tag.IsCategory && tag.Name == str)
                {
                    view.SelectedNode = node;
                    return;
                }
                if (node.Nodes.Count > 0)
                {
                    this.SelectVariableNode(str, node.Nodes, view);
                    if (view.SelectedNode != null)
                        break;
                }
            }
        }

        #region ValueLabel

        /// <summary>
        /// Lists every column name of the data source in both combos in column order. Each combo
        /// preselects the parsed binding column when present, otherwise the first column. For
        /// columns ID and Name with a stored "Customers.ID;Customers.Name", Values shows ID and
        /// Labels shows Name; with no stored binding both show ID.
        /// </summary>
        private void FillValueLabelCombos(StiDataSource dataSource)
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
                    string item = column.Name;
                    this.comboBoxValues.Items.Add(item);
                    this.comboBoxLabels.Items.Add(item);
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
        /// Resets items, selection and text so that a disabled combo has index -1 and
        /// PaintComboBoxItem draws its hint.
        /// </summary>
        private void ClearValueLabelCombos()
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
        /// The value/label panel is enabled only for a selected data source node. While the
        /// compatibility filter is active it stays empty and disabled for every node, so no
        /// value/label pair can be chosen.
        /// </summary>
        private void UpdateValueLabelPanelState(TreeNode node)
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
                FillValueLabelCombos(dataSource);
                this.panelValueLabel.Enabled = true;
            }
            else
            {
                ClearValueLabelCombos();
                this.panelValueLabel.Enabled = false;
            }
        }

        /// <summary>
        /// Whitespace-only text counts as no search.
        /// </summary>
        private bool IsSearchActive()
        {
            return !string.IsNullOrWhiteSpace(this.searchText);
        }

        /// <summary>
        /// Counts visible items until the count exceeds the threshold: non-category variables
        /// allowed by restrictions, data source columns, then business object columns including
        /// nested objects. For 4 variables and 7 columns the count reaches 11 and the search box is
        /// shown; exactly 10 items shows none.
        /// </summary>
        private bool ShouldShowSearch()
        {
            var dictionary = this.component?.Report?.Dictionary;
            if (dictionary == null)
                return false;

            int count = 0;

            foreach (StiVariable variable in dictionary.Variables)
            {
                if (variable.IsCategory)
                    continue;
                if (!dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    continue;

                count++;
                if (count > SearchItemsThreshold)
                    return true;
            }

            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (!IsCountableColumn(column, dataSource.Name, dictionary))
                        continue;

                    count++;
                    if (count > SearchItemsThreshold)
                        return true;
                }
            }

            foreach (StiBusinessObject businessObject in dictionary.BusinessObjects)
            {
                count += GetVisibleBusinessObjectColumnCount(businessObject, dictionary);
                if (count > SearchItemsThreshold)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A column counts only if it is non-calculated or calculated columns are included,
        /// restrictions allow "Owner.Column", and, for business object sources, its name does not
        /// start with "_ID", "_parentID" or "_Current".
        /// </summary>
        private bool IsCountableColumn(StiDataColumn column, string ownerName, StiDictionary dictionary)
        {
            if (column == null || dictionary == null)
                return false;

            if (column is StiCalcDataColumn && !this.includeCalcColumn)
                return false;
            if (!dictionary.Restrictions.IsAllowShow($"{ownerName}.{column.Name}", StiDataType.DataColumn))
                return false;
            if (column.DataSource is StiBusinessObjectSource)
            {
                if (column.Name.StartsWithInvariant("_ID") ||
                    column.Name.StartsWithInvariant("_parentID") ||
                    column.Name.StartsWithInvariant("_Current"))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Recursive count over columns and nested business objects; it returns early once above
        /// the threshold, so the result may be partial, but then it is always large enough to show
        /// the search box.
        /// </summary>
        private int GetVisibleBusinessObjectColumnCount(StiBusinessObject businessObject, StiDictionary dictionary)
        {
            int count = 0;
            if (businessObject == null || dictionary == null)
                return count;

            foreach (StiDataColumn column in businessObject.Columns)
            {
                if (!IsCountableColumn(column, businessObject.Name, dictionary))
                    continue;

                count++;
                if (count > SearchItemsThreshold)
                    return count;
            }

            foreach (StiBusinessObject childBusinessObject in businessObject.BusinessObjects)
            {
                count += GetVisibleBusinessObjectColumnCount(childBusinessObject, dictionary);
                if (count > SearchItemsThreshold)
                    return count;
            }

            return count;
        }

        /// <summary>
        /// Loads the lazy children of every extended node that has a tag and then recurses into
        /// them, so the search can match columns several levels down. The plain DataSources root is
        /// not loaded itself, but its children are visited.
        /// </summary>
        private void ExpandNodesForSearch(TreeNode node)
        {
            if (!IsSearchActive() || node == null)
                return;

            var nodeEx = node as TreeNodeEx;
            if (nodeEx != null && node.Tag != null)
                this.dataBuilder.ExpandedNode(nodeEx, this.includeCalcColumn);

            foreach (TreeNode child in node.Nodes)
                ExpandNodesForSearch(child);
        }

        /// <summary>
        /// Keeps a node if it matches or any descendant was kept, removing each child that fails.
        /// Searching "name" keeps the Customers node because its Name column matches, while its
        /// other non-matching columns are removed. Children are walked backwards so removals do not
        /// skip any.
        /// </summary>
        private bool ApplySearchFilter(TreeNode node)
        {
            if (!IsSearchActive() || node == null)
                return true;

            var hasMatchingChildren = false;

            for (int index = node.Nodes.Count - 1; index >= 0; index--)
            {
                var childNode = node.Nodes[index];
                if (!ApplySearchFilter(childNode))
                    node.Nodes.RemoveAt(index);
                else
                    hasMatchingChildren = true;
            }

            return hasMatchingChildren || IsSearchMatch(node);
        }

        /// <summary>
        /// Case-insensitive substring test on the trimmed filter. The node text is tried first,
        /// then names depending on the tag: data source or column name, relation name or source
        /// name, variable name or category. Any other node matches only by text. For " cust ",
        /// "Customers" matches.
        /// </summary>
        private bool IsSearchMatch(TreeNode node)
        {
            if (node == null)
                return false;

            var filter = this.searchText?.Trim();
            if (string.IsNullOrEmpty(filter))
                return true;

            var comparison = StringComparison.InvariantCultureIgnoreCase;
            if (!string.IsNullOrEmpty(node.Text) && node.Text.IndexOf(filter, comparison) >= 0)
                return true;

            if (node.Tag is StiDataSource dataSource)
                return dataSource.Name.IndexOf(filter, comparison) >= 0;

            if (node.Tag is StiDataColumn column)
                return column.Name.IndexOf(filter, comparison) >= 0;

            if (node.Tag is StiDataRelation relation)
            {
                return (!string.IsNullOrEmpty(relation.Name) && relation.Name.IndexOf(filter, comparison) >= 0) ||
                    (!string.IsNullOrEmpty(relation.NameInSource) && relation.NameInSource.IndexOf(filter, comparison) >= 0);
            }

            if (node.Tag is StiVariable variable)
            {
                return (!string.IsNullOrEmpty(variable.Name) && variable.Name.IndexOf(filter, comparison) >= 0) ||
                    (!string.IsNullOrEmpty(variable.Category) && variable.Category.IndexOf(filter, comparison) >= 0);
            }

            return false;
        }

        /// <summary>
        /// Pre-order search for a node that can be committed; the None node, with its "Close" image
        /// key, counts, and header nodes only lead into their children.
        /// </summary>
        private TreeNode FindFirstSelectableNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is StiDataColumn ||
                    node.Tag is StiVariable ||
                    node.Tag is StiDataSource ||
                    node.ImageKey == "Close")
                {
                    return node;
                }

                var nestedNode = FindFirstSelectableNode(node.Nodes);
                if (nestedNode != null)
                    return nestedNode;
            }

            return null;
        }


        /// <summary>
        /// Panel without a border but with a Remove button, built without this class's popup, so
        /// closing goes only through the editor service.
        /// </summary>
        internal StiPanel CreateDataBindingPanel()
        {
            return this.CreateDataBindingPanel(allowDrawBorder: false, createRemoveButton: true);
        }

        /// <summary>
        /// Controls are added in this order because docking lays out the last-added control first:
        /// the toolbar, group line and header take the edges, then the checkbox, value/label panel
        /// and search box, and the tree fills what remains.
        /// </summary>
        private StiPanel CreateDataBindingPanel(bool allowDrawBorder, bool createRemoveButton)
        {
            this.dataBuilder = new StiDataBuilder();
            var panel = new StiPanel
            {
                Size = new Size(StiPopupConsts.PopupWidth, StiPopupConsts.PopupHeight),
                AllowDrawBorder = allowDrawBorder,
                BackFill = StiFill.Background,
                Padding = new Padding(StiScale.I8)
            };

            // The tree is built in data-sources-only mode with the data sources root opened.
            var treeView = this.CreateDataTreeView(true, true);
            treeView.Dock = DockStyle.Fill;
            panel.Controls.Add(treeView);

            // Outside search mode the field is reset, so focus falls back to the tree and the
            // search box of an earlier panel is not reused.
            if (ShouldShowSearch())
                panel.Controls.Add(CreateSearchPanel());
            else
                this.searchBox = null;

            this.panelValueLabel = CreateValueLabelPanel();
            panel.Controls.Add(this.panelValueLabel);
            // Sets the initial panel state from the node preselected while the tree was filled.
            UpdateValueLabelPanelState(treeView.SelectedNode);

            if (IsBindingCompatibilityFilterEnabled())
                panel.Controls.Add(CreateShowIncompatibleTypesCheckBox(treeView));

            panel.Controls.Add(CreateHeader());
            panel.Controls.Add(CreateGroupLine());
            panel.Controls.Add(CreateToolbar(treeView, createRemoveButton));

            // One-shot timer that moves focus once the panel is shown, preferring the search box
            // over the tree, and then stops and disposes itself.
            var focusTimer = new Timer { Interval = 200 };
            focusTimer.Tick += (s, e) =>
            {
                focusTimer.Stop();
                focusTimer.Dispose();
                (this.searchBox ?? (Control)treeView).Focus();
            };
            focusTimer.Start();

            return panel;
        }

        /// <summary>
        /// The box is prefilled with the current search text; each text change refills the tree,
        /// and the Down key moves focus to the tree.
        /// </summary>
        private Control CreateSearchPanel()
        {
            this.searchBox = new StiSearchBox
            {
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = StiUX.Background,
                FixedHeight = false,
                Height = StiScale.I(24),
                Dock = DockStyle.Fill,
                Text = this.searchText,
            };
            this.searchBox.TextChanged += SearchBox_TextChanged;
            this.searchBox.KeyDown += SearchBox_KeyDown;

            var panel = new Panel
            {
                BackColor = StiUX.Background,
                Dock = DockStyle.Top,
                Height = StiScale.I(30),
                Padding = new Padding(StiScale.I4),
                BorderStyle = BorderStyle.None,
            };

            panel.Controls.Add(this.searchBox);
            return panel;
        }

        private static StiHeaderPanel CreateHeader()
        {
            return new StiHeaderPanel
            {
                Dock = DockStyle.Top,
                Height = StiScale.I(32),
                Text = Loc.GetMain("DataBinding"),
                BackFill = StiFill.Foreground
            };
        }

        /// <summary>
        /// The Labels combo sits in panelValue and the Values combo in panelLabel. The rows dock to
        /// the top and the last added goes highest, so from top to bottom the order is group line,
        /// Values row, spacer, Labels row.
        /// </summary>
        private StiPanel CreateValueLabelPanel()
        {
            var panel = new StiPanel
            {
                Dock = DockStyle.Bottom,
                Height = StiScale.I(90),
                BackFill = StiFill.Background,
                Enabled = false
            };

            var labelWidth = StiScale.I(140);

            var panelValue = new StiPanel
            {
                Height = StiUX.DefaultBoxHeight,
                Dock = DockStyle.Top,
                BackFill = StiFill.Foreground
            };
            this.comboBoxLabels = new StiComboBox
            {
                DrawMode = DrawMode.OwnerDrawFixed,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Dock = DockStyle.Fill,
                Hint = Loc.Get("FormTitles", "DataSourceSelectForm"),
                ShowTextInDisabled = true
            };
            this.comboBoxLabels.DrawItem += ComboBoxLabels_DrawItem;
            this.comboBoxLabels.KeyDown += PopupControl_KeyDown;
            panelValue.Controls.Add(this.comboBoxLabels);
            var labelValue = new StiLabel
            {
                Text = Loc.GetMain("Labels"),
                AutoSize = false,
                Width = labelWidth,
                TextAlign = ContentAlignment.MiddleLeft,
                BackFill = StiFill.Background,
                Dock = DockStyle.Left
            };
            panelValue.Controls.Add(labelValue);
            panel.Controls.Add(panelValue);

            panel.Controls.Add(new StiPanel
            {
                Dock = DockStyle.Top,
                Height = StiScale.I8,
                BackFill = StiFill.Foreground
            });

            var panelLabel = new StiPanel
            {
                Height = StiUX.DefaultBoxHeight,
                Dock = DockStyle.Top,
                BackFill = StiFill.Foreground
            };
            this.comboBoxValues = new StiComboBox
            {
                DrawMode = DrawMode.OwnerDrawFixed,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Dock = DockStyle.Fill,
                Hint = Loc.Get("FormTitles", "DataSourceSelectForm"),
                ShowTextInDisabled = true
            };
            this.comboBoxValues.DrawItem += ComboBoxValues_DrawItem;
            this.comboBoxValues.KeyDown += PopupControl_KeyDown;
            panelLabel.Controls.Add(this.comboBoxValues);
            var labelLabel = new StiLabel
            {
                Text = Loc.GetMain("Values"),
                AutoSize = false,
                Width = labelWidth,
                TextAlign = ContentAlignment.MiddleLeft,
                BackFill = StiFill.Background,
                Dock = DockStyle.Left
            };
            panelLabel.Controls.Add(labelLabel);
            panel.Controls.Add(panelLabel);

            var groupLine = CreateGroupLine();
            groupLine.Dock = DockStyle.Top;
            groupLine.Height = StiScale.I(24);
            groupLine.BackFill = StiFill.Foreground;
            panel.Controls.Add(groupLine);

            // The initial 90-pixel height is replaced by the group line, both rows and 12 scaled
            // pixels, which covers the 8-pixel spacer.
            panel.Height = groupLine.Height + panelLabel.Height + panelValue.Height + StiScale.I12;
            return panel;
        }

        /// <summary>
        /// Bottom-docked by default; the value/label panel moves its copy to the top.
        /// </summary>
        private static StiGroupLine CreateGroupLine()
        {
            return new StiGroupLine
            {
                Dock = DockStyle.Bottom,
                Height = StiScale.I16,
                LinePosition = StiLinePosition.Top,
                BackFill = StiFill.Background
            };
        }

        /// <summary>
        /// Builds the Remove, OK and Cancel buttons. Remove deletes the binding without any
        /// compatibility check. OK calls the double-click handler with the tree as sender, which
        /// that handler needs, so both commit the same way.
        /// </summary>
        private StiToolBar CreateToolbar(StiTreeView treeView, bool createRemoveButton = false)
        {
            var toolbar = new StiToolBar
            {
                LeftMargin = -4,
                RightMargin = -4,
                Dock = DockStyle.Bottom,
                BackFill = StiFill.Background
            };

            if (createRemoveButton)
            {
                var removeButton = new StiButton
                {
                    Text = Loc.Get("Buttons", "Remove"),
                    AutoWidth = true,
                    Dock = DockStyle.Left,
                    BackgroundFill = StiFill.Background
                };
                removeButton.Click += (s, e) =>
                {
                    StiAppBindingHelper.RemoveBinding(this.component, this.propName);
                    TypeDescriptor.Refresh(this.component);
                    CloseDropDown();
                };
                toolbar.Controls.Add(removeButton);
            }

            var okButton = new StiButton
            {
                Text = Loc.Get("Buttons", "Ok"),
                AutoWidth = true,
                MinAutoWidth = StiScale.I(40),
                IsDefaultState = true,
                Dock = DockStyle.Right,
                BackgroundFill = StiFill.Background
            };
            okButton.Click += (s, e) => TreeView_DoubleClick(treeView, EventArgs.Empty);
            toolbar.Controls.Add(okButton);

            toolbar.Controls.Add(new StiToolButton
            {
                Width = StiScale.I8,
                Dock = DockStyle.Right,
                Size = new Size(16, 52),
                Style = StiToolBarButtonStyle.Separator,
            });

            var cancelButton = new StiButton
            {
                Text = Loc.Get("Buttons", "Cancel"),
                AutoWidth = true,
                MinAutoWidth = StiScale.I(40),
                Dock = DockStyle.Right,
                BackgroundFill = StiFill.Background
            };
            cancelButton.Click += (s, e) => CloseDropDown();
            toolbar.Controls.Add(cancelButton);

            return toolbar;
        }

        /// <summary>
        /// Toggling refills the tree with the new setting while keeping the current search text.
        /// </summary>
        private CheckBox CreateShowIncompatibleTypesCheckBox(StiTreeView treeView)
        {
            var checkBox = new CheckBox
            {
                Text = Loc.GetReport("ShowIncompatibleTypes"),
                Checked = this.showIncompatibleTypes,
                BackColor = Color.Transparent,
                ForeColor = StiUX.PropertyGridForeground,
                Dock = DockStyle.Bottom,
                Height = StiUX.DefaultBoxHeight
            };
            checkBox.CheckedChanged += (s, e) =>
            {
                this.showIncompatibleTypes = checkBox.Checked;
                this.FillTreeView(treeView);
            };
            checkBox.KeyDown += PopupControl_KeyDown;
            return checkBox;
        }

        /// <summary>
        /// Resolves each ';'-separated part of the stored binding and reports whether any part
        /// resolves to an incompatible target; parts that do not resolve are ignored.
        /// </summary>
        private bool IsCurrentBindingIncompatible()
        {
            var bindingValue = StiAppBindingHelper.GetBindingValue(this.component, this.propName);
            if (string.IsNullOrWhiteSpace(bindingValue))
                return false;

            foreach (var part in bindingValue.Split(';'))
            {
                var target = ResolveBindingTarget(part);
                if (target != null && !IsBindingTargetCompatible(target))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A data source counts as compatible when at least one of its columns is compatible.
        /// </summary>
        private bool IsBindingTargetCompatible(object target)
        {
            if (target == null || !IsBindingCompatibilityFilterEnabled())
                return true;

            if (target is StiDataSource dataSource)
                return dataSource.Columns.Cast<StiDataColumn>().Any(column => IsBindingValueCompatible(column));

            return IsBindingValueCompatible(target);
        }

        /// <summary>
        /// Any node may be committed when the filter is off or incompatible types are shown.
        /// Otherwise the node must be directly compatible, so a header kept only for its compatible
        /// children cannot be committed; a node missing from the cache counts as incompatible.
        /// </summary>
        private bool IsSelectedNodeCompatible(TreeNode node)
        {
            if (node == null || !IsBindingCompatibilityFilterEnabled())
                return true;
            if (this.showIncompatibleTypes)
                return true;
            return this.nodeDirectCompatibility.TryGetValue(node, out var isDirect) && isDirect;
        }

        /// <summary>
        /// Without a provider the filter is off.
        /// </summary>
        private bool IsBindingCompatibilityFilterEnabled()
        {
            return this.compatibilityProvider != null && this.compatibilityProvider.IsBindingCompatibilityFilterEnabled();
        }

        /// <summary>
        /// Without a provider every value counts as compatible.
        /// </summary>
        private bool IsBindingValueCompatible(object value)
        {
            return this.compatibilityProvider == null || this.compatibilityProvider.IsBindingValueCompatible(value);
        }

        /// <summary>
        /// A lazily filled node's placeholder child has no tag and the text "Loading".
        /// </summary>
        private static bool IsLoadingNode(TreeNode node)
        {
            return node != null && node.Tag == null && node.Text == "Loading";
        }

        /// <summary>
        /// The None node is always compatible, while a tagless node is not, so the DataSources root
        /// survives only through compatible children. Data sources need one compatible column. Tags
        /// other than columns and non-category variables, such as relations, categories or the
        /// string tag of the Variables root, count as compatible.
        /// </summary>
        private bool IsDirectCompatible(TreeNode node)
        {
            if (!IsBindingCompatibilityFilterEnabled() || node == null || node.ImageKey == "Close")
                return true;

            var value = node.Tag;
            if (value == null)
                return false;

            if (value is StiDataSource dataSource)
                return dataSource.Columns.Cast<StiDataColumn>().Any(column => IsBindingValueCompatible(column));

            if (!IsCompatibilityTarget(value))
                return true;

            return IsBindingValueCompatible(value);
        }

        private static bool IsCompatibilityTarget(object tag)
        {
            return tag is StiDataColumn || tag is StiVariable variable && !variable.IsCategory;
        }

        /// <summary>
        /// Creates a tree sized from the editor service with the shared data images and a None
        /// node. The instance path passes false for hideSelection so the selection stays
        /// highlighted while focus is in the search box.
        /// </summary>
        internal static StiTreeView CreateDataTreeView(IWindowsFormsEditorService service, bool hideSelection = true)
        {
            var treeView = new StiTreeView
            {
                Width = StiScaleUI.YYI(300d),
                Height = CalculateTreeViewHeight(service),
                ImageList = StiDataImages.Images,
                BorderStyle = BorderStyle.None,
                HideSelection = hideSelection
            };

            var nodeNone = new TreeNode(Loc.GetEnum("DialogResultNone"));
            nodeNone.ImageKey = nodeNone.SelectedImageKey = "Close";
            treeView.Nodes.Add(nodeNone);
            return treeView;
        }

        /// <summary>
        /// Defaults to 300 scaled pixels. When the service is a control inside a form and half the
        /// screen's working area is less than the scaled 500, that half is used, so a 700-pixel
        /// working area gives 350, which is taller than the default.
        /// </summary>
        internal static int CalculateTreeViewHeight(IWindowsFormsEditorService service)
        {
            int height = StiScaleUI.YYI(300d);
            if (service is Control control && control.TopLevelControl is Form form)
            {
                var screen = Screen.FromControl(form);
                var screenHalf = screen.WorkingArea.Height / 2;
                if (screenHalf < StiScaleUI.YYI(500d))
                    height = screenHalf;
            }
            return height;
        }

        /// <summary>
        /// Index -1 means no item is selected; the hint is then drawn in gray only while the combo
        /// is disabled, matching what ClearValueLabelCombos prepares.
        /// </summary>
        private static void PaintComboBoxItem(DrawItemEventArgs e, StiComboBox comboBox)
        {
            Rectangle r = e.Bounds;
            Graphics g = e.Graphics;

            comboBox.PaintItemBackground(g, e.State, r);

            if (e.Index == -1)
            {
                if (!comboBox.Enabled && !string.IsNullOrEmpty(comboBox.Hint))
                    TextRenderer.DrawText(g, comboBox.Hint, comboBox.Font, r, SystemColors.GrayText, comboBox.BackColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
                return;
            }

            comboBox.PaintItemText(e, r, (comboBox.Items[e.Index] as string) ?? string.Empty);
        }
        #endregion ValueLabel


        /// <summary>
        /// Cancels every close request until CloseDropDown has set the flag.
        /// </summary>
        private void DropDownBinding_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (!this.allowDropDownClose)
                e.Cancel = true;
        }

        /// <summary>
        /// Escape from the tree, combos, checkbox or search box closes everything; the key is
        /// marked handled and suppressed so it goes no further.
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
        /// Every text change rebuilds the whole tree, including compatibility state and selection.
        /// </summary>
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            this.searchText = this.searchBox?.Text;
            if (this.treeViewBinding != null)
                this.FillTreeView(this.treeViewBinding);
        }

        /// <summary>
        /// Down moves focus from the search box into the tree; any other key goes to the Escape
        /// handling.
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

            PopupControl_KeyDown(sender, e);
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
        /// Loads the children of an extended node with a tag just before it expands, then reapplies
        /// compatibility to that node's subtree so the new children are cached, grayed or removed.
        /// The return value is ignored, so the expanding node itself stays.
        /// </summary>
        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var tag = e.Node as TreeNodeEx;
            if (e.Node.Tag != null && tag != null)
            {
                this.dataBuilder.ExpandedNode(tag, this.includeCalcColumn);
                if (sender is StiTreeView treeView && IsBindingCompatibilityFilterEnabled())
                    ApplyCompatibility(e.Node, treeView);
            }
        }


        /// <summary>
        /// Builds the path from the selection: a column path, a variable name, or, for a data
        /// source, "Src.Value;Src.Label", or just "Src.Value" when no label is chosen. A variable
        /// category commits nothing. Any other node that yields no path, including None, removes
        /// the binding instead.
        /// </summary>
        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            var view = sender as TreeView;
            // The selected node must be compatible unless incompatible types are shown.
            if (view.SelectedNode == null || !IsSelectedNodeCompatible(view.SelectedNode))
                return;

            string path = null;
            if (view.SelectedNode.Tag is StiDataColumn)
                path = StiDataBuilder.GetColumnPathFromNode(view.SelectedNode, true, false);
            if (view.SelectedNode.Tag is StiVariable variable)
            {
                if (variable.IsCategory)
                    return;
                path = variable.Name;
            }
            // A data source yields a path only through the value/label combos, which must exist.
            if (view.SelectedNode.Tag is StiDataSource dataSource
                && this.comboBoxValues != null && this.comboBoxLabels != null)
            {
                var valueColumn = this.comboBoxValues.SelectedItem as string;
                var labelColumn = this.comboBoxLabels.SelectedItem as string;
                if (!string.IsNullOrEmpty(valueColumn) && !string.IsNullOrEmpty(labelColumn))
                    path = $"{dataSource.Name}.{valueColumn};{dataSource.Name}.{labelColumn}";
                else if (!string.IsNullOrEmpty(valueColumn))
                    path = dataSource.Name + "." + valueColumn;
            }
            if (path != null)
            {
                StiAppBindingHelper.SetBinding(this.component, this.propName, path);
                // The designer is refreshed only when a binding is set; both branches refresh the
                // property grid's type description.
                this.component?.Report?.Designer?.Refresh();
                TypeDescriptor.Refresh(this.component);
            }
            else
            {
                StiAppBindingHelper.RemoveBinding(this.component, this.propName);
                TypeDescriptor.Refresh(this.component);
            }
            CloseDropDown();
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Keeps the value/label panel in step with the newly selected node.
            UpdateValueLabelPanelState(e.Node);
        }
        #endregion Methods

        #region Constructors

        /// <summary>
        /// The compatibility provider is optional; without it no node is filtered or grayed, and
        /// every value counts as compatible.
        /// </summary>
        public StiDataTreeViewBuilder(IWindowsFormsEditorService editor, StiComponent component, string propName, bool includeCalcColumn = false, IStiBindingValueCompatibilityProvider compatibilityProvider = null)
        {
            this.editor = editor;
            this.component = component;
            this.propName = propName;
            this.includeCalcColumn = includeCalcColumn;
            this.compatibilityProvider = compatibilityProvider;
        }

        #endregion Constructors
    }
}
