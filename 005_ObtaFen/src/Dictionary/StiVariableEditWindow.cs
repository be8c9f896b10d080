/*
 * A WPF dialog for creating or editing a report dictionary variable: each Variable* property maps
 * one variable setting onto a control, so the caller sets them before showing the window and reads
 * them back once DialogResult is true. CheckStates is the single place that works out which panels
 * and options are visible from the chosen type, type mode, init-by mode and the request-from-user
 * and read-only boxes, and almost every selection or check handler ends by calling it. Each
 * expression or value editor hides this window, opens a text editor and, from its closed callback,
 * copies the accepted text and calls ShowDialog again. lockRemoveItems stays true until the Loaded
 * handler, so type changes made while the caller fills the properties don't clear the Items list;
 * prevIndex holds the last type mode so that Items is cleared only when switching into or out of
 * Range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Helpers;
using Image = System.Drawing.Image;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;
using StiImageHelper = Stimulsoft.Report.Helpers.StiImageHelper;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.Dictionary {
    public sealed partial class StiVariableEditWindow : StiWindow {
        /// <summary>
        /// The variable being edited, or null when a new one is created; the Save Copy button is
        /// shown only when it is non-null, and BuildVariableBinding uses it to leave this variable
        /// and the variables bound to it out of the binding list.
        /// </summary>
        private StiVariable variable;
        /// <summary>
        /// Name text captured when the name box gains focus; on focus loss the alias follows the
        /// new name only if it still equals this captured text.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Name given through SetBaseName; UpdateNameAndAlias replaces the name and alias only
        /// while both boxes still hold exactly this text.
        /// </summary>
        private string baseName;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Data source chosen for the Checked expression; the VariableCheckedColumn setter and the
        /// data source tree set it, and the tree preselects its node when it opens.
        /// </summary>
        private StiDataSource selectedDataSource;
        /// <summary>
        /// Set only around the programmatic unchecking of request-from-user for object types, so
        /// that CheckBoxRequestFromUser_CheckedChanged returns early instead of forcing
        /// allow-user-values on and switching the type to string.
        /// </summary>
        private bool lockTypeChanging;
        internal StiReport report;
        /// <summary>
        /// Backing field for VariableImage; CheckStates reads it to enable the remove button.
        /// </summary>
        private Image variableImage;
        /// <summary>
        /// Dialog items shown as one joined line in textBoxItems; the items editor replaces the
        /// whole list, and after loading a type change or a move into or out of Range mode clears
        /// it.
        /// </summary>
        internal List<StiDialogInfoItem> Items = new List<StiDialogInfoItem>();
        /// <summary>
        /// Stays true until This_Loaded, so the type and type mode handlers leave Items alone while
        /// the caller is still setting properties.
        /// </summary>
        private bool lockRemoveItems = true;
        /// <summary>
        /// Type mode index from the previous ComboBoxTypeMode_SelectionChanged call; -1 at start so
        /// the first selection always counts as a change.
        /// </summary>
        private int prevIndex = -1;

        /// <summary>
        /// Localized "No" text in brackets that stands for "no data source" in the Checked header;
        /// the VariableCheckedColumn getter turns it into an empty column name.
        /// </summary>
        private string NoColumn => "[" + Loc.Get("Report", "No") + "]";

        /// <summary>
        /// True when the variable is shown on the parameters panel and the initial selection is
        /// Nothing or First; the three default-value getters then return "". Example:
        /// request-from-user checked and comboBoxSelection at index 2 gives First, so
        /// VariableDefaultValue returns "" whatever the box holds.
        /// </summary>
        public bool IsVariableDefaultValueIgnored =>
            VariableRequestFromUser && VariableSelectionMode != StiSelectionMode.FromVariable;

        /// <summary>
        /// Set only by the Save Copy button just before it closes the dialog with a true result, so
        /// the caller can tell a copy apart from a plain OK.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        public bool VariableReadOnly {
            // IsChecked is a bool?; "?? default" turns an indeterminate (null) state into false,
            // and the other check box properties follow the same pattern.
            get => checkBoxReadOnly.IsChecked ?? default;
            set => checkBoxReadOnly.IsChecked = value;
        }

        public string VariableName {
            get => textBoxVariableName.Text;
            set => textBoxVariableName.Text = value;
        }

        public string VariableAlias {
            get => textBoxVariableAlias.Text;
            set => textBoxVariableAlias.Text = value;
        }

        public string VariableDescription {
            get => textBoxDescription.Text;
            set => textBoxDescription.Text = value;
        }

        public StiItemsInitializationType VariableDataSourceInitializationType {
            // Only index 0 means Items; index 1 and also -1 mean Columns. The setter calls
            // CheckStates because the Items and Columns panels depend on this choice.
            get => comboBoxDataSource.SelectedIndex == 0 ? StiItemsInitializationType.Items : StiItemsInitializationType.Columns;
            set {
                comboBoxDataSource.SelectedIndex = value == StiItemsInitializationType.Columns ? 1 : 0;
                CheckStates();
            }
        }

        public string VariableKeysColumn {
            // The constructor sets this header to an empty string, so the getter returns "" until
            // a column is picked; the setter ignores null or whitespace and keeps the current
            // header.
            get => buttonColumnKeys.Header.ToString();
            set {
                if (!string.IsNullOrWhiteSpace(value))
                    buttonColumnKeys.Header = value;
            }
        }

        public string VariableValuesColumn {
            get => buttonColumnValues.Header.ToString();
            set {
                if (!string.IsNullOrWhiteSpace(value))
                    buttonColumnValues.Header = value;
            }
        }

        public string VariableCheckedColumn {
            get {
                // A header equal to NoColumn, or one that is not a string (the tree can set it to
                // null), gives an empty column name, and then the whole value is "" and the
                // expression is dropped. Example: header "Orders" with expression "Orders.Total >
                // 5" returns "Orders;Orders.Total > 5".
                var columnName = treeViewBoxCheckedDataSource.Header as string == NoColumn ? "" : treeViewBoxCheckedDataSource.Header as string;
                if (string.IsNullOrEmpty(columnName))
                    return "";

                return columnName + ";" + textBoxCheckedExpression.Text;
            }
            set {
                // The value must not be null. It is split at the first ';': "Orders;Orders.Total >
                // 5" looks up the data source "Orders" and puts "Orders.Total > 5" into the
                // expression box. A value with no ';' becomes the whole expression and clears the
                // data source.
                if (value.Contains(";")) {
                    var index = value.IndexOf(";");
                    var columnName = value.Substring(0, index);
                    // When the dictionary finds no data source by this name, the header shows
                    // NoColumn but the expression part is still kept.
                    this.selectedDataSource = this.report.Dictionary.DataSources[columnName];
                    this.treeViewBoxCheckedDataSource.Header = this.selectedDataSource == null ? NoColumn : columnName;
                    this.textBoxCheckedExpression.Text = value.Substring(index + 1);
                }
                else {
                    this.treeViewBoxCheckedDataSource.Header = this.NoColumn;
                    this.textBoxCheckedExpression.Text = value;
                    this.selectedDataSource = null;
                }
            }
        }

        public string VariableBindingColumn {
            // Unlike the keys and values setters, this one writes the header without checking for
            // blank text.
            get => buttonColumnBinding.Header.ToString();
            set => buttonColumnBinding.Header = value;
        }

        public StiVariableSortDirection VariableSortDirection {
            get {
                // With Items initialization the sort direction is always None, whatever the combo
                // shows; with Columns, index 0 is None, 1 is Ascending and every other index,
                // including -1, is Descending.
                if (this.VariableDataSourceInitializationType == StiItemsInitializationType.Items)
                    return StiVariableSortDirection.None;

                switch (comboBoxSortDirection.SelectedIndex) {
                    case 0:
                        return StiVariableSortDirection.None;
                    case 1:
                        return StiVariableSortDirection.Ascending;
                    default:
                        return StiVariableSortDirection.Descending;
                }
            }
            set {
                // A value outside the three cases leaves the combo as it is; CheckStates runs
                // either way.
                switch (value) {
                    case StiVariableSortDirection.None:
                        comboBoxSortDirection.SelectedIndex = 0;
                        break;
                    case StiVariableSortDirection.Ascending:
                        comboBoxSortDirection.SelectedIndex = 1;
                        break;
                    case StiVariableSortDirection.Descending:
                        comboBoxSortDirection.SelectedIndex = 2;
                        break;
                }
                this.CheckStates();
            }
        }

        public bool VariableBindingValue {
            get => checkBoxBindingValue.IsChecked ?? default;
            set => checkBoxBindingValue.IsChecked = value;
        }

        public bool VariableAllowUserValues {
            get => checkBoxAllowUserValues.IsChecked ?? default;
            set => checkBoxAllowUserValues.IsChecked = value;
        }

        public bool VariableRememberSelection {
            get => checkBoxRememberSelection.IsChecked ?? default;
            set => checkBoxRememberSelection.IsChecked = value;
        }

        public bool VariableRequestFromUser {
            get => checkBoxRequestFromUser.IsChecked ?? default;
            set => checkBoxRequestFromUser.IsChecked = value;
        }

        public StiVariableInitBy VariableInitBy {
            // Index 0 means Value and every other index means Expression; the setter calls
            // CheckStates because the value and expression panels are chosen from this.
            get => this.comboBoxInitBy.SelectedIndex == 0 ? StiVariableInitBy.Value : StiVariableInitBy.Expression;
            set {
                this.comboBoxInitBy.SelectedIndex = value == StiVariableInitBy.Value ? 0 : 1;
                CheckStates();
            }
        }

        public string VariableInitByExpressionFrom {
            get => textBoxInitByExpressionFrom.Text;
            set => textBoxInitByExpressionFrom.Text = value;
        }

        public string VariableInitByExpressionTo {
            get => textBoxInitByExpressionTo.Text;
            set => textBoxInitByExpressionTo.Text = value;
        }

        public string VariableInitByExpression {
            get => textBoxInitByExpression.Text;
            set => textBoxInitByExpression.Text = value;
        }

        public bool VariableNotAssignedFrom {
            get => checkBoxNotAssignedFrom.IsChecked ?? default;
            set => checkBoxNotAssignedFrom.IsChecked = value;
        }

        public DateTime VariableDateTimeDefaultValueFrom {
            // The From date picker backs both the DateTime and the TimeSpan From properties, so
            // they read and write the same control.
            get => dateTimePickerDefaultValueFrom.CurrentlySelectedDate;
            set => dateTimePickerDefaultValueFrom.CurrentlySelectedDate = value;
        }

        /// <summary>
        /// Reads the same check box as VariableNotAssignedFrom.
        /// </summary>
        public bool VariableTimeSpanNotAssignedFrom {
            get => checkBoxNotAssignedFrom.IsChecked ?? default;
            set => checkBoxNotAssignedFrom.IsChecked = value;
        }

        public TimeSpan VariableTimeSpanDefaultValueFrom {
            // The TimeSpan is kept as DateTime.MinValue plus its ticks, and the getter returns
            // only TimeOfDay. Example: 1 day 2 h 30 min is stored as the second day at 02:30 and
            // read back as 02:30:00, so whole days don't survive.
            get => dateTimePickerDefaultValueFrom.CurrentlySelectedDate.TimeOfDay;
            set => dateTimePickerDefaultValueFrom.CurrentlySelectedDate = new DateTime(value.Ticks);
        }

        public string VariableDefaultValue {
            // The getters return "" while the default value is ignored, but the setters always
            // write, so the typed text stays in the box and comes back if the selection mode
            // changes back to FromVariable.
            get => this.IsVariableDefaultValueIgnored ? "" : buttonEditDefaultValue.Text;
            set => buttonEditDefaultValue.Text = value;
        }
        public string VariableDefaultValueTo {
            get => this.IsVariableDefaultValueIgnored ? "" : buttonEditDefaultValueTo.Text;
            set => buttonEditDefaultValueTo.Text = value;
        }

        /// <summary>
        /// Same rule as VariableDefaultValue, for the lower bound of a range.
        /// </summary>
        public string VariableDefaultValueFrom {
            get => this.IsVariableDefaultValueIgnored ? "" : buttonEditDefaultValueFrom.Text;
            set => buttonEditDefaultValueFrom.Text = value;
        }

        public bool VariableBoolDefaultValue {
            get => checkBoxDefaultValue.IsChecked ?? default;
            set => checkBoxDefaultValue.IsChecked = value;
        }

        public TimeSpan VariableTimeSpanDefaultValue {
            get => dateTimePickerDefaultValue.CurrentlySelectedDate.TimeOfDay;
            set => dateTimePickerDefaultValue.CurrentlySelectedDate = new DateTime(value.Ticks);
        }

        /// <summary>
        /// VariableTimeSpanNotAssignedTo, VariableTimeSpanNotAssigned and VariableNotAssignedTo all
        /// read and write checkBoxNotAssignedTo.
        /// </summary>
        public bool VariableTimeSpanNotAssignedTo {
            get => checkBoxNotAssignedTo.IsChecked ?? default;
            set => checkBoxNotAssignedTo.IsChecked = value;
        }

        public DateTime VariableDateTimeDefaultValue {
            get => dateTimePickerDefaultValue.CurrentlySelectedDate;
            set => dateTimePickerDefaultValue.CurrentlySelectedDate = value;
        }

        public bool VariableNotAssigned {
            get => checkBoxNotAssigned.IsChecked ?? default;
            set => checkBoxNotAssigned.IsChecked = value;
        }

        public bool VariableDateTimeNotAssigned {
            get => checkBoxDateTimeNotAssigned.IsChecked ?? default;
            set => checkBoxDateTimeNotAssigned.IsChecked = value;
        }

        public TimeSpan VariableTimeSpanDefaultValueTo {
            get => dateTimePickerDefaultValueTo.CurrentlySelectedDate.TimeOfDay;
            set => dateTimePickerDefaultValueTo.CurrentlySelectedDate = new DateTime(value.Ticks);
        }

        public bool VariableTimeSpanNotAssigned {
            get => checkBoxNotAssignedTo.IsChecked ?? default;
            set => checkBoxNotAssignedTo.IsChecked = value;
        }

        public bool VariableNotAssignedTo {
            get => checkBoxNotAssignedTo.IsChecked ?? default;
            set => checkBoxNotAssignedTo.IsChecked = value;
        }

        public DateTime VariableDateTimeDefaultValueTo {
            get => dateTimePickerDefaultValueTo.CurrentlySelectedDate;
            set => dateTimePickerDefaultValueTo.CurrentlySelectedDate = value;
        }

        public bool VariableAllowUsingAsSqlParameter {
            get => checkBoxAllowUsingAsSqlParameter.IsChecked ?? default;
            set => checkBoxAllowUsingAsSqlParameter.IsChecked = value;
        }

        public bool VariableAllowNullableString {
            // True only when the mode is Nullable (index 1) and the full type read back is string.
            // Setting false does nothing at all, so it never resets an existing nullable mode.
            get => this.comboBoxTypeMode.SelectedIndex == 1 && this.VariableType == typeof(string);
            set {
                if (!value)
                    return;

                // VariableType's setter also writes comboBoxTypeMode, so the mode is set to
                // Nullable after it; the reverse order would let the type setter overwrite index
                // 1.
                this.VariableType = typeof(string);
                this.comboBoxTypeMode.SelectedIndex = 1;
            }
        }

        public StiSelectionMode VariableSelectionMode {
            get {
                // Index 0 is FromVariable, 1 is Nothing and every other index, including -1, is
                // First; the setter leaves the combo unchanged for any other value and then calls
                // CheckStates, because a mode other than FromVariable hides the default-value
                // editors.
                switch (this.comboBoxSelection.SelectedIndex) {
                    case 0:
                        return StiSelectionMode.FromVariable;
                    case 1:
                        return StiSelectionMode.Nothing;
                    default:
                        return StiSelectionMode.First;
                }
            }
            set {
                switch (value) {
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

        public string VariableMask {
            get => textBoxMask.Text;
            set => textBoxMask.Text = value;
        }

        public Image VariableImage {
            get => variableImage;
            set {
                variableImage = value;
                // Null clears the picture; the "drop image here" hint is shown only while there is
                // no image, and the remove button is enabled only while there is one.
                pictureBox.Source = StiWpfControlsImageHelper.GetImageSource(variableImage);
                textBlockDropImageFileHere.Visibility = value != null ? Visibility.Collapsed : Visibility.Visible;
                buttonRemoveImage.IsEnabled = value != null;
            }
        }

        public StiDateTimeType VariableDateTimeType {
            // Index 0 gives DateAndTime, 1 gives Date and every other index gives Time. Unlike
            // most setters here, this one doesn't call CheckStates itself.
            get => comboBoxDateTimeFormat.SelectedIndex == 0
                ? StiDateTimeType.DateAndTime
                : comboBoxDateTimeFormat.SelectedIndex == 1
                    ? StiDateTimeType.Date
                    : StiDateTimeType.Time;
            set {
                if (value == StiDateTimeType.DateAndTime) {
                    this.comboBoxDateTimeFormat.SelectedIndex = 0;
                    return;
                }

                if (value == StiDateTimeType.Date) {
                    this.comboBoxDateTimeFormat.SelectedIndex = 1;
                    return;
                }

                if (value == StiDateTimeType.Time) {
                    this.comboBoxDateTimeFormat.SelectedIndex = 2;
                }
            }
        }

        public StiVariable VariableBindingVariable {
            // Returns the StiVariable kept in the Tag of the selected item, or null when nothing
            // is selected or the selection is not an StiComboBoxItem.
            get => comboBoxBindingValue.SelectedItem is StiComboBoxItem item ? item.Tag as StiVariable : null;
            set {
                if (value == null)
                    this.comboBoxBindingValue.SelectedItem = null;
                else {
                    // Items are matched by reference on Tag; the first match is selected and the
                    // setter returns. When no item holds the variable, the loop ends and the
                    // variable object itself is assigned as SelectedItem, as is null in the null
                    // branch.
                    foreach (StiComboBoxItem item in comboBoxBindingValue.Items) {
                        if (item.Tag == value) {
                            this.comboBoxBindingValue.SelectedItem = item;
                            return;
                        }
                    }
                }
                this.comboBoxBindingValue.SelectedItem = value;
            }
        }

        public Type VariableType {
            get {
                // Index 0 is Value, 1 Nullable, 2 List and 3 Range; with -1 or any other index the
                // mode stays Value, so a cleared mode list gives the base type.
                var typeMode = StiTypeMode.Value;
                switch (comboBoxTypeMode.SelectedIndex) {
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

                // With no type selected the property is null. Otherwise the selected item is cast
                // to ComboBoxItem and its Tag to StiType, so every item in comboBoxType must carry
                // an StiType, as BuildTypes ensures.
                if (this.comboBoxType.SelectedItem == null)
                    return null;

                return StiType.GetTypeFromTypeMode(((StiType)((ComboBoxItem)this.comboBoxType.SelectedItem).Tag).Type, typeMode);
            }
            set {
                StiTypeMode typeMode;
                // The call gives back the base type and, through the out parameter, the mode; the
                // mode picks the mode index, and the base type is compared with each item's
                // StiType.Type.
                var type = StiType.GetTypeModeFromType(value, out typeMode);

                switch (typeMode) {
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

                // Selects the first item whose base type matches; when none matches, the current
                // selection stays.
                foreach (ComboBoxItem item in comboBoxType.Items) {
                    StiType tp = item.Tag as StiType;
                    if (tp.Type != type)
                        continue;

                    item.IsSelected = true;
                    break;
                }
            }
        }

        public StiVariableSortField VariableSortField {
            get {
                var index = comboBoxSortField.SelectedIndex;
                // Only index 0 means Keys; every other index, including -1, means Values.
                return index == 0 ? StiVariableSortField.Keys : StiVariableSortField.Values;
            }
            set {
                // Keys selects index 0 and Values index 1; CheckStates then refreshes the panels.
                switch (value) {
                    case StiVariableSortField.Keys:
                        comboBoxSortField.SelectedIndex = 0;
                        break;
                    case StiVariableSortField.Values:
                        comboBoxSortField.SelectedIndex = 1;
                        break;
                }
                CheckStates();
            }
        }

        public StiVariableEditWindow(StiDesignerControl designerControl, StiReport report, StiVariable variable) {
            // In the XAML designer the constructor stops here, before the report and variable are
            // touched.
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();
            HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryVariables;

            this.Name = StiWindowHelper.GetName(this);
            this.variable = variable;
            // The column headers start as empty strings so the column getters return "" and
            // This_Loaded passes "" to the tree builders until the caller sets a column.
            buttonColumnKeys.Header = string.Empty;
            buttonColumnValues.Header = string.Empty;
            buttonColumnBinding.Header = string.Empty;

            // report and variable must be stored before BuildVariableBinding, which reads both of
            // them.
            this.report = report;
            this.designerControl = designerControl;

            this.DoScaling();
            this.Localize();
            // Localize must run before the SelectedIndex lines below, because it clears and
            // refills the combos those indexes point into; BuildTypes fills the type list that
            // VariableType and CheckStates read.
            this.BuildTypes();
            this.BuildVariableBinding();

            // Starting state: init by Value, date and time format, Items as data source, selection
            // FromVariable and no sorting.
            this.comboBoxInitBy.SelectedIndex = 0;
            this.comboBoxDateTimeFormat.SelectedIndex = 0;
            this.comboBoxDataSource.SelectedIndex = 0;
            this.comboBoxSelection.SelectedIndex = 0;

            this.comboBoxSortDirection.SelectedIndex = 0;
            // The sort field starts at index 1, the Label entry, which VariableSortField reads as
            // Values.
            this.comboBoxSortField.SelectedIndex = 1;

            this.CheckStates();

            // Save Copy is offered only when an existing variable is edited.
            this.buttonSaveCopy.Visibility = variable != null ? Visibility.Visible : Visibility.Collapsed;
        }

        public void Localize() {
            // The '&' characters are removed from the OK and Cancel strings before they are used
            // as button content.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.labelSortBy.Text = StiLocalization.Get("FormBand", "SortBy");
            // Label texts have their ':' removed, so the same localized strings can be used
            // without a trailing colon.
            this.labelDataSource.Text = StiLocalization.Get("PropertyMain", "DataSource").Replace(":", "");
            this.labelItems.Text = StiLocalization.Get("PropertyMain", "Items").Replace(":", "");
            this.labelKeys.Text = StiLocalization.Get("PropertyMain", "Keys").Replace(":", "");
            this.labelLabels.Text = StiLocalization.Get("PropertyMain", "Labels").Replace(":", "");
            this.checkBoxAllowUserValues.Content = StiLocalization.Get("PropertyMain", "AllowUserValues");
            this.checkBoxAllowUsingAsSqlParameter.Content = StiLocalization.Get("PropertyMain", "AllowUsingAsSqlParameter");
            this.checkBoxRememberSelection.Content = StiLocalization.Get("PropertyMain", "RememberSelection");
            this.labelChecked.Text = StiLocalization.Get("PropertyMain", "Checked");
            this.labelSelection.Text = StiLocalization.Get("PropertyMain", "InitialSelection");

            // The order of the Add calls fixes the index meanings that the properties rely on:
            // here 0 is Items and 1 is Columns. Clearing also drops the current selection, so
            // calling Localize again after setup resets these combos.
            this.comboBoxDataSource.Items.Clear();
            this.comboBoxDataSource.Items.Add(StiLocalization.Get("PropertyMain", "Items"));
            this.comboBoxDataSource.Items.Add(StiLocalization.Get("Chart", "DataColumns"));

            // Index order 0 FromVariable, 1 Nothing, 2 First must match VariableSelectionMode.
            this.comboBoxSelection.Items.Clear();
            this.comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeFromVariable"));
            this.comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeNothing"));
            this.comboBoxSelection.Items.Add(StiLocalization.Get("PropertyEnum", "StiSelectionModeFirst"));

            // Index order 0 no sort, 1 ascending, 2 descending must match VariableSortDirection.
            this.comboBoxSortDirection.Items.Clear();
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("FormBand", "NoSort"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("FormBand", "Ascending"));
            this.comboBoxSortDirection.Items.Add(StiLocalization.Get("FormBand", "Descending"));

            // Index 0 is the key and 1 the label, matching VariableSortField's Keys and Values.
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
            this.checkBoxDateTimeNotAssigned.Content = StiLocalization.Get("Report", "NotAssigned");
            this.checkBoxNotAssignedFrom.Content = StiLocalization.Get("Report", "NotAssigned");
            this.checkBoxNotAssignedTo.Content = StiLocalization.Get("Report", "NotAssigned");
            this.checkBoxRequestFromUser.Content = Loc.GetReport("ShowOnParametersPanel");
            this.checkBoxBindingValue.Content = StiLocalization.Get("PropertyMain", "DependentValue");
            this.labelExpressionSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelExpressionSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelValueSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelValueSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            this.labelDateTimeFormat.Text = StiLocalization.Get("FormFormatEditor", "DateTimeFormat").Replace(":", "");
            this.labelMask.Text = StiLocalization.Get("FormFormatEditor", "FormatMask").Replace(":", "");
            this.labelCheckedSample.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            // A fixed sample of Checked expressions, separated by semicolons, that is not
            // localized.
            this.label2.Text = "Data.Field > 5; Data.Field == \"ABC\"; Data.BoolField";
            this.labelVariable.Text = StiLocalization.Get("PropertyMain", "Variable").Replace(":", "");
            this.labelBindingColumn.Text = StiLocalization.Get("PropertyMain", "DependentColumn").Replace(":", "");

            // Index 0 is Value and 1 is Expression, as VariableInitBy expects.
            this.comboBoxInitBy.Items.Clear();
            this.comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            this.comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));

            // This four-entry mode list holds only until a type is chosen;
            // ComboBoxType_SelectionChanged rebuilds it with fewer entries for some types.
            this.comboBoxTypeMode.Items.Clear();
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeList"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));

            // Index order must match VariableDateTimeType: date and time, date, time.
            this.comboBoxDateTimeFormat.Items.Clear();
            this.comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDateAndTime"));
            this.comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeDate"));
            this.comboBoxDateTimeFormat.Items.Add(StiLocalization.Get("PropertyEnum", "StiDateTimeTypeTime"));

            this.buttonEditExpressionChecked.ToolTip = StiLocalization.Get("FormViewer", "Editor");
            this.buttonEditInitByExpression.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            this.buttonEditInitByExpressionFrom.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            this.buttonEditInitByExpressionTo.ToolTip = StiLocalization.Get("FormTitles", "ExpressionEditorForm");
            this.buttonEditInitByValue.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonEditInitByValueFrom.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.buttonEditInitByValueTo.ToolTip = StiLocalization.Get("FormTitles", "TextEditorForm");
            this.textBlockDropImageFileHere.Text = StiLocalization.Get("FormDictionaryDesigner", "TextDropImageHere");
        }

        private void DoScaling() {
            // Puts icon images onto the edit, open and remove buttons; every init-by edit button
            // gets its own image instance.
            this.buttonEditInitByValue.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByValueFrom.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByValueTo.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByExpressionFrom.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByExpressionTo.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditItems.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditExpressionChecked.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonImageOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            this.buttonRemoveImage.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
        }

        /// <summary>
        /// Returns the Tag of every binding item in list order; BuildVariableBinding builds all of
        /// them, so each Tag is a variable and the edited variable is never among them.
        /// </summary>
        public List<StiVariable> GetBindingVariables() {
            List<StiVariable> variables = new List<StiVariable>();
            foreach (StiComboBoxItem item in comboBoxBindingValue.Items) {
                variables.Add(item.Tag as StiVariable);
            }
            return variables;
        }

        public void SetBaseName(string name) {
            // The chained assignment gives the name box, the alias box and baseName the same text.
            this.textBoxVariableName.Text = this.textBoxVariableAlias.Text = this.baseName = name;
        }

        #region Methods
        private void UpdateNameAndAlias(string name) {
            // Example: base name "Variable1" with both boxes untouched, a call with "Variable2"
            // changes both boxes; if the alias was changed to "Total", nothing changes.
            if (this.baseName == this.textBoxVariableName.Text && this.baseName == this.textBoxVariableAlias.Text)
                this.SetBaseName(name);
        }

        private void CheckDefault() {
            // Runs only when initializing by Value and both range boxes are empty, so text the
            // user typed is never overwritten.
            if (this.comboBoxInitBy.SelectedIndex == 0 && this.buttonEditDefaultValueFrom.Text.Length == 0 &&
                this.buttonEditDefaultValueTo.Text.Length == 0) {
                // Only the seven numeric range types get defaults. Example: IntRange with two
                // empty boxes gets "0" in From and "0" in To; string or date ranges stay empty.
                if (this.VariableType == typeof(ByteRange) || this.VariableType == typeof(ShortRange) ||
                    this.VariableType == typeof(IntRange) || this.VariableType == typeof(LongRange) ||
                    this.VariableType == typeof(FloatRange) ||
                    this.VariableType == typeof(DoubleRange) || this.VariableType == typeof(DecimalRange)) {
                    this.buttonEditDefaultValueFrom.Text = "0";
                    this.buttonEditDefaultValueTo.Text = "0";
                }
            }
        }

        internal void CheckStates() {
            // asIt is the StiType of the chosen type item, or null when no type is selected; the
            // panel choices below branch on it.
            var asIt = this.comboBoxType.SelectedItem == null ? null : ((ComboBoxItem)this.comboBoxType.SelectedItem).Tag as StiType;
            // The type mode combo and the settings panel are hidden for object and byte[], and
            // shown when no type is chosen.
            this.comboBoxTypeMode.Visibility = this.panelSettings.Visibility = (asIt == null || (asIt.Type != typeof(object) && asIt.Type != typeof(byte[]))).ToVisibility();
            this.buttonRemoveImage.IsEnabled = this.variableImage != null;

            // Ends up true only when a type is chosen, the variable is shown on the parameters
            // panel and it is not read-only; it drives panelDialogItems further down.
            var showDialogInfoItems = false;
            // With no type chosen every init panel and the dialog detail panels are hidden.
            if (asIt == null) {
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

                showDialogInfoItems = false;

                this.panelSelection.Visibility = Visibility.Collapsed;
            }
            else {
                #region panelInitBy
                // Value and Nullable modes show single-value editors; Range (index 3) shows paired
                // editors; List and -1 show none.
                if (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 1) {
                    // An Image type shows only the image panel and hides the init-by combo;
                    // ButtonOK_Click also forces init by Value for images.
                    if (asIt.Type == typeof(Image)) {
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
                    else if (this.VariableInitBy == StiVariableInitBy.Value) {
                        var isDateTime = asIt.Type == typeof(DateTime) || asIt.Type == typeof(DateTimeOffset) || asIt.Type == typeof(DateTime?) || asIt.Type == typeof(DateTimeOffset?); // can be chosen by Date Picker
                        var isTime = asIt.Type == typeof(TimeSpan) || asIt.Type == typeof(TimeSpan?);
                        // For init by Value, the editor is chosen from the base type: date types
                        // use the picker in DateTime format, TimeSpan uses the same picker in Time
                        // format, bool uses the check box and all other types use the text value
                        // editor.
                        if (isDateTime) {
                            this.dateTimePickerDefaultValue.DateTimeFormat = StiDateTimeFormat.DateTime;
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
                        else if (isTime) {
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
                        else if (asIt.Type == typeof(bool)) {
                            // A bool default value is edited with a single check box, so the text
                            // and date editors are hidden.
                            this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                            this.panelInitByValue.Visibility = Visibility.Collapsed;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Visible;
                            this.panelInitBy.Visibility = Visibility.Visible;

                            this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        } else {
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
                    else {
                        // Init by Expression uses the single expression editor for every non-image
                        // type.
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Visible;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = asIt != null && asIt.Type == typeof(Image) ? Visibility.Collapsed : Visibility.Visible;

                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    }

                    // Using the variable as an SQL parameter is allowed only in Value and Nullable
                    // modes; Range and List disable the box and uncheck it, so an earlier true
                    // value is lost when switching to those modes.
                    this.checkBoxAllowUsingAsSqlParameter.IsEnabled = true;
                }

                else if (this.comboBoxTypeMode.SelectedIndex == 3) {
                    // Range mode shows a pair of editors: two date pickers in DateTime or Time
                    // format, two value boxes or, with init by Expression, two expression boxes.
                    if (this.VariableInitBy == StiVariableInitBy.Value) {
                        var isDateTime = asIt.Type == typeof(DateTime) || asIt.Type == typeof(DateTime?) || asIt.Type == typeof(DateTimeOffset) || asIt.Type == typeof(DateTimeOffset?); // can be chosen by Date Picker
                        var isTime = asIt.Type == typeof(TimeSpan) || asIt.Type == typeof(TimeSpan?);
                        if (isDateTime) {
                            this.dateTimePickerDefaultValueFrom.DateTimeFormat = StiDateTimeFormat.DateTime;
                            this.dateTimePickerDefaultValueTo.DateTimeFormat = StiDateTimeFormat.DateTime;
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
                        else if (isTime) {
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
                        else {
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
                    } else {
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
                    this.checkBoxAllowUsingAsSqlParameter.IsEnabled = false;
                    this.checkBoxAllowUsingAsSqlParameter.IsChecked = false;
                }

                else {
                    // List mode, or no mode, shows no default-value editor and disables the SQL
                    // parameter option.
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
                #endregion panelInitBy

                this.panelBindingValue.Visibility =
                    (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 2)
                        .ToVisibility();

                // The expression parses as (!IsChecked) ?? true, so the Checked controls are
                // enabled when user values are not allowed and also when the box is indeterminate.
                this.labelChecked.IsEnabled = this.treeViewBoxCheckedDataSource.IsEnabled = this.textBoxCheckedExpression.IsEnabled = this.buttonEditExpressionChecked.IsEnabled = !this.checkBoxAllowUserValues.IsChecked ?? true;

                // Uses the full VariableType, mode included, so date lists and date ranges qualify
                // too; an indeterminate read-only box hides the panel because it is compared with
                // false.
                this.panelDialogInfoDateTime.Visibility =
                   (this.checkBoxRequestFromUser.IsChecked == true &&
                     this.checkBoxReadOnly.IsChecked == false &&
                     (this.VariableType == typeof(DateTime) ||
                      this.VariableType == typeof(DateTime?) ||
                      this.VariableType == typeof(DateTimeOffset) ||
                      this.VariableType == typeof(DateTimeOffset?) ||
                      this.VariableType == typeof(DateTimeRange) ||
                      this.VariableType == typeof(DateTimeList))).ToVisibility();

                // The mask options are offered for plain strings, string ranges and string lists,
                // under the same panel and read-only conditions.
                this.panelDialogInfoMask.Visibility =
                    (this.checkBoxRequestFromUser.IsChecked == true &&
                     this.checkBoxReadOnly.IsChecked == false &&
                     (this.VariableType == typeof(string) ||
                      this.VariableType == typeof(StringRange) || 
                      this.VariableType == typeof(StringList))).ToVisibility();

                // Same condition as the block below, kept here so panelDialogItems stays hidden
                // when no type is chosen.
                showDialogInfoItems = (this.checkBoxRequestFromUser.IsChecked == true && this.checkBoxReadOnly.IsChecked == false);
            }

            // Everything in this block applies only to a variable shown on the parameters panel
            // that is not read-only; otherwise the selection, items, columns and binding panels
            // are all hidden.
            if (this.checkBoxRequestFromUser.IsChecked == true && this.checkBoxReadOnly.IsChecked == false) {
                // Initial selection applies only to Value mode; the binding panel needs the
                // dependent box checked, Columns as data source and Value or List mode.
                this.panelSelection.Visibility = (this.comboBoxTypeMode.SelectedIndex == 0).ToVisibility();
                this.panelItems.Visibility = (this.comboBoxDataSource.SelectedIndex == 0 && this.VariableType != typeof(byte[])).ToVisibility();
                this.panelColumns.Visibility = (this.comboBoxDataSource.SelectedIndex == 1).ToVisibility();
                this.panelBindingValue.Visibility = (this.checkBoxBindingValue.IsChecked == true && this.comboBoxDataSource.SelectedIndex == 1 && (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 2)).ToVisibility();

                // With Nothing or First as initial selection the default value is ignored (see
                // IsVariableDefaultValueIgnored), so the value, date and expression editors and
                // the init-by combo are hidden; the bool, image and range panels keep what was set
                // above.
                if (this.panelSelection.Visibility == Visibility.Visible && this.comboBoxSelection.SelectedIndex != 0) {
                    this.panelInitByValue.Visibility = Visibility.Collapsed;
                    this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                    this.panelInitByExpression.Visibility = Visibility.Collapsed;
                    this.panelInitBy.Visibility = Visibility.Collapsed;
                }
            }
            else {
                this.panelSelection.Visibility = Visibility.Collapsed;
                this.panelItems.Visibility = Visibility.Collapsed;
                this.panelColumns.Visibility = Visibility.Collapsed;
                this.panelBindingValue.Visibility = Visibility.Collapsed;
            }

            // Applied after both branches so the no-type case also hides the dialog items panel.
            this.panelDialogItems.Visibility = showDialogInfoItems.ToVisibility();
            // Remember selection is offered in Value and Range modes only.
            this.checkBoxRememberSelection.Visibility = this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 3 ? Visibility.Visible : Visibility.Collapsed;

            // An empty list shows the localized "not assigned" text in brackets.
            if (this.Items == null || this.Items.Count == 0) {
                textBoxItems.Text = $"[{StiLocalization.Get("Report", "NotAssigned")}]";
            }
            else {
                // Items are joined with the current culture's list separator plus a space and
                // formatted with the chosen date and time type. Example: two items whose text is A
                // and B, with ";" as separator, show as "A; B".
                var separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                string str = null;
                foreach (StiDialogInfoItem item in this.Items) {
                    if (str == null)
                        str = item.ToString(this.VariableDateTimeType);
                    else
                        str += separator + " " + item.ToString(this.VariableDateTimeType);
                }
                this.textBoxItems.Text = str;
            }

            //sample
            if (asIt != null) {
                // The sample text depends only on the base type name, so it is refreshed on every
                // state check.
                ChangeSampleText(asIt.Name);
            }
        }

        private void BuildTypes() {
            // One item per base type; its Tag holds the StiType that VariableType and CheckStates
            // read back.
            this.comboBoxType.Items.Clear();
            var types = StiType.GetBaseTypes();
            foreach (StiType tp in types) {
                var item = new StiComboBoxItem() { Tag = tp, Content = GetItemContent(tp) };

                this.comboBoxType.Items.Add(item);
            }
        }

        private void BuildVariableBinding() {
            foreach (StiVariable var in this.report.Dictionary.Variables) {
                // Skips the edited variable, category entries and any variable whose binding
                // already points at the edited one, so a variable that depends on this one can't
                // be offered as its binding.
                if (var.Equals(this.variable) || var.IsCategory || (var.DialogInfo != null && var.DialogInfo.BindingVariable != null && var.DialogInfo.BindingVariable.Equals(this.variable)))
                    continue;

                var item = new StiComboBoxItem() { Tag = var, Content = var.Name };
                this.comboBoxBindingValue.Items.Add(item);
            }
        }

        private static object GetItemContent(StiType tp) {
            var type = tp.Type;
            // The panel ignores hit tests, so clicks on the icon or text reach the combo item
            // instead.
            var pnl = new StackPanel() { IsHitTestVisible = false, Orientation = Orientation.Horizontal };

            System.Windows.Controls.Image img;
            // The icon is chosen by base type: float and double, decimal, the date and time types,
            // bool, the eight integer types, Image and char; all other types, string included, get
            // the string icon.
            if (type == typeof(float) || type == typeof(double))
                img = StiControlsWpfImages.Dictionary.VariableFloat().ToImage();

            else if (type == typeof(decimal))
                img = StiControlsWpfImages.Dictionary.VariableDecimal().ToImage();

            else if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTimeOffset))
                img = StiControlsWpfImages.Dictionary.VariableDateTime().ToImage();

            else if (type == typeof(bool))
                img = StiControlsWpfImages.Dictionary.VariableBool().ToImage();

            else if (type == typeof(sbyte) || type == typeof(byte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint) ||
                type == typeof(long) || type == typeof(ulong))
                img = StiControlsWpfImages.Dictionary.VariableInt().ToImage();

            else if (type == typeof(Image))
                img = StiControlsWpfImages.Dictionary.VariableImage().ToImage();

            else if (type == typeof(char))
                img = StiControlsWpfImages.Dictionary.VariableChar().ToImage();

            else
                img = StiControlsWpfImages.Dictionary.VariableString().ToImage();

            // The type name is placed right of the icon with a small left margin.
            var text = new TextBlock { Text = tp.Name, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6d, 0d, 0d, 0d) };
            pnl.Children.Add(img);
            pnl.Children.Add(text);
            return pnl;
        }
        #endregion

        #region Variables types handling code
        private void ChangeSampleText(string variableCategory) {

            // The comparison is exact and case-sensitive on the type name; every type other than
            // char and guid gets the general expression sample.
            if (variableCategory == "char") {
                this.valueSample.Text = "A, B, C, 1, #";
            }

            else if (variableCategory == "guid") {
                this.valueSample.Text = "MyGuid, 745EC4E6-27F6-4B...";
            }
            else {
                this.valueSample.Text = "Data.Field+1; Var+Var2; float.Parse(MyVar); 'My Str'";
            }
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Escape is marked handled so it goes no further, and the window closes without
            // setting DialogResult.
            if (e.Key != Key.Escape)
                return;

            e.Handled = true;
            Close();
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Shared by the keys, values and binding trees; the sender must be an StiTreeView
            // whose Tag is the drop-down button that This_Loaded stored there.
            var treeView = sender as StiTreeView;
            var item = treeView.SelectedItem as StiTreeViewItem;
            if (item != null) {
                // Any node that is not a data column writes the "no column" placeholder, so
                // picking a data source or category clears the column.
                string columnName = StiCloudDataBuilderEx.NoColumn;
                if (item.Tag is StiDataColumn) {
                    columnName = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(item);
                }

                // Unchecking the drop-down button closes its list after the header is set.
                var dropDownButton = treeView.Tag as DropDownButton;
                dropDownButton.Header = columnName;
                dropDownButton.IsChecked = false;
            }
        }

        private void ButtonEditExpressionChecked_Click(object sender, RoutedEventArgs e) {
            // The window hides while the expression editor is open; the closed callback brings it
            // back with ShowDialog. The Checked expression uses the expression editor mode, while
            // the init-by editors use the code mode.
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxCheckedExpression.Text,
                StiCodeEditorMode.EditorExpression, null, this.ButtonEditExpression_WindowClosed, null, Visibility.Collapsed);
        }

        private void ButtonEditExpression_WindowClosed(object sender, EventArgs e) {
            // The sender must be the text editor window; its text is copied only when it was
            // accepted.
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.textBoxCheckedExpression.Text = editor.TextValue;
            }
            // ShowDialog runs on cancel as well, so this window always comes back after the editor
            // closes.
            ShowDialog();
        }

        private void ComboBoxSelectionMode_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            this.CheckStates();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e) {
            // Checks run in order name, alias, type; the first empty field gets the localized
            // "required" message and focus, and the dialog stays open.
            if (this.textBoxVariableName.Text.Length == 0) {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                error.Visibility = Visibility.Visible;
                textBoxVariableName.Focus();
                return;
            }
            if (this.textBoxVariableAlias.Text.Length == 0) {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                error.Visibility = Visibility.Visible;
                textBoxVariableAlias.Focus();
                return;
            }

            if (this.comboBoxType.Text.Length == 0) {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                error.Visibility = Visibility.Visible;
                comboBoxType.Focus();
                return;
            }

            // Images have no expression path, so the init mode is forced to Value before closing.
            if (this.VariableType == typeof(Image)) {
                this.comboBoxInitBy.SelectedIndex = 0;
            }

            error.Visibility = Visibility.Collapsed;
            // The designer's report is marked modified before the dialog closes with a true
            // result.
            if (designerControl.Report != null) {
                designerControl.Report.IsModified = true;
            }
            this.DialogResult = true;
        }

        private void TextBoxVariableName_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            // Stores the name as it was when editing started, for the alias check on focus loss.
            this.oldValue = this.textBoxVariableName.Text;
        }
        private void TextBoxVariableName_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            // Example: name and alias both "Var1", name changed to "Total", so the alias becomes
            // "Total"; had the alias been "Amount", it stays.
            if (this.oldValue == this.textBoxVariableAlias.Text) {
                this.textBoxVariableAlias.Text = this.textBoxVariableName.Text;
            }
        }

        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Clearing the mode list resets its selection to -1, so the old index is kept here.
            var idx = this.comboBoxTypeMode.SelectedIndex;
            this.comboBoxTypeMode.Items.Clear();
            // Unsigned types and sbyte get Value, Nullable and Range; DateOnly and TimeOnly get
            // Value and Nullable; Image gets Value only; every other type gets all four modes.
            if (this.VariableType == typeof(sbyte) || this.VariableType == typeof(ushort) ||
                this.VariableType == typeof(uint) || this.VariableType == typeof(ulong)) {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));
            }
            else if (this.VariableType == typeof(DateOnly) || this.VariableType == typeof(TimeOnly)) {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
            }
            else if (this.VariableType == typeof(Image)) {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
            }
            else {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeList"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));
            }

            // With the list cleared VariableType is the base type, so the check runs on the type
            // that the saved mode gives it (bool has a list but no range). The index saved in idx
            // is put back just below.
            if (idx is 2 or 3) {
                var idxType = StiType.GetTypeFromTypeMode(this.VariableType, idx == 2 ? StiTypeMode.List : StiTypeMode.Range);
                if (idxType == typeof(bool) || idxType == typeof(ulong) ||
                    idxType == typeof(uint) || idxType == typeof(ushort) ||
                    idxType == typeof(sbyte) || idxType == typeof(Image) || idxType == typeof(object)) {
                    idx = 0;
                }

                this.CheckDefault();
            }

            // Restores the mode the user had before the list was rebuilt; a saved List or Range
            // that the new type lacks went back to Value above. A saved 3 can still go past the end
            // of a shorter list.
            if (idx >= 0 && this.comboBoxTypeMode.Items.Count > 0) {
                this.comboBoxTypeMode.SelectedIndex = idx;
            }

            // Object types can't be requested from the user: the box is cleared and disabled under
            // lockTypeChanging, since its handler would otherwise switch the type back to string.
            if (this.VariableType == typeof(object) || this.VariableType == typeof(object[])) {
                this.lockTypeChanging = true;
                this.checkBoxRequestFromUser.IsChecked = false;
                this.checkBoxRequestFromUser.IsEnabled = false;
                this.lockTypeChanging = false;
            }
            else {
                this.checkBoxRequestFromUser.IsEnabled = true;
            }

            // After loading, any type change drops the items entered for the previous type.
            if (!this.lockRemoveItems && this.Items != null) {
                this.Items.Clear();
            }

            this.CheckStates();
        }

        private void PanelImage_MouseDown(object sender, MouseButtonEventArgs e) {
            // Only a double click on the image panel opens the file dialog; null is passed as the
            // event arguments.
            if (e.ClickCount != 2)
                return;

            this.ButtonImageOpen_Click(sender, null);
        }

        private void ButtonRemoveImage_Click(object sender, RoutedEventArgs e) {
            this.textBlockDropImageFileHere.Visibility = Visibility.Visible;
            VariableImage = null;
        }

        private void ButtonImageOpen_Click(object sender, RoutedEventArgs e) {
            try {
                // Uses the Windows Forms file dialog, disposed by the using block, with an image
                // filter first and an all-files entry second.
                using (var dialog = new System.Windows.Forms.OpenFileDialog()) {
                    dialog.Filter = @"Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                    dialog.RestoreDirectory = true;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        // The image is loaded with the sizes 100, 100, while dropped files use
                        // 200, 200.
                        VariableImage = StiImageHelper.FromFile(dialog.FileName, 100, 100);
                    }
                }
            }
            catch (Exception ex) {
                // Any failure while picking or loading is shown through the exception provider and
                // doesn't leave the handler.
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }

        private void CheckBoxDateTimeNotAssigned_CheckedChanged(object sender, RoutedEventArgs e) {
            // The picker stays enabled only while the box is explicitly unchecked; an
            // indeterminate state disables it as well.
            this.dateTimePickerDefaultValue.IsEnabled = this.checkBoxDateTimeNotAssigned.IsChecked == false;
        }

        private void CbReadOnly_CheckedChanged(object sender, RoutedEventArgs e) {
            // Read-only disables the request-from-user box and unchecks it; clearing read-only
            // enables it again but doesn't check it back.
            this.checkBoxRequestFromUser.IsEnabled = !this.checkBoxReadOnly.IsChecked.GetValueOrDefault();
            if (this.checkBoxReadOnly.IsChecked ?? false)
                this.checkBoxRequestFromUser.IsChecked = false;

            this.CheckStates();
        }

        private void ComboBoxInitBy_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            this.CheckStates();
        }

        private void ButtonEditInitByExpression_Click(object sender, RoutedEventArgs e) {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxInitByExpression.Text,
                StiCodeEditorMode.EditorCode, null, this.EditInitByExpression_WindowClosed, null, Visibility.Collapsed);
        }

        private void EditInitByExpression_WindowClosed(object sender, EventArgs e) {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.textBoxInitByExpression.Text = editor.TextValue;
            }
            ShowDialog();
        }

        private void ComboBoxTypeMode_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The check reads VariableType with the new mode already selected.
            if (this.comboBoxTypeMode.SelectedIndex is 1 or 2 or 3) {
                // Types that have no Nullable, List or Range form here are switched to long, and
                // CheckDefault then fills "0" into empty numeric range bounds.
                if (this.VariableType == typeof(bool) ||
                    this.VariableType == typeof(ulong) || this.VariableType == typeof(uint) ||
                    this.VariableType == typeof(ushort) || this.VariableType == typeof(sbyte) ||
                    this.VariableType == typeof(Image) || this.VariableType == typeof(object)) {
                    this.VariableType = typeof(long); //in most cases is OK
                }

                CheckDefault();
            }

            if (this.VariableType == typeof(object) || this.VariableType == typeof(object[]))
                this.checkBoxRequestFromUser.IsChecked = false;

            // After loading, Items is cleared only when crossing into or out of Range. Example: 0
            // to 3 clears, 3 to 1 clears, 0 to 2 keeps the items.
            if (!this.lockRemoveItems && this.prevIndex != this.comboBoxTypeMode.SelectedIndex) {
                if (this.prevIndex != 3 && this.comboBoxTypeMode.SelectedIndex == 3)
                    this.Items.Clear();

                if (this.prevIndex == 3 && this.comboBoxTypeMode.SelectedIndex != 3)
                    this.Items.Clear();
            }

            // Range mode only works with Items as data source, so Columns is undone and the combo
            // is locked; other modes unlock it.
            if (this.comboBoxTypeMode.SelectedIndex == 3) {
                this.comboBoxDataSource.SelectedIndex = 0;
                this.comboBoxDataSource.IsEnabled = false;
            }
            else {
                this.comboBoxDataSource.IsEnabled = true;
            }

            this.CheckStates();
            // prevIndex is updated last, so the comparison above always sees the mode that was
            // selected before this change.
            this.prevIndex = this.comboBoxTypeMode.SelectedIndex;
        }

        private void ButtonEditInitByExpressionFrom_Click(object sender, RoutedEventArgs e) {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxInitByExpressionFrom.Text,
                StiCodeEditorMode.EditorCode, null, this.TextBoxInitByExpressionFrom_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxInitByExpressionFrom_WindowClosed(object sender, EventArgs e) {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.textBoxInitByExpressionFrom.Text = editor.TextValue;
            }
            ShowDialog();
        }

        private void ButtonEditInitByExpressionTo_Click(object sender, RoutedEventArgs e) {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.textBoxInitByExpressionTo.Text,
                StiCodeEditorMode.EditorCode, null, this.TextBoxInitByExpressionTo_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxInitByExpressionTo_WindowClosed(object sender, EventArgs e) {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.textBoxInitByExpressionTo.Text = editor.TextValue;
            }
            ShowDialog();
        }

        private void CheckBoxNotAssignedFrom_CheckedChanged(object sender, RoutedEventArgs e) {
            this.dateTimePickerDefaultValueFrom.IsEnabled = this.checkBoxNotAssignedFrom.IsChecked == false;
        }

        private void CheckBoxNotAssignedTo_CheckedChanged(object sender, RoutedEventArgs e) {
            this.dateTimePickerDefaultValueTo.IsEnabled = this.checkBoxNotAssignedTo.IsChecked == false;
        }

        private void ButtonEditInitByValue_Click(object sender, RoutedEventArgs e) {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditDefaultValue.Text,
                StiCodeEditorMode.EditorCode, null, this.TextBoxDefaultValue_WindowClosed, null, Visibility.Collapsed);
        }

        private void CheckBoxNotAssigned_CheckedChanged(object sender, RoutedEventArgs e) {
            // Marking the value as not assigned switches to Nullable mode, disables the value box
            // and empties it; unchecking enables the box again but restores neither text nor mode.
            if (this.checkBoxNotAssigned.IsChecked ?? false)
                this.comboBoxTypeMode.SelectedIndex = 1;

            this.buttonEditDefaultValue.IsEnabled = this.checkBoxNotAssigned.IsChecked == false;
            if (this.checkBoxNotAssigned.IsChecked ?? false)
                this.buttonEditDefaultValue.Text = "";
        }

        private void TextBoxDefaultValue_WindowClosed(object sender, EventArgs e) {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.buttonEditDefaultValue.Text = editor.TextValue;
            }
            ShowDialog();
        }

        private void ButtonEditInitByValueFrom_Click(object sender, RoutedEventArgs e) {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditDefaultValueFrom.Text,
                StiCodeEditorMode.EditorCode, null, this.TextBoxDefaultValueFrom_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxDefaultValueFrom_WindowClosed(object sender, EventArgs e) {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.buttonEditDefaultValueFrom.Text = editor.TextValue;
            }
            ShowDialog();
        }

        private void ButtonEditInitByValueTo_Click(object sender, RoutedEventArgs e) {
            this.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, this.buttonEditDefaultValueTo.Text,
                StiCodeEditorMode.EditorCode, null, this.TextBoxDefaultValueTo_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxDefaultValueTo_WindowClosed(object sender, EventArgs e) {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult) {
                this.buttonEditDefaultValueTo.Text = editor.TextValue;
            }
            ShowDialog();
        }

        private void CheckBoxRequestFromUser_CheckedChanged(object sender, RoutedEventArgs e) {
            // Returns while ComboBoxType_SelectionChanged is unchecking the box for an object
            // type.
            if (this.lockTypeChanging) {
                return;
            }

            // Every time this runs, allow-user-values is turned on, whatever the new check state.
            this.checkBoxAllowUserValues.IsChecked = true;
            // Object types can't be requested, so they are turned into string here.
            if (this.VariableType == typeof(object) || this.VariableType == typeof(object[])) {
                this.VariableType = typeof(string);
            }

            this.CheckStates();
        }

        private void ComboBoxDataSource_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Marked handled so the routed SelectionChanged doesn't bubble on to an enclosing
            // selector.
            e.Handled = true;

            // Columns can't be combined with Range mode, so the choice falls back to Items.
            if (this.comboBoxDataSource.SelectedIndex == 1 && this.comboBoxTypeMode.SelectedIndex == 3) {
                this.comboBoxDataSource.SelectedIndex = 0;
            }

            this.CheckStates();
        }

        private void ButtonEditItems_Click(object sender, RoutedEventArgs e) {
            // The editor gets the current Items list, the full type, this window and the
            // allow-user-values flag, and is owned by the designer's root window.
            var vieItemEditor = new StiDialogInfoItemsEditor(this.designerControl, this.Items, this.VariableType, 
                this, this.checkBoxAllowUserValues.IsChecked.GetValueOrDefault()) {
                Owner = designerControl.Parameters.GetRootWindow()
            };
            if (vieItemEditor.ShowDialog()==true) {
                // Only an accepted editor replaces the list, and it is replaced by a new reference
                // rather than edited in place.
                this.Items = vieItemEditor.GetItems();
                this.CheckStates();
            }
        }

        private void ComboBoxDateTimeFormat_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            this.CheckStates();
        }

        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e) {
            // Same closing path as OK but without its checks, with the flag set so the caller
            // saves a copy.
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }

        private void CheckBoxBindingValue_Click(object sender, RoutedEventArgs e) {
            this.CheckStates();
        }

        private void This_Loaded(object sender, RoutedEventArgs e) {
            // Unsubscribes itself so this setup runs once even if Loaded is raised again.
            Loaded -= this.This_Loaded;

            // Each column tree's Tag points to its drop-down button, which
            // TreeView_MouseDoubleClick writes the picked column into.
            treeViewColumnKeys.Tag = this.buttonColumnKeys;
            treeViewColumnValues.Tag = this.buttonColumnValues;
            treeViewColumnBinding.Tag = this.buttonColumnBinding;

            var builder = new StiCloudDataBuilderEx();

            // The trees are built from the report with the headers the caller set before loading,
            // passed as the current column.
            builder.BuildTreeView(report, treeViewColumnKeys, this.buttonColumnKeys.Header.ToString());
            builder.BuildTreeView(report, treeViewColumnValues, this.buttonColumnValues.Header.ToString());
            builder.BuildTreeView(report, treeViewColumnBinding, this.buttonColumnBinding.Header.ToString());
            treeViewColumnKeys.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            treeViewColumnValues.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            treeViewColumnBinding.MouseDoubleClick += this.TreeView_MouseDoubleClick;
            treeViewColumnKeys.InitSelectionElementsOnRightButton();
            treeViewColumnValues.InitSelectionElementsOnRightButton();
            treeViewColumnBinding.InitSelectionElementsOnRightButton();

            // From here on, type and type mode changes may clear Items; values set before loading
            // stay.
            this.lockRemoveItems = false;

            this.CheckStates();
            this.textBoxVariableName.Focus();
        }

        private void CheckBoxAllowUserValues_CheckedChanged(object sender, EventArgs e) {
           // Same rule as in CheckStates: the Checked controls are enabled unless
           // allow-user-values is explicitly checked.
           this.labelChecked.IsEnabled = this.treeViewBoxCheckedDataSource.IsEnabled = this.textBoxCheckedExpression.IsEnabled = this.buttonEditExpressionChecked.IsEnabled = !this.checkBoxAllowUserValues.IsChecked ?? true;
        }

        private void TreeViewBoxCheckedDataSource_Opened(object sender, RoutedEventArgs e) {
            // Unsubscribes on the first opening, so the data source tree is built once, when it is
            // first needed.
            this.treeViewBoxCheckedDataSource.Opened -= this.TreeViewBoxCheckedDataSource_Opened;
            this.treeViewDataSources.Items.Clear();

            // A "not assigned" node always comes first and is selected unless a matching data
            // source is selected below.
            var itemNotAssigned = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NotAssigned, StiControlsWpfImages.Dictionary.Close().ToImage()) };
            this.treeViewDataSources.Items.Add(itemNotAssigned);
            itemNotAssigned.IsSelected = true;

            // The data sources root is added only when the dictionary has at least one data
            // source.
            var dataSources = report.Dictionary.DataSources;
            if (dataSources.Count > 0) {
                var itemDataSources = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"), StiControlsWpfImages.Dictionary.DataSources().ToImage()), IsExpanded = true };
                this.treeViewDataSources.Items.Add(itemDataSources);

                foreach (StiDataSource dataSource in dataSources) {

                    var itemDataSource = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(dataSource.ToString(), StiControlsWpfImages.Dictionary.DataSource().ToImage()), Tag = dataSource };

                    var categoryName = dataSource.GetCategoryName();

                    StiTreeViewItem itemCategorySource = null;
                    // Category nodes are found by their text, so data sources with the same
                    // category name share one node; a missing category gets a new expanded node.
                    foreach (StiTreeViewItem itemCategory in itemDataSources.Items) {
                        if (itemCategory.GetTextFromNode() != categoryName)
                            continue;

                        itemCategorySource = itemCategory;
                        break;
                    }

                    if (itemCategorySource == null) {
                        itemCategorySource = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(categoryName, StiControlsWpfImages.Dictionary.Database().ToImage()), IsExpanded = true };
                        itemDataSources.Items.Add(itemCategorySource);
                    }

                    itemCategorySource.Items.Add(itemDataSource);

                    // The node of the data source already chosen is selected and scrolled into
                    // view.
                    if (dataSource == selectedDataSource) {
                        itemDataSource.IsSelected = true;
                        itemDataSource.BringIntoView();
                    }
                }
            }

            // Hooked up only once, together with the one-time tree build.
            this.treeViewDataSources.MouseDoubleClick += TreeViewDataSources_MouseDoubleClick;
        }

        private void TreeViewDataSources_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // The popup closes before the selection is read, also when nothing is selected.
            this.treeViewBoxCheckedDataSource.ClosePopup();

            var item = this.treeViewDataSources.SelectedItem as StiTreeViewItem;
            if (item == null)
                return;

            // A data source node sets both the field and the header.
            if (item.Tag is StiDataSource) {
                this.selectedDataSource = item.Tag as StiDataSource;
                this.treeViewBoxCheckedDataSource.Header = this.selectedDataSource.Name;
            }
            else {
                // Any other node clears the choice and sets the header to null, which the
                // VariableCheckedColumn getter also reads as no column.
                this.selectedDataSource = null;
                this.treeViewBoxCheckedDataSource.Header = null;
            }
        }

        private void GroupBoxFiles_PreviewDrop(object sender, DragEventArgs e) {
            // Handled at once so the drop isn't processed further, even when the data holds no
            // files.
            e.Handled = true;

            if (e.Data == null)
                return;

            // Only file drops with at least one path are used.
            if (!(e.Data.GetData(DataFormats.FileDrop) is string[] files) || files.Length == 0) 
                return;

            // Each non-null path is typed by its lower-case extension and only image files are
            // loaded; with several images, the last one loaded becomes the variable image.
            foreach (var file in files.Where(f => f != null)) {
                var ext = Path.GetExtension(file)?.ToLowerInvariant();
                var resourceType = StiResourceTypeHelper.GetTypeFromExtension(ext);
                switch (resourceType) {
                    case StiResourceType.Image:
                        // The image is loaded with the sizes 200, 200.
                        this.VariableImage = StiImageHelper.TryFromFile(file, 200, 200);
                        break;
                }
            }
        }

        private void GroupBoxFiles_PreviewDragOver(object sender, DragEventArgs e) {
            // Starts with no effect and is marked handled; a drag that carries at least one file
            // path gets the link effect.
            e.Effects = DragDropEffects.None;

            e.Handled = true;
            if (e.Data == null)
                return;

            if (!(e.Data.GetData(DataFormats.FileDrop) is string[] files) || files.Length == 0)
                return;

            // The extension is not checked here, so non-image files also show the link cursor and
            // are then ignored on drop.
            e.Effects = DragDropEffects.Link;
        }

        private void ComboBoxSortDirection_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The sort field matters only when a direction is chosen, so it is disabled while "no
            // sort" is selected.
            this.comboBoxSortField.IsEnabled = comboBoxSortDirection.SelectedIndex != 0;
        }
        #endregion
    }
}
