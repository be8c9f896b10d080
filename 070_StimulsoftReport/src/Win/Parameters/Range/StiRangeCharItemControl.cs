/*
 * Edits a report variable that holds a character range. Two one-character text boxes are separated
 * by a dash label, and an optional drop-down offers predefined ranges. The constructor fills the
 * drop-down from the variable's dialog info and seeds the boxes from the variable's current range.
 * When the variable is initialized by an expression, it uses the report's evaluated value instead.
 * Picking a drop-down range fills both boxes and writes the label and the new CharRange back to
 * the report variable. The locationsLock flag holds width layout back until construction has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    [ToolboxItem(false)]
    public class StiRangeCharItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region Properties
        public object Value
        {
            get
            {
                // An empty box gives a space character, so reading Value never fails on blank
                // input. Only the first character is used, which matches MaxLength 1.
                return new CharRange
                    (
                    textBoxFrom.Text.Length == 0 ? ' ' : textBoxFrom.Text.ToCharArray()[0], 
                    textBoxTo.Text.Length == 0 ? ' ' : textBoxTo.Text.ToCharArray()[0]);
            }
        }

        public StiVariable Variable { get; }
        #endregion

        #region Handlers
        /// <summary>
        /// Only StiDialogInfoRange values are handled. Anything else leaves the boxes and the
        /// variable unchanged.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();

            if (e.NewValue is StiDialogInfoRange dialogInfoRange)
            {
                this.textBoxFrom.Text = dialogInfoRange.From.ToString();
                this.textBoxTo.Text = dialogInfoRange.To.ToString();

                // Value is read after both boxes are updated, so the stored CharRange matches the
                // chosen range.
                StiVariableHelper.SetVariableLabel(report, Variable, e.Label);
                StiVariableHelper.SetVariableValue(report, Variable, this.Value);
            }
        }
        #endregion

        #region Methods.Override
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Splits the width left over after the label, the drop-down button with its spacer panel,
        /// and the horizontal padding equally between the two boxes. Example: 175 − 20 − (20 + 4) −
        /// 2 − 2 = 127, and 127 / 2 = 63 each, since integer division drops the remainder.
        /// </summary>
        private void CalculateLocations()
        {
            if (locationsLock)
                return;

            var dropDownWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            var labelWidth = this.label != null ? this.label.Width : 0;
            var width = (Width - labelWidth - dropDownWidth - Padding.Left - Padding.Right) / 2;

            if (this.textBoxFrom != null)
                this.textBoxFrom.Width = width;

            if (this.textBoxTo != null)
                this.textBoxTo.Width = width;
        }
        #endregion

        /// <summary>
        /// Set to true during construction so that size changes from InitializeComponent and the
        /// width assignments don't lay out children before all settings are applied.
        /// </summary>
        private bool locationsLock = false;
        private StiReport report;
        private IContainer components;
        private StiTextBox textBoxTo;
        private StiTextBox textBoxFrom;
        private StiLabel label;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;

        public StiRangeCharItemControl(StiVariable variable, StiReport report)
        {
            this.locationsLock = true;

            InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            this.report = report;

            this.Variable = variable;

            this.dropDownButton.ShowFullBorder = true;

            // Each parsed item is cast to StiCharRangeDialogInfoItem. If there are no ranges, the
            // button and its spacer are hidden, and CalculateLocations then counts their width as
            // zero.
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(CharRange), null, null, report);
            var ranges = new List<StiDialogInfoRange>();

            foreach (StiCharRangeDialogInfoItem item in list)
            {
                ranges.Add(new StiDialogInfoRange(item.From, item.To, item.Value));
            }

            this.dropDownButton.ListRanges = ranges;
            if (ranges.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;

            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.ReadOnly = true;
                this.textBoxTo.ReadOnly = true;
            }

            if (variable.ValueObject is Stimulsoft.Report.Range range)
            {
                this.textBoxFrom.Text = range.FromObject.ToString();
                this.textBoxTo.Text = range.ToObject.ToString();
            }
            else if (variable.ValueObject is string stingValue)
            {
                // A string containing the "<<|>>" marker, combined with expression initialization,
                // is resolved through the report's evaluated variable. The boxes stay empty if
                // that value is not a Range.
                if (!string.IsNullOrEmpty(stingValue)
                    && stingValue.Contains("<<|>>")
                    && variable.InitBy == StiVariableInitBy.Expression)
                {
                    range = report[variable.Name] as Stimulsoft.Report.Range;
                    if (range != null)
                    {
                        this.textBoxFrom.Text = range.FromObject.ToString();
                        this.textBoxTo.Text = range.ToObject.ToString();
                    }
                }
            }

            this.textBoxFrom.TextAlign = this.textBoxTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // Layout is unlocked and calculated once, only after the final width is set.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, Width);
            this.locationsLock = false;
            CalculateLocations();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.textBoxTo = new StiTextBox();
            this.textBoxFrom = new StiTextBox();
            this.label = new StiLabel();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.panelDropDown = new Panel();
            this.SuspendLayout();
            // 
            // textBoxTo
            // 
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new Point(86, 2);
            this.textBoxTo.MaxLength = 1;
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(48, 24);
            this.textBoxTo.TabIndex = 13;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new Point(2, 2);
            this.textBoxFrom.MaxLength = 1;
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(64, 24);
            this.textBoxFrom.TabIndex = 12;
            // 
            // label
            // 
            this.label.BackFill = StiFill.None;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new Point(66, 2);
            this.label.Name = "label";
            this.label.Size = new Size(20, 24);
            this.label.TabIndex = 11;
            this.label.Text = "-";
            this.label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new Size(20, 24);
            this.dropDownButton.TabIndex = 14;
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            this.panelDropDown.TabIndex = 15;
            // 
            // StiRangeCharItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeCharItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(175, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
