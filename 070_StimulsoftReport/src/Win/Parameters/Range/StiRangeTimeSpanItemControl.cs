/*
 * Edits a time-span range variable with two time-span pickers separated by a dash label, plus an
 * optional drop-down of predefined ranges. The constructor sizes the control and fills the
 * drop-down from the variable's dialog items. It hides the drop-down when there are none and
 * enables the pickers only when user values are allowed. It then preloads the pickers from the
 * variable's Range value or from an evaluated range expression. Choosing a predefined range copies
 * its bounds into the pickers and writes the label and the new value back to the variable.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    [ToolboxItem(false)]
    public class StiRangeTimeSpanItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region Fields
        private StiReport report;
        /// <summary>
        /// Starts true so that size changes during InitializeComponent and the constructor do not
        /// lay out the pickers early. The constructor clears it as its last step.
        /// </summary>
        private bool locationsLock = true;
        #endregion
        #region Properties
        /// <summary>
        /// A new TimeSpanRange is built from the pickers on each read; nothing is cached.
        /// </summary>
        public object Value => new TimeSpanRange(timeSpanPickerFrom.Value, timeSpanPickerTo.Value);

        public StiVariable Variable { get; }
        #endregion

        #region Events Handlers

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.CalculateLocations();
        }

        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            // Only range items are handled. Their bounds are cast directly to TimeSpan, and the
            // label is stored before the value.
            if (e.NewValue is StiDialogInfoRange)
            {
                var infoRange = e.NewValue as StiDialogInfoRange;
                this.timeSpanPickerFrom.Value = (TimeSpan)infoRange.From;
                this.timeSpanPickerTo.Value = (TimeSpan)infoRange.To;
                StiVariableHelper.SetVariableLabel(this.report, this.Variable, e.Label);
                StiVariableHelper.SetVariableValue(this.report, this.Variable, this.Value);
            }
        }
        #endregion

        #region Methods
        private void CalculateLocations()
        {
            if (this.locationsLock)
                return;

            // The drop-down button and its spacer panel take space only while the button is
            // visible. With width 175, label 20, button 20 plus panel 4 and padding 2+2, each
            // picker gets (175-20-24-4)/2 = 63.
            var dropDownButtonWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            var labelWidth = this.label != null ? this.label.Width : 0;
            var width = (this.Width - labelWidth - dropDownButtonWidth - this.Padding.Left - this.Padding.Right) / 2;

            if (this.timeSpanPickerFrom != null)
                this.timeSpanPickerFrom.Width = width;

            if (this.timeSpanPickerTo != null)
                this.timeSpanPickerTo.Width = width;
        }

        public StiRangeTimeSpanItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();
            // Without a report width, the control uses three quarters of the default long-range
            // width.
            int lastWidth = (int)(StiUX.DefaultLongRangeParameterWidth * 0.75);
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : lastWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.report = report;
            this.Variable = variable;

            this.dropDownButton.ShowFullBorder = true;

            var listRanges = new List<StiDialogInfoRange>();
            var infoItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(TimeSpanRange), null, null, report);
            // Each parsed item is cast to StiTimeSpanRangeDialogInfoItem, and its From, To and
            // Value become one drop-down entry.
            foreach (StiTimeSpanRangeDialogInfoItem item in infoItems)
            {
                listRanges.Add(new StiDialogInfoRange(item.From, item.To, item.Value));
            }
            this.dropDownButton.ListRanges = listRanges;

            // Hiding the button and spacer here lets CalculateLocations give their width to the
            // pickers.
            if (listRanges.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;
            
            this.timeSpanPickerFrom.Enabled = variable.DialogInfo.AllowUserValues;
            this.timeSpanPickerTo.Enabled = variable.DialogInfo.AllowUserValues;

            var range = variable.ValueObject as Stimulsoft.Report.Range;

            // A bound is copied only when it is a TimeSpan; otherwise that picker keeps the
            // 00:00:00 from the designer.
            if (range != null)
            {
                var from = range.FromObject;
                if (from is TimeSpan) this.timeSpanPickerFrom.Value = (TimeSpan)from;

                var to = range.ToObject;
                if (to is TimeSpan) this.timeSpanPickerTo.Value = (TimeSpan)to;
            }

            else if (variable.ValueObject is string && ((string)variable.ValueObject).Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
            {
                // An expression holding the range separator is evaluated through the report
                // indexer. The bounds are read only when the result is a TimeSpanRange whose ends
                // are TimeSpan values.
                var dtRange = report[variable.Name] as TimeSpanRange;
                if (dtRange != null)
                {
                    var from = dtRange.FromObject;
                    if (from is TimeSpan) this.timeSpanPickerFrom.Value = (TimeSpan)from;

                    var to = dtRange.ToObject;
                    if (to is TimeSpan) this.timeSpanPickerTo.Value = (TimeSpan)to;
                }
            }

            this.timeSpanPickerTo.TextAlign = this.timeSpanPickerFrom.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            this.Width = (int)StiParameterHelper.NewRequestProcessing(variable, this.Width);
            // Unlocks layout and runs it once with the final width.
            this.locationsLock = false;
            this.CalculateLocations();
        }

        #endregion

        #region Methods.OverrideMethods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code
        private void InitializeComponent()
        {
            this.label = new StiLabel();
            this.panelDropDown = new System.Windows.Forms.Panel();
            this.timeSpanPickerTo = new Stimulsoft.Controls.StiTimeSpanPicker();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.timeSpanPickerFrom = new Stimulsoft.Controls.StiTimeSpanPicker();
            this.SuspendLayout();
            this.label.BackFill = StiFill.App;
            this.label.Dock = System.Windows.Forms.DockStyle.Left;
            this.label.Location = new System.Drawing.Point(66, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(20, 24);
            this.label.TabIndex = 16;
            this.label.Text = "-";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.panelDropDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 24;
            this.timeSpanPickerTo.Dock = System.Windows.Forms.DockStyle.Left;
            this.timeSpanPickerTo.Location = new System.Drawing.Point(86, 2);
            this.timeSpanPickerTo.Name = "timeSpanPickerTo";
            this.timeSpanPickerTo.Padding = new System.Windows.Forms.Padding(2);
            this.timeSpanPickerTo.Size = new System.Drawing.Size(50, 24);
            this.timeSpanPickerTo.TabIndex = 23;
            this.timeSpanPickerTo.Text = "   .  :  :  .";
            this.timeSpanPickerTo.Value = System.TimeSpan.Parse("00:00:00");
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 19;
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            this.timeSpanPickerFrom.Dock = System.Windows.Forms.DockStyle.Left;
            this.timeSpanPickerFrom.Location = new System.Drawing.Point(2, 2);
            this.timeSpanPickerFrom.Name = "timeSpanPickerFrom";
            this.timeSpanPickerFrom.Padding = new System.Windows.Forms.Padding(2);
            this.timeSpanPickerFrom.Size = new System.Drawing.Size(64, 24);
            this.timeSpanPickerFrom.TabIndex = 22;
            this.timeSpanPickerFrom.Text = "   .  :  :  .";
            this.timeSpanPickerFrom.Value = System.TimeSpan.Parse("00:00:00");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.timeSpanPickerTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.dropDownButton);
            this.Controls.Add(this.timeSpanPickerFrom);
            this.Name = "StiRangeTimeSpanItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(175, 28);
            this.ResumeLayout(false);
        }

        private StiLabel label;
        private StiTimeSpanPicker timeSpanPickerFrom;
        private Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2 dropDownButton;
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiTimeSpanPicker timeSpanPickerTo;
        private Panel panelDropDown;
        #endregion
    }
}
