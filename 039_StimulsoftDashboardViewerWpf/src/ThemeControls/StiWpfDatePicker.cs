/*
 * A themed toggle button that shows the selected date, or a date range, as its content and carries
 * a calendar control as its drop-down content. The selection mode given to the constructor decides
 * which of two calendar controls is created, and every selection property forwards to that one.
 * Changes made in the calendar come back through Calendar_DateChanged, which refreshes the caption
 * and then raises DateChanged. Setting SelectionStart or SelectionEnd from code refreshes the
 * caption directly.
 */
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.DatePicker;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class StiWpfDatePicker : ToggleButton
    {
        #region Fields

        private StiControlColorCollection colors = null;
        /// <summary>
        /// Only the calendar matching SelectionMode is created and the other stays null, which is
        /// why every accessor checks the mode first.
        /// </summary>
        private StiWpfSingleDateControl singleCalendar = null;
        private StiWpfRangleDateControl multiCalendar = null;

        #endregion

        #region Properties

        /// <summary>
        /// Registered without metadata, so it is null until the constructor assigns a calendar.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty = 
            DependencyProperty.Register("DropDownContent", typeof(UIElement), typeof(StiWpfDatePicker));

        public UIElement DropDownContent
        {
            get
            {
                return (UIElement)GetValue(DropDownContentProperty);
            }
            set
            {
                SetValue(DropDownContentProperty, value);
            }
        }

        /// <summary>
        /// When null, or not a date, time or custom format service, dates fall back to the short
        /// date pattern.
        /// </summary>
        public StiFormatService TextFormat { get; set; }

        /// <summary>
        /// Get-only and set once in the constructor, because the calendar is built for that mode.
        /// </summary>
        public StiDateSelectionMode SelectionMode { get; }

        public DateTime SelectionStart
        {
            get
            {
                return (SelectionMode == StiDateSelectionMode.Single) ? singleCalendar.SelectionStart : multiCalendar.SelectionStart;
            }
            set
            {
                if (SelectionMode == StiDateSelectionMode.Single)
                    singleCalendar.SelectionStart = value;
                else
                    multiCalendar.SelectionStart = value;

                UpdateText();
            }
        }

        public DateTime SelectionEnd
        {
            get
            {
                // Single mode has no end, so the end reads and writes the start date.
                return (SelectionMode == StiDateSelectionMode.Single) ? singleCalendar.SelectionStart : multiCalendar.SelectionEnd;
            }
            set
            {
                if (SelectionMode == StiDateSelectionMode.Single)
                    singleCalendar.SelectionStart = value;
                else
                    multiCalendar.SelectionEnd = value;

                UpdateText();
            }
        }

        #endregion

        #region Methods

        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "CalendarTheme");
        }
        #endregion

        #region methods

        private string Format(object value)
        {
            // Date, time and custom format services get the DateTime itself; any other service, or
            // a null TextFormat, yields ToShortDateString in the current culture, while
            // non-DateTime values always go to TextFormat.
            if (value is DateTime && !(TextFormat is StiDateFormatService || TextFormat is StiTimeFormatService || TextFormat is StiCustomFormatService))
                return ((DateTime)value).ToShortDateString();
            else
                return TextFormat.Format(value);
        }

        internal void UpdateText()
        {
            // Single mode shows one date; the other modes join start and end with " - ".
            Content = SelectionMode == StiDateSelectionMode.Single ?
                Format(SelectionStart) :
                Format(SelectionStart) + " - " + Format(SelectionEnd);
        }

        #endregion

        #region Event

        public event EventHandler DateChanged;

        private void InvokeDateChanged()
        {
            // The caption is refreshed before subscribers run, so they already see the new text.
            UpdateText();

            DateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Calendar_DateChanged(object sender, EventArgs e)
        {
            InvokeDateChanged();
        }

        #endregion

        #region Constructor

        public StiWpfDatePicker(StiControlColorCollection colors, StiDateSelectionMode selectionMode)
        {
            // The theme is loaded before the calendars exist; each calendar gets the colors
            // through its own constructor.
            UpdateTheme(colors);
            this.colors = colors;
            SelectionMode = selectionMode;

            if (selectionMode == StiDateSelectionMode.Single)
            {
                this.singleCalendar = new StiWpfSingleDateControl(colors);
                // Assigned before the handler is attached, so this first date never reaches this
                // picker's DateChanged.
                this.singleCalendar.SelectionStart = DateTime.Now;
                this.DropDownContent = this.singleCalendar;
                this.singleCalendar.DateChanged += Calendar_DateChanged;
            }
            else
            {
                this.multiCalendar = new StiWpfRangleDateControl(colors);

                // Only Range mode starts both ends at now; other non-single modes keep the range
                // control's own starting values.
                if (selectionMode == StiDateSelectionMode.Range)
                {
                    this.multiCalendar.SelectionStart = DateTime.Now;
                    this.multiCalendar.SelectionEnd = DateTime.Now;
                }

                // Both range labels take their foreground from the colors' ForeColor.
                this.multiCalendar.labelFrom.Foreground = colors.ForeColor.ToWpfBrush();
                this.multiCalendar.labelTo.Foreground = colors.ForeColor.ToWpfBrush();

                this.DropDownContent = this.multiCalendar;
                this.multiCalendar.DateChanged += Calendar_DateChanged;
            }

            // Runs last, because the caption reads SelectionStart from the calendar created above.
            UpdateText();
        }

        #endregion
    }
}
