#pragma warning disable 0169

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Import;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Editors;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Exceptions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Check;
using Size = System.Windows.Size;
using MessageBox = System.Windows.MessageBox;
using Image = System.Drawing.Image;
using Window = System.Windows.Window;
using Stimulsoft.Report.Helpers;
using System.ComponentModel;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiVariableV2EditWindow.xaml
    /// </summary>
    public sealed partial class StiVariableV2EditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Name most recently applied by `SetBaseName`. `UpdateNameAndAlias` compares the name and
        /// alias boxes against it to decide whether the user has typed over the generated name.
        /// </summary>
        private string baseName;
        /// <summary>
        /// Text of the name box captured when that box gains keyboard focus. When focus leaves, the
        /// alias is overwritten with the new name only if the alias still equals this captured
        /// value, so an alias the user customised is left alone.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Stays true from construction until `This_Loaded`. While it is true, changing the type or
        /// type mode does not clear `Items`, so values a caller assigns before the window appears
        /// are not wiped by the selection handlers those assignments trigger.
        /// </summary>
        private bool lockRemoveItems = true;

        /// <summary>
        /// The localized true and false texts serve as the bool combo's items (added in `Localize`)
        /// and also as the comparison key in `VariableBoolDefaultValue`. Matching is by string, so
        /// the same field values must be used in both places.
        /// </summary>
        private string locTrue = Loc.GetEnum("boolTrue");
        private string locFalse = Loc.GetEnum("boolFalse");
        /// <summary>
        /// Set only around the programmatic uncheck of the request-from-user box in
        /// `ComboBoxType_SelectionChanged`. It makes `CheckBoxRequestFromUser_CheckedChanged` and
        /// `CheckBoxAllowUserValues_CheckedChanged` return early, so that uncheck does not force
        /// allow-user-values on or switch an object type to string.
        /// </summary>
        private bool lockTypeChanging;

        /// <summary>
        /// The variable being edited, or null when a new one is created. The constructor shows Save
        /// Copy only when it is non-null, and `GetBindingVariables` uses it to leave the variable
        /// itself out of the binding candidates.
        /// </summary>
        private StiVariable variable;
        /// <summary>
        /// Backing store for `VariableImage`. `CheckStates` also reads it to enable or disable the
        /// remove-image button.
        /// </summary>
        private Image variableImage;
        /// <summary>
        /// Type mode index as of the end of the last `ComboBoxTypeMode_SelectionChanged`, starting
        /// at -1. That handler compares against it to tell when the mode enters or leaves index 3
        /// (Range), which clears `Items`.
        /// </summary>
        private int prevIndex = -1;

        /// <summary>
        /// Dialog items shown in the items summary. `ButtonEditItems_Click` replaces the whole list
        /// with the editor's result, and once the window is loaded the list is cleared when the
        /// type changes or when the mode moves into or out of Range.
        /// </summary>
        internal List<StiDialogInfoItem> Items = new List<StiDialogInfoItem>();
        #endregion

        #region Properties
        /// <summary>
        /// Keys column for column-based item initialization. When it is not blank,
        /// `GetColumnsInitializationItems` lists it as a "Keys:" line, with a sort suffix when the
        /// sort field is Key.
        /// </summary>
        public string VariableKeysColumn { get; set; } = "";

        /// <summary>
        /// Values column for column-based items. When it is not blank it is listed as a "Labels:"
        /// line, with a sort suffix when the sort field is Value.
        /// </summary>
        public string VariableValuesColumn { get; set; } = "";

        /// <summary>
        /// Filter expression for column-based items. It is listed only when it is not blank.
        /// </summary>
        public string VariableFilterExpression { get; set; } = "";

        /// <summary>
        /// `GetColumnsInitializationItems` splits this at its first ';': the text before it is
        /// looked up as a data source name in the report dictionary, and the text after it is
        /// treated as the column name.
        /// </summary>
        public string VariableCheckedColumn { get; set; } = "";

        /// <summary>
        /// Column used together with `VariableBindingVariable`. The dependent-value line appears in
        /// the summary only when both are set.
        /// </summary>
        public string VariableBindingColumn { get; set; } = "";

        /// <summary>
        /// Starts as an empty settings object. `ButtonEditValidation_Click` replaces it with the
        /// editor's result, and `RefreshValidationInfo` turns it into the one-line summary.
        /// </summary>
        public StiValidationSettings VariableValidationSettings { get; set; } = new StiValidationSettings();
        #endregion

        /// <summary>
        /// Order matters here. `Localize` fills the item lists of the init-by, bool, type-mode and
        /// date-format combos, and the selected indexes are set only after that; setting an index
        /// on an empty combo would select nothing. `BuildTypes` fills the type combo before
        /// `CheckStates` runs.
        /// </summary>
        public StiVariableV2EditWindow(StiDesignerControl designerControl, StiReport report, StiVariable variable)
        {
            this.InitializeComponent();
            // In the XAML designer's preview the constructor stops here, before anything that
            // needs the report, images or localization, so only the layout is shown.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = (System.Windows.Media.ImageSource)StiDesignerIconHelper.Get();
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryVariables;
            this.Name = StiWindowHelper.GetName(this);

            this.variable = variable;
            this.Report = report;
            this.DesignerControl = designerControl;

            // All three date pickers start at the current moment, so a newly created variable has
            // a concrete date in each of them.
            this.dateTimePickerDefaultValue.CurrentlySelectedDate = DateTime.Now;
            this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = DateTime.Now;
            this.dateTimePickerDefaultValueTo.CurrentlySelectedDate = DateTime.Now;

            DoScaling();
            Localize();
            BuildTypes();

            // Index 0 of init-by is Value, index 0 of the date-time format is DateAndTime, and
            // index 1 of the bool combo is the false text, following the item order that
            // `Localize` uses.
            this.comboBoxInitBy.SelectedIndex = 0;
            this.comboBoxDateTimeFormat.SelectedIndex = 0;
            this.comboBoxBoolDefaultValue.SelectedIndex = 1;

            // No type is selected yet at this point, so `CheckStates` takes its null-type branch
            // and collapses every init panel until a type is chosen.
            CheckStates();

            // Save Copy appears only when an existing variable is edited. A new variable has
            // nothing to copy.
            this.buttonSaveCopy.Visibility = variable != null
                ? Visibility.Visible
                : Visibility.Collapsed;

            ApplyStyle();
        }

        #region Properties
        /// <summary>
        /// These three checks select which format list `RefreshTimeFormat` loads into the
        /// time-format combo. They compare against both the plain and the nullable form, so Value
        /// mode and Nullable mode behave the same.
        /// </summary>
        private bool IsTimeOnly => VariableType == typeof(TimeOnly) || VariableType == typeof(TimeOnly?);
        private bool IsTimeSpan => VariableType == typeof(TimeSpan) || VariableType == typeof(TimeSpan?);
        private bool IsDateOnly => VariableType == typeof(DateOnly) || VariableType == typeof(DateOnly?);

        private string NoColumn => $"[{Loc.Get("Report", "No")}]";

        public StiReport Report { get; set; }

        public StiDesignerControl DesignerControl { get; set; }

        internal StiComboBox ComboBoxTypeMode => this.comboBoxTypeMode;

        internal StiComboBox ComboBoxTimeFormat => this.comboBoxTimeFormat;

        /// <summary>
        /// True when the variable is shown on the parameters panel with a selection mode other than
        /// None. In that case the three default-value getters return "" whatever the text boxes
        /// hold. For example, with request-from-user checked and selection mode `None`, the typed
        /// default is returned as is.
        /// </summary>
        public bool IsVariableDefaultValueIgnored
        {
            get
            {
                return VariableRequestFromUser && VariableSelectionMode != StiSelectionMode.None;
            }
        }

        /// <summary>
        /// Set only by `ButtonSaveCopy_Click`, just before it closes the window with `DialogResult`
        /// true. Closing through OK leaves it false, which is how a caller can tell a copy from an
        /// ordinary save.
        /// </summary>
        public bool CopyModeActivated { get; private set; }
        
        public bool VariableReadOnly
        {
            get
            {
                return this.checkBoxReadOnly.IsChecked == true;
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

        public StiItemsInitializationType VariableDataSourceInitializationType { get; set; }

        public StiVariableSortDirection VariableSortDirection { get; set; }

        public bool VariableBindingValue { get; set; }

        public bool VariableAllowUserValues
        {
            get
            {
                return this.checkBoxAllowUserValues.IsChecked == true;
            }
            set
            {
                this.checkBoxAllowUserValues.IsChecked = value;
            }
        }

        public bool VariableRememberSelection
        {
            get
            {
                return this.checkBoxRememberSelection.IsChecked == true;
            }
            set
            {
                this.checkBoxRememberSelection.IsChecked = value;
            }
        }

        public bool VariableRequestFromUser
        {
            get
            {
                return this.checkBoxRequestFromUser.IsChecked == true;
            }
            set
            {
                this.checkBoxRequestFromUser.IsChecked = value;
            }
        }

        /// <summary>
        /// Reads the mode by comparing the selected item's text with the localized mode names, not
        /// by position, so it still gives Range on the three-item list built for sbyte, ushort,
        /// uint and ulong, where Range sits at index 2. If nothing matches, including when nothing
        /// is selected, it returns Value.
        /// </summary>
        internal StiTypeMode VariableTypeMode
        {
            get
            {
                if (this.comboBoxTypeMode.SelectedItem as string == LocTypeModeNullableValue)
                    return StiTypeMode.NullableValue;

                if (this.comboBoxTypeMode.SelectedItem as string == LocTypeModeList)
                    return StiTypeMode.List;

                if (this.comboBoxTypeMode.SelectedItem as string == LocTypeModeRange)
                    return StiTypeMode.Range;

                return StiTypeMode.Value;
            }
            // Selects the mode by its localized text. This relies on `Loc.GetEnum` returning the
            // same strings that were added as items from the PropertyEnum localization group.
            set
            {
                switch (value)
                {
                    case StiTypeMode.NullableValue:
                        this.comboBoxTypeMode.SelectedItem = LocTypeModeNullableValue;
                        break;

                    case StiTypeMode.List:
                        this.comboBoxTypeMode.SelectedItem = LocTypeModeList;
                        break;

                    case StiTypeMode.Range:
                        this.comboBoxTypeMode.SelectedItem = LocTypeModeRange;
                        break;

                    default:
                        this.comboBoxTypeMode.SelectedItem = LocTypeModeValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Index 0 means Value and any other index, including -1, means Expression. The setter
        /// calls `CheckStates` at once, so the value and expression panels swap as soon as the
        /// property is assigned.
        /// </summary>
        public StiVariableInitBy VariableInitBy
        {
            get
            {
                if (this.comboBoxInitBy.SelectedIndex != 0) return StiVariableInitBy.Expression;

                return StiVariableInitBy.Value;
            }
            set
            {
                this.comboBoxInitBy.SelectedIndex = value != StiVariableInitBy.Value ? 1 : 0;
                CheckStates();
            }
        }

        /// <summary>
        /// Lets other code lock the request-from-user box. `CbReadOnly_CheckedChanged` and
        /// `ComboBoxType_SelectionChanged` also change the same `IsEnabled` flag.
        /// </summary>
        internal bool VariableRequestFromUserEnabled
        {
            get { return this.checkBoxRequestFromUser.IsEnabled; }
            set { this.checkBoxRequestFromUser.IsEnabled = value; }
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
        /// `VariableNotAssignedFrom` and `VariableTimeSpanNotAssignedFrom` both wrap
        /// `checkBoxNotAssignedFrom`, so setting either one changes the other. The To pair below
        /// shares `checkBoxNotAssignedTo` in the same way.
        /// </summary>
        public bool VariableNotAssignedFrom
        {
            get
            {
                return this.checkBoxNotAssignedFrom.IsChecked == true;
            }
            set
            {
                this.checkBoxNotAssignedFrom.IsChecked = value;
            }
        }

        /// <summary>
        /// Same picker value whether the variable is a date range or another date-based type. The
        /// constructor seeds it with the current time.
        /// </summary>
        public DateTime VariableDateTimeDefaultValueFrom
        {
            get
            {
                return this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate;
            }
            set
            {
               this.dateTimePickerDefaultValueFrom.CurrentlySelectedDate = value;
            }
        }

        public bool VariableTimeSpanNotAssignedFrom
        {
            get
            {
                return this.checkBoxNotAssignedFrom.IsChecked == true;
            }
            set
            {
                this.checkBoxNotAssignedFrom.IsChecked = value;
            }
        }

        public TimeSpan VariableTimeSpanDefaultValueFrom
        {
            get
            {
                return this.timeSpanPickerDefaultValueFrom.Value;
            }
            set
            {
                this.timeSpanPickerDefaultValueFrom.Value = value;
            }
        }

        /// <summary>
        /// The getter goes through `IsVariableDefaultValueIgnored` and returns "" when the
        /// parameters panel supplies the value. The setter always writes the text box.
        /// </summary>
        public string VariableDefaultValue
        {
            get
            {
                return IsVariableDefaultValueIgnored
                    ? ""
                    : this.buttonEditDefaultValue.Text;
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
                return IsVariableDefaultValueIgnored
                    ? ""
                    : this.buttonEditDefaultValueTo.Text;
            }
            set
            {
                this.buttonEditDefaultValueTo.Text = value;
            }
        }

        /// <summary>
        /// Same ignore rule as `VariableDefaultValue`, applied to the range's lower bound.
        /// </summary>
        public string VariableDefaultValueFrom
        {
            get
            {
                return this.IsVariableDefaultValueIgnored
                    ? ""
                    : this.buttonEditDefaultValueFrom.Text;
            }
            set
            {
                this.buttonEditDefaultValueFrom.Text = value;
            }
        }

        /// <summary>
        /// True only when the selected item's text equals the localized true text. After
        /// `CheckBoxBoolNotAssigned_CheckedChanged` blanks the combo, nothing matches, so this
        /// reads false.
        /// </summary>
        public bool VariableBoolDefaultValue
        {
            get
            {
                return this.comboBoxBoolDefaultValue.SelectedItem as string == this.locTrue;
            }
            set
            {
                this.comboBoxBoolDefaultValue.SelectedItem = value ? this.locTrue : this.locFalse;
            }
        }

        public TimeSpan VariableTimeSpanDefaultValue
        {
            get
            {
                return this.timeSpanPickerDefaultValue.Value;
            }
            set
            {
                this.timeSpanPickerDefaultValue.Value = value;
            }
        }

        public bool VariableTimeSpanNotAssignedTo
        {
            get
            {
                return this.checkBoxNotAssignedTo.IsChecked == true;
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
                return this.dateTimePickerDefaultValue.CurrentlySelectedDate;
            }
            set
            {
                this.dateTimePickerDefaultValue.CurrentlySelectedDate = value;
            }
        }

        /// <summary>
        /// Wraps the not-assigned box of the plain value editor. Checking that box also forces the
        /// mode index to 1 and clears the default text; see `CheckBoxNotAssigned_CheckedChanged`.
        /// </summary>
        public bool VariableNotAssigned
        {
            get
            {
                return this.checkBoxNotAssigned.IsChecked == true;
            }
            set
            {
                this.checkBoxNotAssigned.IsChecked = value;
            }
        }

        public bool VariableBoolNotAssigned
        {
            get
            {
                return this.checkBoxBoolNotAssigned.IsChecked == true;
            }
            set
            {
                this.checkBoxBoolNotAssigned.IsChecked = value;
            }
        }

        public bool VariableDateTimeNotAssigned
        {
            get
            {
                return this.checkBoxDateTimeNotAssigned.IsChecked == true;
            }
            set
            {
                this.checkBoxDateTimeNotAssigned.IsChecked = value;
            }
        }

        public TimeSpan VariableTimeSpanDefaultValueTo
        {
            get
            {
                return this.timeSpanPickerDefaultValueTo.Value;
            }
            set
            {
                this.timeSpanPickerDefaultValueTo.Value = value;
            }
        }

        public bool VariableTimeSpanNotAssigned
        {
            get
            {
                return this.checkBoxTimeSpanNotAssigned.IsChecked == true;
            }
            set
            {
                this.checkBoxTimeSpanNotAssigned.IsChecked = value;
            }
        }

        public bool VariableNotAssignedTo
        {
            get
            {
                return  this.checkBoxNotAssignedTo.IsChecked == true;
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
                return this.dateTimePickerDefaultValueTo.CurrentlySelectedDate;
            }
            set
            {
                this.dateTimePickerDefaultValueTo.CurrentlySelectedDate = value;
            }
        }

        public bool VariableAllowUsingAsSqlParameter
        {
            get
            {
                return this.checkBoxAllowUsingAsSqlParameter.IsChecked == true;
            }
            set
            {
                this.checkBoxAllowUsingAsSqlParameter.IsChecked = value;
            }
        }

        /// <summary>
        /// True only for a string type whose mode combo sits at index 1 (Nullable). The setter acts
        /// only on true: it selects the string type through `VariableType`, which also resets the
        /// mode to Value, and then moves the mode to index 1. Assigning false changes nothing.
        /// </summary>
        public bool VariableAllowNullableString
        {
            get
            {
                return this.comboBoxTypeMode.SelectedIndex == 1 && VariableType == typeof(string);
            }
            set
            {
                if (value)
                {
                    this.VariableType = typeof(string);
                    this.comboBoxTypeMode.SelectedIndex = 1;
                }
            }
        }

        public StiSelectionMode VariableSelectionMode { get; set; }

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
        /// Setting the image updates the preview, hides the drop hint when an image is present,
        /// shows it again on null, and enables the remove button only when there is an image to
        /// remove.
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
                this.pictureBox.Source = StiWpfControlsImageHelper.GetImageSource(this.variableImage);
                this.textBlockDropImageFileHere.Visibility = this.variableImage != null
                    ? Visibility.Collapsed
                    : Visibility.Visible;

                this.buttonRemoveImage.IsEnabled = this.variableImage != null;
            }
        }

        /// <summary>
        /// Combo index 0 is DateAndTime, 1 is Date, and anything else, including -1, is Time,
        /// matching the item order added in `Localize`. The setter ignores values other than these
        /// three.
        /// </summary>
        public StiDateTimeType VariableDateTimeType
        {
            get
            {
                if (this.comboBoxDateTimeFormat.SelectedIndex == 0) return StiDateTimeType.DateAndTime;

                if (this.comboBoxDateTimeFormat.SelectedIndex == 1) return StiDateTimeType.Date;

                return StiDateTimeType.Time;
            }
            set
            {
                if (value == StiDateTimeType.DateAndTime)
                {
                    this.comboBoxDateTimeFormat.SelectedIndex = 0;
                }
                else if (value == StiDateTimeType.Date)
                {
                    this.comboBoxDateTimeFormat.SelectedIndex = 1;
                }
                else if (value == StiDateTimeType.Time)
                {
                    this.comboBoxDateTimeFormat.SelectedIndex = 2;
                }
            }
        }

        public StiVariable VariableBindingVariable
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the full type from two controls: the `StiType` stored in the selected type item's
        /// `Tag` supplies the base type, and the mode combo's index supplies the mode. Indexes 0 to
        /// 3 map positionally to Value, Nullable, List and Range, and any other index counts as
        /// Value. With no type item selected the result is null, which the many `VariableType ==`
        /// checks then treat as matching nothing.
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

                if (this.comboBoxType.SelectedItem == null) return null;

                return StiType.GetTypeFromTypeMode(((StiType)((ComboBoxItem)this.comboBoxType.SelectedItem).Tag).Type, typeMode);
            }
            // Splits the incoming type into its base type and its mode, selects the mode index
            // first and then the matching type item. Selecting the type item raises
            // `ComboBoxType_SelectionChanged`, which saves the mode index it finds and restores it
            // after rebuilding the mode list. That is why the mode must already be set at that
            // point. When no item's base type matches, the type selection stays as it was.
            set
            {
                Type tp = StiType.GetTypeModeFromType(value, out StiTypeMode tm);

                switch (tm)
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

                foreach (ComboBoxItem comboBoxItem in this.comboBoxType.Items)
                {
                    var tg = comboBoxItem.Tag as StiType;
                    if (tg.Type == tp)
                    {
                        comboBoxItem.IsSelected = true;
                        break;
                    }
                }
            }
        }

        public StiVariableSortField VariableSortField { get; set; }

        /// <summary>
        /// `RefreshTimeFormat` runs first so the combo holds the format list that fits the current
        /// type before the value is selected in it. The getter returns null when nothing is
        /// selected or the selection is not a string.
        /// </summary>
        public string TimeFormatString
        {
            get
            {
                return this.comboBoxTimeFormat.SelectedItem as string;
            }
            set
            {
                RefreshTimeFormat();
                this.comboBoxTimeFormat.SelectedItem = value;
            }
        }

        public string VariableTimeFormat
        {
            get
            {
                return this.TimeFormatString;
            }
            set
            {
                this.TimeFormatString = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Localized mode names used only for the text comparisons in `VariableTypeMode`. They are
        /// fetched again on every access rather than cached.
        /// </summary>
        private string LocTypeModeValue => Loc.GetEnum("StiTypeModeValue");
        private string LocTypeModeNullableValue => Loc.GetEnum("StiTypeModeNullableValue");
        private string LocTypeModeList => Loc.GetEnum("StiTypeModeList");
        private string LocTypeModeRange => Loc.GetEnum("StiTypeModeRange");

        /// <summary>
        /// Sets all captions and rebuilds the fixed combo item lists. Clearing an item list drops
        /// its selection, so callers set the selected indexes after this runs. The mode list built
        /// here has all four entries; `ComboBoxType_SelectionChanged` later narrows it for each
        /// type.
        /// </summary>
        public void Localize()
        {
            // Removing '&' strips access-key markers from the button captions, and the
            // `Replace(":", "")` calls below strip trailing colons from the label captions.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");

            this.labelItems.Text = StiLocalization.Get("PropertyMain", "Items").Replace(":", "");
            this.labelValidation.Text = StiLocalization.Get("PropertyMain", "Validation").Replace(":", "");

            this.checkBoxAllowUserValues.Content = StiLocalization.Get("PropertyMain", "AllowUserValues");
            this.checkBoxAllowUsingAsSqlParameter.Content = StiLocalization.Get("PropertyMain", "AllowUsingAsSqlParameter");
            this.checkBoxRememberSelection.Content = StiLocalization.Get("PropertyMain", "RememberSelection");
            this.buttonEditItems.Content = StiLocalization.Get("MainMenu", "menuEdit").Replace("&", string.Empty);
            this.buttonEditItems.ToolTip = StiLocalization.Get("FormViewer", "Editor");
            this.buttonEditValidation.Content = StiLocalization.Get("MainMenu", "menuEdit").Replace("&", string.Empty);
            this.buttonEditValidation.ToolTip = StiLocalization.Get("FormViewer", "Editor");
            this.labelImage.Text = StiLocalization.Get("PropertyMain", "Image").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelDescription.Text = StiLocalization.Get("PropertyMain", "Description").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");

            this.checkBoxBoolNotAssigned.Content = StiLocalization.Get("Report", "NotAssigned");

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

            this.labelExpressionSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            // The three sample placeholders share one caption here. `ChangeSampleText` later
            // replaces it with type-specific tips.
            this.lblPlaceholder.Content = this.lblPlaceholderFrom.Content = this.lblPlaceholderTo.Content = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");
            // The expression placeholder shows the first two binding-expression tips, joined with
            // ", ".
            this.expressionPlaceholder.Content = String.Join(", ", StiExpressionTipHelper.Get(StiExpressionTip.Binding).Take(2));
            this.textBoxItemsPlaceholder.Content = $"[{StiLocalization.Get("Report", "NotAssigned")}]";
            this.textBoxValidationPlaceholder.Content = $"[{StiLocalization.Get("Report", "NotAssigned")}]";

            this.labelValueSampleRange.Text = StiLocalization.Get("FormFormatEditor", "Sample").Replace(":", "");

            this.labelDateTimeFormat.Text = StiLocalization.Get("FormFormatEditor", "DateTimeFormat").Replace(":", "");

            this.labelTimeFormat.Text = StiLocalization.GetCleaned("FormFormatEditor", "TimeFormat");

            this.labelMask.Text = StiLocalization.Get("FormFormatEditor", "FormatMask").Replace(":", "");

            // The order is significant: index 0 is Value and index 1 is Expression, which is what
            // `VariableInitBy` and the constructor's `SelectedIndex = 0` rely on.
            this.comboBoxInitBy.Items.Clear();
            this.comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            this.comboBoxInitBy.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));


            // True is added before False, so index 1 selects False. Both the constructor and the
            // bool not-assigned handler use index 1 to mean false.
            this.comboBoxBoolDefaultValue.Items.Clear();
            this.comboBoxBoolDefaultValue.Items.Add(this.locTrue);
            this.comboBoxBoolDefaultValue.Items.Add(this.locFalse);

            // The positions here are the ones the `VariableType` getter and setter map to Value,
            // Nullable, List and Range.
            this.comboBoxTypeMode.Items.Clear();
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeList"));
            this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));

            // The positions match `VariableDateTimeType`: 0 is DateAndTime, 1 is Date, 2 is Time.
            // `ComboBoxTypeMode_SelectionChanged` picks among them by index.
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

            // Caption texts for the four mask presets. `LabelMask_MouseDown` maps each label to
            // its mask pattern.
            this.labelMaskNumeric.Text = Loc.GetEnum("StiFilterDataTypeNumeric");
            this.labelMaskZipCode.Text = Loc.Get("Components", "StiZipCode");
            this.labelMaskSSN.Text = "SSN";
            this.labelMaskCurrency.Text = Loc.Get("FormFormatEditor", "Currency");

            this.labelDefaultTimeSpanValue.Text = StiLocalization.Get("PropertyMain", "Value");
        }

        /// <summary>
        /// All placeholder labels and the two summary borders share the theme's input foreground
        /// brush.
        /// </summary>
        private void ApplyStyle()
        {
            this.textBoxItemsPlaceholder.Foreground = this.textBoxValidationPlaceholder.Foreground = this.expressionPlaceholder.Foreground =
                this.lblPlaceholder.Foreground = this.lblPlaceholderFrom.Foreground = this.lblPlaceholderTo.Foreground =
                    StiUX.InputForeground.ToWpfBrush();

            this.itemsControlBorder.BorderBrush = this.validationControlBorder.BorderBrush =
                    StiUX.InputForeground.ToWpfBrush();
        }

        /// <summary>
        /// Button icons are assigned in code. Each button gets the result of its own `ToImage()`
        /// call instead of one shared element, because a WPF element can appear in only one place
        /// in the visual tree.
        /// </summary>
        private void DoScaling()
        {
            this.buttonEditInitByValue.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByValueFrom.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByValueTo.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();

            this.buttonEditInitByExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByExpressionFrom.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditInitByExpressionTo.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();

            this.buttonEditItems.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            this.buttonEditValidation.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();

            this.buttonImageOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            this.buttonRemoveImage.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
        }

        /// <summary>
        /// Candidates for a dependent-variable binding: dictionary variables that are not
        /// categories, are not the edited variable, and are not already bound to the edited
        /// variable, which avoids a two-variable cycle. For example, if A is bound to B and B is
        /// being edited, A is left out. When a new variable is being created the edited variable is
        /// null, so only categories are filtered out.
        /// </summary>
        public List<StiVariable> GetBindingVariables()
        {
            return this.Report.Dictionary.Variables.ToList().
                Where(v => !v.IsCategory && !v.Equals(this.variable)).
                Where(v => v?.DialogInfo?.BindingVariable == null || !v.DialogInfo.BindingVariable.Equals(this.variable)).
                ToList();
        }

        /// <summary>
        /// The three `TimeSpan` pickers are read before their format is switched to the selected
        /// time format and written back afterwards, so each picker ends up with the same `TimeSpan`
        /// it held before the switch. The date pickers' custom format is then rebuilt, because it
        /// also depends on the time format.
        /// </summary>
        internal void RefreshTimeEditors()
        {
            var timeOffsetValue = this.timeSpanPickerDefaultValue.Value;
            var timeOffsetValueFrom = this.timeSpanPickerDefaultValueFrom.Value;
            var timeOffsetValueTo = this.timeSpanPickerDefaultValueTo.Value;
            this.timeSpanPickerDefaultValueFrom.Format = this.timeSpanPickerDefaultValueTo.Format
                = this.timeSpanPickerDefaultValue.Format = StiTimeFormatHelper.ConvertStringToTimeFormat(this.TimeFormatString);
            this.timeSpanPickerDefaultValue.Value = timeOffsetValue;
            this.timeSpanPickerDefaultValueFrom.Value = timeOffsetValueFrom;
            this.timeSpanPickerDefaultValueTo.Value = timeOffsetValueTo;

            RefreshDateTimeCustomFormat();
        }

        /// <summary>
        /// Applies the format string from `GetVariableDateTimeFormat` for the current date-time
        /// type to all three date pickers.
        /// </summary>
        internal void RefreshDateTimeCustomFormat()
        {
            var customDateFormat = GetVariableDateTimeFormat(this.VariableDateTimeType);
            this.dateTimePickerDefaultValueFrom.CustomFormat = this.dateTimePickerDefaultValueTo.CustomFormat
                = this.dateTimePickerDefaultValue.CustomFormat = customDateFormat;

            // force text to be updated in case it didn't change since only the format has been changed
            var tb1 = this.dateTimePickerDefaultValue.Template.FindName("PART_TextBox", this.dateTimePickerDefaultValue) as TextBox;
            // `FindName` returns null when the template has not been applied yet, and the
            // null-conditional calls then skip that picker instead of failing.
            tb1?.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();

            var tb2 = this.dateTimePickerDefaultValueFrom.Template.FindName("PART_TextBox", this.dateTimePickerDefaultValueFrom) as TextBox;
            tb2?.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();

            var tb3 = this.dateTimePickerDefaultValueTo.Template.FindName("PART_TextBox", this.dateTimePickerDefaultValueTo) as TextBox;
            tb3?.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
        }

        /// <summary>
        /// Builds the picker format string. Date always gives "dd.MM.yyyy". Time gives the selected
        /// time format, or the days-to-milliseconds format when none is selected. DateAndTime
        /// gives, for example, "dd.MM.yyyy, HH:mm" for a selected "HH:mm", and "dd.MM.yyyy,
        /// HH:mm:ss" when the selection is blank. The date part is fixed and does not follow the
        /// current culture.
        /// </summary>
        string GetVariableDateTimeFormat(StiDateTimeType type)
        {
            switch (type)
            {
                case StiDateTimeType.Date:
                    return "dd.MM.yyyy";

                case StiDateTimeType.Time:
                    if (!string.IsNullOrWhiteSpace(this.TimeFormatString))
                        return $"{this.TimeFormatString}";
                    else
                        return StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
            }

            if (!string.IsNullOrWhiteSpace(this.TimeFormatString))
                return $"dd.MM.yyyy, {this.TimeFormatString}";
            else
                return "dd.MM.yyyy, HH:mm:ss";
        }

        /// <summary>
        /// Writes one value into the field, the name box and the alias box, so all three start out
        /// equal. That equality is what `UpdateNameAndAlias` later tests.
        /// </summary>
        public void SetBaseName(string name)
        {
            this.baseName = this.textBoxVariableName.Text = this.textBoxVariableAlias.Text = name;
        }

        /// <summary>
        /// Replaces the name and alias only while both still equal the previous base name. For
        /// example, with base "Variable1" and the alias edited to "Total", a call does nothing, so
        /// the user's edit survives.
        /// </summary>
        internal void UpdateNameAndAlias(string name)
        {
            if (this.baseName != this.textBoxVariableName.Text ||
                this.baseName != this.textBoxVariableAlias.Text) return;
            
            SetBaseName(name);
        }

        /// <summary>
        /// Builds the read-only validation summary. Required is listed in every mode and
        /// MaxSelectedItems only in List mode. Min and max, pattern and expression are listed only
        /// in Value mode, so Nullable and Range variables show at most "Required".
        /// </summary>
        internal void RefreshValidationInfo()
        {
            var validationParts = new List<string>();
            var settings = VariableValidationSettings;
            // Null or empty settings skip every part, which leaves the summary "" and the
            // placeholder visible.
            if (settings != null && !settings.IsEmpty)
            {
                if (settings.Required)
                    validationParts.Add(Loc.GetMain("Required"));

                // A limit of 0 or less means no limit, and the limit is listed only for list
                // variables.
                if (settings.MaxSelectedItems > 0 && VariableTypeMode == StiTypeMode.List)
                    validationParts.Add($"{Loc.GetMain("MaxSelectedItems")}: {settings.MaxSelectedItems}");

                if (VariableTypeMode == StiTypeMode.Value)
                {
                    // Both bounds set gives "Range: min - max", only a minimum gives the Min
                    // label, and only a maximum gives the Max label. Each bound passes through
                    // `ConvertRangeValue` so dates appear in the variable's own format.
                    if (!string.IsNullOrEmpty(settings.Min) || !string.IsNullOrEmpty(settings.Max))
                    {
                        if (!string.IsNullOrEmpty(settings.Min) && !string.IsNullOrEmpty(settings.Max))
                            validationParts.Add($"{Loc.GetMain("Range")}: {ConvertRangeValue(settings.Min)} - {ConvertRangeValue(settings.Max)}");

                        else if (!string.IsNullOrEmpty(settings.Min))
                            validationParts.Add(Loc.GetEnum("StiDateTimeStepAggregationMin") + ": " + ConvertRangeValue(settings.Min));
                    
                        else
                            validationParts.Add(Loc.GetEnum("StiDateTimeStepAggregationMax") + ": " + ConvertRangeValue(settings.Max));
                    }

                    if (settings.PatternType != StiValidationPatternType.NotUsed)
                    {
                        // The pattern kind appears by its enum name, not localized. A RegEx
                        // pattern with an empty expression also falls through to "Format: RegEx".
                        var locPattern = settings.PatternType.ToString();
                        if (settings.PatternType == StiValidationPatternType.RegEx && !string.IsNullOrEmpty(settings.PatternRegex))
                            validationParts.Add(Loc.GetMain("Pattern") + ": " + settings.PatternRegex);
                        else
                            validationParts.Add(Loc.GetMain("Format") + ": " + locPattern);
                    }

                    if (!string.IsNullOrEmpty(settings.Expression))
                        validationParts.Add(Loc.GetMain("Expression") + ": " + settings.Expression);
                }
            }

            // For example, Required plus a 1 to 10 range gives "Required, Range: 1 - 10". No parts
            // give "".
            var validationSummary = validationParts.Count > 0
                ? string.Join(", ", validationParts)
                : string.Empty;

            textBoxValidation.Text = validationSummary;
            // `Hidden` rather than `Collapsed` keeps the placeholder's layout space, so the
            // summary box does not shift when text appears.
            textBoxValidationPlaceholder.Visibility = string.IsNullOrWhiteSpace(validationSummary)
                ? Visibility.Visible
                : Visibility.Hidden;
        }

        /// <summary>
        /// Formats a stored validation bound for display. Empty text, text containing braces (taken
        /// as an expression) and any bound of a non-date type are returned unchanged. A date bound
        /// that cannot be parsed becomes "", so it drops out of the summary. Otherwise the bound is
        /// formatted by the date-time type; for DateAndTime this is the date, the culture's
        /// separator, a space, then the time.
        /// </summary>
        private string ConvertRangeValue(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Contains("{") || value.Contains("}"))
                return value;

            if (!StiValidationHelper.IsDateTimeType(VariableType)) 
                return value;

            var date = StiValidationHelper.ConvertValidationDateFromString(value);

            if (date == null) 
                return string.Empty;

            var dateFormat = StiTimeFormatHelper.GetDateFormat();
            var timeFormat = StiTimeFormatHelper.ConvertTimeFormatToLocal(this.VariableTimeFormat);
            var dateTimeSeparator = StiTimeFormatHelper.GetSeparator();

            switch (this.VariableDateTimeType)
            {
                case StiDateTimeType.DateAndTime:
                    return $"{date.Value.ToString(dateFormat)}{dateTimeSeparator} {date.Value.ToString(timeFormat)}";

                case StiDateTimeType.Date:
                    return date.Value.ToString(dateFormat);

                case StiDateTimeType.Time:
                    return date.Value.ToString(timeFormat);
            }

            return value;
        }

        /// <summary>
        /// Seeds "0" into both range bounds, only for numeric range types initialized by Value and
        /// only when both bounds are empty. If either bound already has text, neither is touched.
        /// This gives a freshly chosen numeric range a usable default.
        /// </summary>
        private void CheckDefault()
        {
            if (this.comboBoxInitBy.SelectedIndex == 0 &&
                this.buttonEditDefaultValueFrom.Text.Length == 0 && this.buttonEditDefaultValueTo.Text.Length == 0)
            {
                if (VariableType == typeof(ByteRange) || VariableType == typeof(ShortRange) ||
                    VariableType == typeof(IntRange) || VariableType == typeof(LongRange) ||
                    VariableType == typeof(FloatRange) || VariableType == typeof(DoubleRange) ||
                    VariableType == typeof(DecimalRange))
                {
                    this.buttonEditDefaultValueFrom.Text = "0";
                    this.buttonEditDefaultValueTo.Text = "0";
                }
            }
        }

        /// <summary>
        /// Recomputes the whole layout from the current control values. It must run after any
        /// change to type, mode, init-by, request-from-user, read-only, allow-user-values or the
        /// items settings, otherwise the panels stay arranged for the old state. It also refreshes
        /// the items and validation summaries and the sample placeholders.
        /// </summary>
        internal void CheckStates()
        {
            // The base `StiType` of the selected type item, or null when no type is selected.
            var tp = this.comboBoxType.SelectedItem == null ? null : ((ComboBoxItem) this.comboBoxType.SelectedItem).Tag as StiType;

            // Read as "no type selected, or a type other than object and byte[]". The settings
            // panel and the mode combo therefore vanish only for object and byte[].
            this.panelSettings.Visibility = this.comboBoxTypeMode.Visibility =
                (tp == null || tp.Type != typeof(object) && tp.Type != typeof(byte[])).ToVisibility();

            this.buttonRemoveImage.IsEnabled = this.variableImage != null;

            // For date and time types the time-format combo is given its matching list before any
            // format string is derived from it further down.
            if (VariableType == typeof(TimeSpan) || VariableType == typeof(TimeSpan?) ||
                VariableType == typeof(DateTime) || VariableType == typeof(DateTime?) ||
                VariableType == typeof(DateOnly) || VariableType == typeof(DateOnly?) ||
                VariableType == typeof(DateTimeOffset) || VariableType == typeof(DateTimeOffset?) ||
                VariableType == typeof(DateTimeList) || VariableType == typeof(DateTimeRange) ||
                VariableType == typeof(TimeOnly) || VariableType == typeof(TimeOnly?))
            {
                RefreshTimeFormat();
            }

            // `changeLock` ends up as the visibility of `panelDialogItems`, and
            // `showRememberSelection` as the visibility of the remember-selection box.
            var changeLock = false;
            var showRememberSelection = false;
            // CheckState for standard or nullable ////////////////////
            if (tp == null)
            {
                // With no type selected, every init and dialog-info panel is collapsed and the
                // method goes on to the shared blocks below.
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
                this.panelDialogInfoTime.Visibility = Visibility.Collapsed;
                this.panelDialogInfoMask.Visibility = Visibility.Collapsed;
                this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
            }

            else
            {
                // Positional check for the Value (0) and Nullable (1) modes. On every narrowed
                // mode list these two positions keep the same meaning.
                if (this.comboBoxTypeMode.SelectedIndex == 0 || this.comboBoxTypeMode.SelectedIndex == 1)
                {
                    // An image variable shows only the image picker. The init-by selector is
                    // hidden, so an image cannot be switched to an expression here, and
                    // `ButtonOK_Click` also forces init-by back to Value.
                    if (tp.Type == typeof(Image))
                    {
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Visible;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Collapsed;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                        this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                    }
                    else if (VariableInitBy == StiVariableInitBy.Value)
                    {
                        // The date-time family here includes `DateOnly` and `TimeOnly`, so these
                        // types are edited with the date picker and its custom format rather than
                        // the `TimeSpan` editor.
                        var isDateTime = tp.Type == typeof(DateTime) || tp.Type == typeof(DateTimeOffset) ||
                                         tp.Type == typeof(DateOnly) || tp.Type == typeof(DateTime?) ||
                                         tp.Type == typeof(DateTimeOffset?) || tp.Type == typeof(DateOnly?) ||
                                         tp.Type == typeof(TimeOnly) || tp.Type == typeof(TimeOnly?);

                        var isTimeSpan = tp.Type == typeof(TimeSpan) || tp.Type == typeof(TimeSpan?);

                        if (isDateTime)
                        {
                            // The pickers switch to a custom format first, then
                            // `RefreshDateTimeCustomFormat` supplies the pattern for the current
                            // date-time type, so the text shows only date, only time, or both.
                            this.dateTimePickerDefaultValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                            this.dateTimePickerDefaultValueFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                            this.dateTimePickerDefaultValueTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                            RefreshDateTimeCustomFormat();

                            this.panelInitByDateTime.Visibility = Visibility.Visible;

                            this.panelInitByValue.Visibility = Visibility.Collapsed;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Collapsed;
                            this.panelInitBy.Visibility = Visibility.Visible;
                            this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                        }

                        else if (isTimeSpan)
                        {
                            this.dateTimePickerDefaultValue.DateTimeFormat = StiDateTimeFormat.Time;

                            this.panelInitByDateTime.Visibility = Visibility.Collapsed;

                            this.panelInitByValue.Visibility = Visibility.Collapsed;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Collapsed;
                            this.panelInitBy.Visibility = Visibility.Visible;
                            this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpan.Visibility = Visibility.Visible;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                        }

                        else if (tp.Type == typeof(bool))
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
                            this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                        }

                        else
                        {
                            this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                            this.panelInitByValue.Visibility = Visibility.Visible;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Collapsed;
                            this.panelInitBy.Visibility = Visibility.Visible;
                            this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                        }
                    }

                    else
                    {
                        // Expression init shows a single expression box whatever the type, because
                        // the expression is evaluated later rather than parsed here.
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Visible;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;

                        if (tp?.Type == typeof(Image))
                            this.panelInitBy.Visibility = Visibility.Collapsed;
                        else
                            this.panelInitBy.Visibility = Visibility.Visible;

                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                        this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                    }

                    // Only the Value and Nullable modes may be marked as a SQL parameter.
                    this.checkBoxAllowUsingAsSqlParameter.IsEnabled = true;
                }

                // CheckState for range ////////////////////////////////
                else if (this.comboBoxTypeMode.SelectedIndex == 3)
                {
                    // Range mode picks a pair of editors by the same type families: date pickers,
                    // `TimeSpan` pickers, or from/to text boxes. Expression init uses the from/to
                    // expression boxes.
                    if (VariableInitBy == StiVariableInitBy.Value)
                    {
                        var isDateTime = tp.Type == typeof(DateTime) || tp.Type == typeof(DateTime?) ||
                                         tp.Type == typeof(DateTimeOffset) || tp.Type == typeof(DateTimeOffset?) ||
                                         tp.Type == typeof(DateOnly) || tp.Type == typeof(DateOnly?) ||
                                         tp.Type == typeof(TimeOnly) || tp.Type == typeof(TimeOnly?);

                        var isTimeSpan = tp.Type == typeof(TimeSpan) || tp.Type == typeof(TimeSpan?);

                        if (isDateTime)
                        {
                            this.dateTimePickerDefaultValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                            this.dateTimePickerDefaultValueFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                            this.dateTimePickerDefaultValueTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                            RefreshDateTimeCustomFormat();

                            this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                            this.panelInitByValue.Visibility = Visibility.Collapsed;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Collapsed;
                            this.panelInitBy.Visibility = Visibility.Visible;
                            this.panelInitByDateTimeRange.Visibility = Visibility.Visible;
                            this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                        }
                        else if (isTimeSpan)
                        {
                            this.dateTimePickerDefaultValueFrom.DateTimeFormat = StiDateTimeFormat.Time;
                            this.dateTimePickerDefaultValueTo.DateTimeFormat = StiDateTimeFormat.Time;

                            this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                            this.panelInitByValue.Visibility = Visibility.Collapsed;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Collapsed;
                            this.panelInitBy.Visibility = Visibility.Visible;
                            this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Visible;
                            this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                            this.panelInitByValue.Visibility = Visibility.Collapsed;
                            this.panelInitByExpression.Visibility = Visibility.Collapsed;
                            this.panelInitByImage.Visibility = Visibility.Collapsed;
                            this.panelInitByBool.Visibility = Visibility.Collapsed;
                            this.panelInitBy.Visibility = Visibility.Visible;
                            this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                            this.panelInitByValueRange.Visibility = Visibility.Visible;
                            this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                            this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                        }
                    }

                    else
                    {
                        this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                        this.panelInitByValue.Visibility = Visibility.Collapsed;
                        this.panelInitByExpression.Visibility = Visibility.Collapsed;
                        this.panelInitByImage.Visibility = Visibility.Collapsed;
                        this.panelInitByBool.Visibility = Visibility.Collapsed;
                        this.panelInitBy.Visibility = Visibility.Visible;
                        this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                        this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                        this.panelInitByExpressionRange.Visibility = Visibility.Visible;
                        this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                        this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;
                    }

                    // Range variables cannot be SQL parameters, so the box is also unchecked and a
                    // previously set flag does not survive a switch into Range.
                    this.checkBoxAllowUsingAsSqlParameter.IsEnabled = false;
                    this.checkBoxAllowUsingAsSqlParameter.IsChecked = false;
                }

                // CheckState for list /////////////////////////////////
                else
                {
                    // Any other mode index, List or -1 when nothing is selected, hides every init
                    // panel, because list values come from the items editor and not from a default
                    // here.
                    this.panelInitByDateTime.Visibility = Visibility.Collapsed;
                    this.panelInitByValue.Visibility = Visibility.Collapsed;
                    this.panelInitByExpression.Visibility = Visibility.Collapsed;
                    this.panelInitByImage.Visibility = Visibility.Collapsed;
                    this.panelInitByBool.Visibility = Visibility.Collapsed;
                    this.panelInitBy.Visibility = Visibility.Collapsed;
                    this.panelInitByDateTimeRange.Visibility = Visibility.Collapsed;
                    this.panelInitByValueRange.Visibility = Visibility.Collapsed;
                    this.panelInitByExpressionRange.Visibility = Visibility.Collapsed;
                    this.panelInitByTimeSpan.Visibility = Visibility.Collapsed;
                    this.panelInitByTimeSpanRange.Visibility = Visibility.Collapsed;

                    this.checkBoxAllowUsingAsSqlParameter.IsEnabled = false;
                    this.checkBoxAllowUsingAsSqlParameter.IsChecked = false;
                }

                // Other parts of window

                this.panelDialogInfoDateTime.Visibility =
                    this.checkBoxRequestFromUser.IsChecked == true &&
                    this.checkBoxReadOnly.IsChecked == false &&
                    (VariableType == typeof(DateTime) ||
                     VariableType == typeof(DateTime?) ||
                     VariableType == typeof(DateTimeOffset) ||
                     VariableType == typeof(DateTimeOffset?) ||
                     VariableType == typeof(DateTimeRange) ||
                     VariableType == typeof(DateTimeList))
                        ? Visibility.Visible 
                        : Visibility.Collapsed;

                // The time-format options cover `TimeSpan`, `TimeOnly` and the DateTime types, so
                // a DateTime variable shows both the date-format and the time-format panels.
                this.panelDialogInfoTime.Visibility =
                    this.checkBoxRequestFromUser.IsChecked == true &&
                    this.checkBoxReadOnly.IsChecked == false &&
                    (VariableType == typeof(TimeSpan) ||
                     VariableType == typeof(TimeSpan?) ||
                     VariableType == typeof(DateTime) ||
                     VariableType == typeof(DateTime?) ||
                     VariableType == typeof(DateTimeList) ||
                     VariableType == typeof(DateTimeRange) ||
                     VariableType == typeof(TimeOnly) ||
                     VariableType == typeof(TimeOnly?))
                        ? Visibility.Visible 
                        : Visibility.Collapsed;

                // The mask and GUID options share one condition and appear only for the string,
                // string range and string list types.
                this.panelDialogInfoMask.Visibility =
                this.panelGuid.Visibility =
                    this.checkBoxRequestFromUser.IsChecked == true &&
                    this.checkBoxReadOnly.IsChecked == false &&
                    (VariableType == typeof(string) ||
                     VariableType == typeof(StringRange) ||
                     VariableType == typeof(StringList))
                        ? Visibility.Visible
                        : Visibility.Collapsed;

                // The dialog items panel follows the same condition: requested from the user and
                // not read-only.
                changeLock =
                    this.checkBoxRequestFromUser.IsChecked == true &&
                    this.checkBoxReadOnly.IsChecked == false;
            }

            // A list that does not allow user values shows validation. The branch below handles
            // the other requested, editable cases except `TextValue`: items unless the type is
            // byte[], and validation when the type supports it and the mode is neither Range nor
            // List.
            if (VariableRequestFromUser && VariableTypeMode == StiTypeMode.List && !VariableAllowUserValues)
            {
                this.panelValidation.Visibility = Visibility.Visible;
            }
            else if (VariableRequestFromUser && !VariableReadOnly && tp?.Type != typeof(TextValue))
            {
                showRememberSelection = true;
                panelItems.Visibility = (VariableType != typeof(byte[])).ToVisibility();
                panelValidation.Visibility =
                    (StiValidationHelper.IsValidationSupportedForType(VariableType) &&
                     VariableTypeMode != StiTypeMode.Range &&
                     VariableTypeMode != StiTypeMode.List)
                        .ToVisibility();
                
            }
            else
            {
                showRememberSelection = false;
                this.panelItems.Visibility = Visibility.Collapsed;
                this.panelValidation.Visibility = Visibility.Collapsed;
            }

            // byte[] never shows the dialog items panel, even when the variable is requested from
            // the user.
            if (VariableType == typeof(byte[]))
                changeLock = false;

            // This second check overrides the block above. If the variable is not requested from
            // the user, or is read-only, the items and validation panels are hidden even when the
            // first block showed them. For example, a read-only List variable with
            // request-from-user checked shows validation first and then has it hidden here.
            if (VariableRequestFromUser == true && this.checkBoxReadOnly.IsChecked == false)
                showRememberSelection = true;
            else
            {
                showRememberSelection = false;
                this.panelItems.Visibility = Visibility.Collapsed;
                this.panelValidation.Visibility = Visibility.Collapsed;
            }

            this.panelDialogItems.Visibility = changeLock.ToVisibility();
            this.checkBoxRememberSelection.Visibility = showRememberSelection.ToVisibility();

            // In Columns mode the items summary lists one "label value" pair per line. In the
            // other modes it shows the items joined on one line.
            if (this.VariableDataSourceInitializationType == StiItemsInitializationType.Columns)
            {
                this.textBoxItemsPlaceholder.Visibility = Visibility.Hidden;

                var items = GetColumnsInitializationItems();
                var textBoxListSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                string itemsText = null;
                foreach (var keyValuePair in items)
                {
                    if (itemsText == null)
                    {
                        itemsText = keyValuePair.Key + " ";
                        itemsText += keyValuePair.Value;
                    }
                    else
                    {
                        itemsText += Environment.NewLine;
                        itemsText += keyValuePair.Key + " ";
                        itemsText += keyValuePair.Value;
                    }
                }
                this.textBoxItems.Text = itemsText;

                // An empty pair list clears the text, which is otherwise left null by the loop,
                // and shows the "[not assigned]" placeholder instead.
                if (items == null || items.Count == 0)
                {
                    this.textBoxItems.Text = "";
                    this.textBoxItemsPlaceholder.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.textBoxItemsPlaceholder.Visibility = Visibility.Hidden;

                var itemsString = GetItemsInitializationString();

                this.textBoxItems.Text = itemsString;

                if (string.IsNullOrWhiteSpace(itemsString))
                {
                    this.textBoxItemsPlaceholder.Visibility = Visibility.Visible;
                }
            }            

            // The validation summary depends on mode and type, which may have just changed, so it
            // is rebuilt on every pass.
            RefreshValidationInfo();

            // `ChangeSampleText` receives the display name of the base type, such as "char" or
            // "guid".
            if(tp != null)
                ChangeSampleText(tp.Name);
        }

        /// <summary>
        /// Builds the label and value pairs for the column-based items summary. Resource
        /// initialization returns null. The sort suffix is added only to the column named by the
        /// sort field. For example, keys column "Orders.Id", ascending, sort field Key gives
        /// "Orders.Id - " followed by the A-Z label, while the values column gets no suffix.
        /// </summary>
        private List<KeyValuePair<string, string>> GetColumnsInitializationItems()
        {
            if (VariableDataSourceInitializationType == StiItemsInitializationType.Resource)
                return null;

            var textBoxListSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var items = new List<KeyValuePair<string, string>>();
            string sortString = VariableSortDirection == StiVariableSortDirection.None
                ? ""
                : VariableSortDirection == StiVariableSortDirection.Asc
                    ? " - " + Loc.Get("Dashboard", "SortAZ")
                    : " - " + Loc.Get("Dashboard", "SortZA");

            string columnSortString = VariableSortField == StiVariableSortField.Key ? sortString : "";
            if (!string.IsNullOrWhiteSpace(VariableKeysColumn))
                items.Add(
                    new KeyValuePair<string, string>(Loc.GetMain("Keys") + ":",
                       $"{VariableKeysColumn}{columnSortString}"));

            columnSortString = VariableSortField == StiVariableSortField.Value ? sortString : "";
            if (!string.IsNullOrWhiteSpace(VariableValuesColumn))
                items.Add(
                    new KeyValuePair<string, string>(
                       Loc.GetMain("Labels") + ":", $"{VariableValuesColumn}{columnSortString}"));

            if (!string.IsNullOrWhiteSpace(VariableFilterExpression))
                items.Add(
                    new KeyValuePair<string, string>(Loc.GetMain("Filter") + ": ",
                       VariableFilterExpression ?? ""));

            if (!string.IsNullOrWhiteSpace(VariableCheckedColumn))
            {
                // The text before the first ';' is a data source name, and the text after it is
                // the column name. The source part appears in the summary only when that name
                // exists in the report dictionary.
                var indexOfSeparator = VariableCheckedColumn.IndexOf(";");
                var dataSourceName = VariableCheckedColumn.Substring(0, indexOfSeparator);
                var sourceCheck = string.IsNullOrWhiteSpace(dataSourceName) ? null : Report.Dictionary.DataSources[dataSourceName];
                var dataColumnName = VariableCheckedColumn.Substring(indexOfSeparator + 1);
                var dataColumnFullName = dataColumnName;
                var sourceName = sourceCheck != null ? dataSourceName : "";

                if (!string.IsNullOrWhiteSpace(sourceName))
                {
                    // A found source is added after the current culture's list separator, as the
                    // first four characters of the localized band caption in upper case, then "- "
                    // and the source name.
                    dataColumnFullName += textBoxListSeparator;
                    dataColumnFullName += " " + LimitString(Loc.Get("Components", "StiDataBand"), 4) + "- " + sourceName;
                }

                if (!string.IsNullOrWhiteSpace(dataColumnFullName))
                    items.Add(
                        new KeyValuePair<string, string>(Loc.GetEnum("StiCheckStateChecked") + ":",
                            dataColumnFullName));
            }

            // The dependent-value line shows the bound variable and the column, each prefixed with
            // three upper-case letters of its localized caption via `LimitString`.
            if (VariableBindingVariable != null && !string.IsNullOrWhiteSpace(VariableBindingColumn))
            {
                items.Add(new KeyValuePair<string, string>(
                    Loc.GetMain("DependentValue") + ":",
                    $"{LimitString(Loc.GetMain("Variable"), 3)}-{VariableBindingVariable}" +
                    $"{textBoxListSeparator} {LimitString(Loc.GetMain("Column"), 3)}-{VariableBindingColumn}"));
            }

            return items;
        }

        /// <summary>
        /// Joins the items as text, using the current culture's list separator plus a space. With
        /// "," as the separator, three items give "a, b, c". It returns "" when there are no items
        /// or when the items come from columns instead. Each item formats itself using the current
        /// date-time type.
        /// </summary>
        private string GetItemsInitializationString()
        {
            if (Items == null || Items.Count == 0 || VariableDataSourceInitializationType == StiItemsInitializationType.Columns)
                return "";

            var textBoxListSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var result = "";
            foreach (var item in Items)
            {
                if (result.Length > 0)
                {
                    result += textBoxListSeparator;
                    result += " ";
                }

                result += item.ToString(this.VariableDateTimeType);
            }

            return result;
        }

        /// <summary>
        /// Cuts the text to `limit` characters and upper-cases it with invariant rules. For
        /// example, ("Column", 3) gives "COL"; shorter text is only upper-cased.
        /// </summary>
        private string LimitString(string str, int limit)
        {
            if (str.Length > limit)
                str = str.Substring(0, limit);

            return str.ToUpperInvariant();
        }

        /// <summary>
        /// Adds one item per base type. The item's `Tag` holds the `StiType`, which `VariableType`
        /// and `CheckStates` read back to find the selected base type.
        /// </summary>
        private void BuildTypes()
        {
            this.comboBoxType.Items.Clear();
            var types = StiType.GetBaseTypes();
            foreach (StiType item in types)
            {
                var nextItem = new StiComboBoxItem()
                {
                    Tag = item,
                    Content = GetItemContent(item)
                };
                this.comboBoxType.Items.Add(nextItem);
            }
        }

        /// <summary>
        /// Builds the combo entry for a type: an icon chosen by type family, followed by the type
        /// name. `TimeSpan` and `DateTimeOffset` reuse the DateTime icon, and any type not listed
        /// gets the string icon. Hit testing is off so clicks land on the combo item rather than on
        /// the panel.
        /// </summary>
        private static object GetItemContent(StiType tp)
        {
            var tph = tp.Type;
            var sp = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            System.Windows.Controls.Image img;

            if (tph == typeof(float) || tph == typeof(double))
                img = StiControlsWpfImages.Dictionary.VariableFloat().ToImage();

            else if (tph == typeof(decimal))
                img = StiControlsWpfImages.Dictionary.VariableDecimal().ToImage();

            else if (tph == typeof(DateTime) || tph == typeof(TimeSpan) || tph == typeof(DateTimeOffset))
                img = StiControlsWpfImages.Dictionary.VariableDateTime().ToImage();

            else if (tph == typeof(bool))
                img = StiControlsWpfImages.Dictionary.VariableBool().ToImage();

            else  if (tph == typeof(sbyte) || tph == typeof(byte) || tph == typeof(short) || tph == typeof(ushort) || 
                tph == typeof(int) || tph == typeof(uint) || tph == typeof(long) || tph == typeof(ulong))
                      img = StiControlsWpfImages.Dictionary.VariableInt().ToImage();

            else if (tph == typeof(Image))
                img = StiControlsWpfImages.Dictionary.VariableImage().ToImage();

            else if (tph == typeof(char))
                img = StiControlsWpfImages.Dictionary.VariableChar().ToImage();
            
            else img = StiControlsWpfImages.Dictionary.VariableString().ToImage();

            var name = new TextBlock
            {
                Text = tp.Name,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0)
            };

            sp.Children.Add(img);
            sp.Children.Add(name);

            return sp;
        }

        /// <summary>
        /// Chooses the sample hints by the type's display name: five char tips, two GUID tips, or
        /// otherwise three filter-value tips. The same text goes to the value placeholder and both
        /// range placeholders.
        /// </summary>
        private void ChangeSampleText(string variableCategory)
        {
            if (variableCategory == "char")
            {
                this.lblPlaceholder.Content = this.lblPlaceholderFrom.Content = this.lblPlaceholderTo.Content = 
                    string.Join(", ", StiExpressionTipHelper.Get(StiExpressionTip.Char).Take(5)); 
            }
            else if (variableCategory == "guid")
            {
                this.lblPlaceholder.Content = this.lblPlaceholderFrom.Content = this.lblPlaceholderTo.Content = 
                    string.Join(", ", StiExpressionTipHelper.Get(StiExpressionTip.Guid).Take(2)); 
            }
            else
            {
                this.lblPlaceholder.Content = this.lblPlaceholderFrom.Content = this.lblPlaceholderTo.Content = 
                    string.Join(", ", StiExpressionTipHelper.Get(StiExpressionTip.FiltersValue).Take(3)); 
            }
        }

        /// <summary>
        /// Loads the time-format list that fits the variable type: `TimeOnly` formats, `TimeSpan`
        /// formats, or ordinary time formats. The source is swapped only when the new list's count
        /// differs from the combo's current item count. After a swap, the old selection is kept if
        /// the new list contains it; otherwise the list's default format is selected.
        /// </summary>
        internal void RefreshTimeFormat()
        {
            if (IsTimeOnly)
            {
                var currentFormats = StiTimeFormatHelper.GetTimeOnlyFormats();
                if (currentFormats.Length != this.comboBoxTimeFormat.Items.Count)
                {
                    var oldSelectedItem = this.comboBoxTimeFormat.SelectedItem as string;
                    this.comboBoxTimeFormat.ItemsSource = currentFormats;
                    if (!currentFormats.Contains(oldSelectedItem))
                        oldSelectedItem = StiTimeFormatHelper.HoursMinutesSeconds;
                    this.comboBoxTimeFormat.SelectedItem = oldSelectedItem;
                }
            }
            else if (IsTimeSpan)
            {
                var currentFormats = StiTimeFormatHelper.GetTimeSpanFormats();
                if (currentFormats.Length != this.comboBoxTimeFormat.Items.Count)
                {
                    var oldSelectedItem = this.comboBoxTimeFormat.SelectedItem as string;
                    this.comboBoxTimeFormat.ItemsSource = currentFormats;
                    if (!currentFormats.Contains(oldSelectedItem))
                        oldSelectedItem = StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
                    this.comboBoxTimeFormat.SelectedItem = oldSelectedItem;
                }
            }
            else
            {
                var currentFormats = StiTimeFormatHelper.GetTimeFormats();
                if (currentFormats.Length != this.comboBoxTimeFormat.Items.Count)
                {
                    var oldSelectedItem = this.comboBoxTimeFormat.SelectedItem as string;
                    this.comboBoxTimeFormat.ItemsSource = currentFormats;
                    if (!currentFormats.Contains(oldSelectedItem))
                        oldSelectedItem = StiTimeFormatHelper.HoursMinutesSeconds;
                    this.comboBoxTimeFormat.SelectedItem = oldSelectedItem;
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Escape closes without setting `DialogResult`, so the caller sees the dialog as
        /// cancelled.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape) return;
            
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Double-clicking a node writes the column path, or the no-column marker for a non-column
        /// node, into the drop-down button stored in the tree's `Tag`, and closes that drop-down.
        /// </summary>
        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tv = sender as StiTreeView;
            if (tv?.SelectedItem is StiTreeViewItem nd)
            {
                var ss = StiCloudDataBuilderEx.NoColumn;
                if (nd.Tag is StiDataColumn) ss = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(nd);
                var btn = tv.Tag as DropDownButton;
                if (btn != null)
                {
                    btn.Header = ss;
                    btn.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Marking a plain `TimeSpan` as not assigned turns the variable nullable. The picker is
        /// disabled and its text made transparent, so no stale time is displayed.
        /// </summary>
        private void CheckBoxTimeSpanNotAssigned_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxTimeSpanNotAssigned.IsChecked == true && VariableType == typeof(TimeSpan))
                VariableTypeMode = StiTypeMode.NullableValue;

            this.timeSpanPickerDefaultValue.IsEnabled = this.checkBoxTimeSpanNotAssigned.IsChecked != true;

            this.timeSpanPickerDefaultValue.Foreground =
                this.checkBoxTimeSpanNotAssigned.IsChecked == true
                    ? Brushes.Transparent
                    : StiUX.InputForeground.ToWpfBrush();
        }

        private void ComboBoxSelectionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// Checking not-assigned on a plain bool turns it nullable and blanks the combo text.
        /// Unchecking selects index 1, the False item.
        /// </summary>
        private void CheckBoxBoolNotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxBoolNotAssigned.IsChecked == true && VariableType == typeof(bool))
                VariableTypeMode = StiTypeMode.NullableValue;

            if (this.checkBoxBoolNotAssigned.IsChecked == true)
                this.comboBoxBoolDefaultValue.Text = "";
            else
                this.comboBoxBoolDefaultValue.SelectedIndex = 1;

            this.comboBoxBoolDefaultValue.IsEnabled = this.checkBoxBoolNotAssigned.IsChecked != true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Checks in order that name, alias and type are filled in. It stops at the first empty
        /// one, shows the localized "field required" error and focuses that field. Once all three
        /// pass, it marks the designer's report as modified and closes with `DialogResult` true;
        /// applying the values to the variable happens outside this window.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxVariableName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), 
                    StiLocalization.Get("PropertyMain", "Name"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxVariableName.Focus();
                return;
            }

            if (this.textBoxVariableAlias.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), 
                    StiLocalization.Get("PropertyMain", "Alias"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxVariableAlias.Focus();
                return;
            }

            if (this.comboBoxType.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), 
                    StiLocalization.Get("PropertyMain", "Type"));
                this.error.Visibility = Visibility.Visible;
                this.comboBoxType.Focus();
                return;
            }
            
            // An image variable is always stored as initialized by Value, whatever init-by held,
            // which matches the image panel that `CheckStates` shows.
            if (this.VariableType == typeof(Image))
                this.comboBoxInitBy.SelectedIndex = 0;

            this.error.Visibility = Visibility.Collapsed;

            if (this.DesignerControl.Report != null) this.DesignerControl.Report.IsModified = true;
            this.DialogResult = true;
        }

        private void TextBoxVariableName_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Captures the name before editing so that the lost-focus handler can tell whether the
            // alias was still in step with it.
            this.oldValue = this.textBoxVariableName.Text;
        }

        private void TextBoxVariableName_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // For example, name and alias both "Total": renaming to "Amount" also changes the
            // alias to "Amount". If the alias had been "Sum total", it is left as it was.
            if (oldValue == this.textBoxVariableAlias.Text)
            {
                this.textBoxVariableAlias.Text = this.textBoxVariableName.Text;
            }            
        }

        /// <summary>
        /// Rebuilds the mode list for the newly chosen type and tries to keep the previous mode.
        /// sbyte, ushort, uint and ulong get Value, Nullable and Range; `DateOnly`, `TimeOnly` and
        /// `DateTimeOffset` get Value and Nullable; Image gets Value only; every other type gets
        /// all four. The local `prevIndex` here is separate from the field of the same name.
        /// </summary>
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var prevIndex = this.comboBoxTypeMode.SelectedIndex;
            this.comboBoxTypeMode.Items.Clear();

            //sbyte, ushort, uint, ulong
            if (VariableType == typeof(sbyte) || VariableType == typeof(ushort) ||
                VariableType == typeof(uint) || VariableType == typeof(ulong))
            {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));
            }
            else if (VariableType == typeof(DateOnly) || VariableType == typeof(TimeOnly) || VariableType == typeof(DateTimeOffset))
            {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
            }
            else if (VariableType == typeof(Image))
            {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
            }
            else
            {
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeNullableValue"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeList"));
                this.comboBoxTypeMode.Items.Add(StiLocalization.Get("PropertyEnum", "StiTypeModeRange"));
            }

            if (prevIndex == 2 || prevIndex == 3)
            {
                // With the list cleared VariableType is the base type, so the check runs on the
                // type that the saved mode gives it (bool has a list but no range).
                var prevType = StiType.GetTypeFromTypeMode(VariableType, prevIndex == 2 ? StiTypeMode.List : StiTypeMode.Range);
                // When the saved mode turns into one of these types, the mode falls back to index
                // 0, Value. `CheckDefault` then seeds "0" bounds if a numeric range is now
                // selected with empty bounds.
                if (prevType == typeof(bool) || prevType == typeof(ulong) ||
                    prevType == typeof(uint) || prevType == typeof(ushort) ||
                    prevType == typeof(sbyte) || prevType == typeof(Image) || prevType == typeof(object))
                    prevIndex = 0;

                CheckDefault();
            }

            // The saved index is reapplied positionally to the rebuilt list. It is skipped when
            // there was no previous selection or when the list is empty.
            if (prevIndex >= 0 && this.comboBoxTypeMode.Items.Count > 0)
                this.comboBoxTypeMode.SelectedIndex = prevIndex;

            // Object types cannot be shown on the parameters panel. The box is unchecked and
            // disabled under `lockTypeChanging`, so its handler does not switch the type back to
            // string.
            if (VariableType == typeof(object) || VariableType == typeof(object[]))
            {
                lockTypeChanging = true;
                this.checkBoxRequestFromUser.IsChecked = false;
                this.checkBoxRequestFromUser.IsEnabled = false;
                lockTypeChanging = false;
            }
            else
            {
                this.checkBoxRequestFromUser.IsEnabled = true;
            }

            // After loading, a type change discards the items, because their values were entered
            // for the old type.
            if (!lockRemoveItems && Items != null)
                Items.Clear();

            CheckStates();
        }

        private void PanelImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the image area acts like the open button. It passes null event
            // args, which `ButtonImageOpen_Click` never reads.
            if (e.ClickCount == 2)
                ButtonImageOpen_Click(sender, null);
        }

        private void ButtonRemoveImage_Click(object sender, RoutedEventArgs e)
        {
            this.textBlockDropImageFileHere.Visibility = Visibility.Visible;
            VariableImage = null;
        }

        /// <summary>
        /// Lets the user pick an image file and loads it through `StiImageHelper.FromFile` with the
        /// arguments 100, 100. Any exception is shown in the error dialog and not passed on, so the
        /// window stays open.
        /// </summary>
        private void ButtonImageOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    openFileDialog.Filter = "Image Files(*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF)|*.TIFF;*.TIF;*.PNG;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                    
                    openFileDialog.RestoreDirectory = true;

                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        VariableImage = StiImageHelper.FromFile(openFileDialog.FileName, 100, 100);
                }
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Marking a plain date-type value as not assigned makes it nullable. The picker is
        /// disabled while the box is checked, and the mode is not changed back when it is
        /// unchecked.
        /// </summary>
        private void CheckBoxDateTimeNotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxDateTimeNotAssigned.IsChecked == true)
            {
                if (VariableType == typeof(DateTime) || VariableType == typeof(DateTimeOffset) ||
                    VariableType == typeof(DateOnly) || VariableType == typeof(TimeOnly))
                    VariableTypeMode = StiTypeMode.NullableValue;
            }

            this.dateTimePickerDefaultValue.IsEnabled = this.checkBoxDateTimeNotAssigned.IsChecked == false;
        }

        /// <summary>
        /// A read-only variable cannot be requested from the user, so that box is unchecked and
        /// disabled. Unchecking read-only enables it again but does not check it again.
        /// </summary>
        private void CbReadOnly_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.checkBoxRequestFromUser.IsEnabled = this.checkBoxReadOnly.IsChecked != true;
            if (this.checkBoxReadOnly.IsChecked == true)
                this.checkBoxRequestFromUser.IsChecked = false;

            CheckStates();
        }

        private void ComboBoxInitBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        private void ButtonEditInitByExpression_Click(object sender, RoutedEventArgs e)
        {
            // The window is hidden rather than closed, so its state survives while the expression
            // editor runs. The closed callback writes the result back and calls `ShowDialog` to
            // reopen it.
            Hide();

            StiModalDialogLauncher.RunTextEditorWindow(this.DesignerControl, this.Report, this.textBoxInitByExpression.Text,
                StiCodeEditorMode.EditorCode, null, EditInitByExpression_WindowClosed, null, Visibility.Collapsed);
        }

        private void EditInitByExpression_WindowClosed(object sender, EventArgs e)
        {
            // The text is written back only when the editor was accepted. The window is reopened
            // in either case.
            var ee = (StiTextEditorWindow)sender;
            if (ee.ResDialogResult) this.textBoxInitByExpression.Text = ee.TextValue;
            ShowDialog();
        }

        /// <summary>
        /// Reacts to a new mode. Nullable, List and Range are not offered for bool, the unsigned
        /// types, sbyte, Image and object, so those types are switched to long when one of these
        /// modes is chosen. For example, bool with Range selected becomes a long range. It then
        /// seeds range defaults, clears items on entering or leaving Range, picks a matching date
        /// or time format, and relays the panels out.
        /// </summary>
        private void ComboBoxTypeMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxTypeMode.SelectedIndex == 1 || this.comboBoxTypeMode.SelectedIndex == 2 ||
                this.comboBoxTypeMode.SelectedIndex == 3)
            {
                if (VariableType == typeof(bool) || VariableType == typeof(ulong) ||
                VariableType == typeof(uint) || VariableType == typeof(ushort) || VariableType == typeof(sbyte) ||
                VariableType == typeof(Image) || VariableType == typeof(object))
                    VariableType = typeof(long);

                CheckDefault();
            }

            // An object variable is never requested from the user, whichever mode is chosen.
            if (VariableType == typeof(object) || VariableType == typeof(object[]))
                this.checkBoxRequestFromUser.IsChecked = false;

            if (!this.lockRemoveItems)
            {
                // Range items and non-range items are not interchangeable, so the list is cleared
                // when the mode crosses index 3 in either direction, but only after the window has
                // loaded.
                if (this.prevIndex != 3 && this.comboBoxTypeMode.SelectedIndex == 3)
                    Items.Clear();

                if (this.prevIndex == 3 && this.comboBoxTypeMode.SelectedIndex != 3)
                    Items.Clear();
            }

            // Each date type selects its natural format: DateTime and `DateTimeOffset` use
            // DateAndTime (0), `DateOnly` uses Date (1), `TimeOnly` uses Time (2). The count
            // checks skip the step when the format combo has not been filled yet.
            if (VariableType == typeof(DateTime) || VariableType == typeof(DateTimeOffset) ||
                VariableType == typeof(DateTime?) || VariableType == typeof(DateTimeOffset?))
            {
                if (this.comboBoxDateTimeFormat.Items.Count > 0)
                    this.comboBoxDateTimeFormat.SelectedIndex = 0;
            }
            if (VariableType == typeof(DateOnly) || VariableType == typeof(DateOnly?))
            {
                if (this.comboBoxDateTimeFormat.Items.Count > 1)
                    this.comboBoxDateTimeFormat.SelectedIndex = 1;
            }
            if (VariableType == typeof(TimeOnly) || VariableType == typeof(TimeOnly?))
            {
                if (this.comboBoxDateTimeFormat.Items.Count > 2)
                    this.comboBoxDateTimeFormat.SelectedIndex = 2;
            }
            
            // A `TimeSpan` variable resets to the days-to-milliseconds format whenever its mode
            // changes.
            if (VariableType == typeof(TimeSpan) || VariableType == typeof(TimeSpan?))
            {
                this.comboBoxTimeFormat.SelectedItem = StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
            }

            CheckStates();
            // Recorded last, so the next mode change compares against the mode that was just
            // applied.
            this.prevIndex = this.comboBoxTypeMode.SelectedIndex;
        }

        private void ButtonEditInitByExpressionFrom_Click(object sender, RoutedEventArgs e)
        {
            Hide();

            StiModalDialogLauncher.RunTextEditorWindow(this.DesignerControl, this.Report, this.textBoxInitByExpressionFrom.Text,
                StiCodeEditorMode.EditorCode, null, TextBoxInitByExpressionFrom_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxInitByExpressionFrom_WindowClosed(object sender, EventArgs e)
        {
            var ee = (StiTextEditorWindow)sender;
            if (ee.ResDialogResult) this.textBoxInitByExpressionFrom.Text = ee.TextValue;
            ShowDialog();
        }

        private void ButtonEditInitByExpressionTo_Click(object sender, RoutedEventArgs e)
        {
            Hide();

            StiModalDialogLauncher.RunTextEditorWindow(this.DesignerControl, this.Report, this.textBoxInitByExpressionTo.Text,
                StiCodeEditorMode.EditorCode, null, TextBoxInitByExpressionTo_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxInitByExpressionTo_WindowClosed(object sender, EventArgs e)
        {
            var ee = (StiTextEditorWindow)sender;
            if (ee.ResDialogResult) this.textBoxInitByExpressionTo.Text = ee.TextValue;
            ShowDialog();
        }

        private void CheckBoxNotAssignedFrom_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // The range not-assigned boxes only enable or disable their date pickers. Unlike the
            // single-value boxes, they do not change the type mode.
            this.dateTimePickerDefaultValueFrom.IsEnabled = this.checkBoxNotAssignedFrom.IsChecked == false;
        }

        private void CheckBoxNotAssignedTo_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerDefaultValueTo.IsEnabled = this.checkBoxNotAssignedTo.IsChecked == false;
        }

        private void ButtonEditInitByValue_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();

            // Same hide, edit and reopen sequence as the expression editors, applied to the value
            // text box.
            StiModalDialogLauncher.RunTextEditorWindow(
                this.DesignerControl, 
                this.Report,
                this.buttonEditDefaultValue.Text,
                StiCodeEditorMode.EditorCode, 
                null, 
                TextBoxDefaultValue_WindowClosed, 
                null, 
                Visibility.Collapsed);
        }

        private void CheckBoxNotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Index 1 is Nullable in every mode list this window builds, so a not-assigned value
            // turns the variable nullable. The text is cleared and the editor disabled while the
            // box is checked.
            if (this.checkBoxNotAssigned.IsChecked == true)
                this.comboBoxTypeMode.SelectedIndex = 1;

            this.buttonEditDefaultValue.IsEnabled = this.checkBoxNotAssigned.IsChecked == false;

            if (this.checkBoxNotAssigned.IsChecked == true) this.buttonEditDefaultValue.Text = "";

            // The sample placeholder is hidden while the value is marked not assigned, so the
            // disabled box does not show a hint.
            this.lblPlaceholder.Visibility = this.checkBoxNotAssigned.IsChecked == false 
                ? Visibility.Visible : Visibility.Hidden;
        }

        private void TextBoxDefaultValue_WindowClosed(object sender, EventArgs e)
        {
            var ee = (StiTextEditorWindow)sender;
            if (ee.ResDialogResult) this.buttonEditDefaultValue.Text = ee.TextValue;
            ShowDialog();
        }

        private void ButtonEditInitByValueFrom_Click(object sender, RoutedEventArgs e)
        {
            Hide();

            StiModalDialogLauncher.RunTextEditorWindow(this.DesignerControl, this.Report, this.buttonEditDefaultValueFrom.Text,
                StiCodeEditorMode.EditorCode, null, TextBoxDefaultValueFrom_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxDefaultValueFrom_WindowClosed(object sender, EventArgs e)
        {
            var ee = (StiTextEditorWindow)sender;
            if (ee.ResDialogResult) this.buttonEditDefaultValueFrom.Text = ee.TextValue;
            ShowDialog();
        }

        private void ButtonEditInitByValueTo_Click(object sender, RoutedEventArgs e)
        {
            Hide();

            StiModalDialogLauncher.RunTextEditorWindow(this.DesignerControl, this.Report, this.buttonEditDefaultValueTo.Text,
                StiCodeEditorMode.EditorCode, null, TextBoxDefaultValueTo_WindowClosed, null, Visibility.Collapsed);
        }

        private void TextBoxDefaultValueTo_WindowClosed(object sender, EventArgs e)
        {
            var ee = (StiTextEditorWindow)sender;
            if (ee.ResDialogResult) this.buttonEditDefaultValueTo.Text = ee.TextValue;
            ShowDialog();
        }

        private void CheckBoxRequestFromUser_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (lockTypeChanging)
                return;

            // Every change of the request-from-user box, checked or unchecked, turns
            // allow-user-values on.
            this.checkBoxAllowUserValues.IsChecked = true;

            // An object-typed variable becomes string when it is requested from the user, because
            // object types cannot be shown on the parameters panel.
            if (VariableType == typeof(object) || VariableType == typeof(object[]))
                VariableType = typeof(string);

            CheckStates();
        }

        private void ButtonEditItems_Click(object sender, RoutedEventArgs e)
        {
            // Opens the items editor with copies of the current item settings and the current
            // type. Values are copied back only when the editor returns true, and `Items` is then
            // replaced by the editor's list.
            var form = new StiVariableItemsEditor(this.DesignerControl, this.Report, Items, VariableType, 
                this, checkBoxAllowUserValues.IsChecked == true)
            {
                Owner = this.DesignerControl.Parameters.GetRootWindow(),
                VariableDataSource = VariableDataSourceInitializationType,
                VariableSelectionMode = VariableSelectionMode,
                VariableFilterExpression = VariableFilterExpression,
                VariableCheckedColumn = VariableCheckedColumn,
                VariableKeysColumn = VariableKeysColumn,
                VariableValuesColumn = VariableValuesColumn,
                VariableBindingValue = VariableBindingValue,
                VariableBindingColumn = VariableBindingColumn,
                VariableBindingVariable = VariableBindingVariable
            };
            form.SetVariableSort(VariableSortDirection, VariableSortField);

            if (form.ShowDialog() != true) return;
            this.VariableDataSourceInitializationType = form.VariableDataSource;
            this.VariableSelectionMode = form.VariableSelectionMode;
            this.VariableFilterExpression = form.VariableFilterExpression;
            this.VariableCheckedColumn = form.VariableCheckedColumn;
            this.VariableKeysColumn = form.VariableKeysColumn;
            this.VariableValuesColumn = form.VariableValuesColumn;
            this.VariableSortDirection = form.VariableSortDirection;
            this.VariableSortField = form.VariableSortField;
            this.VariableBindingValue = form.VariableBindingValue;
            this.VariableBindingColumn = form.VariableBindingColumn;
            this.VariableBindingVariable = form.VariableBindingVariable;
            Items = form.GetItems();
            // `CheckStates` rebuilds the items summary from the settings just copied back.
            CheckStates();
            this.textBoxItems.InvalidateVisual();
        }

        private void ButtonEditValidation_Click(object sender, RoutedEventArgs e)
        {
            // Opens the validation editor with the current settings, type, date-time type and time
            // format, so bounds are edited in the variable's own format. Accepting replaces the
            // settings and refreshes the summary.
            var form = new StiVariableValidationEditorWindow(
                this.DesignerControl,
                this, 
                this.Report,
                VariableValidationSettings, 
                VariableType,
                VariableDateTimeType,
                VariableTimeFormat)
            {
                Owner = this.DesignerControl.Parameters.GetRootWindow()
            };

            if (form.ShowDialog() == true)
            {
                VariableValidationSettings = form.ValidationSettings;
                RefreshValidationInfo();
            }
        }

        /// <summary>
        /// The time-format list is reloaded first, because `CheckStates` then rebuilds the picker
        /// formats from the selected time format.
        /// </summary>
        private void ComboBoxDateTimeFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshTimeFormat();
            CheckStates();
        }

        /// <summary>
        /// Closes like OK but flags copy mode. Unlike OK, it does not check the name, alias or
        /// type.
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

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so this runs only on the first load.
            this.Loaded -= This_Loaded;
            
            // From here on, type and mode changes clear `Items`. Any values assigned before
            // loading have been applied by this point.
            this.lockRemoveItems = false;

            // Runs again because the caller's property assignments after construction may have
            // changed type, mode and flags.
            CheckStates();

            this.textBoxVariableName.Focus();
        }

        private void ButtonEditDefaultValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each placeholder is visible only while its box is empty.
            this.lblPlaceholder.Visibility = string.IsNullOrEmpty(this.buttonEditDefaultValue.Text) ? Visibility.Visible : Visibility.Hidden;
        }

        private void ButtonEditDefaultValueFrom_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.lblPlaceholderFrom.Visibility = string.IsNullOrEmpty(this.buttonEditDefaultValueFrom.Text) ? Visibility.Visible : Visibility.Hidden;
        }

        private void ButtonEditDefaultValueTo_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.lblPlaceholderTo.Visibility = string.IsNullOrEmpty(this.buttonEditDefaultValueTo.Text) ? Visibility.Visible : Visibility.Hidden;
        }

        private void TextBoxInitByExpression_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.expressionPlaceholder.Visibility = string.IsNullOrEmpty(this.textBoxInitByExpression.Text) ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Clicking a preset label fills the mask box with that preset's pattern and replaces any
        /// mask already there.
        /// </summary>
        private void LabelMask_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == this.labelMaskNumeric)
                this.textBoxMask.Text = "00000";

            if (sender == this.labelMaskZipCode)
                this.textBoxMask.Text = "00000-9999";

            if (sender == this.labelMaskSSN)
                this.textBoxMask.Text = "000-00-0000";

            if (sender == this.labelMaskCurrency)
                this.textBoxMask.Text = "$999,999.00";
        }

        /// <summary>
        /// Hovering a preset label gives it the hyperlink colour, and leaving restores the normal
        /// foreground.
        /// </summary>
        private void LabelMask_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender == this.labelMaskNumeric)
            {
                this.labelMaskNumeric.Foreground = StiUX.Hyperlink.ToWpfBrush();
                this.labelMaskNumeric.InvalidateVisual();
            }

            if (sender == this.labelMaskZipCode)
            {
                this.labelMaskZipCode.Foreground = StiUX.Hyperlink.ToWpfBrush();
                this.labelMaskZipCode.InvalidateVisual();
            }

            if (sender == this.labelMaskSSN)
            {
                this.labelMaskSSN.Foreground = StiUX.Hyperlink.ToWpfBrush();
                this.labelMaskSSN.InvalidateVisual();
            }

            if (sender == this.labelMaskCurrency)
            {
                this.labelMaskCurrency.Foreground = StiUX.Hyperlink.ToWpfBrush();
                this.labelMaskCurrency.InvalidateVisual();
            }           
        }

        private void LabelMask_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender == this.labelMaskNumeric)
            {
                this.labelMaskNumeric.Foreground = StiUX.Foreground.ToWpfBrush();
                this.labelMaskNumeric.InvalidateVisual();
            }

            if (sender == this.labelMaskZipCode)
            {
                this.labelMaskZipCode.Foreground = StiUX.Foreground.ToWpfBrush();
                this.labelMaskZipCode.InvalidateVisual();
            }

            if (sender == this.labelMaskSSN)
            {
                this.labelMaskSSN.Foreground = StiUX.Foreground.ToWpfBrush();
                this.labelMaskSSN.InvalidateVisual();
            }

            if (sender == this.labelMaskCurrency)
            {
                this.labelMaskCurrency.Foreground = StiUX.Foreground.ToWpfBrush();
                this.labelMaskCurrency.InvalidateVisual();
            }
        }

        /// <summary>
        /// A new time format has to reach both the `TimeSpan` pickers and the date pickers' custom
        /// format, which `RefreshTimeEditors` handles.
        /// </summary>
        private void ComboBoxTimeFormat_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshTimeEditors();
        }

        private void CheckBoxAllowUserValues_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while `lockTypeChanging` is set, so programmatic changes made under that
            // lock do not trigger a relayout.
            if(lockTypeChanging)
                return;

            CheckStates();
        }

        private void GroupBoxFiles_PreviewDrop(object sender, DragEventArgs e)
        {
            // The event is always marked handled. Only file drops are accepted, and an empty or
            // missing file list is ignored.
            e.Handled = true;
            if (e.Data == null) return;
            if (e.Data.GetData(DataFormats.FileDrop) is not string[] files || files.Length == 0)
                return;

            // Each dropped file whose extension is an image type replaces the current image, so
            // with several images the last one is kept. Images are loaded with the arguments 200,
            // 200, unlike the open dialog's 100, 100.
            foreach (var file in files.Where(f => f != null))
            {
                var ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
                var fileExt = StiResourceTypeHelper.GetTypeFromExtension(ext);

                if (fileExt == StiResourceType.Image)
                    VariableImage = StiImageHelper.TryFromFile(file, 200, 200);
            }
        }

        private void GroupBoxFiles_PreviewDragOver(object sender, DragEventArgs e)
        {
            // The drop effect stays None unless the data carries a non-empty file list, and then
            // becomes Move. File types are checked only on drop.
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            if (e.Data == null) return;
            if (e.Data.GetData(DataFormats.FileDrop) is not string[] files || files.Length == 0)
                return;

            e.Effects = DragDropEffects.Move;
        }
        #endregion
    }
}
