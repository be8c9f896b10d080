/*
 * Handles the dictionary panel's Edit action for whatever node is selected in the data tree. It
 * reads the node's Tag, picks a branch by the Tag's runtime type, opens the matching edit dialog
 * and writes the accepted values back into the report dictionary. Several branches take an undo
 * snapshot before the dialog and pop it on cancel; others take it only after the dialog is
 * accepted. In copy mode a dialog's result goes into a new object, and the new object gets a
 * unique name made by adding the localized "CopyOf" text and a counter. After a change, most
 * branches call BuildDictionary and then reselect the edited or copied node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using DialogResult = System.Windows.Forms.DialogResult;
using CloudMessageBox = Stimulsoft.Controls.Wpf.CloudMessageBox;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        /// <summary>
        /// Entry point for editing the selected dictionary node. Every branch ends after its own
        /// dialog or callback, so one call edits at most one object. The dialogs in the database,
        /// data source and some column and parameter branches are awaited; the others block through
        /// ShowDialog.
        /// </summary>
        internal async Task ProcessEditAsync()
        {
            // Nothing happens unless a node is selected and the Edit button is enabled. The button
            // state acts as the gate for whether the selection can be edited at all.
            if (rootControl.dictionaryControl.tvData.SelectedItem != null && rootControl.buttonEdit.IsEnabled)
            {
                // Each tree item carries the dictionary object it shows in its Tag, and the
                // branches below test this value. The cast assumes every tree item is a
                // StiTreeViewItem.
                var data = ((StiTreeViewItem)rootControl.dictionaryControl.tvData.SelectedItem).Tag;

                // A PriviVel is handled as an entry of Report.Dictionary.Databases and is edited
                // through the connection editor.
                if (data is PriviVel)
                {
                    // The snapshot is taken before the dialog because the editor receives the live
                    // database object and may change it. The cancel path at 55 removes the
                    // snapshot again.
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseEdit"));
                    var database = (PriviVel)data;

                    // The shared field is cleared before the dialog, so a value left over from an
                    // earlier edit cannot trigger the swap below. Only a value assigned while this
                    // edit runs is honoured.
                    MoveToResourceXmlDatabase = null;
                    if (await Dictionary.StiCloudDataEditors.EditConnectionAsync(this.Designer, this.Designer.Report, database, false, null) == DialogResult.OK)
                    {
                        // When a replacement database is present, it takes the edited one's place
                        // in the Databases collection. The Contains check avoids calling Remove
                        // for an entry that is not there.
                        if (MoveToResourceXmlDatabase != null)
                        {
                            if (Report.Dictionary.Databases.Contains(database))
                            {
                                Report.Dictionary.Databases.Remove(database);
                            }

                            Report.Dictionary.Databases.Add(MoveToResourceXmlDatabase);
                            // Reassigned so that the selection at 51 finds the replacement's node,
                            // not the removed object's. The field is then reset, so the next edit
                            // starts clear.
                            database = MoveToResourceXmlDatabase;
                            MoveToResourceXmlDatabase = null;
                        }

                        // Reconnects the dictionary before the tree is rebuilt, so the rebuilt
                        // tree reflects the edited connection. Only then can the node for the
                        // database be found and selected again.
                        Report.Dictionary.Connect(false, null);
                        BuildDictionary();
                        rootControl.dictionaryControl.SelectedDataByTag(database, false);
                    }
                    else if (this.Designer.UndoRedo?.CanUndo == true)
                    {
                        // On cancel the snapshot from 31 is discarded, so an aborted edit leaves
                        // no undo entry. The null-conditional covers a designer without an undo
                        // manager, and CanUndo guards against popping an empty stack.
                        this.Designer.UndoRedo.UndoStackPop();
                    }
                }
                else if (data is StiDataSource)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));
                    var dataSource = (StiDataSource)data;

                    StiDataAdapterService adapter = null;
                    StiDataAdapterService businessObjectsAdapter = null;
                    // Looks for the adapter for this data source among the enabled adapters. The
                    // first one whose GetDataSourceType equals the source's exact runtime type
                    // wins; a subclass does not match. Along the way, the last business object
                    // adapter seen is remembered for the fallback below.
                    foreach (StiDataAdapterService item in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
                    {
                        if (item is StiBusinessObjectAdapterService) businessObjectsAdapter = item;

                        if (item.GetDataSourceType() == dataSource.GetType())
                        {
                            adapter = item;
                            break;
                        }
                    }

                    // A business object source with no exact match falls back to the business
                    // object adapter. That adapter is only known if the loop passed it before any
                    // break.
                    if (adapter == null && dataSource is StiBusinessObjectSource)
                    {
                        adapter = businessObjectsAdapter;
                    }

                    if (adapter != null)
                    {
                        // The name is captured before editing because the dialog can rename the
                        // source in place. Components still refer to the old name, and they are
                        // found by it at 93.
                        String oldName = dataSource.Name;

                        // A true result means the dialog was accepted and the source was changed.
                        if (await AdapterEditAsync(adapter, this.Designer.Report.Dictionary, dataSource, null))
                        {
                            if (dataSource.Name != oldName)
                            {
                                // Repoints every report component that binds to the source by
                                // name. For example, renaming "Orders" to "Orders2" changes each
                                // IStiDataSource component whose DataSourceName was "Orders". The
                                // string comparison is exact and case-sensitive.
                                var components = this.Report.GetComponents();
                                foreach (StiComponent component in components)
                                {
                                    var tconponent = component as IStiDataSource;
                                    if (tconponent != null && tconponent.DataSourceName == oldName)
                                    {
                                        tconponent.DataSourceName = dataSource.Name;
                                    }
                                }
                            }

                            this.Designer.Report.Dictionary.Connect(false, null);
                            BuildDictionary();
                            rootControl.dictionaryControl.SelectedDataSourceByTag(dataSource);
                            // Returning here skips the undo pop at 111. The snapshot from 60 then
                            // stays as the undo step for this edit.
                            return;
                        }
                    }
                    else
                    {
                        // No adapter could edit this source, so a warning is shown. Execution then
                        // falls through to discard the unused snapshot.
                        CloudMessageBox.Show(StiWindowHelper.FindWindow(this.Designer), "Data Adapter not found", MessageBoxImage.Warning);
                    }

                    // Reached on cancel or when no adapter was found. In both cases nothing
                    // changed, so the snapshot is removed.
                    if (this.Designer.UndoRedo?.CanUndo == true)
                    {
                        this.Designer.UndoRedo.UndoStackPop();
                    }
                }
                else if (data is StiBusinessObject)
                {
                    // This branch takes no undo snapshot and does not wait for the window. It
                    // passes BusinessObjectEditWindowClosed as the callback, with the business
                    // object as its state, and leaves the outcome to that callback.
                    try
                    {
                        var bo = data as StiBusinessObject;
                        StiModalDialogLauncher.RunBusinessObjectEditWindow(this.Designer, bo, false, null, this.BusinessObjectEditWindowClosed, bo);
                    }
                    catch (Exception ex)
                    {
                        // A failure while opening the window is shown to the user and is not
                        // passed on to the caller.
                        StiWpfExceptionProvider.Show(ex, null, false);
                    }
                }
                else if (data is StiBusinessObjectCategory)
                {
                    // The localized undo caption has any "&" characters removed before it is
                    // stored.
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit").Replace("&", string.Empty));

                    // A business object category has no object of its own here. The node's display
                    // text is the category name, and it is read before the dialog can change
                    // anything.
                    var oldName = StiTreeViewHelper.GetTextFromNode(rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem);
                    var categoryEditForm = new StiCloudCategoryEditWindow(this.Designer, oldName, false, false)
                    {
                        Owner = this.Designer.Parameters.GetRootWindow(),
                        Title = StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit")
                    };
                    if (categoryEditForm.ShowDialog() == true)
                    {
                        // Renaming a category means rewriting the Category of every business
                        // object that carries the old name. The match is exact string equality.
                        foreach (StiBusinessObject bo in this.Report.Dictionary.BusinessObjects)
                        {
                            if (bo.Category == oldName) bo.Category = categoryEditForm.NewCategoryName;
                        }
                        // Only the node's text is updated and the tree is not rebuilt. The return
                        // keeps the snapshot as the undo step.
                        SetTextToNode(rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem, categoryEditForm.NewCategoryName);
                        return;
                    }
                    else if (this.Designer.UndoRedo?.CanUndo == true)
                    {
                        this.Designer.UndoRedo.UndoStackPop();
                    }
                }
                else if (data is StiDataRelation)
                {
                    #region StiDataRelation
                    var relation = data as StiDataRelation;
                    if (relation != null)
                    {
                        // The old Active flag is kept so that the check at 220 can spot a relation
                        // that the dialog switched from inactive to active.
                        bool activeOld = relation.Active;

                        var r = new StiCloudDataRelationEditWindow(true)
                        {
                            Owner = this.Designer.Parameters.GetRootWindow()
                        };
                        // The dialog is filled from the relation before it opens. The name, alias
                        // and name-in-source boxes are also set directly.
                        r.ReadRelation(relation);
                        r.textBoxNameInSource.Text = relation.NameInSource;
                        r.textBoxName.Text = relation.Name;
                        r.textBoxAlias.Text = relation.Alias;
                        r.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));

                        if (r.ShowDialog() == true)
                        {
                            // The snapshot is taken only after the dialog is accepted. A cancel
                            // therefore needs no undo pop in this branch.
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));

                            // In copy mode the dialog's values go into a new relation added to the
                            // dictionary, and the original stays untouched.
                            if (r.CopyModeActivated)
                            {
                                relation = new StiDataRelation();
                                this.Designer.Report.Dictionary.Relations.Add(relation);
                            }

                            // This rename pass must run before WriteRelation at 193. That call
                            // overwrites relation.NameInSource, which would remove the old name
                            // the components are matched against. Each IStiDataRelation component
                            // that used the old name is pointed to the new one.
                            if (!r.CopyModeActivated && relation.NameInSource != r.RelationNameInSource)
                            {
                                //rename
                                var components = this.Report.GetComponents();
                                foreach (StiComponent component in components)
                                {
                                    var tconponent = component as IStiDataRelation;
                                    if (tconponent != null && tconponent.DataRelationName == relation.NameInSource)
                                    {
                                        tconponent.DataRelationName = r.RelationNameInSource;
                                    }
                                }
                            }
                            r.WriteRelation(relation);

                            if (r.CopyModeActivated)
                            {
                                // A copied relation always starts inactive.
                                relation.Active = false;
                                var newName = r.RelationName;

                                // Names are made unique among the child source's relations. With
                                // name "Rel" and localized suffix S, the candidates tried are
                                // "Rel"+S, then "Rel"+S+"2", "Rel"+S+"3", and so on until
                                // DataSourceContainDataRelation reports no clash.
                                if (DataSourceContainDataRelation(relation.ChildSource, newName))
                                {
                                    int i = 1;
                                    while (true)
                                    {
                                        newName = i == 1 ? r.RelationName + StiLocalization.Get("Report", "CopyOf") : $"{r.RelationName}{StiLocalization.Get("Report", "CopyOf")}{i}";
                                        if (!DataSourceContainDataRelation(relation.ChildSource, newName)) break;

                                        i++;
                                    }
                                }

                                // The alias follows the new name only if it was identical to the
                                // name. A custom alias is kept as it is.
                                if (relation.Name == relation.Alias)
                                {
                                    relation.Alias = newName;
                                }

                                relation.Name = newName;
                            }

                            // When the edit switched this relation on, the other relations
                            // returned by the child source's ParentRelationList(false) are
                            // switched off. This leaves the edited relation as the active one
                            // among them.
                            if (!activeOld && relation.Active)
                            {
                                relation.ChildSource.ParentRelationList(false).Where(r => r != relation).ToList().ForEach(r => r.Active = false);
                            }

                            this.BuildDictionary();
                            rootControl.dictionaryControl.SelectNodeByTag(relation);
                            StiCacheCleaner.Clean(this.Designer?.Report);
                        }
                    }
                    #endregion
                }
                else if (data is StiCalcDataColumn)
                {
                    #region StiDataColumn
                    // This branch sits ahead of the plain StiDataColumn branch. The else-if chain
                    // takes the first type that matches, so the more specific column type has to
                    // be tested first.
                    StiCalcDataColumn column = data as StiCalcDataColumn;

                    var calcColumnForm = new StiCloudCalcDataColumnEditWindow(this.Designer, this.Designer.Report, true)
                    {
                        Owner = this.Designer.Parameters.GetRootWindow(),
                        Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit"))
                    };
                    calcColumnForm.textBoxName.Text = column.Name;
                    calcColumnForm.textBoxAlias.Text = column.Alias;
                    calcColumnForm.textBoxValue.Text = column.Value;

                    // Builds the type list and finds the column's type in it by comparing the
                    // types' ToString values. A null type maps to object. The index comes from a
                    // second GetTypeWrappers enumeration but is used on the list built from the
                    // first, so both calls must return the wrappers in the same order.
                    var list = new List<StiTypeWrapper>(StiTypeWrapper.GetTypeWrappers());
                    int i0 = 0;
                    int findIndex = -1;
                    foreach (StiTypeWrapper itTypeWrapper in StiTypeWrapper.GetTypeWrappers())
                    {
                        if ((column.Type != null && itTypeWrapper.Type.ToString() == column.Type.ToString()) ||
                            (column.Type == null && itTypeWrapper.Type == typeof(object)))
                        {
                            findIndex = i0;
                            break;
                        }
                        i0++;
                    }
                    // If the column's type is not in the standard list, a wrapper for it is
                    // appended and selected, so an unusual type is not silently replaced. For
                    // example, with N standard wrappers, the appended entry gets index N.
                    if (findIndex == -1)
                    {
                        list.Add(new StiTypeWrapper(column.Type));
                        findIndex = list.Count - 1;
                    }

                    foreach (StiTypeWrapper item in list)
                    {
                        calcColumnForm.comboBoxType.Items.Add(item);
                    }
                    calcColumnForm.comboBoxType.SelectedIndex = findIndex;

                    await StiModalDialogLauncher.ShowAsync(calcColumnForm);
                    // ResDialogResult is read after the awaited dialog closes. The snapshot is
                    // only taken on acceptance, so a cancel leaves no undo entry to pop.
                    if (calcColumnForm.ResDialogResult)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));
                        StiDataSource source = null;
                        // In copy mode the new calculated column is added to the same data source
                        // as the original, and the form's values are written into it instead of
                        // the original.
                        if (calcColumnForm.CopyModeActivated)
                        {
                            source = column.DataSource;
                            column = new StiCalcDataColumn();
                            source.Columns.Add(column);
                        }

                        column.Name = calcColumnForm.textBoxName.Text;
                        column.Alias = calcColumnForm.textBoxAlias.Text;
                        column.Value = calcColumnForm.textBoxValue.Text;
                        column.Type = ((StiTypeWrapper)calcColumnForm.comboBoxType.SelectedItem).Type;

                        // Makes the copy's name unique within the source's columns. With typed
                        // name "Total" and suffix S, the candidates are "Total"+S, then
                        // "Total"+S+"2", and so on. The first one that Columns.Contains rejects is
                        // used.
                        if (calcColumnForm.CopyModeActivated)
                        {
                            string oldNameCopy = calcColumnForm.textBoxName.Text;
                            if (source.Columns.Contains(oldNameCopy))
                            {
                                for (int index = 1; ; index++)
                                {
                                    oldNameCopy = index == 1 ?
                                        $"{calcColumnForm.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}" :
                                        $"{calcColumnForm.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}{index}";

                                    if (!source.Columns.Contains(oldNameCopy)) break;
                                }
                            }

                            // The alias is replaced only when it equals the name, which mirrors
                            // the rule used for relations and resources.
                            if (column.Name == column.Alias)
                            {
                                column.Alias = oldNameCopy;
                            }

                            column.Name = oldNameCopy;
                        }

                        BuildDictionary();

                        // Only a copy is selected explicitly after the rebuild. An in-place edit
                        // makes no selection call here.
                        if (calcColumnForm.CopyModeActivated) this.rootControl.dictionaryControl.SelectNodeByTag(column);
                    }
                    #endregion
                }
                else if (data is StiDataParameter)
                {
                    #region StiDataParameter
                    var parameter = data as StiDataParameter;
                    var parameterEditForm = new StiCloudDataParameterEditWindow(this.Designer, this.Designer.Report, true)
                    {
                        Owner = this.Designer.Parameters.GetRootWindow()
                    };
                    parameterEditForm.textBoxName.Text = parameter.Name;
                    parameterEditForm.textBoxValue.Text = parameter.Expression;
                    parameterEditForm.Title = StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit");
                    // BuildVeriables receives the current expression when the form is set up.
                    parameterEditForm.BuildVeriables(parameter.Expression);

                    // Casting the parameter's DataSource to StiSqlSource assumes it is a SQL
                    // source. Its parameter type enum supplies the choices shown in the type combo
                    // box.
                    var typesEnum = ((StiSqlSource)parameter.DataSource).GetParameterTypesEnum();
                    Array values = Enum.GetValues(typesEnum);
                    object[] array = new object[values.Length];
                    values.CopyTo(array, 0);
                    foreach (object item in array)
                    {
                        parameterEditForm.comboBoxType.Items.Add(item);
                    }

                    int index0 = 0;
                    // Each enum value is unboxed to int and compared with parameter.Type. If no
                    // value matches, the loop selects nothing and the combo box keeps the
                    // selection it already had.
                    foreach (object o in parameterEditForm.comboBoxType.Items)
                    {
                        if ((int)o == parameter.Type)
                        {
                            parameterEditForm.comboBoxType.SelectedIndex = index0;
                            break;
                        }
                        index0++;
                    }

                    // For a cloud data source the name and type are dimmed and locked. Only the
                    // value can still be edited.
                    if (parameter.DataSource != null && parameter.DataSource.IsCloud == true)
                    {
                        parameterEditForm.labelName.Opacity = 0.75;
                        parameterEditForm.textBoxName.IsEnabled = false;
                        parameterEditForm.labelType.Opacity = 0.75;
                        parameterEditForm.comboBoxType.IsEnabled = false;
                    }

                    await StiModalDialogLauncher.ShowAsync(parameterEditForm);
                    if (parameterEditForm.ResDialogResult)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit"));
                        StiDataSource source = null;
                        if (parameterEditForm.CopyModeActivated)
                        {
                            source = parameter.DataSource;
                            parameter = new StiDataParameter();
                            source.Parameters.Add(parameter);
                        }

                        parameter.Name = parameterEditForm.textBoxName.Text;
                        parameter.Type = (int)parameterEditForm.comboBoxType.SelectedItem;

                        // Tab 0 means a literal expression, and the text box is used. On the other
                        // tab, a selected variable becomes a braced reference; variable
                        // "StartDate" gives "{StartDate}". With no variable selected, the text box
                        // value is used instead.
                        if (parameterEditForm.tabControl.SelectedIndex == 0)
                        {
                            parameter.Expression = parameterEditForm.textBoxValue.Text;
                        }
                        else
                        {
                            if (parameterEditForm.treeViewVariables.SelectedItem == null)
                            {
                                parameter.Expression = parameterEditForm.textBoxValue.Text;
                            }
                            else
                            {
                                var varTag = (StiVariable)((StiTreeViewItem)parameterEditForm.treeViewVariables.SelectedItem).Tag;
                                parameter.Expression = "{" + varTag.Name + "}";
                            }
                        }

                        // A copied parameter gets a unique name within its source's Parameters. It
                        // uses the same suffix-and-counter scheme as columns: Name+S, then
                        // Name+S+"2", and so on.
                        if (parameterEditForm.CopyModeActivated)
                        {
                            string newName = parameterEditForm.textBoxName.Text;
                            if (source.Parameters.Contains(newName))
                            {
                                for (int index = 1; ; index++)
                                {
                                    newName = index == 1 ?
                                        $"{parameterEditForm.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}" :
                                        $"{parameterEditForm.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}{index}";

                                    if (!source.Parameters.Contains(newName)) break;
                                }
                            }
                            parameter.Name = newName;
                        }

                        BuildDictionary();

                        if (parameterEditForm.CopyModeActivated) this.rootControl.dictionaryControl.SelectNodeByTag(parameter);
                    }
                    #endregion
                }
                else if (data is StiDataColumn)
                {
                    #region StiDataColumn
                    // Plain and database columns are handled here. Unlike the calculated column
                    // form, this form also carries NameInSource, and it is shown through
                    // ShowDialog instead of being awaited.
                    StiDataColumn column = (StiDataColumn)data;
                    var dataColumnForm = new StiCloudDataColumnEditWindow(this.Designer, true)
                    {
                        Owner = this.Designer.Parameters.GetRootWindow(),
                        Title = StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit")
                    };
                    dataColumnForm.textBoxNameInSource.Text = column.NameInSource;
                    dataColumnForm.textBoxName.Text = column.Name;
                    dataColumnForm.textBoxAlias.Text = column.Alias;

                    // Same type lookup as for calculated columns. Matching is by ToString, a null
                    // type maps to object, and an unlisted type is appended at the end and
                    // selected.
                    var list = new List<StiTypeWrapper>(StiTypeWrapper.GetTypeWrappers());
                    int i = 0;
                    int findIndex = -1;
                    foreach (StiTypeWrapper itTypeWrapper in StiTypeWrapper.GetTypeWrappers())
                    {
                        if ((column.Type != null && itTypeWrapper.Type.ToString() == column.Type.ToString()) ||
                            (column.Type == null && itTypeWrapper.Type == typeof(object)))
                        {
                            findIndex = i;
                            break;
                        }
                        i++;
                    }
                    if (findIndex == -1)
                    {
                        list.Add(new StiTypeWrapper(column.Type));
                        findIndex = list.Count - 1;
                    }

                    foreach (StiTypeWrapper item in list)
                    {
                        dataColumnForm.comboBoxType.Items.Add(item);
                    }
                    dataColumnForm.comboBoxType.SelectedIndex = findIndex;

                    if (dataColumnForm.ShowDialog() == true)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));
                        #region ChangeDataColumn
                        StiDataSource source = null;
                        // Copy mode adds a new column to the original's data source before any
                        // values are written. The original column stays as it was.
                        if (dataColumnForm.CopyModeActivated)
                        {
                            source = column.DataSource;
                            column = new StiDataColumn();
                            source.Columns.Add(column);
                        }

                        column.NameInSource = dataColumnForm.textBoxNameInSource.Text;
                        column.Name = dataColumnForm.textBoxName.Text;
                        column.Alias = dataColumnForm.textBoxAlias.Text;
                        column.Type = ((StiTypeWrapper)dataColumnForm.comboBoxType.SelectedItem).Type;

                        // The copy's name is made unique with the same scheme used for calculated
                        // columns. The alias is only replaced when it equals the name.
                        if (dataColumnForm.CopyModeActivated)
                        {
                            string oldNameCopy = dataColumnForm.textBoxName.Text;
                            if (source.Columns.Contains(oldNameCopy))
                            {
                                for (int index = 1; ; index++)
                                {
                                    oldNameCopy = index == 1 ?
                                        $"{dataColumnForm.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}" :
                                        $"{dataColumnForm.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}{index}";

                                    if (!source.Columns.Contains(oldNameCopy)) break;
                                }
                            }

                            if (column.Name == column.Alias)
                            {
                                column.Alias = oldNameCopy;
                            }

                            column.Name = oldNameCopy;
                        }

                        BuildDictionary();
                        if (dataColumnForm.CopyModeActivated) this.rootControl.dictionaryControl.SelectNodeByTag(column);
                        #endregion
                    }
                    #endregion
                }
                else if (data is StiVariable)
                {
                    var node = (StiTreeViewItem)rootControl.dictionaryControl.tvData.SelectedItem;
                    var tag = (StiVariable)node.Tag;
                    // A StiVariable with an empty Name stands for a category node, not a real
                    // variable.
                    if (tag.Name.Length > 0)
                    {
                        // Editing a real variable is handed off to InvokeVariableEdit together
                        // with its tree node.
                        InvokeVariableEdit(tag, node);
                    }
                    else //node is category
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit").Replace("&", string.Empty));

                        var oldName = StiTreeViewHelper.GetTextFromNode((StiTreeViewItem)rootControl.dictionaryControl.tvData.SelectedItem);
                        // This category dialog is created with both flags true, where the business
                        // object category dialog at 133 passed false. In this branch the dialog's
                        // CopyModeActivated is checked after it closes.
                        var categoryEditForm = new StiCloudCategoryEditWindow(this.Designer, oldName, true, true)
                        {
                            Owner = this.Designer.Parameters.GetRootWindow(),
                            Title = StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit")
                        };
                        if (categoryEditForm.ShowDialog() == true)
                        {
                            if (categoryEditForm.CopyModeActivated)
                            {
                                // The copied category name must not clash with an existing
                                // category. Its candidates contain spaces: "Cat" becomes "Cat S",
                                // then "Cat S 2", "Cat S 3", and so on, where S is the localized
                                // suffix.
                                var newCategoryName = categoryEditForm.NewCategoryName;
                                if (this.Designer.Report.Dictionary.Variables.ContainsCategory(newCategoryName))
                                {
                                    for (int index = 1; ; index++)
                                    {
                                        newCategoryName = index == 1 ?
                                            $"{categoryEditForm.NewCategoryName} {StiLocalization.Get("Report", "CopyOf")}" :
                                            $"{categoryEditForm.NewCategoryName} {StiLocalization.Get("Report", "CopyOf")} {index}";

                                        if (!this.Designer.Report.Dictionary.Variables.ContainsCategory(newCategoryName)) break;
                                    }
                                }

                                // A new StiVariable is built from the chosen category name, added
                                // to the dictionary's Variables, and then inserted into the tree
                                // through AddNewVariable instead of a full rebuild.
                                var variable = new StiVariable(newCategoryName);
                                this.Designer.Report.Dictionary.Variables.Add(variable);

                                this.rootControl.dictionaryControl.AddNewVariable(variable);
                            }
                            else
                            {
                                // RenameCategory updates the variables in the dictionary, and the
                                // node's text is changed to match. The return keeps the snapshot
                                // from 507.
                                this.Designer.Report.Dictionary.Variables.RenameCategory(oldName, categoryEditForm.NewCategoryName);
                                SetTextToNode(rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem, categoryEditForm.NewCategoryName);
                                return;
                            }
                        }

                        // Reached on cancel and also after the copy path, which has no return.
                        // Only the rename path returns before this pop.
                        if (this.Designer.UndoRedo?.CanUndo == true)
                        {
                            this.Designer.UndoRedo.UndoStackPop();
                        }
                    }
                }
                else if (data is StiResource)
                {
                    var node = (StiTreeViewItem)rootControl.dictionaryControl.tvData.SelectedItem;
                    var res = (StiResource)node.Tag;
                    // A snapshot is taken before the dialog, with "&" removed from its caption. A
                    // second snapshot follows at 566 on acceptance, and neither is popped on
                    // cancel.
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceEdit").Replace("&", ""));
                    // The dialog gets the resource's current type and content at construction. The
                    // name, alias and viewer flag are copied into its controls.
                    var resourceEdit = new StiCloudResourceEditWindow(this.Designer, this.Designer.Report, true, res.Type, res.Content)
                    {
                        Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ResourceEdit")),
                        Owner = this.Designer.Parameters.GetRootWindow()
                    };
                    resourceEdit.textBoxName.Text = res.Name;
                    resourceEdit.textBoxAlias.Text = res.Alias;
                    resourceEdit.checkBoxAvailableInTheViewer.IsChecked = res.AvailableInTheViewer;
                    if (resourceEdit.ShowDialog() == true)
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceEdit"));

                        if (resourceEdit.CopyModeActivated)
                        {
                            res = new StiResource();
                            this.Designer.Report.Dictionary.Resources.Add(res);
                        }

                        res.Name = resourceEdit.textBoxName.Text;
                        res.Alias = resourceEdit.textBoxAlias.Text;
                        // A resource is only available in the viewer when the box is both checked
                        // and enabled. A checked but disabled box yields false.
                        res.AvailableInTheViewer = resourceEdit.checkBoxAvailableInTheViewer.IsChecked == true && resourceEdit.checkBoxAvailableInTheViewer.IsEnabled;
                        res.Type = resourceEdit.ResourceType;
                        res.Content = resourceEdit.ResourceBuffer;

                        if (resourceEdit.CopyModeActivated)
                        {
                            // The list is a snapshot taken after the copy was added at 571 and
                            // named at 574, so it contains the copy itself. The Any test therefore
                            // matches at least the copy, and the name always gets the suffix. For
                            // example, "Logo" becomes "Logo"+S, or "Logo"+S+"2" if that is already
                            // taken.
                            var ress = this.Report.Dictionary.Resources.ToList();
                            var resourceName = resourceEdit.textBoxName.Text;
                            if (ress.Any(f => f.Name == resourceName))
                            {
                                int i = 1;
                                while (true)
                                {
                                    // The counter is left out on the first attempt and appended
                                    // from the second attempt on. There is no space between the
                                    // parts.
                                    resourceName = $"{resourceEdit.textBoxName.Text}{StiLocalization.Get("Report", "CopyOf")}{(i == 1 ? string.Empty : i.ToString())}";
                                    if (ress.Count(f => f.Name == resourceName) == 0) break;

                                    i++;
                                }
                            }

                            // As with columns and relations, the alias follows the new name only
                            // when the original alias matched the name.
                            if (res.Name == res.Alias)
                            {
                                res.Alias = resourceName;
                            }
                            res.Name = resourceName;

                            // After a copy, the tree is rebuilt and the new resource's node is
                            // selected. After an in-place edit, the tree is only rebuilt.
                            BuildDictionary();
                            this.rootControl.dictionaryControl.SelectNodeByTag(res);
                        }
                        else
                        {
                            BuildDictionary();
                        }
                    }
                }
            }
        }
    }
}
