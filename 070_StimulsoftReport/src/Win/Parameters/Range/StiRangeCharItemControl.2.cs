/*
 * A WinForms user control that edits a character range report parameter using two one-character
 * text boxes separated by a dash label, plus an optional drop-down of predefined ranges. The
 * constructor fills the drop-down from the variable's dialog items and loads the initial range.
 * That range comes from the variable value, or, for expression-initialized variables, from the
 * report's evaluated variable. Picking a drop-down item fills both boxes and writes the label and
 * the Value range back to the report variable. Each resize splits the remaining width evenly
 * between the two text boxes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel.Design;
using Stimulsoft.Report.Engine;
using System.Drawing.Design;
using Stimulsoft.Report.Win.Parameters.Controls;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    [ToolboxItem(false)]
    public class StiRangeCharItemControl : UserControl, IStiRangeItemControl
    {
        #region Fields
        private StiReport report;
        #endregion

        #region IStiVariableControl
        /// <summary>
        /// Gets a value selected in the control
        /// </summary>
        public object Value
        {
            get
            {
                // An empty box gives a space character. MaxLength is 1, so only the first
                // character of each box is ever used.
                return new CharRange(
                    textBoxFrom.Text.Length == 0 ? ' ' : textBoxFrom.Text.ToCharArray()[0],
                    textBoxTo.Text.Length == 0 ? ' ' : textBoxTo.Text.ToCharArray()[0]);
            }
        }

        public StiVariable Variable { get; }
        #endregion

        #region Handlers
        /// <summary>
        /// Only StiDialogInfoRange values are applied and anything else is ignored. The boxes are
        /// filled before SetVariableValue so that Value already reflects the chosen range when it
        /// is stored.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();

            if (e.NewValue is StiDialogInfoRange range)
            {
                this.textBoxFrom.Text = range.From.ToString();
                this.textBoxTo.Text = range.To.ToString();
                StiVariableHelper.SetVariableLabel(this.report, Variable, e.Label);
                StiVariableHelper.SetVariableValue(this.report, Variable, this.Value);
            }
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }

        /// <summary>
        /// Starts true so that resize events raised by InitializeComponent and the constructor's
        /// Width assignments skip layout until setup is done. The constructor clears it at the end.
        /// </summary>
        bool locationsLock = true;

        private void CalculateLocations()
        {
            if (locationsLock)
                return;

            int dropDownButtonWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            int labelWidth = this.label != null ? this.label.Width : 0;

            // With the designer sizes (width 175, label 20, button 20, panel 4, padding 2 and 2),
            // each box gets (175 - 20 - 24 - 4) / 2 = 63 pixels.
            int textBoxWidth = (this.Width - labelWidth - dropDownButtonWidth - this.Padding.Left- this.Padding.Right) / 2;

            if (this.textBoxFrom != null)
                this.textBoxFrom.Width = textBoxWidth;

            if (this.textBoxTo != null)
                this.textBoxTo.Width = textBoxWidth;
        }
        
        public StiRangeCharItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.report = report;
            this.Variable = variable;

            this.dropDownButton.ShowFullBorder = true;
            var listItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(CharRange), null, null, report);

            var listValues = new List<StiDialogInfoRange>();
            // The foreach casts every parsed item to StiCharRangeDialogInfoItem, so an item of any
            // other type throws an InvalidCastException here.
            foreach (StiCharRangeDialogInfoItem item in listItems)
            {
                listValues.Add(new StiDialogInfoRange(item.From, item.To, item.Value));
            }

            this.dropDownButton.ListRanges = listValues;

            // With no predefined ranges, the button and its spacer panel are hidden, so
            // CalculateLocations gives their width to the text boxes.
            if (listValues.Count == 0)
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;

            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.ReadOnly = true;
                this.textBoxTo.ReadOnly = true;
            }

            var range = variable.ValueObject as Stimulsoft.Report.Range;
            if (range != null)
            {
                this.textBoxFrom.Text = range.FromObject.ToString();
                this.textBoxTo.Text = range.ToObject.ToString();
            }
            else
            {
                var str = variable.ValueObject as string;
                // A string value containing the "<<|>>" marker on an expression-initialized
                // variable is not used directly; the range is read from the report's evaluated
                // variable instead.
                if (!string.IsNullOrEmpty(str) && str.Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
                {
                    range = this.report[variable.Name] as Stimulsoft.Report.Range;
                    if (range != null)
                    {
                        this.textBoxFrom.Text = range.FromObject.ToString();
                        this.textBoxTo.Text = range.ToObject.ToString();
                    }
                }
            }
            this.textBoxFrom.TextAlign = this.textBoxTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);

            // Layout is unlocked only after the final width is known, then computed once.
            locationsLock = false;
            CalculateLocations();
        }

        #region Methods
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.textBoxTo.Location = new System.Drawing.Point(86, 2);
            this.textBoxTo.MaxLength = 1;
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(48, 24);
            this.textBoxTo.TabIndex = 13;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxFrom.Location = new System.Drawing.Point(2, 2);
            this.textBoxFrom.MaxLength = 1;
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(64, 24);
            this.textBoxFrom.TabIndex = 12;
            // 
            // label
            // 
            this.label.BackFill = StiFill.None;
            this.label.Dock = System.Windows.Forms.DockStyle.Left;
            this.label.Location = new System.Drawing.Point(66, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(20, 24);
            this.label.TabIndex = 11;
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
            this.dropDownButton.TabIndex = 14;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.Parameters.Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 15;
            // 
            // StiRangeCharItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeCharItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(175, 28);
            this.ResumeLayout(false);

        }
        #endregion

        #region Components
        private System.ComponentModel.IContainer components;
        private StiTextBox textBoxTo;
        private StiTextBox textBoxFrom;
        private StiLabel label;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;
        #endregion
    }
}
