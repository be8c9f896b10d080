/*
 * Carries a dictionary-variable or business-object edit through its dialog window and applies the
 * result to the report dictionary and the dictionary tree. InvokeVariableEdit copies a StiVariable
 * into a StiVariableV2EditWindow, picking which default-value fields to fill from the variable's
 * type and InitBy mode, then shows it modally. EditForm_Closed reads those fields back only when
 * the dialog returns true. The variable travels through the window's Tag, and the clicked tree
 * node waits in the selectedNode field between the two calls. The panel properties at the end keep
 * no state of their own; they read and write StiOptions.Designer.Panels.Dictionary.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Editor.Wpf.Dialogs;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Viewer;
using Newtonsoft.Json;

using System;
using System.IO;
using System.Linq;
using System.Timers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Input;

using Keys = System.Windows.Input.Key;
using Line = System.Windows.Shapes.Line;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBox = System.Windows.Controls.ListBox;
using DataFormats = System.Windows.DataFormats;
using TextReader = System.IO.TextReader;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using RowDefinition = System.Windows.Controls.RowDefinition;
using DragEventArgs = System.Windows.DragEventArgs;
using Size = Stimulsoft.Base.Drawing.StiSize;
using Point = Stimulsoft.Base.Drawing.StiPoint;
using Image = System.Drawing.Image;
using Range = Stimulsoft.Report.Range;
using StringAlignment = System.Drawing.StringAlignment;
using Clipboard = System.Windows.Clipboard;
using DataObject = System.Windows.DataObject;
using Stretch = System.Windows.Media.Stretch;
using DragDropEffects = System.Windows.DragDropEffects;
using DataFormat = System.Windows.DataFormat;
using MessageBoxResult = System.Windows.MessageBoxResult;

using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Localization;

#endregion

namespace ObtaFen.Panels
{
    #region StiDictionaryPanelService
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods
        /// <summary>
        /// Runs when a business object edit window closes. On OK it rebuilds the tree and reselects
        /// the edited object. On any other result it pops the newest undo entry.
        /// </summary>
        private void BusinessObjectEditWindowClosed(object sender, EventArgs e)
        {
            // Both casts are direct, so this handler must only be attached to a
            // StiBusinessObjectEditWindow whose Tag holds a StiBusinessObject; any other sender or
            // Tag type throws InvalidCastException.
            var businessObjectEditWindow = (StiBusinessObjectEditWindow)sender;
            var businessObject = (StiBusinessObject)businessObjectEditWindow.Tag;

            if (businessObjectEditWindow.ResDialogResult)
            {
                // The node is selected after BuildDictionary, so SelectNodeByTag searches the
                // freshly rebuilt tree for the node whose tag is this business object.
                BuildDictionary();
                rootControl.dictionaryControl.SelectNodeByTag(businessObject);
            }

            else 
            {
                // Both checks are needed: with no undo manager, or with nothing left to undo, the
                // pop is skipped.
                if (Designer.UndoRedo != null && Designer.UndoRedo.CanUndo)
                    Designer.UndoRedo.UndoStackPop();
            }
        }

        /// <summary>
        /// Opens the variable editor modally. The results are applied later by EditForm_Closed,
        /// which is attached as the window's Closed handler just before ShowDialog.
        /// </summary>
        internal void InvokeVariableEdit(StiVariable variable, StiTreeViewItem selectedNode)
        {
            // Stored in a field rather than passed along, because EditForm_Closed only receives
            // the window; that handler uses it to refresh the tree node after a normal (non-copy)
            // edit.
            this.selectedNode = selectedNode;

            // Tag carries the variable itself to EditForm_Closed, which reads it back with an "as"
            // cast.
            var editForm = new StiVariableV2EditWindow(Designer, Designer.Report, variable)
            {
                Tag = variable,
                Owner = Designer.Parameters.GetRootWindow()
            };

            // This default is overwritten further down when the variable requests its value from
            // the user and already has DialogInfo.
            editForm.VariableAllowUserValues = true;
            editForm.Title = StiLocalization.Get("FormDictionaryDesigner", "VariableEdit");

            // Any type that StiTypeFinder.FindType matches to Image is shown in the form as plain
            // Image. EditForm_Closed later stores the picked image's concrete runtime type again.
            var type = variable.Type;
            if (StiTypeFinder.FindType(type, typeof(Image)))
                type = typeof(Image);

            editForm.VariableName = variable.Name;
            editForm.VariableAlias = variable.Alias;
            // A null description reaches the form as an empty string.
            editForm.VariableDescription = variable.Description ?? string.Empty;
            editForm.VariableType = type;
            editForm.VariableReadOnly = variable.ReadOnly;
            editForm.VariableInitBy = variable.InitBy;
            editForm.VariableRequestFromUser = variable.RequestFromUser;
            editForm.VariableAllowUsingAsSqlParameter = variable.AllowUseAsSqlParameter;
            editForm.VariableAllowNullableString = variable.AllowNullableString;

            // In expression mode the values hold expression text, which is packed for the editor
            // and unpacked by EditForm_Closed. Range types keep separate From and To expressions;
            // all other types keep one expression in Value.
            if (variable.InitBy == StiVariableInitBy.Expression)
            {
                if (StiTypeFinder.FindType(type, typeof(Range)))
                {
                    editForm.VariableInitByExpressionFrom = StiExpressionPacker.PackExpression(variable.InitByExpressionFrom, Designer);
                    editForm.VariableInitByExpressionTo = StiExpressionPacker.PackExpression(variable.InitByExpressionTo, Designer);
                }
                else
                {
                    editForm.VariableInitByExpression = StiExpressionPacker.PackExpression(variable.Value, Designer);
                }
            }
            else
            {
                // DateTimeRange counts as a DateTime type and TimeSpanRange as a TimeSpan type.
                // The DateOnly, TimeOnly and DateTimeOffset flags cover only single values. The
                // five sets share no type, so at most one flag is true.
                var isVariableTypeDateTime = type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange);
                var isVariableTypeDateOnly = type == typeof(DateOnly) || type == typeof(DateOnly?);
                var isVariableTypeDateTimeOffset = type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?);
                var isVariableTypeTimeSpan = type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange);
                var isVariableTypeTimeOnly = type == typeof(TimeOnly) || type == typeof(TimeOnly?);

                if (isVariableTypeDateTime || isVariableTypeDateOnly || isVariableTypeTimeOnly || isVariableTypeTimeSpan || isVariableTypeDateTimeOffset)
                {
                    // All three date pickers start at the current time. A field the value below
                    // does not set still shows a date; for example, a DateTimeRange with a null
                    // From keeps From at now but flags it as not assigned.
                    editForm.VariableDateTimeDefaultValue = DateTime.Now;
                    editForm.VariableDateTimeDefaultValueFrom = DateTime.Now;
                    editForm.VariableDateTimeDefaultValueTo = DateTime.Now;

                    var valueObject = variable.ValueObject;

                    // For a boxed value, "is DateTime?" matches exactly what "is DateTime"
                    // matches, and a null ValueObject fails every test. A null or non-date value
                    // therefore takes the else branch, which marks everything as not assigned.
                    if ((valueObject is DateTime) || (valueObject is DateTime?) || (valueObject is DateOnly) || (valueObject is DateOnly?) || 
                        (valueObject is DateTimeOffset) || (valueObject is DateTimeOffset?) || (valueObject is TimeOnly) || (valueObject is TimeOnly?) ||
                        (valueObject is TimeSpan) || (valueObject is TimeSpan?) || (valueObject is DateTimeRange) || (valueObject is TimeSpanRange))
                    {
                        var dateTimeValueNow = DateTime.Now;

                        // TimeSpan types: for a range, each null end sets its own not-assigned
                        // flag and each present end fills its picker. Otherwise the value is
                        // unboxed straight into the single TimeSpan field.
                        if (isVariableTypeTimeSpan)
                        {
                            if (valueObject is TimeSpanRange timeSpanRange)
                            {
                                var timeSpanFrom = timeSpanRange.From;
                                if (timeSpanFrom == null)
                                    editForm.VariableTimeSpanNotAssignedFrom = true;
                                else
                                    editForm.VariableTimeSpanDefaultValueFrom = timeSpanFrom.Value;

                                var timeSpanTo = timeSpanRange.To;
                                if (timeSpanTo == null)
                                    editForm.VariableTimeSpanNotAssignedTo = true;
                                else
                                    editForm.VariableTimeSpanDefaultValueTo = timeSpanTo.Value;
                            }
                            else
                            {
                                editForm.VariableTimeSpanDefaultValue = (TimeSpan)valueObject;
                            }
                        }

                        // DateTime types follow the same pattern, using the DateTime fields and
                        // the general From/To not-assigned flags.
                        if (isVariableTypeDateTime)
                        {
                            if (valueObject is DateTimeRange dateTimeRange)
                            {
                                if (dateTimeRange.From == null)
                                    editForm.VariableNotAssignedFrom = true;
                                else
                                    editForm.VariableDateTimeDefaultValueFrom = dateTimeRange.From.GetValueOrDefault();

                                if (dateTimeRange.To == null)
                                    editForm.VariableNotAssignedTo = true;
                                else
                                    editForm.VariableDateTimeDefaultValueTo = dateTimeRange.To.GetValueOrDefault();
                            }
                            else
                            {
                                editForm.VariableDateTimeDefaultValue = (DateTime)valueObject;
                            }
                        }

                        // The form offers only a DateTime field for these three types, so their
                        // value is converted to DateTime here. EditForm_Closed converts it back
                        // with TryToDateOnly, TryToTimeOnly or TryToDateTimeOffset.
                        if (isVariableTypeDateOnly || isVariableTypeTimeOnly || isVariableTypeDateTimeOffset)
                            editForm.VariableDateTimeDefaultValue = StiValueHelper.TryToDateTime(valueObject);
                    }
                    else
                    {
                        editForm.VariableDateTimeDefaultValue = DateTime.Now;
                        editForm.VariableDateTimeDefaultValueFrom = DateTime.Now;
                        editForm.VariableDateTimeDefaultValueTo = DateTime.Now;

                        // Every not-assigned flag is set, both the date and time ones and the bool
                        // and general ones. The form then shows the value as unset whichever date
                        // or time field it displays.
                        editForm.VariableDateTimeNotAssigned = true;
                        editForm.VariableNotAssignedFrom = true;
                        editForm.VariableNotAssignedTo = true;
                        editForm.VariableTimeSpanNotAssignedFrom = true;
                        editForm.VariableTimeSpanNotAssignedTo = true;
                        editForm.VariableTimeSpanNotAssigned = true;
                        editForm.VariableBoolNotAssigned = true;
                        editForm.VariableNotAssigned = true;
                    }
                }
                else if (type == typeof(bool))
                {
                    // The bool field is only set when the value really is a boxed bool; otherwise
                    // the form keeps its own default.
                    if (variable.ValueObject is bool)
                        editForm.VariableBoolDefaultValue = (bool)variable.ValueObject;
                }

                else if (type == typeof(bool?))
                {
                    // For bool?, a null value is shown as not assigned. A boxed bool passes "is
                    // bool?" and is copied into the checkbox value.
                    if (variable.ValueObject == null)
                        editForm.VariableBoolNotAssigned = true;

                    if (variable.ValueObject is bool?)
                        editForm.VariableBoolDefaultValue = (bool?)variable.ValueObject ?? default;
                }

                else if (type == typeof(string))
                {
                    // A null string counts as "not assigned" only when nullable strings are
                    // allowed. Otherwise a null leaves the default text untouched, and only a real
                    // string is copied.
                    if (variable.AllowNullableString && variable.ValueObject == null)
                        editForm.VariableNotAssigned = true;

                    var text = variable.ValueObject as string;
                    if (text != null)
                        editForm.VariableDefaultValue = text;
                }

                else if (StiTypeFinder.FindType(variable.Type, typeof(Image)))
                {
                    // Values that are not an Image become null through the "as" cast. The form
                    // type is forced to Image as well, matching the earlier normalization.
                    editForm.VariableImage = variable.ValueObject as Image;
                    editForm.VariableType = typeof(Image);
                }

                else if (StiTypeFinder.FindType(type, typeof(Range)))
                {
                    // Range bounds travel to the form as text via ToString. EditForm_Closed turns
                    // them back into a range with Range.Parse.
                    var range = variable.ValueObject as Range;
                    editForm.VariableDefaultValueFrom = range.FromObject.ToString();
                    editForm.VariableDefaultValueTo = range.ToObject.ToString();
                }

                else if (Nullable.GetUnderlyingType(variable.Type) != null && variable.ValueObject == null)
                {
                    // This catch-all for nullable types comes after the bool? and string branches,
                    // so it only handles other nullable types with a null value, such as int?.
                    editForm.VariableNotAssigned = true;
                }

                else
                {
                    // Every remaining type is edited through the variable's Value.
                    editForm.VariableDefaultValue = variable.Value;
                }
            }

            // The dialog settings are only loaded when the variable is requested from the user and
            // already has DialogInfo; otherwise the form keeps its defaults for them.
            if (variable.RequestFromUser && variable.DialogInfo != null)
            {
                editForm.VariableAllowUserValues = variable.DialogInfo.AllowUserValues;
                editForm.VariableRememberSelection = variable.DialogInfo.RememberSelection;
                editForm.VariableBindingValue = variable.DialogInfo.BindingValue;
                editForm.VariableDataSourceInitializationType = variable.DialogInfo.ItemsInitializationType;

                if (variable.DialogInfo.BindingVariable != null)
                {
                    // Searches the form's candidate binding variables by name. If several share
                    // the name, the last one wins.
                    foreach (StiVariable var in editForm.GetBindingVariables())
                    {
                        if (var.Name == variable.DialogInfo.BindingVariable.Name)
                            editForm.VariableBindingVariable = var;
                    }
                }

                editForm.VariableSortDirection = variable.DialogInfo.SortDirection;
                editForm.VariableSortField = variable.DialogInfo.SortField;
                editForm.VariableKeysColumn = variable.DialogInfo.KeysColumn;
                editForm.VariableValuesColumn = variable.DialogInfo.ValuesColumn;
                editForm.VariableFilterExpression = variable.DialogInfo.FilterExpression;
                editForm.VariableBindingVariable = variable.DialogInfo.BindingVariable;
                editForm.VariableBindingColumn = variable.DialogInfo.BindingValuesColumn;
                editForm.VariableCheckedColumn = variable.DialogInfo.CheckedColumn;

                // The items are built for the normalized type, so a variable matched to Image is
                // converted as Image.
                editForm.Items = variable.DialogInfo != null ? variable.DialogInfo.GetDialogInfoItems(type, null, null) : new List<StiDialogInfoItem>();
                    
                if (variable.DialogInfo != null)
                {
                    // Date-bearing types, including DateTimeList, show the date/time kind. The
                    // next two checks both read the single Mask property: time-bearing types show
                    // it as a time format, and string types show it as an input mask. Those two
                    // type sets do not overlap.
                    if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateOnly) || type == typeof(DateOnly?) ||
                        type == typeof(DateTimeRange) || type == typeof(DateTimeList) || type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?))
                    {
                        editForm.VariableDateTimeType = variable.DialogInfo.DateTimeType;
                    }

                    if (type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(DateTime) || type == typeof(DateTime?) ||
                        type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?) || type == typeof(DateTimeList) || type == typeof(DateTimeRange) ||
                        type == typeof(TimeOnly) || type == typeof(TimeOnly?))
                    {
                        editForm.VariableTimeFormat = variable.DialogInfo.Mask;
                    }

                    if (type == typeof(string) || type == typeof(StringRange) || type == typeof(StringList))
                    {
                        editForm.VariableMask = variable.DialogInfo.Mask;
                    }

                    // A missing ValidationSettings is replaced with a new instance, so the form
                    // always gets an object to edit.
                    editForm.VariableValidationSettings = variable.DialogInfo.ValidationSettings ?? new StiValidationSettings();
                }
            }

            // Selection mode is copied whether or not the variable is requested from the user.
            editForm.VariableSelectionMode = variable.Selection;

            // The handler must be attached before ShowDialog, because ShowDialog blocks until the
            // window closes and Closed fires during that call.
            editForm.Closed += new EventHandler(EditForm_Closed);
            editForm.ShowDialog();
        }

        /// <summary>
        /// Applies the variable editor's fields when the window closes. A copy-mode dialog produces
        /// a new variable with a unique name; otherwise the existing variable is changed in place
        /// and its tree node refreshed.
        /// </summary>
        private void EditForm_Closed(object sender, EventArgs e)
        {
            var editForm = (StiVariableV2EditWindow)sender;
            var variable = editForm.Tag as StiVariable;

            var type = variable.Type;

            // DialogResult is a nullable bool, so only an explicit true applies changes. Cancel or
            // closing the window leaves the variable untouched and records no undo step.
            if (editForm.DialogResult != null && editForm.DialogResult.Value)
            {
                // The undo point is recorded before any field below changes.
                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));

                // In copy mode a new variable is built that keeps only the original Category.
                // Every other field comes from the form, so the original variable stays unchanged.
                if (editForm.CopyModeActivated)
                {
                    var oldkey = variable.Category;
                    variable = new StiVariable
                    {
                        Category = oldkey
                    };
                }

                // The type comes from the form, so it may differ from the variable's original
                // type. The branches below follow the new type.
                type = editForm.VariableType;

                // The stored name is trimmed. The copy-naming step further down reads the raw text
                // box instead.
                variable.Name = editForm.VariableName.Trim();
                variable.Alias = editForm.VariableAlias;
                variable.Description = editForm.VariableDescription;
                variable.Type = type;
                variable.ReadOnly = editForm.VariableReadOnly;
                variable.InitBy = editForm.VariableInitBy;
                variable.RequestFromUser = editForm.VariableRequestFromUser;
                variable.AllowUseAsSqlParameter = editForm.VariableAllowUsingAsSqlParameter;
                variable.AllowNullableString = editForm.VariableAllowNullableString;

                // This mirrors the packing in InvokeVariableEdit. Range types get their From and
                // To expressions; every other type stores its expression in Value.
                if (variable.InitBy == StiVariableInitBy.Expression)
                {
                    if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        variable.InitByExpressionFrom = StiExpressionPacker.UnPackExpression(editForm.VariableInitByExpressionFrom, Designer);
                        variable.InitByExpressionTo = StiExpressionPacker.UnPackExpression(editForm.VariableInitByExpressionTo, Designer);
                    }
                    else
                    {
                        variable.Value = StiExpressionPacker.UnPackExpression(editForm.VariableInitByExpression, Designer);
                    }
                }
                else
                {
                    var isVariableTypeDateTime = type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange);
                    var isVariableTypeDateTimeOffset = type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?);
                    var isVariableTypeDateOnly = type == typeof(DateOnly) || type == typeof(DateOnly?);
                    var isVariableTypeTimeSpan = type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange);
                    var isVariableTypeTimeOnly = type == typeof(TimeOnly) || type == typeof(TimeOnly?);

                    if (isVariableTypeDateTime || isVariableTypeDateOnly || isVariableTypeTimeOnly || isVariableTypeTimeSpan || isVariableTypeDateTimeOffset)
                    {
                        if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
                        {
                            if (type == typeof(DateTimeRange))
                            {
                                // A DateTimeRange end becomes null when its not-assigned flag is
                                // set or the form reports the default value as ignored. For
                                // example, with From assigned and To flagged not assigned, the
                                // result is DateTimeRange(from, null).
                                var timeFrom = !editForm.VariableNotAssignedFrom && !editForm.IsVariableDefaultValueIgnored ?
                                    (DateTime?)editForm.VariableDateTimeDefaultValueFrom : default;

                                var timeTo = !editForm.VariableNotAssignedTo && !editForm.IsVariableDefaultValueIgnored ?
                                    (DateTime?)editForm.VariableDateTimeDefaultValueTo : default;

                                variable.ValueObject = new DateTimeRange(timeFrom, timeTo);
                            }

                            if (type == typeof(TimeSpanRange))
                            {
                                // A TimeSpanRange end depends only on its own not-assigned flag;
                                // IsVariableDefaultValueIgnored is not consulted here.
                                var timeFrom = !editForm.VariableTimeSpanNotAssignedFrom ?
                                    (TimeSpan?)editForm.VariableTimeSpanDefaultValueFrom : default;

                                var timeTo = !editForm.VariableTimeSpanNotAssignedTo ?
                                    (TimeSpan?)editForm.VariableTimeSpanDefaultValueTo : default;

                                variable.ValueObject = new TimeSpanRange(timeFrom, timeTo);

                            }
                        }
                        else
                        {
                            if (isVariableTypeDateTime)
                            {
                                // These five blocks are independent ifs, but since the type sets
                                // are disjoint only one of them runs. Each one stores null when
                                // nothing is assigned or the default is ignored.
                                if (editForm.VariableDateTimeNotAssigned || editForm.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = editForm.VariableDateTimeDefaultValue;
                            }

                            if (isVariableTypeDateTimeOffset)
                            {
                                // DateTimeOffset, DateOnly and TimeOnly values are edited through
                                // the form's DateTime field and converted back to their own type
                                // with StiValueHelper.
                                if (editForm.VariableDateTimeNotAssigned || editForm.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = StiValueHelper.TryToDateTimeOffset(editForm.VariableDateTimeDefaultValue);
                            }

                            if (isVariableTypeDateOnly)
                            {
                                if (editForm.VariableDateTimeNotAssigned || editForm.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = StiValueHelper.TryToDateOnly(editForm.VariableDateTimeDefaultValue);
                            }

                            if (isVariableTypeTimeSpan)
                            {
                                if (editForm.VariableTimeSpanNotAssigned || editForm.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = editForm.VariableTimeSpanDefaultValue;
                            }

                            if (isVariableTypeTimeOnly)
                            {
                                // TimeOnly checks VariableDateTimeNotAssigned, not a TimeSpan
                                // flag, because it is edited through the DateTime field.
                                if (editForm.VariableDateTimeNotAssigned || editForm.IsVariableDefaultValueIgnored)
                                    variable.ValueObject = null;
                                else
                                    variable.ValueObject = StiValueHelper.TryToTimeOnly(editForm.VariableDateTimeDefaultValue);
                            }
                        }
                    }

                    else if (type == typeof(Image))
                    {
                        // With no image the type falls back to Image. With an image the type
                        // becomes the picked object's concrete class; since Image is abstract,
                        // that is a subclass such as Bitmap.
                        if (editForm.VariableImage == null)
                        {
                            variable.Type = typeof(Image);
                            variable.ValueObject = null;
                        }
                        else
                        {
                            variable.Type = editForm.VariableImage.GetType();
                            variable.ValueObject = editForm.VariableImage;
                        }
                    }

                    else if (type == typeof(string))
                    {
                        if (editForm.VariableNotAssigned || editForm.IsVariableDefaultValueIgnored)
                            variable.ValueObject = null;
                        else
                            variable.ValueObject = editForm.VariableDefaultValue;
                    }

                    else if (type == typeof(bool))
                    {
                        // Plain bool has no not-assigned or ignored path, so the form's bool is
                        // always stored.
                        variable.Type = typeof(bool);
                        variable.ValueObject = editForm.VariableBoolDefaultValue;
                    }

                    else if (type == typeof(bool?))
                    {
                        variable.Type = typeof(bool?);

                        // bool? stores null when the value is flagged not assigned or the default
                        // is ignored.
                        if (editForm.VariableBoolNotAssigned || editForm.IsVariableDefaultValueIgnored)
                            variable.ValueObject = null;
                        else
                            variable.ValueObject = editForm.VariableBoolDefaultValue;
                    }

                    else if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        // A new range of the exact chosen type is created, which needs a public
                        // parameterless constructor. Parse then fills it from the From and To
                        // text.
                        var range = Activator.CreateInstance(type) as Range;
                        range.Parse(editForm.VariableDefaultValueFrom, editForm.VariableDefaultValueTo);
                        variable.ValueObject = range;
                    }

                    else if (editForm.VariableNotAssigned || editForm.IsVariableDefaultValueIgnored)
                    {
                        // This catch-all for every other type comes after the specific branches: a
                        // not-assigned or ignored value is stored as null, and otherwise the text
                        // goes through Value.
                        variable.ValueObject = null;
                    }

                    else
                    {
                        variable.Value = editForm.VariableDefaultValue;
                    }
                }

                // Dialog settings are kept only while the request-from-user checkbox is checked;
                // an indeterminate state counts as unchecked. Unchecking it discards DialogInfo
                // entirely.
                if (editForm.checkBoxRequestFromUser.IsChecked ?? false)
                {
                    // An existing DialogInfo is reused, so its properties that are not set below
                    // keep their values.
                    if (variable.DialogInfo == null)
                        variable.DialogInfo = new StiDialogInfo();

                    variable.DialogInfo.AllowUserValues = editForm.VariableAllowUserValues;

                    variable.DialogInfo.RememberSelection = editForm.VariableRememberSelection;

                    variable.DialogInfo.BindingValue = editForm.VariableBindingValue;

                    variable.DialogInfo.ItemsInitializationType = editForm.VariableDataSourceInitializationType;

                    variable.DialogInfo.SortField = editForm.VariableSortField;
                    variable.DialogInfo.SortDirection = editForm.VariableSortDirection;

                    // QueryBuilder items come from query columns, so the column settings are
                    // stored and the static Keys, Values and CheckedStates arrays are emptied. In
                    // the other mode the column and binding settings are cleared and the items are
                    // stored for the new type.
                    if (variable.DialogInfo.ItemsInitializationType == StiItemsInitializationType.QueryBuilder)
                    {
                        variable.DialogInfo.KeysColumn = editForm.VariableKeysColumn;
                        variable.DialogInfo.ValuesColumn = editForm.VariableValuesColumn;
                        variable.DialogInfo.FilterExpression = editForm.VariableFilterExpression;
                        variable.DialogInfo.CheckedColumn = editForm.VariableCheckedColumn;
                        
                        // The binding variable and binding column are only kept while binding is
                        // enabled; otherwise they are reset to null and an empty string.
                        if (editForm.VariableBindingValue)
                        {
                            variable.DialogInfo.BindingVariable = editForm.VariableBindingVariable;
                            variable.DialogInfo.BindingValuesColumn = editForm.VariableBindingColumn;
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
                        variable.DialogInfo.KeysColumn = string.Empty;
                        variable.DialogInfo.ValuesColumn = string.Empty;
                        variable.DialogInfo.CheckedColumn = string.Empty;
                        variable.DialogInfo.BindingVariable = null;
                        variable.DialogInfo.BindingValuesColumn = string.Empty;

                        variable.DialogInfo.SetDialogInfoItems(editForm.Items, type);
                    }

                    // These type checks match the ones in InvokeVariableEdit. The time format and
                    // the string mask both land in Mask, and for a type outside both sets Mask
                    // keeps its earlier value.
                    if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?) ||
                        type == typeof(DateOnly) || type == typeof(DateOnly?) || type == typeof(DateTimeRange) || type == typeof(DateTimeList))
                    {
                        variable.DialogInfo.DateTimeType = editForm.VariableDateTimeType;
                    }

                    if (type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(DateTime) || type == typeof(DateTime?) || 
                        type == typeof(DateTimeList) || type == typeof(DateTimeRange) || type == typeof(TimeOnly) || type == typeof(TimeOnly?) ||
                        type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?))
                    {
                        variable.DialogInfo.Mask = editForm.VariableTimeFormat;
                    }

                    if (type == typeof(string) || type == typeof(StringRange) || type == typeof(StringList))
                    {
                        variable.DialogInfo.Mask = editForm.VariableMask;
                    }

                    variable.DialogInfo.ValidationSettings = editForm.VariableValidationSettings;
                }
                else
                {
                    variable.DialogInfo = null;
                }

                variable.Selection = editForm.VariableSelectionMode;

                // A copy needs a name the dictionary does not already use. The form's name is used
                // as is when it is free. Otherwise the loop appends the localized CopyOf text,
                // then CopyOf plus 2, 3 and so on. For example, if "Total" and "Total"+CopyOf are
                // taken, the loop stops at "Total"+CopyOf+"2".
                if (editForm.CopyModeActivated)
                {
                    string copyName = editForm.textBoxVariableName.Text;

                    if (Designer.Report.Dictionary.Variables.Contains(copyName))
                    {
                        int index = 1;
                        while (true)
                        {
                            if (index == 1)
                                copyName = string.Format("{0}{1}", editForm.textBoxVariableName.Text, StiLocalization.Get("Report", "CopyOf"));
                            else
                                copyName = string.Format("{0}{1}{2}", editForm.textBoxVariableName.Text, StiLocalization.Get("Report", "CopyOf"), index);
                            if (!(Designer.Report.Dictionary.Variables.Contains(copyName)))
                                break;
                            index++;
                        }
                    }

                    // The alias follows the new name only when it equalled the name, so a custom
                    // alias survives the copy.
                    if (variable.Name == variable.Alias)
                        variable.Alias = copyName;

                    variable.Name = copyName;
                    // The copy goes both into the report's dictionary and into the tree.
                    Designer.Report.Dictionary.Variables.Add(variable);
                    DictionaryControl.AddNewVariable(variable);
                }
                else
                {
                    // For a normal edit the variable has already been changed in place. The tree
                    // node is only refreshed if InvokeVariableEdit was given a node.
                    if (selectedNode != null)
                        DictionaryControl.EditVariable(selectedNode, variable, Designer.Report);
                }
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Like every property below, this one keeps no backing field and forwards straight to
        /// StiOptions.Designer.Panels.Dictionary, so its value is shared with everything that reads
        /// that option. DefaultValue(true) is only metadata; the real starting value comes from
        /// StiOptions.
        /// </summary>
        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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
        /// Forwards to the matching ShowDuplicateForDataSource option; setting it here also changes
        /// it for every other reader of that option.
        /// </summary>
        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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
        /// From here on the same forwarding pattern applies to the ShowPropertiesFor options.
        /// </summary>
        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        /// <summary>
        /// Like its neighbours, this property reads and writes only the shared option; it triggers
        /// no tree rebuild or refresh.
        /// </summary>
        [StiServiceParam]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Browsable(false)]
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

        #endregion
    }
    #endregion
}
