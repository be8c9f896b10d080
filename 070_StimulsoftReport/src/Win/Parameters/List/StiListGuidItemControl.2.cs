/*
 * Provides one editable row of a Guid list parameter: a text box followed, at the right edge, by a
 * new-Guid button and a remove button. The constructor shows the key of a Guid dialog item,
 * leaving the box empty for any other item, then sizes the row and lets NewRequestProcessing
 * adjust the width. Value parses the current text through StiValueHelper.TryToGuid on each read,
 * and GetValueStr prints that result. OnSizeChanged stacks the two buttons in from the right edge
 * and gives the text box the space that remains, while DoScaling loads both button icons for the
 * current theme.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListGuidItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonNewGuid;
        private StiToolButton buttonRemove;
        private StiTextBox textBox;

        public StiListGuidItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;

            this.InitializeComponent();

            // report is stored before this call because DoScaling reads the report's icon set for
            // both buttons.
            this.DoScaling();

            // A positive ParameterWidth is scaled to the current DPI; zero or a negative width
            // uses the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            if (infoItem is StiGuidDialogInfoItem)
                this.textBox.Text = ((StiGuidDialogInfoItem)infoItem).Key.ToString();

            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // Runs last because it adjusts the width computed above; the cast throws if the
            // variable is not a StiVariable.
            this.Width = StiParameterHelper.NewRequestProcessing((StiVariable)buttonInfo.Variable, this.Width);
        }

        public string GetValueStr()
        {
            // Prints the parsed Guid from Value, not the text as typed.
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                // Parsing happens on each read, so text typed by the user or filled in by the
                // new-Guid button counts alike.
                return StiValueHelper.TryToGuid(this.textBox.Text);
            }
        }

        public void SetFocus()
        {
            this.textBox.Focus();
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
                // Assigning the same theme again does nothing; a new theme reloads both icons and
                // repaints.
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

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Docking is switched off so the explicit bounds hold. The remove button goes first at
            // the right edge, the new-Guid button just left of it, and the box gets the rest: in a
            // 228-wide row with 28-wide buttons, remove sits at x 200, new-Guid at x 172, and a
            // box at left 2 gets a width of 170.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);

            this.buttonNewGuid.Dock = DockStyle.None;
            this.buttonNewGuid.SetBounds(this.buttonRemove.Left - this.buttonNewGuid.Width, this.textBox.Top, this.buttonNewGuid.Width, this.textBox.Height);

            this.textBox.Width = this.buttonNewGuid.Left - this.textBox.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            this.buttonInfo.Control.RemoveItem(this);
        }

        private void ButtonNewGuid_Click(object sender, EventArgs e)
        {
            // Replaces any text with a new Guid in its default 36-character hyphenated form.
            this.textBox.Text = Guid.NewGuid().ToString();
        }

        private void DoScaling()
        {
            // Both icons come from the report's toolbar icon set for the current theme, so a theme
            // change updates the two buttons together.
            this.buttonNewGuid.Image = StiReportViewerImages.SystemParts.SmallRefresh(StiImageSize.Small, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a fixed 228 by 28 designer layout with both buttons docked right; OnSizeChanged
        /// later turns the docking off and places the buttons itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonNewGuid = new StiToolButton();
            this.textBox = new StiTextBox();
            this.buttonRemove = new StiToolButton();
            this.SuspendLayout();
            // 
            // buttonNewGuid
            // 
            this.buttonNewGuid.AutoSize = false;
            this.buttonNewGuid.BackgroundImageLayout = ImageLayout.None;
            this.buttonNewGuid.Dock = DockStyle.Right;
            this.buttonNewGuid.Location = new Point(172, 0);
            this.buttonNewGuid.Name = "buttonNewGuid";
            this.buttonNewGuid.Size = new Size(28, 28);
            this.buttonNewGuid.TabIndex = 7;
            this.buttonNewGuid.Click += new EventHandler(this.ButtonNewGuid_Click);
            // 
            // textBox
            // 
            this.textBox.Location = new Point(2, 2);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(170, 24);
            this.textBox.TabIndex = 10;
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSize = false;
            this.buttonRemove.BackgroundImageLayout = ImageLayout.None;
            this.buttonRemove.Dock = DockStyle.Right;
            this.buttonRemove.Location = new Point(200, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(28, 28);
            this.buttonRemove.TabIndex = 8;
            this.buttonRemove.Click += new EventHandler(this.ButtonRemove_Click);
            // 
            // StiListGuidItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonNewGuid);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListGuidItemControl";
            this.Size = new Size(228, 28);
            this.ResumeLayout(false);
        }
    }
}
