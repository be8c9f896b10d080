/*
 * Deletes whatever the selected node of the designer's dictionary tree stands for from the report
 * dictionary, then restores a selection and revalidates. DeleteFromDictionary sorts nodes three
 * ways: a tagged node is dispatched by the type or string of its Tag, an untagged root node is
 * handled as a whole folder, and any other untagged node is handled as a group under its parent.
 * Many branches prune the tree in place; the others fall back to BuildDictionary, reselect a node
 * and call StiCacheCleaner.Clean. DictionaryCheck runs last on every path that has a selected
 * node. GetSqlSource maps a node to the SQL data source behind it.
 */
using System;
using System.Collections;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Drawing.Printing;

using Stimulsoft.Base;

using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Check;

namespace Stimulsoft.Report.Design.Panels
{
    public partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods
        /// <summary>
        /// Does nothing without a selected node. Inherited items match no case in the switch, so
        /// deleting them leaves the dictionary unchanged.
        /// </summary>
        private void DeleteFromDictionary()
        {
            // Starts true so that a full rebuild is the default; each case that edits the tree in
            // place sets it to false.
            bool buildDictionary = true;
            var node = DictionaryControl.tvData.SelectedNode;
            if (node == null) return;

            if (node.Tag != null)
            {
                var cleanCache = false;
                // Cleared only when the user cancels the used-resource dialog. That blocks both
                // the removal and the rebuild below.
                var selectNextDictionaryTreeNode = true;

                switch (node.Tag)
                {
                    case StiDataSource dataSource when !dataSource.Inherited:
                        // When a relation still names this source as its parent, the node is not
                        // removed here and buildDictionary stays true, so the tree is rebuilt
                        // instead. The source is removed from the dictionary either way.
                        if (!Report.Dictionary.Relations.ToList().Any(r => r.ParentSource == dataSource))
                        {
                            buildDictionary = false;
                            TreeNode optionalNodeToDelete = null;
                            // A transformation or user source that is the only child of its folder
                            // takes the folder with it. The folder is captured before the child is
                            // removed, because a removed TreeNode no longer has a Parent.
                            if (dataSource is StiDataTransformation || dataSource is StiDbUserSource)
                            {
                                if (node.Parent != null && node.Parent.Nodes.Count == 1)
                                {
                                    optionalNodeToDelete = node.Parent;
                                }
                            }

                            node.Parent.Nodes.Remove(node);
                            optionalNodeToDelete?.Remove();
                        }
                        Report.Dictionary.DataSources.Remove(dataSource);
                        cleanCache = true;
                        break;

                    case StiBusinessObject businessObject when !businessObject.Inherited:
                        // A nested business object is detached from its parent, and its
                        // back-reference is cleared. A top-level one is removed from the
                        // dictionary's own list.
                        if (businessObject.ParentBusinessObject != null)
                        {
                            businessObject.ParentBusinessObject.BusinessObjects.Remove(businessObject);
                            businessObject.ParentBusinessObject = null;
                        }
                        else
                        {
                            Report.Dictionary.BusinessObjects.Remove(businessObject);
                        }
                        break;

                    case StiDataColumn column when !column.Inherited:
                        // Only a column owned by a data source sets cleanCache; a column owned by
                        // a business object does not.
                        if (column.DataSource != null)
                        {
                            column.DataSource.Columns.Remove(column);
                            cleanCache = true;
                        }
                        else if (column.BusinessObject != null)
                        {
                            column.BusinessObject.Columns.Remove(column);
                        }
                        node.Parent.Nodes.Remove(node);
                        buildDictionary = false;
                        break;

                    case StiDataParameter parameter when !parameter.Inherited:
                        // The parent folder node is kept in a local before the node is detached.
                        // Example: removing the last of one parameter makes Count 0, so the
                        // now-empty Parameters folder is removed from its own parent as well.
                        StiDataSource dataSourceParemeter = parameter.DataSource;
                        dataSourceParemeter.Parameters.Remove(parameter);
                        var parentNode = node.Parent;
                        parentNode.Nodes.Remove(node);
                        buildDictionary = false;
                        if (dataSourceParemeter.Parameters.Count == 0)
                        {
                            parentNode.Parent.Nodes.Remove(parentNode);
                        }
                        break;

                    case StiDataRelation relation when !relation.Inherited:
                        Report.Dictionary.Relations.Remove(relation);
                        node.Parent.Nodes.Remove(node);
                        buildDictionary = false;
                        cleanCache = true;
                        break;

                    case PriviVel database when !database.Inherited:
                        // The data sources listed under the connection node are removed first. The
                        // connection is then removed and Connect is called.
                        foreach (TreeNode dataSourceNode in node.Nodes)
                        {
                            if (dataSourceNode.Tag is StiDataSource dataSources)
                            {
                                Report.Dictionary.DataSources.Remove(dataSources);
                            }
                        }

                        Report.Dictionary.Databases.Remove(database);
                        Report.Dictionary.Connect(false, null, true);
                        cleanCache = true;
                        break;

                    case StiVariable variable when !variable.Inherited:
                        // When IsCategoryVariable reports the node as a category, every variable
                        // in variable.Category is removed through RemoveCategory; otherwise only
                        // this variable is removed.
                        if (IsCategoryVariable(node))
                        {
                            Report.Dictionary.Variables.RemoveCategory(variable.Category);
                        }
                        else
                        {
                            Report.Dictionary.Variables.Remove(variable);
                        }
                        node.Parent.Nodes.Remove(node);
                        buildDictionary = false;
                        break;

                    // Unlike the other cases, this one has no Inherited guard. It rebuilds at once
                    // and selects the "Functions" root unless the rebuilt tree has a variable
                    // selected; buildDictionary is then set to false so the tree is not rebuilt a
                    // second time.
                    case StiUserFunction userFunction:
                        Report.Dictionary.UserFunctions.Remove(userFunction);

                        BuildDictionary();
                        if (DictionaryControl.tvData.SelectedNode == null || !(DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                        {
                            DictionaryControl.SelectNodeByTag("Functions");
                        }
                        buildDictionary = false;
                        break;

                    case StiResource resource when !resource.Inherited:
                        // A resource that is referenced by connections or components needs
                        // confirmation first. Any dialog result other than OK keeps the resource
                        // and the tree untouched.
                        List<PriviVel> usedDatabases = StiUsedResourceHelper.GetDatabasesUsedResource(Report, resource);
                        List<StiComponent> usedComponents = StiUsedResourceHelper.GetComponentsUsedResource(Report, resource);

                        if (usedDatabases.Count > 0 || usedComponents.Count > 0)
                        {
                            using (var frm = new Stimulsoft.Report.Design.Dictionary.StiDeleteUsedResourceForm(Designer, resource, usedDatabases, usedComponents))
                            {
                                // Designer may be null; in that case the form is shown without an
                                // owner.
                                Designer?.AddOwnedForm(frm);

                                if (frm.ShowDialog() != DialogResult.OK)
                                {
                                    selectNextDictionaryTreeNode = false;
                                }
                            }
                        }
                        if (selectNextDictionaryTreeNode)
                        {
                            Report.Dictionary.Resources.Remove(resource);
                            node.Parent.Nodes.Remove(node);
                            buildDictionary = false;
                            cleanCache = true;
                        }
                        break;

                    case StiBusinessObjectCategory:
                        var category = (node.Tag as StiBusinessObjectCategory).Category;
                        // The index advances only when nothing is removed, because RemoveAt shifts
                        // the next item into the same slot. Example: with [A(X), B(X), C(Y)] and
                        // category X, A and B are both removed at index 0, then C stays and the
                        // index moves to 1, ending the loop.
                        for (int index = 0; index < Report.Dictionary.BusinessObjects.Count;)
                        {
                            var businessObject = Report.Dictionary.BusinessObjects[index];
                            if (businessObject.Category == category)
                            {
                                Report.Dictionary.BusinessObjects.RemoveAt(index);
                            }
                            else
                            {
                                index++;
                            }
                        }
                        break;

                    // String tags mark root folders. The DataSources root clears connections, data
                    // sources and relations together.
                    case "DataSources":
                        Report.Dictionary.Databases.Clear();
                        Report.Dictionary.DataSources.Clear();
                        Report.Dictionary.Relations.Clear();
                        break;

                    case "Resources":
                        Report.Dictionary.Resources.Clear();
                        break;

                    case "BusinessObjects":
                        Report.Dictionary.BusinessObjects.Clear();
                        break;

                    case "Variables":
                        Report.Dictionary.Variables.Clear();
                        break;

                    case "Functions":
                        Report.Dictionary.UserFunctions.Clear();
                        break;

                    case "Parameters":
                        (node.Parent.Tag as StiDataStoreSource).Parameters.Clear();
                        // Clears the parameters of the data source whose tag sits on the folder's
                        // parent node, then removes the folder node.
                        node.Parent.Nodes.Remove(node);
                        buildDictionary = false;
                        break;
                }

                if (selectNextDictionaryTreeNode && buildDictionary)
                {
                    // The tag of the node to select next is read from the old tree before
                    // BuildDictionary runs, and the node is selected by that tag afterwards.
                    object nextTag = GetNextNodeTag(node);
                    BuildDictionary();

                    // Always true at this point, because the enclosing condition already requires
                    // it.
                    if (selectNextDictionaryTreeNode)
                    {
                        DictionaryControl.SelectNodeByTag(nextTag);
                    }

                    if (cleanCache)
                    {
                        StiCacheCleaner.Clean(Designer?.Report);
                    }
                }
            }
            else if (DictionaryControl.tvData.Nodes.Contains(node))
            {
                // For an untagged root folder, the next visible node becomes the new selection.
                // When there is none, the folder's first child is used.
                var newPos = node.NextVisibleNode;
                if (newPos == null)
                {
                    newPos = node.FirstNode;
                }
                // A folder with the "DataStore" image has its listed data sources removed, but the
                // folder node itself is left to the rebuild.
                if (node.ImageKey == "DataStore")
                {
                    foreach (TreeNode dataSourceNode in node.Nodes)
                    {
                        if (dataSourceNode.Tag is StiDataSource dataSources)
                        {
                            Report.Dictionary.DataSources.Remove(dataSources);
                        }
                    }
                }
                else if (node.Text == Loc.GetMain("CategoryConnections"))
                {
                    // The connections folder removes only non-inherited databases. It uses the
                    // same stay-on-index loop as the category removal above, then reconnects.
                    for (int i = 0; i < Report.Dictionary.Databases.Count;)
                    {
                        var database = Report.Dictionary.Databases[i];
                        if (!database.Inherited)
                        {
                            Report.Dictionary.Databases.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }

                    Report.Dictionary.Connect(false, null, true);
                }
                // Unlike the tagged path, this one always rebuilds and cleans the cache.
                BuildDictionary();
                DictionaryControl.tvData.SelectedNode = newPos;
                StiCacheCleaner.Clean(Designer?.Report);
            }
            else
            {
                // Any other untagged node is a grouping node. When its parent is the localized
                // DataSources root, the non-inherited data sources beneath it are removed.
                TreeNode parentNode = DictionaryControl.tvData.SelectedNode.Parent;
                if (parentNode != null && 
                    DictionaryControl.tvData.Nodes.Contains(parentNode) && 
                    parentNode.Text == Loc.GetMain("DataSources"))
                {
                    // Collects the removed sources so relations can be matched against them. A
                    // Hashtable indexer returns null for a missing key, so a non-null result means
                    // the key was removed.
                    var hash = new Hashtable();
                    foreach (TreeNode dataSourceNode in DictionaryControl.tvData.SelectedNode.Nodes)
                    {
                        if (dataSourceNode.Tag is StiDataSource dataSource && !dataSource.Inherited)
                        {
                            hash[dataSource] = dataSource;
                            Report.Dictionary.DataSources.Remove(dataSource);
                        }
                    }

                    // Drops every relation whose parent or child source was among those removed,
                    // so no relation is left pointing at a missing source.
                    for (int i = 0; i < Report.Dictionary.Relations.Count;)
                    {
                        StiDataRelation relation = Report.Dictionary.Relations[i];
                        if (hash[relation.ParentSource] != null || hash[relation.ChildSource] != null)
                        {
                            Report.Dictionary.Relations.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }

                // The selection moves to the next sibling, or to the previous sibling when this is
                // the last child. An only child keeps itself as the selection before the rebuild.
                int index = parentNode.Nodes.IndexOf(node);
                if (index < parentNode.Nodes.Count - 1)
                {
                    node = parentNode.Nodes[index + 1];
                }
                else if (index > 0)
                {
                    node = parentNode.Nodes[index - 1];
                }

                DictionaryControl.tvData.SelectedNode = node;
                BuildDictionary();
                StiCacheCleaner.Clean(Designer?.Report);
            }
            // Revalidates the dictionary after every path, including a switch that matched no
            // case.
            DictionaryCheck();
        }

        /// <summary>
        /// Gets SQL data that is needed to make the desiged properties
        /// </summary>
        /// <param name="node">Current treeNode</param>
        /// <returns>SQL data for current node</returns>
        private StiSqlSource GetSqlSource(TreeNode node)
        {
            // Returns null whenever no SQL source applies: a data source that is not an
            // StiSqlSource, a column or parameter whose DataSource is of another type, or any
            // other node.
            object tag = node.Tag;
            StiSqlSource sqlSource = null;
            if (tag is StiDataSource)
            {
                sqlSource = tag as StiSqlSource;
            }
            else if (tag is StiDataParameter)
            {
                // A parameter and a column both resolve through the data source they belong to.
                sqlSource = (tag as StiDataParameter)?.DataSource as StiSqlSource;
            }
            else if (tag is StiDataColumn)
            {
                sqlSource = ((tag as StiDataColumn).DataSource as StiSqlSource);
            }
            else if (node.Text == Loc.GetMain("Parameters"))
            {
                // A "Parameters" folder has no tag of its own, so the SQL source is taken from the
                // tag of its parent data source node.
                TreeNode parentDSNode = node.Parent;
                sqlSource = parentDSNode.Tag as StiSqlSource;
            }

            return sqlSource;
        }
        #endregion
    }
}
