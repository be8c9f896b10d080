/*
 * Shows a numeric range parameter as two text boxes with an optional drop-down of predefined
 * ranges, and parses their text into a DoubleRange, FloatRange or DecimalRange according to the
 * variable's type. The constructor loads the presets and the current value, or evaluates an
 * expression value, into the boxes. Picking a preset puts its ends into the boxes as text, then
 * stores the label and the parsed Value through StiVariableHelper. Resizing is held off until the
 * constructor ends; after that the two boxes share the free width equally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    [ToolboxItem(false)]
    public class StiRangeDoubleItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region Fields
        /// <summary>
        /// The variable's range type; it decides which numeric type Value parses to.
        /// </summary>
        Type type;
        StiReport report;
        #endregion

        #region IStiRangeItemControl.Value
        /// <summary>
        /// Parsed fresh on each read. Text that fails to parse, including empty text, gives 0 for
        /// that end, and parsing uses the current culture.
        /// </summary>
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range = null;
                if (this.type == typeof(DoubleRange))
                {
                    double val1 = 0;
                    double val2 = 0;
                    double.TryParse(this.textBoxFrom.Text, out val1);
                    double.TryParse(this.textBoxTo.Text, out val2);
                    range = new DoubleRange(val1, val2);
                }
                else if (this.type == typeof(FloatRange))
                {
                    float val1 = 0;
                    float val2 = 0;
                    float.TryParse(this.textBoxFrom.Text, out val1);
                    float.TryParse(this.textBoxTo.Text, out val2);
                    range = new FloatRange(val1, val2);
                }
                else
                {
                    decimal val1 = 0;
                    decimal val2 = 0;
                    decimal.TryParse(this.textBoxFrom.Text, out val1);
                    decimal.TryParse(this.textBoxTo.Text, out val2);
                    range = new DecimalRange(val1, val2);
                }
                
                return range;
            }
        }
        #endregion

        #region IStiVariableControl.Variable
        public StiVariable Variable { get; }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }

        #region Handlers
        /// <summary>
        /// Fills both boxes with the preset's ends as text, so the Value that is stored next is
        /// parsed back from that text.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            if (e.NewValue is StiDialogInfoRange dialogInfoRange)
            {
                this.textBoxFrom.Text = dialogInfoRange.From.ToString();
                this.textBoxTo.Text = dialogInfoRange.To.ToString();

                StiVariableHelper.SetVariableLabel(this.report, this.Variable, e.Label);
                StiVariableHelper.SetVariableValue(this.report, this.Variable, this.Value);
            }
        }
        #endregion
        /// <summary>
        /// Same split as in the date-time control: with the default size, (175 - 20 - 24 - 2 - 2) /
        /// 2 = 63 pixels each, after integer division.
        /// </summary>
        void CalculateLocations()
        {
            if (locationsLock) return;

            int dropDownWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            int labelWidth = this.label != null ? this.label.Width : 0;

            int newWidth = (this.Width - labelWidth - dropDownWidth - this.Padding.Left - this.Padding.Right) / 2;

            if (this.textBoxFrom != null)
                this.textBoxFrom.Width = newWidth;

            if (this.textBoxTo != null)
                this.textBoxTo.Width = newWidth;
        }


        /// <summary>
        /// True until the constructor ends, so resizes during setup are ignored.
        /// </summary>
        bool locationsLock = true;

        public StiRangeDoubleItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.type = variable.Type;
            this.report = report;
            this.Variable = variable;
            bool isDecimal = variable.Type == typeof(DecimalRange);
            
            this.dropDownButton.ShowFullBorder = true;

            var rangeList = new List<StiDialogInfoRange>();

            // Only decimal ranges read decimal items; double and float ranges both read
            // DoubleRange items.
            var t = isDecimal ? typeof(DecimalRange) : typeof(DoubleRange);
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(t, report: report);

            for (int index = 0; index < list.Count; index++)
            {
                StiDialogInfoRange range = null;
                if (isDecimal)
                {
                    // The item is cast with 'as', so the list must hold this item class.
                    StiDecimalRangeDialogInfoItem i = list[index] as StiDecimalRangeDialogInfoItem;
                    range = new StiDialogInfoRange(i.From, i.To, i.Value);
                }
                else
                {
                    StiDoubleRangeDialogInfoItem i = list[index] as StiDoubleRangeDialogInfoItem;
                    range = new StiDialogInfoRange(i.From, i.To, i.Value);
                }

                rangeList.Add(range);
            }

            this.dropDownButton.ListRanges = rangeList;

            // Hiding the button and its panel lets CalculateLocations give their width to the
            // boxes.
            if (rangeList.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;

            // The boxes become read-only rather than disabled, so the text can still be selected
            // while only presets change it.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.ReadOnly = true;
                this.textBoxTo.ReadOnly = true;
            }

            var currVal = variable.ValueObject as Stimulsoft.Report.Range;

            // A stored Range fills the boxes through ToString on each end.
            if (currVal != null)
            {
                this.textBoxFrom.Text = currVal.FromObject.ToString();
                this.textBoxTo.Text = currVal.ToObject.ToString();
            }
            else
            {
                var param = variable.ValueObject as string;

                // A string holding that marker, when the variable is set by an expression, is
                // evaluated through the report's indexer instead.
                if (!string.IsNullOrEmpty(param) && param.Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
                {
                    currVal = report[variable.Name] as Stimulsoft.Report.Range;
                    if (currVal != null)
                    {
                        this.textBoxFrom.Text = currVal.FromObject.ToString();
                        this.textBoxTo.Text = currVal.ToObject.ToString();
                    }
                }
            }

            this.textBoxFrom.TextAlign = this.textBoxTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // The width is passed through this helper last, then layout is unlocked and run once.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
            this.locationsLock = false;
            CalculateLocations();
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.StiTextBox textBoxTo;
        private Stimulsoft.Controls.StiTextBox textBoxFrom;
        private Stimulsoft.Controls.StiLabel label;
        private Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2 dropDownButton;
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
            this.textBoxTo = new Stimulsoft.Controls.StiTextBox();
            this.textBoxFrom = new Stimulsoft.Controls.StiTextBox();
            this.label = new Stimulsoft.Controls.StiLabel();
            this.dropDownButton = new Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2();
            this.panelDropDown = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // textBoxTo
            // 
            this.textBoxTo.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxTo.Location = new System.Drawing.Point(66, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(47, 24);
            this.textBoxTo.TabIndex = 8;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxFrom.Location = new System.Drawing.Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(44, 24);
            this.textBoxFrom.TabIndex = 7;
            // 
            // label
            // 
            this.label.BackFill = Stimulsoft.Controls.StiFill.None;
            this.label.Dock = System.Windows.Forms.DockStyle.Left;
            this.label.Location = new System.Drawing.Point(46, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(20, 24);
            this.label.TabIndex = 6;
            this.label.Text = "-";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 9;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.Parameters.Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 10;
            // 
            // StiRangeDoubleItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeDoubleItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(175, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
