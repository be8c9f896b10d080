/*
 * Edits a dashboard date picker element in a designer side form: one meter list box holds the
 * element's value meter, and combo boxes edit its condition, selection mode, view mode, initial
 * range and initial range source. Values arrive by dragging a date column, variable or table onto
 * the list, or through the expression field, and list changes go back to the element through
 * WritePropertiesToElement before RefreshUiPanel redraws the form. RefreshUiPanel reads the
 * element into the combos and picks which panels show, guarded by the LockRefresh flag that the
 * combo and text handlers share. Combo choices become enum values by comparing localized captions,
 * so item text and the Loc properties must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors.Menu;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using StiPanel = Stimulsoft.Controls.StiPanel;
using Range = Stimulsoft.Report.Range;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The value list is set to refuse multiple elements, and each drop clears it before adding, so
    /// the element is edited through one value meter at a time.
    /// </summary>
    public class StiDatePickerElementEditorForm : StiElementEditorForm
    {
        /// <summary>
        /// Meter list box that the expression field and expression menu act on; set to
        /// listBoxValues in the constructor and reassigned by the Enter, AfterSelect and MouseDown
        /// handlers before RefreshExpression reads it.
        /// </summary>
        private StiMeterListBox selectedListBox;
        #region Properties
        /// <summary>
        /// The as-cast yields null for any other element kind; the handlers below use the result
        /// directly, so the form expects a date picker element.
        /// </summary>
        internal StiDatePickerElement DatePickerElement
        {
            get
            {
                return Element as StiDatePickerElement;
            }
        }

        /// <summary>
        /// Null when the element or its value meter is absent; the null-conditional lets
        /// IsVariablePresent, RefreshExpression and textBoxField_TextChanged test for that case
        /// without throwing.
        /// </summary>
        internal StiValueDatePickerMeter DatePickerValue
        {
            get
            {
                return DatePickerElement?.ValueMeter;
            }
        }

        /// <summary>
        /// Reads the list box, not the element, so it reflects what the form currently shows.
        /// </summary>
        internal bool IsValuePresent
        {
            get
            {
                return this.listBoxValues.Items.Count > 0;
            }
        }

        internal StiMeterListBox ValuesListBox
        {
            get
            {
                return this.listBoxValues;
            }
        }

        /// <summary>
        /// The override makes the value list the only thing that counts as present; RefreshUiPanel
        /// and CalculateWindowHeight branch on it.
        /// </summary>
        public override bool IsAnyPresent
        {
            get
            {
                return IsValuePresent;
            }
        }

        /// <summary>
        /// With an empty list this returns false without consulting the helper; otherwise the
        /// helper decides whether the value expression names a variable of this element.
        /// </summary>
        public bool IsVariablePresent
        {
            get
            {
                if (IsValuePresent)
                    return StiVariableExpressionHelper.IsVariableSpecifiedAsExpression(this.DatePickerElement, this.DatePickerValue?.Expression);
                else
                    return false;
            }
        }

        /// <summary>
        /// Resolves the same variable and asks whether its type is a range type; a result that is
        /// not a StiVariable passes a null type. An empty list or a non-variable expression gives
        /// false before any lookup.
        /// </summary>
        public bool IsRangeVariablePresent
        {
            get
            {
                if (IsVariablePresent)
                    return Range.IsRangeType((StiVariableExpressionHelper.GetVariableSpecifiedAsExpression(this.DatePickerElement, this.DatePickerValue?.Expression) as StiVariable)?.Type);
                else
                    return false;
            }
        }

        /// <summary>
        /// The form reports that it cannot be resized; its height is set by CalculateWindowHeight.
        /// </summary>
        public override bool AllowResize => false;

        #region Localized items

        /// <summary>
        /// Condition captions are capitalized copies of the enum localizations. Each getter
        /// performs a fresh lookup, so the strings compared in
        /// comboBoxCondition_SelectedIndexChanged match the items LocalizeInternal added under the
        /// same language.
        /// </summary>
        private string LocConditionEqualTo => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiFilterConditionEqualTo"));
        private string LocConditionNotEqualTo => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
        private string LocConditionGreaterThan => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
        private string LocConditionGreaterThanOrEqualTo => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
        private string LocConditionLessThanOrEqualTo => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
        private string LocConditionLessThan => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiFilterConditionLessThan"));

        /// <summary>
        /// Selection mode captions, added by LocalizeInternal in the order Single, Range,
        /// AutoRange; that order matters because selected indexes are carried across
        /// relocalization.
        /// </summary>
        private string LocSelectionModeSingle => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiDateSelectionModeSingle"));
        private string LocSelectionModeRange => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiDateSelectionModeRange"));
        private string LocSelectionModeAutoRange => CapitalFirstLetter(Loc.Get("PropertyEnum", "StiDateSelectionModeAutoRange"));

        /// <summary>
        /// Captions for the initial range selection source combo, added with Selection at index 0
        /// and Variable at index 1.
        /// </summary>
        private string LocSourceSelection => CapitalFirstLetter(Loc.GetMain("Selection"));
        private string LocSourceVariable => CapitalFirstLetter(Loc.GetMain("Variable"));

        /// <summary>
        /// View mode captions reuse the component names and are not passed through
        /// CapitalFirstLetter.
        /// </summary>
        private string LocViewModeDatePicker => Loc.Get("Components", "StiDatePicker");
        private string LocViewModeSlider => Loc.Get("Components", "StiSlider");

        /// <summary>
        /// Range captions are public and static, so they need no form instance; the editor compares
        /// them with the selected combo item to pick a StiInitialDateRangeSelection value.
        /// </summary>
        public static string LocDayTomorrow => Loc.Get("DatePickerRanges", "Tomorrow");
        public static string LocDayToday => Loc.Get("DatePickerRanges", "Today");
        public static string LocDayYesterday => Loc.Get("DatePickerRanges", "Yesterday");
        public static string LocLast7Days => Loc.Get("DatePickerRanges", "Last7Days");
        public static string LocLast14Days => Loc.Get("DatePickerRanges", "Last14Days");
        public static string LocLast30Days => Loc.Get("DatePickerRanges", "Last30Days");
        public static string LocWeekNext => Loc.Get("DatePickerRanges", "NextWeek");
        public static string LocWeekCurrent => Loc.Get("DatePickerRanges", "CurrentWeek");
        public static string LocWeekPrevious => Loc.Get("DatePickerRanges", "PreviousWeek");
        public static string LocMonthNext => Loc.Get("DatePickerRanges", "NextMonth");
        public static string LocMonthCurrent => Loc.Get("DatePickerRanges", "CurrentMonth");
        public static string LocMonthPrevious => Loc.Get("DatePickerRanges", "PreviousMonth");
        public static string LocQuarterNext => Loc.Get("DatePickerRanges", "NextQuarter");
        public static string LocQuarterCurrent => Loc.Get("DatePickerRanges", "CurrentQuarter");
        public static string LocQuarterPrevious => Loc.Get("DatePickerRanges", "PreviousQuarter");
        /// <summary>
        /// The four numbered quarter captions pair with Next1Quarter through Next4Quarter in the
        /// read and write methods below.
        /// </summary>
        public static string LocQuarterFirst => Loc.Get("DatePickerRanges", "FirstQuarter");
        public static string LocQuarterSecond => Loc.Get("DatePickerRanges", "SecondQuarter");
        public static string LocQuarterThird => Loc.Get("DatePickerRanges", "ThirdQuarter");
        public static string LocQuarterFourth => Loc.Get("DatePickerRanges", "FourthQuarter");
        public static string LocYearNext => Loc.Get("DatePickerRanges", "NextYear");
        public static string LocYearCurrent => Loc.Get("DatePickerRanges", "CurrentYear");
        public static string LocYearPrevious => Loc.Get("DatePickerRanges", "PreviousYear");
        /// <summary>
        /// Period-to-date captions pair with WeekTillToday, MonthTillToday, QuarterTillToday and
        /// YearTillToday.
        /// </summary>
        public static string LocDateToWeek => Loc.Get("DatePickerRanges", "WeekToDate");
        public static string LocDateToMonth => Loc.Get("DatePickerRanges", "MonthToDate");
        public static string LocDateToQuarter => Loc.Get("DatePickerRanges", "QuarterToDate");
        public static string LocDateToYear => Loc.Get("DatePickerRanges", "YearToDate");
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds all captions and combo items, then invalidates the list box so its item labels
        /// repaint in the new language.
        /// </summary>
        public override void Localize()
        {
            LocalizeInternal();
            this.listBoxValues.Invalidate();
        }

        /// <summary>
        /// Sets label text and refills every combo. Clearing a combo drops its selection, so each
        /// block saves SelectedIndex, refills, and restores the same index, which relies on items
        /// being re-added in the same order. Example: Range at index 1 stays selected after a
        /// language switch because index 1 is still the Range caption.
        /// </summary>
        private void LocalizeInternal()
        {
            this.Text = Loc.Get("Components", "StiDatePicker");
            this.labelViewMode.Text = Loc.Get("FormViewer", "ViewMode");
            this.labelValue.Text = Loc.Get("PropertyMain", "Value");
            this.labelField.Text = Loc.Get("PropertyMain", "Field");
            this.labelSelectionMode.Text = Loc.Get("PropertyMain", "SelectionMode");
            this.labelCondition.Text = Loc.Get("PropertyMain", "Condition");
            this.labelInitialRangeSelection.Text = Loc.Get("PropertyMain", "InitialSelection");
            this.labelInitialRangeSelectionSource.Text = Loc.Get("PropertyMain", "InitialSelectionSource");

            // BeginUpdate and EndUpdate keep the combo from repainting for each Add.
            this.comboBoxSelectionMode.BeginUpdate();
            var selectedComboBoxSelectionModeIndex = this.comboBoxSelectionMode.SelectedIndex;
            this.comboBoxSelectionMode.Items.Clear();
            this.comboBoxSelectionMode.Items.Add(LocSelectionModeSingle);
            this.comboBoxSelectionMode.Items.Add(LocSelectionModeRange);
            this.comboBoxSelectionMode.Items.Add(LocSelectionModeAutoRange);
            // After Clear the index is -1, so restoring a non-negative index raises
            // SelectedIndexChanged; the handler maps the caption at that position back to its enum
            // value on the element.
            this.comboBoxSelectionMode.SelectedIndex = selectedComboBoxSelectionModeIndex;
            this.comboBoxSelectionMode.EndUpdate();

            this.comboBoxInitialRangeSelectionSource.BeginUpdate();
            // The same local holds each combo's saved index in turn.
            selectedComboBoxSelectionModeIndex = this.comboBoxInitialRangeSelectionSource.SelectedIndex;
            this.comboBoxInitialRangeSelectionSource.Items.Clear();
            this.comboBoxInitialRangeSelectionSource.Items.Add(LocSourceSelection);
            this.comboBoxInitialRangeSelectionSource.Items.Add(LocSourceVariable);
            this.comboBoxInitialRangeSelectionSource.SelectedIndex = selectedComboBoxSelectionModeIndex;
            this.comboBoxInitialRangeSelectionSource.EndUpdate();


            // Order here is EqualTo, NotEqualTo, GreaterThan, GreaterThanOrEqualTo, LessThan,
            // LessThanOrEqualTo; the index restore assumes it does not change between calls.
            this.comboBoxCondition.BeginUpdate();
            selectedComboBoxSelectionModeIndex = this.comboBoxCondition.SelectedIndex;
            this.comboBoxCondition.Items.Clear();
            this.comboBoxCondition.Items.Add(LocConditionEqualTo);
            this.comboBoxCondition.Items.Add(LocConditionNotEqualTo);
            this.comboBoxCondition.Items.Add(LocConditionGreaterThan);
            this.comboBoxCondition.Items.Add(LocConditionGreaterThanOrEqualTo);
            this.comboBoxCondition.Items.Add(LocConditionLessThan);
            this.comboBoxCondition.Items.Add(LocConditionLessThanOrEqualTo);
            this.comboBoxCondition.SelectedIndex = selectedComboBoxSelectionModeIndex;
            this.comboBoxCondition.EndUpdate();

            // Twenty-six range captions in fixed groups: six day and last-N-days items, then week,
            // month, quarter and year triples, four numbered quarters, and four period-to-date
            // items.
            this.comboBoxInitialRangeSelection.BeginUpdate();
            selectedComboBoxSelectionModeIndex = this.comboBoxInitialRangeSelection.SelectedIndex;
            this.comboBoxInitialRangeSelection.Items.Clear();
            this.comboBoxInitialRangeSelection.Items.Add(LocDayTomorrow);
            this.comboBoxInitialRangeSelection.Items.Add(LocDayToday);
            this.comboBoxInitialRangeSelection.Items.Add(LocDayYesterday);
            this.comboBoxInitialRangeSelection.Items.Add(LocLast7Days);
            this.comboBoxInitialRangeSelection.Items.Add(LocLast14Days);
            this.comboBoxInitialRangeSelection.Items.Add(LocLast30Days);

            this.comboBoxInitialRangeSelection.Items.Add(LocWeekNext);
            this.comboBoxInitialRangeSelection.Items.Add(LocWeekCurrent);
            this.comboBoxInitialRangeSelection.Items.Add(LocWeekPrevious);

            this.comboBoxInitialRangeSelection.Items.Add(LocMonthNext);
            this.comboBoxInitialRangeSelection.Items.Add(LocMonthCurrent);
            this.comboBoxInitialRangeSelection.Items.Add(LocMonthPrevious);

            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterNext);
            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterCurrent);
            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterPrevious);

            this.comboBoxInitialRangeSelection.Items.Add(LocYearNext);
            this.comboBoxInitialRangeSelection.Items.Add(LocYearCurrent);
            this.comboBoxInitialRangeSelection.Items.Add(LocYearPrevious);

            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterFirst);
            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterSecond);
            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterThird);
            this.comboBoxInitialRangeSelection.Items.Add(LocQuarterFourth);

            this.comboBoxInitialRangeSelection.Items.Add(LocDateToWeek);
            this.comboBoxInitialRangeSelection.Items.Add(LocDateToMonth);
            this.comboBoxInitialRangeSelection.Items.Add(LocDateToQuarter);
            this.comboBoxInitialRangeSelection.Items.Add(LocDateToYear);

            this.comboBoxInitialRangeSelection.SelectedIndex = selectedComboBoxSelectionModeIndex;
            this.comboBoxInitialRangeSelection.EndUpdate();

            // View mode items: index 0 is the date picker caption, index 1 the slider caption.
            this.comboBoxViewMode.BeginUpdate();
            selectedComboBoxSelectionModeIndex = this.comboBoxViewMode.SelectedIndex;
            this.comboBoxViewMode.Items.Clear();
            this.comboBoxViewMode.Items.Add(LocViewModeDatePicker);
            this.comboBoxViewMode.Items.Add(LocViewModeSlider);
            this.comboBoxViewMode.SelectedIndex = selectedComboBoxSelectionModeIndex;
            this.comboBoxViewMode.EndUpdate();
        }

        /// <summary>
        /// Builds the expression menu items each time it opens, reading selectedListBox at that
        /// moment, so the menu follows whichever list was last touched rather than the state at
        /// construction.
        /// </summary>
        private void InitializeMenus()
        {
            this.menuExpression.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler((a, b) =>
            {
                new StiDatePickerExpressionMenu(this.menuExpression, this.textBoxField, this, this.selectedListBox).CreateItems();
            });
        }

        /// <summary>
        /// Forwards a null element to the main constructor.
        /// </summary>
        public StiDatePickerElementEditorForm()
            : this(null)
        {
        }

        /// <summary>
        /// Order matters: controls must exist before list boxes are configured and menus hooked,
        /// the list is filled from the element before LocalizeInternal fills the combos, and
        /// DoScaling sizes the combos last.
        /// </summary>
        public StiDatePickerElementEditorForm(StiElement element)
            : base(element)
        {
            InitializeComponent();

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            // Default target for the expression field until a list box handler reassigns it.
            this.selectedListBox = listBoxValues;

            // Scans only direct children of the form; each meter list box gets the designer and
            // this editor, is limited to one element without images, and uses the expression menu
            // as its context menu.
            foreach (var listBox in this.Controls.Cast<Control>().Where(c => c is StiMeterListBox).Cast<StiMeterListBox>())
            {
                listBox.Designer = Designer;
                listBox.Editor = this;
                listBox.AllowMultipleElements = false;
                listBox.AllowImage = false;

                this.contextMenuBar.SetContextMenuEx(listBox, this.menuExpression);
            }
            InitializeMenus();
            ReadPropertiesFromElement();
            LocalizeInternal();
            ActivateDictionaryPanel();
            DoScaling();
        }

        /// <summary>
        /// Sets the field's second button image and stretches all five combos to the panel's right
        /// edge. Example with the designer sizes: panel width 314 minus combo left 126 gives width
        /// 188.
        /// </summary>
        public override void DoScaling()
        {
            this.textBoxField.ButtonBitmap2 = StiReportDesignImages.Actions.EditSmall();

            this.comboBoxSelectionMode.Width = 
                this.comboBoxInitialRangeSelectionSource.Width = 
                this.comboBoxViewMode.Width = 
                this.comboBoxInitialRangeSelection.Width =
                this.comboBoxCondition.Width = this.panelUi.Width - this.comboBoxSelectionMode.Left;
        }

        /// <summary>
        /// Reacts only to changes of this form's own element; it reloads the list and reselects its
        /// first item.
        /// </summary>
        protected override void OnGlobalElementChanged(object sender, EventArgs e)
        {
            if (sender != this.Element)
                return;

            ReadPropertiesFromElement();
            this.listBoxValues.SelectedMeterItem = this.listBoxValues.FirstItem();
        }

        /// <summary>
        /// Only the value list is read here; combo states are read later by RefreshUiPanel.
        /// </summary>
        public override void ReadPropertiesFromElement()
        {
            ReadValuesPropertiesFromElement();
        }

        /// <summary>
        /// Replaces the list content with the element's current meter and selects it, inside an
        /// update block so the list repaints once.
        /// </summary>
        private void ReadValuesPropertiesFromElement()
        {
            this.listBoxValues.BeginUpdate();
            this.listBoxValues.Items.Clear();
            this.listBoxValues.AddItem(this.DatePickerValue);
            this.listBoxValues.SelectFirstItem();
            this.listBoxValues.EndUpdate();
        }

        /// <summary>
        /// Writes the list back to the element, then redraws the element on the dashboard.
        /// </summary>
        public override void WritePropertiesToElement()
        {
            WriteValuesPropertiesToElement();
            RefreshElementView();
        }

        /// <summary>
        /// Takes only the first list item; an empty list sets ValueMeter to null, and a meter of
        /// another type also becomes null through the as-cast.
        /// </summary>
        private void WriteValuesPropertiesToElement()
        {
            var item = this.listBoxValues.FirstItem();
            this.DatePickerElement.ValueMeter = item?.Meter as StiValueDatePickerMeter;
        }

        /// <summary>
        /// The value list handlers are added after the base ones.
        /// </summary>
        protected override void AttachEvents()
        {
            base.AttachEvents();
            AttachEventsToValues();
        }

        /// <summary>
        /// Wires the list's change, drag and selection events; the change and successful drop paths
        /// end by writing the element and refreshing the panel, so list and element stay in step.
        /// </summary>
        private void AttachEventsToValues()
        {
            // The change is processed first, then written, then shown; writing before refreshing
            // matters because IsVariablePresent and the panel rules read the meter from the
            // element.
            this.listBoxValues.ElementsChanged += new StiElementChangedEventHandler((sender, changedArgs) =>
            {
                this.ProcessElementChanging(changedArgs);
                WritePropertiesToElement();
                RefreshUiPanel();
            });

            // Clears designer component highlights as a drag enters the list.
            this.listBoxValues.ElementsDragEnter += new EventHandler((sender, args) =>
            {
                ResetComponentHighlights();
            });

            // Accepts a data column or variable, or a table element. A column or variable must be
            // DateTime, DateTime? or DateTimeRange; otherwise a hint box shows and nothing
            // changes. Example: dropping a string column shows the hint and returns before the
            // list is cleared.
            this.listBoxValues.ElementsDragDrop += (sender, args) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnOrVariableDragged(Designer))
                {
                    var destination = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
                    if (destination == null)
                        return;

                    var type = destination.ToDataType();
                    if (type != typeof(DateTime) &&
                        type != typeof(DateTime?) &&
                        type != typeof(DateTimeRange))
                    {
                        StiMessageBox.Show(this, string.Format(Loc.Get("Dashboard", "FieldTypeRestrictionHint"), Loc.Get("FormFormatEditor", "Date")), Loc.Get("FormDesigner", "title"));
                        return;
                    }

                    // The drop replaces the existing value rather than adding a second one, ends
                    // the designer drag, selects the element and writes it before selecting the
                    // new item.
                    this.listBoxValues.Items.Clear();
                    this.listBoxValues.AddItem(StiMeterHelper.DatePicker.GetValue(destination));
                    Designer.PageView.ResetDragging();
                    this.DatePickerElement.Select();
                    WritePropertiesToElement();
                    this.listBoxValues.SelectedMeterItem = this.listBoxValues.LastItem();
                    this.listBoxValues.Focus();
                }
                else if (StiDragDropColumnHelper.IsTableElementDragged(Designer))
                {
                    // A null table or a table without columns returns silently, skipping the
                    // highlight reset and refresh at the end.
                    var table = StiDragDropColumnHelper.GetDraggedTableElement(Designer) as StiTableElement;
                    if (table == null || table.Columns == null || table.Columns.Count == 0)
                        return;

                    // Takes the first column whose expression resolves to a DateTime or DateTime?
                    // data column. Example: columns Name (string), Created (DateTime), Shipped
                    // (DateTime) give Created.
                    var column = table.Columns.Select(c => StiDataExpressionHelper.GetDataColumnFromExpression(table.Dashboard, (c.Expression)) as StiDataColumn).Where(c => c != null).Where(c => c.Type == typeof(DateTime) || c.Type == typeof(DateTime?)).FirstOrDefault();
                    if (column == null)
                    {
                        StiMessageBox.Show(this, string.Format(Loc.Get("Dashboard", "FieldTypeRestrictionHint"), Loc.Get("FormFormatEditor", "Date")), Loc.Get("FormDesigner", "title"));
                        return;
                    }

                    this.listBoxValues.Items.Clear();
                    this.listBoxValues.AddItem(StiMeterHelper.DatePicker.GetValue(column));
                    Designer.PageView.ResetDragging();
                    WritePropertiesToElement();
                    this.listBoxValues.SelectedMeterItem = this.listBoxValues.LastItem();
                    this.listBoxValues.Focus();
                }
                // Runs after either drop kind or a drag of anything else, but each early return
                // above skips it.
                ResetComponentHighlights();
                RefreshUiPanel();
            };

            // Selecting a list item also selects the element on the page and refreshes the panel.
            this.listBoxValues.ElementsSelectedChanged += new EventHandler((sender, args) =>
            {
                this.DatePickerElement.Select();
                this.RefreshUiPanel();
            });
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Reads the element into the combos and sets panel visibility. LockRefresh blocks
        /// re-entry: setting SelectedItem in the Read methods raises SelectedIndexChanged, whose
        /// handlers call RefreshUiPanel again and return at this guard. The finally block clears
        /// the flag and resumes layout even if a Read method throws.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (this.LockRefresh)
                return;

            this.LockRefresh = true;

            SuspendLayout();
            try
            {
                this.LockRefresh = true;

                // The Read calls run before the visibility rules below, because later assignments
                // override panel visibility that ReadSelectionMode set.
                ReadCondition();

                ReadSelectionMode();

                ReadViewMode();

                ReadInitialRangeSelection();

                ReadInitialRangeSelectionSource();

                // Value label, field label and field show only when a value exists.
                this.labelValue.Visible =
                this.labelField.Visible =
                this.textBoxField.Visible = this.IsAnyPresent;

                // The selection mode and view mode panels need a value, and the selection mode
                // panel also needs a non-variable value; with no value the list fills the form
                // instead of docking to the top.
                this.panelUi.Visible = !IsVariablePresent && this.IsAnyPresent;
                this.panelViewMode.Visible = this.IsAnyPresent;
                this.listBoxValues.Dock = this.IsAnyPresent ? DockStyle.Top : DockStyle.Fill;

                // Overrides ReadSelectionMode: a non-range variable made the condition panel
                // visible there, but here it is hidden because IsVariablePresent is true.
                // Condition shows only for a non-variable value in Single mode.
                this.panelCondition.Visible = this.IsAnyPresent && !IsVariablePresent && this.DatePickerElement.SelectionMode == StiDateSelectionMode.Single;

                // The source choice appears only for a range-typed variable, and the range combo
                // is disabled when that variable drives the initial selection. Example: a range
                // variable with source Variable gives false || false, so Enabled is false.
                this.panelInitialRangeSelectionSource.Visible = this.IsAnyPresent && IsRangeVariablePresent;
                this.panelInitialRangeSelection.Enabled = this.DatePickerElement.InitialRangeSelectionSource == StiInitialDateRangeSelectionSource.Selection || !IsVariablePresent;

                // Sizes the list to its item count, then the window height and position, which
                // depend on the panels just shown or hidden.
                SetListHeightFromCount(listBoxValues, false);
                CalculateWindowHeight();
                CalculateWindowPosition();

                this.LockRefresh = false;
            }
            finally
            {
                ResumeLayout();
                this.LockRefresh = false;
            }
        }

        /// <summary>
        /// Selects the caption matching the element's condition; a value outside the six cases
        /// leaves the combo as it was.
        /// </summary>
        private void ReadCondition()
        {
            switch (DatePickerElement.Condition)
            {
                case StiDateCondition.EqualTo:
                    this.comboBoxCondition.SelectedItem = LocConditionEqualTo;
                    break;

                case StiDateCondition.NotEqualTo:
                    this.comboBoxCondition.SelectedItem = LocConditionNotEqualTo;
                    break;

                case StiDateCondition.GreaterThan:
                    this.comboBoxCondition.SelectedItem = LocConditionGreaterThan;
                    break;

                case StiDateCondition.GreaterThanOrEqualTo:
                    this.comboBoxCondition.SelectedItem = LocConditionGreaterThanOrEqualTo;
                    break;

                case StiDateCondition.LessThan:
                    this.comboBoxCondition.SelectedItem = LocConditionLessThan;
                    break;

                case StiDateCondition.LessThanOrEqualTo:
                    this.comboBoxCondition.SelectedItem = LocConditionLessThanOrEqualTo;
                    break;
            }
        }

        /// <summary>
        /// For a variable value the mode comes from the variable type and the combo is disabled: a
        /// range type shows Range with the initial selection panel, anything else shows Single with
        /// the condition panel. Otherwise SelectionMode drives the same panels with the combo
        /// enabled, and AutoRange hides both.
        /// </summary>
        private void ReadSelectionMode()
        {
            if (IsVariablePresent)
            {
                var controlVariable = StiVariableExpressionHelper.GetVariableSpecifiedAsExpression(this.DatePickerElement, this.DatePickerValue?.Expression) as StiVariable;
                if (controlVariable != null && Range.IsRangeType(controlVariable.Type))
                {
                    this.comboBoxSelectionMode.SelectedItem = LocSelectionModeRange;
                    this.panelCondition.Visible = false;
                    this.panelInitialRangeSelection.Visible = this.IsAnyPresent;
                }
                else
                {
                    this.comboBoxSelectionMode.SelectedItem = LocSelectionModeSingle;
                    this.panelCondition.Visible = this.IsAnyPresent;
                    this.panelInitialRangeSelection.Visible = false;
                }
                this.comboBoxSelectionMode.Enabled = false;
            }
            else
            {
                switch (DatePickerElement.SelectionMode)
                {
                    case StiDateSelectionMode.Single:
                        this.comboBoxSelectionMode.SelectedItem = LocSelectionModeSingle;
                        this.panelCondition.Visible = this.IsAnyPresent;
                        this.panelInitialRangeSelection.Visible = false;
                        break;

                    case StiDateSelectionMode.Range:
                        this.comboBoxSelectionMode.SelectedItem = LocSelectionModeRange;
                        this.panelCondition.Visible = false;
                        this.panelInitialRangeSelection.Visible = this.IsAnyPresent;
                        break;

                    case StiDateSelectionMode.AutoRange:
                        this.comboBoxSelectionMode.SelectedItem = LocSelectionModeAutoRange;
                        this.panelCondition.Visible = false;
                        this.panelInitialRangeSelection.Visible = false;
                        break;
                }
                this.comboBoxSelectionMode.Enabled = true;
            }
        }

        /// <summary>
        /// A view mode outside the two cases leaves the selection unchanged.
        /// </summary>
        private void ReadViewMode()
        {
            switch (DatePickerElement.ViewMode)
            {
                case StiDateViewMode.DatePicker:
                    this.comboBoxViewMode.SelectedItem = LocViewModeDatePicker;
                    break;

                case StiDateViewMode.Slider:
                    this.comboBoxViewMode.SelectedItem = LocViewModeSlider;
                    break;
            }
        }

        /// <summary>
        /// Maps each StiInitialDateRangeSelection value to its caption; Next1Quarter to
        /// Next4Quarter show as the first to fourth quarter captions.
        /// </summary>
        private void ReadInitialRangeSelection()
        {
            switch (DatePickerElement.InitialRangeSelection)
            {
                case StiInitialDateRangeSelection.NextDay:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDayTomorrow;
                    break;

                case StiInitialDateRangeSelection.CurrentDay:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDayToday;
                    break;

                case StiInitialDateRangeSelection.PreviousDay:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDayYesterday;
                    break;

                case StiInitialDateRangeSelection.Last7Days:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocLast7Days;
                    break;

                case StiInitialDateRangeSelection.Last14Days:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocLast14Days;
                    break;

                case StiInitialDateRangeSelection.Last30Days:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocLast30Days;
                    break;

                case StiInitialDateRangeSelection.NextWeek:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocWeekNext;
                    break;

                case StiInitialDateRangeSelection.CurrentWeek:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocWeekCurrent;
                    break;

                case StiInitialDateRangeSelection.PreviousWeek:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocWeekPrevious;
                    break;

                case StiInitialDateRangeSelection.NextMonth:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocMonthNext;
                    break;

                case StiInitialDateRangeSelection.CurrentMonth:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocMonthCurrent;
                    break;

                case StiInitialDateRangeSelection.PreviousMonth:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocMonthPrevious;
                    break;

                case StiInitialDateRangeSelection.NextQuarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterNext;
                    break;

                case StiInitialDateRangeSelection.CurrentQuarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterCurrent;
                    break;

                case StiInitialDateRangeSelection.PreviousQuarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterPrevious;
                    break;

                case StiInitialDateRangeSelection.Next1Quarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterFirst;
                    break;

                case StiInitialDateRangeSelection.Next2Quarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterSecond;
                    break;

                case StiInitialDateRangeSelection.Next3Quarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterThird;
                    break;

                case StiInitialDateRangeSelection.Next4Quarter:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocQuarterFourth;
                    break;

                case StiInitialDateRangeSelection.NextYear:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocYearNext;
                    break;

                case StiInitialDateRangeSelection.CurrentYear:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocYearCurrent;
                    break;

                case StiInitialDateRangeSelection.PreviousYear:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocYearPrevious;
                    break;

                case StiInitialDateRangeSelection.WeekTillToday:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDateToWeek;
                    break;

                case StiInitialDateRangeSelection.MonthTillToday:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDateToMonth;
                    break;

                case StiInitialDateRangeSelection.QuarterTillToday:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDateToQuarter;
                    break;

                case StiInitialDateRangeSelection.YearTillToday:
                    this.comboBoxInitialRangeSelection.SelectedItem = LocDateToYear;
                    break;
            }
        }

        /// <summary>
        /// Maps the source enum to its caption for the combo that shows only with range variables.
        /// </summary>
        private void ReadInitialRangeSelectionSource()
        {
            switch (this.DatePickerElement.InitialRangeSelectionSource)
            {
                case StiInitialDateRangeSelectionSource.Selection:
                    this.comboBoxInitialRangeSelectionSource.SelectedItem = LocSourceSelection;
                    break;

                case StiInitialDateRangeSelectionSource.Variable:
                    this.comboBoxInitialRangeSelectionSource.SelectedItem = LocSourceVariable;
                    break;
            }
        }

        /// <summary>
        /// With a value present the base computes the height; otherwise the client height is set
        /// from PaddingCorrection plus the list box width, keeping the current client width.
        /// </summary>
        protected override void CalculateWindowHeight()
        {
            if (IsAnyPresent)
                base.CalculateWindowHeight();
            else
                ClientSize = new Size(ClientSize.Width, this.PaddingCorrection + this.listBoxValues.Width);
        }

        /// <summary>
        /// Upper-cases the first character with the invariant culture and keeps the rest. Example:
        /// "equal to" becomes "Equal to".
        /// </summary>
        private string CapitalFirstLetter(string str)
        {
            return str.Substring(0, 1).ToUpperInvariant() + str.Substring(1);
        }

        /// <summary>
        /// Shows the selected list's expression in the field. LockRefresh is set around the
        /// assignment so textBoxField_TextChanged does not write the text back into the meter, and
        /// it is cleared afterwards in any case.
        /// </summary>
        internal void RefreshExpression()
        {
            this.LockRefresh = true;
            if (this.selectedListBox == this.listBoxValues && this.DatePickerValue != null)
                this.textBoxField.Text = this.DatePickerValue.Expression;
            else
                this.textBoxField.Text = string.Empty;

            this.LockRefresh = false;
        }

        /// <summary>
        /// Opens the expression editor for the field; the element is redrawn only when the editor
        /// reports a change.
        /// </summary>
        private void textBoxField_ButtonClick2(object sender, EventArgs e)
        {
            if (StiTextEditor.EditDashboardExpression(Element.Report, this.textBoxField))
                RefreshElementView();
        }

        /// <summary>
        /// Maps the selected caption back to a condition by string comparison, then redraws the
        /// element and the panel. During RefreshUiPanel this writes back the value just read, and
        /// its RefreshUiPanel call returns at the lock.
        /// </summary>
        private void comboBoxCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            var str = this.comboBoxCondition.SelectedItem.ToString();
            if (str == LocConditionEqualTo)
                DatePickerElement.Condition = StiDateCondition.EqualTo;
            else if (str == LocConditionNotEqualTo)
                DatePickerElement.Condition = StiDateCondition.NotEqualTo;
            else if (str == LocConditionGreaterThan)
                DatePickerElement.Condition = StiDateCondition.GreaterThan;
            else if (str == LocConditionGreaterThanOrEqualTo)
                DatePickerElement.Condition = StiDateCondition.GreaterThanOrEqualTo;
            else if (str == LocConditionLessThan)
                DatePickerElement.Condition = StiDateCondition.LessThan;
            else if (str == LocConditionLessThanOrEqualTo)
                DatePickerElement.Condition = StiDateCondition.LessThanOrEqualTo;

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Same caption-to-enum mapping for selection mode; the refresh that follows can show or
        /// hide the condition and initial range panels.
        /// </summary>
        private void comboBoxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            var str = this.comboBoxSelectionMode.SelectedItem.ToString();
            if (str == LocSelectionModeSingle)
                DatePickerElement.SelectionMode = StiDateSelectionMode.Single;
            else if (str == LocSelectionModeRange)
                DatePickerElement.SelectionMode = StiDateSelectionMode.Range;
            else if (str == LocSelectionModeAutoRange)
                DatePickerElement.SelectionMode = StiDateSelectionMode.AutoRange;

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Compares the caption against all twenty-six range captions in turn; a caption matching
        /// none leaves InitialRangeSelection unchanged but still refreshes.
        /// </summary>
        private void comboBoxInitialRangeSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            var str = this.comboBoxInitialRangeSelection.SelectedItem.ToString();
            if (str == LocDayTomorrow)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.NextDay;
            else if (str == LocDayToday)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.CurrentDay;
            else if (str == LocDayYesterday)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.PreviousDay;
            else if (str == LocLast7Days)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Last7Days;
            else if (str == LocLast14Days)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Last14Days;
            else if (str == LocLast30Days)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Last30Days;
            else if (str == LocWeekNext)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.NextWeek;
            else if (str == LocWeekCurrent)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.CurrentWeek;
            else if (str == LocWeekPrevious)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.PreviousWeek;
            else if (str == LocMonthNext)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.NextMonth;
            else if (str == LocMonthCurrent)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.CurrentMonth;
            else if (str == LocMonthPrevious)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.PreviousMonth;
            else if (str == LocQuarterNext)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.NextQuarter;
            else if (str == LocQuarterCurrent)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.CurrentQuarter;
            else if (str == LocQuarterPrevious)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.PreviousQuarter;
            else if (str == LocQuarterFirst)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Next1Quarter;
            else if (str == LocQuarterSecond)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Next2Quarter;
            else if (str == LocQuarterThird)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Next3Quarter;
            else if (str == LocQuarterFourth)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.Next4Quarter;
            else if (str == LocYearNext)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.NextYear;
            else if (str == LocYearCurrent)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.CurrentYear;
            else if (str == LocYearPrevious)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.PreviousYear;
            else if (str == LocDateToWeek)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.WeekTillToday;
            else if (str == LocDateToMonth)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.MonthTillToday;
            else if (str == LocDateToQuarter)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.QuarterTillToday;
            else if (str == LocDateToYear)
                DatePickerElement.InitialRangeSelection = StiInitialDateRangeSelection.YearTillToday;

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Sets the source that RefreshUiPanel uses to enable or disable the initial range combo.
        /// </summary>
        private void comboBoxInitialRangeSelectionSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            var str = this.comboBoxInitialRangeSelectionSource.SelectedItem.ToString();
            if (str == LocSourceSelection)
                DatePickerElement.InitialRangeSelectionSource = StiInitialDateRangeSelectionSource.Selection;

            if (str == LocSourceVariable)
                DatePickerElement.InitialRangeSelectionSource = StiInitialDateRangeSelectionSource.Variable;

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Unlike the other combo handlers, this one returns while LockRefresh is set, so reading
        /// the view mode during a refresh does not write it back.
        /// </summary>
        private void comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            var str = this.comboBoxViewMode.SelectedItem.ToString();
            if (str == LocViewModeDatePicker)
                DatePickerElement.ViewMode = StiDateViewMode.DatePicker;
            else if (str == LocViewModeSlider)
                DatePickerElement.ViewMode = StiDateViewMode.Slider;

            RefreshElementView();
            RefreshUiPanel();
        }

        /// <summary>
        /// Skips text set under the lock by RefreshExpression. Other changes go straight into the
        /// meter's expression, and the list item label is recomputed from the updated meter.
        /// </summary>
        private void textBoxField_TextChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh)
                return;

            if (this.selectedListBox == this.listBoxValues && this.DatePickerValue != null)
            {
                this.DatePickerValue.Expression = this.textBoxField.Text;
                this.listBoxValues.SetSelectedText(StiLabelHelper.GetLabel(this.DatePickerValue));
            }
        }

        /// <summary>
        /// Builds fresh menu items, then opens the popup under the field's lower right corner,
        /// shifted left by the popup width in left-handed layout. Example: a 314 by 24 field gives
        /// client point (314, 25) before conversion to screen coordinates.
        /// </summary>
        private void textBoxField_ButtonClick(object sender, EventArgs e)
        {
            new StiDatePickerExpressionMenu(this.menuExpression, this.textBoxField, this, this.selectedListBox).CreateItems();

            var point = new Point(this.textBoxField.Width, this.textBoxField.Height + 1);
            if (StiLeftRightHandedHelper.IsLeftHanded)
                point.X -= this.menuExpression.PopupSize.Width;

            point = this.textBoxField.PointToScreen(point);
            this.menuExpression.Popup(point);
        }

        /// <summary>
        /// Enter, selection change and mouse down each make the sender the target list and reload
        /// the field, so the field follows whichever list was last touched.
        /// </summary>
        private void ListBox_Enter(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiMeterListBox;
            RefreshExpression();
        }

        private void ListBox_AfterSelect(object sender, EventArgs e)
        {
            this.selectedListBox = sender as StiMeterListBox;
            RefreshExpression();
        }

        private void ListBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.selectedListBox = sender as StiMeterListBox;
            RefreshExpression();
        }

        /// <summary>
        /// Opens the date picker filtering help page in the browser; the title bar help button
        /// exists only when ShowFormsHelp was set at construction.
        /// </summary>
        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DataFilteringDatePicker);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip created in InitializeComponent, so disposing it
            // releases the tooltip as well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the value meter; InitializeComponent enables dropping on it and wires its
        /// selection, Enter and mouse events.
        /// </summary>
        private StiMeterListBox listBoxValues;
        private StiPanel panelUi;
        private ToolTip toolTip;
        private StiChartGroupLabel labelValue;
        private StiLabel labelSelectionMode;
        private StiComboBox comboBoxSelectionMode;
        private StiPanel panelViewMode;
        private StiLabel labelViewMode;
        private StiComboBox comboBoxViewMode;
        private StiLabel labelField;
        private StiPanel panelCondition;
        private StiLabel labelCondition;
        private StiComboBox comboBoxCondition;
        private StiPanel panelInitialRangeSelection;
        private StiLabel labelInitialRangeSelection;
        private StiComboBox comboBoxInitialRangeSelection;
        /// <summary>
        /// Menu bar hosting menuExpression, which serves as each meter list box's context menu and
        /// is also popped up from the field's button.
        /// </summary>
        private Report.Design.Controls.StiContextMenuBarX contextMenuBar;
        private Report.Design.Controls.StiButtonItemX menuExpression;
        /// <summary>
        /// Set read-only in InitializeComponent, so its text changes through the expression menu
        /// and the expression editor button rather than by typing.
        /// </summary>
        private StiMultiEditBox textBoxField;
        /// <summary>
        /// Shown only for a range-typed variable value, as decided in RefreshUiPanel.
        /// </summary>
        private StiPanel panelInitialRangeSelectionSource;
        private StiLabel labelInitialRangeSelectionSource;
        private StiComboBox comboBoxInitialRangeSelectionSource;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listBoxValues = new Stimulsoft.Dashboard.Design.Controls.StiMeterListBox();
            this.panelUi = new Stimulsoft.Controls.StiPanel();
            this.labelSelectionMode = new Stimulsoft.Controls.StiLabel();
            this.comboBoxSelectionMode = new Stimulsoft.Controls.StiComboBox();
            this.panelViewMode = new Stimulsoft.Controls.StiPanel();
            this.labelViewMode = new Stimulsoft.Controls.StiLabel();
            this.comboBoxViewMode = new Stimulsoft.Controls.StiComboBox();
            this.textBoxField = new Stimulsoft.Controls.StiMultiEditBox();
            this.labelField = new Stimulsoft.Controls.StiLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelValue = new Stimulsoft.Report.Chart.Design.StiChartGroupLabel();
            this.panelCondition = new Stimulsoft.Controls.StiPanel();
            this.labelCondition = new Stimulsoft.Controls.StiLabel();
            this.comboBoxCondition = new Stimulsoft.Controls.StiComboBox();
            this.panelInitialRangeSelection = new Stimulsoft.Controls.StiPanel();
            this.labelInitialRangeSelection = new Stimulsoft.Controls.StiLabel();
            this.comboBoxInitialRangeSelection = new Stimulsoft.Controls.StiComboBox();
            this.contextMenuBar = new Stimulsoft.Report.Design.Controls.StiContextMenuBarX();
            this.menuExpression = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.panelInitialRangeSelectionSource = new Stimulsoft.Controls.StiPanel();
            this.labelInitialRangeSelectionSource = new Stimulsoft.Controls.StiLabel();
            this.comboBoxInitialRangeSelectionSource = new Stimulsoft.Controls.StiComboBox();
            this.panelUi.SuspendLayout();
            this.panelViewMode.SuspendLayout();
            this.panelCondition.SuspendLayout();
            this.panelInitialRangeSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.panelInitialRangeSelectionSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxValues
            // 
            this.listBoxValues.AllowDrop = true;
            this.listBoxValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxValues.Location = new System.Drawing.Point(12, 44);
            this.listBoxValues.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxValues.Name = "listBoxValues";
            this.listBoxValues.Size = new System.Drawing.Size(314, 50);
            this.listBoxValues.TabIndex = 1;
            this.listBoxValues.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxValues.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxValues.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // panelUi
            // 
            this.panelUi.Controls.Add(this.labelSelectionMode);
            this.panelUi.Controls.Add(this.comboBoxSelectionMode);
            this.panelUi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelUi.Location = new System.Drawing.Point(12, 230);
            this.panelUi.Margin = new System.Windows.Forms.Padding(2);
            this.panelUi.Name = "panelUi";
            this.panelUi.Size = new System.Drawing.Size(314, 38);
            this.panelUi.TabIndex = 4;
            // 
            // labelSelectionMode
            // 
            this.labelSelectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSelectionMode.Location = new System.Drawing.Point(0, 16);
            this.labelSelectionMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSelectionMode.Name = "labelSelectionMode";
            this.labelSelectionMode.Size = new System.Drawing.Size(121, 17);
            this.labelSelectionMode.TabIndex = 0;
            this.labelSelectionMode.Text = "Selection Mode";
            this.labelSelectionMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxSelectionMode
            // 
            this.comboBoxSelectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSelectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectionMode.FormattingEnabled = true;
            this.comboBoxSelectionMode.Location = new System.Drawing.Point(126, 12);
            this.comboBoxSelectionMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSelectionMode.Name = "comboBoxSelectionMode";
            this.comboBoxSelectionMode.Size = new System.Drawing.Size(188, 24);
            this.comboBoxSelectionMode.TabIndex = 0;
            this.comboBoxSelectionMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelection_SelectedIndexChanged);
            // 
            // panelViewMode
            // 
            this.panelViewMode.Controls.Add(this.labelViewMode);
            this.panelViewMode.Controls.Add(this.comboBoxViewMode);
            this.panelViewMode.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewMode.Location = new System.Drawing.Point(12, 268);
            this.panelViewMode.Margin = new System.Windows.Forms.Padding(2);
            this.panelViewMode.Name = "panelViewMode";
            this.panelViewMode.Size = new System.Drawing.Size(314, 38);
            this.panelViewMode.TabIndex = 5;
            // 
            // labelViewMode
            // 
            this.labelViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelViewMode.Location = new System.Drawing.Point(0, 16);
            this.labelViewMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelViewMode.Name = "labelViewMode";
            this.labelViewMode.Size = new System.Drawing.Size(121, 17);
            this.labelViewMode.TabIndex = 0;
            this.labelViewMode.Text = "View Mode";
            this.labelViewMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxViewMode
            // 
            this.comboBoxViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxViewMode.FormattingEnabled = true;
            this.comboBoxViewMode.Location = new System.Drawing.Point(126, 12);
            this.comboBoxViewMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxViewMode.Name = "comboBoxViewMode";
            this.comboBoxViewMode.Size = new System.Drawing.Size(188, 24);
            this.comboBoxViewMode.TabIndex = 0;
            this.comboBoxViewMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxViewMode_SelectedIndexChanged);
            // 
            // textBoxField
            // 
            this.textBoxField.ButtonIconKind2 = Stimulsoft.Controls.StiButtonIconKind.DropDownArrow;
            this.textBoxField.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxField.Location = new System.Drawing.Point(12, 126);
            this.textBoxField.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxField.Name = "textBoxField";
            this.textBoxField.ReadOnly = true;
            this.textBoxField.ShowButton2 = false;
            this.textBoxField.Size = new System.Drawing.Size(314, 24);
            this.textBoxField.TabIndex = 3;
            this.textBoxField.ButtonClick2 += new System.EventHandler(this.textBoxField_ButtonClick2);
            this.textBoxField.ButtonClick += new System.EventHandler(this.textBoxField_ButtonClick);
            this.textBoxField.TextChanged += new System.EventHandler(this.textBoxField_TextChanged);
            // 
            // labelField
            // 
            this.labelField.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelField.Location = new System.Drawing.Point(12, 94);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(314, 32);
            this.labelField.TabIndex = 2;
            this.labelField.Text = "Field";
            this.labelField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelValue
            // 
            this.labelValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelValue.Location = new System.Drawing.Point(12, 12);
            this.labelValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(314, 32);
            this.labelValue.TabIndex = 0;
            this.labelValue.Text = "Value";
            // 
            // panelCondition
            // 
            this.panelCondition.Controls.Add(this.labelCondition);
            this.panelCondition.Controls.Add(this.comboBoxCondition);
            this.panelCondition.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelCondition.Location = new System.Drawing.Point(12, 306);
            this.panelCondition.Name = "panelCondition";
            this.panelCondition.Size = new System.Drawing.Size(314, 38);
            this.panelCondition.TabIndex = 6;
            // 
            // labelCondition
            // 
            this.labelCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCondition.Location = new System.Drawing.Point(0, 15);
            this.labelCondition.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.Size = new System.Drawing.Size(121, 17);
            this.labelCondition.TabIndex = 3;
            this.labelCondition.Text = "Condition";
            this.labelCondition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxCondition
            // 
            this.comboBoxCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition.FormattingEnabled = true;
            this.comboBoxCondition.Location = new System.Drawing.Point(126, 12);
            this.comboBoxCondition.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxCondition.Name = "comboBoxCondition";
            this.comboBoxCondition.Size = new System.Drawing.Size(188, 24);
            this.comboBoxCondition.TabIndex = 0;
            this.comboBoxCondition.SelectedIndexChanged += new System.EventHandler(this.comboBoxCondition_SelectedIndexChanged);
            // 
            // panelInitialRangeSelection
            // 
            this.panelInitialRangeSelection.Controls.Add(this.labelInitialRangeSelection);
            this.panelInitialRangeSelection.Controls.Add(this.comboBoxInitialRangeSelection);
            this.panelInitialRangeSelection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelInitialRangeSelection.Location = new System.Drawing.Point(12, 382);
            this.panelInitialRangeSelection.Name = "panelInitialRangeSelection";
            this.panelInitialRangeSelection.Size = new System.Drawing.Size(314, 38);
            this.panelInitialRangeSelection.TabIndex = 8;
            // 
            // labelInitialRangeSelection
            // 
            this.labelInitialRangeSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelInitialRangeSelection.Location = new System.Drawing.Point(0, 15);
            this.labelInitialRangeSelection.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelInitialRangeSelection.Name = "labelInitialRangeSelection";
            this.labelInitialRangeSelection.Size = new System.Drawing.Size(121, 17);
            this.labelInitialRangeSelection.TabIndex = 3;
            this.labelInitialRangeSelection.Text = "Initial Selection";
            this.labelInitialRangeSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxInitialRangeSelection
            // 
            this.comboBoxInitialRangeSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInitialRangeSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInitialRangeSelection.FormattingEnabled = true;
            this.comboBoxInitialRangeSelection.Location = new System.Drawing.Point(126, 12);
            this.comboBoxInitialRangeSelection.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxInitialRangeSelection.Name = "comboBoxInitialRangeSelection";
            this.comboBoxInitialRangeSelection.Size = new System.Drawing.Size(188, 24);
            this.comboBoxInitialRangeSelection.TabIndex = 0;
            this.comboBoxInitialRangeSelection.SelectedIndexChanged += new System.EventHandler(this.comboBoxInitialRangeSelection_SelectedIndexChanged);
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
            this.contextMenuBar.Location = new System.Drawing.Point(226, 159);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(1);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(100, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.contextMenuBar.TabIndex = 13;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // menuExpression
            // 
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            // 
            // panelInitialRangeSelectionSource
            // 
            this.panelInitialRangeSelectionSource.Controls.Add(this.labelInitialRangeSelectionSource);
            this.panelInitialRangeSelectionSource.Controls.Add(this.comboBoxInitialRangeSelectionSource);
            this.panelInitialRangeSelectionSource.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelInitialRangeSelectionSource.Location = new System.Drawing.Point(12, 344);
            this.panelInitialRangeSelectionSource.Name = "panelInitialRangeSelectionSource";
            this.panelInitialRangeSelectionSource.Size = new System.Drawing.Size(314, 38);
            this.panelInitialRangeSelectionSource.TabIndex = 7;
            // 
            // labelInitialRangeSelectionSource
            // 
            this.labelInitialRangeSelectionSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelInitialRangeSelectionSource.Location = new System.Drawing.Point(0, 16);
            this.labelInitialRangeSelectionSource.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelInitialRangeSelectionSource.Name = "labelInitialRangeSelectionSource";
            this.labelInitialRangeSelectionSource.Size = new System.Drawing.Size(121, 17);
            this.labelInitialRangeSelectionSource.TabIndex = 3;
            this.labelInitialRangeSelectionSource.Text = "Initial Selection Source";
            this.labelInitialRangeSelectionSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxInitialRangeSelectionSource
            // 
            this.comboBoxInitialRangeSelectionSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInitialRangeSelectionSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInitialRangeSelectionSource.FormattingEnabled = true;
            this.comboBoxInitialRangeSelectionSource.Location = new System.Drawing.Point(126, 12);
            this.comboBoxInitialRangeSelectionSource.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxInitialRangeSelectionSource.Name = "comboBoxInitialRangeSelectionSource";
            this.comboBoxInitialRangeSelectionSource.Size = new System.Drawing.Size(188, 24);
            this.comboBoxInitialRangeSelectionSource.TabIndex = 0;
            this.comboBoxInitialRangeSelectionSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxInitialRangeSelectionSource_SelectedIndexChanged);
            // 
            // StiDatePickerElementEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 432);
            this.Controls.Add(this.textBoxField);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.labelField);
            this.Controls.Add(this.panelUi);
            this.Controls.Add(this.listBoxValues);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.panelCondition);
            this.Controls.Add(this.panelInitialRangeSelectionSource);
            this.Controls.Add(this.panelInitialRangeSelection);
            this.Controls.Add(this.panelViewMode);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StiDatePickerElementEditorForm";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Text = "Date Picker";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.panelUi.ResumeLayout(false);
            this.panelViewMode.ResumeLayout(false);
            this.panelCondition.ResumeLayout(false);
            this.panelInitialRangeSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.panelInitialRangeSelectionSource.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
