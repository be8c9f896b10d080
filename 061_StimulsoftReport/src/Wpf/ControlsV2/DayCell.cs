/*
 * Describes one day cell of a calendar-style grid. The constructor fixes the day, month and year
 * numbers, while IsEnabled can change later and notifies bound views through PropertyChanged.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public class DayCell : INotifyPropertyChanged
    {
        public int DayNumber
        {
            get;
            private set;
        }

        public int MonthNumber
        {
            get;
            private set;
        }

        public int YearNumber
        {
            get;
            private set;
        }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                // PropertyChanged is raised on every assignment, even when the value does not
                // change.
                isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // Nothing is raised while no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public DayCell(int day, int month, int year)
        {
            DayNumber = day;
            MonthNumber = month;
            YearNumber = year;
        }
    }
}
