/*
 * Handles the dictionary panel's menu commands that add business objects, columns, calculated
 * columns, SQL parameters, relations and data sources, import relations, toggle the data monitor,
 * synchronize, and embed data. Most handlers follow one pattern: find the target from the selected
 * tree node's Tag, show a modal editor owned by the designer, and on OK save an undo point. They
 * then change the report dictionary, call BuildDictionary to rebuild the tree, and reselect the
 * new item by its object. Each handler catches its own exceptions and shows them through
 * StiExceptionProvider instead of letting them escape the event. Several handlers clean the report
 * cache once the dictionary has changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using StiSelectTypeOfBusinessObjectForm = Stimulsoft.Report.Design.Dictionary.StiSelectTypeOfBusinessObjectForm;
using StiBusinessObjectEditForm = Stimulsoft.Report.Dictionary.Design.StiBusinessObjectEditForm;
using StiDataColumnEditForm = Stimulsoft.Report.Design.Dictionary.StiDataColumnEditForm;
using StiCalcDataColumnEditForm = Stimulsoft.Report.Design.Dictionary.StiCalcDataColumnEditForm;
using StiDataParameterEditForm = Stimulsoft.Report.Design.Dictionary.StiDataParameterEditForm;
using StiDataRelationEditForm = Stimulsoft.Report.Design.Dictionary.StiDataRelationEditForm;
using StiDataRelationListForm = Stimulsoft.Report.Design.Dictionary.StiDataRelationListForm;
using StiDataSourcesNewForm = Stimulsoft.Report.Design.Dictionary.StiDataSourcesNewForm;
using StiDataMonitorForm = Stimulsoft.Report.Design.Dictionary.StiDataMonitorForm;

namespace Stimulsoft.Report.Design.Panels
{
	#region StiDictionaryPanelService
	public partial class StiDictionaryPanelService : StiPanelService
	{
        #region Methods
        /// <summary>
        /// Creates business objects in two stages: a type-selection dialog decides where objects go
        /// and whether several are added at once. If a single object remains to be made, a second
        /// edit dialog is shown for it.
        /// </summary>
        private void ItemBusinessObjectNew_Click(object sender, EventArgs e)
		{
			try
			{
				// A null parent means the object goes into the dictionary's top-level
				// BusinessObjects; a non-null parent means it becomes a child of that object.
				StiBusinessObject parentBusinessObject = null;
                StiBusinessObjectData businessObjectData = null;

                // The parent is the selected business object itself, or the business object that
                // owns a selected column; any other selection leaves it null.
                if (DictionaryControl.tvData.SelectedNode?.Tag is StiBusinessObject)
                    parentBusinessObject = (StiBusinessObject)DictionaryControl.tvData.SelectedNode.Tag;
                else if ((DictionaryControl.tvData.SelectedNode?.Tag is StiDataColumn) && 
                    ((StiDataColumn)DictionaryControl.tvData.SelectedNode.Tag).BusinessObject != null) 
                    parentBusinessObject = ((StiDataColumn)DictionaryControl.tvData.SelectedNode.Tag).BusinessObject;

                DialogResult result;
                // Set only when the dialog returns exactly one column, and used below to prefill
                // the new child object's name and alias.
                StiDataColumn newColumn = null;

                // The selection form receives the resolved parent, and its result and radio state
                // decide which branch below runs.
                using (var form = new StiSelectTypeOfBusinessObjectForm(this.Report, parentBusinessObject))
                {
                    Designer.AddOwnedForm(form);
                    result = form.ShowDialog();

                    // Choosing a new top-level object discards any parent found from the
                    // selection, so the object is added at the root even if a node under another
                    // object was selected.
                    if (form.radioButtonNewBusinessObject.Checked)
                    {
                        parentBusinessObject = null;
                        // The descriptions returned by the form are handled by how many there are.
                        var descriptions = form.GetBusinessObjectsData();

                        // Exactly one description is kept to prefill the single object, whatever
                        // the dialog result. Several descriptions with OK are all added at once. A
                        // null or empty list adds nothing here, so with OK a blank object is
                        // edited below.
                        if (descriptions != null && descriptions.Count == 1)
                            businessObjectData = descriptions[0];
                        else if (result == DialogResult.OK && (descriptions == null || descriptions.Count != 0))
                        {
                            if (descriptions != null)
                            {
                                foreach (StiBusinessObjectData desc in descriptions)
                                {
                                    // Each description becomes a top-level business object with
                                    // the same name and alias.
                                    var buisnessObject = new StiBusinessObject
                                    {
                                        Name = desc.Name,
                                        Alias = desc.Alias
                                    };
                                    this.Report.Dictionary.BusinessObjects.Add(buisnessObject);

                                    // When the new object can supply data, its columns are
                                    // synchronized from that data so it appears with its fields.
                                    var businessData = buisnessObject.GetBusinessObjectData();
                                    if (businessData != null)
                                        this.Report.Dictionary.SynchronizeColumns(businessData, buisnessObject);
                                }

                                // The bulk path rebuilds the tree itself and sets Abort so the
                                // single-object path below is skipped.
                                BuildDictionary();
                                result = DialogResult.Abort;
                            }
                        }
                    }
                    else if (result == DialogResult.OK && parentBusinessObject != null)
                    {
                        // Under an existing parent, one selected column prefills a single child
                        // object. Several columns each become a child object of the parent, added
                        // directly like the top-level bulk path.
                        StiDataColumnsCollection columns = form.GetColumns();
                        if (columns.Count == 1)
                            newColumn = columns[0];
                        else if (columns.Count > 1)
                        {
                            foreach (StiDataColumn column in columns)
                            {
                                var buisnessObject = new StiBusinessObject
                                {
                                    Name = column.Name,
                                    Alias = column.Alias
                                };
                                parentBusinessObject.BusinessObjects.Add(buisnessObject);

                                var businessData = buisnessObject.GetBusinessObjectData();
                                if (businessData != null)
                                    this.Report.Dictionary.SynchronizeColumns(businessData, buisnessObject);
                            }

                            BuildDictionary();
                            result = DialogResult.Abort;
                        }
                    }
                }

                // Single-object path, reached only while the result is still OK. The undo point is
                // saved before the object is added, so a cancelled edit can pop it again.
                if (result == DialogResult.OK)
                {
                    Designer.UndoRedoSave(StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew")));

                    // The object is put into its collection before the edit form opens and stays
                    // there only if that form is confirmed.
                    var businessObject = new StiBusinessObject();
                    if (parentBusinessObject != null)
                    {
                        // A single column picked under a parent gives the child its name and
                        // alias; otherwise the object keeps its defaults.
                        if (newColumn != null)
                        {
                            businessObject.Name = newColumn.Name;
                            businessObject.Alias = newColumn.Alias;
                        }

                        parentBusinessObject.BusinessObjects.Add(businessObject);

                        // Columns are synchronized only for child objects; a top-level object is
                        // added as described, without synchronization.
                        var businessData = businessObject.GetBusinessObjectData();
                        if (businessData != null)
                            this.Report.Dictionary.SynchronizeColumns(businessData, businessObject);
                    }
                    else
                    {
                        if (businessObjectData != null)
                        {
                            businessObject.Name = businessObjectData.Name;
                            businessObject.Alias = businessObjectData.Alias;
                        }

                        this.Report.Dictionary.BusinessObjects.Add(businessObject);
                    }

                    // On OK the tree is rebuilt and the new object selected. On cancel the object
                    // is taken back out of whichever collection received it, and the undo entry
                    // saved above is popped so the stack matches the state before the command.
                    using (var form = new StiBusinessObjectEditForm(businessObject, true))
                    {
                        this.Report?.Designer?.DesignerControl?.AddOwnedForm(form);

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            BuildDictionary();
                            DictionaryControl.SelectNodeByTag(businessObject);
                        }
                        else
                        {
                            if (parentBusinessObject != null)
                                parentBusinessObject.BusinessObjects.Remove(businessObject);
                            else
                                this.Report.Dictionary.BusinessObjects.Remove(businessObject);

                            if (Designer.UndoRedo != null && Designer.UndoRedo.CanUndo)
                                Designer.UndoRedo.UndoStackPop();
                        }
                    }
                }
            }
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

		/// <summary>
		/// Adds a plain or transformation column to the data source or business object chosen by
		/// the selected node. It does nothing when no node is selected.
		/// </summary>
		private void ItemColumnNew_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode == null) return;

				using (StiDataColumnEditForm form = new StiDataColumnEditForm(false, this.Report))
				{
					Designer?.AddOwnedForm(form);
					// The base name is the localized word for Column when the report asks for
					// localized names, otherwise the literal text.
					var columnName = this.Report.Info.GenerateLocalizedName ? Loc.GetMain("Column") : "Column";

					// The name depends on the selected Tag. A data source, or a column of one,
					// gets a name from CreateColumnName for that source. A business object, or a
					// column of one, gets the base name made unique against its columns. Any other
					// Tag keeps the base name.
					var source = SelectedTag as StiDataSource;
					if (source != null)
						columnName = StiNameCreation.CreateColumnName(source);

                    else if (SelectedTag is StiBusinessObject businessObject)
                        columnName = StiClipboardDictionary.GetNewName(columnName, businessObject.Columns);

                    else if (SelectedTag is StiDataColumn dataColumn && dataColumn.DataSource != null)
                        columnName = StiNameCreation.CreateColumnName(dataColumn.DataSource);

                    else if (SelectedTag is StiDataColumn dataColumn1 && dataColumn1.BusinessObject != null)
                        columnName = StiClipboardDictionary.GetNewName(columnName, dataColumn1.BusinessObject.Columns);

                    // The same proposed name fills name in source, name and alias, so an unchanged
                    // dialog yields identical values.
                    form.DataNameInSource = form.DataName = form.DataAlias = columnName;
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
                    form.AddTypeWrappers(null);
                    form.SetDataType();

                    // Transformation targets start with an empty expression, which is then copied
                    // into the new StiDataTransformationColumn.
                    if (SelectedTag is StiDataTransformation || SelectedTag is StiDataTransformationColumn)
                        form.Expression = string.Empty;

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));

                        // The kind of column follows the selection again. Transformation targets
                        // get an expression column; all others get a plain column that carries the
                        // primary-key flag instead.
                        StiDataColumn column = null;
                        if (SelectedTag is StiDataTransformation || SelectedTag is StiDataTransformationColumn)
                            column = new StiDataTransformationColumn
                            {
                                NameInSource = form.DataNameInSource,
                                Name = form.DataName,
                                Alias = form.DataAlias,
                                Type = form.DataType,
                                Expression = form.Expression
                            };
                        else
                            column = new StiDataColumn
                            {
                                NameInSource = form.DataNameInSource,
                                Name = form.DataName,
                                Alias = form.DataAlias,
                                Type = form.DataType,
                                PrimaryKey = form.DataPrimaryKey
                            };

                        // The target collection is chosen with the same order of Tag checks as the
                        // name above, so the column goes where its name was made unique.
                        var _source = SelectedTag as StiDataSource;
                        if (_source != null)
                            _source.Columns.Add(column);

                        else if (SelectedTag is StiBusinessObject businessObject)
                            businessObject.Columns.Add(column);

                        else if (SelectedTag is StiDataColumn dColumn && dColumn.DataSource != null)
                            dColumn.DataSource.Columns.Add(column);

                        else if (SelectedTag is StiDataColumn dColumn1 && dColumn1.BusinessObject != null)
                            dColumn1.BusinessObject.Columns.Add(column);

                        // After the node is added, BuildDictionary rebuilds the tree, and
                        // SelectNodeByTag then finds the new column by its object rather than by
                        // the node.
                        SelectedNode.Nodes.Add(column.Name);
                        SelectedNode.Expand();
                        BuildDictionary();
                        DictionaryControl.SelectNodeByTag(column);
                    }
                }
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

		/// <summary>
		/// Works like the plain column command, but builds a StiCalcDataColumn whose value comes
		/// from the expression typed into the form's code editor.
		/// </summary>
		private void ItemCalcColumnNew_Click(object sender, EventArgs e)
		{
			try
			{
				if (SelectedNode == null) return;

				using (StiCalcDataColumnEditForm form = new StiCalcDataColumnEditForm(Designer.Report, false))
				{
					Designer?.AddOwnedForm(form);
					var columnName = this.Report.Info.GenerateLocalizedName ? Loc.GetMain("Column") : "Column";

					var source = SelectedTag as StiDataSource;
					if (source != null)
						columnName = StiNameCreation.CreateColumnName(source);

                    else if (SelectedTag is StiBusinessObject businessObject)
                        columnName = StiClipboardDictionary.GetNewName(columnName, businessObject.Columns);

                    else if (SelectedTag is StiDataColumn dataColumn && dataColumn.DataSource != null)
                        columnName = StiNameCreation.CreateColumnName(dataColumn.DataSource);

                    else if (SelectedTag is StiDataColumn dataColumn1 && dataColumn1.BusinessObject != null)
                        columnName = StiClipboardDictionary.GetNewName(columnName, dataColumn1.BusinessObject.Columns);

                    // Name and alias start with the same proposed name, chosen from the selection
                    // by the same rules as for plain columns.
                    form.textBoxName.Text = form.textBoxAlias.Text = columnName;
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew"));

                    // All type wrappers are listed and string is preselected. If no wrapper has
                    // type string, nothing is selected.
                    form.comboBoxType.Items.AddRange(StiTypeWrapper.GetTypeWrappers());
                    foreach (StiTypeWrapper typeItem in form.comboBoxType.Items)
                    {
                        if (typeItem.Type == typeof(string))
                        {
                            form.comboBoxType.SelectedItem = typeItem;
                            break;
                        }
                    }

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The undo hint reuses the plain column text, so both commands show the
                        // same undo label.
                        Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));

                        // Name, alias, type from the selected wrapper, and the expression text are
                        // passed straight to the constructor.
                        var column = new StiCalcDataColumn(
                            form.textBoxName.Text,
                            form.textBoxAlias.Text,
                            ((StiTypeWrapper)form.comboBoxType.SelectedItem).Type,
                            form.CodeEditor.Text);

                        // The column is attached with the same order of Tag checks used for its
                        // name.
                        var _source = SelectedTag as StiDataSource;
                        if (_source != null)
                            _source.Columns.Add(column);

                        else if (SelectedTag is StiBusinessObject businessObject)
                            businessObject.Columns.Add(column);

                        else if (SelectedTag is StiDataColumn dColumn && dColumn.DataSource != null)
                            dColumn.DataSource.Columns.Add(column);

                        else if (SelectedTag is StiDataColumn dColumn1 && dColumn1.BusinessObject != null)
                            dColumn1.BusinessObject.Columns.Add(column);

                        SelectedNode.Nodes.Add(column.Name);
                        SelectedNode.Expand();
                        BuildDictionary();
                        DictionaryControl.SelectNodeByTag(column);
                    }
                }
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

		/// <summary>
		/// Adds a parameter to the SQL source found from the selected node and does nothing when
		/// GetSqlSource finds none.
		/// </summary>
		private void ItemDataParameterNew_Click(object sender, EventArgs e)
		{
			try
			{
				StiSqlSource sqlSource = GetSqlSource(DictionaryControl.tvData.SelectedNode);
                if (sqlSource == null)
				    return;

				// The parameter is created in the source's collection before the dialog opens. A
				// cancelled dialog removes it from sqlSource.Parameters again.
				StiDataParameter parameter = sqlSource.AddParameter();
				using (StiDataParameterEditForm form = new StiDataParameterEditForm(Designer.Report, false))
				{
					Designer?.AddOwnedForm(form);
					form.tbName.Text = this.Report.Info.GenerateLocalizedName ? Loc.GetMain("Parameter") : "Parameter";
					form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));

					// The type list is the enum of parameter types reported by the source, copied
					// into an object array so the combo box can hold its boxed values.
					Type enumType = ((StiSqlSource)parameter.DataSource).GetParameterTypesEnum();
					Array enumValues = Enum.GetValues(enumType);
					object[] items = new object[enumValues.Length];

					enumValues.CopyTo(items, 0);
					form.cbType.Items.AddRange(items);
					// Sorting reorders the items, so the current type is found by scanning the
					// sorted list rather than by its enum position.
					form.cbType.Sorted = true;

					// The counter tracks the position in the sorted list and selects the item
					// whose integer value equals the parameter's Type. If no item matches, nothing
					// is selected.
					int i = 0;
					foreach (object item in form.cbType.Items)
					{
						if ((int)item == parameter.Type)
						{
							form.cbType.SelectedIndex = i;
							break;
						}

						i++;
					}

					if (form.ShowDialog() == DialogResult.OK)
					{
						Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));
						parameter.Name = form.tbName.Text;
						parameter.Expression = form.CodeEditor.Text;
						// The selected enum item is stored back as an int, the form the
						// parameter's Type holds.
						parameter.Type = (int)form.cbType.SelectedItem;

						// A node is added under the selected node, and the tree is then rebuilt so
						// the parameter can be selected by its object.
						DictionaryControl.tvData.SelectedNode.Nodes.Add(parameter.Name);
						DictionaryControl.tvData.SelectedNode.Expand();
						BuildDictionary();
						DictionaryControl.SelectNodeByTag(parameter);
					}
                    else
                        sqlSource.Parameters.Remove(parameter);
                }
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

		/// <summary>
		/// Finds a data source from the selected node: a source itself, a column's source, or the
		/// child source of a selected relation. It passes that as the child side of a new relation,
		/// with the parent side left empty.
		/// </summary>
		private void ItemRelationNew_Click(object sender, EventArgs e)
		{
			try
			{
				StiDataSource parentSource = null;

				var source = DictionaryControl.tvData.SelectedNode?.Tag as StiDataSource;
				if (source != null)
					parentSource = source;

                var column = DictionaryControl.tvData.SelectedNode?.Tag as StiDataColumn;
                if (column != null)
                    parentSource = column.DataSource;

                var relation = DictionaryControl.tvData.SelectedNode?.Tag as StiDataRelation;
                if (relation != null)
                    parentSource = relation.ChildSource;

                ItemRelationNew_Click(parentSource, null);
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

		/// <summary>
		/// Shows the relation editor with the given sides preset. It returns OK when a relation was
		/// added, Cancel when the dialog was dismissed, and None when an exception was shown.
		/// </summary>
		internal DialogResult ItemRelationNew_Click(StiDataSource childSource, StiDataSource parentSource)
		{
			try
			{
				using (StiDataRelationEditForm form = new StiDataRelationEditForm(false, this.Report))
				{
					Designer?.AddOwnedForm(form);
					// Every data source in the report is offered for both sides of the relation.
					form.AddRelationDataSources(Designer.Report.Dictionary.DataSources.ToList());
                    form.RelationChildDataSource = childSource;
                    form.RelationParentDataSource = parentSource;
                    // One generated relation name fills name in source, name and alias.
                    form.RelationNameInSource = form.RelationName = form.RelationAlias = StiNameCreation.CreateRelationName(this.Report);
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));

                    if (form.ShowDialog() == DialogResult.OK)
					{
						Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));

                        // The relation built by the form goes into the dictionary, and a node is
                        // added under the selected tree node before the rebuild.
                        var relation = form.GetRelation();
                        Designer.Report.Dictionary.Relations.Add(relation);
                        DictionaryControl.tvData.SelectedNode.Nodes.Add(relation.Name);
                        // When the new relation is active, every other relation returned by the
                        // child's ParentRelationList(false) is switched off, leaving the new
                        // relation the only active one among them.
                        if (relation.Active)
                        {
                            relation.ChildSource
                                .ParentRelationList(false)
                                .Where(r => r != relation)
                                .ToList()
                                .ForEach(r => r.Active = false);
                        }
                        // After the rebuild the child source is selected and expanded, and its
                        // child nodes are searched for the node tagged with the new relation so
                        // that node ends up selected.
                        BuildDictionary();
                        DictionaryControl.SelectNodeByTag(relation.ChildSource);
                        DictionaryControl.tvData.SelectedNode.Expand();

						if (DictionaryControl.tvData.SelectedNode != null)
						{
							foreach (TreeNode node in DictionaryControl.tvData.SelectedNode.Nodes)
							{
								if (node.Tag == relation)
								{
									DictionaryControl.tvData.SelectedNode = node;
									break;
								}
							}
						}

                        // Cached report data is cleaned after the relation change.
                        StiCacheCleaner.Clean(Designer?.Report);

						return DialogResult.OK;
					}
					else return DialogResult.Cancel;
				}
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
				return DialogResult.None;
			}
		}
		
		/// <summary>
		/// Builds data sources for every checked entry in the dialog's two-level tree. Top-level
		/// nodes carry the adapter service, and their child nodes carry the data each source is
		/// created from.
		/// </summary>
		private void ItemDataSourcesNew_Click(object sender, EventArgs e)
		{
			try
			{
				using (StiDataSourcesNewForm form = new StiDataSourcesNewForm(Designer.Report.Dictionary))
				{
					Designer.AddOwnedForm(form);
					if (form.ShowDialog() == DialogResult.OK)
					{
						Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourcesNew"));					

						foreach (TreeNode nodeType in form.dataControl.tvData.Nodes)
						{
							// Each top-level node's Tag supplies the adapter used for all checked
							// entries beneath it.
							var dataAdapterService = nodeType.Tag as StiDataAdapterService;

							foreach (TreeNode nodeData in nodeType.Nodes)
							{
								if (!nodeData.Checked) continue;

                                // For each checked entry the adapter creates a source for the
                                // dictionary and names it from the entry's data.
                                var dataSource = dataAdapterService.Create(Designer.Report.Dictionary);
								dataAdapterService.SetDataSourceNames(nodeData.Tag as StiData, dataSource);
                                // Columns are read with CommandBehavior.SchemaOnly, so column
                                // metadata is retrieved without reading rows.
                                var columns = StiDataLeader.GetColumnsFromData(dataAdapterService, nodeData.Tag as StiData, dataSource, CommandBehavior.SchemaOnly);
                                dataSource.Columns.AddRange(columns);
                            }
						}

                        // The dictionary is connected once after all sources are created, then the
                        // tree is rebuilt and the cache cleaned.
                        this.Report.Dictionary.Connect(false, null, true);
						BuildDictionary();
						StiCacheCleaner.Clean(Designer?.Report);

                    }
				}						
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

        /// <summary>
        /// Offers relations found in the data store that the dictionary does not use yet. If none
        /// are found, the message is logged and shown instead of the dialog.
        /// </summary>
        private void ItemRelationsImport_Click(object sender, EventArgs e)
        {
            try
            {
                var unusedRelationsHashTable = new Hashtable();
                // The call fills the hashtable passed by ref and returns the collection; both are
                // handed to the list form.
                var unUsedRelationsCollection = Designer.Report.Dictionary.GetUnusedRelationsFromDataStore(ref unusedRelationsHashTable);

                if (unUsedRelationsCollection.Count == 0)
                {
                    StiLogService.Write(this.GetType(), StiLocalization.Get("Errors", "RelationsNotFound"));
                    StiMessageBox.Show(StiLocalization.Get("Errors", "RelationsNotFound"));
                }
                else
                {
                    using (var form = new StiDataRelationListForm(unusedRelationsHashTable, unUsedRelationsCollection))
                    {
                        Designer.AddOwnedForm(form);

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ImportRelations"));

                            // The form's tree has group nodes with relation nodes beneath them.
                            // Only checked second-level nodes are added, each taken from its Tag
                            // as a StiDataRelation.
                            foreach (TreeNode tvBusinessObject in form.tvRelations.Nodes)
                            {
                                foreach (TreeNode tvColumns in tvBusinessObject.Nodes)
                                {
                                    if (tvColumns.Checked)
                                        Designer.Report.Dictionary.Relations.Add(tvColumns.Tag as StiDataRelation);
                                }
                            }
                            BuildDictionary();
                            StiCacheCleaner.Clean(Designer.Report);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

		/// <summary>
		/// Acts as a toggle: an open monitor instance is closed, otherwise a new one is opened.
		/// </summary>
		private void ItemDataMonitor_Click(object sender, EventArgs e)
		{
            try
            {
                if (StiDataMonitorForm.Instance != null)
                    StiDataMonitorForm.Instance.Close();
                else
                {
                    // The monitor is opened with Show rather than ShowDialog, so it is modeless
                    // and the designer stays usable while it is open.
                    var form = new StiDataMonitorForm();
                    Designer.AddOwnedForm(form);
                    form.Show();
                }
            }
            catch(Exception ex)
            {
				StiExceptionProvider.Show(ex);
            }
        }

		/// <summary>
		/// Runs only after the user answers Yes. Because the await sits inside the try, failures
		/// from the asynchronous synchronization are still caught and shown.
		/// </summary>
		private async void ItemSynchronize_Click(object sender, EventArgs e)
		{
			try
			{
				if (StiMessageBox.Show(StiLocalization.Get("Questions", "qnSynchronize"), 
					StiLocalization.Get("FormDictionaryDesigner", "title"), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "Synchronize"));

					// DataSchema is reset on every file database before synchronization runs;
					// other database types are left unchanged.
					Designer.Report.Dictionary.Databases.ToList().ForEach(db =>
					{
						var fileDatabase = db as StiFileDatabase;
						if (fileDatabase != null)
							fileDatabase.DataSchema = null;
					});

                    await Designer.Report.Dictionary.SynchronizeAsync();

					// The tree is rebuilt and the cache cleaned only after SynchronizeAsync has
					// completed.
					BuildDictionary();
					StiCacheCleaner.Clean(Designer.Report);
				}
			}
			catch (Exception ex)
			{
				StiExceptionProvider.Show(ex);
			}
		}

        /// <summary>
        /// Embeds all report data into the report after confirmation, showing progress while the
        /// snapshot is saved asynchronously.
        /// </summary>
        private async void ItemEmbedAllData_Click(object sender, EventArgs e)
        {
            try
            {
                // The localized message is formatted with Environment.NewLine as its argument.
                var result = StiMessageBox.Show(string.Format(StiLocalization.Get("Messages", "ThisFunctionEmbedsAllReportDataToTheReport"), Environment.NewLine), 
					"Stimulsoft Designer", 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // The undo point is saved before the snapshot changes the report.
                    Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources"));
                    StiDictionaryPanelHelper.ShowProgress(Designer, StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources"), true);
                    await StiDataResourceHelper.SaveSnapshotAsync(Designer.Report);
                    // The rebuild goes through the panel service obtained for the designer rather
                    // than through this instance directly.
                    GetService(Designer).BuildDictionary();
                }
            }
            catch (Exception e1)
            {
                // Progress is hidden before the error message appears, so the message is not
                // covered by the progress display.
                StiDictionaryPanelHelper.HideProgress(Designer);
                StiExceptionProvider.Show(e1);
            }
            finally
            {
                // The finally block hides progress on every path, including when the user answered
                // No and progress was never shown.
                StiDictionaryPanelHelper.HideProgress(Designer);
            }
        }
        #endregion
    }
	#endregion
}
