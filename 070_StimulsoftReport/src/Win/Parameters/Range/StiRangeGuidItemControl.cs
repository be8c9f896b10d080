/*
 * Shows a GUID range report variable as one row: two text boxes split by a dash label, plus an
 * optional drop-down button listing predefined ranges from the variable's dialog info. The
 * constructor builds the child controls, fills the drop-down, applies the read-only rule and seeds
 * the boxes from the variable's current value, with layout locked until the end. Value parses both
 * boxes into a GuidRange on every read. Picking a drop-down item writes the boxes and then pushes
 * the label and value back to the report, and each resize splits the free width evenly between the
 * boxes.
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
    /// Represents a control for selecting a range of GUID values.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRangeGuidItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {
        #region IVariableControl
        public object Value
        {
            // Each box is parsed on its own, so a bad entry in one end doesn't spoil the other:
            // text the Guid constructor rejects, such as "abc", makes that end Guid.Empty instead
            // of throwing out of the getter.
            get
            {
                Guid from;
                try
                {
                    from = new Guid(textBoxFrom.Text);
                }
                catch
                {
                    from = Guid.Empty;
                }

                Guid to;
                try
                {
                    to = new Guid(textBoxTo.Text);
                }
                catch
                {
                    to = Guid.Empty;
                }

                return new GuidRange(from, to);
            }
        }

        public Dictionary.StiVariable Variable { get; }
        #endregion

        #region Properties
        /// <summary>
        /// Kept only for the drop-down handler, which needs it to write the chosen label and value
        /// back.
        /// </summary>
        private StiReport report;
        #endregion

        #region Methods.Event
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }

        /// <summary>
        /// Order matters: the boxes are filled before SetVariableValue because Value reads them
        /// back, so the report receives the range just shown. A NewValue that isn't a
        /// StiDialogInfoRange changes nothing.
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
        /// True while the constructor runs, so size changes raised by InitializeComponent and the
        /// Width assignments don't resize the boxes before the final width and the drop-down's
        /// visibility are known.
        /// </summary>
        private bool locationsLock;

        private void CalculateLocations()
        {
            if (locationsLock)
                return;

            var dropDownButtonWidth = dropDownButton != null && dropDownButton.Visible ? dropDownButton.Width + panelDropDown.Width : 0;
            var labelWidth = label != null ? label.Width : 0;

            // With the designer sizes (width 175, label 20, button 20 plus 4-pixel panel, padding
            // 2 and 2) each box gets (175-20-24-4)/2 = 63; with the drop-down hidden it gets
            // (175-20-0-4)/2 = 75. Integer division drops the odd pixel.
            var width = (Width - labelWidth - dropDownButtonWidth - Padding.Left - Padding.Right) / 2;

            if (textBoxFrom != null)
                textBoxFrom.Width = width;

            if (textBoxTo != null)
                textBoxTo.Width = width;
        }
        #endregion

        #region Constructors
        public StiRangeGuidItemControl(Dictionary.StiVariable variable, StiReport report)
        {
            locationsLock = true;

            InitializeComponent();
            
            int defaultDialogWidth = StiUX.DefaultLongRangeParameterWidth;
            // A positive report-level ParameterWidth overrides the default, which for GUIDs is
            // StiUX.DefaultLongRangeParameterWidth.
            Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : defaultDialogWidth;
            Height = StiUX.DefaultParameterHeight;
            
            this.report = report;
            Variable = variable;

            dropDownButton.ShowFullBorder = true;

            var rangeItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(GuidRange), null, null, report);
            var list = new List<StiDialogInfoRange>();

            // The foreach casts each item to StiGuidRangeDialogInfoItem, so any other item type
            // throws here.
            foreach (Dictionary.StiGuidRangeDialogInfoItem item in rangeItems)
                list.Add(new StiDialogInfoRange(item.From, item.To, item.Value));

            dropDownButton.ListRanges = list;

            // Hiding the button and its spacer panel also makes CalculateLocations give their
            // width to the boxes.
            if (list.Count == 0)
            {
                dropDownButton.Visible = panelDropDown.Visible = false;
            }

            if (!variable.DialogInfo.AllowUserValues)
            {
                textBoxFrom.ReadOnly = textBoxTo.ReadOnly = true;
            }

            // A stored Range fills the boxes from its bounds. Otherwise a string value containing
            // <<|>> on an expression-initialised variable is looked up through the report indexer
            // by name; anything else leaves the boxes empty.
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
            // Runs after the width chosen above because it takes that width as input and its
            // result replaces it.
            Width = StiParameterHelper.NewRequestProcessing(variable, Width);

            // Layout is unlocked only now and run once against the final width and drop-down
            // visibility.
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
        private Stimulsoft.Controls.StiTextBox textBoxTo;
        private Stimulsoft.Controls.StiTextBox textBoxFrom;
        private Stimulsoft.Controls.StiLabel label;
        private Controls.StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;

        private void InitializeComponent()
        {
            this.textBoxTo = new Stimulsoft.Controls.StiTextBox();
            this.textBoxFrom = new Stimulsoft.Controls.StiTextBox();
            this.label = new Stimulsoft.Controls.StiLabel();
            this.dropDownButton = new Controls.StiParameterDropDownButtonV2();
            this.panelDropDown = new System.Windows.Forms.Panel();

            this.SuspendLayout();

            // 
            // textBoxTo
            //
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new System.Drawing.Point(64, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(59, 24);
            this.textBoxTo.TabIndex = 13;

            // 
            // textBoxFrom
            //
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new System.Drawing.Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(42, 24);
            this.textBoxFrom.TabIndex = 12;

            // 
            // label
            //
            this.label.BackFill = Stimulsoft.Controls.StiFill.Empty;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new System.Drawing.Point(44, 2);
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
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 14;
            this.dropDownButton.ItemChanged += new Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);

            // 
            // panelDropDown
            //
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 15;
            
            // 
            // StiRangeGuidItemControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeGuidItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(175, 28);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
