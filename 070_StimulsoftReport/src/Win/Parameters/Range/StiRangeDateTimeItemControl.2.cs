/*
 * Shows a date-time or time-of-day range parameter as two pickers ("from" and "to") with an
 * optional drop-down of predefined ranges, and builds a DateTimeRange or TimeSpanRange from them.
 * The constructor loads the ranges and the variable's current value, then wires the handlers.
 * Picking a preset fills both pickers and writes the label and Value back through
 * StiVariableHelper. Each picker can sit in a null state, tracked by the isNotAssigned flags, and
 * that end of the range is then null. Layout stays locked until the constructor ends; after that,
 * every resize splits the free width between the two pickers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    [ToolboxItem(false)]
    public class StiRangeDateTimeItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region Fields
        /// <summary>
        /// True when the variable's type is DateTimeRange; any other type is treated as a
        /// time-of-day range.
        /// </summary>
        bool isDateTime;

        /// <summary>
        /// While true, Value returns null for that end of the range instead of the picker's value;
        /// the NullStateChanged handlers, SetCustomFormat* and the constructor keep these flags in
        /// step with the pickers.
        /// </summary>
        bool isNotAssignedFrom;
        bool isNotAssignedTo;
        /// <summary>
        /// Kept so that preset selection can write the label and value back to this report.
        /// </summary>
        StiReport report;
        #endregion

        #region IStiRangeItemControl.Value
        public object Value
        {
            // Reads the pickers on every call, so the result always reflects what they show now.
            get
            {
                if (isDateTime)
                {
                    DateTime? from = null;
                    if (!isNotAssignedFrom)
                    {
                        // In Date mode the "from" end is cut to midnight, so it covers the whole
                        // first day.
                        if (this.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                            from = dateTimeFrom.Value.Date;
                        else
                            from = dateTimeFrom.Value;
                    }
                    else
                        from = null;

                    DateTime? to = null;
                    if (!isNotAssignedTo)
                    {
                        // The "to" end is pushed to the last tick of its day so the whole day is
                        // included: a picked day D at 14:30 becomes D 00:00, then D+1 00:00, then
                        // D 23:59:59.9999999.
                        if (this.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                            to = dateTimeTo.Value.Date.AddDays(1).AddTicks(-1);
                        else
                            to = dateTimeTo.Value;
                    }
                    else
                        to = null;

                    return new DateTimeRange(from, to);
                }
                else
                {
                    // Only TimeOfDay is read here, so each end lies within a single day.
                    TimeSpan? from = null;
                    TimeSpan? to = null;

                    if (!isNotAssignedFrom)
                        from = dateTimeFrom.Value.TimeOfDay;

                    if (!isNotAssignedTo)
                        to = dateTimeTo.Value.TimeOfDay;

                    return new TimeSpanRange(from, to);
                }
            }
        }
        #endregion

        #region IStiVariableControl.Variable
        /// <summary>
        /// Set once in the constructor and read by the handlers and the Value getter.
        /// </summary>
        public StiVariable Variable { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Gives the two pickers equal widths from what is left after the label, the visible
        /// drop-down with its spacer panel, and the horizontal padding.
        /// </summary>
        private void CalculateLocations()
        {
            if (locationsLock) return;

            int dropDownWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            int labelWidth = this.label != null ? this.label.Width : 0;

            // With the default layout: (348 - 20 - (20 + 4) - 2 - 2) / 2 = 150 pixels for each
            // picker; integer division drops an odd pixel.
            int newWidth = (this.Width - labelWidth - dropDownWidth - this.Padding.Left - this.Padding.Right) / 2;

            if (this.dateTimeFrom != null)
                this.dateTimeFrom.Width = newWidth;

            if (this.dateTimeTo != null)
                this.dateTimeTo.Width = newWidth;
        }

        /// <summary>
        /// Puts a TimeSpan onto a fixed date so a picker can show it, with the day taken from
        /// ts.Days (at least 1) and each time part clamped to its valid range; anything that is not
        /// a TimeSpan, such as a null end, gives the current moment.
        /// </summary>
        DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan ts)
                return new DateTime(2000, 1, Math.Max(1, ts.Days), Math.Min(23, Math.Max(0, ts.Hours)), Math.Min(59, Math.Max(0, ts.Minutes)), Math.Min(59, Math.Max(0, ts.Seconds)), Math.Min(999, Math.Max(0, ts.Milliseconds)));
            else
                return DateTime.Now;
        }

        /// <summary>
        /// Restores the picker's visible format after it was blanked for the null state, then marks
        /// the end as assigned, so any value change makes it count again.
        /// </summary>
        void SetCustomFormatFrom(StiVariable variable)
        {
            if (isDateTime)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimeFrom, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                this.dateTimeFrom.Format = DateTimePickerFormat.Time;

            isNotAssignedFrom = false;
            this.dateTimeFrom.IsNullState = false;
        }

        void SetCustomFormatTo(StiVariable variable)
        {
            if (isDateTime)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimeTo, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                this.dateTimeTo.Format = DateTimePickerFormat.Time;

            isNotAssignedTo = false;
            this.dateTimeTo.IsNullState = false;
        }
        #endregion

        #region Handlers
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }
        /// <summary>
        /// Runs when a preset range is chosen. Both pickers are filled first, because Value is read
        /// back from them right after the label is stored.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            if (e.NewValue is StiDialogInfoRange dialogInfoRange)
            {
                if (isDateTime)
                {
                    // In date mode the preset ends are cast straight to DateTime; in time mode
                    // they go through ConvertTimeSpanToDateTime.
                    dateTimeFrom.Value = (DateTime)dialogInfoRange.From;
                    dateTimeTo.Value = (DateTime)dialogInfoRange.To;
                }
                else
                {
                    dateTimeFrom.Value = ConvertTimeSpanToDateTime(dialogInfoRange.From);
                    dateTimeTo.Value = ConvertTimeSpanToDateTime(dialogInfoRange.To);
                }

                StiVariableHelper.SetVariableLabel(this.report, this.Variable, e.Label);
                StiVariableHelper.SetVariableValue(this.report, this.Variable, this.Value);
            }
        }
        private void DateTimeFromPicker_ValueChanged(object sender, EventArgs e)
        {
            SetCustomFormatFrom(Variable);
        }
        private void DateTimeToPicker_ValueChanged(object sender, EventArgs e)
        {
            SetCustomFormatTo(Variable);
        }
        /// <summary>
        /// Mirrors the picker's null state into the flag, and restores the format only when the
        /// picker leaves the null state.
        /// </summary>
        private void DateTimeFrom_NullStateChanged(object sender, EventArgs e)
        {
            isNotAssignedFrom = dateTimeFrom.IsNullState;
            if (!dateTimeFrom.IsNullState) SetCustomFormatFrom(Variable);
        }

        private void DateTimeTo_NullStateChanged(object sender, EventArgs e)
        {
            isNotAssignedTo = dateTimeTo.IsNullState;
            if (!dateTimeTo.IsNullState) SetCustomFormatTo(Variable);
        }
        #endregion

        /// <summary>
        /// Starts true so that OnSizeChanged, raised while the constructor sets Width, does not lay
        /// out before setup is done.
        /// </summary>
        private bool locationsLock = true;

        public StiRangeDateTimeItemControl(StiVariable variable, StiReport report)
        {
            InitializeComponent();
            // DateAndTime needs more room, so it gets the long default width unless the report
            // sets its own ParameterWidth (scaled for DPI).
            int defSize = variable.DialogInfo.DateTimeType == StiDateTimeType.DateAndTime ? StiUX.DefaultLongRangeParameterWidth : StiUX.DefaultParameterWidth;            
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : defSize;
            this.Height = StiUX.DefaultParameterHeight;

            this.report = report;
            this.Variable = variable;
            isDateTime = variable.Type == typeof(DateTimeRange);

            this.dropDownButton.ShowFullBorder = true;

            var rangeList = new List<StiDialogInfoRange>();

            var t = isDateTime ? typeof(DateTimeRange) : typeof(TimeSpanRange);
            // Each parsed item is cast to the item class for the range type chosen here, so the
            // list must hold only that kind.
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(t, report: report);

            foreach (StiDialogInfoItem item in list)
            {
                StiDialogInfoRange range;
                if (isDateTime)
                {
                    var i = (StiDateTimeRangeDialogInfoItem)item;
                    range = new StiDialogInfoRange(i.From, i.To, i.Value);
                }
                else
                {
                    var i = (StiTimeSpanRangeDialogInfoItem)item;
                    range = new StiDialogInfoRange(i.From, i.To, i.Value);
                }

                rangeList.Add(range);
            }

            this.dropDownButton.ListRanges = rangeList;

            this.dateTimeFrom.NullStateChanged += new EventHandler(DateTimeFrom_NullStateChanged);
            this.dateTimeTo.NullStateChanged += new EventHandler(DateTimeTo_NullStateChanged);

            // Applies the starting format to both pickers and clears their null state before any
            // current value is loaded.
            SetCustomFormatFrom(variable);
            SetCustomFormatTo(variable);

            // With no presets, the button and its spacer panel are hidden; CalculateLocations then
            // gives their width to the pickers.
            if (rangeList.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;

            // Without user values, only the preset drop-down can change the range.
            this.dateTimeFrom.Enabled = variable.DialogInfo.AllowUserValues;
            this.dateTimeTo.Enabled = variable.DialogInfo.AllowUserValues;

            // A stored Range sets the pickers directly; for date ranges, a non-DateTime end keeps
            // the picker's current value.
            var currVal = variable.ValueObject as Stimulsoft.Report.Range;
            if (currVal != null)
            {

                if (isDateTime)
                {
                    this.dateTimeFrom.Value = currVal.FromObject is DateTime ? (DateTime)currVal.FromObject : dateTimeFrom.Value;
                    this.dateTimeTo.Value = currVal.ToObject is DateTime ? (DateTime)currVal.ToObject : dateTimeTo.Value;
                }
                else
                {
                    this.dateTimeFrom.Value = ConvertTimeSpanToDateTime(currVal.FromObject);
                    this.dateTimeTo.Value = ConvertTimeSpanToDateTime(currVal.ToObject);
                }

                // A null end is shown as a blank custom format in the null state, and its flag is
                // set so Value returns null for it.
                if (currVal.FromObject == null)
                {
                    this.dateTimeFrom.Format = DateTimePickerFormat.Custom;
                    this.dateTimeFrom.CustomFormat = " ";
                    this.dateTimeFrom.ShowNullState = true;
                    this.dateTimeFrom.IsNullState = true;
                    isNotAssignedFrom = true;
                }

                if (currVal.ToObject == null)
                {
                    this.dateTimeTo.Format = DateTimePickerFormat.Custom;
                    this.dateTimeTo.CustomFormat = " ";
                    this.dateTimeTo.ShowNullState = true;
                    this.dateTimeTo.IsNullState = true;
                    isNotAssignedTo = true;
                }
            }
            else
            {
                var param = variable.ValueObject as string;

                // A string value holding that marker, when the variable is set by an expression,
                // is evaluated through the report's indexer, and the resulting Range fills the
                // pickers.
                if (!string.IsNullOrEmpty(param) && param.Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
                {
                    var val = report[variable.Name] as Stimulsoft.Report.Range;
                    if (val != null)
                    {

                        // A failed cast or assignment is swallowed, which leaves the pickers at
                        // their defaults.
                        try
                        {
                            if (isDateTime)
                            {
                                this.dateTimeFrom.Value = ((DateTimeRange)val).FromDate;
                                this.dateTimeTo.Value = ((DateTimeRange)val).ToDate;
                            }
                            else
                            {
                                this.dateTimeFrom.Value = ConvertTimeSpanToDateTime(val.FromObject);
                                this.dateTimeTo.Value = ConvertTimeSpanToDateTime(val.ToObject);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            this.dateTimeFrom.TextAlign = this.dateTimeTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // The width is passed through this helper last, before layout is unlocked.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);

            // The ValueChanged handlers are attached only after the initial values are loaded, so
            // the constructor's own assignments do not run SetCustomFormat* again.
            this.dateTimeFrom.ValueChanged += new EventHandler(DateTimeFromPicker_ValueChanged);
            this.dateTimeTo.ValueChanged += new EventHandler(DateTimeToPicker_ValueChanged);

            // Unlock, then lay out once with the final width and drop-down visibility.
            this.locationsLock = false;
            CalculateLocations();
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.StiLabel label;
        private Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2 dropDownButton;
        private Stimulsoft.Controls.StiDateTimePicker dateTimeFrom;
        private Stimulsoft.Controls.StiDateTimePicker dateTimeTo;
        private System.Windows.Forms.Panel panelDropDown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelDropDown = new System.Windows.Forms.Panel();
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
            this.panelDropDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(322, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 22;
            // 
            // dateTimeTo
            // 
            this.dateTimeTo.Dock = System.Windows.Forms.DockStyle.Left;
            this.dateTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeTo.Location = new System.Drawing.Point(70, 2);
            this.dateTimeTo.Name = "dateTimeTo";
            this.dateTimeTo.Size = new System.Drawing.Size(66, 24);
            this.dateTimeTo.TabIndex = 21;
            this.dateTimeTo.Value = new System.DateTime(2022, 9, 7, 14, 5, 16, 550);
            // 
            // label
            // 
            this.label.BackFill = Stimulsoft.Controls.StiFill.None;
            this.label.Dock = System.Windows.Forms.DockStyle.Left;
            this.label.Location = new System.Drawing.Point(50, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(20, 24);
            this.label.TabIndex = 16;
            this.label.Text = "-";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dateTimeFrom
            // 
            this.dateTimeFrom.Dock = System.Windows.Forms.DockStyle.Left;
            this.dateTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeFrom.Location = new System.Drawing.Point(2, 2);
            this.dateTimeFrom.Name = "dateTimeFrom";
            this.dateTimeFrom.Size = new System.Drawing.Size(48, 24);
            this.dateTimeFrom.TabIndex = 20;
            this.dateTimeFrom.Value = new System.DateTime(2022, 9, 7, 14, 5, 16, 553);
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(326, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 19;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.Parameters.Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // StiRangeDateTimeItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dateTimeTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.dateTimeFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeDateTimeItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(348, 28);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeFrom)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
