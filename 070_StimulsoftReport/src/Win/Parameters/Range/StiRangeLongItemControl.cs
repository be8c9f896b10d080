/*
 * Shows an integer range report variable as two text boxes split by a dash label, plus an optional
 * drop-down of predefined ranges. The constructor stores the variable's Type, and the Value getter
 * uses it to build a ByteRange, ShortRange, IntRange or LongRange from the box text, so one
 * control serves all four integer widths. Predefined ranges are always requested as LongRange
 * items. Seeded values come from the variable or from the report, and a drop-down pick rewrites
 * the boxes before handing label and value to StiVariableHelper. Layout stays locked during
 * construction and afterwards splits the free width evenly between the boxes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.Parameters.Range
{
    /// <summary>
    /// Represents a control for selecting a range of Long values.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRangeLongItemControl : UserControl, IStiRangeItemControl, IStiVariableControl
    {

        #region IVariableControl
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range = null;

                // TryParse sets its out argument to 0 when the text is not a number or doesn't fit
                // the type, so each end falls back to 0 on its own. For a ByteRange, "300" becomes
                // 0 while "20" stays 20.
                if (type == typeof(ByteRange))
                {
                    byte from = 0;
                    byte to = 0;

                    byte.TryParse(textBoxFrom.Text, out from);
                    byte.TryParse(textBoxTo.Text, out to);

                    range = new ByteRange(from, to);
                }

                else if (type == typeof(ShortRange))
                {
                    short from = 0;
                    short to = 0;

                    short.TryParse(textBoxFrom.Text, out from);
                    short.TryParse(textBoxTo.Text, out to);

                    range = new ShortRange(from, to);
                }

                else if (type == typeof(IntRange))
                {
                    int from = 0;
                    int to = 0;

                    int.TryParse(textBoxFrom.Text, out from);
                    int.TryParse(textBoxTo.Text, out to);

                    range = new IntRange(from, to);
                }

                else
                {
                    // Any type other than the three checked above, LongRange included, is read as
                    // long.
                    long from = 0;
                    long to = 0;

                    long.TryParse(textBoxFrom.Text, out from);
                    long.TryParse(textBoxTo.Text, out to);

                    range = new LongRange(from, to);
                }

                return range;
            }
        }

        public Dictionary.StiVariable Variable { get; }
        #endregion

        #region Properties
        /// <summary>
        /// The variable's range type, fixed in the constructor and compared by exact type in Value.
        /// </summary>
        private Type type;
        private StiReport report;
        #endregion

        #region Methods.Event
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateLocations();
        }

        /// <summary>
        /// The boxes are written before SetVariableValue because Value reads them back, so the
        /// report gets the pick converted to this control's range type. Any other NewValue is
        /// ignored.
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
        /// Blocks CalculateLocations while the constructor runs, so resizes from
        /// InitializeComponent and the Width assignments wait until the drop-down's visibility and
        /// the final width are set.
        /// </summary>
        private bool locationsLock;

        private void CalculateLocations()
        {
            if (locationsLock)
                return;

            int dropDownButtonWidth = dropDownButton != null && dropDownButton.Visible ? dropDownButton.Width + panelDropDown.Width : 0;
            int labelWidth = label != null ? label.Width : 0;

            // Example with the designer sizes: (175 - 20 label - 24 button and panel - 4 padding)
            // / 2 = 63 per box, or 75 when the drop-down is hidden; any odd pixel is dropped.
            int width = (Width - labelWidth - dropDownButtonWidth - Padding.Left - Padding.Right) / 2;

            if (textBoxFrom != null) textBoxFrom.Width = width;
            if (textBoxTo != null) textBoxTo.Width = width;
        }
        #endregion

        #region Constructors
        public StiRangeLongItemControl(Dictionary.StiVariable variable, StiReport report)
        {
            locationsLock = true;

            InitializeComponent();
            // A positive report-level ParameterWidth overrides StiUX.DefaultParameterWidth.
            Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            Height = StiUX.DefaultParameterHeight;
            
            type = variable.Type;
            this.report = report;
            Variable = variable;

            dropDownButton.ShowFullBorder = true;

            var rangeItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(LongRange), null, null, report);
            var list = new List<StiDialogInfoRange>();

            // Each parsed item is cast to StiLongRangeDialogInfoItem by the foreach whatever the
            // variable's own type, and an item of any other type throws.
            foreach (StiLongRangeDialogInfoItem item in rangeItems)
                list.Add(new StiDialogInfoRange(item.From, item.To, item.Value));

            dropDownButton.ListRanges = list;

            // With no predefined ranges, the button and spacer are hidden and their width goes to
            // the text boxes.
            if (list.Count == 0)
            {
                dropDownButton.Visible = panelDropDown.Visible = false;
            }

            if (!variable.DialogInfo.AllowUserValues)
            {
                textBoxFrom.ReadOnly = textBoxTo.ReadOnly = true;
            }

            // Seeding prefers a stored Range. A string containing <<|>> on an
            // expression-initialised variable is instead resolved through the report indexer by
            // name, and if that yields no Range the boxes stay empty.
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
            // Must follow the width assignment above, since this call takes that width and its
            // result replaces it.
            Width = StiParameterHelper.NewRequestProcessing(variable, Width);

            locationsLock = false;
            CalculateLocations();
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// The child controls sit in Controls and are disposed by base.Dispose; only the components
        /// container is handled here.
        /// </summary>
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
        private Stimulsoft.Controls.StiTextBox textBoxFrom;
        private Stimulsoft.Controls.StiTextBox textBoxTo;
        private Controls.StiParameterDropDownButtonV2 dropDownButton;
        private Panel panelDropDown;

        /// <summary>
        /// Docked controls are laid out from the end of Controls backwards, so the Add order below
        /// puts textBoxFrom, the dash label and textBoxTo left to right, with dropDownButton flush
        /// right and panelDropDown as a 4-pixel gap before it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new Stimulsoft.Controls.StiLabel();
            this.textBoxFrom = new Stimulsoft.Controls.StiTextBox();
            this.textBoxTo = new Stimulsoft.Controls.StiTextBox();
            this.dropDownButton = new Controls.StiParameterDropDownButtonV2();
            this.panelDropDown = new System.Windows.Forms.Panel();

            this.SuspendLayout();

            // 
            // label
            //
            this.label.BackFill = Stimulsoft.Controls.StiFill.Empty;
            this.label.Dock = DockStyle.Left;
            this.label.Location = new System.Drawing.Point(39, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(20, 24);
            this.label.TabIndex = 1;
            this.label.Text = "-";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // textBoxFrom
            //
            this.textBoxFrom.Dock = DockStyle.Left;
            this.textBoxFrom.Location = new System.Drawing.Point(2, 2);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.TabIndex = 2;
            this.textBoxFrom.Size = new System.Drawing.Size(37, 24);

            // 
            // textBoxTo
            //
            this.textBoxTo.Dock = DockStyle.Left;
            this.textBoxTo.Location = new System.Drawing.Point(59, 2);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(40, 24);
            this.textBoxTo.TabIndex = 3;

            // 
            // dropDownButton
            //
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.AutoWidth = true;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.Location = new System.Drawing.Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 4;
            this.dropDownButton.ItemChanged += new Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);

            // 
            // panelDropDown
            //
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 9;
            
            // 
            // StiRangeLongItemControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeLongItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(175, 28);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
