/*
 * Provides one entry of a date or time list parameter: a date-time picker with a remove button.
 * The list type in the button list info decides the behaviour. For a DateList the picker uses the
 * variable's date format and Value gives a DateTime. Any other type shows a time format, and Value
 * gives only the time of day as a TimeSpan. The constructor fills the picker from a DateTime item,
 * or from a TimeSpan item turned into a date on a fixed day. While the picker's drop-down is open,
 * the main button's popup is locked.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DotNetBar;
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Win.Parameters.List
{
	#region StiListDateTimeItemControl
	[ToolboxItem(false)]
	public class StiListDateTimeItemControl : UserControl, IStiListItemControl, IStiControlTheme
	{
        #region IStiListItemControl
        public string GetValueStr()
        {
            // For a DateList the string uses the format the picker was set up with, built from the
            // variable's DateTimeType and Mask. Otherwise the TimeSpan's default ToString is used,
            // for example "14:30:00".
            if (this.buttonListInfo.Type == StiListType.DateList)
            {
                var format = StiDateTimeFormatHelper.GetDateTimeFormat(this.buttonListInfo.Variable.DialogInfo.DateTimeType, null, this.buttonListInfo.Variable.DialogInfo.Mask);
                return ((DateTime)this.Value).ToString(format);
            }
            else
            {
                return this.Value.ToString();
            }
        }
        #endregion

        #region Properties
		public object Value
		{
			get
			{
                if (this.buttonListInfo.Type == StiListType.DateList)
                {
                    // A Date-only type drops the time part, so a picked value at 14:30 comes back
                    // at midnight of the same day.
                    if (this.buttonListInfo.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                        return new DateTime(this.dateTimePicker.Value.Year, this.dateTimePicker.Value.Month, this.dateTimePicker.Value.Day);

                    return this.dateTimePicker.Value;
                }
                else
                {
                    // Non-date lists keep only the time of day, and the picker's date part is
                    // discarded.
                    return this.dateTimePicker.Value.TimeOfDay;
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
            this.dateTimePicker.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.buttonRemove.Dock = DockStyle.None;
            // The button is undocked and placed at the right edge, as tall as the picker. The
            // picker then fills the width up to the button: at width 228 the picker spans 198
            // pixels from x=2.
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.dateTimePicker.Top, this.buttonRemove.Width, this.dateTimePicker.Height);
            this.dateTimePicker.Width = this.buttonRemove.Left - this.dateTimePicker.Left;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            buttonListInfo.Control.RemoveItem(this);
        }

        private void DateTimePicker_DropDown(object sender, EventArgs e)
        {
            // This stops the main button's popup from closing while the picker's drop-down is
            // open. CloseUp releases the lock.
            this.mainButton.LockClosePopup = true;
        }

        private void DateTimePicker_CloseUp(object sender, EventArgs e)
        {
            this.mainButton.LockClosePopup = false;
        }

        #region Scaling
        private void DoScaling()
        {
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(Base.StiImageSize.Small, true, report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }
        #endregion

        /// <summary>
        /// Builds a DateTime on a fixed year and month that carries the span's time fields so the
        /// picker can show them.
        /// </summary>
        private DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan)
            {
                var timeSpan = (TimeSpan)obj;
                try
                {
                    // Days becomes the day of the month, at least 1. Each time field is clamped to
                    // its valid range, so negative parts become 0. For example, 2h30m gives day 1
                    // at 02:30. A span of 40 days is past January's 31 days and throws, and the
                    // catch then returns the current time.
                    DateTime dateTime = new DateTime(2010, 1, Math.Max(1, timeSpan.Days), Math.Min(23, Math.Max(0, timeSpan.Hours)),
                        Math.Min(59, Math.Max(0, timeSpan.Minutes)), Math.Min(59, Math.Max(0, timeSpan.Seconds)), Math.Min(999, Math.Max(0, timeSpan.Milliseconds)));
                    return dateTime;
                }
                catch
                {
                    return DateTime.Now;
                }
            }
            // Input that is not a TimeSpan also gives the current time.
            return DateTime.Now;
        }

        public StiListDateTimeItemControl(StiButtonListInfo buttonListInfo, StiDialogInfoItem dialogInfoItem, ButtonX mainButton, StiReport report)
        {
            // This runs before the fields are set. DoScaling reads report, so it is called only
            // after the fields are assigned below.
            InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? Stimulsoft.Base.StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.buttonListInfo = buttonListInfo;
            this.report = report;
            this.mainButton = mainButton;
            var variable = buttonListInfo.Variable;

            // These handlers use mainButton, which is assigned above, so they are wired here
            // rather than in InitializeComponent.
            this.dateTimePicker.CloseUp += new System.EventHandler(DateTimePicker_CloseUp);
            this.dateTimePicker.DropDown += new System.EventHandler(DateTimePicker_DropDown);
            DoScaling();

            StiDateTimeDialogInfoItem dtdii = dialogInfoItem as StiDateTimeDialogInfoItem;
            // A DateTime item sets the picker directly and a TimeSpan item goes through the
            // conversion. Any other item leaves the picker's own initial value.
            if (dtdii != null)
                this.dateTimePicker.Value = dtdii.Key;

            else
            {
                StiTimeSpanDialogInfoItem tsdii = dialogInfoItem as StiTimeSpanDialogInfoItem;
                if (tsdii != null)
                    this.dateTimePicker.Value = ConvertTimeSpanToDateTime(tsdii.Key);
            }

            // The format is applied after the value. A non-date list switches the picker to
            // time-only display, which matches the TimeOfDay that Value returns.
            if (this.buttonListInfo.Type == StiListType.DateList)
                Stimulsoft.Report.Win.Parameters.StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimePicker, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);
            else
                this.dateTimePicker.Format = DateTimePickerFormat.Time;

            this.dateTimePicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            // The width returned for the variable replaces the width set at the start of the
            // constructor.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
        }

        StiButtonListInfo buttonListInfo;
        ButtonX mainButton;
        StiReport report;

        #region Component Designer generated code
        private IContainer components = null;
        private StiToolButton buttonRemove;
        private StiDateTimePicker dateTimePicker;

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
            this.dateTimePicker = new Stimulsoft.Controls.StiDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker)).BeginInit();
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
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(2, 2);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(199, 24);
            this.dateTimePicker.TabIndex = 9;
            // 
            // StiListDateTimeItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListDateTimeItemControl";
            this.Size = new System.Drawing.Size(228, 28);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
	}
	#endregion
}
