using System;
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Calendar
{
    /// <summary>
    /// The month calendar of the date picker's drop-down: one date (Value), picked on WPF's calendar in the
    /// element's colors; ValueChanged follows each change.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiCalendar : UserControl
    {
        #region Fields
        private readonly System.Windows.Controls.Calendar calendar;
        private bool lockChanges;
        #endregion

        #region Properties
        public DateTime Value
        {
            get { return calendar.SelectedDate ?? calendar.DisplayDate; }
            set
            {
                lockChanges = true;
                calendar.SelectedDate = value;
                calendar.DisplayDate = value;
                lockChanges = false;
            }
        }
        #endregion

        #region Events
        public event EventHandler ValueChanged;

        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!lockChanges)
                ValueChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiCalendar(StiControlColorCollection colors)
        {
            calendar = new System.Windows.Controls.Calendar { SelectionMode = CalendarSelectionMode.SingleDate };
            if (colors != null)
            {
                calendar.Foreground = colors.ForeColor.ToWpfBrush();
                calendar.Background = colors.BackColor.ToWpfBrush();
            }
            calendar.SelectedDatesChanged += Calendar_SelectedDatesChanged;
            Content = calendar;
        }
    }
}
