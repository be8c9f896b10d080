/*
 * Backs a modal WPF window for editing one report dictionary variable. Each public Variable*
 * property reads or writes a control directly, so a caller fills the window through the setters
 * before showing it and reads the same properties after it returns with DialogResult true.
 * CheckStates alone decides which value panels are visible, from the chosen type, type mode, init
 * mode, request-from-user and read-only flags; most setters and selection handlers end by calling
 * it. The constructor fills the combo boxes before selecting default indices, and This_Loaded
 * builds the column trees and enables clearing of dialog items. Editor buttons hide this window,
 * run a text or items editor, copy its result back and show this window again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

using Image = System.Drawing.Image;
using StiImageHelper = Stimulsoft.Report.Helpers.StiImageHelper;
using DropDownButton = Stimulsoft.Report.Wpf.ControlsV2.DropDownButton;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Dictionary
{
	/// <summary>
	/// Interaction logic for StiCloudVariableEditWindow.xaml
	/// </summary>
    public sealed partial class StiCloudVariableEditWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// True when the variable is requested from the user and the selection mode is Nothing or
        /// First. The three default-value string getters below then return an empty string whatever
        /// their boxes hold. For example, with request-from-user checked and selection First,
        /// VariableDefaultValue reads as "".
        /// </summary>
        public bool IsVariableDefaultValueIgnored => this.VariableRequestFromUser && this.VariableSelectionMode != StiSelectionMode.FromVariable;

        /// <summary>
        /// Set to true only by ButtonSaveCopy_Click, which also sets DialogResult to true. A caller
        /// seeing a true result can check this flag to tell Save Copy apart from OK.
        /// </summary>
        public bool CopyModeActivated { get; private set; } = false;

        /// <summary>
        /// A checkbox in the unchecked or indeterminate state reads as false through
        /// GetValueOrDefault. The same conversion is used by every bool property below.
        /// </summary>
        public bool VariableReadOnly
        {
            get
            {
                return this.checkBoxReadOnly.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxReadOnly.IsChecked = value;
            }
        }

        public string VariableName
        {
            get
            {
                return this.textBoxVariableName.Text;
            }
            set
            {
                this.textBoxVariableName.Text = value;
            }
        }

        public string VariableAlias
        {
            get
            {
                return this.textBoxVariableAlias.Text;
            }
            set
            {
                this.textBoxVariableAlias.Text = value;
            }
        }

        public string VariableDescription
        {
            get
            {
                return this.textBoxDescription.Text;
            }
            set
            {
                this.textBoxDescription.Text = value;
            }
        }

        /// <summary>
        /// Index 0 maps to Items, and any other index, including -1 with nothing selected, maps to
        /// Columns. The setter maps Columns to 1 and every other value to 0. It then runs
        /// CheckStates so that panelItems or panelColumns is shown to match.
        /// </summary>
        public StiItemsInitializationType VariableDataSourceInitializationType
        {
            get
            {
                return this.comboBoxDataSource.SelectedIndex != 0 ? StiItemsInitializationType.Columns : StiItemsInitializationType.Items;
            }
            set
            {
                this.comboBoxDataSource.SelectedIndex = value == StiItemsInitializationType.Columns ? 1 : 0;
                CheckStates();
            }
        }

        /// <summary>
        /// The getter returns the drop-down header text chosen in the keys tree. The setter ignores
        /// null or whitespace, so the header keeps its previous value, which is the empty string
        /// set in the constructor.
        /// </summary>
        public string VariableKeysColumn
        {
            get => this.buttonColumnKeys.Header.ToString();
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    this.buttonColumnKeys.Header = value;
            }
        }

        /// <summary>
        /// Same rule as VariableKeysColumn: a blank value leaves the values-column header
        /// unchanged.
        /// </summary>
        public string VariableValuesColumn
        {
            get => this.buttonColumnValues.Header.ToString();
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    this.buttonColumnValues.Header = value;
            }
        }

        /// <summary>
        /// Unlike the keys and values setters, this one writes any value, including empty or
        /// whitespace text.
        /// </summary>
        public string VariableBindingColumn
        {
            get => this.buttonColumnBinding.Header.ToString();
            set => this.buttonColumnBinding.Header = value;
        }

        /// <summary>
        /// Reports None whenever the data source is Items, whatever the sort combo shows. Otherwise
        /// index 0 is None, 1 is Ascending, and anything else, including -1, is Descending.
        /// </summary>
        public StiVariableSortDirection VariableSortDirection
        {
            get
            {
                if (this.VariableDataSourceInitializationType == StiItemsInitializationType.Items)
                    return StiVariableSortDirection.None;

                switch (this.comboBoxSortDirection.SelectedIndex)
                {
                    case 0:
                        return StiVariableSortDirection.None;

                    case 1:
                        return StiVariableSortDirection.Ascending;

                    default:
                        return StiVariableSortDirection.Descending;
                }
            }
            // Enum values outside the three cases leave the combo index unchanged. CheckStates
            // still runs in every case.
            set
            {
                switch (value)
                {
                    case StiVariableSortDirection.None:
                        this.comboBoxSortDirection.SelectedIndex = 0;
                        break;

                    case StiVariableSortDirection.Ascending:
                        this.comboBoxSortDirection.SelectedIndex = 1;
                        break;

                    case StiVariableSortDirection.Descending:
                        this.comboBoxSortDirection.SelectedIndex = 2;
                        break;
                }

                CheckStates();
            }
        }

        /// <summary>
        /// Reflects the dependent-value checkbox. CheckStates shows panelBindingValue only when
        /// this is checked, the variable is requested from the user, the data source is Columns and
        /// the type mode is Value or List.
        /// </summary>
        public bool VariableBindingValue
        {
            get
            {
                return this.checkBoxBindingValue.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxBindingValue.IsChecked = value;
            }
        }

        public bool VariableAllowUserValues
        {
            get
            {
                return this.checkBoxAllowUserValues.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxAllowUserValues.IsChecked = value;
            }
        }

        public bool VariableRequestFromUser
        {
            get
            {
                return this.checkBoxRequestFromUser.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxRequestFromUser.IsChecked = value;
            }
        }

        /// <summary>
        /// Index 0 is Value and any other index is Expression. The setter runs CheckStates because
        /// the choice between value and expression panels depends on it.
        /// </summary>
        public StiVariableInitBy VariableInitBy
        {
            get
            {
                return this.comboBoxInitBy.SelectedIndex == 0 ? StiVariableInitBy.Value : StiVariableInitBy.Expression;
            }
            set
            {
                this.comboBoxInitBy.SelectedIndex = value == StiVariableInitBy.Value ? 0 : 1;
                CheckStates();
            }
        }

        public string VariableInitByExpressionFrom
        {
            get
            {
                return this.textBoxInitByExpressionFrom.Text;
            }
            set
            {
                this.textBoxInitByExpressionFrom.Text = value;
            }
        }

        public string VariableInitByExpressionTo
        {
            get
            {
                return this.textBoxInitByExpressionTo.Text;
            }
            set
            {
                this.textBoxInitByExpressionTo.Text = value;
            }
        }

        public string VariableInitByExpression
        {
            get
            {
                return this.textBoxInitByExpression.Text;
            }
            set
            {
                this.textBoxInitByExpression.Text = value;
            }
        }

        /// <summary>
        /// Reads and writes checkBoxNotAssignedFrom, the same control as
        /// VariableTimeSpanNotAssignedFrom, so the two properties always agree.
        /// </summary>
        public bool VariableNotAssignedFrom
        {
            get
            {
                return this.checkBoxNotAssignedFrom.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxNotAssignedFrom.IsChecked = value;
            }
        }

        /// <summary>
        /// When the picker holds no date, this returns default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime VariableDateTimeDefaultValueFrom
        {
            get
            {
                return this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate.GetValueOrDefault();
            }
            set
            {
                this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = value;
            }
        }

        /// <summary>
        /// Shares checkBoxNotAssignedFrom with VariableNotAssignedFrom, so date and time-span
        /// ranges use one "not assigned" flag for the lower bound.
        /// </summary>
        public bool VariableTimeSpanNotAssignedFrom
        {
            get
            {
                return this.checkBoxNotAssignedFrom.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxNotAssignedFrom.IsChecked = value;
            }
        }

        /// <summary>
        /// Only the time of day survives the round trip. The setter builds a DateTime from the
        /// span's ticks, and the getter returns TimeOfDay. For example, 1h30m is stored as
        /// 0001-01-01 01:30 and reads back as 01:30, while 26h is stored as 0001-01-02 02:00 and
        /// reads back as 02:00. A negative span makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TimeSpan VariableTimeSpanDefaultValueFrom
        {
            get
            {
                return this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate.GetValueOrDefault().TimeOfDay;
            }
            set
            {
                this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = new DateTime(value.Ticks);
            }
        }

        /// <summary>
        /// The getter yields "" while IsVariableDefaultValueIgnored holds. The setter always writes
        /// the box, so the text reappears once the user-request settings change.
        /// </summary>
        public string VariableDefaultValue
        {
            get
            {
                if (!IsVariableDefaultValueIgnored)
                    return this.buttonEditDefaultValue.Text;

                return "";
            }
            set
            {
                this.buttonEditDefaultValue.Text = value;
            }
        }

        public string VariableDefaultValueTo
        {
            get
            {
                if (!IsVariableDefaultValueIgnored)
                    return this.buttonEditDefaultValueTo.Text;

                return "";
            }
            set
            {
                this.buttonEditDefaultValueTo.Text = value;
            }
        }

        public string VariableDefaultValueFrom
        {
            get
            {
                if (!IsVariableDefaultValueIgnored)
                    return this.buttonEditDefaultValueFrom.Text;

                return "";
            }
            set
            {
                this.buttonEditDefaultValueFrom.Text = value;
            }
        }

        /// <summary>
        /// Default for bool variables, shown by CheckStates in panelInitByBool.
        /// </summary>
        public bool VariableBoolDefaultValue
        {
            get
            {
                return this.checkBoxDefaultValue.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxDefaultValue.IsChecked = value;
            }
        }

        /// <summary>
        /// Same TimeOfDay round trip as VariableTimeSpanDefaultValueFrom, applied to the
        /// single-value picker.
        /// </summary>
        public TimeSpan VariableTimeSpanDefaultValue
        {
            get
            {
                return this.dateTimePickerDefaultValue.CurrentlySelectedDate.GetValueOrDefault().TimeOfDay;
            }
            set
            {
                this.dateTimePickerDefaultValue.CurrentlySelectedDate = new DateTime(value.Ticks);
            }
        }

        /// <summary>
        /// Shares checkBoxNotAssignedTo with VariableNotAssignedTo.
        /// </summary>
        public bool VariableTimeSpanNotAssignedTo
        {
            get
            {
                return this.checkBoxNotAssignedTo.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxNotAssignedTo.IsChecked = value;
            }
        }

        public DateTime VariableDateTimeDefaultValue
        {
            get
            {
                return this.dateTimePickerDefaultValue.CurrentlySelectedDate.GetValueOrDefault();
            }
            set
            {
                this.dateTimePickerDefaultValue.CurrentlySelectedDate = value;
            }
        }

        /// <summary>
        /// Shares checkBoxNotAssigned with VariableTimeSpanNotAssigned. Checking the box also
        /// disables the single-value picker through CheckBoxNotAssigned_CheckedChanged.
        /// </summary>
        public bool VariableNotAssigned
        {
            get
            {
                return this.checkBoxNotAssigned.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxNotAssigned.IsChecked = value;
            }
        }

        /// <summary>
        /// Upper-bound counterpart of VariableTimeSpanDefaultValueFrom, keeping only the time of
        /// day.
        /// </summary>
        public TimeSpan VariableTimeSpanDefaultValueTo
        {
            get
            {
                return this.dateTimePickerDefaultValueTo.CurrentlySelectedDate.GetValueOrDefault().TimeOfDay;
            }
            set
            {
                this.dateTimePickerDefaultValueTo.CurrentlySelectedDate = new DateTime(value.Ticks);
            }
        }

        public bool VariableTimeSpanNotAssigned
        {
            get
            {
                return this.checkBoxNotAssigned.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxNotAssigned.IsChecked = value;
            }
        }

        public bool VariableNotAssignedTo
        {
            get
            {
                return this.checkBoxNotAssignedTo.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxNotAssignedTo.IsChecked = value;
            }
        }

        public DateTime VariableDateTimeDefaultValueTo
        {
            get
            {
                return this.dateTimePickerDefaultValueTo.CurrentlySelectedDate.GetValueOrDefault();
            }
            set
            {
                this.dateTimePickerDefaultValueTo.CurrentlySelectedDate = value;
            }
        }

        /// <summary>
        /// CheckStates disables and unchecks this box in Range and List modes. After it runs for
        /// those modes, this property reads false even if a caller set it true earlier.
        /// </summary>
        public bool VariableAllowUsingAsSqlParameter
        {
            get
            {
                return this.checkBoxAllowUsingAsSqlParameter.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxAllowUsingAsSqlParameter.IsChecked = value;
            }
        }

        /// <summary>
        /// Index 0 is FromVariable, 1 is Nothing, and anything else is First. The setter runs
        /// CheckStates because any mode other than FromVariable hides the default-value panels when
        /// the variable is requested from the user.
        /// </summary>
        public StiSelectionMode VariableSelectionMode
        {
            get
            {
                switch (this.comboBoxSelection.SelectedIndex)
                {
                    case 0:
                        return StiSelectionMode.FromVariable;

                    case 1:
                        return StiSelectionMode.Nothing;

                    default:
                        return StiSelectionMode.First;
                }
            }
            set
            {
                switch (value)
                {
                    case StiSelectionMode.FromVariable:
                        this.comboBoxSelection.SelectedIndex = 0;
                        break;

                    case StiSelectionMode.Nothing:
                        this.comboBoxSelection.SelectedIndex = 1;
                        break;

                    case StiSelectionMode.First:
                        this.comboBoxSelection.SelectedIndex = 2;
                        break;
                }

                CheckStates();
            }
        }

        public string VariableMask
        {
            get
            {
                return this.textBoxMask.Text;
            }
            set
            {
                this.textBoxMask.Text = value;
            }
        }

        /// <summary>
        /// Holds the System.Drawing image in a field and shows a converted copy in pictureBox. A
        /// null image brings back the drop hint text and disables the remove button; a non-null
        /// image hides the hint and enables the button.
        /// </summary>
        public Image VariableImage
        {
            get
            {
                return this.variableImage;
            }
            set
            {
                this.variableImage = value;
                this.pictureBox.Source = StiWpfImageHelper.GetImageSource(this.variableImage);
                this.textBlockDropImageFileHere.Visibility = this.variableImage == null ? Visibility.Visible : Visibility.Collapsed;
                this.buttonRemoveImage.IsEnabled = this.variableImage != null;
            }
        }

        /// <summary>
        /// Index 0 is DateAndTime, 1 is Date, and any other index is Time. The setter does not call
        /// CheckStates, so the items summary, which is formatted with this type, refreshes only on
        /// the next CheckStates call.
        /// </summary>
        public StiDateTimeType VariableDateTimeType
        {
            get
            {
                if (this.comboBoxDateTimeFormat.SelectedIndex == 0)
                    return StiDateTimeType.DateAndTime;

                if (this.comboBoxDateTimeFormat.SelectedIndex == 1)
                    return StiDateTimeType.Date;

                return StiDateTimeType.Time;
            }
            set
            {
                if (value == StiDateTimeType.DateAndTime)
                {
                    this.comboBoxDateTimeFormat.SelectedIndex = 0;
                    return;
                }
                if (value == StiDateTimeType.Date)
                {
                    this.comboBoxDateTimeFormat.SelectedIndex = 1;
                    return;
                }
                if (value == StiDateTimeType.Time)
                {
                    this.comboBoxDateTimeFormat.SelectedIndex = 2;
                }
            }
        }

        /// <summary>
        /// The getter returns the StiVariable held in the Tag of the selected binding item, or null
        /// when nothing, or a non-StiComboBoxItem, is selected.
        /// </summary>
        public StiVariable VariableBindingVariable
        {
            get
            {
                if (this.comboBoxBindingValue.SelectedItem is StiComboBoxItem item)
                    return item.Tag as StiVariable;

                return null;
            }
            // The setter searches the binding items for one whose Tag is the same object as the
            // value (reference comparison) and selects that item. When the value is null, or when
            // no item matches, execution reaches the final assignment and sets the value object
            // itself as the selected item.
            set
            {
                if (value == null)
                    this.comboBoxBindingValue.SelectedItem = null;
                else
                {
                    foreach (StiComboBoxItem item in this.comboBoxBindingValue.Items)
                    {
                        if (item.Tag == value)
                        {
                            this.comboBoxBindingValue.SelectedItem = item;
                            return;
                        }
                    }
                }
                this.comboBoxBindingValue.SelectedItem = value;
            }
        }

        /// <summary>
        /// The getter converts the type-mode index into a StiTypeMode, leaving Value for index -1.
        /// It returns null when no base type is selected. Otherwise StiType.GetTypeFromTypeMode
        /// combines the base type held in the selected item's Tag with the mode.
        /// </summary>
        public Type VariableType
        {
            get
            {
                var typeMode = StiTypeMode.Value;
                switch (this.comboBoxTypeMode.SelectedIndex)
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

                if (this.comboBoxType.SelectedItem == null)
                    return null;

                return StiType.GetTypeFromTypeMode(((StiType)((ComboBoxItem)this.comboBoxType.SelectedItem).Tag).Type, typeMode);
            }
            // The setter splits the type into a base type and a mode with
            // StiType.GetTypeModeFromType and selects the matching mode index. It then selects the
            // first type item whose base type equals that type. If no item matches, the type
            // selection stays as it was while the mode still changes.
            set
            {
                Type type = StiType.GetTypeModeFromType(value, out StiTypeMode typeMode);

                switch (typeMode)
                {
                    case StiTypeMode.Value:
                        this.comboBoxTypeMode.SelectedIndex = 0;
                        break;
                    case StiTypeMode.NullableValue:
                        this.comboBoxTypeMode.SelectedIndex = 1;
                        break;
                    case StiTypeMode.List:
                        this.comboBoxTypeMode.SelectedIndex = 2;
                        break;
                    case StiTypeMode.Range:
                        this.comboBoxTypeMode.SelectedIndex = 3;
                        break;
                }

                foreach (ComboBoxItem item in this.comboBoxType.Items)
                {
                    StiType tp = (StiType)item.Tag;
                    if (tp.Type == type)
                    {
                        item.IsSelected = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Index 0 is Keys and any other index is Values, so the constructor's default index 1
        /// means sorting by labels.
        /// </summary>
        public StiVariableSortField VariableSortField
        {
            get
            {
                int index = this.comboBoxSortField.SelectedIndex;
                if (index == 0)
                    return StiVariableSortField.Keys;

                return StiVariableSortField.Values;
            }

            set
            {
                switch (value)
                {
                    case StiVariableSortField.Keys:
                        this.comboBoxSortField.SelectedIndex = 0;
                        break;

                    case StiVariableSortField.Values:
                        this.comboBoxSortField.SelectedIndex = 1;
                        break;
                }

                CheckStates();
            }
        }
        #endregion

        /// <summary>
        /// Dialog items shown as a summary in textBoxItems. The list is passed to
        /// StiCloudDialogInfoItemsEditor for editing, and after This_Loaded it is cleared when the
        /// base type changes or the type mode moves into or out of Range.
        /// </summary>
        internal List<StiDialogInfoItem> Items = new List<StiDialogInfoItem>();
        /// <summary>
        /// The variable being edited, or null for a new one. It is excluded from the binding list,
        /// and buttonSaveCopy is shown only when it is set.
        /// </summary>
        private StiVariable variable = null;
        /// <summary>
        /// Stays true until This_Loaded. Type and mode selection changes raised while the window is
        /// still being filled therefore do not clear Items.
        /// </summary>
        private bool lockRemoveItems = true;
        /// <summary>
        /// Type-mode index recorded at the end of the last ComboBoxTypeMode_SelectionChanged, and
        /// -1 before the first one. It lets the handler detect a move into or out of Range.
        /// </summary>
        private int prevIndex = -1;
        /// <summary>
        /// Name text captured when the name box gains focus. On losing focus it is compared with
        /// the alias to decide whether the alias should follow the new name.
        /// </summary>
        private string oldValue = null;
        /// <summary>
        /// Last name passed to SetBaseName. UpdateNameAndAlias replaces name and alias only while
        /// both boxes still equal it.
        /// </summary>
        private string baseName = null;
        internal StiReport report;
        private StiDesignerControl designerControl;
        private Image variableImage = null;

        /// <summary>
        /// Clears and refills every combo box, so the order of Add calls here defines the index
        /// mappings used by the properties. Calling it after selections are made drops those
        /// selections. Button captions lose their "&amp;" characters and label texts lose their ":"
        /// characters.
        /// </summary>
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");

            this.labelSortBy.Text = StiLocalization.Get("FormBand", "SortBy");
            this.labelDataSource.Text = StiLocalization.Get("PropertyMain", "DataSource").Replace(":", "");
            this.labelItems.Text = StiLocalization.Get("PropertyMain", "Items").Replace(":", "");
            this.labelKeys.Text = StiLocalization.Get("PropertyMain", "Keys").Replace(":", "");
            this.labelLabels.Text = StiLocalization.Get("PropertyMain", "Labels").Replace(":", "");

            this.checkBoxAllowUserValues.Content = StiLocalization.Get("PropertyMain", "AllowUserValues");
            this.checkBoxAllowUsingAsSqlParameter.Content = StiLocalization.Get("PropertyMain", "AllowUsingAsSqlParameter");

            // Item 0 is Items and item 1 is data columns, matching
            // VariableDataSourceInitializationType.
            this.comboBoxDataSource.Items.Clear();
            this.comboBoxDataSource.Items.Add(StiLocalization.Get("PropertyMain", "Items"));
            this.comboBoxDataSource.Items.Add(StiLocalization.Get("Chart", "DataColumns"));

            // The order FromVariable, Nothing, First matches indices 0, 1 and 2 in
            // VariableSelectionMode.
            this.comboBoxSelection.Items.Clear();
            this.comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeFromVariable"));
            this.comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeNothing"));
            this.comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeFirst"));

            // The order No sort, Ascending, Descending matches indices 0, 1 and 2 in
            // VariableSortDirection.
            this.comboBoxSortDirection.Items.Clear();
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("FormBand", "NoSort"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("FormBand", "Ascending"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("FormBand", "Descending"));

            // Item 0 sorts by key and item 1 by label, which VariableSortField reports as Values.
            this.comboBoxSortField.Items.Clear();
            this.comboBoxSortField.Items.Add(StiLocalization.Get("PropertyMain", "Key"));
            this.comboBoxSortField.Items.Add(StiLocalization.Get("PropertyMain", "Label"));

            this.buttonEditItems.ToolTip = StiLocalization.Get("FormViewer", "Editor");

            this.labelImage.Text = StiLocalization.Get("PropertyMain", "Image").Replace(":", "");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelDescription.Text = StiLocalization.Get("PropertyMain", "Description").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
            this.checkBoxDefaultValue.Content = StiLocalization.Get("Report", "LabelDefaultValue").Replace(":", "");
            this.labelDefaultDateTimeValue.Text = StiLocalization.Get("Report", "LabelValue").Replace(":", "");
            this.labelDateTimeValueFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom").Replace(":", "");
            this.labelDateTimeValueTo.Text = StiLocalization.Get("PropertyMain", "RangeTo").Replace(":", "");
            this.labelDefaultValue.Text = StiLocalization.Get("Report", "LabelValue").Replace(":", "");
            this.labelValueFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom").Replace(":", "");
            this.labelValueTo.Text = StiLocalization.Get("PropertyMain", "RangeTo").Replace(":", "");
            this.labelDefaultExpression.Text = StiLocalization.Get("Report", "LabelExpression").Replace(":", "");
            this.labelExpressionFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom").Replace(":", "");
            this.labelExpressionTo.Text = StiLocalization.Get("PropertyMain", "RangeTo").Replace(":", "");
            this.labelInitBy.Text = StiLocalization.Get("PropertyMain", "InitBy").Replace(":", "");
            this.checkBoxReadOnly.Content = StiLocalization.Get("PropertyMain", "ReadOnly");
            this.checkBoxNotAssigned.Content = StiLocalization.Get("Report", "NotAssigned");
            this.checkBoxNotAssignedFrom.Content = StiLocalization.Get("Report", "NotAssigned");
            this.checkBoxNotAssignedTo.Content = StiLocalization.Get("Report", "NotAssigned");
            this.checkBoxRequestFromUser.Content = StiLocalization.Get("PropertyMain", "RequestFromUser");
            this.checkBoxBindingValue.Content = StiLocalization.Get("PropertyMain", "DependentValue");
            this.labelExpressionSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelExpressionSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelValueSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelValueSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelDateTimeFormat.Text = StiLocalization.Get("FormFormatEditor", "DateTimeFormat").Replace(":", "");
            this.labelMask.Text = StiLocalization.Get("FormFormatEditor", "FormatMask");
            this.labelVariable.Text = StiLocalization.Get("PropertyMain", "Variable").Replace(":", "");
            this.labelBindingColumn.Text = StiLocalization.Get("PropertyMain", "DependentColumn").Replace(":", "");

            // Item 0 is Value and item 1 is Expression, matching VariableInitBy.
            this.comboBoxInitBy.Items.Clear();
            this.comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            this.comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));

            // The order Value, NullableValue, List, Range gives indices 0 to 3, which
            // VariableType, CheckStates and the selection handlers all rely on.
            this.comboBoxTypeMode.Items.Clear();
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeList"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));

            // The order DateAndTime, Date, Time matches VariableDateTimeType.
            this.comboBoxDateTimeFormat.Items.Clear();
            this.comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDateAndTime"));
            this.comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDate"));
            this.comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeTime"));

            this.buttonEditInitByExpression.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            this.buttonEditInitByExpressionFrom.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            this.buttonEditInitByExpressionTo.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");

            this.buttonEditInitByValue.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonEditInitByValueFrom.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonEditInitByValueTo.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.textBlockDropImageFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere");
        }

        /// <summary>
        /// Sets the icon content of the edit, open and delete buttons, requesting the small edit
        /// icon separately for each edit button.
        /// </summary>
        private void DoScale()
        {
            this.buttonEditInitByValue.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditInitByValueFrom.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditInitByValueTo.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditInitByExpression.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditInitByExpressionFrom.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditInitByExpressionTo.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditItems.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonImageOpen.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Open());
            this.buttonRemoveImage.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
        }

        /// <summary>
        /// The order of steps matters. Localize must fill the combo boxes and BuildTypes the type
        /// list before default indices are selected, and BuildVariableBinding needs report and
        /// variable assigned first. In design mode the constructor returns right after
        /// InitializeComponent, leaving the report, variable and lists unset.
        /// </summary>
        public StiCloudVariableEditWindow(StiDesignerControl designerControl, StiReport report, StiVariable variable)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            this.HelpUrl = "user-manual/data_data_dictionary_variables.htm";
            this.Name = StiWindowHelper.GetName(this);

            this.variable = variable;
            // The headers start empty; the keys and values setters leave them empty when a caller
            // passes blank text.
            this.buttonColumnKeys.Header = string.Empty;
            this.buttonColumnValues.Header = string.Empty;
            this.buttonColumnBinding.Header = string.Empty;
            this.report = report;
            this.designerControl = designerControl;

            DoScale();
            Localize();

            BuildTypes();
            BuildVariableBinding();

            // Defaults are Value init, the first base type, Items as data source, DateAndTime,
            // FromVariable, no sort and sorting by labels. A caller then overrides them through
            // the properties.
            this.comboBoxInitBy.SelectedIndex = 0;
            this.comboBoxType.SelectedIndex = 0;

            this.comboBoxDataSource.SelectedIndex = 0;
            this.comboBoxDateTimeFormat.SelectedIndex = 0;
            this.comboBoxSelection.SelectedIndex = 0;
            this.comboBoxSortDirection.SelectedIndex = 0;
            this.comboBoxSortField.SelectedIndex = 1;

            CheckStates();
            // Save Copy only makes sense for an existing variable, so the button is collapsed when
            // variable is null.
            this.buttonSaveCopy.Visibility = variable != null ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the variables held in the binding combo items, in list order. These are exactly
        /// the variables BuildVariableBinding admitted.
        /// </summary>
        public List<StiVariable> GetBindingVariables()
        {
            var vars = new List<StiVariable>();
            foreach (StiComboBoxItem item in this.comboBoxBindingValue.Items)
            {
                vars.Add(item.Tag as StiVariable);
            }
            return vars;
        }

        /// <summary>
        /// Writes the name into both the name and alias boxes and records it as baseName.
        /// </summary>
        public void SetBaseName(string name)
        {
            this.VariableName = this.VariableAlias = this.baseName = name;
        }

        /// <summary>
        /// Renames only while the user has edited neither box. For example, with baseName
        /// "Variable1" and both boxes "Variable1", a call with "Variable2" sets both boxes and
        /// baseName to "Variable2". If the alias had been changed to "Start", nothing changes.
        /// </summary>
        private void UpdateNameAndAlias(string name)
        {
            if (this.baseName != this.textBoxVariableName.Text ||
                this.baseName != this.textBoxVariableAlias.Text)
                return;

            SetBaseName(name);
        }

        /// <summary>
        /// When init is by Value, both range boxes are empty and the composed type is one of the
        /// numeric range types, both bounds are seeded with "0". For example, int in Range mode
        /// with empty boxes gets "0" and "0". Other range types, such as string or date ranges, and
        /// non-empty boxes are left alone.
        /// </summary>
        private void CheckDefault()
        {
            if (this.comboBoxInitBy.SelectedIndex == 0 && this.buttonEditDefaultValueFrom.Text.Length == 0 && this.buttonEditDefaultValueTo.Text.Length == 0)
            {
                if (VariableType == typeof(ByteRange) || VariableType == typeof(ShortRange) || VariableType == typeof(IntRange) || VariableType == typeof(LongRange) ||
                    VariableType == typeof(FloatRange) || VariableType == typeof(DoubleRange) || VariableType == typeof(DecimalRange))
                {
                    this.buttonEditDefaultValueFrom.Text = "0";
                    this.buttonEditDefaultValueTo.Text = "0";
                }
            }
        }

        /// <summary>
        /// Recomputes panel visibility in three passes. The first chooses value panels by type
        /// mode: no type selected, Value or Nullable (0/1), Range (3), or the rest (List or no
        /// mode). The second applies the request-from-user and read-only overrides. The third
        /// rewrites the items summary. Every panel is set explicitly in each branch, so the result
        /// depends only on the current control state, not on earlier calls.
        /// </summary>
        internal void CheckStates()
        {
            var item = this.comboBoxType.SelectedItem == null ? null : ((ComboBoxItem)this.comboBoxType.SelectedItem).Tag as StiType;
            // The type-mode selector and the settings panel are hidden for the Image, object and
            // byte[] base types. They stay visible when no type is selected.
            this.comboBoxTypeMode.Visibility = this.panelSettings.Visibility = (item == null || (item.Type != typeof(Image) && item.Type != typeof(object) && item.Type != typeof(byte[]))).ToVisibility();

            // Becomes true only when a type is selected, request-from-user is checked and
            // read-only is not, and it drives panelDialogItems.
            var isDialogItems = false;

            // With no type selected, every value panel, the dialog date and mask panels and the
            // selection panel are hidden.
            if (item == null)
            {
                this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                this.panelInitByValue.Visibility = Visibility.Collapsed;
                this.panelInitByExpression.Visibility = Visibility.Collapsed;
                this.panelInitByImage.Visibility = Visibility.Collapsed;
                this.panelInitByBool.Visibility = Visibility.Collapsed;
                this.panelInitBy.Visibility = Visibility.Collapsed;
                this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                this.panelDialogInfoDateTime.Visibility = Visibility.Collapsed;
                this.panelDialogInfoMask.Visibility = Visibility.Collapsed;
                this.panelSelection.Visibility = Visibility.Collapsed;
            }
            else if (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 1)
            {
                //SingleOrNullableValue
                if (item.Type == typeof(Image))
                {
                    // Image values are chosen only through the image panel, so the init-by
                    // selector is hidden too; ButtonOK_Click also forces Value init for Image.
                    this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                    this.panelInitByValue.Visibility = Visibility.Collapsed;
                    this.panelInitByExpression.Visibility = Visibility.Collapsed;
                    this.panelInitByImage.Visibility = Visibility.Visible;
                    this.panelInitByBool.Visibility = Visibility.Collapsed;
                    this.panelInitBy.Visibility = Visibility.Collapsed;
                    this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                    this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                    this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                }
                else if (VariableInitBy == StiVariableInitBy.Value)
                {
                    // DateTime and DateTimeOffset, plain or nullable, use the single picker in
                    // Long format. TimeSpan reuses the same picker in Time format and is read back
                    // through its TimeOfDay.
                    var isDateTime = item.Type == typeof(DateTime) ||
                                                  item.Type == typeof(DateTimeOffset) ||
                                                  item.Type == typeof(DateTime?) ||
                                                  item.Type == typeof(DateTimeOffset?);

                    var isTimeSpan = item.Type == typeof(TimeSpan) ||
                                                  item.Type == typeof(TimeSpan?);

                    if (isDateTime)
                    {
                        this.dateTimePickerDefaultValue.DateTimeFormat = StiDateTimeFormat.Long;
                        this.panelInitByDateTime.Visibility = Visibility.Visible;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                    else if (isTimeSpan)
                    {
                        this.dateTimePickerDefaultValue.DateTimeFormat = StiDateTimeFormat.Time;
                        this.panelInitByDateTime.Visibility = Visibility.Visible;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                    else if (item.Type == typeof(bool))
                    {
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Visible;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // Every other base type edits its default as text in panelInitByValue.
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Visible;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Expression init shows a single expression box, and for Image the init-by
                    // selector stays hidden.
                    this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                    this.panelInitByValue.Visibility = Visibility.Collapsed;
                    this.panelInitByExpression.Visibility = Visibility.Visible;
                    this.panelInitByImage.Visibility = Visibility.Collapsed;
                    this.panelInitByBool.Visibility = Visibility.Collapsed;
                    if (item != null && item.Type == typeof(Image))
                        this.panelInitBy.Visibility = Visibility.Collapsed;

                    else
                        this.panelInitBy.Visibility = Visibility.Visible;

                    this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                    this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                    this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                }

                // Single and nullable values may be SQL parameters, so the checkbox is enabled and
                // its state is kept.
                this.checkBoxAllowUsingAsSqlParameter.IsEnabled = true;
            }
            else if (this.comboBoxTypeMode.SelectedIndex == 3)
            {
                // Range mode applies the same date, time and text split as single values, but uses
                // the paired from and to panels.
                if (VariableInitBy == StiVariableInitBy.Value)
                {
                    var isDateTime = item.Type == typeof(DateTime) ||
                                                 item.Type == typeof(DateTime?) ||
                                                 item.Type == typeof(DateTimeOffset) ||
                                                 item.Type == typeof(DateTimeOffset?);

                    var isTimeSpan = item.Type == typeof(TimeSpan) ||
                                                  item.Type == typeof(TimeSpan?);

                    if (isDateTime)
                    {
                        this.dateTimePickerDefaultValueFrom.DateTimeFormat = StiDateTimeFormat.Long;
                        this.dateTimePickerDefaultValueTo.DateTimeFormat = StiDateTimeFormat.Long;
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Visible;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                    else if (isTimeSpan)
                    {
                        // Time-span ranges show both pickers in Time format, read back through the
                        // TimeOfDay-based range properties.
                        this.dateTimePickerDefaultValueFrom.DateTimeFormat = StiDateTimeFormat.Time;
                        this.dateTimePickerDefaultValueTo.DateTimeFormat = StiDateTimeFormat.Time;
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Visible;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // Other range base types, numeric ones for example, use the from and to
                        // text boxes that CheckDefault may seed with "0".
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Visible;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // Expression init for a range shows the from and to expression boxes.
                    this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                    this.panelInitByValue.Visibility = Visibility.Collapsed;
                    this.panelInitByExpression.Visibility = Visibility.Collapsed;
                    this.panelInitByImage.Visibility = Visibility.Collapsed;
                    this.panelInitByBool.Visibility = Visibility.Collapsed;
                    this.panelInitBy.Visibility = Visibility.Visible;
                    this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                    this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                    this.panelInitByExpressionRange.Visibility = Visibility.Visible;
                }

                // A range cannot be an SQL parameter, so the box is disabled and forced unchecked.
                this.checkBoxAllowUsingAsSqlParameter.IsEnabled = false;
                this.checkBoxAllowUsingAsSqlParameter.IsChecked = false;
            }
            else
            {
                // Reached for type mode index 2 (List) or when no mode is selected. No
                // default-value panel is shown, and the SQL parameter box is disabled and
                // unchecked.
                this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                this.panelInitByValue.Visibility = Visibility.Collapsed;
                this.panelInitByExpression.Visibility = Visibility.Collapsed;
                this.panelInitByImage.Visibility = Visibility.Collapsed;
                this.panelInitByBool.Visibility = Visibility.Collapsed;
                this.panelInitBy.Visibility = Visibility.Collapsed;
                this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                this.checkBoxAllowUsingAsSqlParameter.IsEnabled = false;
                this.checkBoxAllowUsingAsSqlParameter.IsChecked = false;
            }

            if (item != null)
            {
                this.panelBindingValue.Visibility = (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 2).ToVisibility();

                // These checks use the composed VariableType, not the base type. The date-time
                // dialog panel appears for DateTime, DateTime?, DateTimeRange and DateTimeList,
                // and the mask panel for string, StringRange and StringList, both only while
                // asking the user and not read-only.
                this.panelDialogInfoDateTime.Visibility = (this.checkBoxRequestFromUser.IsChecked == true && this.checkBoxReadOnly.IsChecked == false &&
                    (VariableType == typeof(DateTime) || VariableType == typeof(DateTime?) || VariableType == typeof(DateTimeRange) || VariableType == typeof(DateTimeList))).ToVisibility();

                this.panelDialogInfoMask.Visibility = (this.checkBoxRequestFromUser.IsChecked == true && this.checkBoxReadOnly.IsChecked == false &&
                    (VariableType == typeof(string) || VariableType == typeof(StringRange) || VariableType == typeof(StringList))).ToVisibility();

                isDialogItems = this.checkBoxRequestFromUser.IsChecked == true && this.checkBoxReadOnly.IsChecked == false;
            }

            // While asking the user and not read-only, the selection panel appears only in plain
            // Value mode. The items panel appears for the Items source unless the type is byte[],
            // the columns panel for the Columns source, and the binding panel for dependent value
            // with Columns in Value or List mode.
            if (this.checkBoxRequestFromUser.IsChecked == true && this.checkBoxReadOnly.IsChecked == false)
            {
                this.panelSelection.Visibility = (this.comboBoxTypeMode.SelectedIndex == 0).ToVisibility();
                this.panelItems.Visibility = (this.comboBoxDataSource.SelectedIndex == 0 && VariableType != typeof(byte[])).ToVisibility();
                this.panelColumns.Visibility = (this.comboBoxDataSource.SelectedIndex == 1).ToVisibility();
                this.panelBindingValue.Visibility = (this.checkBoxBindingValue.IsChecked == true && this.comboBoxDataSource.SelectedIndex == 1 && (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 2)).ToVisibility();

                // A selection mode of Nothing or First hides the default-value panels and the init
                // selector, matching IsVariableDefaultValueIgnored, which makes the default
                // getters return "".
                if (this.panelSelection.Visibility == Visibility.Visible)
                {
                    if (this.comboBoxSelection.SelectedIndex != 0)
                    {
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                // When not asking the user, or when read-only, all user-request panels are hidden.
                this.panelSelection.Visibility = Visibility.Collapsed;
                this.panelItems.Visibility = Visibility.Collapsed;
                this.panelColumns.Visibility = Visibility.Collapsed;
                this.panelBindingValue.Visibility = Visibility.Collapsed;
            }

            this.panelDialogItems.Visibility = isDialogItems.ToVisibility();
            // A null or empty list shows the localized "not assigned" text in brackets.
            if (this.Items == null || this.Items.Count == 0)
                this.textBoxItems.Text = string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned"));
            else
            {
                // Items are joined with the current culture's list separator plus a space, each
                // formatted with the current date-time type. With "," as separator and items a, b
                // and c, the text is "a, b, c".
                var separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

                string st = null;
                foreach (var item2 in this.Items)
                {
                    if (st == null)
                        st = item2.ToString(VariableDateTimeType);

                    else
                        st = st + separator + " " + item2.ToString(VariableDateTimeType);
                }
                this.textBoxItems.Text = st;
            }
        }

        /// <summary>
        /// Adds one item per StiType.GetBaseTypes entry. Each item's Tag holds the StiType that
        /// VariableType and CheckStates read back.
        /// </summary>
        private void BuildTypes()
        {
            this.comboBoxType.Items.Clear();
            var types = StiType.GetBaseTypes();
            foreach (StiType tp in types)
            {
                StiComboBoxItem item = new StiComboBoxItem
                {
                    Tag = tp,
                    Content = GetItemContent(tp)
                };
                this.comboBoxType.Items.Add(item);
            }
        }

        /// <summary>
        /// Lists the report's dictionary variables except the one being edited, category entries,
        /// and variables whose dialog binding already points directly at the edited variable. For
        /// example, when B binds to A, editing A lists neither A nor B. Only direct bindings are
        /// checked. The report must be set before this runs.
        /// </summary>
        private void BuildVariableBinding()
        {
            foreach (StiVariable a in this.report.Dictionary.Variables)
            {
                if (!a.Equals(this.variable) && !a.IsCategory)
                {
                    if (a.DialogInfo == null ||
                        a.DialogInfo.BindingVariable == null ||
                        !a.DialogInfo.BindingVariable.Equals(this.variable))
                    {
                        StiComboBoxItem item = new StiComboBoxItem()
                        {
                            Tag = a,
                            Content = a.Name
                        };
                        this.comboBoxBindingValue.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an icon and name row for a type item, choosing the icon by base type. Flagged
        /// entries get a dotted underline by stacking the row and a one-pixel separator in a Grid.
        /// The flagged entries are decimal, the date-time entry named "timespan", the integer entry
        /// named "ulong", and every type reaching the final branch except one named "guid".
        /// </summary>
        private static object GetItemContent(StiType tp)
        {
            Type type = tp.Type;

            StackPanel panel = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };

            bool isBeta = false;

            System.Windows.Controls.Image icon;
            if (type == typeof(float) || type == typeof(double)) icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableFloat());
            else if (type == typeof(decimal))
            {
                icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableDecimal());
                isBeta = true;
            }

            else if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTimeOffset))
            {
                icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableDateTime());
                if (tp.Name == "timespan") isBeta = true;
            }

            else if (type == typeof(bool)) icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableBool());

            else if (type == typeof(sbyte) || type == typeof(byte) || type == typeof(short) || type == typeof(ushort) ||
                     type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
            {
                icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableInt());
                if (tp.Name == "ulong") isBeta = true;
            }

            else if (type == typeof(Image)) icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableImage());
            else if (type == typeof(char)) icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableChar());

            else
            {
                icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableString());
                if (tp.Name != "guid") isBeta = true;
            }

            TextBlock label = new TextBlock
            {
                Text = tp.Name,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0)
            };

            panel.Children.Add(icon);
            panel.Children.Add(label);

            // The separator sits at the bottom with a negative bottom margin, so it is drawn just
            // under the row's text.
            if (isBeta)
            {
                StiHorizontalDotSeparator separator = new StiHorizontalDotSeparator
                {
                    VerticalAlignment = VerticalAlignment.Bottom,
                    Margin = new Thickness(0, 0, 0, -3),
                    Height = 1
                };

                Grid grid = new Grid();
                grid.Children.Add(panel);
                grid.Children.Add(separator);
                return grid;
            }

            return panel;
        }

        /// <summary>
        /// Escape closes the window without setting DialogResult, so the caller treats it like
        /// Cancel.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Each tree's Tag holds its drop-down button, set in This_Loaded. A double-click on a
        /// column node writes that column's path with alias into the button header. Any other
        /// selected node writes StiCloudDataBuilderEx.NoColumn. The header is what
        /// VariableKeysColumn, VariableValuesColumn and VariableBindingColumn return.
        /// </summary>
        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeView tree = sender as StiTreeView;
            StiTreeViewItem selectedNode = tree.SelectedItem as StiTreeViewItem;
            if (selectedNode != null)
            {
                var columnName = StiCloudDataBuilderEx.NoColumn;
                if (selectedNode.Tag is StiDataColumn)
                    columnName = StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedNode);

                var but = tree.Tag as DropDownButton;
                but.Header = columnName;

                // Unchecking the drop-down button closes it once a column has been picked.
                but.IsChecked = false;
            }
        }

        private void ComboBoxSelectionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        /// <summary>
        /// Validates name, alias and type text in that order. At the first empty one it shows a
        /// localized message, focuses that control and returns without closing. On success it marks
        /// the designer's report as modified and sets DialogResult to true, which closes a window
        /// shown with ShowDialog.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxVariableName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxVariableName.Focus();
                return;
            }

            if (this.textBoxVariableAlias.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxVariableAlias.Focus();
                return;
            }

            if (this.comboBoxType.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                this.error.Visibility = Visibility.Visible;
                this.comboBoxType.Focus();
                return;
            }

            // Image variables have no expression form, so init is forced to Value before the
            // caller reads the properties.
            if (this.VariableType == typeof(Image))
            {
                this.comboBoxInitBy.SelectedIndex = 0;
            }

            this.error.Visibility = Visibility.Collapsed;
            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Records the name before editing so that the lost-focus handler can tell whether the
        /// alias was still tracking it.
        /// </summary>
        private void TextBoxVariableName_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            this.oldValue = this.textBoxVariableName.Text;
        }

        /// <summary>
        /// The alias follows a rename only if it equaled the old name. For example, name and alias
        /// "Var1" renamed to "Total" gives alias "Total". An alias "Sum" stays "Sum".
        /// </summary>
        private void TextBoxVariableName_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (this.oldValue == this.textBoxVariableAlias.Text)
            {
                this.textBoxVariableAlias.Text = this.textBoxVariableName.Text;
            }
        }

        /// <summary>
        /// In List or Range mode, a composed type equal to bool, ulong, uint, ushort, sbyte, Image
        /// or object sends the mode back to Value, and CheckDefault may seed range bounds. Object
        /// types cannot be requested from the user, so that box is cleared and disabled. After
        /// load, Items are cleared because the base type changed.
        /// </summary>
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxTypeMode.SelectedIndex == 2 || this.comboBoxTypeMode.SelectedIndex == 3)
            {
                if (this.VariableType == typeof(bool) || this.VariableType == typeof(ulong) || this.VariableType == typeof(uint) || this.VariableType == typeof(ushort) ||
                    this.VariableType == typeof(sbyte) || this.VariableType == typeof(Image) || this.VariableType == typeof(object))
                {
                    this.comboBoxTypeMode.SelectedIndex = 0;
                }
                CheckDefault();
            }

            if (VariableType == typeof(object) || VariableType == typeof(object[]))
            {
                this.checkBoxRequestFromUser.IsChecked = false;
                this.checkBoxRequestFromUser.IsEnabled = false;
            }
            else
                this.checkBoxRequestFromUser.IsEnabled = true;

            if (!this.lockRemoveItems && this.Items != null)
                this.Items.Clear();

            CheckStates();
        }

        /// <summary>
        /// A double-click on the image panel opens the same file dialog as the open button; the
        /// null event args are never read there.
        /// </summary>
        private void PanelImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                ButtonImageOpen_Click(sender, null);
        }

        /// <summary>
        /// Setting VariableImage to null also restores the hint and disables the remove button.
        /// </summary>
        private void ButtonRemoveImage_Click(object sender, RoutedEventArgs e)
        {
            this.textBlockDropImageFileHere.Visibility = Visibility.Visible;
            this.VariableImage = null;
        }

        /// <summary>
        /// Loads the chosen file through StiImageHelper.FromFile with 100 by 100 arguments.
        /// Cancelling leaves the image unchanged, and any exception from the dialog or the loading
        /// is shown through StiWpfExceptionProvider instead of propagating.
        /// </summary>
        private void ButtonImageOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var dialog = new System.Windows.Forms.OpenFileDialog())
                {
                    dialog.Filter = "Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                    dialog.RestoreDirectory = true;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.VariableImage = StiImageHelper.FromFile(dialog.FileName, 100, 100);
                    }
                }
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Checking "not assigned" for a DateTime or DateTimeOffset variable switches the mode to
        /// Nullable (index 1). The picker is enabled only while the box is explicitly unchecked, so
        /// an indeterminate state disables it as well.
        /// </summary>
        private void CheckBoxNotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxNotAssigned.IsChecked == true)
                if (this.VariableType == typeof(DateTime) || this.VariableType == typeof(DateTimeOffset)) this.comboBoxTypeMode.SelectedIndex = 1;

            this.dateTimePickerDefaultValue.IsEnabled = this.checkBoxNotAssigned.IsChecked == false;
        }

        /// <summary>
        /// A read-only variable cannot be requested from the user, so the request box is disabled
        /// and cleared before the panels refresh.
        /// </summary>
        private void CbReadOnly_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.checkBoxRequestFromUser.IsEnabled = this.checkBoxReadOnly.IsChecked != true;
            if (this.checkBoxReadOnly.IsChecked == true) this.checkBoxRequestFromUser.IsChecked = false;
            CheckStates();
        }

        private void ComboBoxInitBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Hides this window while the code editor runs. The callback copies the result and shows
        /// this window again.
        /// </summary>
        private void ButtonEditInitByExpression_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxInitByExpression.Text, StiCodeEditorMode.EditorCode, null, this.EditInitByExpression_WindowClosed);
        }

        /// <summary>
        /// The window is shown modally again whether or not the editor was confirmed; on cancel the
        /// expression text is unchanged.
        /// </summary>
        private void EditInitByExpression_WindowClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditor = (StiCloudTextEditorWindow)sender;
            if (textEditor.ResDialogResult)
            {
                this.textBoxInitByExpression.Text = textEditor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// In Nullable, List or Range mode, base types listed here are replaced by long, and
        /// CheckDefault may then seed range bounds. A string in Nullable mode is sent back to
        /// Value. Object types lose request-from-user. The handler then clears Items on a Range
        /// boundary, locks the data source in Range, refreshes the panels and records prevIndex
        /// last.
        /// </summary>
        private void ComboBoxTypeMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxTypeMode.SelectedIndex == 1 || this.comboBoxTypeMode.SelectedIndex == 2 || this.comboBoxTypeMode.SelectedIndex == 3)
            {
                if (this.VariableType == typeof(bool) || this.VariableType == typeof(ulong) || this.VariableType == typeof(uint) ||
                    this.VariableType == typeof(ushort) || this.VariableType == typeof(sbyte) || this.VariableType == typeof(Image) ||
                    this.VariableType == typeof(object))
                {
                    this.VariableType = typeof(long);
                }
                CheckDefault();
            }

            if (this.comboBoxTypeMode.SelectedIndex == 1 && this.VariableType == typeof(string))
                this.comboBoxTypeMode.SelectedIndex = 0;


            if (VariableType == typeof(object) || VariableType == typeof(object[]))
            {
                this.checkBoxRequestFromUser.IsChecked = false;
            }

            // After load, Items are cleared only when crossing into or out of Range. For example,
            // List (2) to Range (3) clears them, while Value (0) to List (2) keeps them.
            if (!lockRemoveItems && this.prevIndex != this.comboBoxTypeMode.SelectedIndex)
            {
                if (this.prevIndex != 3 && this.comboBoxTypeMode.SelectedIndex == 3)
                    this.Items.Clear();

                if (this.prevIndex == 3 && this.comboBoxTypeMode.SelectedIndex != 3)
                    this.Items.Clear();
            }

            // Range mode works only with the Items data source, so the source is reset to Items
            // and its combo disabled.
            if (this.comboBoxTypeMode.SelectedIndex == 3)
            {
                this.comboBoxDataSource.SelectedIndex = 0;
                this.comboBoxDataSource.IsEnabled = false;
            }
            else
                this.comboBoxDataSource.IsEnabled = true;

            CheckStates();

            // Recorded after all changes, so the next call compares against the mode this call
            // finally left.
            this.prevIndex = this.comboBoxTypeMode.SelectedIndex;
        }

        /// <summary>
        /// Same hide, edit and show pattern as ButtonEditInitByExpression_Click, applied to the
        /// range lower-bound expression.
        /// </summary>
        private void ButtonEditInitByExpressionFrom_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxInitByExpressionFrom.Text, StiCodeEditorMode.EditorCode, null, this.TextBoxInitByExpressionFrom_WindowClosed);
        }

        private void TextBoxInitByExpressionFrom_WindowClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditor = (StiCloudTextEditorWindow)sender;
            if (textEditor.ResDialogResult)
            {
                this.textBoxInitByExpressionFrom.Text = textEditor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Same pattern, applied to the range upper-bound expression.
        /// </summary>
        private void ButtonEditInitByExpressionTo_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxInitByExpressionTo.Text, StiCodeEditorMode.EditorCode, null, this.TextBoxInitByExpressionTo_WindowClosed);
        }

        private void TextBoxInitByExpressionTo_WindowClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditor = (StiCloudTextEditorWindow)sender;
            if (textEditor.ResDialogResult)
            {
                this.textBoxInitByExpressionTo.Text = textEditor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// The lower-bound picker is usable only while its "not assigned" box is explicitly
        /// unchecked.
        /// </summary>
        private void CheckBoxNotAssignedFrom_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerDefaultValueFrom.IsEnabled = this.checkBoxNotAssignedFrom.IsChecked == false;
        }

        private void CheckBoxNotAssignedTo_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerDefaultValueTo.IsEnabled = this.checkBoxNotAssignedTo.IsChecked == false;
        }

        /// <summary>
        /// Opens the code editor on the single default value text; TextBoxDefaultValue_WindowClosed
        /// writes the result back on confirmation.
        /// </summary>
        private void ButtonEditInitByValue_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditDefaultValue.Text, StiCodeEditorMode.EditorCode, null, this.TextBoxDefaultValue_WindowClosed);
        }

        private void TextBoxDefaultValue_WindowClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditor = (StiCloudTextEditorWindow)sender;
            if (textEditor.ResDialogResult)
            {
                this.buttonEditDefaultValue.Text = textEditor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Same pattern for the range lower bound.
        /// </summary>
        private void ButtonEditInitByValueFrom_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditDefaultValueFrom.Text, StiCodeEditorMode.EditorCode, null, this.TextBoxDefaultValueFrom_WindowClosed);
        }

        private void TextBoxDefaultValueFrom_WindowClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditor = (StiCloudTextEditorWindow)sender;
            if (textEditor.ResDialogResult)
            {
                this.buttonEditDefaultValueFrom.Text = textEditor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Same pattern for the range upper bound.
        /// </summary>
        private void ButtonEditInitByValueTo_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditDefaultValueTo.Text, StiCodeEditorMode.EditorCode, null, this.TextBoxDefaultValueTo_WindowClosed);
        }

        private void TextBoxDefaultValueTo_WindowClosed(object sender, EventArgs e)
        {
            StiCloudTextEditorWindow textEditor = (StiCloudTextEditorWindow)sender;
            if (textEditor.ResDialogResult)
            {
                this.buttonEditDefaultValueTo.Text = textEditor.TextValue;
            }
            this.ShowDialog();
        }

        /// <summary>
        /// Any change, whether checking or unchecking, sets allow-user-values to true. Object types
        /// cannot be requested, so they are switched to string before the panels refresh.
        /// </summary>
        private void CheckBoxRequestFromUser_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.checkBoxAllowUserValues.IsChecked = true;
            if (VariableType == typeof(object) || VariableType == typeof(object[]))
                VariableType = typeof(string);

            CheckStates();
        }

        /// <summary>
        /// Columns cannot be combined with Range mode, so that choice is reverted to Items. Handled
        /// is set to stop the event from bubbling further.
        /// </summary>
        private void ComboBoxDataSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            if (this.comboBoxDataSource.SelectedIndex == 1 && this.comboBoxTypeMode.SelectedIndex == 3) this.comboBoxDataSource.SelectedIndex = 0;
            CheckStates();
        }

        /// <summary>
        /// Hides this window while the items editor runs with the current Items and type, owned by
        /// the designer's root window. After the await, CheckStates refreshes the summary from
        /// Items and the window is shown modally again.
        /// </summary>
        private async void ButtonEditItems_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiCloudDialogInfoItemsEditor window = new StiCloudDialogInfoItemsEditor(this.designerControl, this.Items, VariableType, this)
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };
            await StiModalDialogLauncher.ShowAsync(window);
            CheckStates();
            ShowDialog();
        }

        private void ComboBoxDateTimeFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Closes like OK but flags copy mode; it skips the name, alias and type checks in
        /// ButtonOK_Click.
        /// </summary>
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }

        private void CheckBoxBindingValue_Click(object sender, RoutedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Runs once because it unsubscribes itself. It links each tree to its drop-down button
        /// through Tag for TreeView_MouseDoubleClick and builds each tree with the current header
        /// as the preselected column, so column values set by the caller before showing are
        /// reflected.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= this.This_Loaded;

            this.treeViewColumnKeys.Tag = this.buttonColumnKeys;
            this.treeViewColumnValues.Tag = this.buttonColumnValues;
            this.treeViewColumnBinding.Tag = this.buttonColumnBinding;

            StiCloudDataBuilderEx builder = new StiCloudDataBuilderEx();
            builder.BuildTreeView(this.report, this.treeViewColumnKeys, this.buttonColumnKeys.Header.ToString());
            builder.BuildTreeView(this.report, this.treeViewColumnValues, this.buttonColumnValues.Header.ToString());
            builder.BuildTreeView(this.report, this.treeViewColumnBinding, this.buttonColumnBinding.Header.ToString());

            this.treeViewColumnKeys.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            this.treeViewColumnValues.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            this.treeViewColumnBinding.MouseDoubleClick += this.TreeView_MouseDoubleClick;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewColumnKeys);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewColumnValues);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewColumnBinding);

            // From here on, type and mode changes may clear Items; CheckStates then refreshes with
            // the caller's settings in place.
            this.lockRemoveItems = false;
            CheckStates();

            this.textBoxVariableName.Focus();
        }

        /// <summary>
        /// Handles dropped files by extension. Files resolving to an image resource type are loaded
        /// with TryFromFile and 200 by 200 arguments, and all other files are ignored. When several
        /// images are dropped, the last one wins.
        /// </summary>
        private void GroupBoxFiles_PreviewDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            if (e.Data == null) return;

            var draggedFileNames = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
            if (draggedFileNames == null || draggedFileNames.Length <= 0) return;

            foreach (var fileName in draggedFileNames.Where(f => f != null))
            {
                string ext = Path.GetExtension(fileName).ToLowerInvariant();
                var resType = StiResourceTypeHelper.GetTypeFromExtension(ext);

                switch (resType)
                {
                    case StiResourceType.Image:
                        this.VariableImage = StiImageHelper.TryFromFile(fileName, 200, 200);
                        break;
                }
            }
        }

        /// <summary>
        /// Allows a Move effect whenever a file list is present, without checking extensions;
        /// non-image files are filtered out only on drop.
        /// </summary>
        private void GroupBoxFiles_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null) return;

            var draggedFileNames = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
            if (draggedFileNames != null && draggedFileNames.Length > 0)
            {
                e.Effects = DragDropEffects.Move;
                return;
            }
        }

        /// <summary>
        /// Sorting by keys or labels matters only when a direction is chosen, so the sort-field
        /// combo is enabled only for a direction other than None.
        /// </summary>
        private void comboBoxSortDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.comboBoxSortField.IsEnabled = this.comboBoxSortDirection.SelectedIndex != 0;
        }
    }
}
