/*
 * Handles two edits in the report dictionary tree: moving a dragged node onto another node, and
 * deleting the selected node. Each path keeps the tree view items and the report dictionary
 * collections in step. It does this either by moving the same object in both, or by changing the
 * dictionary and calling BuildDictionary to rebuild the tree and then reselecting a node by its
 * tag. GetNextNodeTag records a neighbour's tag before a deletion so the selection can be restored
 * after the rebuild. Deletion finishes with DictionaryCheck on every path except the Parameters
 * heading, which returns early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using ObtaFen.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf.Win32;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Editor.Wpf;
using System.Windows.Markup;
using Stimulsoft.Report.Helpers;
using ObtaFen.Dictionary;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

namespace ObtaFen.Panels
{
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods
        /// <summary>
        /// Variable nodes follow four cases, chosen by whether each node is a category node
        /// according to IsCategoryVariable. Every other kind of node can only be reordered among
        /// its own siblings; a drop onto a node with a different parent does nothing.
        /// </summary>
        private void MoveNode(StiTreeViewItem fromNode, StiTreeViewItem toNode)
        {
            if (fromNode.Tag is StiVariable)
            {
                var toVariable = toNode.Tag as StiVariable;
                var fromVariable = fromNode.Tag as StiVariable;
                // Both tags must be variables, even when one of the nodes is a category heading;
                // otherwise the move is ignored.
                if (toVariable == null || fromVariable == null) return;

                if (!this.IsCategoryVariable(fromNode) && !this.IsCategoryVariable(toNode))
                {
                    // Both indexes are read before the removal so they show the direction of the
                    // move. For example, in [A,B,C,D], dropping A on C gives 0 and 2, so the move
                    // is downward.
                    int fromIndex = this.Report.Dictionary.Variables.IndexOf(fromVariable);
                    int targetIndex = this.Report.Dictionary.Variables.IndexOf(toVariable);

                    this.Report.Dictionary.Variables.Remove(fromVariable);
                    // The target index is read again after the removal because taking out an
                    // earlier item shifts the target down by one. Dropping A on C leaves [B,C,D]
                    // with C at 1, and inserting at 1+1 gives [B,C,A,D]. Dropping D on B gives
                    // [A,D,B,C]. A downward move therefore lands after the target and an upward
                    // move lands before it.
                    int insertTargetIndex = this.Report.Dictionary.Variables.IndexOf(toVariable);

                    ((StiTreeViewItem)fromNode.Parent).Items.Remove(fromNode);

                    // The tree node follows the same after/before rule as the list. Its index is
                    // measured after fromNode was removed from the tree, so the two stay aligned.
                    if (fromIndex < targetIndex)
                    {
                        int insertOldIndex = ((StiTreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                        ((StiTreeViewItem)toNode.Parent).Items.Insert(insertOldIndex + 1, fromNode);

                        this.Report.Dictionary.Variables.Insert(insertTargetIndex + 1, fromVariable);
                    }
                    else
                    {
                        int insertOldIndex = ((StiTreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                        ((StiTreeViewItem)toNode.Parent).Items.Insert(insertOldIndex, fromNode);

                        this.Report.Dictionary.Variables.Insert(insertTargetIndex, fromVariable);
                    }

                    ((TreeViewItem)fromNode).IsSelected = true;
                    // The moved variable takes the target's category so that it belongs to the
                    // group it was dropped into.
                    fromVariable.Category = toVariable.Category;
                }
                else if (!this.IsCategoryVariable(fromNode) && this.IsCategoryVariable(toNode))
                {
                    // Dropping a plain variable on a category node puts it in the dictionary list
                    // just before the category's variable. In the tree it becomes the last child
                    // of the category node. The index here is read before the removal.
                    int insertOldIndex = this.Report.Dictionary.Variables.IndexOf(toVariable);
                    this.Report.Dictionary.Variables.Remove(fromVariable);
                    this.Report.Dictionary.Variables.Insert(insertOldIndex, fromVariable);

                    ((StiTreeViewItem)fromNode.Parent).Items.Remove(fromNode);
                    ((ItemsControl)toNode).Items.Add(fromNode);
                    fromVariable.Category = toVariable.Category;

                    ((TreeViewItem)fromNode).IsSelected = true;
                }
                else if (this.IsCategoryVariable(fromNode) && this.IsCategoryVariable(toNode))
                {
                    // For two category nodes, MoveCategoryTo reorders whole categories in the
                    // dictionary. The first indexes read afterwards decide whether the tree node
                    // goes after or before the target. If fromIndex is greater than targetIndex,
                    // it is inserted after the target.
                    this.Report.Dictionary.Variables.MoveCategoryTo(fromVariable.Category, toVariable.Category);
                    int fromIndex = this.Report.Dictionary.Variables.GetFirstCategoryIndex(fromVariable.Category);
                    int targetIndex = this.Report.Dictionary.Variables.GetFirstCategoryIndex(toVariable.Category);

                    ((StiTreeViewItem)fromNode.Parent).Items.Remove(fromNode);
                    int insertOldIndex = ((StiTreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                    if (fromIndex > targetIndex)
                    {
                        ((StiTreeViewItem)toNode.Parent).Items.Insert(insertOldIndex + 1, fromNode);
                    }
                    else
                    {
                        ((StiTreeViewItem)toNode.Parent).Items.Insert(insertOldIndex, fromNode);
                    }

                    ((TreeViewItem)fromNode).IsSelected = true;
                }
                else
                {
                    // The remaining case is a category node dropped on a plain variable. Only the
                    // dictionary order is changed directly, using the target's index read before
                    // the removal.
                    if (toVariable == null)
                    {
                        fromVariable.Category = string.Empty;
                    }
                    else
                    {
                        int oldIndex = this.Report.Dictionary.Variables.IndexOf(toVariable);
                        this.Report.Dictionary.Variables.Remove(fromVariable);
                        this.Report.Dictionary.Variables.Insert(oldIndex, fromVariable);

                        if (!this.IsCategoryVariable(fromNode))
                        {
                            fromVariable.Category = toVariable.Category;
                        }
                    }

                    // This case rebuilds the whole tree instead of moving the node, then reselects
                    // the moved variable by its tag.
                    this.BuildDictionary();
                    this.rootControl.dictionaryControl.SelectNodeByTag(fromVariable);
                }
            }
            else if (fromNode.Parent == toNode.Parent && fromNode != toNode)
            {
                // BeginInit and EndInit bracket the tree changes so that the remove and insert are
                // applied as one update.
                this.rootControl.dictionaryControl.treeViewData.BeginInit();
                // The target's index is taken before fromNode leaves the shared parent. For
                // example, in [a,b,c], dropping a on c inserts at 2 and gives [b,c,a]. Dropping c
                // on a inserts at 0 and gives [c,a,b].
                int insertOldIndex = ((StiTreeViewItem)toNode.Parent).Items.IndexOf(toNode);
                int fromOldIndex = ((StiTreeViewItem)fromNode.Parent).Items.IndexOf(fromNode);

                ((StiTreeViewItem)toNode.Parent).Items.Remove(fromNode);
                ((StiTreeViewItem)toNode.Parent).Items.Insert(insertOldIndex, fromNode);

                if (fromNode.Tag is StiDataSource)
                {
                    // Relations that reference the moved data source as parent or child are copied
                    // into a separate collection before the source is removed. They are added back
                    // to Relations after it is reinserted, so the move keeps those relations in
                    // the dictionary.
                    StiDataRelationsCollection relations = new StiDataRelationsCollection(this.Report.Dictionary);
                    if (this.Report.Dictionary != null)
                    {
                        StiDataSource dataSource = fromNode.Tag as StiDataSource;
                        foreach (StiDataRelation relation in this.Report.Dictionary.Relations)
                        {
                            if (relation.ParentSource == dataSource || relation.ChildSource == dataSource)
                            {
                                // Inserting at position 0 reverses their order, so they are
                                // re-added to Relations last-found first.
                                relations.Insert(0, relation);
                            }
                        }
                    }

                    // The data source list uses the same rule as the tree: the target index is
                    // read before the removal, then the source is inserted at that index.
                    int oldIndex = this.Report.Dictionary.DataSources.IndexOf(toNode.Tag as StiDataSource);
                    this.Report.Dictionary.DataSources.Remove(fromNode.Tag as StiDataSource);
                    this.Report.Dictionary.DataSources.Insert(oldIndex, fromNode.Tag as StiDataSource);

                    if (relations.Count > 0)
                    {
                        foreach (StiDataRelation relation in relations)
                        {
                            this.Report.Dictionary.Relations.Add(relation);
                        }
                        relations.Clear();
                    }
                }
                else if (fromNode.Tag is StiDataColumn)
                {
                    // A column belongs either to a data source or to a business object. When
                    // DataSource is null, the business object's Columns collection is reordered
                    // instead.
                    var ds = ((StiDataColumn)fromNode.Tag).DataSource;
                    if (ds != null)
                    {
                        int oldIndex = ds.Columns.IndexOf(toNode.Tag as StiDataColumn);
                        ds.Columns.Remove(fromNode.Tag as StiDataColumn);
                        ds.Columns.Insert(oldIndex, fromNode.Tag as StiDataColumn);
                    }
                    else
                    {
                        var bo = ((StiDataColumn)fromNode.Tag).BusinessObject;
                        int oldIndex = bo.Columns.IndexOf(toNode.Tag as StiDataColumn);
                        bo.Columns.Remove(fromNode.Tag as StiDataColumn);
                        bo.Columns.Insert(oldIndex, fromNode.Tag as StiDataColumn);
                    }
                }

                if (fromNode != null)
                {
                    ((TreeViewItem)fromNode).IsSelected = true;
                }
                // Pairs with BeginInit above; it runs only after both the tree and the dictionary
                // have been reordered.
                this.rootControl.dictionaryControl.treeViewData.EndInit();
            }
        }

        /// <summary>
        /// Returns true if the data source has a parent relation with the specified name.
        /// </summary>
        private bool DataSourceContainDataRelation(StiDataSource dataSource, string relationName)
        {
            // Only the relations in which this data source is the child, as returned by
            // GetParentRelations, are searched. The name comparison is exact and case-sensitive.
            StiDataRelationsCollection relations = dataSource.GetParentRelations();
            foreach (StiDataRelation relation in relations)
            {
                if (relation.Name == relationName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns tag of the next dictionary element.
        /// </summary>
        /// <param name="node">Dictionary element current.</param>
        /// <returns>Tag of the dictionary element</returns>
        private object GetNextNodeTag(StiTreeViewItem node)
        {
            // The next sibling is preferred, then the previous one. An only child, or a node with
            // no parent, returns its own tag. For example, for the last of three siblings the
            // result is the tag of the second sibling.
            if (node.Parent != null)
            {
                int oldIndex = (node.Parent as StiTreeViewItem).Items.IndexOf(node);
                if (oldIndex < (node.Parent as StiTreeViewItem).Items.Count - 1)
                {
                    node = (node.Parent as StiTreeViewItem).Items[oldIndex + 1] as StiTreeViewItem;
                }
                else if (oldIndex > 0)
                {
                    node = (node.Parent as StiTreeViewItem).Items[oldIndex - 1] as StiTreeViewItem;
                }
            }
            return node.Tag;
        }

        /// <summary>
        /// The selected node's tag is tested against each supported type in turn, and every
        /// matching block acts. A node whose tag is null is a heading and is recognised by its
        /// localized text. Inherited items are left in the dictionary.
        /// </summary>
        private void DeleteFromDictionary()
        {
            var node = rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                if (node.Tag != null)
                {
                    // Blocks that set the selection themselves clear this flag. If it is still
                    // true at the end, the tree is rebuilt and a neighbour is selected by tag.
                    bool changeSelectedItem = true;

                    #region DataInfo
                    var dataInfo = node.Tag as StiDictionaryControl.DataInfo;
                    if (dataInfo != null && dataInfo.IsDataSourcesCategory)
                    {
                        StiDictionary dict = this.Designer.Report.Dictionary;
                        // Categories are compared in lower case, so a heading named "Sales"
                        // removes sources whose category is "sales".
                        string category = dataInfo.Name.ToLowerInvariant();
                        int count = dict.DataSources.Count;
                        // The index advances only when nothing was removed, and count shrinks with
                        // each removal. For example, with sources in categories [A,A,B] and the
                        // category "a", index 0 is removed twice and then B at index 0 stops the
                        // loop once index reaches 1.
                        for (int index = 0; index < count;)
                        {
                            StiDataSource ds = dict.DataSources[index];
                            string name = ds.GetCategoryName().ToLowerInvariant();
                            if (category == name)
                            {
                                dict.DataSources.RemoveAt(index);
                                count--;
                            }
                            else
                                index++;
                        }

                        // The heading node is removed directly and its parent is selected, so no
                        // rebuild is needed. CheckDataSourcesNode then refreshes the data sources
                        // heading.
                        var parent = (StiTreeViewItem)node.Parent;
                        parent.Items.Remove(node);
                        parent.IsSelected = true;
                        rootControl.dictionaryControl.CheckDataSourcesNode();
                        changeSelectedItem = false;
                    }
                    #endregion

                    #region DataSource
                    var dataSource = node.Tag as StiDataSource;
                    if (dataSource != null && !dataSource.Inherited)
                    {
                        changeSelectedItem = false;
                        var parent = node.Parent as StiTreeViewItem;
                        // After RemoveAt, the same index points at the next sibling. If the
                        // deleted node was last, the index steps back one. For example, deleting
                        // index 2 of 3 selects index 1. If no siblings are left, the parent is
                        // selected.
                        int index = parent.Items.IndexOf(node);
                        parent.Items.RemoveAt(index);

                        if (parent.Items.Count == 0)
                        {
                            parent.IsSelected = true;
                        }
                        else
                        {
                            if (index >= parent.Items.Count)
                                index--;

                            ((StiTreeViewItem)parent.Items[index]).IsSelected = true;
                        }
                        // The source is removed from the dictionary only after the tree and
                        // selection are updated.
                        this.Report.Dictionary.DataSources.Remove(dataSource);
                    }
                    #endregion

                    #region BusinessObject
                    var businessObject = node.Tag as StiBusinessObject;
                    if (businessObject != null && !businessObject.Inherited)
                    {
                        changeSelectedItem = false;
                        var parent = node.Parent as StiTreeViewItem;
                        int index = parent.Items.IndexOf(node);
                        parent.Items.RemoveAt(index);

                        if (parent.Items.Count == 0)
                        {
                            parent.IsSelected = true;
                        }
                        else
                        {
                            if (index >= parent.Items.Count)
                                index--;

                            ((StiTreeViewItem)parent.Items[index]).IsSelected = true;
                        }

                        // A nested business object is held in its parent's BusinessObjects
                        // collection and its ParentBusinessObject link is cleared. A top-level one
                        // is held directly by the dictionary.
                        if (businessObject.ParentBusinessObject != null)
                        {
                            businessObject.ParentBusinessObject.BusinessObjects.Remove(businessObject);
                            businessObject.ParentBusinessObject = null;
                        }
                        else
                        {
                            this.Report.Dictionary.BusinessObjects.Remove(businessObject);
                        }
                    }
                    #endregion

                    #region DataColumn
                    var column = node.Tag as StiDataColumn;
                    if (column != null && !column.Inherited)
                    {
                        changeSelectedItem = false;
                        var parent = node.Parent as StiTreeViewItem;
                        int index = parent.Items.IndexOf(node);
                        parent.Items.RemoveAt(index);

                        if (parent.Items.Count == 0)
                        {
                            parent.IsSelected = true;
                        }
                        else
                        {
                            if (index >= parent.Items.Count)
                                index--;

                            ((StiTreeViewItem)parent.Items[index]).IsSelected = true;
                        }

                        // The column is removed from whichever owner it has. A column with neither
                        // owner keeps its place in the dictionary, although its tree node is
                        // already gone.
                        if (column.DataSource != null)
                        {
                            column.DataSource.Columns.Remove(column);
                        }
                        else if (column.BusinessObject != null)
                        {
                            column.BusinessObject.Columns.Remove(column);
                        }
                    }
                    #endregion

                    #region DataParameter
                    var parameter = node.Tag as StiDataParameter;
                    if (parameter != null && !parameter.Inherited)
                    {
                        // The tree is not touched here. Because changeSelectedItem stays true, the
                        // rebuild at the end removes the node.
                        parameter.DataSource.Parameters.Remove(parameter);
                    }
                    #endregion

                    #region DataRelation
                    var relation = node.Tag as StiDataRelation;
                    if (relation != null && !relation.Inherited)
                    {
                        this.Report.Dictionary.Relations.Remove(relation);
                    }
                    #endregion

                    #region DataBase
                    // For a PriviVel tag, the data sources shown as its child nodes are removed
                    // first, then the PriviVel itself. Connect(false, null, true) is then called
                    // on the dictionary.
                    var data = node.Tag as PriviVel;
                    if (data != null && !data.Inherited)
                    {
                        foreach (StiTreeViewItem item in ((ItemsControl)node).Items)
                        {
                            StiDataSource ds = item.Tag as StiDataSource;
                            if (ds != null)
                            {
                                this.Report.Dictionary.DataSources.Remove(ds);
                            }
                        }
                        this.Report.Dictionary.Databases.Remove(data);
                        this.Report.Dictionary.Connect(false, null, true);
                    }
                    #endregion

                    #region Variable
                    var variable = node.Tag as StiVariable;
                    if (variable != null && !variable.Inherited)
                    {
                        // A category node removes every variable of that category through
                        // RemoveCategory. A plain variable node removes only that variable.
                        if (!this.IsCategoryVariable(node))
                        {
                            this.Report.Dictionary.Variables.Remove(variable);
                        }
                        else
                        {
                            this.Report.Dictionary.Variables.RemoveCategory(variable.Category);
                        }

                        changeSelectedItem = false;
                        // RemoveVariable updates the tree for the removed variable or category, so
                        // the final rebuild is skipped.
                        rootControl.dictionaryControl.RemoveVariable(variable);
                    }
                    #endregion

                    #region UserFunction
                    var userFunction = node.Tag as StiUserFunction;
                    // User functions have no Inherited check; any matching function is removed
                    // from the dictionary and from the tree.
                    if (userFunction != null)
                    {
                        this.Report.Dictionary.UserFunctions.Remove(userFunction);

                        changeSelectedItem = false;
                        var parent = (StiTreeViewItem)node.Parent;
                        parent.Items.Remove(node);
                    }
                    #endregion

                    #region ResourceTag
                    var resource = node.Tag as StiResource;
                    if (resource != null && !resource.Inherited)
                    {
                        // The helpers list the databases and the components that use this
                        // resource. When either list is non-empty, the user must confirm in a
                        // window before the resource is removed.
                        var dbList = StiUsedResourceHelper.GetDatabasesUsedResource(this.Report, resource);
                        var componentsList = StiUsedResourceHelper.GetComponentsUsedResource(this.Report, resource);
                        bool removeFromCollection = true;

                        if (dbList.Count > 0 || componentsList.Count > 0)
                        {
                            var window = new StiDeleteUsedResourceWindow(resource, dbList, componentsList)
                            {
                                Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this.Designer)
                            };
                            // A ShowDialog result of false keeps the resource in place and also
                            // skips the rebuild and reselect at the end.
                            if (window.ShowDialog() == false)
                            {
                                removeFromCollection = false;
                                changeSelectedItem = false;
                            }
                        }

                        if (removeFromCollection)
                            this.Report.Dictionary.Resources.Remove(resource);
                    }
                    #endregion

                    #region BusinessObjectCategory
                    if (node.Tag is StiBusinessObjectCategory)
                    {
                        var category = ((StiBusinessObjectCategory)node.Tag).Category;
                        // Only top-level business objects are scanned. Unlike the data-source
                        // category above, the category comparison here is exact and
                        // case-sensitive.
                        for (var index = 0; index < this.Report.Dictionary.BusinessObjects.Count;)
                        {
                            var bo = this.Report.Dictionary.BusinessObjects[index];
                            if (bo.Category == category)
                                this.Report.Dictionary.BusinessObjects.RemoveAt(index);
                            else
                                index++;
                        }
                    }
                    #endregion

                    #region Select the next item
                    // The neighbour's tag is read before the rebuild, and the new selection is
                    // then found by that tag.
                    if (changeSelectedItem)
                    {
                        var tag = GetNextNodeTag(node);

                        BuildDictionary();
                        rootControl.dictionaryControl.SelectNodeByTag(tag);
                    }
                    #endregion
                }
                else
                {
                    // Headings are compared with StiLocalization text, so the match follows the
                    // current interface language.
                    if (node.GetTextFromNode() == StiLocalization.Get("PropertyMain", "Parameters"))
                    {
                        // The next visible item is chosen before the rebuild. If there is none,
                        // the first item under the parent is used.
                        var selectedItem = node.GetNextVisibleItem();
                        if (selectedItem == null)
                            selectedItem = ((StiTreeViewItem)node.Parent).Items[0] as StiTreeViewItem;

                        // The first child parameter is used to reach the owning data source, and
                        // all of that source's parameters are cleared in one call. If the first
                        // child is inherited, nothing is cleared.
                        var item = ((ItemsControl)node).Items[0] as StiTreeViewItem;
                        var parameter = item.Tag as StiDataParameter;
                        if (parameter != null && !parameter.Inherited)
                            parameter.DataSource.Parameters.Clear();

                        BuildDictionary();
                        if (selectedItem != null)
                            selectedItem.IsSelected = true;
                        // Returning here skips DictionaryCheck at the end of the method.
                        return;
                    }
                    else if (node.GetTextFromNode() == StiLocalization.Get("PropertyMain", "DataSources"))
                    {
                        // The DataSources heading empties the databases, data sources and
                        // relations with Clear, including inherited entries. The BusinessObjects
                        // heading below likewise clears every business object.
                        this.Report.Dictionary.Databases.Clear();
                        this.Report.Dictionary.DataSources.Clear();
                        this.Report.Dictionary.Relations.Clear();
                    }
                    else if (node.GetTextFromNode() == StiLocalization.Get("Report", "BusinessObjects"))
                    {
                        this.Report.Dictionary.BusinessObjects.Clear();
                    }

                    // A top-level heading is rebuilt in place. The next visible item is selected
                    // afterwards, or the first root item if there is none.
                    if (rootControl.dictionaryControl.treeViewData.Items.Contains(node))
                    {
                        var selectedItem = node.GetNextVisibleItem();
                        if (selectedItem == null)
                            selectedItem = rootControl.dictionaryControl.treeViewData.Items[0] as StiTreeViewItem;

                        if (node.GetTextFromNode() == StiLocalization.Get("PropertyMain", "CategoryConnections"))
                        {
                            // The loop removes non-inherited connections and keeps inherited ones,
                            // using the same remove-or-advance indexing as above. Connect is
                            // called afterwards.
                            for (var index = 0; index < this.Report.Dictionary.Databases.Count;)
                            {
                                var property = this.Report.Dictionary.Databases[index];
                                if (!property.Inherited)
                                    this.Report.Dictionary.Databases.RemoveAt(index);
                                else
                                    index++;
                            }
                            this.Report.Dictionary.Connect(false, null, true);
                        }
                        else if (node.GetTextFromNode() == StiLocalization.Get("PropertyMain", "Variables"))
                        {
                            // Only non-inherited variables are removed; inherited ones stay under
                            // the Variables heading.
                            for (var index = 0; index < this.Report.Dictionary.Variables.Count;)
                            {
                                var property = this.Report.Dictionary.Variables[index];
                                if (!property.Inherited)
                                    this.Report.Dictionary.Variables.RemoveAt(index);
                                else
                                    index++;
                            }
                        }

                        BuildDictionary();
                        if (selectedItem != null)
                            selectedItem.IsSelected = true;
                    }
                    else
                    {
                        // This handles a heading without a tag that sits directly under the
                        // top-level DataSources heading. Its non-inherited data sources are
                        // removed.
                        var parent = ((StiTreeViewItem)rootControl.dictionaryControl.treeViewData.SelectedItem).Parent as StiTreeViewItem;
                        if (parent != null && rootControl.dictionaryControl.treeViewData.Items.Contains(parent)
                            && parent.GetTextFromNode() == StiLocalization.Get("PropertyMain", "DataSources"))
                        {
                            // The removed sources are kept as Hashtable keys. A lookup of a
                            // missing key returns null, so the null test below identifies
                            // relations that touch a removed source.
                            var list = new Hashtable();
                            foreach (StiTreeViewItem item in ((ItemsControl)(StiTreeViewItem)rootControl.dictionaryControl.treeViewData.SelectedItem).Items)
                            {
                                StiDataSource ds = item.Tag as StiDataSource;
                                if (ds != null && !ds.Inherited)
                                {
                                    list[ds] = ds;
                                    this.Report.Dictionary.DataSources.Remove(ds);
                                }
                            }

                            // A relation is removed if either its parent source or its child
                            // source was deleted. The index advances only when the relation is
                            // kept.
                            for (int index = 0; index < this.Report.Dictionary.Relations.Count;)
                            {
                                StiDataRelation rel = this.Report.Dictionary.Relations[index];
                                if (list[rel.ParentSource] != null || list[rel.ChildSource] != null)
                                    this.Report.Dictionary.Relations.RemoveAt(index);
                                else
                                    index++;
                            }
                        }

                        // A sibling is chosen like GetNextNodeTag does: the next one, otherwise
                        // the previous one. If there is no sibling, the heading itself stays
                        // selected. Here the selection is made before the rebuild.
                        var index2 = parent.Items.IndexOf(node);
                        if (index2 < parent.Items.Count - 1)
                        {
                            node = parent.Items[index2 + 1] as StiTreeViewItem;
                        }
                        else if (index2 > 0)
                        {
                            node = parent.Items[index2 - 1] as StiTreeViewItem;
                        }

                        if (node != null)
                            node.IsSelected = true;

                        BuildDictionary();
                    }
                }
            }

            // Runs after every deletion path except the early return for the Parameters heading.
            DictionaryCheck();
        }
        #endregion
    }
}
