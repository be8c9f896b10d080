/*
 * Shows a string range report variable as two text boxes around a dash, with an optional drop-down
 * of predefined ranges. The constructor fills the drop-down, copies the variable's current range
 * into the boxes and sizes them once; later resizes recompute the widths. Value hands back the box
 * text unchanged, and a drop-down choice writes its bounds into the boxes before that Value and
 * the entry's label are sent to the variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Win.Parameters.Controls;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    [ToolboxItem(false)]
    public class StiRangeStringItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        private StiReport report;
        /// <summary>
        /// Stays true through the constructor, so OnSizeChanged raised by the Width and Height
        /// assignments there does no layout before drop-down visibility is known.
        /// </summary>
        private bool locationsLock = true;

        private IContainer components;
        private StiTextBox textBoxTo;
        private StiTextBox textBoxFrom;
        private StiLabel label;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;

        public object Value
        {
            // No parsing or trimming: whatever is in the boxes, empty text included, becomes the
            // StringRange bounds.
            get
            {
                return new StringRange(this.textBoxFrom.Text, this.textBoxTo.Text);
            }
        }

        public StiVariable Variable { get; }


        public StiRangeStringItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.report = report;
            this.Variable = variable;

            this.dropDownButton.ShowFullBorder = true;

            #region Collect Ranges
            var items = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(StringRange), null, null, report);
            var list = new List<StiDialogInfoRange>();

            // Every parsed item is cast to StiStringRangeDialogInfoItem, so an item of another
            // type would throw InvalidCastException.
            foreach (StiStringRangeDialogInfoItem item in items)
            {
                list.Add(new StiDialogInfoRange(item.From, item.To, item.Value));
            }

            this.dropDownButton.ListRanges = list;
            if (list.Count == 0)
            {
                this.dropDownButton.Visible = this.panelDropDown.Visible = false;
            }
            #endregion

            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.ReadOnly = true;
                this.textBoxTo.ReadOnly = true;
            }

            // A stored Range fills the boxes directly. Otherwise a string containing "<<|>>" under
            // expression initialisation is evaluated through the report indexer, and without a
            // resulting Range the boxes stay empty.
            var valueRange = variable.ValueObject as Report.Range;

            if (valueRange != null)
            {
                this.textBoxFrom.Text = valueRange.FromObject.ToString();
                this.textBoxTo.Text = valueRange.ToObject.ToString();
            }
            else
            {
                var value = variable.ValueObject as string;

                if (!string.IsNullOrEmpty(value) && value.Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
                {
                    valueRange = report[variable.Name] as Report.Range;

                    if (valueRange != null)
                    {
                        this.textBoxFrom.Text = valueRange.FromObject.ToString();
                        this.textBoxTo.Text = valueRange.ToObject.ToString();
                    }
                }
            }

            this.textBoxFrom.TextAlign = this.textBoxTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
            this.locationsLock = false;
            this.CalculateLocations();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.CalculateLocations();
        }

        /// <summary>
        /// The text boxes are set before Value is read because Value is built from them. A NewValue
        /// that is not a StiDialogInfoRange only moves focus.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            var value = e.NewValue as StiDialogInfoRange;
            if (value != null)
            {
                this.textBoxFrom.Text = value.From.ToString();
                this.textBoxTo.Text = value.To.ToString();

                StiVariableHelper.SetVariableLabel(report, this.Variable, e.Label);
                StiVariableHelper.SetVariableValue(report, this.Variable, this.Value);
            }
        }

        private void CalculateLocations()
        {
            if (this.locationsLock)
                return;

            var dropDownButtonVisible = this.dropDownButton != null && this.dropDownButton.Visible;
            var buttonWidth = dropDownButtonVisible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            var labelWidth = this.label != null ? this.label.Width : 0;
            // Each box gets half the width left after the dash label, the visible button plus
            // spacer, and the padding, using integer division. At width 180: (180 - 20 - (20 + 4)
            // - 2 - 2) / 2 = 66; with the button hidden, (180 - 20 - 0 - 4) / 2 = 78.
            var widthEdit = (this.Width - labelWidth - buttonWidth - this.Padding.Left - this.Padding.Right) / 2;

            if (this.textBoxFrom != null)
                this.textBoxFrom.Width = widthEdit;

            if (this.textBoxTo != null)
                this.textBoxTo.Width = widthEdit;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking is applied from the last added control back to the first. This Add order puts
        /// textBoxFrom, the dash label and textBoxTo left to right, and the right-docked button
        /// outermost with the spacer panel inside it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new StiLabel();
            this.panelDropDown = new Panel();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.textBoxTo = new StiTextBox();
            this.textBoxFrom = new StiTextBox();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BackFill = StiFill.None;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new Point(54, 2);
            this.label.Name = "label";
            this.label.Size = new Size(20, 24);
            this.label.TabIndex = 6;
            this.label.Text = "-";
            this.label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            this.panelDropDown.TabIndex = 10;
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
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // textBoxTo
            // 
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new Point(74, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(62, 24);
            this.textBoxTo.TabIndex = 8;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(52, 24);
            this.textBoxFrom.TabIndex = 7;
            // 
            // StiRangeStringItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dropDownButton);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Name = "StiRangeStringItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(175, 28);
            this.ResumeLayout(false);
        }
    }
}
