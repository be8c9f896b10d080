/*
 * Edits a date/time or time-of-day range parameter with two pickers separated by a dash label,
 * plus an optional drop-down of preset ranges. The constructor loads the variable's preset items
 * and its current value into the pickers. The Value getter turns the pickers back into a
 * DateTimeRange or TimeSpanRange, leaving a bound null when its picker is in null state. Picker
 * null-state and value events keep the isNotAssigned flags in step with what is shown, and
 * choosing a preset writes the label and the new value to the variable through StiVariableHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    /// <summary>
    /// Kept out of the designer toolbox; instances are built in code from a variable and a report.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRangeDateTimeItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region IStiItemControl
        /// <summary>
        /// Builds a new range on every read; the kind of range follows isDateTime, which the
        /// constructor sets once from the variable's type.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.isDateTime)
                {
                    DateTime? dateTimeFromFrom = null;
                    DateTime? dateTimeFromTo = null;

                    // A bound whose picker is in null state becomes null, which leaves that side
                    // of the range open.
                    if (!this.isNotAssignedFrom)
                    {
                        // For a Date-only variable the lower bound is cut to midnight, so the
                        // whole first day is included.
                        if (this.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                            dateTimeFromFrom = this.dateTimeFrom.Value.Date;
                        else
                            dateTimeFromFrom = this.dateTimeFrom.Value;
                    }
                    else
                        dateTimeFromFrom = null;

                    if (!this.isNotAssignedTo)
                    {
                        // For a Date-only variable the upper bound is stretched to the last tick
                        // of its day, so the whole last day is included: a picker showing some day
                        // at 14:00 gives that day at 23:59:59.9999999.
                        if (this.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                            dateTimeFromTo = this.dateTimeTo.Value.Date.AddDays(1).AddTicks(-1);
                        else
                            dateTimeFromTo = this.dateTimeTo.Value;
                    }
                    else
                        dateTimeFromTo = null;

                    return new DateTimeRange(dateTimeFromFrom, dateTimeFromTo);
                }

                // In the time-only variant only each picker's time of day is kept, and its date
                // part is dropped.
                TimeSpan? timeSpanFromFrom = null;
                TimeSpan? timeSpanFromTo = null;
                if (!this.isNotAssignedFrom)
                    timeSpanFromFrom = this.dateTimeFrom.Value.TimeOfDay;

                if (!this.isNotAssignedTo)
                    timeSpanFromTo = this.dateTimeTo.Value.TimeOfDay;

                return new TimeSpanRange(timeSpanFromFrom, timeSpanFromTo);
            }
        }
        #endregion

        #region IStiVariableControl
        /// <summary>
        /// Set only in the constructor; the handlers pass it to the format helper and to
        /// StiVariableHelper.
        /// </summary>
        public StiVariable Variable { get; }
        #endregion

        #region Fields
        /// <summary>
        /// True when the variable's type is DateTimeRange; any other type is edited as a
        /// TimeSpanRange.
        /// </summary>
        private bool isDateTime = false;
        /// <summary>
        /// Mirrors dateTimeFrom.IsNullState; while it is true the lower bound of Value is null.
        /// </summary>
        private bool isNotAssignedFrom;
        private bool isNotAssignedTo;
        private StiReport report = null;

        /// <summary>
        /// Blocks CalculateLocations while the constructor sets Width and fills the controls;
        /// cleared at the end of the constructor.
        /// </summary>
        private bool locationsLock = true;
        #endregion

        #region Methods
        private void CalculateLocations()
        {
            if (this.locationsLock)
                return;

            // Worked example with the designer sizes: width 348, label 20, button 20 plus the
            // 4-pixel panel, and padding 2 on each side give (348 - 20 - 24 - 4) / 2 = 150 for
            // each picker. A hidden drop-down counts as 0.
            int dropDownWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            int labelWidth = this.label != null ? this.label.Width : 0;

            int elemWidth = (this.Width - labelWidth - dropDownWidth - this.Padding.Left - this.Padding.Right) / 2;

            if (this.dateTimeFrom != null) this.dateTimeFrom.Width = elemWidth;
            if (this.dateTimeTo != null) this.dateTimeTo.Width = elemWidth;
        }

        /// <summary>
        /// Places a TimeSpan on a fixed year and January so that a picker can show it. Hours,
        /// minutes, seconds and milliseconds are clamped to clock ranges, and a day count of 0
        /// becomes day 1, so 02:30:00 shows as day 1 at 02:30. Anything that is not a TimeSpan,
        /// null included, gives the current time.
        /// </summary>
        private DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan)
            {
                TimeSpan ts = (TimeSpan)obj;
                return new DateTime(2000, 1, Math.Max(1, ts.Days), Math.Min(23, Math.Max(0, ts.Hours)), Math.Min(59, Math.Max(0, ts.Minutes)),
                    Math.Min(59, Math.Max(0, ts.Seconds)), Math.Min(999, Math.Max(0, ts.Milliseconds)));
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Restores the normal display format and takes dateTimeFrom out of null state, replacing
        /// the blank custom format used for a null bound; the flag is cleared so that Value reads
        /// the picker again.
        /// </summary>
        private void SetCustomFormatFrom(StiVariable variable)
        {
            if (this.isDateTime)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(dateTimeFrom, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                dateTimeFrom.Format = DateTimePickerFormat.Time;

            this.isNotAssignedFrom = false;
            this.dateTimeFrom.IsNullState = false;
        }

        private void SetCustomFormatTo(StiVariable variable)
        {
            if (this.isDateTime)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(dateTimeTo, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                dateTimeTo.Format = DateTimePickerFormat.Time;

            this.isNotAssignedTo = false;
            this.dateTimeTo.IsNullState = false;
        }
        #endregion

        #region Event invokers
        /// <summary>
        /// Splits the width between the pickers again on every resize; the split is skipped while
        /// locationsLock is set.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.CalculateLocations();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Applies a preset chosen from the drop-down by setting both pickers and then writing the
        /// preset's label and the recomputed Value to the variable. Value is read only after both
        /// pickers are set, so it carries the preset's bounds.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            var dialogInfoRange = e.NewValue as StiDialogInfoRange;
            if (dialogInfoRange != null)
            {
                if (this.isDateTime)
                {
                    // Date presets carry DateTime bounds, while time presets carry TimeSpan bounds
                    // that go through ConvertTimeSpanToDateTime.
                    this.dateTimeFrom.Value = (DateTime)dialogInfoRange.From;
                    this.dateTimeTo.Value = (DateTime)dialogInfoRange.To;
                }
                else
                {
                    this.dateTimeFrom.Value = ConvertTimeSpanToDateTime(dialogInfoRange.From);
                    this.dateTimeTo.Value = ConvertTimeSpanToDateTime(dialogInfoRange.To);
                }
                StiVariableHelper.SetVariableLabel(this.report, this.Variable, e.Label);
                StiVariableHelper.SetVariableValue(this.report, this.Variable, this.Value);
            }
        }

        /// <summary>
        /// Any edit of the lower picker restores its format and ends its null state.
        /// </summary>
        private void DateTimeFromPicker_ValueChanged(object sender, EventArgs e)
        {
            SetCustomFormatFrom(this.Variable);
        }

        private void DateTimeToPicker_ValueChanged(object sender, EventArgs e)
        {
            SetCustomFormatTo(this.Variable);
        }

        /// <summary>
        /// Keeps isNotAssignedFrom in step with the picker; when the user leaves null state, the
        /// normal format replaces the blank one.
        /// </summary>
        private void DateTimeFrom_NullStateChanged(object sender, EventArgs e)
        {
            this.isNotAssignedFrom = this.dateTimeFrom.IsNullState;

            if (!this.dateTimeFrom.IsNullState)
            {
                SetCustomFormatFrom(this.Variable);
            }
        }

        private void DateTimeTo_NullStateChanged(object sender, EventArgs e)
        {
            this.isNotAssignedTo = this.dateTimeTo.IsNullState;

            if (!this.dateTimeTo.IsNullState)
            {
                SetCustomFormatTo(this.Variable);
            }
        }
        #endregion

        #region DateTime

        /// <summary>
        /// Order matters here. Layout stays locked until every child is filled, and the
        /// ValueChanged handlers are attached only after the initial values are loaded, so loading
        /// does not run the format reset that clears null state.
        /// </summary>
        public StiRangeDateTimeItemControl(StiVariable variable, StiReport report)
        {
            this.locationsLock = true;
            this.InitializeComponent();

            // Date-and-time variables default to the wider range width; a positive report
            // ParameterWidth, scaled for the screen, overrides either default.
            var defaultWidth = variable.DialogInfo.DateTimeType == StiDateTimeType.DateAndTime
                ? StiUX.DefaultLongRangeParameterWidth
                : StiUX.DefaultParameterWidth;
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : defaultWidth;
            this.Height = StiUX.DefaultParameterHeight;
            this.report = report;

            this.Variable = variable;
            this.isDateTime = variable.Type == typeof(DateTimeRange);

            this.dropDownButton.ShowFullBorder = true;

            // Each preset item becomes a StiDialogInfoRange holding From, To and its Value for the
            // drop-down list.
            var listRanges = new List<StiDialogInfoRange>();
            Type compareType = this.isDateTime ? typeof(DateTimeRange) : typeof(TimeSpanRange);

            var list = variable.DialogInfo.GetAndParseDialogInfoItems(compareType, null, null, report);
            foreach (var item in list)
            {
                StiDialogInfoRange newRange = null;

                if (this.isDateTime)
                {
                    var dateRange = (StiDateTimeRangeDialogInfoItem)item;
                    newRange = new StiDialogInfoRange(dateRange.From, dateRange.To, dateRange.Value);
                }
                else
                {
                    var dateRange = (StiTimeSpanRangeDialogInfoItem)item;
                    newRange = new StiDialogInfoRange(dateRange.From, dateRange.To, dateRange.Value);
                }

                listRanges.Add(newRange);
            }

            this.dropDownButton.ListRanges = listRanges;

            this.dateTimeFrom.NullStateChanged += DateTimeFrom_NullStateChanged;
            this.dateTimeTo.NullStateChanged += DateTimeTo_NullStateChanged;

            // Both pickers start in their normal format and count as assigned; null bounds in the
            // current value switch them to null state further down.
            SetCustomFormatFrom(variable);
            SetCustomFormatTo(variable);

            // With no presets the button and its spacer panel are hidden, and CalculateLocations
            // then gives their width to the pickers.
            if (listRanges.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;

            // When user values are not allowed the pickers are disabled, but presets can still be
            // chosen from the drop-down.
            this.dateTimeFrom.Enabled = variable.DialogInfo.AllowUserValues;
            this.dateTimeTo.Enabled = variable.DialogInfo.AllowUserValues;

            var range = variable.ValueObject as Stimulsoft.Report.Range;

            if (range != null)
            {
                if (this.isDateTime)
                {
                    // A bound that is not a DateTime leaves the picker at its current value.
                    this.dateTimeFrom.Value = range.FromObject is DateTime time ? time : this.dateTimeFrom.Value;
                    this.dateTimeTo.Value = range.ToObject is DateTime objectTime ? objectTime : this.dateTimeTo.Value;
                }
                else
                {
                    this.dateTimeFrom.Value = ConvertTimeSpanToDateTime(range.FromObject);
                    this.dateTimeTo.Value = ConvertTimeSpanToDateTime(range.ToObject);
                }

                // A null bound shows as a blank picker: the single-space custom format hides the
                // text, and null state marks the picker unassigned so that Value returns null for
                // that side.
                if (range.FromObject == null)
                {
                    this.dateTimeFrom.Format = DateTimePickerFormat.Custom;
                    this.dateTimeFrom.CustomFormat = " ";
                    this.dateTimeFrom.ShowNullState = true;
                    this.dateTimeFrom.IsNullState = true;
                    this.isNotAssignedFrom = true;
                }
                if (range.ToObject == null)
                {
                    this.dateTimeTo.Format = DateTimePickerFormat.Custom;
                    this.dateTimeTo.CustomFormat = " ";
                    this.dateTimeTo.ShowNullState = true;
                    this.dateTimeTo.IsNullState = true;
                    this.isNotAssignedTo = true;

                }
            }
            else
            {
                // When the value is a string containing the marker text checked here and the
                // variable is initialized by expression, the range evaluated through
                // report[variable.Name] fills the pickers instead.
                string unprocessedValue = variable.ValueObject as string;
                if (!string.IsNullOrEmpty(unprocessedValue) && unprocessedValue.Contains("<<|>>") &&
                    variable.InitBy == StiVariableInitBy.Expression)
                {
                    var resultRange = report[variable.Name] as Stimulsoft.Report.Range;
                    if (resultRange != null)
                    {
                        // Any exception while casting or assigning the evaluated range is
                        // swallowed, which leaves the pickers as they were.
                        try
                        {
                            if (this.isDateTime)
                            {
                                this.dateTimeFrom.Value = ((DateTimeRange)resultRange).FromDate;
                                this.dateTimeTo.Value = ((DateTimeRange)resultRange).ToDate;
                            }
                            else
                            {
                                this.dateTimeFrom.Value = ConvertTimeSpanToDateTime(resultRange.FromObject);
                                this.dateTimeTo.Value = ConvertTimeSpanToDateTime(resultRange.ToObject);
                            }
                        }
                        catch
                        { }
                    }
                }
            }

            this.dateTimeFrom.TextAlign = this.dateTimeTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // The final width comes from StiParameterHelper.NewRequestProcessing; layout is then
            // unlocked and computed once for that width.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);

            this.dateTimeFrom.ValueChanged += DateTimeFromPicker_ValueChanged;
            this.dateTimeTo.ValueChanged += DateTimeToPicker_ValueChanged;

            this.locationsLock = false;
            this.CalculateLocations();
        }
        #endregion

        #region  Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// From, the dash label and To dock left in that order, and the button and its 4-pixel
        /// spacer panel dock right. The constructor and CalculateLocations replace the designer
        /// sizes set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDropDown = new Panel();
            this.dateTimeTo = new Stimulsoft.Controls.StiDateTimePicker();
            this.label = new Stimulsoft.Controls.StiLabel();
            this.dateTimeFrom = new Stimulsoft.Controls.StiDateTimePicker();
            this.dropDownButton = new Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeFrom)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(322, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            this.panelDropDown.TabIndex = 22;
            // 
            // dateTimeTo
            // 
            this.dateTimeTo.Dock = DockStyle.Left;
            this.dateTimeTo.Format = DateTimePickerFormat.Custom;
            this.dateTimeTo.Location = new Point(70, 2);
            this.dateTimeTo.Name = "dateTimeTo";
            this.dateTimeTo.Size = new Size(66, 24);
            this.dateTimeTo.TabIndex = 21;
            this.dateTimeTo.Value = new DateTime(2022, 9, 7, 14, 5, 16, 550);
            // 
            // label
            // 
            this.label.BackFill = Stimulsoft.Controls.StiFill.None;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new Point(50, 2);
            this.label.Name = "label";
            this.label.Size = new Size(20, 24);
            this.label.TabIndex = 16;
            this.label.Text = "-";
            this.label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dateTimeFrom
            // 
            this.dateTimeFrom.Dock = DockStyle.Left;
            this.dateTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dateTimeFrom.Location = new Point(2, 2);
            this.dateTimeFrom.Name = "dateTimeFrom";
            this.dateTimeFrom.Size = new Size(48, 24);
            this.dateTimeFrom.TabIndex = 20;
            this.dateTimeFrom.Value = new DateTime(2022, 9, 7, 14, 5, 16, 553);
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new Point(326, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new Size(20, 24);
            this.dropDownButton.TabIndex = 19;
            this.dropDownButton.ItemChanged += DropDownButton_ItemChanged;
            // 
            // StiRangeDateTimeItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dateTimeTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.dateTimeFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeDateTimeItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(348, 28);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeFrom)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Components
        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.StiLabel label;
        private Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2 dropDownButton;
        private Stimulsoft.Controls.StiDateTimePicker dateTimeFrom;
        private Stimulsoft.Controls.StiDateTimePicker dateTimeTo;
        private Panel panelDropDown;
        #endregion
    }
}
