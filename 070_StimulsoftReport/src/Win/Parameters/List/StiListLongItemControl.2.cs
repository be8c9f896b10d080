/*
 * Provides one editable row of a list parameter whose entries are whole numbers. The row holds a
 * numeric box and, at its right, a remove button. The constructor stores the list info and the
 * report, builds the child controls and loads the remove icon. The box starts at the key of a long
 * dialog item, or at zero for any other item. The Value getter casts the box value to the integer
 * type of the list, and the remove button hands the row back to the owning list control through
 * the list info.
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
    public class StiListLongItemControl : UserControl, IStiListItemControl, IStiControlTheme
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
                // The comparison skips reloading the icon and repainting when the same theme is
                // assigned again.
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
        private StiNumericUpDown numericBox;

        #region IStiListItemControl

        public string GetValueStr()
        {
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                // The cast follows the list type; for example, a ByteList row holding 5 returns a
                // boxed byte 5. Any list type not named here gets the box value with no cast.
                switch (this.buttonInfo.Type)
                {
                    case StiListType.ByteList: return (byte)this.numericBox.Value;
                    case StiListType.ShortList: return (short)this.numericBox.Value;
                    case StiListType.IntList: return (int)this.numericBox.Value;
                    case StiListType.LongList: return (long)this.numericBox.Value;
                }
                return this.numericBox.Value;
            }
        }

        public void SetFocus()
        {
            this.numericBox.Focus();
        }

        #endregion

        #region methods
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The right dock is dropped first, because a docked control has its bounds reset by
            // the layout engine, which would undo SetBounds.
            this.buttonRemove.Dock = DockStyle.None;
            // The button keeps its width, sits flush with the right edge and matches the box's top
            // and height, and the box then stretches up to it. In a row 228 wide with a 28-wide
            // button, the button starts at 200, so a box at left 2 becomes 198 wide.
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.numericBox.Top, this.buttonRemove.Width, this.numericBox.Height);
            this.numericBox.Width = this.buttonRemove.Left - this.numericBox.Left;
        }

        void ButtonRemove_Click(object sender, EventArgs e)
        {
            // The row does not remove itself; the list control reached through buttonInfo owns it
            // and does the removal.
            this.buttonInfo.Control.RemoveItem(this);
        }
        #endregion

        #region methods.scaling
        /// <summary>
        /// Reloads the small remove icon for the report's icon set and the current theme. It reads
        /// report, so the constructor must assign report before calling it.
        /// </summary>
        private void DoScaling()
        {
            this.buttonRemove.Image = Images.StiReportViewerImages.Editor.Remove(StiImageSize.Small, true,
                this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        public StiListLongItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            this.InitializeComponent();

            this.DoScaling();
            // A positive ParameterWidth is scaled for the UI, and any other value falls back to
            // the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            // Only a long item supplies the starting key; every other item, null included, starts
            // the box at zero.
            if (infoItem is StiLongDialogInfoItem key)
            {
                this.numericBox.Value = key.Key;
            }
            else
            {
                this.numericBox.Value = 0;
            }
            this.numericBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(this.report.ParameterAlignment);

            // This is the last width assignment, so whatever the helper returns for the variable
            // replaces the width set above.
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
            this.numericBox = new StiNumericUpDown();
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
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Click += new EventHandler(this.ButtonRemove_Click);
            // 
            // numericBox
            // 
            this.numericBox.Location = new Point(2, 2);
            this.numericBox.Name = "textBox";
            this.numericBox.Size = new Size(199, 24);
            this.numericBox.TabIndex = 9;
            // 
            // StiListLongItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.numericBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListLongItemControl";
            this.Size = new Size(228, 28);
            this.ResumeLayout(false);
        }
    }
}
