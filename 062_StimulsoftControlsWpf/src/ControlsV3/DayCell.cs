using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class DayCell : INotifyPropertyChanged
    {
        /// <summary>
        /// The day, month and year are fixed by the constructor and cannot be changed afterwards.
        /// </summary>
        public int DayNumber { get; private set; }

        public int MonthNumber { get; private set; }

        public int YearNumber { get; private set; }

        /// <summary>
        /// Every cell starts enabled until a caller sets IsEnabled to false.
        /// </summary>
        private bool isEnabled = true;

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                // The notification is raised on every set, even when the value is unchanged, so
                // bound views always refresh.
                OnPropertyChanged("IsEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The values are stored as given, with no check that they form a real date.
        /// </summary>
        public DayCell(int day, int month, int year)
        {
            DayNumber = day;
            MonthNumber = month;
            YearNumber = year;
        }
    }
}
