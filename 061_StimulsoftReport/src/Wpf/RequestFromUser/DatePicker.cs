using System;
using System.ComponentModel;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    /// <summary>
    /// The date input of the parameter inputs and of the report forms: the framework's date picker, whose date is read and
    /// set as CurrentlySelectedDate (no date picked reads as today), kept between MinDate and MaxDate, raising
    /// SelectedDateChanged with the old and new date.
    /// </summary>
    [DesignTimeVisible(false)]
    public class DatePicker : System.Windows.Controls.DatePicker
    {
        public DateTime CurrentlySelectedDate
        {
            get { return this.SelectedDate ?? DateTime.Today; }
            set { this.SelectedDate = value; }
        }

        /// <summary>The last date that can be picked.</summary>
        public DateTime MaxDate
        {
            get { return this.DisplayDateEnd ?? DateTime.MaxValue; }
            set { this.DisplayDateEnd = value; }
        }

        /// <summary>The first date that can be picked.</summary>
        public DateTime MinDate
        {
            get { return this.DisplayDateStart ?? DateTime.MinValue; }
            set { this.DisplayDateStart = value; }
        }

        public new event DateSelectedChangedEventHandler SelectedDateChanged;

        protected override void OnSelectedDateChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);

            SelectedDateChanged?.Invoke(this, new DateSelectedChangedRoutedEventArgs(SelectedDateChangedEvent)
            {
                OldDate = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as DateTime? : null,
                NewDate = e.AddedItems.Count > 0 ? e.AddedItems[0] as DateTime? : null
            });
        }
    }
}
