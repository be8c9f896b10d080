/*
 * Reorders and deletes dictionary items in the report designer's tree, keeping the tree nodes and
 * the report dictionary's collections in step, and opens the connection editor with undo support.
 * MoveNode handles dropping one node onto another: variables and variable categories in four
 * cases, and data sources and columns only among siblings. DeleteFromDictionary reads the tree's
 * selected item. It branches on the type of the node's Tag, or, for group nodes without a Tag, on
 * the node's localized caption. Each path either edits the tree in place or rebuilds it with
 * BuildDictionary and then reselects a neighbouring node, using GetNextNodeTag where needed.
 * InvokeConnectionEditAsync saves an undo point before the editor opens and drops it again if the
 * edit is cancelled.
 */
using System;
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Newtonsoft.Json;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Controls;
using ObtaFen.Components;
using ObtaFen.Dictionary;
using System.Linq;
using Stimulsoft.Base.Helpers;
using ObtaFen.Panels;

namespace ObtaFen.Panels
{
    /// <summary>
    /// A standard panel for working with dictionaries. This class cannot be inherited.
    /// </summary>
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        #region Methods

        /// <summary>
        /// Moves fromNode to the position of toNode, changing both the tree and the matching
        /// dictionary collection. Variable drops are split four ways by whether each node is a
        /// category node. Any other tag is moved only when the two nodes are distinct siblings
        /// under the same parent; in every other case nothing changes.
        /// </summary>
        private void MoveNode(StiTreeViewItem fromNode, StiTreeViewItem toNode)
        {
            if (fromNode.Tag is StiVariable)
            {
                #region Move Variables

                var toVariable = toNode.Tag as StiVariable;
                var fromVariable = fromNode.Tag as StiVariable;
                // Both tags must be variables, so dropping a variable onto a node of another kind
                // has no effect.
                if (toVariable == null || fromVariable == null) return;

                if (!IsCategoryVariable(fromNode) && !IsCategoryVariable(toNode))
                {
                    // Both indices are read before removal; the insert position is read after it.
                    // For example, moving A onto C in [A,B,C,D]: removal gives [B,C,D], newIndex
                    // is 1, and because 0 < 2 A goes in at 2, giving [B,C,A,D]. Moving D onto B:
                    // newIndex is 1, so the result is [A,D,B,C].
                    int indexFrom = Report.Dictionary.Variables.IndexOf(fromVariable);
                    int indexTo = Report.Dictionary.Variables.IndexOf(toVariable);
                    Report.Dictionary.Variables.Remove(fromVariable);
                    var newIndex = Report.Dictionary.Variables.IndexOf(toVariable);
                    ((TreeViewItem)fromNode.Parent).Items.Remove(fromNode);
                    // A downward move places the item after the target and an upward move places
                    // it before, so the tree and the collection end up in the same order.
                    if (indexFrom < indexTo)
                    {
                        int index = ((TreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                        ((TreeViewItem)toNode.Parent).Items.Insert(index + 1, fromNode);
                        Report.Dictionary.Variables.Insert(newIndex + 1, fromVariable);
                    }
                    else
                    {
                        int index = ((TreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                        ((TreeViewItem)toNode.Parent).Items.Insert(index, fromNode);
                        Report.Dictionary.Variables.Insert(newIndex, fromVariable);
                    }
                    fromNode.IsSelected = true;
                    // The moved variable takes the target's category, so a drop across categories
                    // also reassigns it.
                    fromVariable.Category = toVariable.Category;
                }
                else if (!IsCategoryVariable(fromNode) && IsCategoryVariable(toNode))
                {
                    // The index is taken before fromVariable is removed, so the variable ends up
                    // just after or just before the category variable, depending on which side it
                    // started from. The tree node is appended as the last child of the category
                    // node.
                    var toVarIndex = Report.Dictionary.Variables.IndexOf(toVariable);

                    Report.Dictionary.Variables.Remove(fromVariable);
                    Report.Dictionary.Variables.Insert(toVarIndex, fromVariable);

                    ((TreeViewItem)fromNode.Parent).Items.Remove(fromNode);
                    ((ItemsControl)toNode).Items.Add(fromNode);

                    fromVariable.Category = toVariable.Category;
                    fromNode.IsSelected = true;
                }
                else if (IsCategoryVariable(fromNode) && IsCategoryVariable(toNode))
                {
                    // The collection is reordered first. The first indices of the two categories
                    // are then read from the reordered collection to decide whether the tree node
                    // goes after or before the target category node.
                    Report.Dictionary.Variables.MoveCategoryTo(fromVariable.Category, toVariable.Category);

                    var indFrom = Report.Dictionary.Variables.GetFirstCategoryIndex(fromVariable.Category);
                    var indTo = Report.Dictionary.Variables.GetFirstCategoryIndex(toVariable.Category);
                    ((TreeViewItem)fromNode.Parent).Items.Remove(fromNode);
                    int index = ((TreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                    if (indFrom > indTo)
                        ((TreeViewItem)toNode.Parent).Items.Insert(index + 1, fromNode);
                    else ((TreeViewItem)toNode.Parent).Items.Insert(index, fromNode);

                    fromNode.IsSelected = true;
                }
                else
                {
                    // In this case the tree is not edited in place. It is rebuilt, and the
                    // selection is restored by finding the node whose tag is the moved variable.
                    if (toVariable == null) fromVariable.Category = string.Empty;
                    else
                    {
                        var ind = Report.Dictionary.Variables.IndexOf(toVariable);
                        Report.Dictionary.Variables.Remove(fromVariable);
                        Report.Dictionary.Variables.Insert(ind, fromVariable);

                        if (!IsCategoryVariable(fromNode))
                            fromVariable.Category = toVariable.Category;
                    }

                    BuildDictionary();
                    rootControl.dictionaryControl.SelectNodeByTag(fromVariable);
                }
                #endregion
            }
            else if (fromNode.Parent == toNode.Parent && fromNode != toNode)
            {
                #region Move Databases, DataSources, Columns
                ((System.Windows.FrameworkElement)rootControl.dictionaryControl.tvData).BeginInit();
                int newIndex = ((TreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                ((TreeViewItem)toNode.Parent).Items.Remove(fromNode);
                ((TreeViewItem)toNode.Parent).Items.Insert(newIndex, fromNode);

                if (fromNode.Tag is StiDataSource)
                {
                    #region DataSources

                    // Relations whose parent or child is the moved data source are collected in
                    // reverse order by Insert(0). After the data source is reinserted, they are
                    // added again to the dictionary's relation collection.
                    StiDataRelationsCollection tempRelationCollection = new StiDataRelationsCollection(Report.Dictionary);
                    if (Report.Dictionary != null)
                    {
                        StiDataSource dataSource = fromNode.Tag as StiDataSource;
                        foreach (StiDataRelation relation in Report.Dictionary.Relations)
                        {
                            if (relation.ParentSource == dataSource || relation.ChildSource == dataSource)
                                tempRelationCollection.Insert(0, relation);
                        }
                    }
                    var sourceDataIndex = Report.Dictionary.DataSources.IndexOf(toNode.Tag as StiDataSource);
                    Report.Dictionary.DataSources.Remove(fromNode.Tag as StiDataSource);
                    Report.Dictionary.DataSources.Insert(sourceDataIndex, fromNode.Tag as StiDataSource);

                    if (tempRelationCollection.Count > 0)
                    {
                        foreach (StiDataRelation relation in tempRelationCollection)
                        {
                            Report.Dictionary.Relations.Add(relation);
                        }
                        tempRelationCollection.Clear();
                    }

                    #endregion
                }
                else if (fromNode.Tag is StiDataColumn)
                {
                    #region DataColumns

                    // A column belongs either to a data source or to a business object; when
                    // DataSource is null, the business object's column collection is reordered.
                    var dataSource = ((StiDataColumn)fromNode.Tag).DataSource;
                    if (dataSource != null)
                    {
                        var dataColumnIndex = dataSource.Columns.IndexOf(toNode.Tag as StiDataColumn);
                        dataSource.Columns.Remove(fromNode.Tag as StiDataColumn);
                        dataSource.Columns.Insert(dataColumnIndex, fromNode.Tag as StiDataColumn);
                    }
                    else
                    {
                        var businessObject = ((StiDataColumn)fromNode.Tag).BusinessObject;
                        var dataColumnIndex = businessObject.Columns.IndexOf(toNode.Tag as StiDataColumn);
                        businessObject.Columns.Remove(fromNode.Tag as StiDataColumn);
                        businessObject.Columns.Insert(dataColumnIndex, fromNode.Tag as StiDataColumn);
                    }
                    #endregion
                }
                if (fromNode != null) fromNode.IsSelected = true;

                ((System.Windows.FrameworkElement)rootControl.dictionaryControl.tvData).EndInit();
                #endregion  
            }
        }

        /// <summary>
        /// Returns true when any relation from dataSource.GetParentRelations() has exactly this
        /// name, compared case-sensitively. Returns false when there are no parent relations or
        /// none matches.
        /// </summary>
        private bool DataSourceContainDataRelation(StiDataSource dataSource, string relationName)
        {
            var parentRelations = dataSource.GetParentRelations();
            foreach (StiDataRelation relation in parentRelations)
            {
                if (relation.Name == relationName) return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the tag to reselect after the tree is rebuilt, because the node objects are
        /// replaced. It returns the next sibling's tag, or the previous sibling's when the node is
        /// last, and the node's own tag when it has no parent or no siblings. For example, with
        /// siblings [a,b,c], c gives b's tag.
        /// </summary>
        private object GetNextNodeTag(StiTreeViewItem node)
        {
            if (node.Parent != null)
            {
                var index = ((TreeViewItem)node.Parent).Items.IndexOf(node);
                if (index < ((TreeViewItem)node.Parent).Items.Count - 1)  //select next node
                {
                    node = ((TreeViewItem)node.Parent).Items[index + 1] as StiTreeViewItem;
                }
                else if (index > 0)  //select previous node
                {
                    node = ((TreeViewItem)node.Parent).Items[index - 1] as StiTreeViewItem;
                }
            }
            return node.Tag;
        }

        /// <summary>
        /// Delete a data element from the dictionary.
        /// </summary>
        private void DeleteFromDictionary()
        {
            // Everything acts on the tree's selected item; when nothing is selected, only
            // DictionaryCheck runs.
            var node = ((System.Windows.Controls.TreeView)rootControl.dictionaryControl.tvData).SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                if (node.Tag != null)
                {
                    // Branches that update the tree themselves set refresh to false. Otherwise the
                    // method ends by rebuilding the tree and selecting the neighbour given by
                    // GetNextNodeTag.
                    bool refresh = true;
                    #region Categories
                    // A data source category node removes every data source whose category name
                    // matches, ignoring case through ToLowerInvariant. The index only moves
                    // forward past entries that are kept, and count shrinks with each removal so
                    // that no entry is skipped.
                    var dataInfo = node.Tag as StiCloudDictionaryControl.DataInfo;
                    if (dataInfo != null && dataInfo.IsDataSourcesCategory)
                    {
                        var dictionary = Designer.Report.Dictionary;
                        var name = dataInfo.Name.ToLowerInvariant();
                        int i = 0;
                        int count = dictionary.DataSources.Count;
                        while (i < count)
                        {
                            var dataSource = dictionary.DataSources[i];
                            var category = dataSource.GetCategoryName().ToLowerInvariant();
                            if (name == category)
                            {
                                dictionary.DataSources.RemoveAt(i);
                                count--;
                            }
                            else i++;
                        }
                        var parentRoot = (StiTreeViewItem)node.Parent;
                        parentRoot.Items.Remove(node);
                        parentRoot.IsSelected = true;
                        rootControl.dictionaryControl.CheckDataSourcesNode();
                        refresh = false;
                    }
                    #endregion

                    #region DataSources
                    var dataSourceObj = node.Tag as StiDataSource;
                    // In this and the following branches, inherited items are left in place; only
                    // items the report owns are deleted.
                    if (dataSourceObj != null && !dataSourceObj.Inherited)
                    {
                        refresh = false;
                        var parentNode = node.Parent as StiTreeViewItem;
                        // The index read before removal is used to select the node that now sits
                        // at that position, or the one before it if the removed node was last;
                        // when no children remain, the parent is selected. For example, deleting c
                        // at index 2 of [a,b,c] leaves a count of 2, so delIndex drops to 1 and b
                        // is selected.
                        var delIndex = parentNode.Items.IndexOf(node);
                        parentNode.Items.RemoveAt(delIndex);
                        if (parentNode.Items.Count == 0)
                        {
                            parentNode.IsSelected = true;
                        }
                        else
                        {
                            if (delIndex >= parentNode.Items.Count) delIndex--;
                            ((StiTreeViewItem)parentNode.Items[delIndex]).IsSelected = true;
                        }
                        Report.Dictionary.DataSources.Remove(dataSourceObj);
                    }
                    #endregion

                    #region BusinessObjects
                    var businessObject = node.Tag as StiBusinessObject;
                    if (businessObject != null && !businessObject.Inherited)
                    {
                        refresh = false;
                        var parentNode = node.Parent as StiTreeViewItem;
                        var delIndex = parentNode.Items.IndexOf(node);
                        parentNode.Items.RemoveAt(delIndex);
                        if (parentNode.Items.Count == 0)
                        {
                            parentNode.IsSelected = true;
                        }
                        else
                        {
                            if (delIndex >= parentNode.Items.Count) delIndex--;
                            ((StiTreeViewItem)parentNode.Items[delIndex]).IsSelected = true;
                        }

                        // A nested business object is removed from its parent's collection and
                        // unlinked; a top-level one is removed from the dictionary.
                        if (businessObject.ParentBusinessObject != null)
                        {
                            businessObject.ParentBusinessObject.BusinessObjects.Remove(businessObject);
                            businessObject.ParentBusinessObject = null;
                        }
                        else
                        {
                            Report.Dictionary.BusinessObjects.Remove(businessObject);
                        }
                    }
                    #endregion

                    #region Columns
                    var column = node.Tag as StiDataColumn;
                    if (column != null && !column.Inherited)
                    {
                        refresh = false;
                        var parentNode = node.Parent as StiTreeViewItem;
                        var delIndex = parentNode.Items.IndexOf(node);
                        parentNode.Items.RemoveAt(delIndex);
                        if (parentNode.Items.Count == 0)
                        {
                            parentNode.IsSelected = true;
                        }
                        else
                        {
                            if (delIndex >= parentNode.Items.Count) delIndex--;
                            ((StiTreeViewItem)parentNode.Items[delIndex]).IsSelected = true;
                        }

                        if (column.DataSource != null) column.DataSource.Columns.Remove(column);
                        else if (column.BusinessObject != null) column.BusinessObject.Columns.Remove(column);
                    }
                    #endregion

                    #region Parameters
                    var parameter = node.Tag as StiDataParameter;
                    // The parameter, relation, database and business object category branches
                    // leave refresh as true, so the tree is rebuilt afterwards.
                    if (parameter != null && !parameter.Inherited) parameter.DataSource.Parameters.Remove(parameter);
                    #endregion

                    #region Relations
                    var relation = node.Tag as StiDataRelation;
                    if (relation != null && !relation.Inherited) Report.Dictionary.Relations.Remove(relation);
                    #endregion

                    #region Database
                    var database = node.Tag as PriviVel;
                    if (database != null && !database.Inherited)
                    {
                        // The data sources shown as children of the database node are removed
                        // along with it, and the dictionary is then reconnected with
                        // Connect(false, null).
                        foreach (StiTreeViewItem item in node.Items)
                        {
                            var ds = item.Tag as StiDataSource;
                            if (ds != null) Report.Dictionary.DataSources.Remove(ds);
                        }
                        Report.Dictionary.Databases.Remove(database);
                        Report.Dictionary.Connect(false, null);
                    }

                    #endregion

                    #region Variable
                    var variable = node.Tag as StiVariable;
                    if (variable != null && !variable.Inherited)
                    {
                        // A category node removes the whole category through RemoveCategory; a
                        // plain variable node removes only that variable. Either way, the tree
                        // node is removed directly rather than by a rebuild.
                        if (!IsCategoryVariable(node)) Report.Dictionary.Variables.Remove(variable);
                        else Report.Dictionary.Variables.RemoveCategory(variable.Category);
                        refresh = false;
                        rootControl.dictionaryControl.RemoveVariable(variable);
                    }
                    #endregion

                    #region Resources
                    var resource = node.Tag as StiResource;
                    if (resource != null && !resource.Inherited)
                    {
                        // When databases or components use the resource, a dialog listing them
                        // asks for confirmation. Any result other than true, including a dialog
                        // closed without choosing, keeps the resource and skips the rebuild.
                        var databases = StiUsedResourceHelper.GetDatabasesUsedResource(Report, resource);
                        var components = StiUsedResourceHelper.GetComponentsUsedResource(Report, resource);
                        bool isAllowRemove = true;

                        if (databases.Count > 0 || components.Count > 0)
                        {
                            var resourceWindow = new ObtaFen.Components.StiDeleteUsedResourceWindow(resource, databases, components)
                            {
                                Owner = StiWindowHelper.FindWindow(Designer.DesignerControl as StiDesignerControl)
                            };
                            var dialogResult = resourceWindow.ShowDialog();

                            if (dialogResult != true)
                            {
                                isAllowRemove = false;
                                refresh = false;
                            }
                        }

                        if (isAllowRemove)
                            Report.Dictionary.Resources.Remove(resource);
                    }
                    #endregion

                    #region BusinessObjectCategory
                    // Removes every business object whose category equals this one, compared
                    // case-sensitively, unlike the data source category branch.
                    if (node.Tag is StiBusinessObjectCategory)
                    {
                        var category = ((StiBusinessObjectCategory)node.Tag).Category;
                        int i = 0;
                        while (i < Report.Dictionary.BusinessObjects.Count)
                        {
                            var businessObj = Report.Dictionary.BusinessObjects[i];
                            if (businessObj.Category == category)
                            {
                                Report.Dictionary.BusinessObjects.RemoveAt(i);
                            }
                            else i++;
                        }
                    }
                    #endregion

                    if (refresh)
                    {
                        var selectedNode = GetNextNodeTag(node);
                        BuildDictionary();
                        rootControl.dictionaryControl.SelectNodeByTag(selectedNode);
                    }
                }
                else
                {
                    #region Parameters
                    // Nodes without a Tag are group nodes, recognized by their localized captions.
                    // For the Parameters node, the node to select next is found before the
                    // rebuild, falling back to the parent's first child. Only the first child's
                    // parameter is checked before all parameters of that data source are cleared.
                    if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Parameters"))
                    {
                        var nextNode = StiTreeViewHelper.GetNextVisibleItem(node);
                        if (nextNode == null)
                            nextNode = ((TreeViewItem)node.Parent).Items[0] as StiTreeViewItem;

                        var parametersNode = ((TreeViewItem)node).Items[0] as StiTreeViewItem;
                        var parameter = parametersNode.Tag as StiDataParameter;

                        if (parameter != null && !parameter.Inherited)
                            parameter.DataSource.Parameters.Clear();

                        BuildDictionary();
                        if (nextNode != null) nextNode.IsSelected = true;
                        return;
                    }
                    #endregion

                    #region DataSources
                    // These group captions clear their collections outright with Clear. For
                    // DataSources this covers databases, data sources and relations.
                    if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "DataSources"))
                    {
                        Report.Dictionary.Databases.Clear();
                        Report.Dictionary.DataSources.Clear();
                        Report.Dictionary.Relations.Clear();
                    }
                    #endregion

                    #region BusinessObjects
                    if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("Report", "BusinessObjects"))
                    {
                        Report.Dictionary.BusinessObjects.Clear();
                    }
                    #endregion

                    // Root-level group nodes lead to a rebuild followed by selecting the next
                    // visible item, or the first root item when there is none.
                    if (((ItemsControl)rootControl.dictionaryControl.tvData).Items.Contains(node))
                    {
                        var nextNode = StiTreeViewHelper.GetNextVisibleItem(node);
                        if (nextNode == null)
                            nextNode = ((ItemsControl)rootControl.dictionaryControl.tvData).Items[0] as StiTreeViewItem;

                        if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "CategoryConnections"))
                        {
                            // Only non-inherited connections are removed: the index advances past
                            // inherited ones and stays put after a removal. Connect(false, null)
                            // then runs on what remains.
                            int i = 0;
                            while (i < Report.Dictionary.Databases.Count)
                            {
                                var db = Report.Dictionary.Databases[i];
                                if (db.Inherited) i++;
                                else Report.Dictionary.Databases.RemoveAt(i);
                            }
                            Report.Dictionary.Connect(false, null);
                        }
                        else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Variables"))
                        {
                            // Variables are filtered the same way, keeping only inherited ones.
                            int i = 0;
                            while (i < Report.Dictionary.Variables.Count)
                            {
                                var variable = Report.Dictionary.Variables[i];
                                if (variable.Inherited) i++;
                                else Report.Dictionary.Variables.RemoveAt(i);
                            }
                        }

                        BuildDictionary();
                        if (nextNode != null) nextNode.IsSelected = true;
                    }
                    else
                    {       //Delete relation from parent DataSource to primary DataSource

                        // This applies to a node without a Tag whose parent is the root
                        // DataSources node. Its child data sources that are not inherited are
                        // removed, and the Hashtable is used as a set of them.
                        StiTreeViewItem primaryDataSourceNode = ((StiTreeViewItem)((System.Windows.Controls.TreeView)rootControl.dictionaryControl.tvData).SelectedItem).Parent as StiTreeViewItem;
                        if (primaryDataSourceNode != null && ((ItemsControl)rootControl.dictionaryControl.tvData).Items.Contains(primaryDataSourceNode) &&
                            StiTreeViewHelper.GetTextFromNode(primaryDataSourceNode) == StiLocalization.Get("PropertyMain", "DataSources"))
                        {
                            Hashtable deletedDataSources = new Hashtable();

                            foreach (StiTreeViewItem dataSourceNode in ((StiTreeViewItem)((System.Windows.Controls.TreeView)rootControl.dictionaryControl.tvData).SelectedItem).Items)
                            {
                                StiDataSource dataSource = dataSourceNode.Tag as StiDataSource;
                                if (dataSource != null && !dataSource.Inherited)
                                {
                                    deletedDataSources[dataSource] = dataSource;
                                    this.Report.Dictionary.DataSources.Remove(dataSource);
                                }
                            }

                            // Removes every relation that refers to a deleted data source on
                            // either side; the Hashtable indexer returns null for sources that
                            // were not deleted.
                            int index = 0;
                            while (index < this.Report.Dictionary.Relations.Count)
                            {
                                StiDataRelation relation = this.Report.Dictionary.Relations[index];
                                if (deletedDataSources[relation.ParentSource] != null || deletedDataSources[relation.ChildSource] != null)
                                    this.Report.Dictionary.Relations.RemoveAt(index);
                                else
                                    index++;
                            }
                        }

                        // The next sibling, or the previous one when the node is last, is marked
                        // selected before the tree is rebuilt.
                        var parentNode = node.Parent as StiTreeViewItem;
                        var index2 = parentNode.Items.IndexOf(node);
                        if (index2 < parentNode.Items.Count - 1)  //select next node
                        {
                            node = parentNode.Items[index2 + 1] as StiTreeViewItem;
                        }
                        else if (index2 > 0)  //select previous node
                        {
                            node = parentNode.Items[index2 - 1] as StiTreeViewItem;
                        }
                        if (node != null) node.IsSelected = true;
                        BuildDictionary();
                    }
                }
            }
            // Runs after every path except the Parameters group branch, which returns early.
            DictionaryCheck();
        }

        /// <summary>
        /// Opens the connection editor for the given database and returns true only when it closes
        /// with OK; in that case the dictionary is reconnected and the tree rebuilt.
        /// </summary>
        public async Task<bool> InvokeConnectionEditAsync(PriviVel database)
        {
            // The undo point is saved before editing so that an accepted edit can be undone as one
            // step.
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseEdit"));

            var result = await StiCloudDataEditors.EditConnectionAsync(this.Designer, this.Designer.Report, database, false, null);
            if (result == DialogResult.OK)
            {
                Report.Dictionary.Connect(false, null);
                BuildDictionary();

                return true;
            }
            else
            {
                // On any other result, the entry just saved is popped when an undo stack exists
                // and can undo, so a cancelled edit leaves no undo step.
                if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo)
                {
                    this.Designer.UndoRedo.UndoStackPop();
                }
            }

            return false;
        }

        #endregion
    }
}
