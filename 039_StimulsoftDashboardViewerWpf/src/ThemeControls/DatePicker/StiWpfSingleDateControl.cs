using System;
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Calendar;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.DatePicker
{
    /// <summary>
    /// The drop-down of a single-date picker: one calendar; DateChanged follows each picked date.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfSingleDateControl : UserControl
    {
        #region Fields
        private readonly StiCalendar calendar;
        #endregion

        #region Properties
        public DateTime SelectionStart
        {
            get { return calendar.Value; }
            set { calendar.Value = value; }
        }
        #endregion

        #region Events
        public event EventHandler DateChanged;

        private void Calendar_ValueChanged(object sender, EventArgs e)
        {
            DateChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiWpfSingleDateControl(StiControlColorCollection colors)
        {
            calendar = new StiCalendar(colors);
            calendar.ValueChanged += Calendar_ValueChanged;
            Content = calendar;
        }
    }
}
