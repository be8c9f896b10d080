using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    /// <summary>
    /// The date input of the parameter inputs: the framework's date picker, whose date is read and
    /// set as CurrentlySelectedDate (no date picked reads as today).
    /// </summary>
    [DesignTimeVisible(false)]
    public class DatePicker : System.Windows.Controls.DatePicker
    {
        public DateTime CurrentlySelectedDate
        {
            get { return this.SelectedDate ?? DateTime.Today; }
            set { this.SelectedDate = value; }
        }
    }
}
