/*
 * An editable row in a string list parameter: a text box with a remove button on its right. The
 * constructor sizes the row from the report and its variable. It copies the key of a
 * StiStringDialogInfoItem into the box and leaves the box unchanged for any other item.
 * OnSizeChanged keeps the button at the right edge and widens the box to meet it. Value and
 * GetValueStr both return the box text, and the remove button hands this row to the owning list
 * control.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

#endregion

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    [SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
    [SuppressMessage("Style", "IDE0290:Use primary constructor", Justification = "<Pending>")]
    public class StiListStringItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonRemove;
        private StiTextBox textBox;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // Assigning the theme it already has returns here, so the icon is not reloaded and
                // nothing is repainted.
                if (value == this.controlTheme) return;

                        this.controlTheme = value;
                        this.DoScaling();
                        this.Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor { get; set; }

        public string GetValueStr()
        {
            // Text is already a string, so the string value and Value return the same text.
            return this.textBox.Text.ToString();
        }

        public object Value
        {
            get
            {
                return this.textBox.Text;
            }
        }

        public void SetFocus()
        {
            this.textBox.Focus();
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            // The owning list control removes the row; this control only passes itself along.
            this.buttonInfo.Control.RemoveItem(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Undocking lets the explicit bounds apply. With width 228 the 28-wide button sits at
            // x 200 and the box at x 2 becomes 198 wide.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);
            this.textBox.Width = this.buttonRemove.Left - this.textBox.Left;
        }

        private void DoScaling()
        {
            // The icon depends on the report's icon set and the theme, so report is assigned
            // before the constructor calls this.
            this.buttonRemove.Image = Images.StiReportViewerImages.Editor.Remove(StiImageSize.Size16, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        public StiListStringItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            this.InitializeComponent();
            this.DoScaling();
            // A positive ParameterWidth is scaled for the UI; otherwise the default width is used.
            this.Width = report.ParameterWidth > 0 ? (int)StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            if (infoItem is StiStringDialogInfoItem item)
            {
                this.textBox.Text = item.Key;
            }
            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            // NewRequestProcessing gets the variable and the width so far; its result is final and
            // triggers OnSizeChanged layout.
            this.Width = StiParameterHelper.NewRequestProcessing(buttonInfo.Variable, this.Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            // StiListStringItemControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListStringItemControl";
            this.Size = new Size(228, 28);
            this.ResumeLayout(false);
        }
    }
}
