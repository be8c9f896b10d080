/*
 * Shows an integer range report variable (byte, short, int or long) as two text boxes around a
 * dash, with an optional drop-down of predefined ranges. The constructor records the variable's
 * range type, fills the drop-down and copies the current range into the boxes. It then sizes the
 * boxes once; after that, each resize recomputes them. Value parses the box text into the recorded
 * range type, and choosing a drop-down entry writes its bounds into the boxes and sends the label
 * and that parsed Value to the variable.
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
    public class StiRangeLongItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        private Type type;
        private StiReport report;
        /// <summary>
        /// Kept true until the constructor finishes, so size changes raised while the control is
        /// being set up do not run CalculateLocations too early.
        /// </summary>
        private bool locationsLock = true;

        private IContainer components;
        private StiLabel label;
        private StiTextBox textBoxFrom;
        private StiTextBox textBoxTo;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;

        /// <summary>
        /// The branch is chosen by the type captured in the constructor. TryParse leaves 0 on any
        /// failure, so "300" in a ByteRange box, "abc" or an empty box all give 0 for that bound
        /// without an error.
        /// </summary>
        public object Value
        {
            get
            {
                Report.Range range = null;

                if (this.type == typeof(ByteRange))
                {
                    var from = (byte)0;
                    var to = (byte)0;

                    byte.TryParse(this.textBoxFrom.Text, out from);
                    byte.TryParse(this.textBoxTo.Text, out to);

                    range = new ByteRange(from, to);
                }
                else if (this.type == typeof(ShortRange))
                {
                    var from = (short)0;
                    var to = (short)0;

                    short.TryParse(this.textBoxFrom.Text, out from);
                    short.TryParse(this.textBoxTo.Text, out to);

                    range = new ShortRange(from, to);
                }
                else if (this.type == typeof(IntRange))
                {
                    var from = (int)0;
                    var to = (int)0;

                    int.TryParse(this.textBoxFrom.Text, out from);
                    int.TryParse(this.textBoxTo.Text, out to);

                    range = new IntRange(from, to);
                }
                else
                {
                    var from = (long)0;
                    var to = (long)0;

                    long.TryParse(this.textBoxFrom.Text, out from);
                    long.TryParse(this.textBoxTo.Text, out to);

                    range = new LongRange(from, to);
                }

                return range;
            }
        }

        public StiVariable Variable { get; }


        public StiRangeLongItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            // Captured once. Value relies on it to pick which range class to build, so a later
            // change to the variable's type is not seen.
            this.type = variable.Type;

            this.report = report;
            this.Variable = variable;

            this.dropDownButton.ShowFullBorder = true;

            #region Collect Ranges
            // Predefined ranges are requested as LongRange whatever the variable's actual range
            // type. Each item is cast to StiLongRangeDialogInfoItem, which would throw for an item
            // of another type.
            var items = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(LongRange), null, null, report);
            var list = new List<StiDialogInfoRange>();

            foreach (StiLongRangeDialogInfoItem item in items)
            {
                list.Add(new StiDialogInfoRange(item.From, item.To, item.Value));
            }

            this.dropDownButton.ListRanges = list;
            // With no predefined ranges, the button and its spacer panel are hidden, which makes
            // CalculateLocations hand their width to the text boxes.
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

            // A stored Range fills the boxes from its bounds' ToString. Otherwise a string
            // containing "<<|>>" under expression initialisation is evaluated through the report
            // indexer; if that is not a Range either, the boxes stay empty.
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
            // The final width comes from StiParameterHelper.NewRequestProcessing, and only then is
            // the lock released so the boxes are sized against it.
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
        /// The boxes must be filled before Value is read, since Value re-parses them into the
        /// variable's range type. A NewValue that is not a StiDialogInfoRange only moves focus.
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
            // Half of what remains after the dash label, the visible button plus spacer, and the
            // padding, with integer division. At width 200 with the 20-pixel button: (200 - 20 -
            // 24 - 4) / 2 = 76; hidden: (200 - 20 - 0 - 4) / 2 = 88.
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
        /// Docking runs from the last added control back to the first, so textBoxFrom, the dash
        /// label and textBoxTo sit left to right, and the spacer panel sits left of the
        /// right-docked button.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new StiLabel();
            this.textBoxFrom = new StiTextBox();
            this.textBoxTo = new StiTextBox();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.panelDropDown = new Panel();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BackFill = StiFill.None;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new Point(39, 2);
            this.label.Name = "label";
            this.label.Size = new Size(20, 24);
            this.label.TabIndex = 1;
            this.label.Text = "-";
            this.label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(37, 24);
            this.textBoxFrom.TabIndex = 2;
            // 
            // textBoxTo
            // 
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new Point(59, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(40, 24);
            this.textBoxTo.TabIndex = 3;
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
            this.dropDownButton.TabIndex = 4;
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            this.panelDropDown.TabIndex = 9;
            // 
            // StiRangeLongItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeLongItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(175, 28);
            this.ResumeLayout(false);
        }
    }
}
