/*
 * Handles the report designer's dictionary panel actions: deleting the selected tree item's
 * object, clearing, loading, saving and merging whole dictionaries, merging, importing and
 * exporting XML schemas, and marking or removing unused data. Actions that change the dictionary
 * first call Designer.UndoRedoSave, then change Report.Dictionary, then call BuildDictionary so
 * the tree is rebuilt from the new state. Deletion works from the tree's SelectedItem: a node's
 * Tag holds the dictionary object, and nodes without a Tag are group headers recognised by their
 * localized caption. Tree selection changes are copied into Designer.SelectedObject, and
 * DictionaryCheck runs after selection changes and after most deletions.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.WpfDesign.Components;
using Stimulsoft.Report.Check;
using Stimulsoft.Base.Services;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using GlobalEvents = Stimulsoft.Report.StiOptions.Engine.GlobalEvents;
using StiDeleteUsedResourceWindow = ObtaFen.Components.StiDeleteUsedResourceWindow;

namespace Stimulsoft.Report.WpfDesign
{
	#region StiWpfDictionaryPanelService
	public partial class StiWpfDictionaryPanelService : StiWpfPanelService
	{
		/// <summary>
		/// Scans the data source's parent relations one by one and compares each Name with
		/// relationName using ordinary case-sensitive string equality. It returns true on the first
		/// match and false when no name matches or the collection is empty.
		/// </summary>
		private bool DataSourceContainDataRelation(StiDataSource dataSource, string relationName)
		{
			StiDataRelationsCollection relations = dataSource.GetParentRelations();
			foreach (StiDataRelation relation in relations)
			{
				if (relation.Name == relationName) return true;
			}
			return false;
		}

        #region Events
        /// <summary>
        /// Casts SelectedItem straight to StiTreeViewItem, so a node must be selected. The node's
        /// Tag becomes the designer's selected object before the properties panel is selected, so
        /// that panel opens on this item.
        /// </summary>
        private void ciProperties_Click(object sender, EventArgs e)
        {
	        this.Designer.SelectedObject = ((StiTreeViewItem)this.DictionaryControl.tvData.SelectedItem).Tag;

            StiWpfMainMenuService mms = StiWpfMainMenuService.GetService(this.Designer);
            var ps = StiWpfPropertiesPanelService.GetService(this.Designer);
            mms.PanelSelect(ps, true);
        }

        /// <summary>
        /// Takes the undo snapshot only after the user confirms and before anything is removed, so
        /// the whole deletion can be undone as one step.
        /// </summary>
        private void ciDelete_Click(object sender, EventArgs e)
        {
            if (StiMessageBox.Show(StiWindowHelper.FindWindow(this.Designer),
                StiLocalization.Get("Questions", "qnRemove"), 
                StiLocalization.Get("FormDictionaryDesigner", "title"), 
                System.Windows.MessageBoxButton.YesNo, 
                System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete"));
                this.DeleteFromDictionary(this.DictionaryControl.tvData.Items);
            }
        }

        private void ciExpandAll_Click(object sender, EventArgs e)
        {
            DictionaryControl.tvData.ExpandAll();
        }

        private void ciCollapseAll_Click(object sender, EventArgs e)
        {
            DictionaryControl.tvData.CollapseAll();
        }

        /// <summary>
        /// Clears the report's dictionary after confirmation and rebuilds the tree, which would
        /// otherwise still show the removed items.
        /// </summary>
        private void ciDictNew_Click(object sender, EventArgs e)
        {
            if (StiMessageBox.Show(StiWindowHelper.FindWindow(this.Designer), 
                StiLocalization.Get("Questions", "qnDictionaryNew"),  
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                System.Windows.MessageBoxButton.YesNo, 
                System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileNew"));
                this.Designer.Report.Dictionary.Clear();
                this.BuildDictionary();
            }
        }

        /// <summary>
        /// Uses the Windows Forms file dialog, which the using block disposes. The undo snapshot,
        /// the load and the rebuild only run when the user confirms with a non-empty file name.
        /// </summary>
        private void ciDictOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Open);
                openDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileOpen"));
                openDialog.RestoreDirectory = true;
                if (openDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openDialog.FileName))
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileOpen"));
                    this.Designer.Report.Dictionary.Load(openDialog.FileName);
                    this.BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Saving doesn't change the report, so no undo snapshot is taken. FilterIndex is 1-based
        /// while the service list is 0-based. For example, choosing the second filter gives
        /// FilterIndex 2, which selects services[1]. This only works while GetDictionarySLServices
        /// returns the services in the same order as the filters in GetDictionaryFilters.
        /// </summary>
        private void ciDictSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Save);
                saveDialog.RestoreDirectory = true;
                saveDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileSaveAs"));
                saveDialog.FileName = StiLocalization.Get("FormDictionaryDesigner", "title");
                saveDialog.DefaultExt = "dct";
                if (saveDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(saveDialog.FileName))
                {
                    this.Designer.Report.Dictionary.Save(StiSLService.GetDictionarySLServices(StiSLActions.Save)[saveDialog.FilterIndex - 1], saveDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as loading, but the merge service is picked from the list by
        /// FilterIndex - 1. So the filter order and the service order for StiSLActions.Merge must
        /// match.
        /// </summary>
        private void ciDictMerge_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Merge);
                openDialog.Title = StiLocalization.Get("MainMenu", "menuFileMerge").Replace("&", "");
                openDialog.RestoreDirectory = true;
                if (openDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openDialog.FileName))
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMerge"));
                    this.Designer.Report.Dictionary.Merge(StiSLService.GetDictionarySLServices(StiSLActions.Merge)[openDialog.FilterIndex - 1], openDialog.FileName);
                    this.BuildDictionary();
                }
            }
        }

		/// <summary>
		/// Reads only the schema of the chosen .xsd into a new DataSet with constraint enforcement
		/// switched off. The import-schema global event is raised with that DataSet before the
		/// dictionary merges it, so subscribers see the DataSet first.
		/// </summary>
		private void ciDictXmlMerge_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openDialog = new OpenFileDialog())
			{
				openDialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
				openDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
				openDialog.RestoreDirectory = true;
				if (openDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openDialog.FileName))
				{
					this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
					var dataSet = new DataSet("Test")
					{
						EnforceConstraints = false
					};
					dataSet.ReadXmlSchema(openDialog.FileName);

					GlobalEvents.InvokeImportXmlSchema(this.Designer, new GlobalEvents.StiImportXmlSchemaEventArg(dataSet));
					this.Designer.Report.Dictionary.MergeXMLSchema(dataSet);
					this.BuildDictionary();
				}
			}
		}

		/// <summary>
		/// Differs from the schema merge above only in calling ImportXMLSchema instead of
		/// MergeXMLSchema. The undo snapshot, the DataSet setup, the global event and the rebuild
		/// are the same.
		/// </summary>
		private void ciDictXmlImport_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openDialog = new OpenFileDialog())
			{
				openDialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
				openDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));
				openDialog.RestoreDirectory = true;
				if (openDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openDialog.FileName))
				{
					this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));
					var dataSet = new DataSet("Test")
					{
						EnforceConstraints = false
					};
					dataSet.ReadXmlSchema(openDialog.FileName);

					GlobalEvents.InvokeImportXmlSchema(this.Designer, new GlobalEvents.StiImportXmlSchemaEventArg(dataSet));
					this.Designer.Report.Dictionary.ImportXMLSchema(dataSet);
					this.BuildDictionary();
				}
			}
		}

		/// <summary>
		/// Asks for the target file first and then for a data set name. The schema is built and
		/// written only if both dialogs are accepted. The name window's Owner is cleared after it
		/// closes, whether it was accepted or not.
		/// </summary>
		private void ciDictXmlExport_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				saveDialog.Filter = StiLocalization.Get("FileFilters", "DataSetXmlSchema");
				saveDialog.RestoreDirectory = true;
				saveDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileExportXMLSchema"));
				saveDialog.FileName = "schema";
				saveDialog.DefaultExt = "xml";
				if (saveDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(saveDialog.FileName))
				{
					var dlg = new StiDataSetNameWindow()
					{
						Owner = StiWindowHelper.FindWindow(this.Designer.DesignerControl as StiWpfDesignerControl)
					};
					if (dlg.ShowDialog() == true)
					{
						var dataSet = this.Designer.Report.Dictionary.ExportXMLSchema(dlg.tbDataSetName.Text);
						dataSet.WriteXmlSchema(saveDialog.FileName);
					}
					dlg.Owner = null;
				}
			}
		}

		/// <summary>
		/// Rebuilds the tree from the report with the second argument set to true. The dictionary
		/// isn't changed here, so no undo snapshot or confirmation is needed.
		/// </summary>
		private void ciMarkUsed_Click(object sender, EventArgs e)
        {
            this.DictionaryControl.Build(this.Report, true);
        }

        /// <summary>
        /// Confirms, snapshots, calls RemoveUnusedData on the dictionary and rebuilds the tree, so
        /// the removal can be undone.
        /// </summary>
        private void ciRemoveUnused_Click(object sender, EventArgs e)
        {
            if (StiMessageBox.Show(StiWindowHelper.FindWindow(this.Designer), 
                StiLocalization.Get("Questions", "qnRemoveUnused"),  
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                System.Windows.MessageBoxButton.YesNo, 
                System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditRemoveUnused"));
                this.Designer.Report.Dictionary.RemoveUnusedData();
                this.BuildDictionary();
            }
        }
        #endregion

        #region Utils
        /// <summary>
        /// Chooses which object to select again after the node is deleted: the next sibling's Tag
        /// if there is one, otherwise the previous sibling's Tag. If neither exists or Parent is
        /// null, the node's own Tag is returned. Example: with siblings A, B, C, deleting B gives
        /// C, deleting C gives B, and an only child gives its own Tag.
        /// </summary>
        private object GetNextNodeTag(StiTreeViewItem node)
        {
            if (node.Parent != null)
            {
                int index = (node.Parent as StiTreeViewItem).Items.IndexOf(node);
                if (index < (node.Parent as StiTreeViewItem).Items.Count - 1)
                    node = (node.Parent as StiTreeViewItem).Items[index + 1] as StiTreeViewItem;
                else if (index > 0)
                    node = (node.Parent as StiTreeViewItem).Items[index - 1] as StiTreeViewItem;
            }
            return node.Tag;
        }
        /// <summary>
        /// Has two main paths. A node with a Tag is tested against each dictionary type, and a
        /// matching object is removed unless its Inherited is true. A node without a Tag is a
        /// header and is handled by its caption. Most paths rebuild the tree and restore a nearby
        /// selection.
        /// </summary>
        private void DeleteFromDictionary(ItemCollection nodes)
        {
			var selectedNode = this.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (selectedNode != null)
            {
				if (selectedNode.Tag != null)
                {
                    // ok stays true unless the user declines the used-resource window. It controls
                    // both the resource removal and the rebuild with reselection at the end of
                    // this branch.
                    bool ok = true;
					// The type tests are independent and not exclusive. A Tag that matches none of
					// them removes nothing, but still leads to the rebuild below.
					var ds = selectedNode.Tag as StiDataSource;
					if (ds != null && ds.Inherited != true)
                    {
                        this.Report.Dictionary.DataSources.Remove(ds);
                    }

					var bo = selectedNode.Tag as StiBusinessObject;
					if (bo != null && bo.Inherited != true)
					{
						// A nested business object is removed from its parent's BusinessObjects
						// and its back reference is cleared. A top-level one is removed from the
						// dictionary's own collection.
						if (bo.ParentBusinessObject != null)
						{
							bo.ParentBusinessObject.BusinessObjects.Remove(bo);
							bo.ParentBusinessObject = null;
						}
						else
						{
							this.Report.Dictionary.BusinessObjects.Remove(bo);
						}
					}

					var co = selectedNode.Tag as StiDataColumn;
					if (co != null && co.Inherited != true)
                    {
						// A column is removed from its data source if it has one, otherwise from
						// its business object. A column with neither owner is left alone.
						if (co.DataSource != null)
						{
							co.DataSource.Columns.Remove(co);
						}
						else if (co.BusinessObject != null)
						{
							co.BusinessObject.Columns.Remove(co);
						}
                    }

					var prm = selectedNode.Tag as StiDataParameter;
					if (prm != null && prm.Inherited != true)
                    {
                        prm.DataSource.Parameters.Remove(prm);
                    }

					var rel = selectedNode.Tag as StiDataRelation;
					if (rel != null && rel.Inherited != true)
                    {
                        this.Report.Dictionary.Relations.Remove(rel);
                    }

					// For a PriviVel tag, each data source shown as a child node is removed from
					// DataSources before the object itself is removed from Databases.
					// Connect(false) is then called after that collection has changed.
					var db = selectedNode.Tag as PriviVel;
					if (db != null && db.Inherited != true)
                    {
                        foreach (StiTreeViewItem item in selectedNode.Items)
                        {
                            var dataSource = item.Tag as StiDataSource;
                            if (dataSource != null)
                            {
                                this.Report.Dictionary.DataSources.Remove(dataSource);
                            }
                        }

                        this.Report.Dictionary.Databases.Remove(db);
                        this.Report.Dictionary.Connect(false);
                    }
					var vr = selectedNode.Tag as StiVariable;
					if (vr != null && vr.Inherited != true)
                    {
						// A variable node can stand for a whole category. In that case every
						// variable in the category is removed by its Category value, not just this
						// one variable.
						if (!IsCategoryVariable(selectedNode))
							this.Report.Dictionary.Variables.Remove(vr);
						else
							this.Report.Dictionary.Variables.RemoveCategory(vr.Category);
                    }

					var resource = selectedNode.Tag as StiResource;
					if (resource != null && resource.Inherited != true)
                    {
                        // If any database or component still uses the resource, a window listing
                        // them opens. Any result other than true keeps the resource and skips the
                        // rebuild.
                        var dbs = StiUsedResourceHelper.GetDatabasesUsedResource(this.Report, resource);
                        var components = StiUsedResourceHelper.GetComponentsUsedResource(this.Report, resource);
                        if (dbs.Count > 0 || components.Count > 0)
                        {
                            var deleteUsedResource = new StiDeleteUsedResourceWindow(resource, dbs, components)
                            {
                                Owner = StiWindowHelper.FindWindow(this.Designer)
                            };
                            if (deleteUsedResource.ShowDialog() != true)
                            {
                                ok = false;
                            }
                        }
                        if (ok)
                        {
                            this.Report.Dictionary.Resources.Remove(resource);
                        }
                    }

                    // Removes every business object whose Category equals the selected category.
                    // index only advances when nothing is removed, because RemoveAt shifts the
                    // later items down. Example: [X, Y, X] with X selected: index 0 removed gives
                    // [Y, X], Y is kept at index 0, then X at index 1 is removed, leaving [Y].
                    if (selectedNode.Tag is StiBusinessObjectCategory)
                    {
                        var category = (selectedNode.Tag as StiBusinessObjectCategory).Category;
                        var boss = this.Report.Dictionary.BusinessObjects;
                        for (int index = 0; index < boss.Count;)
                        {
                            var businessObjectFromDictionary = boss[index];
                            if (businessObjectFromDictionary.Category == category)
                                boss.RemoveAt(index);
                            else
                                index++;
                        }
                    }

                    if (ok)
                    {
                        // The neighbour's Tag is read before BuildDictionary replaces the tree
                        // items. Selection is then restored by Tag instead of by node.
                        var nextNodeTag = this.GetNextNodeTag(selectedNode);
                        BuildDictionary();
                        this.DictionaryControl.SelectNodeByTag(nextNodeTag);
                    }
                }
                else
                {
                    // Header nodes are told apart only by their localized caption, so these tests
                    // depend on the tree being built with the same localization strings. For the
                    // Parameters header, the owning data source is read from the first child's
                    // parameter and all of its parameters are cleared.
                    if (selectedNode.GetTextFromNode() == StiLocalization.Get("PropertyMain", "Parameters"))
                    {
                        StiTreeViewItem nodeToSelect = StiTreeViewHelper.GetNextVisibleItem(selectedNode);
                        if (nodeToSelect == null)
                        {
                            // When no next visible item exists, the first child of the header's
                            // parent is used instead.
                            nodeToSelect = (selectedNode.Parent as TreeViewItem).Items[0] as StiTreeViewItem;
                        }
                        var subParent = selectedNode.Items[0] as StiTreeViewItem;
                        var sps = subParent.Tag as StiDataParameter;
                        if (sps != null && sps.Inherited != true)
                        {
                            sps.DataSource.Parameters.Clear();
                        }

                        BuildDictionary();

                        if (nodeToSelect != null)
                        {
                            nodeToSelect.IsSelected = true;
                        }

                        // Returns early, so the DictionaryCheck call at the end of the method
                        // doesn't run for this header.
                        return;
                    }

                    // For the DataSources header, databases, data sources and relations are
                    // cleared together, so no relation is left pointing at a removed source.
                    if (selectedNode.GetTextFromNode() == StiLocalization.Get("PropertyMain", "DataSources"))
                    {
                        this.Report.Dictionary.Databases.Clear();
                        this.Report.Dictionary.DataSources.Clear();
                        this.Report.Dictionary.Relations.Clear();
                    }

                    if (selectedNode.GetTextFromNode() == StiLocalization.Get("Report", "BusinessObjects"))
                    {
                        this.Report.Dictionary.BusinessObjects.Clear();
                    }

                    // The remaining top-level headers pick the node to select before rebuilding,
                    // falling back to the parent's first item.
                    if (this.DictionaryControl.tvData.Items.Contains(selectedNode))
                    {
                        StiTreeViewItem nodeToSelect = StiTreeViewHelper.GetNextVisibleItem(selectedNode);
                        if (nodeToSelect == null)
                        {
                            nodeToSelect = (selectedNode.Parent as TreeViewItem).Items[0] as StiTreeViewItem;
                        }

                        if (selectedNode.GetTextFromNode() == StiLocalization.Get("PropertyMain", "CategoryConnections"))
                        {
                            // Removes every connection whose Inherited isn't true, advancing index
                            // only past kept items, then calls Connect(false) after the change.
                            for (int index = 0; index < this.Report.Dictionary.Databases.Count;)
                            {
                                var database = this.Report.Dictionary.Databases[index];
                                if (database.Inherited != true)
                                {
                                    this.Report.Dictionary.Databases.RemoveAt(index);
                                }
                                else
                                {
                                    index++;
                                }
                            }
                            this.Report.Dictionary.Connect(false);
                        }
                        else if (selectedNode.GetTextFromNode() == StiLocalization.Get("PropertyMain", "Variables"))
                        {
                            // Removes every variable whose Inherited isn't true, using the same
                            // index pattern so no item is skipped after a RemoveAt.
                            for (int index = 0; index < this.Report.Dictionary.Variables.Count;)
                            {
                                var variable = this.Report.Dictionary.Variables[index];
                                if (variable.Inherited != true)
                                {
                                    this.Report.Dictionary.Variables.RemoveAt(index);
                                }
                                else
                                {
                                    index++;
                                }
                            }
                        }
                        BuildDictionary();
                        if (nodeToSelect != null)
                        {
                            nodeToSelect.IsSelected = true;
                        }
                    }
                    else
                    {
                        // Handles a header without a Tag whose parent is the top-level DataSources
                        // node. Its child data sources that aren't inherited are removed and
                        // remembered in a Hashtable used as a set. Every relation whose parent or
                        // child source is in that set is then removed. Example: removing Orders
                        // also drops a Customers-Orders relation.
                        var parentNode = ((StiTreeViewItem)this.DictionaryControl.tvData.SelectedItem).Parent as StiTreeViewItem;
                        if (parentNode != null && 
                            this.DictionaryControl.tvData.Items.Contains(parentNode) && 
                            parentNode.GetTextFromNode() == StiLocalization.Get("PropertyMain", "DataSources"))
                        {
                            var temp = new Hashtable();
                            foreach (StiTreeViewItem node in ((StiTreeViewItem)this.DictionaryControl.tvData.SelectedItem).Items)
                            {
                                var dataSource = node.Tag as StiDataSource;
                                if (dataSource != null && dataSource.Inherited != true)
                                {
                                    temp[dataSource] = dataSource;
                                    this.Report.Dictionary.DataSources.Remove(dataSource);
                                }
                            }
                            for (int index = 0; index < this.Report.Dictionary.Relations.Count;)
                            {
                                var relation = this.Report.Dictionary.Relations[index];
                                if ((temp[relation.ParentSource] != null) || (temp[relation.ChildSource] != null))
                                {
                                    this.Report.Dictionary.Relations.RemoveAt(index);
                                }
                                else
                                {
                                    index++;
                                }
                            }
                        }

                        // Here the neighbour is selected before the rebuild: the next sibling if
                        // there is one, otherwise the previous one.
                        var indexNode = parentNode.Items.IndexOf(selectedNode);
                        if (indexNode < parentNode.Items.Count - 1)
                        {
                            selectedNode = parentNode.Items[indexNode + 1] as StiTreeViewItem;
                        }
                        else if (indexNode > 0)
                        {
                            selectedNode = parentNode.Items[indexNode - 1] as StiTreeViewItem;
                        }

                        if (selectedNode != null)
                        {
                            selectedNode.IsSelected = true;
                        }

                        BuildDictionary();
                    }
                }
            }

            // Refreshes the dictionary state after every deletion path except the Parameters
            // header, which returned earlier.
            this.DictionaryCheck();
        }

        #endregion

        /// <summary>
        /// Marks the event handled so it doesn't bubble further, then clears isShowMore and
        /// refreshes the empty-state display.
        /// </summary>
        private void OnShowMoreClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.isShowMore = false;
            this.UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// Only nodes with a Tag become the designer's selection, so header nodes leave the
        /// previous selected object in place. DictionaryCheck runs either way.
        /// </summary>
        private void tvData_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null && ((StiTreeViewItem)e.NewValue).Tag != null)
            {
                this.Designer.SelectedObject = ((StiTreeViewItem)e.NewValue).Tag;
                Designer.InvokeSelectedObjectsChanged();
            }
            this.DictionaryCheck();
        }

        /// <summary>
        /// Finds the SQL data source a node belongs to: the data source itself, the owner of a
        /// parameter or column, or, for the Parameters header, the parent node's Tag. Returns null
        /// when the owner is another kind of data source or when no case matches.
        /// </summary>
        private StiSqlSource GetSqlSource(StiTreeViewItem node)
        {
            object tag = node.Tag;
            StiSqlSource source = null;
            if (tag is StiDataSource)
            {
                source = tag as StiSqlSource;
            }
            else if (tag is StiDataParameter)
            {
                source = (tag as StiDataParameter).DataSource as StiSqlSource;
            }
            else if (tag is StiDataColumn)
            {
                source = (tag as StiDataColumn).DataSource as StiSqlSource;
            }

            else if (node.GetTextFromNode() == StiLocalization.Get("PropertyMain", "Parameters"))
            {
                var parentNode = node.Parent as StiTreeViewItem;
                source = parentNode.Tag as StiSqlSource;
            }
            return source;
        }
    }
    #endregion
}
