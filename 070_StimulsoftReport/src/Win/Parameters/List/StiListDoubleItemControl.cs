/*
 * Provides one entry of a float, double or decimal list parameter as a text box with a remove
 * button. The list type in the button list info chooses how Value parses the text: FloatList to
 * float, DoubleList to double, and every other type to decimal. GetValueStr therefore returns the
 * parsed number's text rather than the raw input. The constructor fills the box from a double or
 * decimal dialog item, or with "0" otherwise, and sizes and aligns the row from the report. The
 * remove button asks the owning list control to drop this row.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using System;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Win.Parameters.List
{
	#region StiListDoubleItemControl
	[ToolboxItem(false)]
	public class StiListDoubleItemControl : UserControl, IStiListItemControl, IStiControlTheme
	{
        #region IStiListItemControl
        public string GetValueStr()
        {
            // The string comes from the parsed value, so it is whatever the TryTo helper returned
            // for the text, not the typed text itself.
            return this.Value.ToString();
        }
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // The text is parsed on every read and nothing is cached, so each read reflects
                // the current edits.
                switch (this.buttonInfo.Type)
                {
                    case StiListType.FloatList:
                        return StiValueHelper.TryToFloat(this.textBox.Text);
                    case StiListType.DoubleList:
                        return StiValueHelper.TryToDouble(this.textBox.Text);
                    // Any list type other than FloatList or DoubleList is read as decimal.
                    default:
                        return StiValueHelper.TryToDecimal(this.textBox.Text);
                }
            }
        }
        #endregion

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

        public void SetFocus()
        {
            this.textBox.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The button is undocked and pinned to the right edge at the text box's height. At
            // width 228 the box, which starts at x=2, gets 198 pixels.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);
            this.textBox.Width = this.buttonRemove.Left - this.textBox.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            buttonInfo.Control.RemoveItem(this);
        }

        #region Scaling
        private void DoScaling()
        {
            // This reads report, so the constructor assigns that field before calling here.
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(Base.StiImageSize.Small, true, report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        public StiListDoubleItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            InitializeComponent();
            DoScaling();

            this.Width = report.ParameterWidth > 0 ? Stimulsoft.Base.StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            var doubleInfoItem = infoItem as StiDoubleDialogInfoItem;
            if (doubleInfoItem != null)
            {
                // The key is written with the default ToString, so its format follows the current
                // culture, as does the parse in Value.
                this.textBox.Text = doubleInfoItem.Key.ToString();
            }
            else
            {
                var decimalInfoItem = infoItem as StiDecimalDialogInfoItem;
                // If the item is neither double nor decimal, the box starts at "0" so that Value
                // parses to zero.
                if (decimalInfoItem != null)
                    this.textBox.Text = decimalInfoItem.Key.ToString();
                else
                    this.textBox.Text = "0";
            }
            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // The width returned for the variable replaces the width set above.
            this.Width = StiParameterHelper.NewRequestProcessing(buttonInfo.Variable, this.Width);
        }

        StiButtonListInfo buttonInfo;
        StiReport report;

        #region Component Designer generated code
        private IContainer components = null;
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
            this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
            this.textBox = new Stimulsoft.Controls.StiTextBox();
            this.SuspendLayout();
            // 
            // buttonRemove
            // 
            this.buttonRemove.AutoSize = false;
            this.buttonRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonRemove.Location = new System.Drawing.Point(200, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(28, 28);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(2, 2);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(199, 24);
            this.textBox.TabIndex = 3;
            // 
            // StiListDoubleItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListDoubleItemControl";
            this.Size = new System.Drawing.Size(228, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
    #endregion
}
