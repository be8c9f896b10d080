/*
 * Provides one editable row of a list parameter whose entries are strings. The row holds a text
 * box and, to its right, a remove button. The constructor keeps the list info and the report,
 * builds the child controls, loads the remove icon and fills the box from a string dialog item.
 * For any other item the box keeps its initial text. Value and GetValueStr both return the text as
 * typed, and the remove button hands the row to the owning list control through the list info.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListStringItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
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
                // Assigning the same theme again does nothing, which avoids a needless icon reload
                // and repaint.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.DoScaling();
                    this.Invalidate();
                }
            }
        }
        private StiControlTheme? controlTheme;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color? ControlAccentColor { get; set; }
        #endregion

        private StiButtonListInfo buttonInfo;
        private StiReport report;

        private IContainer components;
        private StiToolButton buttonRemove;
        private StiTextBox textBox;

        #region IStiListItemControl

        public string GetValueStr()
        {
            // Text is already a string, so this returns the same text as Value.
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
        #endregion

        #region methods
        void ButtonRemove_Click(object sender, EventArgs e)
        {
            // Removal is left to the list control reached through buttonInfo, which owns the row.
            this.buttonInfo.Control.RemoveItem(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The right dock is cleared first so the layout engine does not reset the bounds set
            // next.
            this.buttonRemove.Dock = DockStyle.None;
            // The button keeps its width, sits against the right edge and takes the text box's top
            // and height, and the box fills the space up to it. A 228-wide row with a 28-wide
            // button puts the button at 200 and gives a box at left 2 a width of 198.
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);
            this.textBox.Width = this.buttonRemove.Left - this.textBox.Left;
        }
        #endregion

        #region methods.scaling
        /// <summary>
        /// Loads the remove icon for the report's icon set and the current theme. It reads report,
        /// so report must be assigned before the call.
        /// </summary>
        private void DoScaling()
        {
            this.buttonRemove.Image = Images.StiReportViewerImages.Editor.Remove(StiImageSize.Small, true,
                this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        public StiListStringItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            this.InitializeComponent();

            this.DoScaling();
            // A positive ParameterWidth is scaled for the UI, and any other value uses the default
            // width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            // Only a string item supplies starting text; any other item, null included, leaves the
            // box as InitializeComponent made it.
            if (infoItem is StiStringDialogInfoItem key)
            {
                this.textBox.Text = key.Key;
            }
            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(this.report.ParameterAlignment);

            // The helper's result for the variable is the final width and replaces the width set
            // above.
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
