/*
 * Runs the dictionary panel's commands against the designer's report dictionary. Most commands
 * take their context from the node selected in the dictionary tree, show a dialog or confirmation,
 * and only on OK or Yes save an undo point, change Designer.Report.Dictionary and then refresh the
 * tree. The refresh is either a full BuildDictionary or a targeted AddNewVariable/AddNewResource
 * call. Category and resource creation save their undo point before the dialog opens and pop it on
 * cancel. Variable creation finishes in a Closed handler instead of after ShowDialog.
 */
extern alias StiReportDesign;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using ObtaFen.Dictionary;
using Range = Stimulsoft.Report.Range;
using CloudMessageBox = Stimulsoft.Controls.Wpf.CloudMessageBox;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService :StiCloudPanelService
    {
        #region Methods

        /// <summary>
        /// Opens the relation editor with the child source taken from the current tree selection
        /// and a free default name. On OK it adds the relation and rebuilds the tree. It then
        /// selects the new relation node under its child source and cleans the report cache.
        /// </summary>
        internal void ProcessRelationNew()
        {
            StiDataSource dataSource = null;
            // With nothing selected, or a node that is not a data source, column or relation,
            // dataSource stays null and the editor opens with no child source chosen. A column
            // gives its owning source, and a relation gives its child source.
            var item = ((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem as StiTreeViewItem;
            var tag = item?.Tag;
            if (item != null && tag is StiDataSource)
            {
                dataSource = tag as StiDataSource;
            }
            if (item != null && tag is StiDataColumn)
            {
                dataSource = (tag as StiDataColumn).DataSource;
            }
            if (item != null && tag is StiDataRelation)
            {
                dataSource = (tag as StiDataRelation).ChildSource;
            }

            var form = new StiCloudDataRelationEditWindow(false) { Owner = this.Designer.Parameters.GetRootWindow() };
            form.AddRelationDataSources(this.Designer.Report.Dictionary.DataSources.ToList());
            form.RelationChildDataSource = dataSource;
            form.RelationParentDataSource = null;
            var relationTitle = StiLocalization.Get("PropertyMain", "Relation");
            string name = null;
            // Finds the first unused name, testing only against NameInSource of existing
            // relations. For example, if "Relation" and "Relation2" exist, pass 1 and pass 2 both
            // match and pass 3 yields "Relation3"; there is never a "Relation1". The loop ends
            // because the relation list is finite.
            for (var indexR = 1; true; indexR++)
            {
                name = indexR == 1 ? relationTitle : relationTitle + indexR.ToString();
                bool find = false;

                foreach (StiDataRelation relation in this.Designer.Report.Dictionary.Relations)
                {
                    if (relation.NameInSource == name)
                    {
                        find = true;
                        break;
                    }
                }

                if (!find) break;
            }
            // The one generated name prefills NameInSource, Name and Alias alike.
            form.textBoxNameInSource.Text = name;
            form.textBoxName.Text = name;
            form.textBoxAlias.Text = name;

            form.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));
            if (form.ShowDialog() == true)
            {
                // The undo point is saved after OK but before the relation is added, so undoing
                // removes the new relation.
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));

                var relation = form.GetRelation();
                var dictionary = this.Designer.Report.Dictionary;
                dictionary.Relations.Add(relation);

                // Keeps at most one active parent relation per child source. When the new relation
                // is active, every other relation in the child's parent relation list is switched
                // off. The filter skips the new relation, which is already in that list after the
                // Add above.
                if (relation.Active)
                {
                    relation.ChildSource.ParentRelationList(false).Where(r => r != relation).ToList().ForEach(r => r.Active = false);
                }

                // BuildDictionary recreates the tree nodes, so selection has to happen after it.
                // The child source node is selected first, and its children are then searched for
                // the node tagged with the new relation.
                BuildDictionary();
                this.rootControl.dictionaryControl.SelectNodeByTag(relation.ChildSource);
                // If no node for the child source was found, SelectedItem is null and the relation
                // node is not selected.
                if (((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem != null)
                {
                    foreach (StiTreeViewItem item1 in ((TreeViewItem)((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem).Items)
                    {
                        // Matches by reference against the relation object just added.
                        if (((StiTreeViewItem)item1).Tag == (object)relation)
                        {
                            ((TreeViewItem)item1).IsSelected = true;
                            break;
                        }
                    }
                }
                // Runs only on the OK path, after the dictionary has changed.
                StiCacheCleaner.Clean(Designer?.Report);
            }
        }

        /// <summary>
        /// Creates a category, starting the dialog with a generated empty category name. The undo
        /// point is saved before the dialog opens and removed again on cancel when the undo stack
        /// can be popped.
        /// </summary>
        internal void ProcessCategoryNew()
        {
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));

            var form = new StiCloudCategoryEditWindow(this.Designer, this.Designer.Report.Dictionary.Variables.GenerateEmptyCategoryName(), false, true) { Owner = this.Designer.Parameters.GetRootWindow() };
            form.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));
            if (form.ShowDialog() == true)
            {
                // The category is stored as a StiVariable built from the category name alone.
                // AddNewVariable inserts it into the tree without a full BuildDictionary.
                var variable = new StiVariable(form.NewCategoryName);
                this.Designer.Report.Dictionary.Variables.Add(variable);

                this.rootControl.dictionaryControl.AddNewVariable(variable);
            }
            else if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo)
                this.Designer.UndoRedo.UndoStackPop();
        }

        /// <summary>
        /// A new user function, of the selected function's category, added once its editor returns OK (as the
        /// WinForms panel does).
        /// </summary>
        internal void ProcessFunctionNew()
        {
            // The name is generated before the editor opens, so the editor shows it.
            var userFunction = new StiUserFunction { Name = StiNameCreation.CreateUserFunctionName(this.Designer.Report, null) };
            var item = ((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem as StiTreeViewItem;
            // Only when the selected node is a user function does the new function inherit its
            // Category and CustomCategory; otherwise the defaults of a new StiUserFunction stay.
            if (item?.Tag is StiUserFunction current)
            {
                userFunction.Category = current.Category;
                userFunction.CustomCategory = current.CustomCategory;
            }

            // ObtaFen's own user function window is another version's; the WinForms designer's editor serves.
            using (var form = new StiReportDesign::Stimulsoft.Report.Design.Dictionary.StiUserFunctionEditorForm(this.Designer.Report, userFunction, false))
            {
                // The result is compared with the WinForms DialogResult. The undo point is saved
                // only on OK, so cancelling leaves no undo entry, unlike the category and resource
                // commands. The using block disposes the form on both paths.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditFunctionNew"));
                    this.Designer.Report.Dictionary.UserFunctions.Add(userFunction);
                    BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Prepares the variable window with defaults: string type, editable, user values allowed,
        /// an empty item list and a generated base name. The selected tree item travels in the
        /// window's Tag. Closed is subscribed before ShowDialog because the new variable is built
        /// in EditVariable_Closed, not here.
        /// </summary>
        internal void ProcessVariableNew()
        {
            var item = ((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem as StiTreeViewItem;
            var form = new StiCloudVariableEditWindow(this.Designer, this.Designer.Report, null) { Tag = item, Owner = this.Designer.Parameters.GetRootWindow() };
            form.Title = StiLocalization.Get("FormDictionaryDesigner", "VariableNew");
            form.VariableType = typeof(string);
            form.VariableReadOnly = false;
            form.VariableAllowUserValues = true;
            form.SetBaseName(StiNameCreation.CreateName(this.Report, StiLocalization.Get("PropertyMain", "Variable")));
            form.Items = new List<StiDialogInfoItem>();
            form.Closed += EditVariable_Closed;
            form.ShowDialog();
        }

        /// <summary>
        /// Runs on every close of the variable window but adds nothing unless DialogResult is true.
        /// It builds the StiVariable from the form's fields, sets a type-specific default value,
        /// fills DialogInfo when the value is requested from the user, makes the name unique, and
        /// adds the variable to the dictionary and the tree.
        /// </summary>
        void EditVariable_Closed(object sender, EventArgs e)
        {
            var form = (StiCloudVariableEditWindow)sender;

            var item = form.Tag as StiTreeViewItem;
            // The category stays an empty string unless the selected node holds a variable, in
            // which case the new variable joins that variable's category.
            string category = string.Empty;
            if (item != null && item.Tag is StiVariable)
            {
                if (item.Tag == null)
                {
                    category = StiTreeViewHelper.GetTextFromNode(item);
                }
                else
                {
                    category = ((StiVariable)item.Tag).Category;
                }
            }
            // The cast to Window reads WPF's nullable DialogResult; only true counts as OK.
            if (((Window)form).DialogResult == true)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableNew"));
                var type = form.VariableType;

                #region Setting Value
                // For DateTime and TimeSpan the text default is dropped, because their value is
                // set below from the typed date/time fields through ValueObject.
                var valueVariable = type == typeof(DateTime) || type == typeof(TimeSpan) ? string.Empty : form.VariableDefaultValue;
                // The name is trimmed but the alias is not. The undo point above was saved before
                // this variable is added.
                var variable = new StiVariable(category, form.VariableName.Trim(), form.VariableAlias, form.VariableDescription, type, valueVariable, form.VariableReadOnly, form.VariableInitBy, form.VariableRequestFromUser) { AllowUseAsSqlParameter = form.VariableAllowUsingAsSqlParameter };
                // With expression initialisation, range types take separate From and To
                // expressions, while every other type keeps its single expression in Value.
                if (variable.InitBy == StiVariableInitBy.Expression)
                {
                    if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        variable.InitByExpressionFrom = StiExpressionPacker.UnPackExpression(form.VariableInitByExpressionFrom, this.Designer, false);
                        variable.InitByExpressionTo = StiExpressionPacker.UnPackExpression(form.VariableInitByExpressionTo, this.Designer, false);
                    }
                    else
                        variable.Value = StiExpressionPacker.UnPackExpression(form.VariableInitByExpression, this.Designer, false);
                }
                else
                {
                    // Groups the plain, nullable and range forms of DateTime and of TimeSpan,
                    // whose values come from typed pickers rather than text.
                    var typeIsInstanceRange = type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange);
                    var typeIsTimeSpanRange = type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange);
                    if (typeIsInstanceRange || typeIsTimeSpanRange)
                    {
                        if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
                        {
                            // Each end of a range becomes null when its own "not assigned" flag is
                            // set. For DateTimeRange an ignored default also nulls both ends;
                            // TimeSpanRange checks only its own flags.
                            if (type == typeof(DateTimeRange)) variable.ValueObject = new DateTimeRange(form.VariableNotAssignedFrom || form.IsVariableDefaultValueIgnored ? null : (DateTime?)form.VariableDateTimeDefaultValueFrom, form.VariableNotAssignedTo || form.IsVariableDefaultValueIgnored ? null : (DateTime?)form.VariableDateTimeDefaultValueTo);
                            if (type == typeof(TimeSpanRange)) variable.ValueObject = new TimeSpanRange(form.VariableTimeSpanNotAssignedFrom ? null : (TimeSpan?)form.VariableTimeSpanDefaultValueFrom, form.VariableTimeSpanNotAssignedTo ? null : (TimeSpan?)form.VariableTimeSpanDefaultValueTo);
                        }
                        else
                        {
                            // A single date or time value becomes null when it is marked not
                            // assigned or the default is ignored; otherwise it takes the typed
                            // default.
                            if (typeIsInstanceRange)
                            {
                                if (form.VariableNotAssigned || form.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = form.VariableDateTimeDefaultValue;
                            }
                            if (typeIsTimeSpanRange)
                            {
                                if (form.VariableNotAssigned || form.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = form.VariableTimeSpanDefaultValue;
                            }
                        }
                    }
                    else if (type == typeof(System.Drawing.Image))
                    {
                        // With no image, Type stays System.Drawing.Image and the value is null.
                        // With an image, Type becomes the image's runtime type, which can be a
                        // subclass such as Bitmap.
                        if (form.VariableImage == null)
                        {
                            variable.Type = typeof(System.Drawing.Image);
                            variable.ValueObject = null;
                        }
                        else
                        {
                            variable.Type = form.VariableImage.GetType();
                            variable.ValueObject = form.VariableImage;
                        }
                    }
                    else if (type == typeof(bool))
                    {
                        // bool and bool? both take the same bool default from the form; only the
                        // stored Type differs.
                        variable.Type = typeof(bool);
                        variable.ValueObject = form.VariableBoolDefaultValue;
                    }
                    else if (type == typeof(bool?))
                    {
                        variable.Type = typeof(bool?);
                        variable.ValueObject = form.VariableBoolDefaultValue;
                    }
                    else if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        // Any other Range type is created through its parameterless constructor
                        // and parsed from the two text ends; FindType above has already confirmed
                        // it derives from Range.
                        var range = Activator.CreateInstance(type) as Range;
                        range.Parse(form.VariableDefaultValueFrom, form.VariableDefaultValueTo);
                        variable.ValueObject = range;
                    }
                    else
                        variable.Value = form.VariableDefaultValue;
                }
                #endregion

                // DialogInfo is filled only for variables requested from the user, and is created
                // first if the variable has none.
                if (form.VariableRequestFromUser)
                {
                    if (variable.DialogInfo == null)
                        variable.DialogInfo = new StiDialogInfo();

                    variable.DialogInfo.AllowUserValues = form.VariableAllowUserValues;
                    variable.DialogInfo.BindingValue = form.VariableBindingValue;

                    variable.DialogInfo.ItemsInitializationType = form.VariableDataSourceInitializationType;
                    variable.DialogInfo.SortDirection = form.VariableSortDirection;
                    variable.DialogInfo.SortField = form.VariableSortField;

                    // In Columns mode the keys and values come from data columns, so the static
                    // Keys, Values and CheckedStates arrays are reset to empty. The else branch
                    // does the reverse: it clears the column and binding settings and converts the
                    // form's manual items for the variable's type.
                    if (variable.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns)
                    {
                        variable.DialogInfo.KeysColumn = form.VariableKeysColumn;
                        variable.DialogInfo.ValuesColumn = form.VariableValuesColumn;
                        var res = form.comboBoxBindingValue.SelectedItem as ComboBoxItem;
                        if (res != null)
                            variable.DialogInfo.BindingVariable = res.Tag as StiVariable;

                        variable.DialogInfo.BindingVariable = form.VariableBindingVariable;
                        variable.DialogInfo.BindingValuesColumn = form.VariableBindingColumn;

                        variable.DialogInfo.Keys = new string[0];
                        variable.DialogInfo.Values = new string[0];
                        variable.DialogInfo.CheckedStates = new bool[0];
                    }
                    else
                    {
                        variable.DialogInfo.KeysColumn = string.Empty;
                        variable.DialogInfo.ValuesColumn = string.Empty;
                        variable.DialogInfo.CheckedColumn = string.Empty;
                        variable.DialogInfo.BindingVariable = null;
                        variable.DialogInfo.BindingValuesColumn = string.Empty;

                        variable.DialogInfo.SetDialogInfoItems(form.Items, type);
                    }

                    // DateTimeType applies only to the date types, and Mask only to the string
                    // types; other types leave these settings as they were.
                    if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange) || type == typeof(DateTimeList))
                        variable.DialogInfo.DateTimeType = form.VariableDateTimeType;

                    if (type == typeof(string) || type == typeof(StringRange) || type == typeof(StringList))
                        variable.DialogInfo.Mask = form.VariableMask;
                }
                // The selection mode is set whether or not the value is requested from the user.
                variable.Selection = form.VariableSelectionMode;

                #region Check on name unique

                // On a name clash CreateName derives a new name. The alias follows only if it
                // equalled the old name, so a custom alias is kept. For example, an existing
                // "Variable1" with alias "Variable1" gets both renamed, while alias "Start date"
                // stays.
                if (StiNameCreation.Exists(this.Designer.Report, variable.Name))
                {
                    var name = StiNameCreation.CreateName(this.Designer.Report, variable.Name);
                    if (variable.Name == variable.Alias)
                        variable.Alias = name;
                    variable.Name = name;
                }
                #endregion

                this.Designer.Report.Dictionary.Variables.Add(variable);

                // Adds the node directly to the tree without a full BuildDictionary.
                this.rootControl.dictionaryControl.AddNewVariable(variable);
            }
        }

        internal void ProcessResourceNew()
        {
            // As in ProcessCategoryNew, the undo point is saved before the dialog opens. The pop
            // in the else branch below removes it again when the dialog is cancelled.
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));
            // The editor opens with Image preselected as the resource type and no existing
            // resource.
            var form = new StiCloudResourceEditWindow(this.Designer, this.Designer.Report, false, StiResourceType.Image, null) { Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew")), Owner = this.Designer.Parameters.GetRootWindow() };
            form.SetBaseName(StiNameCreation.CreateName(this.Report, StiLocalization.Get("PropertyMain", "Resource")));

            if (form.ShowDialog() == true)
            {
                var name = form.textBoxName.Text;
                var alias = form.textBoxAlias.Text;
                var type = form.ResourceType;
                var data = form.ResourceBuffer;
                // Counts only when the checkbox is both checked and enabled; a checked but
                // disabled box gives false. IsChecked is nullable, hence the comparison with true.
                var availableInTheViewer = form.checkBoxAvailableInTheViewer.IsChecked == true && form.checkBoxAvailableInTheViewer.IsEnabled;
                // Name and alias are read from the text boxes as typed, and data is the buffer the
                // window loaded.
                var resource = new StiResource(name, alias, type, data, availableInTheViewer);

                this.Designer.Report.Dictionary.Resources.Add(resource);

                BuildDictionary();

                this.rootControl.dictionaryControl.AddNewResource(resource);
            }
            else if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo)
                this.Designer.UndoRedo.UndoStackPop();
        }

        /// <summary>
        /// Synchronizes the dictionary after a Yes answer, saving the undo point first so the whole
        /// synchronization can be undone.
        /// </summary>
        internal void ProcessSynchronize()
        {
            if (CloudMessageBox.Show(
                this.Designer.Parameters.GetRootWindow(),
                StiLocalization.Get("Questions", "qnSynchronize"),
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "Synchronize"));
                this.Designer.Report.Dictionary.Synchronize();

                BuildDictionary();
            }
        }

        /// <summary>
        /// Requires a selected node, because SelectedItem is cast and read before the try block.
        /// Data sources open with the designer and business objects open with a null designer; any
        /// other tag shows nothing.
        /// </summary>
        internal void ProcessViewData()
        {
            object tag = ((StiTreeViewItem)((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem).Tag;
            try
            {
                if (tag is StiDataSource || tag is StiBusinessObject)
                {
                    StiCloudViewDataWindow viewDataForm;
                    if (tag is StiDataSource)
                    {
                        viewDataForm = new StiCloudViewDataWindow(this.Designer, tag as StiDataSource);
                    }
                    else
                    {
                        viewDataForm = new StiCloudViewDataWindow(null, tag as StiBusinessObject);
                    }
                    viewDataForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures while building or showing the data window are logged and shown to the
                // user instead of propagating.
                StiLogService.Write(this.GetType(), ex);
                StiWpfExceptionProvider.Show(ex, null, false);
            }
            finally
            {
                // Runs whether the window opened, failed or was skipped. For a virtual source it
                // disconnects that source's dictionary; for any other tag the 'as' cast gives null
                // and the call is skipped.
                var virSource = tag as StiVirtualSource;
                virSource?.Dictionary.Disconnect();
            }
        }

        /// <summary>
        /// Does nothing when the designer has no properties panel. Otherwise it makes that panel
        /// the active one and shows the selected node's tag in its property grid.
        /// </summary>
        internal void ProcessProperties()
        {
            if (this.Designer.PropertiesPanelService != null)
            {
                this.Designer.ActivePanelService = this.Designer.PropertiesPanelService;
                this.Designer.PropertiesPanelService.Activate();
                this.Designer.PropertiesPanelService.SelectPanel();
                this.Designer.PropertiesPanelService.propertyGridShell.SelectedObject = ((StiTreeViewItem)((TreeView)this.rootControl.dictionaryControl.tvData).SelectedItem).Tag;
            }
        }

        /// <summary>
        /// Asks for confirmation, using the window found from the designer as owner, and saves the
        /// undo point before deleting so the removal can be undone.
        /// </summary>
        internal void ProcessDelete()
        {
            if (CloudMessageBox.Show(StiWindowHelper.FindWindow(this.Designer),
                StiLocalization.Get("Questions", "qnRemove"),
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete"));
                DeleteFromDictionary();
            }
        }

        /// <summary>
        /// Clears the whole dictionary after confirmation. The undo point saved just before is the
        /// only way to get the contents back.
        /// </summary>
        internal void ProcessDictNew()
        {
            if (CloudMessageBox.Show(
                StiWindowHelper.FindWindow(this.Designer),
                StiLocalization.Get("Questions", "qnDictionaryNew"),
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileNew"));
                this.Designer.Report.Dictionary.Clear();

                BuildDictionary();
            }
        }

        /// <summary>
        /// Loads a dictionary from a chosen file. The undo point is saved only after a file is
        /// picked.
        /// </summary>
        internal void ProcessDictOpen()
        {
            #region Load from local
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Load);
                dialog.Title = StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileOpen"));
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.FileName))
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileOpen"));

                        // FilterIndex is 1-based, so subtracting 1 indexes the service list, which
                        // has to be in the same order as the filter string. For example, picking
                        // the second filter gives FilterIndex 2 and services[1].
                        var sl = StiSLService.GetDictionarySLServices(StiSLActions.Load)[dialog.FilterIndex - 1];
                        this.Designer.Report.Dictionary.Load(sl, dialog.FileName);

                        BuildDictionary();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Writes the dictionary to a chosen file. No undo point is saved because the report does
        /// not change. The default file name is the localized dictionary title with the "dct"
        /// extension.
        /// </summary>
        internal void ProcessDictSave()
        {
            #region Save to local
            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Save);
                dialog.RestoreDirectory = true;
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileSaveAs"));
                dialog.FileName = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "title");
                dialog.DefaultExt = "dct";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.FileName))
                    {
                        // Uses the same 1-based FilterIndex mapping as loading, but against the
                        // Save service list.
                        var sl = StiSLService.GetDictionarySLServices(StiSLActions.Save)[dialog.FilterIndex - 1];
                        this.Designer.Report.Dictionary.Save(sl, dialog.FileName);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Merges a dictionary file into the current one, using the Merge filters and services with
        /// the same FilterIndex mapping.
        /// </summary>
        internal void ProcessDictMergeClick()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Merge);
                // Removes "&" characters from the localized menu text before it is used as the
                // dialog title.
                dialog.Title = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileMerge").Replace("&", "");
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.FileName))
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMerge"));
                        var sl = StiSLService.GetDictionarySLServices(StiSLActions.Merge)[dialog.FilterIndex - 1];
                        this.Designer.Report.Dictionary.Merge(sl, dialog.FileName);

                        BuildDictionary();
                    }
                }
            }
        }

        /// <summary>
        /// Merges an XSD DataSet schema into the dictionary. Only the schema is read into the
        /// DataSet; no data rows are loaded.
        /// </summary>
        internal void ProcessDictXmlMerge()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.FileName))
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));

                        // EnforceConstraints is turned off on the DataSet before the schema is
                        // read; "Test" is only the DataSet's name.
                        var set = new DataSet("Test") { EnforceConstraints = false };
                        set.ReadXmlSchema(dialog.FileName);
                        this.Designer.Report.Dictionary.MergeXMLSchema(set);

                        BuildDictionary();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the XSD merge, but hands the DataSet to ImportXMLSchema
        /// instead of MergeXMLSchema.
        /// </summary>
        internal void ProcessDictXmlImport()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.FileName))
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));

                        var set = new DataSet("Test") { EnforceConstraints = false };
                        set.ReadXmlSchema(dialog.FileName);
                        // The tree is rebuilt afterwards so the imported sources appear in the
                        // panel.
                        this.Designer.Report.Dictionary.ImportXMLSchema(set);

                        BuildDictionary();
                    }
                }
            }
        }

        #endregion
    }
}
