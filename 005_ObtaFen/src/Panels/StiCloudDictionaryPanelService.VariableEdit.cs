/*
 * Edits a report dictionary variable through a modal edit window and exposes dictionary-panel
 * designer options as service parameters. InvokeVariableEdit copies the variable's fields into the
 * window, choosing per-type fields for dates, time spans, booleans, images, ranges and plain
 * values. It puts the variable in the window's Tag and remembers the tree node in selectedNode.
 * When the window closes, EditForm_Closed writes the edited fields back, either into the same
 * variable or into a new copy added under a unique name, then updates the dictionary tree.
 * BusinessObjectEditWindowClosed handles the business object editor's result in the same way,
 * rebuilding the tree on accept and popping the undo stack on cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using Localization = Stimulsoft.Base.Localization;
using Range = Stimulsoft.Report.Range;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        #region Properties.Service
        /// <summary>
        /// Each of these service parameters keeps no state on this instance; the getter and setter
        /// go straight to the matching option under StiOptions.Designer.Panels.Dictionary. A value
        /// set through any instance is therefore seen by everything else that reads that option.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForVariable;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForVariable = value;
            }
        }

        /// <summary>
        /// Same pass-through pattern as above, applied to the data source duplicate option.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataSource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataSource = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataColumn;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataColumn = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataRelation;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataRelation = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataParameter;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataParameter = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataConnection;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataConnection = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowDuplicateForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForResource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForResource = value;
            }
        }

        /// <summary>
        /// The ShowPropertiesFor group below repeats the same forwarding for the per-item
        /// properties option of each kind of dictionary item.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowPropertiesForDataTransformation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataTransformation;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataTransformation = value;
            }
        }

        /// <summary>
        /// The ShowEditFor options for variables and resources also forward to the shared options;
        /// they hold no backing field here.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowEditForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForVariable;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForVariable = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true), StiCategory("Parameters", Localization.StiCategorySource.Default)]
        public bool ShowEditForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForResource;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForResource = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs when the business object editor closes; the window's Tag must hold the
        /// StiBusinessObject that was edited, or the cast below throws.
        /// </summary>
        private void BusinessObjectEditWindowClosed(object sender, EventArgs e)
        {
            var businessObjectEditWindow = (StiCloudBusinessObjectEditWindow)sender;
            var obj = (StiBusinessObject)businessObjectEditWindow.Tag;
            if (businessObjectEditWindow.ResDialogResult)
            {
                // The tree is rebuilt before selecting, so the node tagged with the edited object
                // exists when SelectNodeByTag searches for it.
                this.BuildDictionary();
                this.rootControl.dictionaryControl.SelectNodeByTag(obj);
            }
            else
            {
                //fix undo stack bug for Dictionary Designer
                if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo)
                {
                    // On cancel the top undo entry is removed so the cancelled edit leaves no undo
                    // step; the CanUndo check keeps an empty stack from being popped.
                    this.Designer.UndoRedo.UndoStackPop();
                }
            }
        }

        /// <summary>
        /// Opens the variable editor modally; the result is applied later in EditForm_Closed, which
        /// relies on the Tag and selectedNode set here.
        /// </summary>
        internal void InvokeVariableEdit(StiVariable variable, StiTreeViewItem selectedNode)
        {
            // Stored on the service so EditForm_Closed can pass the same node to EditVariable
            // after the dialog is accepted.
            this.selectedNode = selectedNode;
            // Tag carries the variable to EditForm_Closed, which reads it back with "as
            // StiVariable"; Owner parents the dialog to the designer's root window.
            var editWindow = new StiCloudVariableEditWindow(this.Designer, this.Designer.Report, variable)
            {
                Tag = variable,
                Owner = Designer.Parameters.GetRootWindow()
            };
            // Defaults to allowing user values; it is overwritten below only when the variable
            // requests input from the user and has DialogInfo.
            editWindow.VariableAllowUserValues = true;
            editWindow.Title = Localization.StiLocalization.Get("FormDictionaryDesigner", "VariableEdit");

            var type = variable.Type;
            // Any type that StiTypeFinder.FindType matches against Image is shown to the editor as
            // plain Image, so the window treats all image subtypes alike; EditForm_Closed restores
            // the concrete type from the chosen image.
            if (StiTypeFinder.FindType(type, typeof(Image)))
            {
                type = typeof(Image);
            }

            editWindow.VariableName = variable.Name;
            editWindow.VariableAlias = variable.Alias;
            // A null description is shown as an empty string.
            editWindow.VariableDescription = variable.Description ?? string.Empty;
            editWindow.VariableType = type;
            editWindow.VariableReadOnly = variable.ReadOnly;
            editWindow.VariableInitBy = variable.InitBy;
            editWindow.VariableRequestFromUser = variable.RequestFromUser;
            editWindow.VariableAllowUsingAsSqlParameter = variable.AllowUseAsSqlParameter;

            // Expression-initialized variables show expressions instead of typed values; range
            // types keep separate From and To expressions, while other types keep the expression
            // in Value.
            if (variable.InitBy == StiVariableInitBy.Expression)
            {
                if (StiTypeFinder.FindType(type, typeof(Range)))
                {
                    // PackExpression turns the stored expression into the editor's form;
                    // EditForm_Closed reverses this with UnPackExpression using the same false
                    // argument.
                    editWindow.VariableInitByExpressionFrom = StiExpressionPacker.PackExpression(variable.InitByExpressionFrom, this.Designer, false);
                    editWindow.VariableInitByExpressionTo = StiExpressionPacker.PackExpression(variable.InitByExpressionTo, this.Designer, false);
                }
                else
                {
                    editWindow.VariableInitByExpression = StiExpressionPacker.PackExpression(variable.Value, this.Designer, false);
                }
            }
            else
            {
                // The declared type is sorted into three families; the range types join their
                // element family, so DateTimeRange counts as dateTime and TimeSpanRange as
                // timeSpan.
                var dateTime = type == typeof(DateTime)
                    || type == typeof(DateTime?)
                    || type == typeof(DateTimeRange);

                var dateTimeOffset = type == typeof(DateTimeOffset)
                    || type == typeof(DateTimeOffset?);

                var timeSpan = type == typeof(TimeSpan)
                    || type == typeof(TimeSpan?)
                    || type == typeof(TimeSpanRange);

                if (dateTime || dateTimeOffset || timeSpan)
                {
                    // All three date pickers start at the current time, so any end that the stored
                    // value doesn't set still shows a valid date.
                    editWindow.VariableDateTimeDefaultValue = DateTime.Now;
                    editWindow.VariableDateTimeDefaultValueFrom = DateTime.Now;
                    editWindow.VariableDateTimeDefaultValueTo = DateTime.Now;

                    var defaultValue = variable.ValueObject;
                    // The stored value is tested by its runtime type; a boxed nullable tests the
                    // same as its underlying type. A DateTimeOffset value is accepted only when
                    // the declared type is a DateTimeOffset type.
                    if (defaultValue is DateTime || defaultValue is TimeSpan || defaultValue is DateTime? || defaultValue is TimeSpan? || defaultValue is DateTimeRange || defaultValue is TimeSpanRange || (dateTimeOffset && defaultValue is DateTimeOffset))
                    {
                        if (dateTimeOffset && defaultValue is DateTimeOffset)
                        {
                            // Only the DateTime part of the offset is shown; the offset itself is
                            // not placed in the window.
                            editWindow.VariableDateTimeDefaultValue = ((DateTimeOffset)defaultValue).DateTime;
                        }

                        if (timeSpan)
                        {
                            // A TimeSpanRange fills the From and To pickers, with a null end
                            // flagged as not assigned; any other value is unboxed as a single
                            // TimeSpan.
                            var timeSpanRange = defaultValue as TimeSpanRange;
                            if (timeSpanRange != null)
                            {
                                var from = timeSpanRange.From;
                                if (from == null)
                                {
                                    editWindow.VariableTimeSpanNotAssignedFrom = true;
                                }
                                else
                                {
                                    editWindow.VariableTimeSpanDefaultValueFrom = from.Value;
                                }

                                var to = timeSpanRange.To;
                                if (to == null)
                                {
                                    editWindow.VariableTimeSpanNotAssignedTo = true;
                                }
                                else
                                {
                                    editWindow.VariableTimeSpanDefaultValueTo = to.Value;
                                }
                            }
                            else
                            {
                                editWindow.VariableTimeSpanDefaultValue = (TimeSpan)defaultValue;
                            }
                        }

                        if (dateTime)
                        {
                            // DateTimeRange is handled like TimeSpanRange above: a null end sets
                            // its not-assigned flag, and a present end fills the matching picker.
                            var dateTimeRange = defaultValue as DateTimeRange;
                            if (dateTimeRange != null)
                            {
                                if (dateTimeRange.From == null)
                                {
                                    editWindow.VariableNotAssignedFrom = true;
                                }
                                else
                                {
                                    editWindow.VariableDateTimeDefaultValueFrom = dateTimeRange.From.GetValueOrDefault();
                                }

                                if (dateTimeRange.To == null)
                                {
                                    editWindow.VariableNotAssignedTo = true;
                                }
                                else
                                {
                                    editWindow.VariableDateTimeDefaultValueTo = dateTimeRange.To.GetValueOrDefault();
                                }
                            }
                            else
                            {
                                // A non-range value is unboxed as a single DateTime for the main
                                // picker.
                                editWindow.VariableDateTimeDefaultValue = (DateTime)defaultValue;
                            }
                        }
                    }
                    else
                    {
                        // The stored value is missing or of an unexpected runtime type, so every
                        // picker shows the current time and every not-assigned flag is set, single
                        // and range, date and time span alike.
                        editWindow.VariableDateTimeDefaultValue = DateTime.Now;
                        editWindow.VariableDateTimeDefaultValueFrom = DateTime.Now;
                        editWindow.VariableDateTimeDefaultValueTo = DateTime.Now;
                        editWindow.VariableNotAssigned = true;
                        editWindow.VariableNotAssignedFrom = true;
                        editWindow.VariableNotAssignedTo = true;
                        editWindow.VariableTimeSpanNotAssignedFrom = true;
                        editWindow.VariableTimeSpanNotAssignedTo = true;
                    }
                }
                else if (type == typeof(bool))
                {
                    // The boolean default is copied only when the stored value really is a bool;
                    // otherwise the window keeps its own default.
                    if (variable.ValueObject is bool)
                    {
                        editWindow.VariableBoolDefaultValue = (bool)variable.ValueObject;
                    }
                }
                else if (type == typeof(bool?))
                {
                    if (variable.ValueObject is bool?)
                    {
                        // GetValueOrDefault maps the nullable to its plain value for the window's
                        // single bool field.
                        editWindow.VariableBoolDefaultValue = ((bool?)variable.ValueObject).GetValueOrDefault();
                    }
                }
                else if (StiTypeFinder.FindType(variable.Type, typeof(Image)))
                {
                    // A value that is not an Image becomes null through "as".
                    editWindow.VariableImage = variable.ValueObject as Image;
                    editWindow.VariableType = typeof(Image);
                }
                else if (StiTypeFinder.FindType(type, typeof(Range)))
                {
                    // A range is shown as two strings from its FromObject and ToObject;
                    // EditForm_Closed turns them back into a range with Range.Parse.
                    var range = variable.ValueObject as Range;
                    editWindow.VariableDefaultValueFrom = range.FromObject.ToString();
                    editWindow.VariableDefaultValueTo = range.ToObject.ToString();
                }
                else
                {
                    // All other types are edited as the variable's Value text.
                    editWindow.VariableDefaultValue = variable.Value;
                }
            }

            // The dialog settings are loaded only for variables that request input and already
            // have DialogInfo; otherwise the window keeps its defaults.
            if (variable.RequestFromUser && variable.DialogInfo != null)
            {
                editWindow.VariableAllowUserValues = variable.DialogInfo.AllowUserValues;
                editWindow.VariableBindingValue = variable.DialogInfo.BindingValue;
                editWindow.VariableDataSourceInitializationType = variable.DialogInfo.ItemsInitializationType;
                if (variable.DialogInfo.BindingVariable != null)
                {
                    // The binding variable is matched by name among the window's own candidates,
                    // so the window receives its own instance; the loop does not stop at the first
                    // match, so with duplicate names the last match is used.
                    foreach (StiVariable var in editWindow.GetBindingVariables())
                    {
                        if (var.Name == variable.DialogInfo.BindingVariable.Name)
                        {
                            editWindow.VariableBindingVariable = var;
                        }
                    }
                }
                editWindow.VariableSortDirection = variable.DialogInfo.SortDirection;
                editWindow.VariableSortField = variable.DialogInfo.SortField;
                editWindow.VariableBindingColumn = variable.DialogInfo.BindingValuesColumn;
                editWindow.VariableKeysColumn = variable.DialogInfo.KeysColumn;
                editWindow.VariableValuesColumn = variable.DialogInfo.ValuesColumn;
                // The list items are built for the effective type, so an image subtype is passed
                // as Image here.
                editWindow.Items = variable.DialogInfo != null ? variable.DialogInfo.GetDialogInfoItems(type, null, null as string[]) : new List<StiDialogInfoItem>();
                if (variable.DialogInfo != null)
                {
                    // The date-time kind applies only to the date-like types and the mask only to
                    // the string-like types; EditForm_Closed saves them back for the same type
                    // lists.
                    if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?) || type == typeof(DateTimeRange) || type == typeof(DateTimeList))
                    {
                        editWindow.VariableDateTimeType = variable.DialogInfo.DateTimeType;
                    }

                    if (type == typeof(string) || type == typeof(StringRange) || type == typeof(StringList))
                    {
                        editWindow.VariableMask = variable.DialogInfo.Mask;
                    }
                }
            }

            // The selection mode is copied whether or not the variable requests input.
            editWindow.VariableSelectionMode = variable.Selection;

            // The handler is attached before ShowDialog, because ShowDialog blocks until the
            // window closes and Closed is raised during that call.
            editWindow.Closed += EditForm_Closed;
            editWindow.ShowDialog();
        }

        /// <summary>
        /// Applies the editor's values; nothing changes unless DialogResult is true, so cancelling
        /// or closing the window leaves the variable as it was.
        /// </summary>
        private void EditForm_Closed(object sender, EventArgs e)
        {
            var variableEditWindow = (StiCloudVariableEditWindow)sender;
            var variable = variableEditWindow.Tag as StiVariable;
            var type = variable.Type;
            if (variableEditWindow.DialogResult == true)
            {
                // The undo snapshot is taken before any field is written, so undoing returns the
                // dictionary to its state before this edit.
                this.Designer.UndoRedoSave(Localization.StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));
                // In copy mode a fresh variable is filled instead, keeping only the original's
                // Category, and the original stays unchanged; it is added to the dictionary
                // further down.
                if (variableEditWindow.CopyModeActivated)
                {
                    var category = variable.Category;
                    variable = new StiVariable { Category = category };
                }

                // The type chosen in the window wins over the old one and drives every branch
                // below.
                type = variableEditWindow.VariableType;
                // The name is stored trimmed here; in copy mode it is replaced further down by a
                // name built from the text box.
                variable.Name = variableEditWindow.VariableName.Trim();
                variable.Alias = variableEditWindow.VariableAlias;
                variable.Description = variableEditWindow.VariableDescription;
                variable.Type = type;
                variable.ReadOnly = variableEditWindow.VariableReadOnly;
                variable.InitBy = variableEditWindow.VariableInitBy;
                variable.RequestFromUser = variableEditWindow.VariableRequestFromUser;
                variable.AllowUseAsSqlParameter = variableEditWindow.VariableAllowUsingAsSqlParameter;

                // Mirrors the packing in InvokeVariableEdit: range types unpack two expressions,
                // and all others unpack one into Value.
                if (variable.InitBy == StiVariableInitBy.Expression)
                {
                    if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        variable.InitByExpressionFrom = StiExpressionPacker.UnPackExpression(variableEditWindow.VariableInitByExpressionFrom, this.Designer, false);
                        variable.InitByExpressionTo = StiExpressionPacker.UnPackExpression(variableEditWindow.VariableInitByExpressionTo, this.Designer, false);
                    }
                    else
                    {
                        variable.Value = StiExpressionPacker.UnPackExpression(variableEditWindow.VariableInitByExpression, this.Designer, false);
                    }
                }
                else
                {
                    // Same three type families as in InvokeVariableEdit, now judged from the newly
                    // chosen type.
                    var dateTime = type == typeof(DateTime)
                        || type == typeof(DateTime?)
                        || type == typeof(DateTimeRange);

                    var dateTimeOffset = type == typeof(DateTimeOffset)
                        || type == typeof(DateTimeOffset?);

                    var timeSpan = type == typeof(TimeSpan)
                        || type == typeof(TimeSpan?)
                        || type == typeof(TimeSpanRange);

                    if (dateTime || dateTimeOffset || timeSpan)
                    {
                        // Range types are rebuilt from both ends, and an end flagged as not
                        // assigned becomes null. For example, if From is unset and To is set, the
                        // result is new DateTimeRange(null, to).
                        if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
                        {
                            if (type == typeof(DateTimeRange))
                            {
                                // For DateTimeRange, IsVariableDefaultValueIgnored also nulls both
                                // ends; the TimeSpanRange branch below looks only at its own
                                // not-assigned flags.
                                DateTime? from = variableEditWindow.VariableNotAssignedFrom || variableEditWindow.IsVariableDefaultValueIgnored
                                    ? (DateTime?)null
                                    : variableEditWindow.VariableDateTimeDefaultValueFrom;
                                DateTime? to = variableEditWindow.VariableNotAssignedTo || variableEditWindow.IsVariableDefaultValueIgnored
                                    ? (DateTime?)null
                                    : variableEditWindow.VariableDateTimeDefaultValueTo;
                                variable.ValueObject = new DateTimeRange(from, to);
                            }

                            if (type == typeof(TimeSpanRange))
                            {
                                TimeSpan? from = variableEditWindow.VariableTimeSpanNotAssignedFrom
                                    ? (TimeSpan?)null
                                    : variableEditWindow.VariableTimeSpanDefaultValueFrom;
                                TimeSpan? to = variableEditWindow.VariableTimeSpanNotAssignedTo
                                    ? (TimeSpan?)null
                                    : variableEditWindow.VariableTimeSpanDefaultValueTo;
                                variable.ValueObject = new TimeSpanRange(from, to);
                            }
                        }
                        else
                        {
                            // Single values are stored as null when unassigned or ignored, and
                            // otherwise take the typed value from the matching picker.
                            if (dateTime)
                            {
                                if (variableEditWindow.VariableNotAssigned || variableEditWindow.IsVariableDefaultValueIgnored)
                                {
                                    variable.ValueObject = null;
                                }
                                else
                                {
                                    variable.ValueObject = variableEditWindow.VariableDateTimeDefaultValue;
                                }
                            }

                            if (dateTimeOffset)
                            {
                                if (variableEditWindow.VariableNotAssigned || variableEditWindow.IsVariableDefaultValueIgnored)
                                {
                                    variable.ValueObject = null;
                                }
                                else
                                {
                                    // The date picker gives a DateTime, which
                                    // StiValueHelper.TryToDateTimeOffset converts for offset-typed
                                    // variables.
                                    variable.ValueObject = StiValueHelper.TryToDateTimeOffset(variableEditWindow.VariableDateTimeDefaultValue);
                                }
                            }

                            if (timeSpan)
                            {
                                if (variableEditWindow.VariableTimeSpanNotAssigned || variableEditWindow.IsVariableDefaultValueIgnored)
                                {
                                    variable.ValueObject = null;
                                }
                                else
                                {
                                    variable.ValueObject = variableEditWindow.VariableTimeSpanDefaultValue;
                                }
                            }
                        }
                    }
                    else if (type == typeof(Image))
                    {
                        // Without an image the type falls back to Image; with one, the variable
                        // takes the image's runtime type, which reverses the Image mapping made
                        // when the window was opened.
                        if (variableEditWindow.VariableImage == null)
                        {
                            variable.Type = typeof(Image);
                            variable.ValueObject = null;
                        }
                        else
                        {
                            variable.Type = variableEditWindow.VariableImage.GetType();
                            variable.ValueObject = variableEditWindow.VariableImage;
                        }
                    }
                    else if (type == typeof(bool))
                    {
                        // The type is set explicitly along with the value;
                        // VariableBoolDefaultValue supplies the value for both bool and bool?.
                        variable.Type = typeof(bool);
                        variable.ValueObject = variableEditWindow.VariableBoolDefaultValue;
                    }
                    else if (type == typeof(bool?))
                    {
                        variable.Type = typeof(bool?);
                        variable.ValueObject = variableEditWindow.VariableBoolDefaultValue;
                    }
                    else if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        // A range is created from its concrete type with Activator.CreateInstance,
                        // which needs a public parameterless constructor; Parse then reads the two
                        // edited strings.
                        Range range = Activator.CreateInstance(type) as Range;
                        range.Parse(variableEditWindow.VariableDefaultValueFrom, variableEditWindow.VariableDefaultValueTo);
                        variable.ValueObject = range;
                    }
                    else
                    {
                        // All other types store the edited text in Value.
                        variable.Value = variableEditWindow.VariableDefaultValue;
                    }
                }

                // The request-from-user choice is read from the window's check box; a variable
                // that had no DialogInfo gets a new one.
                if (variableEditWindow.checkBoxRequestFromUser.IsChecked == true)
                {
                    if (variable.DialogInfo == null)
                    {
                        variable.DialogInfo = new StiDialogInfo();
                    }

                    variable.DialogInfo.AllowUserValues = variableEditWindow.VariableAllowUserValues;
                    variable.DialogInfo.BindingValue = variableEditWindow.VariableBindingValue;
                    variable.DialogInfo.ItemsInitializationType = variableEditWindow.VariableDataSourceInitializationType;
                    variable.DialogInfo.SortField = variableEditWindow.VariableSortField;
                    variable.DialogInfo.SortDirection = variableEditWindow.VariableSortDirection;

                    // Column mode takes keys and values from data columns, so the literal key,
                    // value and checked-state lists are emptied; the binding variable and binding
                    // column are kept only while binding is enabled.
                    if (variable.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns)
                    {
                        variable.DialogInfo.KeysColumn = variableEditWindow.VariableKeysColumn;
                        variable.DialogInfo.ValuesColumn = variableEditWindow.VariableValuesColumn;
                        if (variableEditWindow.VariableBindingValue)
                        {
                            variable.DialogInfo.BindingVariable = variableEditWindow.VariableBindingVariable;
                            variable.DialogInfo.BindingValuesColumn = variableEditWindow.VariableBindingColumn;
                        }
                        else
                        {
                            variable.DialogInfo.BindingVariable = null;
                            variable.DialogInfo.BindingValuesColumn = string.Empty;
                        }

                        variable.DialogInfo.Keys = new string[] { };
                        variable.DialogInfo.Values = new string[] { };
                        variable.DialogInfo.CheckedStates = new bool[] { };
                    }
                    else
                    {
                        // List mode clears every column reference and the binding, then stores the
                        // window's item list with SetDialogInfoItems for the new type.
                        variable.DialogInfo.KeysColumn = string.Empty;
                        variable.DialogInfo.ValuesColumn = string.Empty;
                        variable.DialogInfo.CheckedColumn = string.Empty;
                        variable.DialogInfo.BindingVariable = null;
                        variable.DialogInfo.BindingValuesColumn = string.Empty;
                        variable.DialogInfo.SetDialogInfoItems(variableEditWindow.Items, type);
                    }

                    if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?) || type == typeof(DateTimeRange) || type == typeof(DateTimeList))
                    {
                        variable.DialogInfo.DateTimeType = variableEditWindow.VariableDateTimeType;
                    }

                    if (type == typeof(string) || type == typeof(StringRange) || type == typeof(StringList))
                    {
                        variable.DialogInfo.Mask = variableEditWindow.VariableMask;
                    }
                }
                else
                {
                    // Turning off the request drops the whole DialogInfo, so its list items,
                    // columns and mask are discarded.
                    variable.DialogInfo = null;
                }

                variable.Selection = variableEditWindow.VariableSelectionMode;
                if (variableEditWindow.CopyModeActivated)
                {
                    // The copy's name is built from the raw text in the name text box.
                    string name = variableEditWindow.textBoxVariableName.Text;

                    // When the name is taken, suffixes are tried in order: the localized CopyOf
                    // text first, then CopyOf followed by 2, 3 and so on, until a free name is
                    // found. For example, if Var and Var+CopyOf both exist, the result is
                    // Var+CopyOf+2.
                    if (Designer.Report.Dictionary.Variables.Contains(name))
                    {
                        for (int index = 1; index < int.MaxValue; index++)
                        {
                            if (index == 1)
                            {
                                name = string.Format("{0}{1}",
                                    variableEditWindow.textBoxVariableName.Text,
                                    Localization.StiLocalization.Get("Report", "CopyOf"));
                            }
                            else
                            {
                                name = string.Format("{0}{1}{2}",
                                    variableEditWindow.textBoxVariableName.Text,
                                    Localization.StiLocalization.Get("Report", "CopyOf"),
                                    index);
                            }

                            if (!Designer.Report.Dictionary.Variables.Contains(name))
                            {
                                break;
                            }
                        }
                    }

                    // The alias follows the new name only when it matched the name; a distinct
                    // alias is kept as entered.
                    if (variable.Name == variable.Alias)
                    {
                        variable.Alias = name;
                    }

                    variable.Name = name;
                    // The copy goes into the report dictionary first and is then added to the tree
                    // as a new node.
                    Designer.Report.Dictionary.Variables.Add(variable);

                    this.DictionaryControl.AddNewVariable(variable);
                }
                else if (this.selectedNode != null)
                {
                    // An edited existing variable refreshes the tree node saved by
                    // InvokeVariableEdit; when no node was saved, only the variable itself is
                    // updated.
                    this.DictionaryControl.EditVariable(this.selectedNode, variable, this.Designer.Report);
                }
            }
        }
        #endregion
    }
}
