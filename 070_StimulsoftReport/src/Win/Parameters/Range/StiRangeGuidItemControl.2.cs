/*
 * Shows a Guid range report variable as two text boxes separated by a dash, with an optional
 * drop-down of predefined ranges. The constructor fills the drop-down from the variable's dialog
 * info and copies the variable's current range into the boxes. Only then does it size the boxes;
 * after that, each resize recomputes their widths. Picking a drop-down entry writes its bounds
 * into the boxes and pushes the label and the re-parsed Value back to the variable through
 * StiVariableHelper.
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
    public class StiRangeGuidItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        private StiReport report;
        /// <summary>
        /// Stays true until the constructor ends, so OnSizeChanged, fired by the Width and Height
        /// assignments there, skips layout before the drop-down's visibility is settled.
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
            // Each bound is parsed on its own. Text that is not a valid Guid, including an empty
            // box, throws and is swallowed, leaving Guid.Empty for that bound only.
            get
            {
                var guidFrom = Guid.Empty;
                try
                {
                    guidFrom = new Guid(this.textBoxFrom.Text);
                }
                catch {}

                var guidTo = Guid.Empty;
                try
                {
                    guidTo = new Guid(this.textBoxTo.Text);
                }
                catch { }

                return new GuidRange(guidFrom, guidTo);
            }
        }

        public StiVariable Variable { get; }


        public StiRangeGuidItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            int width = StiUX.DefaultLongRangeParameterWidth;
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : width;
            this.Height = StiUX.DefaultParameterHeight;

            this.report = report;
            this.Variable = variable;

            this.dropDownButton.ShowFullBorder = true;

            #region Collect Ranges
            var items = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(GuidRange), null, null, report);
            var list = new List<StiDialogInfoRange>();

            // The foreach casts every parsed item to StiGuidRangeDialogInfoItem, so an item of
            // another type would throw InvalidCastException here.
            foreach (StiGuidRangeDialogInfoItem item in items)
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

            // A stored Range fills the boxes directly. Otherwise a string holding the "<<|>>"
            // marker under expression initialisation is evaluated through the report indexer, and
            // if that gives no Range the boxes stay empty.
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
        /// The boxes are filled before Value is read because Value re-parses them, so the variable
        /// receives a GuidRange rebuilt from the ToString of the chosen bounds. A NewValue that is
        /// not a StiDialogInfoRange only moves focus.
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

            var buttonWidth = this.dropDownButton != null && this.dropDownButton.Visible ? this.dropDownButton.Width + this.panelDropDown.Width : 0;
            var labelWidth = this.label != null ? this.label.Width : 0;
            // Each box gets half the width left after the dash label, the visible button plus
            // spacer, and the padding, using integer division. At 175 wide: (175 - 20 - (20 + 4) -
            // 2 - 2) / 2 = 63; with the button hidden, (175 - 20 - 0 - 4) / 2 = 75.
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
        /// Docking is applied from the last added control back to the first. This Add order
        /// therefore places textBoxFrom, the dash label and textBoxTo left to right, with the
        /// spacer panel just left of the right-docked drop-down button.
        /// </summary>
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
            this.textBoxTo.Location = new Point(64, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(59, 24);
            this.textBoxTo.TabIndex = 13;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(42, 24);
            this.textBoxFrom.TabIndex = 12;
            // 
            // label
            // 
            this.label.BackFill = StiFill.None;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new Point(44, 2);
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
            // StiRangeGuidItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeGuidItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(175, 28);
            this.ResumeLayout(false);
        }
    }
}
