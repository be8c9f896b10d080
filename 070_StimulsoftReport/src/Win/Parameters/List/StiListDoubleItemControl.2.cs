/*
 * Provides one editable row of a float, double or decimal list parameter as a plain text box with
 * a remove button at its right. The constructor shows the key of a double or decimal dialog item,
 * or "0" for any other item, then sizes the row and lets NewRequestProcessing adjust the width.
 * Value parses the text again on each read through StiValueHelper, choosing float, double or
 * decimal by the list type, and GetValueStr prints that parsed value. Resizing lays out the box
 * and button again, and a theme change reloads the remove icon.
 */
using System;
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
    public class StiListDoubleItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonRemove;
        private StiTextBox textBox;

        public StiListDoubleItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;

            this.InitializeComponent();

            // report is already stored at this point, which DoScaling needs because it reads the
            // report's icon set.
            this.DoScaling();

            // A positive ParameterWidth is scaled to the current DPI; zero or a negative width
            // falls back to the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            // Key is written with its default ToString, which follows the current culture's number
            // format.
            if (infoItem is StiDoubleDialogInfoItem)
                this.textBox.Text = ((StiDoubleDialogInfoItem)infoItem).Key.ToString();
            else
            {
                if (infoItem is StiDecimalDialogInfoItem)
                    this.textBox.Text = ((StiDecimalDialogInfoItem)infoItem).Key.ToString();
                else
                    this.textBox.Text = "0";
            }

            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // Runs last because it adjusts the width computed above; the cast throws if the
            // variable is not a StiVariable.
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
                // Assigning the same theme again does nothing; a new theme reloads the icon and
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

        public string GetValueStr()
        {
            // Prints the value parsed by Value rather than the text as typed.
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                // FloatList and DoubleList parse to their own types; every other list type falls
                // through to decimal. Nothing is cached, so each read reflects the current text.
                switch (this.buttonInfo.Type)
                {
                    case StiListType.FloatList:
                        return StiValueHelper.TryToFloat(this.textBox.Text);

                    case StiListType.DoubleList:
                        return StiValueHelper.TryToDouble(this.textBox.Text);
                }
                return StiValueHelper.TryToDecimal(this.textBox.Text);
            }
        }

        public void SetFocus()
        {
            this.textBox.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Docking is switched off so these bounds hold: in a 228-wide row the 28-wide button
            // sits at x 200, and a box at left 2 gets a width of 198.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);

            this.textBox.Width = this.buttonRemove.Left - this.textBox.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            // The owning list control, reached through buttonInfo, removes this row.
            this.buttonInfo.Control.RemoveItem(this);
        }

        private void DoScaling()
        {
            // Picks the small remove icon from the report's toolbar icon set for the current
            // theme.
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a fixed 228 by 28 designer layout that the constructor and OnSizeChanged then
        /// override.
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
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Click += new EventHandler(this.ButtonRemove_Click);
            // 
            // textBox
            // 
            this.textBox.Location = new Point(2, 2);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(199, 24);
            this.textBox.TabIndex = 3;
            // 
            // StiListDoubleItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListDoubleItemControl";
            this.Size = new Size(228, 28);
            this.ResumeLayout(false);
        }
    }
}
