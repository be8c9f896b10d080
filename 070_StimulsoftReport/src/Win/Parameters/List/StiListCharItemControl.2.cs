/*
 * Provides one editable row of a char list parameter: a one-character text box with a remove
 * button at its right edge. The constructor fills the box from a char dialog item, sizes the row
 * from the report's parameter width and lets NewRequestProcessing adjust that width. Value reads
 * back the first character typed, and GetValueStr turns it into a string. OnSizeChanged lays out
 * the box and button again on each resize, DoScaling reloads the remove icon when ControlTheme
 * changes, and the remove button hands the row back to the owning list control through buttonInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListCharItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonRemove;
        private StiTextBox textBox;

        public StiListCharItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            // report must be stored before DoScaling runs, since DoScaling reads the report's
            // toolbar icon set.
            this.report = report;

            this.InitializeComponent();

            this.DoScaling();

            // A positive ParameterWidth is scaled to the current DPI by StiScaleUI.I; zero or a
            // negative width falls back to the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            // Any other item type, and a null item, leaves the box empty.
            if (infoItem is StiCharDialogInfoItem)
                this.textBox.Text = ((StiCharDialogInfoItem)infoItem).Key.ToString();
            else
                this.textBox.Text = "";

            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // Runs last because it adjusts the width just computed. The explicit cast throws if
            // buttonInfo.Variable is not a StiVariable.
            this.Width = StiParameterHelper.NewRequestProcessing((StiVariable)buttonInfo.Variable, this.Width);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // Assigning the same theme again does nothing; a new theme reloads the remove icon
                // for it and repaints.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.DoScaling();
                    this.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color? ControlAccentColor { get; set; }

        public string GetValueStr()
        {
            // Value gives a boxed char for a typed character or null for an empty box, and null
            // matches neither branch, so an empty box returns the empty string.
            object value = this.Value;
            if (value is char)
                return ((char)value).ToString();

            var arrayChars = this.Value as char[];
            if (arrayChars != null && arrayChars.Length > 0)
                return ((char)arrayChars.FirstOrDefault()).ToString();

            return "";
        }

        public object Value
        {
            get
            {
                // An empty box yields null instead of a char, which the typed list takes as the
                // empty char.
                if (this.textBox.Text.Length == 0)
                    return null;

                // MaxLength is 1, so index 0 holds the whole typed entry; any extra characters set
                // from code are ignored here.
                return this.textBox.Text[0];
            }
        }

        public void SetFocus()
        {
            this.textBox.Focus();
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            // The list control reached through buttonInfo does the removal; this row only passes
            // itself in.
            this.buttonInfo.Control.RemoveItem(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Docking from InitializeComponent is switched off so these explicit bounds hold. The
            // button is pinned to the right edge at the text box's top and height, and the box
            // fills the space up to it: a 228-wide row with a 28-wide button puts the button at x
            // 200, giving a box at left 2 a width of 198.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);

            this.textBox.Width = this.buttonRemove.Left - this.textBox.Left;
        }

        private void DoScaling()
        {
            // Picks the small remove icon from the report's toolbar icon set, drawn for the
            // current theme.
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a fixed 228 by 28 designer layout; the constructor and OnSizeChanged then
        /// replace these sizes and bounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRemove = new StiToolButton();
            this.textBox = new StiTextBox();
            this.SuspendLayout();
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSize = false;
            this.buttonRemove.BackgroundImageLayout = ImageLayout.None;
            this.buttonRemove.Dock = DockStyle.Right;
            this.buttonRemove.Location = new Point(200, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(28, 28);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Click += new EventHandler(this.ButtonRemove_Click);
            // 
            // textBox
            // 
            this.textBox.Location = new Point(2, 2);
            this.textBox.MaxLength = 1;
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(199, 24);
            this.textBox.TabIndex = 6;
            // 
            // StiListCharItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListCharItemControl";
            this.Size = new Size(228, 28);
            this.ResumeLayout(false);
        }
    }
}
