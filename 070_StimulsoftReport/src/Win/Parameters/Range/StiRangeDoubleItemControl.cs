/*
 * Edits a numeric range parameter with two text boxes separated by a dash label, plus an optional
 * drop-down of preset ranges. The constructor loads the preset items and the variable's current
 * value as text. The Value getter parses that text back into a DoubleRange, FloatRange or
 * DecimalRange, chosen by the variable's type. Choosing a preset fills both boxes and writes the
 * label and value to the variable through StiVariableHelper. Layout stays locked until the
 * constructor finishes; after that, each resize splits the free width evenly between the boxes.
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
    [ToolboxItem(false)]
    public class StiRangeDoubleItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region IStiItemControl
        /// <summary>
        /// Parses both boxes on every read using the current culture. Text that fails to parse
        /// gives 0, so "abc" and "5" yield a range from 0 to 5. Any type other than DoubleRange or
        /// FloatRange produces a DecimalRange.
        /// </summary>
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range = null;

                if (this.type == typeof(DoubleRange))
                {
                    double from = 0;
                    double to = 0;
                    double.TryParse(this.textBoxFrom.Text, out from);
                    double.TryParse(this.textBoxTo.Text, out to);
                    range = new DoubleRange(from, to);
                }
                else if (this.type == typeof(FloatRange))
                {
                    float from = 0;
                    float to = 0;
                    float.TryParse(this.textBoxFrom.Text, out from);
                    float.TryParse(this.textBoxTo.Text, out to);
                    range = new FloatRange(from, to);
                }
                else
                {
                    decimal from = 0;
                    decimal to = 0;
                    decimal.TryParse(this.textBoxFrom.Text, out from);
                    decimal.TryParse(this.textBoxTo.Text, out to);
                    range = new DecimalRange(from, to);
                }
                return range;
            }
        }
        #endregion

        #region IStiVariableControl
        public StiVariable Variable { get; }
        #endregion

        #region Fields
        /// <summary>
        /// Blocks CalculateLocations until the constructor has set the width and the contents.
        /// </summary>
        private bool locationsLock = true;
        /// <summary>
        /// The variable's range type, fixed in the constructor; it selects the numeric type that
        /// Value parses into.
        /// </summary>
        private Type type = null;
        private StiReport report = null;
        #endregion

        #region Event invokers
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.CalculateLocations();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Writes a chosen preset's bounds as text, then stores the preset's label and the reparsed
        /// Value on the variable, so the variable holds what the boxes show.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            var dialogInterRange = e.NewValue as StiDialogInfoRange;
            if (dialogInterRange != null)
            {
                this.textBoxFrom.Text = dialogInterRange.From.ToString();
                this.textBoxTo.Text = dialogInterRange.To.ToString();
                StiVariableHelper.SetVariableLabel(this.report, this.Variable, e.Label);
                StiVariableHelper.SetVariableValue(this.report, this.Variable, this.Value);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Example with the designer sizes: width 175, label 20, button 20 plus the 4-pixel panel,
        /// and padding 2 on each side give (175 - 20 - 24 - 4) / 2 = 63 per box. Integer division
        /// drops the odd pixel.
        /// </summary>
        private void CalculateLocations()
        {
            if (this.locationsLock)
                return;

            int dropDownWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            int labelWidth = this.label != null ? this.label.Width : 0;

            int elemWidth = (this.Width - labelWidth - dropDownWidth - this.Padding.Left - this.Padding.Right) / 2;

            if (this.textBoxFrom != null) this.textBoxFrom.Width = elemWidth;
            if (this.textBoxTo != null) this.textBoxTo.Width = elemWidth;
        }
        #endregion

        public StiRangeDoubleItemControl(StiVariable variable, StiReport report)
        {
            this.locationsLock = true;
            this.InitializeComponent();

            // A positive report ParameterWidth, scaled for the screen, overrides the default
            // width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.type = variable.Type;
            this.report = report;
            this.Variable = variable;
            bool isDecimalRange = variable.Type == typeof(DecimalRange);

            this.dropDownButton.ShowFullBorder = true;

            var listRanges = new List<StiDialogInfoRange>();
            // Presets are read as DecimalRange items for decimal variables and as DoubleRange
            // items for every other numeric type.
            Type compareType = isDecimalRange ? typeof(DecimalRange) : typeof(DoubleRange);

            var list = variable.DialogInfo.GetAndParseDialogInfoItems(compareType, null, null, report);

            for (int index = 0; index < list.Count; index++)
            {
                StiDialogInfoRange newRange = null;
                if (isDecimalRange)
                {
                    var decimalRange = list[index] as StiDecimalRangeDialogInfoItem;
                    newRange = new StiDialogInfoRange(decimalRange.From, decimalRange.To, decimalRange.Value);
                }
                else
                {
                    var decimalRange = list[index] as StiDoubleRangeDialogInfoItem;
                    newRange = new StiDialogInfoRange(decimalRange.From, decimalRange.To, decimalRange.Value);
                }
                listRanges.Add(newRange);
            }
            this.dropDownButton.ListRanges = listRanges;

            if (listRanges.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;

            // Without user values the boxes become read-only rather than disabled, and presets can
            // still fill them through the drop-down.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.ReadOnly = true;
                this.textBoxTo.ReadOnly = true;
            }

            // Bounds are shown with ToString in the current culture, the same culture that Value
            // parses with.
            var range = variable.ValueObject as Stimulsoft.Report.Range;

            if (range != null)
            {
                this.textBoxFrom.Text = range.FromObject.ToString();
                this.textBoxTo.Text = range.ToObject.ToString();
            }
            else
            {
                // When the value is a string containing the marker text checked here and the
                // variable is initialized by expression, it is replaced by the range evaluated
                // through report[variable.Name].
                string unprocessedValue = variable.ValueObject as string;
                if (!string.IsNullOrEmpty(unprocessedValue) && unprocessedValue.Contains("<<|>>") &&
                    variable.InitBy == StiVariableInitBy.Expression)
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

            // The width passes through StiParameterHelper.NewRequestProcessing; layout is then
            // unlocked and computed once for that final width.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);

            this.locationsLock = false;
            this.CalculateLocations();
        }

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
        /// The From box, the dash label and the To box dock left in that order, and the button and
        /// a 4-pixel spacer panel dock right. CalculateLocations resizes only the two boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxTo = new Stimulsoft.Controls.StiTextBox();
            this.textBoxFrom = new Stimulsoft.Controls.StiTextBox();
            this.label = new Stimulsoft.Controls.StiLabel();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.panelDropDown = new Panel();
            this.SuspendLayout();
            // 
            // textBoxTo
            // 
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new Point(66, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(47, 24);
            this.textBoxTo.TabIndex = 8;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(44, 24);
            this.textBoxFrom.TabIndex = 7;
            // 
            // label
            // 
            this.label.BackFill = Stimulsoft.Controls.StiFill.None;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new Point(46, 2);
            this.label.Name = "label";
            this.label.Size = new Size(20, 24);
            this.label.TabIndex = 6;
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
            this.dropDownButton.TabIndex = 9;
            this.dropDownButton.ItemChanged += DropDownButton_ItemChanged;
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            this.panelDropDown.TabIndex = 10;
            // 
            // StiRangeDoubleItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeDoubleItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(175, 28);
            this.ResumeLayout(false);

        }
        #endregion

        #region Components
        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.StiTextBox textBoxTo;
        private Stimulsoft.Controls.StiTextBox textBoxFrom;
        private Stimulsoft.Controls.StiLabel label;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;
        #endregion
    }
}
