/*
 * Provides one entry of a Guid list parameter: a text box followed by a new-Guid button and a
 * remove button. Value parses the text with StiValueHelper.TryToGuid on each read, and GetValueStr
 * prints that result. The new-Guid button fills the box with a newly generated Guid. The remove
 * button passes this row to the owning list control. On resize, both buttons are laid out from the
 * right edge leftward, and the text box takes the remaining width.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using System;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Win.Parameters.List
{
	#region StiListGuidItemControl
	[ToolboxItem(false)]
	public class StiListGuidItemControl : UserControl, IStiListItemControl, IStiControlTheme
	{
        #region IStiListItemControl
        public string GetValueStr()
        {
            // This prints the parsed Guid, not the typed text.
            return this.Value.ToString();
        }
        #endregion

        #region Properties
        public object Value
		{
			get
			{
                // The text is parsed on every read, so edits show up without any separate update
                // step.
                return StiValueHelper.TryToGuid(textBox.Text);
			}
		}
        #endregion

        public void SetFocus()
        {
            this.textBox.Focus();
        }

        #region IStiControlTheme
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
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.DoScaling();
                    Invalidate();
                }
            }
        }
        private StiControlTheme? controlTheme;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color? ControlAccentColor
        {
            get;
            set;
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.buttonRemove.Dock = DockStyle.None;
            // The buttons are undocked and placed by hand, remove first at the right edge. At
            // width 228 with 28-wide buttons, remove starts at x=200.
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);

            // The new-Guid button sits just left of remove, at x=172 in the example above, so it
            // must be placed after remove. The text box, from x=2, then gets 170 pixels.
            this.buttonNewGuid.Dock = DockStyle.None;
            this.buttonNewGuid.SetBounds(this.buttonRemove.Left - this.buttonNewGuid.Width, this.textBox.Top, this.buttonNewGuid.Width, this.textBox.Height);

            this.textBox.Width = this.buttonNewGuid.Left - this.textBox.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            buttonInfo.Control.RemoveItem(this);
        }

        private void ButtonNewGuid_Click(object sender, EventArgs e)
        {
            // Any typed text is overwritten with a new random Guid in the default hyphenated form.
            this.textBox.Text = Guid.NewGuid().ToString();
        }

        #region Scaling
        private void DoScaling()
        {
            // Both icons are reloaded so a theme change reaches each button. Both calls read
            // report, which the constructor assigns first.
            this.buttonNewGuid.Image = StiReportViewerImages.SystemParts.SmallRefresh(Base.StiImageSize.Small, true, report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(Base.StiImageSize.Small, true, report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        public StiListGuidItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            InitializeComponent();
            DoScaling();

            this.Width = report.ParameterWidth > 0 ? Stimulsoft.Base.StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            // Without a Guid item the box keeps its designer default text.
            var guidInfoItem = infoItem as StiGuidDialogInfoItem;
            if (guidInfoItem != null)
            {
                this.textBox.Text = guidInfoItem.Key.ToString();
            }
            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // The width returned for the variable replaces the width set above.
            this.Width = StiParameterHelper.NewRequestProcessing(buttonInfo.Variable, this.Width);
        }

        StiButtonListInfo buttonInfo;
        StiReport report;

        #region Component Designer generated code
        private IContainer components = null;
        private StiToolButton buttonNewGuid;
        private StiToolButton buttonRemove;
        private StiTextBox textBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonNewGuid = new Stimulsoft.Controls.StiToolButton();
            this.textBox = new Stimulsoft.Controls.StiTextBox();
            this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
            this.SuspendLayout();
            // 
            // buttonNewGuid
            // 
            this.buttonNewGuid.AutoSize = false;
            this.buttonNewGuid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonNewGuid.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNewGuid.Location = new System.Drawing.Point(172, 0);
            this.buttonNewGuid.Name = "buttonNewGuid";
            this.buttonNewGuid.Size = new System.Drawing.Size(28, 28);
            this.buttonNewGuid.TabIndex = 7;
            this.buttonNewGuid.Click += new System.EventHandler(this.ButtonNewGuid_Click);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(2, 2);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(170, 24);
            this.textBox.TabIndex = 10;
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSize = false;
            this.buttonRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonRemove.Location = new System.Drawing.Point(200, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(28, 28);
            this.buttonRemove.TabIndex = 8;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // StiListGuidItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonNewGuid);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListGuidItemControl";
            this.Size = new System.Drawing.Size(228, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
	#endregion
}
