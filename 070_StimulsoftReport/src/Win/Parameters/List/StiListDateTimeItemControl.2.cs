/*
 * Provides one editable row of a date, time or time-span list parameter: a date-time picker with a
 * remove button on its right. The constructor loads the picker from a DateTime or TimeSpan dialog
 * item, sets the picker format from the list type and the variable's dialog settings, then sizes
 * the row. Value returns a DateTime for a DateTimeList, cut to the date when the variable is
 * date-only, and a TimeSpan for any other list type; GetValueStr formats that value to match.
 * While the picker's drop-down is open the row sets LockClosePopup on mainButton, and clears it
 * again on close-up.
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
    public class StiListDateTimeItemControl : UserControl, IStiListItemControl, IStiControlTheme
    {
        private StiButtonListInfo buttonListInfo;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonX mainButton;
        private StiReport report;
        private StiControlTheme? controlTheme;
        private IContainer components;
        private StiToolButton buttonRemove;
        private StiDateTimePicker dateTimePicker;

        public StiListDateTimeItemControl(StiButtonListInfo buttonListInfo, StiDialogInfoItem dialogInfoItem,
            Stimulsoft.Controls.Win.DotNetBar.ButtonX mainButton, StiReport report)
        {
            this.InitializeComponent();

            // A positive ParameterWidth is scaled to the current DPI; zero or a negative width
            // uses the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.buttonListInfo = buttonListInfo;
            this.report = report;
            this.mainButton = mainButton;

            var variable = buttonListInfo.Variable;

            // These handlers set mainButton.LockClosePopup to true while the picker's drop-down is
            // shown and back to false when it closes.
            this.dateTimePicker.CloseUp += this.DateTimePicker_CloseUp;
            this.dateTimePicker.DropDown += this.DateTimePicker_DropDown;

            // Called only after report is stored, because DoScaling reads the report's icon set.
            this.DoScaling();

            //Value
            if (dialogInfoItem is StiDateTimeDialogInfoItem)
            {
                // If the item is neither a DateTime nor a TimeSpan item, the picker keeps the
                // value it already has.
                this.dateTimePicker.Value = ((StiDateTimeDialogInfoItem)dialogInfoItem).Key;
            }
            else
            {
                // A TimeSpan cannot be shown by the picker directly, so it is mapped onto a
                // DateTime first; Value later reads back only its time of day.
                if (dialogInfoItem is StiTimeSpanDialogInfoItem)
                    this.dateTimePicker.Value = this.ConvertTimeSpanToDateTime(((StiTimeSpanDialogInfoItem)dialogInfoItem).Key);
            }

            //Format
            if (buttonListInfo.Type == StiListType.DateTimeList)
                StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimePicker, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                this.dateTimePicker.Format = DateTimePickerFormat.Time;

            // The format set just above decides what is shown: a DateTimeList uses the variable's
            // DateTimeType and Mask, and every other list type shows the time only.
            this.dateTimePicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);

            // Runs last because it adjusts the width computed above for this variable.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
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
                // Assigning the same theme again does nothing; a new theme reloads the remove icon
                // and repaints.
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
            if (this.buttonListInfo.Type == StiListType.DateTimeList)
            {
                // Built from the same DateTimeType and Mask that the constructor passed to the
                // picker. The cast below holds because Value returns a DateTime for this list
                // type.
                string format = StiDateTimeFormatHelper.GetDateTimeFormat(this.buttonListInfo.Variable.DialogInfo.DateTimeType, null,
                    this.buttonListInfo.Variable.DialogInfo.Mask);

                return ((DateTime)this.Value).ToString(format);
            }
            // Other list types hold a TimeSpan, printed with its default form, for example
            // 08:30:00.
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                if (this.buttonListInfo.Type == StiListType.DateTimeList)
                {
                    // A date-only variable drops the time part: a picker showing 14:35 on some day
                    // yields midnight of that day.
                    if (this.buttonListInfo.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                        return new DateTime(this.dateTimePicker.Value.Year, this.dateTimePicker.Value.Month, this.dateTimePicker.Value.Day);

                    return this.dateTimePicker.Value;
                }
                // Time lists keep only the time of day, so the date part is discarded, including
                // the fixed date set from a TimeSpan item.
                return this.dateTimePicker.Value.TimeOfDay;
            }
        }

        public void SetFocus()
        {
            this.dateTimePicker.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.dateTimePicker.Top, this.buttonRemove.Width, this.dateTimePicker.Height);

            this.dateTimePicker.Width = this.buttonRemove.Left - this.dateTimePicker.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            this.buttonListInfo.Control.RemoveItem(this);
        }

        private void DateTimePicker_DropDown(object sender, EventArgs e)
        {
            this.mainButton.LockClosePopup = true;
        }

        private void DateTimePicker_CloseUp(object sender, EventArgs e)
        {
            this.mainButton.LockClosePopup = false;
        }

        private void DoScaling()
        {
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        /// <summary>
        /// Places the span's parts on a fixed January date. Days below 1 become day 1, and negative
        /// hours, minutes, seconds or milliseconds become 0; for example, a span of -2:30 gives
        /// midnight on day 1. A span of 40 days names a day January lacks, so the constructor
        /// throws and the catch returns the current time; a non-TimeSpan argument also returns the
        /// current time.
        /// </summary>
        private DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan)
            {
                var timeSpan = (TimeSpan)obj;
                try
                {
                    return new DateTime(2010, 1, Math.Max(1, timeSpan.Days), Math.Min(23, Math.Max(0, timeSpan.Hours)), Math.Min(59, Math.Max(0, timeSpan.Minutes)),
                        Math.Min(59, Math.Max(0, timeSpan.Seconds)), Math.Min(999, Math.Max(0, timeSpan.Milliseconds)));
                }
                catch
                {
                    return DateTime.Now;
                }
            }
            return DateTime.Now;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit bracket the picker's setup. The Custom format set here is replaced
        /// in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRemove = new StiToolButton();
            this.dateTimePicker = new StiDateTimePicker();
            ((ISupportInitialize)this.dateTimePicker).BeginInit();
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
            // dateTimePicker
            // 
            this.dateTimePicker.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new Point(2, 2);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new Size(199, 24);
            this.dateTimePicker.TabIndex = 9;
            // 
            // StiListDateTimeItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListDateTimeItemControl";
            this.Size = new Size(228, 28);
            ((ISupportInitialize)this.dateTimePicker).EndInit();
            this.ResumeLayout(false);
        }
    }
}
