/*
 * Opens modal editors for a report variable or a calculated data column, fills them from the
 * object, and on OK writes the edited values back, records an undo step and rebuilds the
 * dictionary view. Each editor first fills its window, then shows it modally, and only changes
 * anything after the user accepts. In copy mode the edits go to a new object instead of the
 * original, and the copy gets a free name built from the typed name, the localized "CopyOf" text
 * and a counter. Both methods return true only when the dialog was accepted in copy mode, so
 * callers can tell a new item from an in-place edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        #region Class Dictionary
        /// <summary>
        /// Groups the dictionary editing actions; the return value of each method means "a copy was
        /// created", not "the dialog was accepted".
        /// </summary>
        public sealed class Dictionary
        {
            #region Methods.Static
            /// <summary>
            /// Fills StiVariableEditWindow from the variable, shows it modally and, on acceptance,
            /// writes every field back to the variable or to a new copy of it. When dictionaryPanel
            /// is null the designer control rebuilds the dictionary itself.
            /// </summary>
            public static bool InvokeVariableEdit(StiWpfDesignerControl designerControl, StiVariable var, StiWpfDictionaryPanelService dictionaryPanel)
            {
                var form = new Stimulsoft.Report.WpfDesign.StiVariableEditWindow(designerControl.Report, true);
                if (designerControl != null)
                {
                    // Parents the dialog to the window that hosts the designer, so it opens modal
                    // over it.
                    form.Owner = StiWindowHelper.FindWindow(designerControl.DesignerControl as StiWpfDesignerControl);
                }
                form.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));

                // Types that StiTypeFinder matches to Image are shown as plain Image, so the form
                // has one image type to handle; the save path later sets the concrete type from
                // the chosen picture.
                Type type = var.Type;
                if (StiTypeFinder.FindType(type, typeof(Image)))
                {
                    type = typeof(Image);
                }

                form.tbVariableName.Text = var.Name;
                form.tbVariableAlias.Text = var.Alias;
                // A null description is shown as an empty text box; on save it comes back as an
                // empty string, not null.
                form.tbDescription.Text = var.Description != null ? var.Description : "";
                form.Type = type;
                form.cbReadOnly.IsChecked = var.ReadOnly;
                form.InitBy = var.InitBy;
                form.checkBoxRequestFromUser.IsChecked = var.RequestFromUser;
                form.checkBoxAllowUsingAsSqlParameter.IsChecked = var.AllowUseAsSqlParameter;
                // Expression-initialized variables show their expression text instead of a value:
                // range types keep separate From and To expressions, while other types keep theirs
                // in Value.
                if (var.InitBy == StiVariableInitBy.Expression)
                {
                    if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        // PackExpression turns the stored expression into the text shown in the
                        // editor; UnPackExpression on save reverses it.
                        form.textBoxInitByExpressionFrom.Text = StiExpressionPacker.PackExpression(var.InitByExpressionFrom, designerControl, false);
                        form.textBoxInitByExpressionTo.Text = StiExpressionPacker.PackExpression(var.InitByExpressionTo, designerControl, false);
                    }
                    else
                    {
                        form.textBoxInitByExpression.Text = StiExpressionPacker.PackExpression(var.Value, designerControl, false);
                    }
                }
                else
                {
                    // Date and time types share the date-time pickers. Inside this branch exactly
                    // one of isDateOnly and isTimeOnly is true.
                    if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange) ||
                        type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange))
                    {
                        bool isDateOnly = type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange);
                        bool isTimeOnly = type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange);

                        // All pickers start at the current moment, so a bound marked as not
                        // assigned still shows a valid date if the user unticks it.
                        form.dateTimePickerDefaultValue.CurrentlySelectedDate = DateTime.Now;
                        form.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = DateTime.Now;
                        form.dateTimePickerDefaultValueTo.CurrentlySelectedDate = DateTime.Now;

                        object obj = var.ValueObject;
                        // A stored value of another type falls through to the else branch, which
                        // marks everything as not assigned.
                        if (obj is DateTime || obj is TimeSpan ||
                            obj is DateTime? || obj is TimeSpan? ||
                            obj is DateTimeRange || obj is TimeSpanRange)
                        {
                            var date = DateTime.Now;

                            if (isTimeOnly)
                            {
                                if (obj is TimeSpanRange)
                                {
                                    var ts = (TimeSpanRange)obj;
                                    TimeSpan? timeFrom = ts.From;
                                    if (!timeFrom.HasValue)
                                    {
                                        form.checkBoxNotAssignedFrom.IsChecked = true;
                                    }
                                    else
                                    {
                                        // Only the hours, minutes and seconds of the span are
                                        // placed on today's date; days and milliseconds are
                                        // dropped, so a span of 1 day 02:30:15.500 appears as
                                        // 02:30:15.
                                        form.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = new DateTime(date.Year, date.Month, date.Day, timeFrom.Value.Hours, timeFrom.Value.Minutes, timeFrom.Value.Seconds);
                                    }
                                    TimeSpan? timeTo = ts.To;
                                    if (!timeTo.HasValue)
                                    {
                                        form.checkBoxNotAssignedTo.IsChecked = true;
                                    }
                                    else
                                    {
                                        form.dateTimePickerDefaultValueTo.CurrentlySelectedDate = new DateTime(date.Year, date.Month, date.Day, timeTo.Value.Hours, timeTo.Value.Minutes, timeTo.Value.Seconds);
                                    }
                                }
                                else
                                {
                                    // For a single time, the non-range value is unboxed as
                                    // TimeSpan and shown the same way, on today's date.
                                    var time = (TimeSpan)obj;
                                    date = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
                                    form.dateTimePickerDefaultValue.CurrentlySelectedDate = date;
                                }
                            }

                            if (isDateOnly)
                            {
                                if (obj is DateTimeRange)
                                {
                                    // A missing From or To bound ticks its not-assigned box
                                    // instead of moving the picker, so open-ended ranges
                                    // round-trip as nulls.
                                    var dt = obj as DateTimeRange;
                                    if (!dt.From.HasValue)
                                    {
                                        form.checkBoxNotAssignedFrom.IsChecked = true;
                                    }
                                    else
                                    {
                                        form.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = dt.From.GetValueOrDefault();
                                    }
                                    if (!dt.To.HasValue)
                                    {
                                        form.checkBoxNotAssignedTo.IsChecked = true;
                                    }
                                    else
                                    {
                                        form.dateTimePickerDefaultValueTo.CurrentlySelectedDate = dt.To.GetValueOrDefault();
                                    }
                                }
                                else
                                {
                                    form.dateTimePickerDefaultValue.CurrentlySelectedDate = (DateTime)obj;
                                }
                            }
                        }
                        else
                        {
                            // With no usable stored value, every not-assigned box is ticked, so
                            // accepting without changes saves null for single values or a range
                            // with both bounds null.
                            form.dateTimePickerDefaultValue.CurrentlySelectedDate = DateTime.Now;
                            form.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = DateTime.Now;
                            form.dateTimePickerDefaultValueTo.CurrentlySelectedDate = DateTime.Now;
                            form.checkBoxNotAssigned.IsChecked = true;
                            form.checkBoxNotAssignedFrom.IsChecked = true;
                            form.checkBoxNotAssignedTo.IsChecked = true;
                        }
                    }
                    else if (type == typeof(bool))
                    {
                        // A stored value that is not a bool leaves the checkbox at the form's own
                        // default.
                        if (var.ValueObject is bool)
                        {
                            form.checkBoxDefaultValue.IsChecked = (bool)var.ValueObject;
                        }
                    }
                    else if (StiTypeFinder.FindType(var.Type, typeof(Image)))
                    {
                        // The window's Type is set to Image here as well, matching the collapsed
                        // type chosen above.
                        form.Image = var.ValueObject as Image;
                        form.Type = typeof(Image);
                    }
                    else if (StiTypeFinder.FindType(type, typeof(Range)))
                    {
                        // Range types show each bound as text through ToString; saving parses the
                        // two texts back through Range.Parse.
                        var currentRange = var.ValueObject as Range;
                        form.tbDefaultValueFrom.Text = currentRange.FromObject.ToString();
                        form.tbDefaultValueTo.Text = currentRange.ToObject.ToString();
                    }
                    else
                    {
                        // Every other type is edited as the raw Value string.
                        form.tbDefaultValue.Text = var.Value;
                    }
                }

                // Dialog options are loaded only when the variable asks the user for its value;
                // otherwise the form keeps its defaults.
                if (var.RequestFromUser)
                {
                    form.checkBoxAllowUserValues.IsChecked = var.DialogInfo.AllowUserValues;
                    form.checkBoxBindingValue.IsChecked = var.DialogInfo.BindingValue;
                    // Columns maps to combo index 1 and every other initialization type to index
                    // 0; saving maps index 0 to Items and any other index to Columns.
                    form.comboBoxDataSource.SelectedIndex = var.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns ? 1 : 0;
                    if (var.DialogInfo.BindingVariable != null)
                    {
                        // The binding variable is matched by name against each combo item's Tag;
                        // if several items share the name, the last one stays selected.
                        foreach (System.Windows.Controls.ComboBoxItem item in form.comboBoxBindingValue.Items)
                        {
                            StiVariable bindVar = item.Tag as StiVariable;
                            if (bindVar.Name == var.DialogInfo.BindingVariable.Name)
                            {
                                form.comboBoxBindingValue.SelectedItem = item;
                            }
                        }
                    }
                    form.buttonColumnBinding.Header = var.DialogInfo.BindingValuesColumn;
                    form.buttonColumnKeys.Header = var.DialogInfo.KeysColumn;
                    form.buttonColumnValues.Header = var.DialogInfo.ValuesColumn;

                    // The item list is built for the effective type, so an image variable gets
                    // items for Image, not its concrete subtype.
                    form.items = var.DialogInfo != null ? var.DialogInfo.GetDialogInfoItems(type, null, null) : new List<StiDialogInfoItem>();

                    if (var.DialogInfo != null)
                    {
                        // DateTimeType applies only to the date types and Mask only to the string
                        // types; the save path checks the same type sets before writing them back.
                        if (type == typeof(DateTime) ||
                            type == typeof(DateTime?) ||
                            type == typeof(DateTimeRange) ||
                            type == typeof(DateTimeList))
                        {
                            form.DateTimeType = var.DialogInfo.DateTimeType;
                        }

                        if (type == typeof(string) ||
                            type == typeof(StringRange) ||
                            type == typeof(StringList))
                        {
                            form.textBoxMask.Text = var.DialogInfo.Mask;
                        }
                    }
                }

                // Selection modes map to combo indexes 0, 1 and 2 in this order, and the save
                // switch below uses the same order; any other mode leaves the combo as the form
                // set it.
                switch (var.Selection)
                {
                    case StiSelectionMode.FromVariable:
                        form.comboBoxSelection.SelectedIndex = 0;
                        break;

                    case StiSelectionMode.Nothing:
                        form.comboBoxSelection.SelectedIndex = 1;
                        break;

                    case StiSelectionMode.First:
                        form.comboBoxSelection.SelectedIndex = 2;
                        break;
                }

                // ShowDialog blocks until the window closes; any result other than true returns
                // false and leaves the variable unchanged.
                form.ShowDialog();
                if (form.DialogResult == true)
                {
                    // The undo snapshot is taken before any property is written, so one undo
                    // restores the state before the edit, including the addition of a copy.
                    designerControl.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));
                    // In copy mode the edits go to a new variable that keeps only the original's
                    // Category; the original stays as it was, and the copy is added to the
                    // dictionary at the end, after it gets a free name.
                    if (form.CopyModeActivated)
                    {
                        string category = var.Category;
                        var = new StiVariable();
                        var.Category = category;
                    }

                    // The type is read back from the form and may differ from the one the variable
                    // had, which changes which value branch below runs.
                    type = form.Type;
                    // The name is trimmed but the alias and description are stored as typed.
                    var.Name = form.tbVariableName.Text.Trim();
                    var.Alias = form.tbVariableAlias.Text;
                    var.Description = form.tbDescription.Text;
                    var.Type = type;
                    var.ReadOnly = form.cbReadOnly.IsChecked.Value;
                    var.InitBy = form.InitBy;
                    var.RequestFromUser = form.checkBoxRequestFromUser.IsChecked.Value;
                    var.AllowUseAsSqlParameter = form.checkBoxAllowUsingAsSqlParameter.IsChecked.GetValueOrDefault();
                    if (var.InitBy == StiVariableInitBy.Expression)
                    {
                        if (StiTypeFinder.FindType(type, typeof(Range)))
                        {
                            var.InitByExpressionFrom = StiExpressionPacker.UnPackExpression(form.textBoxInitByExpressionFrom.Text, designerControl, false);
                            var.InitByExpressionTo = StiExpressionPacker.UnPackExpression(form.textBoxInitByExpressionTo.Text, designerControl, false);
                        }
                        else
                        {
                            var.Value = StiExpressionPacker.UnPackExpression(form.textBoxInitByExpression.Text, designerControl, false);
                        }
                    }
                    else
                    {
                        // Date and time values are rebuilt from the pickers and the not-assigned
                        // boxes, mirroring the loading branch above.
                        if (type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange) ||
                            type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange))
                        {
                            bool isDateOnly = type == typeof(DateTime) || type == typeof(DateTime?) || type == typeof(DateTimeRange);
                            bool isTimeOnly = type == typeof(TimeSpan) || type == typeof(TimeSpan?) || type == typeof(TimeSpanRange);

                            if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
                            {
                                if (type == typeof(DateTimeRange))
                                {
                                    // A ticked not-assigned box gives a null bound; for example,
                                    // From ticked and To unticked saves DateTimeRange(null, the To
                                    // picker's date).
                                    DateTime? from = form.checkBoxNotAssignedFrom.IsChecked.GetValueOrDefault() ? null : new DateTime?(form.dateTimePickerDefaultValueFrom.CurrentlySelectedDate);
                                    DateTime? to = form.checkBoxNotAssignedTo.IsChecked.GetValueOrDefault() ? null : new DateTime?(form.dateTimePickerDefaultValueTo.CurrentlySelectedDate);
                                    var.ValueObject = new DateTimeRange(from, to);
                                }
                                if (type == typeof(TimeSpanRange))
                                {
                                    // Time ranges keep only the TimeOfDay of each picker, so the
                                    // picker's date part is discarded.
                                    TimeSpan? from = form.checkBoxNotAssignedFrom.IsChecked.GetValueOrDefault() ? null : new TimeSpan?(form.dateTimePickerDefaultValueFrom.CurrentlySelectedDate.TimeOfDay);
                                    TimeSpan? to = form.checkBoxNotAssignedTo.IsChecked.GetValueOrDefault() ? null : new TimeSpan?(form.dateTimePickerDefaultValueTo.CurrentlySelectedDate.TimeOfDay);
                                    var.ValueObject = new TimeSpanRange(from, to);
                                }
                            }
                            else
                            {
                                // For single values the one not-assigned box decides: ticked saves
                                // null whatever the picker shows.
                                if (form.checkBoxNotAssigned.IsChecked.GetValueOrDefault())
                                {
                                    var.ValueObject = null;
                                }
                                else
                                {
                                    if (isDateOnly)
                                    {
                                        var.ValueObject = form.dateTimePickerDefaultValue.CurrentlySelectedDate;
                                    }

                                    if (isTimeOnly)
                                    {
                                        var.ValueObject = form.dateTimePickerDefaultValue.CurrentlySelectedDate.TimeOfDay;
                                    }
                                }
                            }
                        }
                        else if (type == typeof(Image))
                        {
                            // With no picture, the variable is stored as Image with a null value.
                            // Otherwise the picture's runtime type is stored, and loading
                            // collapses it back to Image.
                            if (form.Image is null)
                            {
                                var.Type = typeof(Image);
                                var.ValueObject = null;
                            }
                            else
                            {
                                var.Type = form.Image.GetType();
                                var.ValueObject = form.Image;
                            }
                        }
                        else if (type == typeof(bool))
                        {
                            var.Type = typeof(bool);
                            // The type is set to bool explicitly along with the checkbox state.
                            var.ValueObject = form.checkBoxDefaultValue.IsChecked.Value;
                        }
                        else if (StiTypeFinder.FindType(type, typeof(Range)))
                        {
                            // The range type is created through its parameterless constructor, and
                            // Parse fills both bounds from the two text boxes.
                            var currentRange = Activator.CreateInstance(type) as Range;
                            currentRange.Parse(form.tbDefaultValueFrom.Text, form.tbDefaultValueTo.Text);
                            var.ValueObject = currentRange;
                        }
                        else
                        {
                            // Any other type is stored as the Value string, whatever the type's
                            // own format.
                            var.Value = form.tbDefaultValue.Text;
                        }
                    }


                    // When the user is asked for the value, DialogInfo is created if missing and
                    // refilled; when not, it is set to null, which discards any earlier dialog
                    // settings.
                    if (form.checkBoxRequestFromUser.IsChecked.GetValueOrDefault())
                    {
                        if (var.DialogInfo == null) var.DialogInfo = new StiDialogInfo();
                        var.DialogInfo.AllowUserValues = form.checkBoxAllowUserValues.IsChecked.Value;
                        var.DialogInfo.BindingValue = form.checkBoxBindingValue.IsChecked.Value;
                        var.DialogInfo.ItemsInitializationType = form.comboBoxDataSource.SelectedIndex == 0 ? StiItemsInitializationType.Items : StiItemsInitializationType.Columns;

                        // In Columns mode keys and values come from data columns, so the static
                        // Keys, Values and CheckedStates lists are emptied. The binding variable
                        // is replaced only when a combo item is selected.
                        if (var.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns)
                        {
                            var.DialogInfo.KeysColumn = form.buttonColumnKeys.Header.ToString();
                            var.DialogInfo.ValuesColumn = form.buttonColumnValues.Header.ToString();
                            var item = form.comboBoxBindingValue.SelectedItem as System.Windows.Controls.ComboBoxItem;
                            if (item != null)
                            {
                                var.DialogInfo.BindingVariable = item.Tag as StiVariable;
                            }
                            var.DialogInfo.BindingValuesColumn = form.buttonColumnBinding.Header.ToString();
                            var.DialogInfo.Keys = new string[] { };
                            var.DialogInfo.Values = new string[] { };
                            var.DialogInfo.CheckedStates = new bool[] { };
                        }
                        else
                        {
                            var.DialogInfo.KeysColumn = string.Empty;
                            var.DialogInfo.ValuesColumn = string.Empty;
                            var.DialogInfo.CheckedColumn = string.Empty;
                            var.DialogInfo.BindingVariable = null;
                            var.DialogInfo.BindingValuesColumn = string.Empty;
                            var.DialogInfo.SetDialogInfoItems(form.items, type);
                        }

                        if (type == typeof(DateTime) ||
                            type == typeof(DateTime?) ||
                            type == typeof(DateTimeRange) ||
                            type == typeof(DateTimeList))
                        {
                            var.DialogInfo.DateTimeType = form.DateTimeType;
                        }

                        if (type == typeof(string) ||
                            type == typeof(StringRange) ||
                            type == typeof(StringList))
                        {
                            var.DialogInfo.Mask = form.textBoxMask.Text;
                        }
                    }
                    else
                    {
                        var.DialogInfo = null;
                    }

                    // Maps the combo back in the same order used when loading; an index outside 0
                    // to 2 keeps the variable's current Selection, which for a copy is a new
                    // variable's default.
                    switch (form.comboBoxSelection.SelectedIndex)
                    {
                        case 0:
                            var.Selection = StiSelectionMode.FromVariable;
                            break;

                        case 1:
                            var.Selection = StiSelectionMode.Nothing;
                            break;

                        case 2:
                            var.Selection = StiSelectionMode.First;
                            break;
                    }

                    // Picks a name the dictionary does not yet contain: the typed name, then name
                    // plus the localized "CopyOf" text, then that text followed by 2, 3 and so on.
                    // For example, if both "V" and "V" plus the suffix exist, the copy becomes "V"
                    // plus the suffix plus "2".
                    if (form.CopyModeActivated)
                    {
                        string newName = form.tbVariableName.Text;
                        if (designerControl.Report.Dictionary.Variables.Contains(newName))
                        {
                            int number = 1;
                            while (true)
                            {
                                if (number == 1)
                                {
                                    newName = String.Format("{0}{1}", form.tbVariableName.Text, Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CopyOf"));
                                }
                                else
                                {
                                    newName = String.Format("{0}{1}{2}", form.tbVariableName.Text, Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CopyOf"), number);
                                }

                                if (!designerControl.Report.Dictionary.Variables.Contains(newName)) break;
                                number++;
                            }
                        }

                        // The alias follows the new name only when it was equal to the name, so a
                        // custom alias is kept.
                        if (var.Name == var.Alias) var.Alias = newName;
                        var.Name = newName;
                        // The copy joins the dictionary only after it has its final name.
                        designerControl.Report.Dictionary.Variables.Add(var);
                    }

                    // The dictionary tree is rebuilt so the edited or copied variable shows up
                    // under its new name and type.
                    if (dictionaryPanel != null)
                    {
                        dictionaryPanel.BuildDictionary();
                    }
                    else
                    {
                        designerControl.BuildDictionary();
                    }

                    return form.CopyModeActivated;
                }
                return false;
            }

            /// <summary>
            /// Edits a calculated column in the same way: fills StiCalcDataColumnEditWindow, shows
            /// it modally, and on acceptance writes name, alias, expression and type back to the
            /// column or to a new copy.
            /// </summary>
            public static bool InvokeCalcDataColumnEdit(StiWpfDesignerControl designerControl, StiCalcDataColumn column, StiWpfDictionaryPanelService dictionaryPanel)
            {
                var form = new Stimulsoft.Report.WpfDesign.StiCalcDataColumnEditWindow(designerControl.Report, true);
                if (designerControl != null)
                {
                    form.Owner = StiWindowHelper.FindWindow(designerControl.DesignerControl as StiWpfDesignerControl);
                }

                form.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit"));

                form.tbName.Text = column.Name;
                form.tbAlias.Text = column.Alias;
                form.tbValue.Text = column.Value;

                // Finds the column's type among the known type wrappers by comparing type names as
                // strings; a column with no type matches the wrapper for object.
                StiTypeWrapper[] types = StiTypeWrapper.GetTypeWrappers();
                List<StiTypeWrapper> list = new List<StiTypeWrapper>(types);
                int index = 0;
                int typeIndex = -1;
                foreach (StiTypeWrapper type in types)
                {
                    if ((column.Type != null && type.Type.ToString() == column.Type.ToString()) || (column.Type == null && type.Type == typeof(object)))
                    {
                        typeIndex = index;
                        break;
                    }
                    index++;
                }

                // A type that is not in the known list is added as an extra wrapper at the end of
                // the local list, so the combo can still show and keep it.
                if (typeIndex == -1)
                {
                    list.Add(new StiTypeWrapper(column.Type));
                    typeIndex = list.Count - 1;
                }

                foreach (var typeWrapper in list)
                {
                    form.cbType.Items.Add(typeWrapper);
                }

                // Selects the matching wrapper by its position, which is the same in the local
                // list and in the combo because the combo was filled from that list in order.
                form.cbType.SelectedIndex = typeIndex;

                if (form.ShowDialog().GetValueOrDefault())
                {
                    // As with variables, the undo snapshot comes before any change to the column
                    // or its data source.
                    designerControl.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));

                    Stimulsoft.Report.Dictionary.StiDataSource findDataSource = null;
                    // In copy mode a new column is added to the same data source as the original
                    // before its fields are set; the original column stays as it was.
                    if (form.CopyModeActivated)
                    {
                        findDataSource = column.DataSource;
                        column = new StiCalcDataColumn();
                        findDataSource.Columns.Add(column);
                    }

                    column.Name = form.tbName.Text;
                    column.Alias = form.tbAlias.Text;
                    column.Value = form.tbValue.Text;
                    // The stored type comes from the selected wrapper, so a type the user picks
                    // replaces the old one even if it was not in the known list.
                    column.Type = ((StiTypeWrapper)form.cbType.SelectedItem).Type;

                    // A copy gets a free name in the data source's Columns, using the same name,
                    // "CopyOf" and counter scheme as variable copies.
                    if (form.CopyModeActivated)
                    {
                        string newName = form.tbName.Text;
                        if (findDataSource.Columns.Contains(newName))
                        {
                            int number = 1;
                            while (true)
                            {
                                if (number == 1)
                                {
                                    newName = String.Format("{0}{1}", form.tbName.Text, Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CopyOf"));
                                }
                                else
                                {
                                    newName = String.Format("{0}{1}{2}", form.tbName.Text, Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CopyOf"), number);
                                }

                                if (!findDataSource.Columns.Contains(newName)) break;
                                number++;
                            }
                        }

                        // The alias follows the new name only when it matched the name, so a
                        // custom alias is kept.
                        if (column.Name == column.Alias) column.Alias = newName;
                        column.Name = newName;
                    }

                    // Rebuilds the dictionary tree through the panel if one was given, otherwise
                    // through the designer control.
                    if (dictionaryPanel != null)
                    {
                        dictionaryPanel.BuildDictionary();
                    }
                    else
                    {
                        designerControl.BuildDictionary();
                    }

                    return form.CopyModeActivated;
                }
                return false;
            }
            #endregion
        }
        #endregion
    }
}
