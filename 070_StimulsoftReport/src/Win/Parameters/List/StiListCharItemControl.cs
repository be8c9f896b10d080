/*
 * Provides one editable entry of a character list parameter: a one-character text box with a
 * remove button on its right. The constructor fills the box from a char dialog item, sizes the row
 * from the report's parameter width, and aligns the text from the report's parameter alignment.
 * Value and GetValueStr read the first character back. The remove button passes this row to the
 * owning list control through the button list info. A theme change reloads the remove icon, so the
 * report field must be set before DoScaling runs.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using System.Linq;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using System;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Win.Parameters.List
{
	#region StiListCharItemControl
	[ToolboxItem(false)]
	public class StiListCharItemControl : UserControl, IStiListItemControl, IStiControlTheme
	{
        #region IStiListItemControl
        public string GetValueStr()
        {
            var value = this.Value;
            // Value is either a char or null. Only a non-empty char array would give its first
            // element, so an empty box reads back as "".
            if (value is char)
                return ((char)value).ToString();
            else if (value is char[] && ((char[])value).Length != 0)
                return (((char[])value).FirstOrDefault()).ToString();
            else
                return "";
        }
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // An empty box returns null instead of a char, so "no value" stays distinct from
                // any real character; the typed list takes it as the empty char.
                if (this.textBox.Text.Length == 0) return null;
                // MaxLength is 1 in InitializeComponent, so Text[0] is the whole entry. The Length
                // check above keeps this index in range.
                return this.textBox.Text[0];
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
                // Only a real change reloads the icon and repaints, so assigning the same theme
                // again does no work.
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

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            // Removal is handed to the owning list control, which receives this row itself.
            buttonInfo.Control.RemoveItem(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Undocking lets SetBounds place the button by hand, because a right dock would
            // override those bounds. At width 228 with a 28-wide button, the button starts at
            // x=200, and the text box, which starts at x=2, gets width 198.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.textBox.Top, this.buttonRemove.Width, this.textBox.Height);
            this.textBox.Width = this.buttonRemove.Left - this.textBox.Left;
        }

        #region Scaling
        private void DoScaling()
        {
            // This reads report.PreviewToolBarOptions, so report must already be assigned, as the
            // constructor does before calling here.
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(Base.StiImageSize.Small, true, report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        public StiListCharItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            // Both fields are stored before InitializeComponent and DoScaling because DoScaling
            // reads report.
            this.buttonInfo = buttonInfo;
            this.report = report;
            InitializeComponent();
            DoScaling();

            // A positive ParameterWidth is scaled for the UI. Zero or a negative value falls back
            // to the default width.
            this.Width = report.ParameterWidth > 0 ? Stimulsoft.Base.StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            var charInfoItem = infoItem as StiCharDialogInfoItem;
            // Any other item type, and a null item, leaves the box empty, so Value is null.
            if (charInfoItem != null)
            {
                this.textBox.Text = charInfoItem.Key.ToString();
            }
            else this.textBox.Text = "";
            this.textBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // NewRequestProcessing gets the variable and the width worked out above, and its
            // result replaces that width as the final one.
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
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(2, 2);
            this.textBox.MaxLength = 1;
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(199, 24);
            this.textBox.TabIndex = 6;
            // 
            // StiListCharItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListCharItemControl";
            this.Size = new System.Drawing.Size(228, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
	#endregion
}
