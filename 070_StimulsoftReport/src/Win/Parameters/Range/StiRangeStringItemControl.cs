/*
 * Shows a string range report variable as two text boxes split by a dash label, plus an optional
 * drop-down of predefined ranges from the variable's dialog info. The constructor builds the child
 * controls, fills the drop-down, makes the boxes read-only when user values aren't allowed and
 * seeds them from the variable's value or from the report. Value wraps the raw box text into a
 * StringRange, and a drop-down pick writes the boxes before pushing label and value back. Layout
 * stays locked until construction ends, and each resize then splits the free width evenly between
 * the two boxes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    /// <summary>
    /// Represents a control for selecting a range of string values.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRangeStringItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region IVariableControl
        public object Value
        {
            get
            {
                // No parsing or checks: the box text becomes the range ends exactly as typed, and
                // a new StringRange is built on each read.
                return new StringRange(textBoxFrom.Text, textBoxTo.Text);
            }
        }

        public Dictionary.StiVariable Variable { get; }
        #endregion

        #region Properties
        private StiReport report;
        #endregion        

        #region Methods.Event
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }

        /// <summary>
        /// The boxes are filled before SetVariableValue because Value reads them back; a NewValue
        /// that isn't a StiDialogInfoRange is ignored.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, Controls.StiParameterInfoValueEventArgs e)
        {
            Focus();
            var range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                textBoxFrom.Text = range.From.ToString();
                textBoxTo.Text = range.To.ToString();

                Engine.StiVariableHelper.SetVariableLabel(report, Variable, e.Label);
                Engine.StiVariableHelper.SetVariableValue(report, Variable, Value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Set during construction so resizes raised by InitializeComponent and the Width
        /// assignments don't size the boxes before the final width and drop-down visibility are
        /// known.
        /// </summary>
        private bool locationsLock;

        private void CalculateLocations()
        {
            if (locationsLock)
                return;

            int dropDownButtonWidth = dropDownButton != null && dropDownButton.Visible ? dropDownButton.Width + panelDropDown.Width : 0;
            int labelWidth = label != null ? label.Width : 0;
            
            // With the designer sizes (175 wide, 20 label, 24 for button and panel, 4 padding)
            // each box gets 63 pixels, or 75 with the drop-down hidden; integer division drops the
            // odd pixel.
            int width = (Width - labelWidth - dropDownButtonWidth - Padding.Left - Padding.Right) / 2;

            if (textBoxFrom != null) textBoxFrom.Width = width;
            if (textBoxTo != null) textBoxTo.Width = width;
        }
        #endregion

        #region Constructors
        public StiRangeStringItemControl(Dictionary.StiVariable variable, StiReport report)
        {
            locationsLock = true;

            InitializeComponent();
            Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            Height = StiUX.DefaultParameterHeight;
            
            this.report = report;
            Variable = variable;

            dropDownButton.ShowFullBorder = true;

            var rangeItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(StringRange), null, null, report);
            var list = new List<StiDialogInfoRange>();
                        
            // The foreach casts each parsed item to StiStringRangeDialogInfoItem, so any other
            // item type throws.
            foreach (Dictionary.StiStringRangeDialogInfoItem item in rangeItems)
                list.Add(new StiDialogInfoRange(item.From, item.To, item.Value));

            dropDownButton.ListRanges = list;

            if (list.Count == 0)
            {
                dropDownButton.Visible = panelDropDown.Visible = false;
            }

            if (!variable.DialogInfo.AllowUserValues)
            {
                textBoxFrom.ReadOnly = textBoxTo.ReadOnly = true;
            }

            // A stored Range seeds the boxes. Otherwise an expression-initialised string value
            // containing <<|>> is resolved through the report indexer by name. If neither yields a
            // Range, the boxes stay empty.
            Stimulsoft.Report.Range range = variable.ValueObject as Stimulsoft.Report.Range;
            if (range != null)
            {
                textBoxFrom.Text = range.FromObject.ToString();
                textBoxTo.Text = range.ToObject.ToString();
            }

            #region calculate system variable <<|>>
            else
            {
                string str = (variable.ValueObject as string);

                if (!string.IsNullOrEmpty(str) && str.Contains("<<|>>") && variable.InitBy == Dictionary.StiVariableInitBy.Expression)
                {
                    range = report[variable.Name] as Stimulsoft.Report.Range;
                    if (range != null)
                    {
                        textBoxFrom.Text = range.FromObject.ToString();
                        textBoxTo.Text = range.ToObject.ToString();
                    }
                }
            }
            #endregion

            textBoxFrom.TextAlign = textBoxTo.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            // Has to follow the width set above, which it takes as input and replaces.
            Width = StiParameterHelper.NewRequestProcessing(variable, Width);

            locationsLock = false;
            CalculateLocations();
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Components Designer
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiLabel label;
        private Panel panelDropDown;
        private Controls.StiParameterDropDownButtonV2 dropDownButton;
        private Stimulsoft.Controls.StiTextBox textBoxTo;
        private Stimulsoft.Controls.StiTextBox textBoxFrom;

        /// <summary>
        /// This Add order differs from the sibling controls but yields the same layout, because
        /// docking runs from the last-added control backwards: textBoxFrom, label, textBoxTo on the
        /// left, then dropDownButton at the right edge with panelDropDown just before it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new Stimulsoft.Controls.StiLabel();
            this.panelDropDown = new System.Windows.Forms.Panel();
            this.dropDownButton = new Controls.StiParameterDropDownButtonV2();
            this.textBoxTo = new Stimulsoft.Controls.StiTextBox();
            this.textBoxFrom = new Stimulsoft.Controls.StiTextBox();

            this.SuspendLayout();

            // 
            // label
            //
            this.label.BackFill = Stimulsoft.Controls.StiFill.Empty;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new System.Drawing.Point(54, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(20, 24);
            this.label.TabIndex = 6;
            this.label.Text = "-";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // panelDropDown
            //
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 10;

            // 
            // dropDownButton
            //
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 9;
            this.dropDownButton.ItemChanged += new Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);

            // 
            // textBoxTo
            //
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new System.Drawing.Point(74, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(62, 24);
            this.textBoxTo.TabIndex = 8;

            // 
            // textBoxFrom
            //
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new System.Drawing.Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(52, 24);
            this.textBoxFrom.TabIndex = 7;
            
            // 
            // StiRangeStringItemControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dropDownButton);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Name = "StiRangeStringItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(175, 28);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
