/*
 * Extends the data-column drop-down so that a property can be bound either to a data column or to
 * a report variable. EditValue adds up to two root nodes: a data sources branch and a variables
 * branch grouped by category, each left out when the dictionary has none of that kind. It then
 * preselects the current value, trying the data path first and a single-segment variable name
 * second. Unlike the base editor, it does not read the selection after the drop-down closes. The
 * overridden double-click handler writes the result into selectedValue before closing, and
 * EditValue returns that field.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components.Design
{
    public class StiDataFieldEditor : StiDataColumnEditor
    {
        /// <summary>
        /// Seeded with the incoming value and replaced only by a double-click that closes the
        /// drop-down, so closing any other way leaves the value unchanged.
        /// </summary>
        private object selectedValue = null;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {            
            if (context == null || context.Instance == null || provider == null)
            {
                return null;
            }

            this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            this.TreeView = StiDataTreeViewBuilder.CreateDataTreeView(Service, true);

            // When the instance is not a StiComponent, component is null and both builders return
            // null without adding a root node.
            StiComponent component = context.Instance as StiComponent;
            TreeNode dataSourcesNode = BuildDataSources(component);
            TreeNode variablesNode = BuildVariables(component);

            this.selectedValue = value;
            // A value with no dot yields one segment, and that is the only case in which a
            // variable name is looked up below.
            string[] strs = ((string)value ?? string.Empty).Split('.');

            //select dataSources node
            if (dataSourcesNode != null)
                SelectDataSourceNode(strs, 0, dataSourcesNode.Nodes, TreeView);

            //select variable
            if (this.TreeView.SelectedNode == null && variablesNode != null && strs.Length == 1) 
                SelectVariableNode(strs[0], variablesNode.Nodes, TreeView);

            // Falls back to the first root node when neither lookup matched.
            if (TreeView.SelectedNode == null)
                TreeView.SelectedNode = TreeView.Nodes[0];

            // As in the base editor, the handlers are attached after preselection, so
            // SelectDataSourceNode builds expanded children itself.
            this.TreeView.BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            this.TreeView.DoubleClick += new EventHandler(TreeView_DoubleClick);
            this.Service.DropDownControl(TreeView);

            this.TreeView.ImageList = null;

            // Either the result recorded by TreeView_DoubleClick or, if none was recorded, the
            // incoming value.
            return this.selectedValue;
        }

        /// <summary>
        /// Builds the dictionary's nodes in a scratch TreeView, then moves them under one localized
        /// data sources node added to the editor's tree. Returns null when there is no dictionary
        /// or it has no data sources.
        /// </summary>
        private TreeNode BuildDataSources(StiComponent component)
        {
            var dic = component?.Report?.Dictionary;
            if (dic == null || dic.DataSources.Count == 0)
                return null;

            var treeView = new TreeView();
            this.DataBuilder.Build(treeView.Nodes, dic, true, false, false);

            TreeNode dataSourceNode = new TreeNode(Loc.GetMain("DataSources"));
            dataSourceNode.ImageKey = dataSourceNode.SelectedImageKey = "DataSource";
            var items = treeView.Nodes.Cast<TreeNode>().ToArray();
            // The scratch view is cleared before AddRange, because a TreeNode still held by one
            // tree cannot be added to another.
            treeView.Nodes.Clear();
            dataSourceNode.Nodes.AddRange(items);

            this.TreeView.Nodes.Add(dataSourceNode);
            return dataSourceNode;
        }

        /// <summary>
        /// Groups the variables under category nodes beneath a localized variables root, which is
        /// then appended to the editor's tree. Returns null without a dictionary or without
        /// variables.
        /// </summary>
        public TreeNode BuildVariables(StiComponent component)
        {
            var dic = component?.Report?.Dictionary;
            if (dic == null || dic.Variables.Count == 0)
                return null;

            var variablesNode = new TreeNodeEx(Loc.GetMain("Variables"))
            {
                Tag = "Variables",
                ImageKey = "Variables",
                SelectedImageKey = "Variables"
            };

            // The loop runs over a copy, because GetCategoryVariable can add variables to the
            // dictionary while this loop runs.
            foreach (StiVariable variable in dic.Variables.ToList())
            {
                ExpandedVariables(variablesNode, variable, dic);
            }

            this.TreeView.Nodes.Add(variablesNode);
            return variablesNode;
        }

        /// <summary>
        /// Finds the category variable for a category name, or creates one and adds it to the
        /// dictionary, so a call can change the dictionary itself and not just the tree.
        /// </summary>
        private StiVariable GetCategoryVariable(string category, StiDictionary dictionary)
        {
            var categoryVariable = dictionary.Variables.ToList().FirstOrDefault(v => v.Category == category && v.IsCategory);
            if (categoryVariable == null)
            {
                categoryVariable = new StiVariable(category);
                dictionary.Variables.Add(categoryVariable);
            }
            return categoryVariable;
        }

        /// <summary>
        /// Adds one variable to the tree, skipping any variable that the dictionary restrictions
        /// hide. A categorized variable goes under its category's node, which is created on first
        /// use with the category variable as its tag. Example: variables A and B in category Sales
        /// give one Sales node holding A and B.
        /// </summary>
        private void ExpandedVariables(TreeNode variablesNode, StiVariable variable, StiDictionary dictionary)
        {
            if (!dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable)) return;

            TreeNode categoryNode = null;
            if (variable.Category.Length > 0)
            {
                //search category
                foreach (TreeNode parentsNode in variablesNode.Nodes)
                {
                    // The loop does not stop at a match, so the last node whose tag has the same
                    // Category wins.
                    StiVariable tempCategory = parentsNode.Tag as StiVariable;
                    if (tempCategory.Category == variable.Category)
                    {
                        categoryNode = parentsNode;
                    }
                }

                if (categoryNode == null)
                {
                    var node = new TreeNode(variable.Category)
                    {
                        SelectedImageKey = variable.Inherited ? "LockedCategory" : "Category",
                        ImageKey = variable.Inherited ? "LockedCategory" : "Category",
                        Tag = variable.IsCategory ? variable : GetCategoryVariable(variable.Category, dictionary)
                    };
                    variablesNode.Nodes.Add(node);

                    //not append the category variable self. SelectedNodes tree is variable.parent is null
                    if (variable.IsCategory)
                        return;
                }
            }

            // ToString gets true only when both the dictionary option and the designer's alias
            // setting are on.
            string variableText = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && dictionary.Report.Designer.UseAliases);
            string imageKey = StiDataImages.GetImageKeyFromVariable(variable);

            // Uncategorized variables go directly under the variables root.
            if (categoryNode == null)
                categoryNode = variablesNode;

            categoryNode.Nodes.Add(new TreeNode
            {
                Text = variableText,
                ImageKey = imageKey,
                SelectedImageKey = imageKey,
                Tag = variable
            });
        }

        /// <summary>
        /// Records the result in selectedValue before closing: an empty string for the none entry,
        /// the full column path for a column, and the name for a non-category variable. A null
        /// selection closes without changing the value, and any other node leaves the drop-down
        /// open.
        /// </summary>
        protected override void TreeView_DoubleClick(Object sender, EventArgs e)
        {
            if (TreeView.SelectedNode == null)
            {
                Service.CloseDropDown();
                return;
            }

            if (TreeView.SelectedNode.Text == Loc.GetEnum("DialogResultNone")) //clear value
            {
                Service.CloseDropDown();
                this.selectedValue = "";
                return;
            }

            if (TreeView.SelectedNode.Tag is StiDataColumn)
            {
                Service.CloseDropDown();
                this.selectedValue = StiDataBuilder.GetColumnPathFromNode(TreeView.SelectedNode, true, false);
                return;
            }

            StiVariable variable = TreeView.SelectedNode.Tag as StiVariable;
            if (variable != null && !variable.IsCategory)
            {
                Service.CloseDropDown();
                this.selectedValue = variable.Name;
            }
        }
    }
}
