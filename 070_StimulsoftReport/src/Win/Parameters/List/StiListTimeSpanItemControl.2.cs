/*
 * Provides one editable row of a list parameter whose entries are time spans. The row holds a time
 * span picker and, at its right, a remove button. The constructor stores the report before
 * building the child controls so that the remove icon can load. The picker starts at the key of a
 * time span dialog item, or otherwise keeps the zero span set in InitializeComponent. Value
 * returns the picker value and GetValueStr its text form, and the remove button hands the row back
 * to the owning list control through the list info.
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
    public class StiListTimeSpanItemControl : UserControl, IStiListItemControl, IStiControlTheme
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
        /// <summary>
        /// Maps a TimeSpan onto a date in January 2010, with days as the day of the month (at least
        /// 1) and each time part clamped to its legal range. For example, 3 days 05:30 gives 3
        /// January 2010 05:30:00. A day count above 31 makes the DateTime constructor throw, which
        /// the catch turns into the current time, and a value that is not a TimeSpan also gives the
        /// current time.
        /// </summary>
        private System.DateTime ConvertTimeSpanToDateTime(object obj)
        {
            DateTime key;
            if (obj is TimeSpan)
            {
                var timeSpan = (TimeSpan)obj;
                try
                {
                    key = new DateTime(2010, 1, Math.Max(1, timeSpan.Days), Math.Min(23, Math.Max(0, timeSpan.Hours)), Math.Min(59, Math.Max(0, timeSpan.Minutes)), Math.Min(59, Math.Max(0, timeSpan.Seconds)), Math.Min(999, Math.Max(0, timeSpan.Milliseconds)));
                }
                catch
                {
                    key = DateTime.Now;
                }
            }
            else
            {
                return DateTime.Now;
            }
            return key;
        }

        private StiReport report;

        private IContainer components;
        private StiToolButton buttonRemove;
        private StiTimeSpanPicker timeSpanPicker;

        #region IStiListItemControl

        public string GetValueStr()
        {
            // Relies on the value's own ToString, so a span of one and a half hours reads
            // 01:30:00.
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
        #endregion

        #region methods
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The right dock is cleared so that the bounds set next are not reset by docking
            // layout.
            this.buttonRemove.Dock = DockStyle.None;
            // The button stays flush right with the picker's top and height, and the picker
            // stretches up to it; a 228-wide row with a 28-wide button leaves a picker at left 2 a
            // width of 198.
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.timeSpanPicker.Top, this.buttonRemove.Width, this.timeSpanPicker.Height);
            this.timeSpanPicker.Width = this.buttonRemove.Left - this.timeSpanPicker.Left;
        }

        void ButtonRemove_Click(object sender, EventArgs e)
        {
            // The owning list control, reached through buttonInfo, performs the removal.
            this.buttonInfo.Control.RemoveItem(this);
        }
        #endregion

        #region methods.scaling
        /// <summary>
        /// Fetches the small remove icon for the report's icon set and theme, and is run again on
        /// each theme change.
        /// </summary>
        private void DoScaling()
        {
            this.buttonRemove.Image = Images.StiReportViewerImages.Editor.Remove(StiImageSize.Small, true,
                report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        public StiListTimeSpanItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem dialogInfoItem, StiReport report)
        {
            // Report is set before InitializeComponent and DoScaling because DoScaling reads it.
            this.report = report;
            this.InitializeComponent();

            this.DoScaling();
            // A positive ParameterWidth is scaled, and any other value takes the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            this.buttonInfo = buttonInfo;
            // Only a time span item sets the starting value; any other item keeps the zero span.
            if (dialogInfoItem is StiTimeSpanDialogInfoItem key)
            {
                this.timeSpanPicker.Value = key.Key;
            }
            this.timeSpanPicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(this.report.ParameterAlignment);


            // Passes the variable and the current width to the helper, whose result becomes the
            // final width.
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
