/*
 * Runs the dialog that edits one report dictionary variable: its name, alias, base type and type
 * mode, how its default is initialized, and how it appears on the parameters panel. The
 * constructor fills the combo boxes and selects their first entries. It then calls CheckStates,
 * which nearly every selection or check handler also calls to recompute which panels are visible
 * from the current type, type mode, InitBy choice and the request-from-user and read-only boxes.
 * The Type property joins the selected base type and the type-mode index into one System.Type, and
 * its setter splits a type back into both combos. The items list is shared with the items editor,
 * and lockRemoveItems and prevIndex control when type changes discard it. OK and Save Copy both
 * close with DialogResult true; only Save Copy also sets CopyModeActivated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Message = System.Windows.Forms.Message;
using MessageBox = System.Windows.MessageBox;
using Image = System.Drawing.Image;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiImageHelper = Stimulsoft.Report.Helpers.StiImageHelper;

namespace Stimulsoft.Report.WpfDesign
{
	public partial class StiVariableEditWindow : StiWindow
	{
        #region Fields
        /// <summary>
        /// Name text captured when the name box gains focus. On losing focus, if the alias still
        /// equals this captured text, the alias follows the new name. Example: name "Var1" and
        /// alias "Var1", then the user types "Total", so the alias becomes "Total". If the alias
        /// had been "Sum", it stays.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Report being edited. It supplies the variables for the binding combo and the data trees
        /// for column picking, and it is the context passed to the text, expression and items
        /// editors.
        /// </summary>
        internal StiReport report;
        /// <summary>
        /// Set only by the Save Copy button and read through CopyModeActivated.
        /// </summary>
        private bool copyModeActivated = false;
        /// <summary>
        /// Backing field for the Image property. Set it through the property so the preview, drop
        /// hint and remove button stay in step.
        /// </summary>
        private Image image;
        #endregion
        #region Methods
        /// <summary>
        /// Sets all captions and also refills the combo boxes whose entry order carries meaning
        /// elsewhere. comboBoxTypeMode 0..3 is Value, NullableValue, List, Range. comboBoxInitBy
        /// 0/1 is value/expression. comboBoxDateTimeFormat 0..2 is date and time, date, time.
        /// comboBoxDataSource 0/1 is items/data columns. comboBoxSelection 0 is from-variable.
        /// Type, InitBy, DateTimeType and CheckStates all test these indexes, so reordering the Add
        /// calls changes their results.
        /// </summary>
        private void Localize()
        {
            labelDataSource.Text = StiLocalization.Get("PropertyMain", "DataSource") + ":";
            labelItems.Text = StiLocalization.Get("PropertyMain", "Items") + ":";
            labelKeys.Text = StiLocalization.Get("PropertyMain", "Keys") + ":";
            labelValues.Text = StiLocalization.Get("PropertyMain", "Values") + ":";
            checkBoxAllowUserValues.Content = StiLocalization.Get("PropertyMain", "AllowUserValues");
            btSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");

            // Each list is cleared before filling so a repeated call does not duplicate entries;
            // this also drops the current selection.
            comboBoxDataSource.Items.Clear();
            comboBoxDataSource.Items.Add(StiLocalization.Get("PropertyMain", "Items"));
            comboBoxDataSource.Items.Add(StiLocalization.Get("Chart", "DataColumns"));

            comboBoxSelection.Items.Clear();
            comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeFromVariable"));
            comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeNothing"));
            comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeFirst"));

            buttonEditItems.ToolTip = StiLocalization.Get("FormViewer", "Editor");

            lbName.Text = StiLocalization.Get("Report", "LabelName");
            lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            lbDescription.Text = StiLocalization.Get("PropertyMain", "Description") + ":";
            lbType.Text = StiLocalization.Get("Report", "LabelType");

            // Strips any colon from the localized label because the text is used as check box
            // content rather than a field caption.
            checkBoxDefaultValue.Content = StiLocalization.Get("Report", "LabelDefaultValue").Replace(":", "");
            labelDefaultDateTimeValue.Text = StiLocalization.Get("Report", "LabelValue");
            labelDateTimeValueFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            labelDateTimeValueTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");
            labelDefaultValue.Text = StiLocalization.Get("Report", "LabelValue");
            labelValueFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            labelValueTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");
            labelDefaultExpression.Text = StiLocalization.Get("Report", "LabelExpression");
            labelExpressionFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            labelExpressionTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            labelInitBy.Text = StiLocalization.Get("PropertyMain", "InitBy") + ":";
            cbReadOnly.Content = StiLocalization.Get("PropertyMain", "ReadOnly");

            checkBoxNotAssigned.Content = StiLocalization.Get("Report", "NotAssigned");
            checkBoxNotAssignedFrom.Content = StiLocalization.Get("Report", "NotAssigned");
            checkBoxNotAssignedTo.Content = StiLocalization.Get("Report", "NotAssigned");

            checkBoxRequestFromUser.Content = Loc.GetReport("ShowOnParametersPanel");
            checkBoxBindingValue.Content = StiLocalization.Get("PropertyMain", "DependentValue");
            checkBoxAllowUsingAsSqlParameter.Content = StiLocalization.Get("PropertyMain", "AllowUsingAsSqlParameter");
            labelImage.Text = StiLocalization.Get("PropertyMain", "Image") + ": ";
            labelSelection.Text = StiLocalization.Get("PropertyMain", "Selection") + ": ";

            labelExpressionSample.Text = StiLocalization.Get("FormFormatEditor", "Sample") + ": ";
            labelExpressionSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample") + ": ";

            labelValueSample.Text = StiLocalization.Get("FormFormatEditor", "Sample") + ": ";
            labelValueSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample") + ": ";

            labelDateTimeFormat.Text = StiLocalization.Get("FormFormatEditor", "DateTimeFormat") + ": ";

            labelMask.Text = StiLocalization.Get("FormFormatEditor", "FormatMask");

            labelVariable.Text = StiLocalization.Get("PropertyMain", "Variable") + ": ";
            labelBindingColumn.Text = StiLocalization.Get("PropertyMain", "DependentColumn") + ": ";

            comboBoxInitBy.Items.Clear();
            comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));

            comboBoxTypeMode.Items.Clear();
            comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
            comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
            comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeList"));
            comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));

            comboBoxDateTimeFormat.Items.Clear();
            comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDateAndTime"));
            comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDate"));
            comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeTime"));

            // Removes '&' characters from the localized button captions before use as WPF content.
            btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            buttonEditInitByExpression.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            buttonEditInitByExpressionFrom.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            buttonEditInitByExpressionTo.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");

            buttonEditInitByValue.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            buttonEditInitByValueFrom.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            buttonEditInitByValueTo.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");

            textBlockDropImageFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere");
        }

        /// <summary>
        /// Seeds numeric range bounds with "0" when the default is set by value and both range text
        /// boxes are still empty. Example: switching an int variable to Range makes Type an
        /// IntRange, so From and To both become "0". Boxes that already hold text,
        /// expression-initialized variables and non-numeric ranges such as string or date ranges
        /// are left untouched.
        /// </summary>
        private void CheckDefault()
        {
            if (comboBoxInitBy.SelectedIndex == 0 &&
                tbDefaultValueFrom.Text.Length == 0 &&
                tbDefaultValueTo.Text.Length == 0)
            {
                if (Type == typeof(ByteRange) ||
                    Type == typeof(ShortRange) ||
                    Type == typeof(IntRange) ||
                    Type == typeof(LongRange) ||
                    Type == typeof(FloatRange) ||
                    Type == typeof(DoubleRange) ||
                    Type == typeof(DecimalRange))
                {
                    tbDefaultValueFrom.Text = "0";
                    tbDefaultValueTo.Text = "0";
                }
            }
        }

        /// <summary>
        /// Starts true and is cleared in WindowLoaded. While true, the type and type-mode handlers
        /// do not clear items, so the selection changes made while the window is being set up keep
        /// any items already loaded.
        /// </summary>
        private bool lockRemoveItems = true;

        /// <summary>
        /// Recomputes panel visibility from the current state and refreshes the items summary. It
        /// first picks the default-value panels from the base type, the type-mode index and InitBy.
        /// It then sets the dialog-info panels, which need "show on parameters panel" checked and
        /// read-only unchecked. Finally it rewrites textBoxItems. Handlers call it after each
        /// change, so any new panel rule belongs here.
        /// </summary>
        private void CheckStates()
        {
            // Items in cbType are always StiComboBoxItem instances whose Tag holds the StiType, as
            // built by BuildTypes.
            var sType = cbType.SelectedItem == null ? null : (cbType.SelectedItem as StiComboBoxItem).Tag as StiType;

            // Settings are shown by default; only the scalar Image branch below collapses them.
            panelSettings.Visibility = Visibility.Visible;

            // With no base type selected, every default-value and dialog-info panel is hidden.
            if (sType == null)
            {
                panelInitByDateTime.Visibility = Visibility.Collapsed;
                panelInitByValue.Visibility = Visibility.Collapsed;
                panelInitByExpression.Visibility = Visibility.Collapsed;
                panelInitByImage.Visibility = Visibility.Collapsed;
                panelInitByBool.Visibility = Visibility.Collapsed;
                panelInitBy.Visibility = Visibility.Collapsed;

                panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                panelInitByValueRange.Visibility = Visibility.Collapsed;
                panelInitByExpressionRange.Visibility = Visibility.Collapsed;

                panelDialogInfoDateTime.Visibility = Visibility.Collapsed;
                panelDialogInfoMask.Visibility = Visibility.Collapsed;

                panelDialogItems.Visibility = Visibility.Collapsed;

                panelSelectionMode.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Index 0 and 1 are Value and NullableValue, which share one set of single-value
                // editors.
                if (comboBoxTypeMode.SelectedIndex == 0 || comboBoxTypeMode.SelectedIndex == 1)
                {
                    // An image default is chosen only through the image picker. The
                    // value/expression selector and the settings are hidden, so the InitBy choice
                    // has no effect here.
                    if (sType.Type == typeof(Image))
                    {
                        panelInitByDateTime.Visibility = Visibility.Collapsed;
                        panelInitByValue.Visibility = Visibility.Collapsed;
                        panelInitByExpression.Visibility = Visibility.Collapsed;
                        panelInitByImage.Visibility = Visibility.Visible;
                        panelInitByBool.Visibility = Visibility.Collapsed;
                        panelInitBy.Visibility = Visibility.Collapsed;

                        panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        panelInitByValueRange.Visibility = Visibility.Collapsed;
                        panelInitByExpressionRange.Visibility = Visibility.Collapsed;

                        panelSettings.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        if (InitBy == StiVariableInitBy.Value)
                        {
                            // Nullable DateTime and TimeSpan reuse the editors of their
                            // non-nullable forms.
                            var isDateTime = sType.Type == typeof(DateTime);
                            var isTimeSpan = sType.Type == typeof(TimeSpan);

                            if (sType.Type == typeof(DateTime?)) isDateTime = true;
                            if (sType.Type == typeof(TimeSpan?)) isTimeSpan = true;

                            if (isDateTime)
                            {
                                // DateTime and TimeSpan share one picker; only its format is
                                // switched, to DateTime here and to Time below.
                                dateTimePickerDefaultValue.DateTimeFormat = StiDateTimeFormat.DateTime;

                                panelInitByDateTime.Visibility = Visibility.Visible;
                                panelInitByValue.Visibility = Visibility.Collapsed;
                                panelInitByExpression.Visibility = Visibility.Collapsed;
                                panelInitByImage.Visibility = Visibility.Collapsed;
                                panelInitByBool.Visibility = Visibility.Collapsed;
                                panelInitBy.Visibility = Visibility.Visible;

                                panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                                panelInitByValueRange.Visibility = Visibility.Collapsed;
                                panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            }
                            else if (isTimeSpan)
                            {
                                dateTimePickerDefaultValue.DateTimeFormat = StiDateTimeFormat.Time;

                                panelInitByDateTime.Visibility = Visibility.Visible;
                                panelInitByValue.Visibility = Visibility.Collapsed;
                                panelInitByExpression.Visibility = Visibility.Collapsed;
                                panelInitByImage.Visibility = Visibility.Collapsed;
                                panelInitByBool.Visibility = Visibility.Collapsed;
                                panelInitBy.Visibility = Visibility.Visible;

                                panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                                panelInitByValueRange.Visibility = Visibility.Collapsed;
                                panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            }
                            else if (sType.Type == typeof(bool))
                            {
                                panelInitByDateTime.Visibility = Visibility.Collapsed;
                                panelInitByValue.Visibility = Visibility.Collapsed;
                                panelInitByExpression.Visibility = Visibility.Collapsed;
                                panelInitByImage.Visibility = Visibility.Collapsed;
                                panelInitByBool.Visibility = Visibility.Visible;
                                panelInitBy.Visibility = Visibility.Visible;

                                panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                                panelInitByValueRange.Visibility = Visibility.Collapsed;
                                panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                panelInitByDateTime.Visibility = Visibility.Collapsed;
                                panelInitByValue.Visibility = Visibility.Visible;
                                panelInitByExpression.Visibility = Visibility.Collapsed;
                                panelInitByImage.Visibility = Visibility.Collapsed;
                                panelInitByBool.Visibility = Visibility.Collapsed;
                                panelInitBy.Visibility = Visibility.Visible;

                                panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                                panelInitByValueRange.Visibility = Visibility.Collapsed;
                                panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            panelInitByDateTime.Visibility = Visibility.Collapsed;
                            panelInitByValue.Visibility = Visibility.Collapsed;
                            panelInitByExpression.Visibility = Visibility.Visible;
                            panelInitByImage.Visibility = Visibility.Collapsed;
                            panelInitByBool.Visibility = Visibility.Collapsed;
                            if (sType != null && sType.Type == typeof(Image))
                                panelInitBy.Visibility = Visibility.Collapsed;
                            else
                                panelInitBy.Visibility = Visibility.Visible;

                            panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            panelInitByValueRange.Visibility = Visibility.Collapsed;
                            panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else if (comboBoxTypeMode.SelectedIndex == 3)
                {

                    if (InitBy == StiVariableInitBy.Value)
                    {
                        var isDateTime = sType.Type == typeof(DateTime);
                        var isTimeSpan = sType.Type == typeof(TimeSpan);

                        if (sType.Type == typeof(DateTime?)) isDateTime = true;
                        if (sType.Type == typeof(TimeSpan?)) isTimeSpan = true;

                        if (isDateTime)
                        {
                            panelInitByDateTime.Visibility = Visibility.Collapsed;
                            panelInitByValue.Visibility = Visibility.Collapsed;
                            panelInitByExpression.Visibility = Visibility.Collapsed;
                            panelInitByImage.Visibility = Visibility.Collapsed;
                            panelInitByBool.Visibility = Visibility.Collapsed;
                            panelInitBy.Visibility = Visibility.Visible;

                            panelInitByDateTimeRange.Visibility = Visibility.Visible;
                            panelInitByValueRange.Visibility = Visibility.Collapsed;
                            panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        }
                        else if (isTimeSpan)
                        {
                            panelInitByDateTime.Visibility = Visibility.Collapsed;
                            panelInitByValue.Visibility = Visibility.Collapsed;
                            panelInitByExpression.Visibility = Visibility.Collapsed;
                            panelInitByImage.Visibility = Visibility.Collapsed;
                            panelInitByBool.Visibility = Visibility.Collapsed;
                            panelInitBy.Visibility = Visibility.Visible;

                            panelInitByDateTimeRange.Visibility = Visibility.Visible;
                            panelInitByValueRange.Visibility = Visibility.Collapsed;
                            panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            panelInitByDateTime.Visibility = Visibility.Collapsed;
                            panelInitByValue.Visibility = Visibility.Collapsed;
                            panelInitByExpression.Visibility = Visibility.Collapsed;
                            panelInitByImage.Visibility = Visibility.Collapsed;
                            panelInitByBool.Visibility = Visibility.Collapsed;
                            panelInitBy.Visibility = Visibility.Visible;

                            panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            panelInitByValueRange.Visibility = Visibility.Visible;
                            panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        panelInitByDateTime.Visibility = Visibility.Collapsed;
                        panelInitByValue.Visibility = Visibility.Collapsed;
                        panelInitByExpression.Visibility = Visibility.Collapsed;
                        panelInitByImage.Visibility = Visibility.Collapsed;
                        panelInitByBool.Visibility = Visibility.Collapsed;
                        panelInitBy.Visibility = Visibility.Visible;

                        panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        panelInitByValueRange.Visibility = Visibility.Collapsed;
                        panelInitByExpressionRange.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    panelInitByDateTime.Visibility = Visibility.Collapsed;
                    panelInitByValue.Visibility = Visibility.Collapsed;
                    panelInitByExpression.Visibility = Visibility.Collapsed;
                    panelInitByImage.Visibility = Visibility.Collapsed;
                    panelInitByBool.Visibility = Visibility.Collapsed;
                    panelInitBy.Visibility = Visibility.Collapsed;

                    panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                    panelInitByValueRange.Visibility = Visibility.Collapsed;
                    panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                }

                // Dependent-value binding is offered only in plain Value mode (index 0), not for
                // nullable, list or range variables.
                checkBoxBindingValue.Visibility = comboBoxTypeMode.SelectedIndex == 0 ? Visibility.Visible : Visibility.Collapsed;
                // Type is the full composed type here, so list and range forms such as
                // DateTimeRange and DateTimeList also get the date format options.
                panelDialogInfoDateTime.Visibility = checkBoxRequestFromUser.IsChecked == true && cbReadOnly.IsChecked == false &&
                    (Type == typeof(DateTime) || Type == typeof(DateTime?) || Type == typeof(DateTimeRange) || Type == typeof(DateTimeList))
                    ? Visibility.Visible : Visibility.Collapsed;
                panelDialogInfoMask.Visibility = checkBoxRequestFromUser.IsChecked == true && cbReadOnly.IsChecked == false &&
                    (Type == typeof(string) || Type == typeof(StringRange) || Type == typeof(StringList))
                    ? Visibility.Visible : Visibility.Collapsed;

                panelDialogItems.Visibility = checkBoxRequestFromUser.IsChecked == true && cbReadOnly.IsChecked == false
                    ? Visibility.Visible : Visibility.Collapsed;

                // Selection mode applies only to plain Value mode, and only when the variable is
                // shown to the user and editable.
                panelSelectionMode.Visibility = checkBoxRequestFromUser.IsChecked == true && cbReadOnly.IsChecked == false && comboBoxTypeMode.SelectedIndex == 0
                    ? Visibility.Visible : Visibility.Collapsed;

                // This runs after the branches above and overrides their panelInitBy choice. With
                // selection index 0 and a non-image type the selector is shown, even in List mode
                // where it was collapsed above. Any other selection hides the selector and the
                // value text box, while other default-value panels keep the state set above.
                if (comboBoxSelection.SelectedIndex == 0 && sType.Type != typeof(Image))
                {
                    panelInitBy.Visibility = Visibility.Visible;
                }
                else
                {
                    panelInitBy.Visibility = Visibility.Collapsed;
                    panelInitByValue.Visibility = Visibility.Collapsed;
                }
            }

            // The items and columns panels are mutually exclusive by data source index, and both
            // exist only for variables shown to the user and editable.
            if (checkBoxRequestFromUser.IsChecked == true && cbReadOnly.IsChecked == false)
            {
                panelItems.Visibility = comboBoxDataSource.SelectedIndex == 0 ? Visibility.Visible : Visibility.Collapsed;
                panelColumns.Visibility = comboBoxDataSource.SelectedIndex == 1 ? Visibility.Visible : Visibility.Collapsed;

                // The binding panel needs all of these at once: the dependent-value box checked,
                // data columns as source, plain Value mode and initialization by value.
                if (checkBoxBindingValue.IsChecked == true && comboBoxDataSource.SelectedIndex == 1 && comboBoxTypeMode.SelectedIndex == 0 && InitBy == StiVariableInitBy.Value)
                    panelBindingValue.Visibility = Visibility.Visible;
                else
                    panelBindingValue.Visibility = Visibility.Collapsed;
            }
            else
            {
                panelItems.Visibility = Visibility.Collapsed;
                panelColumns.Visibility = Visibility.Collapsed;
                panelBindingValue.Visibility = Visibility.Collapsed;
            }

            // Null and empty item lists both show the bracketed "not assigned" text.
            if (items == null || items.Count == 0)
            {
                textBoxItems.Text = string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned"));
            }
            else
            {
                // Items are joined with "; ", each formatted with the current DateTimeType.
                // Example: items a, b, c give "a; b; c". Changing the date format combo therefore
                // changes this summary on the next CheckStates.
                string str = null;
                foreach (var item in items)
                {
                    if (str == null)
                        str = item.ToString(DateTimeType);
                    else
                        str += "; " + item.ToString(DateTimeType);
                }
                textBoxItems.Text = str;
            }
        }

        /// <summary>
        /// Creates one combo entry per StiType.GetBaseTypes item. The StiType is kept in Tag, which
        /// Type, its setter and CheckStates read back.
        /// </summary>
        private void BuildTypes()
        {
            cbType.Items.Clear();
            var list = StiType.GetBaseTypes();
            foreach (StiType type in list)
            {
                var cmboItem = new StiComboBoxItem();
                cmboItem.Tag = type;
                cmboItem.Content = GetItemContent(type);
                cbType.Items.Add(cmboItem);
            }
        }

        /// <summary>
        /// Adds every variable in the report dictionary to the binding combo, with the variable in
        /// Tag. The combo is not cleared first, so this runs once, from the constructor.
        /// </summary>
        private void BuildVariableBinding()
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                var cmboItem = new StiComboBoxItem();
                cmboItem.Tag = variable;
                cmboItem.Content = variable.Name;
                comboBoxBindingValue.Items.Add(cmboItem);
            }
        }

        /// <summary>
        /// Builds an icon-plus-name row for a type entry. float and double share one icon, as do
        /// all eight integer types and DateTime with TimeSpan. Any type not matched, string
        /// included, falls through to the string icon.
        /// </summary>
        private static StackPanel GetItemContent(StiType tp)
        {
            Type type = tp.Type;

            var panel = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            StiScaleImage image;
            if (type == typeof(float) || type == typeof(double))
            {
                image = StiControlsWpfImages.Dictionary.VariableFloat();
            }
            else if (type == typeof(decimal))
            {
                image = StiControlsWpfImages.Dictionary.VariableDecimal();
            }
            else if (type == typeof(DateTime) || type == typeof(TimeSpan))
            {
                image = StiControlsWpfImages.Dictionary.VariableDateTime();
            }
            else if (type == typeof(bool))
            {
                image = StiControlsWpfImages.Dictionary.VariableBool();
            }
            else if (type == typeof(sbyte) || type == typeof(byte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
            {
                image = StiControlsWpfImages.Dictionary.VariableInt();
            }
            else if (type == typeof(Image))
            {
                image = StiControlsWpfImages.Dictionary.VariableImage();
            }
            else if (type == typeof(char))
            {
                image = StiControlsWpfImages.Dictionary.VariableChar();
            }
            else
            {
                image = StiControlsWpfImages.Dictionary.VariableString();
            }

            var label = new TextBlock { Text = tp.Name, VerticalAlignment = VerticalAlignment.Center };

            // The icon is wrapped in a WPF element with a right margin and placed before the type
            // name.
            var buttonEdit = StiControlsWpfImages.ToImage(image);
            buttonEdit.Margin = new Thickness(2, 0, 6, 0);
            panel.Children.Add(buttonEdit);
            panel.Children.Add(label);

            return panel;
        }

        /// <summary>
        /// Puts the edit, open and remove icons on the buttons. A new image element is created for
        /// each button because a WPF element can belong to only one parent.
        /// </summary>
        private void DoScaling()
        {
            buttonEditInitByValue.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            buttonEditInitByValueFrom.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            buttonEditInitByValueTo.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            buttonEditInitByExpression.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            buttonEditInitByExpressionFrom.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            buttonEditInitByExpressionTo.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
            buttonImageOpen.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            buttonRemoveImage.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());
            buttonEditItems.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit());
        }
        #endregion
        #region Properties
        /// <summary>
        /// True only after the dialog closed through Save Copy; OK leaves it false.
        /// </summary>
        public bool CopyModeActivated
        {
            get
            {
                return copyModeActivated;
            }
        }

        /// <summary>
        /// Index 0 maps to Value; every other index, including -1 when nothing is selected, maps to
        /// Expression. The setter refreshes the panels itself through CheckStates.
        /// </summary>
        public StiVariableInitBy InitBy
        {
            get
            {
                return comboBoxInitBy.SelectedIndex == 0 ? StiVariableInitBy.Value : StiVariableInitBy.Expression;
            }
            set
            {
                comboBoxInitBy.SelectedIndex = value == StiVariableInitBy.Value ? 0 : 1;
                CheckStates();
            }
        }

        /// <summary>
        /// The setter updates the preview, hides the drop hint and enables the remove button when
        /// an image is present. Null does the reverse.
        /// </summary>
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                this.image = value;
                pictureBox.Source = StiWpfControlsImageHelper.GetImageSource(image);
                this.textBlockDropImageFileHere.Visibility = this.image != null ? Visibility.Collapsed : Visibility.Visible;
                this.buttonRemoveImage.IsEnabled = this.image != null;
            }
        }

        /// <summary>
        /// Joins the selected base type with the type mode from comboBoxTypeMode through
        /// StiType.GetTypeFromTypeMode. An unmatched index, such as -1, is treated as Value. The
        /// getter returns null when no base type is selected, so comparisons against it are then
        /// simply false.
        /// </summary>
        public Type Type
        {
            get
            {
                StiTypeMode typeMode = StiTypeMode.Value;
                switch (comboBoxTypeMode.SelectedIndex)
                {
                    case 0:
                        typeMode = StiTypeMode.Value;
                        break;
                    case 1:
                        typeMode = StiTypeMode.NullableValue;
                        break;
                    case 2:
                        typeMode = StiTypeMode.List;
                        break;
                    case 3:
                        typeMode = StiTypeMode.Range;
                        break;
                }

                if (cbType.SelectedItem == null) return null;

                return StiType.GetTypeFromTypeMode(((StiType)(cbType.SelectedItem as ComboBoxItem).Tag).Type, typeMode);
            }
            // Splits the type into base type and mode through StiType.GetTypeModeFromType. It sets
            // the mode combo first, then selects the first cbType entry with the same base type.
            // If no entry matches, the cbType selection is left as it was.
            set
            {
                StiTypeMode typeMode;
                Type type = StiType.GetTypeModeFromType(value, out typeMode);

                switch (typeMode)
                {
                    case StiTypeMode.Value:
                        comboBoxTypeMode.SelectedIndex = 0;
                        break;
                    case StiTypeMode.NullableValue:
                        comboBoxTypeMode.SelectedIndex = 1;
                        break;
                    case StiTypeMode.List:
                        comboBoxTypeMode.SelectedIndex = 2;
                        break;
                    case StiTypeMode.Range:
                        comboBoxTypeMode.SelectedIndex = 3;
                        break;
                }

                foreach (var item in cbType.Items)
                {
                    var tt = (item as ComboBoxItem).Tag as StiType;
                    if (tt.Type == type)
                    {
                        (item as ListBoxItem).IsSelected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Index 0 is DateAndTime, 1 is Date, and any other index, including -1, reads as Time. The
        /// setter changes nothing for values other than these three.
        /// </summary>
        public StiDateTimeType DateTimeType
        {
            get
            {
                return comboBoxDateTimeFormat.SelectedIndex == 0 ? StiDateTimeType.DateAndTime :
                    comboBoxDateTimeFormat.SelectedIndex == 1 ? StiDateTimeType.Date : StiDateTimeType.Time;
            }
            set
            {
                if (value == StiDateTimeType.DateAndTime)
                    comboBoxDateTimeFormat.SelectedIndex = 0;
                else if (value == StiDateTimeType.Date)
                    comboBoxDateTimeFormat.SelectedIndex = 1;
                else if (value == StiDateTimeType.Time)
                    comboBoxDateTimeFormat.SelectedIndex = 2;
            }
        }
        #endregion

        /// <summary>
        /// Setup order matters. Localize must fill the combos before their indexes are set, and
        /// BuildTypes must run before cbType.SelectedIndex = 0. CheckStates runs once the defaults
        /// are in place. isEditMode only controls whether Save Copy is shown.
        /// </summary>
        public StiVariableEditWindow(StiReport report, bool isEditMode)
            : base()
        {
            this.InitializeComponent();
            // In the XAML designer only the markup is loaded; none of the runtime setup runs.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnKeys);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnValues);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnBinding);

            HelpUrl = StiHelpProvider.Designer.DictionaryVariables;
            Name = StiWindowHelper.GetName(this);
            // The column headers are cleared here, and their text is what BuildTreeView receives
            // below for each tree.
            buttonColumnKeys.Header = string.Empty;
            buttonColumnValues.Header = string.Empty;
            buttonColumnBinding.Header = string.Empty;

            this.report = report;

            Localize();
            DoScaling();

            BuildTypes();
            BuildVariableBinding();

            comboBoxInitBy.SelectedIndex = 0;
            cbType.SelectedIndex = 0;
            comboBoxDataSource.SelectedIndex = 0;
            comboBoxDateTimeFormat.SelectedIndex = 0;
            comboBoxSelection.SelectedIndex = 0;

            CheckStates();

            // Each tree's Tag points to its drop-down button, which treeViewMouseDoubleClick uses
            // to write the chosen column back.
            treeViewColumnKeys.Tag = this.buttonColumnKeys;
            treeViewColumnValues.Tag = this.buttonColumnValues;
            treeViewColumnBinding.Tag = this.buttonColumnBinding;

            StiWpfDataBuilderEx dataBuilderEx = new StiWpfDataBuilderEx();
            dataBuilderEx.BuildTreeView(report, treeViewColumnKeys, this.buttonColumnKeys.Header.ToString());
            dataBuilderEx.BuildTreeView(report, treeViewColumnValues, this.buttonColumnValues.Header.ToString());
            dataBuilderEx.BuildTreeView(report, treeViewColumnBinding, this.buttonColumnBinding.Header.ToString());

            treeViewColumnKeys.MouseDoubleClick += new MouseButtonEventHandler(treeViewMouseDoubleClick);
            treeViewColumnValues.MouseDoubleClick += new MouseButtonEventHandler(treeViewMouseDoubleClick);
            treeViewColumnBinding.MouseDoubleClick += new MouseButtonEventHandler(treeViewMouseDoubleClick);

            btSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
            tbVariableName.Focus();
        }

        #region Handlers
        /// <summary>
        /// Writes the double-clicked node into the owning drop-down header and unchecks the button.
        /// A data column node gives its path with alias; any other node gives
        /// StiWpfDataBuilderEx.NoColumn. Nothing happens when no node is selected.
        /// </summary>
        private void treeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeView treeV = sender as StiTreeView;
            StiTreeViewItem node = treeV.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                var columnName = StiWpfDataBuilderEx.NoColumn;
                if (node.Tag is StiDataColumn)
                {
                    columnName = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(node);
                }

                DropDownButton buttonColumn = treeV.Tag as DropDownButton;
                buttonColumn.Header = columnName;
                buttonColumn.IsChecked = false;
            }
        }

        /// <summary>
        /// Checks alias, then name, then type. Each failure overwrites the error text and moves
        /// focus, so the last failing check decides what is shown. Example: with name and alias
        /// both empty, the message names the Name field and the name box gets focus. The dialog
        /// closes only when all three are filled.
        /// </summary>
        private void btOkClick(object sender, RoutedEventArgs e)
        {
            var ok = true;
            if (tbVariableAlias.Text.Length == 0)
            {
                errorProvider.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                ok = false;
                tbVariableAlias.Focus();
            }

            if (tbVariableName.Text.Length == 0)
            {
                errorProvider.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                ok = false;
                tbVariableName.Focus();
            }

            if (cbType.Text.Length == 0)
            {
                errorProvider.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                ok = false;
                cbType.Focus();
            }

            if (ok)
                this.DialogResult = true;
        }
       
        /// <summary>
        /// Captures the name before editing so the lost-focus handler can tell whether the alias
        /// was still tracking it.
        /// </summary>
        private void tbVariableNameGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            oldValue = tbVariableName.Text;
        }
               
        /// <summary>
        /// Keeps the alias in step with the name only while the user has not given it a different
        /// value.
        /// </summary>
        private void tbVariableNameLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (oldValue == tbVariableAlias.Text)
            {
                tbVariableAlias.Text = tbVariableName.Text;
            }
        }

        /// <summary>
        /// Type-mode index from the previous run of comboBoxTypeModeSelectedIndexChanged. It starts
        /// at -1, so the first run always counts as a change.
        /// </summary>
        private int prevIndex = -1;

        /// <summary>
        /// When a list or range mode is selected and Type resolves to bool, an unsigned type,
        /// sbyte, Image or object, the mode is reset to Value (index 0). CheckDefault then seeds
        /// numeric range bounds. Object types cannot be shown on the parameters panel, so that box
        /// is unchecked and disabled. After load, items are discarded so entries made for the
        /// previous type do not remain.
        /// </summary>
        private void cbTypeSelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxTypeMode.SelectedIndex == 2 || comboBoxTypeMode.SelectedIndex == 3)
            {
                if (Type == typeof(bool) ||
                    Type == typeof(ulong) ||
                    Type == typeof(uint) ||
                    Type == typeof(ushort) ||
                    Type == typeof(sbyte) ||
                    Type == typeof(Image) ||
                    Type == typeof(object))
                {
                    comboBoxTypeMode.SelectedIndex = 0;
                }

                CheckDefault();
            }

            if (Type == typeof(object) || Type == typeof(object[]))
            {
                this.checkBoxRequestFromUser.IsChecked = false;
                this.checkBoxRequestFromUser.IsEnabled = false;
            }
            else
            {
                this.checkBoxRequestFromUser.IsEnabled = true;
            }

            if (!lockRemoveItems && items != null)
            {
                items.Clear();
            }

            CheckStates();
        }

        /// <summary>
        /// Shows the drop hint again and clears the image through the property, which also disables
        /// the remove button.
        /// </summary>
        private void buttonRemoveImageClick(object sender, RoutedEventArgs e)
        {
            this.textBlockDropImageFileHere.Visibility = System.Windows.Visibility.Visible;
            Image = null;
        }

        /// <summary>
        /// Lets the user pick an image file with the WinForms open dialog. The image is loaded
        /// through StiImageHelper.FromFile with 100, 100, while a dropped file uses TryFromFile
        /// with 200, 200. Any exception, including one from loading the file, is shown through
        /// StiExceptionProvider and the current image is kept.
        /// </summary>
        private void buttonImageOpenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                using (System.Windows.Forms.OpenFileDialog directoryDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    directoryDialog.Filter = "Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                    directoryDialog.RestoreDirectory = true;
                    if (directoryDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Image = StiImageHelper.FromFile(directoryDialog.FileName, 100, 100);
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        /// <summary>
        /// The date picker is disabled while "not assigned" is checked.
        /// </summary>
        private void checkBoxNotAssignedCheckedChanged(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerDefaultValue.IsEnabled = checkBoxNotAssigned.IsChecked == false;
        }

        /// <summary>
        /// Re-evaluates the panels once the window is loaded, then allows later type changes to
        /// clear items.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            CheckStates();
            lockRemoveItems = false;
        }

        private void comboBoxSelectionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// A read-only variable cannot be shown on the parameters panel for input, so that box is
        /// disabled. CheckStates then hides the dialog-info panels.
        /// </summary>
        private void cbReadOnlyCheckedChanged(object sender, RoutedEventArgs e)
        {
            checkBoxRequestFromUser.IsEnabled = !(cbReadOnly.IsChecked == true);
            CheckStates();
        }

        private void comboBoxInitBySelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// The code editor edits a copy. The text box changes only when the editor returns true, so
        /// cancelling keeps the old expression.
        /// </summary>
        private void buttonEditInitByExpressionClick(object sender, RoutedEventArgs e)
        {
            string expression = textBoxInitByExpression.Text;
            var result = StiWpfTextEditor.EditText(report, ref expression, StiCodeEditorMode.EditorCode, null, true, null);
            if (result) textBoxInitByExpression.Text = expression;
        }

        /// <summary>
        /// For list or range modes, Type values of bool, unsigned types, sbyte, Image or object are
        /// replaced with long through the Type setter, which reselects both combos from that type.
        /// After load, items are cleared only when entering or leaving Range. Example: 0→3 or 3→2
        /// clears them, while 0→2 keeps them. prevIndex is updated last so the next run compares
        /// against this selection.
        /// </summary>
        private void comboBoxTypeModeSelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxTypeMode.SelectedIndex == 2 || comboBoxTypeMode.SelectedIndex == 3)
            {
                if (Type == typeof(bool) ||
                    Type == typeof(ulong) ||
                    Type == typeof(uint) ||
                    Type == typeof(ushort) ||
                    Type == typeof(sbyte) ||
                    Type == typeof(Image) ||
                    Type == typeof(object))
                {
                    Type = typeof(long);
                }

                CheckDefault();
            }

            if (Type == typeof(object) || Type == typeof(object[]))
            {
                this.checkBoxRequestFromUser.IsChecked = false;
            }

            if (!lockRemoveItems && this.prevIndex != comboBoxTypeMode.SelectedIndex)
            {
                if (this.prevIndex != 3 && this.comboBoxTypeMode.SelectedIndex == 3)
                {
                    this.items.Clear();
                }
                if (this.prevIndex == 3 && this.comboBoxTypeMode.SelectedIndex != 3)
                {
                    this.items.Clear();
                }
            }

            // Range variables can take items only from the item list, so the data source is forced
            // to Items and locked. comboBoxDataSourceSelectedIndexChanged enforces the same rule.
            if (comboBoxTypeMode.SelectedIndex == 3)
            {
                this.comboBoxDataSource.SelectedIndex = 0;
                this.comboBoxDataSource.IsEnabled = false;
            }
            else
            {
                this.comboBoxDataSource.IsEnabled = true;
            }

            CheckStates();
            this.prevIndex = comboBoxTypeMode.SelectedIndex;
        }

        /// <summary>
        /// Same edit-copy pattern for the lower range bound expression.
        /// </summary>
        private void buttonEditInitByExpressionFromClick(object sender, RoutedEventArgs e)
        {
            string expression = textBoxInitByExpressionFrom.Text;
            var result = StiWpfTextEditor.EditText(report, ref expression, StiCodeEditorMode.EditorCode, null, true, null);
            if (result) textBoxInitByExpressionFrom.Text = expression;
        }

        /// <summary>
        /// Same edit-copy pattern for the upper range bound expression.
        /// </summary>
        private void buttonEditInitByExpressionToClick(object sender, RoutedEventArgs e)
        {
            string expression = textBoxInitByExpressionTo.Text;
            var result = StiWpfTextEditor.EditText(report, ref expression, StiCodeEditorMode.EditorCode, null, true, null);
            if (result) textBoxInitByExpressionTo.Text = expression;
        }

        /// <summary>
        /// Disables the lower date bound while it is marked not assigned.
        /// </summary>
        private void checkBoxNotAssignedFromCheckedChanged(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerDefaultValueFrom.IsEnabled = checkBoxNotAssignedFrom.IsChecked == false;
        }

        /// <summary>
        /// Disables the upper date bound while it is marked not assigned.
        /// </summary>
        private void CheckBoxNotAssignedTo(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerDefaultValueTo.IsEnabled = checkBoxNotAssignedTo.IsChecked == false;
        }

        /// <summary>
        /// Value editors open in plain text mode (EditorText), while the expression buttons use
        /// code mode. The result is applied only when the editor returns true.
        /// </summary>
        private void buttonEditInitByValueClick(object sender, RoutedEventArgs e)
        {
            string text = tbDefaultValue.Text;
            var result = StiWpfTextEditor.EditText(report, ref text, StiCodeEditorMode.EditorText, null, true, null);
            if (result) tbDefaultValue.Text = text;
        }

        private void buttonEditInitByValueFromClick(object sender, RoutedEventArgs e)
        {
            string text = tbDefaultValueFrom.Text;
            var result = StiWpfTextEditor.EditText(report, ref text, StiCodeEditorMode.EditorText, null, true, null);
            if (result) tbDefaultValueFrom.Text = text;
        }

        private void buttonEditInitByValueToClick(object sender, RoutedEventArgs e)
        {
            string text = tbDefaultValueTo.Text;
            var result = StiWpfTextEditor.EditText(report, ref text, StiCodeEditorMode.EditorText, null, true, null);
            if (result) tbDefaultValueTo.Text = text;
        }

        /// <summary>
        /// Runs on both check and uncheck, and always turns on "allow user values". Object and
        /// object[] cannot be requested from the user, so they are switched to string.
        /// </summary>
        private void checkBoxRequestFromUserCheckedChanged(object sender, RoutedEventArgs e)
        {
            this.checkBoxAllowUserValues.IsChecked = true;
            if (Type == typeof(object) || Type == typeof(object[])) Type = typeof(string);
            CheckStates();
        }

        /// <summary>
        /// The data-columns source (index 1) is rejected in Range mode and falls back to the item
        /// list.
        /// </summary>
        private void comboBoxDataSourceSelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxDataSource.SelectedIndex == 1 && this.comboBoxTypeMode.SelectedIndex == 3)
            {
                this.comboBoxDataSource.SelectedIndex = 0;
            }
            CheckStates();
        }

        /// <summary>
        /// Opens the items editor modally on the same items list, so its changes land directly in
        /// this window. CheckStates then refreshes the summary text. The editor is owned by the
        /// designer's window when a designer is present.
        /// </summary>
        private void ButtonEditItemsClick(object sender, RoutedEventArgs e)
        {
            var designer = report.Designer.DesignerControl as StiWpfDesignerControl;
            var editor = new StiDialogInfoItemsEditor(designer, items, Type, this);
            if (report.Designer != null)
            {
                editor.Owner = StiWindowHelper.FindWindow(designer);
            }
            editor.ShowDialog();
            CheckStates();
        }

        /// <summary>
        /// Dialog-info items for the parameters panel. The list is edited in place by the items
        /// editor, summarized in textBoxItems and cleared by the type handlers once the window has
        /// loaded.
        /// </summary>
        internal List<StiDialogInfoItem> items = new List<StiDialogInfoItem>();

        /// <summary>
        /// The summary text depends on the date format, so a format change refreshes it through
        /// CheckStates.
        /// </summary>
        private void ComboBoxDateTimeFormatSelectedIndex(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Closes like OK but marks the result as a copy. Unlike OK, it runs no field validation.
        /// </summary>
        private void BtSaveCopyClick(object sender, RoutedEventArgs e)
        {
            copyModeActivated = true;
            DialogResult = true;
        }

        /// <summary>
        /// Toggling dependent value can show or hide the binding panel.
        /// </summary>
        private void CheckBoxBindingValue_OnClick(object sender, RoutedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Marks the drop handled and loads each dropped file whose extension maps to an image
        /// resource. Each one replaces the previous, so with several image files the last one wins.
        /// Files of other types are ignored.
        /// </summary>
        private void groupBoxFilesPreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null) return;
            if (!(e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] urls) || urls.Length <= 0) return;
            foreach (var filePath in urls.Where(f => f != null))
            {
                var extension = System.IO.Path.GetExtension(filePath).ToLowerInvariant();
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(extension);

                if (resourceType == StiResourceType.Image)
                {
                    Image = StiImageHelper.TryFromFile(filePath, 200, 200);
                }
            }
        }

        /// <summary>
        /// Shows the move cursor for any non-empty file list and none otherwise. Extensions are not
        /// checked here, so non-image files can be dropped but are then ignored.
        /// </summary>
        private void groupBoxFilesPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = System.Windows.DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null) return;
            if (!(e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] urls) || urls.Length <= 0) return;
            e.Effects = System.Windows.DragDropEffects.Move;
        }

        #endregion
    }
}
