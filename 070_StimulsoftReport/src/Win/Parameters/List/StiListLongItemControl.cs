/*
 * A single editable row in an integer-kind list parameter: a numeric spin box with a remove button
 * on its right. The constructor sizes the row from the report and seeds the box from the dialog
 * info item. OnSizeChanged then keeps the button at the right edge and stretches the box to meet
 * it. Value converts the box's decimal to the CLR type that buttonInfo.Type names. The remove
 * button asks the owning list control in buttonInfo to drop this row.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0290:Use primary constructor", Justification = "<Pending>")]
    public class StiListLongItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonRemove;
        private StiNumericUpDown numericBox;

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
                // Assigning the theme it already has returns here, so the remove icon is not
                // fetched again and nothing is repainted.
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
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                // The box holds a decimal, so each case casts it explicitly; for example ByteList
                // with 12 returns the byte 12. A decimal outside the target type's range makes the
                // cast throw OverflowException.
                switch (this.buttonInfo.Type)
                {
                    case StiListType.ByteList:
                        return (byte)this.numericBox.Value;

                    case StiListType.ShortList:
                        return (short)this.numericBox.Value;

                    case StiListType.IntList:
                        return (int)this.numericBox.Value;

                    case StiListType.LongList:
                        return (long)this.numericBox.Value;
                }
                // Any list type not matched above gets the decimal itself.
                return this.numericBox.Value;
            }
        }

        public void SetFocus()
        {
            this.numericBox.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // While the button is docked right, docking layout would place it. Clearing Dock lets
            // SetBounds apply: with width 228 and a 28-wide button, the button sits at x 200 and
            // the box at x 2 becomes 198 wide.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.numericBox.Top, this.buttonRemove.Width, this.numericBox.Height);
            this.numericBox.Width = this.buttonRemove.Left - this.numericBox.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            // Removal belongs to the owning list control; this row only passes itself along.
            this.buttonInfo.Control.RemoveItem(this);
        }

        private void DoScaling()
        {
            // The icon depends on the report's icon set and the current theme, so report must be
            // assigned before this runs, as the constructor does.
            this.buttonRemove.Image = Images.StiReportViewerImages.Editor.Remove(StiImageSize.Size16, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        public StiListLongItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            this.InitializeComponent();
            this.DoScaling();
            // A positive report ParameterWidth is scaled for the UI; otherwise the default
            // parameter width applies.
            this.Width = report.ParameterWidth > 0 ? (int)StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            if (infoItem is StiLongDialogInfoItem item)
            {
                this.numericBox.Value = item.Key;
            }
            else
            {
                // Any info item that is not a StiLongDialogInfoItem starts the box at zero.
                this.numericBox.Value = 0;
            }
            this.numericBox.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            // The width computed above is passed through NewRequestProcessing for this variable,
            // and its result is the final width; setting it raises OnSizeChanged, which lays the
            // row out again.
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
            // textBox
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
