/*
 * Handles the edit command for the dictionary tree. It reads the selected tree node, picks a
 * branch by the runtime type of the node's Tag, fills an edit window from that object, and opens
 * the window with Show. Show does not wait, so results come back only through each window's Closed
 * handler: inline lambdas for databases, named handlers for the other kinds. Database, data source
 * and category edits first record an undo step through StiSLDesigner.UndoRedoSave. Database edits
 * keep the edited object in the _sqlEditDatabase or _xmlEditdatabase field from opening until the
 * window closes, and the Closed lambdas read it from there.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.SLDesign.Dictionary;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

#endregion

namespace Stimulsoft.Report.SLDesign
{
	#region StiSLDictionaryPanelService (Class)

	/// <summary>
	/// Represents the dictionary panel service. 
	/// </summary>
	public sealed partial class StiSLDictionaryPanelService : StiSLPanelService
	{
		#region Methods
		/// <summary>
		/// Runs when the edit command fires. It opens at most one edit window, matching the kind of
		/// object attached to the selected tree node. A node whose Tag matches no branch, or a
		/// StiDataParameter node, gets no window.
		/// </summary>
		private void ciEditClick(object sender, System.EventArgs e)
		{
			StiTreeViewItem treeViewItemSelected = this.dictControl.tvData.SelectedItem;
			// Nothing happens when no node is selected or when the edit command is not visible.
			// The non-short-circuit operator still evaluates the visibility check when the
			// selection is null; this is harmless because that check does not touch the selection.
			if (treeViewItemSelected == null | this.ciEdit.Visibility != System.Windows.Visibility.Visible) return;

			// The PriviVel branches below are tested in this order and the first match wins. A
			// type matching both StiOleDbDatabase and StiSqlDatabase therefore gets the OleDb
			// title.
			if (treeViewItemSelected.Tag is PriviVel)
			{
                (this.Designer as StiSLDesigner).UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseEdit"), false);

				PriviVel database = treeViewItemSelected.Tag as PriviVel;
                if (database is StiOleDbDatabase)
                {
                    // The object is stored in a field rather than only a local because the Closed
                    // lambda reads it back after the window shuts.
                    this._sqlEditDatabase = database as StiSqlDatabase;

                    StiSqlDatabaseEditWindow ownerdForm = new StiSqlDatabaseEditWindow(this._sqlEditDatabase, this.Designer);
                    ownerdForm.Title = StiLocalization.Get("FormDatabaseEdit", "OleDbEdit");
                    ownerdForm.tbName.Text = this._sqlEditDatabase.Name;
                    ownerdForm.tbAlias.Text = this._sqlEditDatabase.Alias;
                    ownerdForm.tbConnectionString.Text = this._sqlEditDatabase.ConnectionString;
                    ownerdForm.checkBoxPromptUserNameAndPassword.IsChecked = this._sqlEditDatabase.PromptUserNameAndPassword;
                    ownerdForm.Closed += (snd, args) =>
                    {
                        StiSqlDatabaseEditWindow form = (StiSqlDatabaseEditWindow)snd;
                        // Values from the form are written back only when DialogResult is true.
                        // FinishedEditDatabase still runs on cancel and receives the false result,
                        // and the field is then cleared for the next edit.
                        if (form.DialogResult)
                        {
                            this._sqlEditDatabase.Name = form.tbName.Text;
                            this._sqlEditDatabase.Alias = form.tbAlias.Text;
                            this._sqlEditDatabase.ConnectionString = form.tbConnectionString.Text;
                            this._sqlEditDatabase.PromptUserNameAndPassword = form.checkBoxPromptUserNameAndPassword.IsChecked;
                        }

                        FinishedEditDatabase(form.DialogResult, this._sqlEditDatabase);
                        this._sqlEditDatabase = null;

                        Designer.ResetFocus();
                    };
                    ownerdForm.Show();
                }
                else if (database is StiOdbcDatabase)
                {
                    // Same flow as the OleDb branch; only the localized title differs.
                    this._sqlEditDatabase = database as StiSqlDatabase;

                    StiSqlDatabaseEditWindow ownerdForm = new StiSqlDatabaseEditWindow(this._sqlEditDatabase, this.Designer);
                    ownerdForm.Title = StiLocalization.Get("FormDatabaseEdit", "OdbcEdit");
                    ownerdForm.tbName.Text = this._sqlEditDatabase.Name;
                    ownerdForm.tbAlias.Text = this._sqlEditDatabase.Alias;
                    ownerdForm.tbConnectionString.Text = this._sqlEditDatabase.ConnectionString;
                    ownerdForm.checkBoxPromptUserNameAndPassword.IsChecked = this._sqlEditDatabase.PromptUserNameAndPassword;
                    ownerdForm.Closed += (snd, args) =>
                    {
                        StiSqlDatabaseEditWindow form = (StiSqlDatabaseEditWindow)snd;
                        if (form.DialogResult)
                        {
                            this._sqlEditDatabase.Name = form.tbName.Text;
                            this._sqlEditDatabase.Alias = form.tbAlias.Text;
                            this._sqlEditDatabase.ConnectionString = form.tbConnectionString.Text;
                            this._sqlEditDatabase.PromptUserNameAndPassword = form.checkBoxPromptUserNameAndPassword.IsChecked;
                        }

                        FinishedEditDatabase(form.DialogResult, this._sqlEditDatabase);
                        this._sqlEditDatabase = null;

                        Designer.ResetFocus();
                    };
                    ownerdForm.Show();
                }
				else if (database is StiSqlDatabase)
				{
					// General SQL branch. It is reached only by types not caught by the OleDb and
					// ODBC checks above.
					this._sqlEditDatabase = database as StiSqlDatabase;

					StiSqlDatabaseEditWindow ownerdForm = new StiSqlDatabaseEditWindow(this._sqlEditDatabase, this.Designer);
					ownerdForm.Title = StiLocalization.Get("FormDatabaseEdit", "SqlEdit");
					ownerdForm.tbName.Text = this._sqlEditDatabase.Name;
					ownerdForm.tbAlias.Text = this._sqlEditDatabase.Alias;
					ownerdForm.tbConnectionString.Text = this._sqlEditDatabase.ConnectionString;
					ownerdForm.checkBoxPromptUserNameAndPassword.IsChecked = this._sqlEditDatabase.PromptUserNameAndPassword;
					ownerdForm.Closed += (snd, args) =>
					{
						StiSqlDatabaseEditWindow form = (StiSqlDatabaseEditWindow)snd;
						if (form.DialogResult)
						{
							this._sqlEditDatabase.Name = form.tbName.Text;
							this._sqlEditDatabase.Alias = form.tbAlias.Text;
							this._sqlEditDatabase.ConnectionString = form.tbConnectionString.Text;
							this._sqlEditDatabase.PromptUserNameAndPassword = form.checkBoxPromptUserNameAndPassword.IsChecked;
						}

						FinishedEditDatabase(form.DialogResult, this._sqlEditDatabase);
						this._sqlEditDatabase = null;

						Designer.ResetFocus();
					};
					ownerdForm.Show();
				}
				else if (database is StiXmlDatabase)
				{
					// XML databases use their own window. It edits schema and data paths instead
					// of a connection string and keeps its object in _xmlEditdatabase.
					this._xmlEditdatabase = database as StiXmlDatabase;

					StiXmlDatabaseEditWindow ownerdForm = new StiXmlDatabaseEditWindow();
                    ownerdForm.Title = StiLocalization.Get("FormDatabaseEdit", "XmlEdit");
					ownerdForm.tbName.Text = this._xmlEditdatabase.Name;
					ownerdForm.tbAlias.Text = this._xmlEditdatabase.Alias;
					ownerdForm.bePathSchema.Text = this._xmlEditdatabase.PathSchema;
					ownerdForm.bePathData.Text = this._xmlEditdatabase.PathData;
					ownerdForm.Closed += (snd, args) =>
					{
						StiXmlDatabaseEditWindow form = (StiXmlDatabaseEditWindow)snd;
						// On a true DialogResult, name, alias and both paths are copied back.
						// FinishedEditDatabase is called with the result either way.
						if (form.DialogResult)
						{
							this._xmlEditdatabase.Name = form.tbName.Text;
							this._xmlEditdatabase.Alias = form.tbAlias.Text;
							this._xmlEditdatabase.PathSchema = form.bePathSchema.Text;
							this._xmlEditdatabase.PathData = form.bePathData.Text;
						}

						FinishedEditDatabase(form.DialogResult, this._xmlEditdatabase);
						this._xmlEditdatabase = null;

						Designer.ResetFocus();
					};
					ownerdForm.Show();
				}
				else
				{
					// Any other PriviVel type opens the SQL edit window. Its title is chosen from
					// the full runtime type name.
					this._sqlEditDatabase = database as StiSqlDatabase;

					StiSqlDatabaseEditWindow ownerdForm = new StiSqlDatabaseEditWindow(this._sqlEditDatabase, this.Designer);
					string title = null;
					// The match uses the namespace-qualified type name string. For example,
					// "Stimulsoft.Report.MySqlDatabase" gives the MySQLNew title, while a type
					// named anywhere else matches no case.
					switch (database.GetType().ToString())
					{
						case "Stimulsoft.Report.DB2Database":
							title = StiLocalization.Get("FormDatabaseEdit", "DB2New");
							break;

						case "Stimulsoft.Report.FirebirdDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "FirebirdNew");
							break;

						case "Stimulsoft.Report.InformixDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "InformixNew");
							break;

						case "Stimulsoft.Report.MySqlDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "MySQLNew");
							break;

						case "Stimulsoft.Report.OracleClient":
							title = StiLocalization.Get("FormDatabaseEdit", "OracleNew");
							break;

						case "Stimulsoft.Report.OracleODP":
							title = StiLocalization.Get("FormDatabaseEdit", "OracleODPNew");
							break;

						case "Stimulsoft.Report.PostgreSQL":
							title = StiLocalization.Get("FormDatabaseEdit", "PostgreSQLNew");
							break;
    
                        case "Stimulsoft.Report.SqlCeDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "SqlCeNew");
							break;

						case "Stimulsoft.Report.SQLiteDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "SQLiteNew");
							break;

						case "Stimulsoft.Report.UniDirectDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "UniDirectNew");
							break;

						case "Stimulsoft.Report.VistaDBDatabase":
							title = StiLocalization.Get("FormDatabaseEdit", "VistaDBNew");
							break;
					}
					// An unmatched type name leaves title null, so the fixed text "Edit Database"
					// is used instead.
					if (title == null) title = "Edit Database";
						
					ownerdForm.Title = title;
					ownerdForm.tbName.Text = this._sqlEditDatabase.Name;
					ownerdForm.tbAlias.Text = this._sqlEditDatabase.Alias;
					ownerdForm.tbConnectionString.Text = this._sqlEditDatabase.ConnectionString;
                    ownerdForm.checkBoxPromptUserNameAndPassword.IsChecked = this._sqlEditDatabase.PromptUserNameAndPassword;
					ownerdForm.Closed += (snd, args) =>
					{
						StiSqlDatabaseEditWindow form = (StiSqlDatabaseEditWindow)snd;
						if (form.DialogResult)
						{
							this._sqlEditDatabase.Name = form.tbName.Text;
							this._sqlEditDatabase.Alias = form.tbAlias.Text;
							this._sqlEditDatabase.ConnectionString = form.tbConnectionString.Text;
							this._sqlEditDatabase.PromptUserNameAndPassword = form.checkBoxPromptUserNameAndPassword.IsChecked;
						}

						FinishedEditDatabase(form.DialogResult, this._sqlEditDatabase);
						this._sqlEditDatabase = null;

						Designer.ResetFocus();
					};
					ownerdForm.Show();
				}
			}
			else if (treeViewItemSelected.Tag is StiDataSource)
			{
				(this.Designer as StiSLDesigner).UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"), false);

				StiDataSource dataSourceEdit = treeViewItemSelected.Tag as StiDataSource;
					
				// The adapter is found by scanning every registered data adapter service for one
				// whose GetDataSourceType equals the exact runtime type of the source.
				IList services = StiConfig.GetServices(StiLoadServiceType.DataAdapters);

				StiDataAdapterService adapter = null;
				StiDataAdapterService adapterBo = null;
				foreach (StiService serv in services)
				{
					StiDataAdapterService adp = (StiDataAdapterService) serv;
					// This records a business-object adapter as the loop passes it. If no exact
					// match ever breaks the loop, adapterBo holds the last business-object adapter
					// in the list.
					if (adp is StiBusinessObjectAdapterService) adapterBo = adp;

					if (adp.GetDataSourceType() == dataSourceEdit.GetType())
					{
						adapter = adp;
						break;
					}
				}

				// A business-object source without an exact type match falls back to that
				// business-object adapter. Any other unmatched source leaves adapter null and
				// shows the message below.
				if (adapter == null && dataSourceEdit is StiBusinessObjectSource) adapter = adapterBo;

				if (adapter != null)
				{
					StiCrossTabDataSource xeditDataSource = dataSourceEdit as StiCrossTabDataSource;
					// Sources served by a virtual adapter open no window in this branch.
					if (!(adapter is StiVirtualAdapterService))
					{
						// Cross-tab sources get their own window and Closed handler. All other
						// sources open the data-store window, which receives the adapter found
						// above.
						if (xeditDataSource != null)
						{
							StiCrossTabDataSourceEditWindow form = new StiCrossTabDataSourceEditWindow(this.Designer.Report.Dictionary, dataSourceEdit as StiCrossTabDataSource, false);
							form.Tag = dataSourceEdit;
							form.Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
							form.Closed += CrossTabDsEditWindowClosed;
							
							form.Show();
						}
						else
						{
							StiDataStoreSourceEditWindow form = new StiDataStoreSourceEditWindow(this.Designer.Report.Dictionary, adapter, dataSourceEdit as StiDataStoreSource, false);
							form.Tag = dataSourceEdit;
							form.Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit");
							form.Closed += DataStoreSourceEditWindowClosed;
							
							form.Show();
						}
					}
				}
				else
				{
                    MessageBox.Show("Data Adapter not found");
				}

				if ((this.Designer as StiSLDesigner).UndoRedo != null && (this.Designer as StiSLDesigner).UndoRedo.CanUndo)
				{
					(this.Designer as StiSLDesigner).UndoRedo.UndoStackPop();
				}
			}
			else if (treeViewItemSelected.Tag is StiBusinessObject)
			{
				try
				{
					// Any exception raised while building or showing the business object window is
					// caught and shown through StiExceptionProvider, so the click handler does not
					// throw.
					StiBusinessObject businessObjectEdit = treeViewItemSelected.Tag as StiBusinessObject;

                    StiBusinessObjectEditWindow form = new StiBusinessObjectEditWindow(this.Report.Dictionary, (Stimulsoft.Report.Dictionary.StiBusinessObject)businessObjectEdit, false);
					form.Tag = businessObjectEdit;
					form.Closed += EditFormClosed;
					form.Show();
				}
				catch (Exception exception)
				{
                    StiExceptionProvider.Show(exception, null);
				}
			}
			else if (treeViewItemSelected.Tag is StiBusinessObjectCategory)
			{
				(this.Designer as StiSLDesigner).UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit"), false);

				// The category name is the text shown on the node. The Tag keeps it as it was when
				// the window opened, apart from the editable text box.
				string name = this.dictControl.tvData.SelectedItem.GetTextFromNode();

                StiCategoryEditWindow ownerdForm = new StiCategoryEditWindow(false);
	
                ownerdForm.Title = StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit");
                ownerdForm.tbCategoryName.Text = name;
                ownerdForm.Tag = name;
                ownerdForm.Closed += this.CategoryEditWindow1Closed;
                ownerdForm.Show();
			}
			else if (treeViewItemSelected.Tag is StiDataRelation)
			{
				StiDataRelation dataRelationEdit = (StiDataRelation)treeViewItemSelected.Tag;

                StiDataRelationEditWindow form = new StiDataRelationEditWindow(true);
				// Each dictionary data source is added to both the parent and the child combo box
				// as an item built by GetComboBoxItem, while LockColumnUpdate is set.
				form.LockColumnUpdate = true;
				foreach (StiDataSource datasource in this.Designer.Report.Dictionary.DataSources)
				{
					form.cbParentDataSource.Items.Add(this.GetComboBoxItem(datasource));
					form.cbChildDataSource.Items.Add(this.GetComboBoxItem(datasource));
				}
				form.LockColumnUpdate = false;

                form.textBoxNameInSource.Text = dataRelationEdit.NameInSource;
				form.tbName.Text = dataRelationEdit.Name;
				form.tbAlias.Text = dataRelationEdit.Alias;

				form.Title = StiLocalization.Get("FormDictionaryDesigner", "RelationEdit");
				form.SelectComboBoxItem(form.cbParentDataSource, dataRelationEdit.ParentSource);
				form.SelectComboBoxItem(form.cbChildDataSource, dataRelationEdit.ChildSource);
				form.cbParentDataSource.SelectedItem = dataRelationEdit.ParentSource;
				// The relation's parent columns are listed as selected. The available list is
				// rebuilt from the parent source's columns.
				foreach (string pc in dataRelationEdit.ParentColumns)
				{
					form.lbParentSelected.Items.Add(pc);
				}
				form.lbParentAvailable.Items.Clear();
				foreach (StiDataColumn column in dataRelationEdit.ParentSource.Columns)
				{
					// index counts how far the scan got before finding the column's name. It
					// equals the array length only when the name is absent. For example, with
					// ParentColumns {"ID","Name"} and columns ID, Name, Date, only Date reaches
					// index 2 and is listed as available.
					int index = 0;
					foreach (string name in dataRelationEdit.ParentColumns)
					{
						if (name == column.Name) break;
						index++;
					}
					if (index == dataRelationEdit.ParentColumns.Length)
					{
                        form.lbParentAvailable.Items.Add(column.Name);
					}
				}

				form.cbChildDataSource.SelectedItem = dataRelationEdit.ChildSource;
				foreach (string pc in dataRelationEdit.ChildColumns)
				{
					form.lbChildSelected.Items.Add(pc);
				}
				form.lbChildAvailable.Items.Clear();
				// Same filtering for the child side: child source columns not named in
				// ChildColumns go to the available list.
				foreach (StiDataColumn column in dataRelationEdit.ChildSource.Columns)
				{
					int index = 0;
					foreach (string name in dataRelationEdit.ChildColumns)
					{
						if (name == column.Name) break;
						index++;
					}
					if (index == dataRelationEdit.ChildColumns.Length)
					{
						form.lbChildAvailable.Items.Add(column.Name);
					}
				}
				// Check runs only after both the selected and the available lists are filled, so
				// it sees the final state of the form.
				form.Check();

				// The Tag carries the relation being edited to relationEditFormClosed.
				form.Tag = dataRelationEdit;
				form.Closed += new System.EventHandler(this.relationEditFormClosed);
				form.Show();
			}
			else if (treeViewItemSelected.Tag is StiCalcDataColumn)
			{
				StiCalcDataColumn calcDataColumnEdit = treeViewItemSelected.Tag as StiCalcDataColumn;

                StiCalcDataColumnEditWindow form = new StiCalcDataColumnEditWindow(true);
                form.Title = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit");
                form.tbName.Text = calcDataColumnEdit.Name;
                form.tbAlias.Text = calcDataColumnEdit.Alias;
                form.tbValue.Text = calcDataColumnEdit.Value;

				// This looks for the wrapper that matches the column's type by comparing
				// Type.ToString() strings. A null column type matches the wrapper for object. For
				// example, a System.Int32 column selects the wrapper whose type text is
				// "System.Int32".
				StiTypeWrapper[] wrappers = StiTypeWrapper.GetTypeWrappers();
				List<StiTypeWrapper> wraps = new List<StiTypeWrapper>();
				wraps.AddRange(wrappers);
				int index = 0;
				int itemIndex = -1;
				foreach (StiTypeWrapper wrapper in wrappers)
				{
					if (((calcDataColumnEdit.Type != null) && (wrapper.Type.ToString() == calcDataColumnEdit.Type.ToString())) || ((calcDataColumnEdit.Type == null) && (wrapper.Type == typeof(object))))
					{
						itemIndex = index;
						break;
					}
					index++;
				}
				// An unknown type gets a new wrapper at the end of wraps, and itemIndex points to
				// it. The combo box is filled from wraps, so itemIndex selects that wrapper.
				if (itemIndex == -1)
				{
					wraps.Add(new StiTypeWrapper(calcDataColumnEdit.Type));
					itemIndex = wraps.Count - 1;
				}

				foreach (StiTypeWrapper wrapper in wraps)
				{
					form.cbType.Items.Add(wrapper);
				}
				form.cbType.SelectedIndex = itemIndex;

				// The Tag carries the calculated column to CalcDataColumnEditWindowClosed.
				form.Tag = calcDataColumnEdit;
				form.Closed += new System.EventHandler(this.CalcDataColumnEditWindowClosed);
				form.Show();
			}
			else if (treeViewItemSelected.Tag is StiDataParameter)
			{
			}
			else if (treeViewItemSelected.Tag is StiDataColumn)
			{
				StiDataColumn dataColumnEdit = treeViewItemSelected.Tag as StiDataColumn;
                
                StiDataColumnEditWindow form = new StiDataColumnEditWindow(true);
				form.Title = StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit");

                form.textBoxNameInSource.Text = dataColumnEdit.NameInSource;
				form.tbName.Text = dataColumnEdit.Name;
				form.tbAlias.Text = dataColumnEdit.Alias;

				// Type selection works as for calculated columns: match by type name, null matches
				// object, otherwise add a new wrapper at the end.
				StiTypeWrapper[] wrappers = StiTypeWrapper.GetTypeWrappers();
				List<StiTypeWrapper> wraps = new List<StiTypeWrapper>();
				wraps.AddRange(wrappers);
				int index = 0;
				int itemIndex = -1;
				foreach (StiTypeWrapper wrapper in wrappers)
				{
                    if ((dataColumnEdit.Type != null) && (wrapper.Type.ToString() == dataColumnEdit.Type.ToString()) || (dataColumnEdit.Type == null) && (wrapper.Type == typeof(object)))
					{
						itemIndex = index;
						break;
					}
					index++;
				}
				if (itemIndex == -1)
				{
					wraps.Add(new StiTypeWrapper(dataColumnEdit.Type));
					itemIndex = wraps.Count - 1;
				}

				foreach (StiTypeWrapper wrapper in wraps)
				{
					form.cbType.Items.Add(wrapper);
				}
				form.cbType.SelectedIndex = itemIndex;

				// The Tag carries the data column to DataColumnEditWindowClosed.
				form.Tag = dataColumnEdit;
                form.Closed += new System.EventHandler(this.DataColumnEditWindowClosed);
				form.Show();
			}
			else if (treeViewItemSelected.Tag is StiVariable)
			{
				StiVariable variableEdit = treeViewItemSelected.Tag as StiVariable;

                // A variable with a non-empty name opens the variable window and then returns. A
                // variable with an empty name falls through to the category edit at the end of
                // this branch.
                if (variableEdit.Name.Length > 0)
                {
                    StiVariable xvariableParent = treeViewItemSelected.Tag as StiVariable;

                    if (xvariableParent.Name.Length > 0)
                    {
                        StiVariableEditWindow form = new StiVariableEditWindow(this.Designer.Report, true);
                        form.Title = StiLocalization.Get("FormDictionaryDesigner", "VariableEdit");

                        Type type = variableEdit.Type;
                        // Any type that StiTypeFinder relates to System.Drawing.Image is narrowed
                        // to that type. Later comparisons then reach the image branch and the form
                        // shows a picture box.
                        if (StiTypeFinder.FindType(type, typeof(System.Drawing.Image))) type = typeof(System.Drawing.Image);

                        form.textBoxVariableName.Text = variableEdit.Name;
                        form.textBoxVariableAlias.Text = variableEdit.Alias;
                        form.textBoxDescription.Text = variableEdit.Description != null ? variableEdit.Description : "";
                        form.Type = type;

                        form.checkBoxReadOnly.IsChecked = variableEdit.ReadOnly;
                        // InitBy decides which fields are filled below: Expression fills
                        // expression text boxes, anything else fills default-value controls.
                        form.InitBy = variableEdit.InitBy;

                        form.checkBoxRequestFromUser.IsChecked = variableEdit.RequestFromUser;
                        // Allow-user-values starts checked. It is overwritten from DialogInfo only
                        // when the variable requests a value from the user.
                        form.checkBoxAllowUserValues.IsChecked = true;

                        if (form.InitBy == StiVariableInitBy.Expression)
                        {
                            // Range types fill separate From and To expression boxes. Each is
                            // converted for display by StiExpressionPacker.PackExpression. Other
                            // types pack the single Value.
                            if (StiTypeFinder.FindType(type, typeof(Range)))
                            {
                                form.textBoxInitByExpressionFrom.Text =
                                    StiExpressionPacker.PackExpression(variableEdit.InitByExpressionFrom, this.Designer, false);

                                form.textBoxInitByExpressionTo.Text =
                                    StiExpressionPacker.PackExpression(variableEdit.InitByExpressionTo, this.Designer, false);
                            }
                            else
                            {
                                form.textBoxInitByExpression.Text =
                                    StiExpressionPacker.PackExpression(variableEdit.Value, this.Designer, false);
                            }
                        }
                        else
                        {
                            // isDateTime and isTimeSpan group each plain, nullable and range type.
                            // Either one routes the stored value to the date pickers and
                            // not-assigned checkboxes.
                            bool isDateTime = type == typeof(System.DateTime) ||
                                    type == typeof(System.DateTime?) ||
                                    type == typeof(DateTimeRange);

                            bool isTimeSpan = type == typeof(System.TimeSpan) || type == typeof(System.TimeSpan?) ||
                                type == typeof(TimeSpanRange);

                            if (isDateTime || isTimeSpan)
                            {
                                var valueObject = variableEdit.ValueObject;
                                if (valueObject is System.DateTime || valueObject is System.TimeSpan ||
                                    valueObject is System.DateTime? || valueObject is System.TimeSpan? ||
                                    valueObject is DateTimeRange || valueObject is TimeSpanRange)
                                {
                                    var timeSpanValue = DateTime.Now;

                                    if (isTimeSpan)
                                    {
                                        if (valueObject is TimeSpanRange)
                                        {
                                            // For a TimeSpanRange only the not-assigned checkboxes
                                            // are set, one for each missing bound. No picker is
                                            // filled.
                                            var ts = valueObject as TimeSpanRange;

                                            var ts1 = ts.From;
                                            if (!ts1.HasValue)
                                                form.checkBoxNotAssignedFrom.IsChecked = true;

                                            var ts2 = ts.To;
                                            if (!ts2.HasValue)
                                                form.checkBoxNotAssignedTo.IsChecked = true;
                                        }
                                        else
                                        {
                                            TimeSpan timeSpan = (TimeSpan)valueObject;
                                            timeSpanValue = new DateTime(timeSpanValue.Year, timeSpanValue.Month, timeSpanValue.Day,
                                                timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                                        }
                                    }

                                    if (isDateTime)
                                    {
                                        if (valueObject is DateTimeRange)
                                        {
                                            var dtRange = valueObject as DateTimeRange;

                                            // Each missing bound of a DateTimeRange checks its
                                            // not-assigned box. Each present bound goes to its
                                            // picker.
                                            if (!dtRange.From.HasValue)
                                                form.checkBoxNotAssignedFrom.IsChecked = true;
                                            else
                                                form.dateTimePickerDefaultValueFrom.SelectedDate = dtRange.From.GetValueOrDefault();

                                            if (!dtRange.To.HasValue)
                                                form.checkBoxNotAssignedTo.IsChecked = true;
                                            else
                                                form.dateTimePickerDefaultValueTo.SelectedDate = dtRange.To.GetValueOrDefault();
                                        }
                                        else
                                        {
                                            form.dateTimePickerDefaultValue.SelectedDate = ((DateTime)valueObject);
                                        }
                                    }
                                }
                                else
                                {
                                    // When the stored value is not of any date or time kind, all
                                    // three pickers show the current date and all not-assigned
                                    // boxes are checked.
                                    form.dateTimePickerDefaultValue.SelectedDate = DateTime.Now;
                                    form.dateTimePickerDefaultValueFrom.SelectedDate = DateTime.Now;
                                    form.dateTimePickerDefaultValueTo.SelectedDate = DateTime.Now;

                                    form.checkBoxNotAssigned.IsChecked = true;
                                    form.checkBoxNotAssignedFrom.IsChecked = true;
                                    form.checkBoxNotAssignedTo.IsChecked = true;
                                }
                            }
                            else if (type == typeof(System.Boolean))
                            {
                                // The checkbox is set only when the stored value really is a
                                // Boolean; otherwise it keeps its initial state.
                                if (variableEdit.ValueObject is Boolean)
                                {
                                    form.checkBoxDefaultValue.IsChecked = (Boolean)variableEdit.ValueObject;
                                }
                            }
                            else if (type == typeof(System.Drawing.Image))
                            {
                                form.Image = variableEdit.ValueObject as BitmapImage;
                                form.pictureBox.Source = form.Image;
                                form.Type = typeof(System.Drawing.Image);
                            }
                            else if (StiTypeFinder.FindType(type, typeof(Range)))
                            {
                                // Other range types show the text of their From and To objects in
                                // two text boxes.
                                Range value = (Range)variableEdit.ValueObject;
                                form.textBoxDefaultValueFrom.Text = value.FromObject.ToString();
                                form.textBoxDefaultValueTo.Text = value.ToObject.ToString();
                            }
                            else
                            {
                                // All remaining types show the variable's Value text as the
                                // default.
                                form.textBoxDefaultValue.Text = variableEdit.Value;
                            }
                        }

                        if (variableEdit.RequestFromUser)
                        {
                            // Items initialized from columns select combo index 1. Every other
                            // initialization type selects index 0.
                            form.comboBoxDataSource.SelectedIndex = variableEdit.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns ? 1 : 0;
                            form.checkBoxBindingValue.IsChecked = variableEdit.DialogInfo.BindingValue;
                            form.checkBoxAllowUserValues.IsChecked = variableEdit.DialogInfo.AllowUserValues;

                            form.dropDownButtonColumnRun.Content = variableEdit.DialogInfo.KeysColumn;
                            form.buttonColumnValues.Content = variableEdit.DialogInfo.ValuesColumn;

                            form.Items = variableEdit.DialogInfo != null ? variableEdit.DialogInfo.GetDialogInfoItems(type) : new List<StiDialogInfoItem>();

                            // This selects the binding combo item whose tagged variable has the
                            // same name as the DialogInfo binding variable. With no binding
                            // variable, nothing is selected here.
                            foreach (var item in form.comboBoxBindingValue.Items)
                            {
                                var cbItem = (System.Windows.Controls.ComboBoxItem)item;
                                var row = cbItem.Tag as StiVariable;
                                if (variableEdit.DialogInfo.BindingVariable != null && row.Name == variableEdit.DialogInfo.BindingVariable.Name)
                                    form.comboBoxBindingValue.SelectedItem = cbItem;
                            }

                            form.buttonColumnBinding.Content = variableEdit.DialogInfo.BindingValuesColumn;

                            if (variableEdit.DialogInfo != null)
                            {
                                // The date-time type applies only to date-time types, including
                                // DateTimeList. The mask applies only to string, StringRange and
                                // StringList.
                                if (type == typeof(System.DateTime) ||
                                    type == typeof(System.DateTime?) ||
                                    type == typeof(DateTimeRange) ||
                                    type == typeof(DateTimeList))
                                {
                                    form.DateTimeType = variableEdit.DialogInfo.DateTimeType;
                                }

                                if (type == typeof(string) ||
                                    type == typeof(StringRange) ||
                                    type == typeof(StringList))
                                {
                                    form.textBoxMask.Text = variableEdit.DialogInfo.Mask;
                                }
                            }
                        }

                        // The Tag packs two values for VariableEditWindowClosed: index 0 holds the
                        // resolved type, after image narrowing, and index 1 holds the variable.
                        object[] objects = new object[2] { type, xvariableParent };
                        form.Tag = objects;
                        form.Closed += new System.EventHandler(this.VariableEditWindowClosed);
                        form.Show();
                    }
                    return;
                }

				(this.Designer as StiSLDesigner).UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit"), false);

				// This is the empty-name variable case. The node text is edited as a category name
				// through StiCategoryEditWindow(true) and CategoryEditWindowClosed, unlike
				// business object categories, which use StiCategoryEditWindow(false) and
				// CategoryEditWindow1Closed.
				string name = this.dictControl.tvData.SelectedItem.GetTextFromNode();

                StiCategoryEditWindow ownerdForm = new StiCategoryEditWindow(true);
	
                ownerdForm.Title = StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit");
                ownerdForm.tbCategoryName.Text = this.dictControl.tvData.SelectedItem.GetTextFromNode();
                ownerdForm.Tag = name;
                ownerdForm.Closed += this.CategoryEditWindowClosed;
                ownerdForm.Show();
			}
		}
		#endregion
	}
	#endregion

}
