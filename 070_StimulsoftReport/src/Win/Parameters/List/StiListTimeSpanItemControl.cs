/*
 * An editable row in a TimeSpan list parameter: a time span picker with a remove button on its
 * right. InitializeComponent starts the picker at zero. The constructor sizes the row from the
 * report and its variable and replaces the zero with the key of a StiTimeSpanDialogInfoItem.
 * OnSizeChanged keeps the button at the right edge and stretches the picker to meet it. Value
 * returns the picker's value, and the remove button hands this row to the owning list control.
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
    public class StiListTimeSpanItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonRemove;
        private StiTimeSpanPicker timeSpanPicker;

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
            // The text comes from the picker value's own ToString.
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                return this.timeSpanPicker.Value;
            }
        }

        public void SetFocus()
        {
            this.timeSpanPicker.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.buttonRemove.Dock = DockStyle.None;
            // Undocking lets these bounds apply. The button takes the picker's top and height, so
            // the two stay level. With width 228 the button sits at x 200.
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.timeSpanPicker.Top,
                this.buttonRemove.Width, this.timeSpanPicker.Height);
            this.timeSpanPicker.Width = this.buttonRemove.Left - this.timeSpanPicker.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            // Removal is delegated to the owning list control.
            this.buttonInfo.Control.RemoveItem(this);
        }

        private void DoScaling()
        {
            // Uses the report's icon set and the theme, so report must already be set; the
            // constructor assigns it first.
            this.buttonRemove.Image = Images.StiReportViewerImages.Editor.Remove(StiImageSize.Size16, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        public StiListTimeSpanItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem dialogInfoItem, StiReport report)
        {
            this.report = report;
            this.InitializeComponent();
            this.DoScaling();
            this.Width = report.ParameterWidth > 0 ? (int)StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            // buttonInfo is stored after sizing and scaling, which do not read it; the remove
            // handler and the final width step both rely on it.
            this.buttonInfo = buttonInfo;
            // Any other info item type leaves the picker at the zero value set in
            // InitializeComponent.
            if (dialogInfoItem is StiTimeSpanDialogInfoItem item)
            {
                this.timeSpanPicker.Value = item.Key;
            }
            this.timeSpanPicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            // The final width comes from NewRequestProcessing for this variable and overrides the
            // width set above, re-running OnSizeChanged.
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

        /// <summary>
        /// Builds the 228 by 28 row: the button docked right at 28 by 28 and the picker at (2, 2),
        /// 199 wide, with its value set to zero.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRemove = new StiToolButton();
            this.timeSpanPicker = new StiTimeSpanPicker();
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
            // timeSpanPicker
            //
            this.timeSpanPicker.Location = new Point(2, 2);
            this.timeSpanPicker.Name = "timeSpanPicker";
            this.timeSpanPicker.Padding = new Padding(2);
            this.timeSpanPicker.Size = new Size(199, 24);
            this.timeSpanPicker.TabIndex = 11;
            this.timeSpanPicker.Text = "   ,  :  :  ,";
            this.timeSpanPicker.Value = TimeSpan.Parse("00:00:00");
            //
            // StiListTimeSpanItemControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.timeSpanPicker);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListTimeSpanItemControl";
            this.Size = new Size(228, 28);
            this.ResumeLayout(false);
        }
    }
}
