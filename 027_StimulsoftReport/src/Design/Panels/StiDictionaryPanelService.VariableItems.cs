/*
 * Context-menu handlers for the dictionary panel. They open a data viewer for the selected data
 * source or business object, create categories, user functions, variables and resources, save a
 * resource to a file, and make a data relation active. Each handler reads the Tag of the tree's
 * selected node to decide what to act on. The create handlers show a modal editor and add its
 * result to Designer.Report.Dictionary. They then call BuildDictionary to rebuild the tree, select
 * the matching root folder by tag if needed, expand the selected node and select the new item. The
 * category and resource handlers save an undo point before their dialog and pop it when the dialog
 * is not confirmed, while the function and variable handlers save one only after OK.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Maps.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Panels
{
    /// <summary>
    /// Represents a panel for working with dictionary elements.
    /// </summary>
    public partial class StiDictionaryPanelService : StiPanelService
    {
        /// <summary>
        /// Handles the Click event for the View Data context menu item.
        /// </summary>
        private void ItemViewData_Click(object sender, EventArgs e)
        {
            // The cast yields null both when nothing is selected and when the selected node holds
            // something other than a data source, and the block below then does nothing.
            var dataSource = (DictionaryControl.tvData.SelectedNode?.Tag as StiDataSource);
            try
            {
                if (dataSource != null)
                {
                    var form = new StiViewDataForm(dataSource);
                    // The viewer form can report that it was cancelled while it was being built,
                    // and in that case it is never shown.
                    if (!form.IsCancelSqlExpressionsForm)
                    {
                        // Designer is checked for null here, so the form is still shown when there
                        // is no designer.
                        Designer?.AddOwnedForm(form);
                        form.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged before they are shown, and the second block still runs after a
                // failure in the first.
                StiLogService.Write(this.GetType(), ex);
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                // The finally step also runs when the form throws during construction. Show is
                // non-modal and returns at once, so for a virtual source the dictionary is
                // disconnected right after the viewer opens.
                if (dataSource is StiVirtualSource)
                    dataSource.Dictionary.Disconnect();
            }

            // The selection is read again for business objects. This path has no cancel check and
            // no disconnect step.
            var businessObject = (DictionaryControl.tvData.SelectedNode?.Tag as StiBusinessObject);
            try
            {
                if (businessObject != null)
                {
                    var form = new StiViewDataForm(businessObject);
                    Designer?.AddOwnedForm(form);
                    form.Show();
                }
            }
            catch (Exception ex)
            {
                StiLogService.Write(this.GetType(), ex);
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Handles the Click event for the New Category context menu item.
        /// </summary>
        private void ItemCategoryNew_Click(object sender, EventArgs e)
        {
            try
            {
                // The undo point is saved before the dialog opens. The pop at the end removes it
                // when the user cancels, and the return after a confirmed dialog skips that pop.
                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));

                // Proposes a unique default category name for the dialog.
                string baseName = StiNameCreation.CreateCategoryOfVariableName(Report, null);
                using (var form = new StiCategoryEditForm(Designer, baseName, false, true, false, false))
                {
                    Designer?.AddOwnedForm(form);
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The new category is stored as a StiVariable built from the entered
                        // category name, carrying the dialog's RequestFromUser and ReadOnly
                        // choices.
                        var variable = new StiVariable(form.NewCategoryName)
                        {
                            RequestFromUser = form.NewRequestFromUser,
                            ReadOnly = form.NewReadOnly
                        };

                        Designer.Report.Dictionary.Variables.Add(variable);

                        BuildDictionary();
                        // BuildDictionary rebuilds the tree. If the selection afterwards is not a
                        // variable node, the Variables root is selected so that the expand below
                        // opens that folder before the new item is selected.
                        if ((DictionaryControl.tvData.SelectedNode == null) || !(DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                            DictionaryControl.SelectNodeByTag("Variables");

                        DictionaryControl.ExpandTreeNode(DictionaryControl.tvData.SelectedNode);
                        DictionaryControl.SelectNodeByTag(variable);

                        // Leaving here keeps the undo point saved above.
                        return;
                    }
                }

                if ((Designer.UndoRedo != null) && Designer.UndoRedo.CanUndo)
                    Designer.UndoRedo.UndoStackPop();
            }
            catch (Exception ex)
            {
                // Unlike the View Data handler, errors here are shown but not logged.
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Handles the Click event for the New Function context menu item.
        /// </summary>
        private void ItemUserFunctionNew_Click(object sender, EventArgs e)
        {
            try
            {
                // The new function gets a generated unique name, and its category is then guessed
                // from the current selection.
                var userFunction = new StiUserFunction();
                userFunction.Name = StiNameCreation.CreateUserFunctionName(Report, null);

                var selectedNode = DictionaryControl.tvData.SelectedNode;
                if (selectedNode != null)
                {
                    // When an existing function is selected, its parent node's text decides the
                    // category.
                    if (selectedNode.Tag is StiFunction)
                    {
                        if (selectedNode.Parent != null)
                        {
                            // Matching uses the parent node's display text. For example, a parent
                            // labelled "Math" gives the Math category, while a parent labelled
                            // "Finance" gives Custom with CustomCategory "Finance".
                            switch (selectedNode.Parent.Text)
                            {
                                case "Data":
                                    userFunction.Category = StiFunctionCategory.Data;
                                    break;

                                case "Date Time":
                                    userFunction.Category = StiFunctionCategory.DateTimeFunctions;
                                    break;

                                case "Drawing":
                                    userFunction.Category = StiFunctionCategory.Drawing;
                                    break;

                                case "Math":
                                    userFunction.Category = StiFunctionCategory.Math;
                                    break;

                                case "Programming":
                                    userFunction.Category = StiFunctionCategory.Programming;
                                    break;

                                case "Strings":
                                    userFunction.Category = StiFunctionCategory.Strings;
                                    break;

                                case "Totals":
                                    userFunction.Category = StiFunctionCategory.Totals;
                                    break;

                                default:
                                    userFunction.Category = StiFunctionCategory.Custom;
                                    userFunction.CustomCategory = selectedNode.Parent.Text;
                                    break;
                            }
                        }
                    }
                    else if ((selectedNode.Tag == null) && (selectedNode.Parent != null) && (selectedNode.Parent.Tag as string == "Functions"))
                    {
                        // This branch handles a category folder node: it has no tag and sits
                        // directly under the node tagged "Functions", so its own text is matched.
                        switch (selectedNode.Text)
                        {
                            case "Data":
                                userFunction.Category = StiFunctionCategory.Data;
                                break;

                            case "Date Time":
                                userFunction.Category = StiFunctionCategory.DateTimeFunctions;
                                break;

                            case "Drawing":
                                userFunction.Category = StiFunctionCategory.Drawing;
                                break;

                            case "Math":
                                userFunction.Category = StiFunctionCategory.Math;
                                break;

                            case "Programming":
                                userFunction.Category = StiFunctionCategory.Programming;
                                break;

                            case "Strings":
                                userFunction.Category = StiFunctionCategory.Strings;
                                break;

                            case "Totals":
                                userFunction.Category = StiFunctionCategory.Totals;
                                break;

                            default:
                                userFunction.Category = StiFunctionCategory.Custom;
                                // Tag is null in this branch, so the condition is always true and
                                // CustomCategory becomes the folder node's own text.
                                userFunction.CustomCategory = (selectedNode.Tag == null) ? selectedNode.Text : selectedNode.Parent.Text;
                                break;
                        }
                    }
                    else
                    {
                        // When a user function is selected, the new one copies its category and
                        // custom category. For any other selection the defaults of a new
                        // StiUserFunction remain.
                        StiUserFunction currentUserFunction = selectedNode.Tag as StiUserFunction;
                        if (currentUserFunction != null)
                        {
                            userFunction.Category = currentUserFunction.Category;
                            userFunction.CustomCategory = currentUserFunction.CustomCategory;
                        }
                    }
                }

                // The same userFunction object handed to the editor is the one added to the
                // dictionary after OK.
                using (var form = new StiUserFunctionEditorForm(Designer.Report, userFunction, false))
                {
                    Designer?.AddOwnedForm(form);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The undo point is saved only after confirmation and through
                        // Designer.Report.Designer, so nothing has to be popped on cancel.
                        Designer.Report.Designer?.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditFunctionNew"));

                        StiDictionaryPanelHelper.ActivatePanel(Designer);
                        // The function is added to Report.Dictionary, while the other handlers add
                        // to Designer.Report.Dictionary.
                        Report.Dictionary.UserFunctions.Add(userFunction);

                        BuildDictionary();
                        // Unless the node selected after the rebuild holds a StiVariable, the
                        // Functions root is selected and then expanded before the new function is
                        // selected.
                        if ((DictionaryControl.tvData.SelectedNode == null) || !(DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                            DictionaryControl.SelectNodeByTag("Functions");

                        DictionaryControl.ExpandTreeNode(DictionaryControl.tvData.SelectedNode);
                        DictionaryControl.SelectNodeByTag(userFunction);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the Click event for the New Variable context menu item.
        /// </summary>
        private void ItemVariableNew_Click(object sender, EventArgs e)
        {
            // The catch below shows errors without logging them.
            try
            {
                // Proposes a unique default variable name, which is passed to the editor through
                // SetBaseName.
                string baseName = StiNameCreation.CreateVariableName(Report, null);
                // The editor comes from a factory that returns an interface, so it is cast to Form
                // for ownership.
                using (var form = StiDictionaryFormCreator.CreateVariableEditorForm(Designer.Report, null, false))
                {
                    Designer?.AddOwnedForm(form as Form);

                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "VariableNew"));

                    // The new variable joins the category of the selected variable. Any other
                    // selection gives an empty category.
                    string category =
                        DictionaryControl.tvData.SelectedNode?.Tag is StiVariable variable ? variable.Category : string.Empty;

                    // These are the editor's starting values: a string type, editable, with user
                    // values allowed.
                    form.VariableType = typeof(string);
                    form.VariableReadOnly = false;
                    form.VariableAllowUserValues = true;
                    form.SetBaseName(baseName);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The undo point is saved only after OK, so there is nothing to pop on
                        // cancel.
                        Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableNew"));

                        var type = form.VariableType;
                        // DateTime and TimeSpan get an empty expression string in the constructor,
                        // because their defaults are assigned as objects further down.
                        string expression = type == typeof(DateTime) || type == typeof(TimeSpan) ? string.Empty : form.VariableDefaultValue;

                        var resultVariable = new StiVariable(category, form.VariableName.Trim(), form.VariableAlias, form.VariableDescription,
                                type, expression, form.VariableReadOnly, form.VariableInitBy, form.VariableRequestFromUser)
                        {
                            AllowUseAsSqlParameter = form.VariableAllowUsingAsSqlParameter,
                            AllowNullableString = form.VariableAllowNullableString,
                        };

                        // Expression initialization for Range types unpacks separate From and To
                        // expressions. Every other type unpacks a single expression into Value.
                        if (resultVariable.InitBy == StiVariableInitBy.Expression)
                        {
                            if (StiTypeFinder.FindType(type, typeof(Range)))
                            {
                                resultVariable.InitByExpressionFrom = StiExpressionPacker.UnPackExpression(form.VariableInitByExpressionFrom, Report.Designer, false);
                                resultVariable.InitByExpressionTo = StiExpressionPacker.UnPackExpression(form.VariableInitByExpressionTo, Report.Designer, false);
                            }
                            else
                            {
                                resultVariable.Value = StiExpressionPacker.UnPackExpression(form.VariableInitByExpression, Report.Designer, false);
                            }
                        }
                        else
                        {
                            // These flags group the value types. isDateTime includes DateTimeRange
                            // and DateOnly, and isDateTimeSpan includes TimeSpanRange.
                            var isDateTime = type == typeof(DateTime) || type == typeof(Nullable<DateTime>) ||
                                             type == typeof(DateTimeOffset) || type == typeof(Nullable<DateTimeOffset>) ||
                                             type == typeof(DateTimeRange) ||
                                             type == typeof(DateOnly) || type == typeof(Nullable<DateOnly>);
                            var isTimeOnly = type == typeof(TimeOnly) || type == typeof(Nullable<TimeOnly>);
                            var isDateTimeSpan = type == typeof(TimeSpan) || type == typeof(Nullable<TimeSpan>) || type == typeof(TimeSpanRange);

                            if (isDateTime || isDateTimeSpan || isTimeOnly)
                            {
                                // Range types are tested first, so DateTimeRange does not fall
                                // into the single-value isDateTime branch.
                                if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
                                {
                                    if (type == typeof(DateTimeRange))
                                    {
                                        // Each end becomes null when that end is marked not
                                        // assigned or the default is ignored. For example, a From
                                        // date with an unassigned To gives DateTimeRange(from,
                                        // null).
                                        DateTime? dateTimeFrom = !form.VariableDateTimeNotAssignedFrom && !form.IsVariableDefaultValueIgnored ?
                                            form.VariableDateTimeDefaultValueFrom : null;
                                        DateTime? dateTimeTo = !form.VariableDateTimeNotAssignedTo && !form.IsVariableDefaultValueIgnored ?
                                            form.VariableDateTimeDefaultValueTo : null;

                                        resultVariable.ValueObject = new DateTimeRange(dateTimeFrom, dateTimeTo);
                                    }

                                    if (type == typeof(TimeSpanRange))
                                    {
                                        // Unlike DateTimeRange, both TimeSpanRange ends are taken
                                        // from the form as they are, with no not-assigned or
                                        // ignored checks.
                                        TimeSpan? dateTimeFrom = form.VariableTimeSpanDefaultValueFrom;
                                        TimeSpan? dateTimeTo = form.VariableTimeSpanDefaultValueTo;

                                        resultVariable.ValueObject = new TimeSpanRange(dateTimeFrom, dateTimeTo);
                                    }
                                }
                                else if (isDateTime)
                                {
                                    if (form.VariableDateTimeNotAssigned || form.IsVariableDefaultValueIgnored)
                                        resultVariable.ValueObject = null;
                                    else
                                        resultVariable.ValueObject = form.VariableDateTimeDefaultValue;
                                }
                                else if (isTimeOnly)
                                {
                                    // TimeOnly takes its value from the DateTime picker and keeps
                                    // only the time of day, so a picked 2020-01-01 14:30 is stored
                                    // as 14:30.
                                    if (form.VariableDateTimeNotAssigned || form.IsVariableDefaultValueIgnored)
                                        resultVariable.ValueObject = null;
                                    else
                                        resultVariable.ValueObject = TimeOnly.FromDateTime(form.VariableDateTimeDefaultValue);
                                }
                                else if (isDateTimeSpan)
                                {
                                    if (form.VariableTimeSpanNotAssigned || form.IsVariableDefaultValueIgnored)
                                        resultVariable.ValueObject = null;
                                    else
                                        resultVariable.ValueObject = form.VariableTimeSpanDefaultValue;
                                }
                            }
                            else if (type == typeof(Image))
                            {
                                // When no image is chosen, the type stays Image and the value is
                                // null. Otherwise the variable takes the runtime type of the
                                // chosen image object.
                                if (form.VariableImage == null)
                                {
                                    resultVariable.Type = typeof(Image);
                                    resultVariable.ValueObject = null;
                                }
                                else
                                {
                                    resultVariable.Type = form.VariableImage.GetType();
                                    resultVariable.ValueObject = form.VariableImage;
                                }
                            }
                            else if (type == typeof(bool))
                            {
                                // A plain bool always gets the form's value and is never null.
                                resultVariable.Type = typeof(bool);
                                resultVariable.ValueObject = form.VariableBoolDefaultValue;
                            }
                            else if (type == typeof(bool?))
                            {
                                resultVariable.Type = typeof(bool?);
                                // A nullable bool is null when marked not assigned or when the
                                // default is ignored.
                                if (form.VariableBoolNotAssigned || form.IsVariableDefaultValueIgnored)
                                    resultVariable.ValueObject = null;
                                else
                                    resultVariable.ValueObject = form.VariableBoolDefaultValue;
                            }
                            else if (type == typeof(string))
                            {
                                // A string can be null only when nullable strings are allowed.
                                // Otherwise the form's default text is stored, even when it is
                                // empty.
                                if (form.VariableAllowNullableString)
                                {
                                    if (form.VariableNotAssigned || form.IsVariableDefaultValueIgnored)
                                        resultVariable.ValueObject = null;
                                    else
                                        resultVariable.ValueObject = form.VariableDefaultValue;
                                }
                                else
                                {
                                    resultVariable.ValueObject = form.VariableDefaultValue;
                                }
                            }
                            else if (StiTypeFinder.FindType(type, typeof(Range)))
                            {
                                // Other Range types are created with their parameterless
                                // constructor and parsed from the From and To text, so such a type
                                // needs one.
                                var range = Activator.CreateInstance(type) as Range;
                                range.Parse(form.VariableDefaultValueFrom, form.VariableDefaultValueTo);
                                resultVariable.ValueObject = range;
                            }
                            else
                            {
                                // Every remaining type takes the default as text through Value, or
                                // null when it is not assigned or ignored.
                                if (form.VariableNotAssigned || form.IsVariableDefaultValueIgnored)
                                    resultVariable.ValueObject = null;
                                else
                                    resultVariable.Value = form.VariableDefaultValue;
                            }
                        }

                        // Dialog settings are written only for variables requested from the user,
                        // and a DialogInfo is created when the variable has none.
                        if (form.VariableRequestFromUser)
                        {
                            if (resultVariable.DialogInfo == null)
                                resultVariable.DialogInfo = new StiDialogInfo();

                            resultVariable.DialogInfo.AllowUserValues = form.VariableAllowUserValues;
                            resultVariable.DialogInfo.RememberSelection = form.VariableRememberSelection;
                            resultVariable.DialogInfo.BindingValue = form.VariableBindingValue;
                            resultVariable.DialogInfo.ItemsInitializationType = form.VariableDataSourceInitializationType;
                            resultVariable.DialogInfo.SortDirection = form.VariableSortDirection;
                            resultVariable.DialogInfo.SortField = form.VariableSortField;
                            resultVariable.DialogInfo.ValidationSettings = form.VariableValidationSettings;

                            // With Columns initialization the items come from data columns and the
                            // static key, value and checked arrays are emptied. Otherwise the
                            // column settings are cleared and the items are copied from the form
                            // for this type.
                            if (resultVariable.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns)
                            {
                                resultVariable.DialogInfo.KeysColumn = form.VariableKeysColumn;
                                resultVariable.DialogInfo.ValuesColumn = form.VariableValuesColumn;
                                resultVariable.DialogInfo.FilterExpression = form.VariableFilterExpression;
                                resultVariable.DialogInfo.CheckedColumn = form.VariableCheckedColumn;
                                resultVariable.DialogInfo.BindingVariable = form.VariableBindingVariable;
                                resultVariable.DialogInfo.BindingValuesColumn = form.VariableBindingColumn;

                                resultVariable.DialogInfo.Keys = new string[0];
                                resultVariable.DialogInfo.Values = new string[0];
                                resultVariable.DialogInfo.CheckedStates = new bool[0];
                            }
                            else
                            {
                                resultVariable.DialogInfo.KeysColumn = string.Empty;
                                resultVariable.DialogInfo.ValuesColumn = string.Empty;
                                resultVariable.DialogInfo.FilterExpression = string.Empty;
                                resultVariable.DialogInfo.CheckedColumn = string.Empty;
                                resultVariable.DialogInfo.BindingVariable = null;
                                resultVariable.DialogInfo.BindingValuesColumn = string.Empty;

                                resultVariable.DialogInfo.SetDialogInfoItems(form.Items, type);
                            }

                            // The date kind of the input control is stored for date-based types
                            // only.
                            if (type == typeof(DateTime) || type == typeof(Nullable<DateTime>) ||
                                type == typeof(DateTimeOffset) || type == typeof(Nullable<DateTimeOffset>) ||
                                type == typeof(DateOnly) || type == typeof(Nullable<DateOnly>) ||
                                type == typeof(DateTimeRange) || type == typeof(DateTimeList))
                            {
                                resultVariable.DialogInfo.DateTimeType = form.VariableDateTimeType;
                            }

                            // A time format is stored as the mask for time-based types. DateTime
                            // and DateTimeRange appear in both this list and the previous one.
                            if (type == typeof(TimeSpan) || type == typeof(Nullable<TimeSpan>) ||
                                type == typeof(DateTime) || type == typeof(Nullable<DateTime>) ||
                                type == typeof(DateTimeList) || type == typeof(DateTimeRange) ||
                                type == typeof(TimeOnly) || type == typeof(Nullable<TimeOnly>))
                            {
                                resultVariable.DialogInfo.Mask = form.VariableTimeFormat;
                            }

                            // String types use the text mask instead. This list shares no type
                            // with the time list above, so neither mask overwrites the other.
                            if (type == typeof(string) || type == typeof(StringRange) || type == typeof(StringList))
                                resultVariable.DialogInfo.Mask = form.VariableMask;
                        }

                        resultVariable.Selection = form.VariableSelectionMode;

                        // A name that already exists is replaced with a generated one. The alias
                        // follows only when it equals the name: if Variable1 exists with alias
                        // Variable1, both change, but an alias of Customer is kept.
                        if (StiNameCreation.Exists(Designer.Report, resultVariable.Name))
                        {
                            string newName = StiNameCreation.CreateName(Designer.Report, resultVariable.Name);
                            if (resultVariable.Name == resultVariable.Alias)
                                resultVariable.Alias = newName;
                            resultVariable.Name = newName;
                        }

                        // The variable is added only after any rename, so two variables never
                        // share a name through this path.
                        Designer.Report.Dictionary.Variables.Add(resultVariable);

                        // After the rebuild the Variables root is selected unless a variable is
                        // selected, then it is expanded and the new variable is selected.
                        BuildDictionary();
                        if ((DictionaryControl.tvData.SelectedNode == null) || !(DictionaryControl.tvData.SelectedNode.Tag is StiVariable))
                            DictionaryControl.SelectNodeByTag("Variables");

                        DictionaryControl.ExpandTreeNode(DictionaryControl.tvData.SelectedNode);
                        DictionaryControl.SelectNodeByTag(resultVariable);
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Handles the Click event for the New Resource context menu item.
        /// </summary>
        private void ItemResourceNew_Click(object sender, EventArgs e)
        {
            try
            {
                // The undo point is saved before the dialog and popped at the end on cancel. The
                // return after a confirmed dialog keeps it.
                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));

                using (var form = new StiResourceEditForm(Designer.Report, false, StiResourceType.Unknown))
                {
                    Designer?.AddOwnedForm(form);
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));
                    // Proposes a unique default resource name to the editor.
                    form.SetBaseName(StiNameCreation.CreateResourceName(Report, null));
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The resource is available in the viewer only when that checkbox is both
                        // checked and enabled.
                        var resultResource = new StiResource(form.textBoxName.Text, form.textBoxAlias.Text, form.ResourceType, form.Content,
                            form.checkBoxAvailableInTheViewer.Checked && form.checkBoxAvailableInTheViewer.Enabled);

                        Designer.Report.Dictionary.Resources.Add(resultResource);

                        // A new custom-map resource clears StiCustomMapFinder.
                        if (resultResource.Type == StiResourceType.CustomMap)
                            StiCustomMapFinder.Clear();

                        BuildDictionary();
                        // After the rebuild the Resources root is selected unless a resource node
                        // is already selected, then it is expanded and the new resource is
                        // selected.
                        if ((DictionaryControl.tvData.SelectedNode == null) || !(DictionaryControl.tvData.SelectedNode.Tag is StiResource))
                            DictionaryControl.SelectNodeByTag("Resources");

                        DictionaryControl.ExpandTreeNode(DictionaryControl.tvData.SelectedNode);
                        DictionaryControl.SelectNodeByTag(resultResource);

                        return;
                    }
                }

                if ((Designer.UndoRedo != null) && Designer.UndoRedo.CanUndo)
                    Designer.UndoRedo.UndoStackPop();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Handles the Click event for the Save This Resource context menu item.
        /// </summary>
        private void ItemSaveResource_Click(object sender, EventArgs e)
        {
            var selectedNode = DictionaryControl.tvData.SelectedNode;
            // Saves the selected resource's content using its type and name. Any other selection
            // does nothing.
            if ((selectedNode != null) && (selectedNode.Tag is StiResource resource))
                StiResourceEditForm.SaveResource(resource.Type, resource.Content, resource.Name);
        }

        /// <summary>
        /// Handles the Click event for the Make This Relation Active context menu item.
        /// </summary>
        private void ItemMakeThisRelationActive_Click(object sender, EventArgs e)
        {
            // Only a selected StiDataRelation is handled. Any other selection leaves everything
            // unchanged.
            if (DictionaryControl.tvData.SelectedNode?.Tag is StiDataRelation)
            {
                var relation = (StiDataRelation)DictionaryControl.tvData.SelectedNode.Tag;
                // Every other relation returned by ParentRelationList(false) for the child source
                // is deactivated. This list is copied first with ToList, and then the chosen
                // relation is activated, so at most one relation in that list stays active.
                relation.ChildSource.ParentRelationList(false).Where(r => (r != relation)).ToList().ForEach(r => r.Active = false);
                relation.Active = true;

                // The tree is rebuilt so the new active state is shown, the relation is selected
                // again, and the report's cache is then cleaned after the change.
                BuildDictionary();
                DictionaryControl.SelectNodeByTag(relation);
                StiCacheCleaner.Clean(Report);
            }
        }
    }
}
