/*
 * A day of a calendar, held as day, month and year numbers plus an enabled flag that bindings can
 * watch. The three numbers are set only by the constructor, through their private setters, and
 * raise no change notification. Only IsEnabled calls OnPropertyChanged, so a binding refreshes
 * when that flag changes. The constructor does not check ranges, so a cell such as day 31 of month
 * 2 can be built.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public class DayCell : INotifyPropertyChanged
    {
        #region DayNumber

        #region DayNumber

        private int _DayNumber;
        public int DayNumber
        {
            get
            {
                return _DayNumber;
            }

            private set
            {
                _DayNumber = value;
            }
        }
        #endregion
        #endregion

        #region MonthNumber

        #region MonthNumber

        private int _MonthNumber;
        public int MonthNumber
        {
            get
            {
                return _MonthNumber;
            }

            private set
            {
                _MonthNumber = value;
            }
        }
        #endregion
        #endregion

        #region YearNumber

        #region Year

        private int _YearNumber;

        public int YearNumber
        {
            get
            {
                return _YearNumber;
            }

            private set
            {
                _YearNumber = value;
            }
        }
        #endregion
        #endregion

        #region IsEnabled

        /// <summary>
        /// Starts as true, so a new cell is enabled until a caller sets this to false.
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
                OnPropertyChanged("IsEnabled");
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // The null-conditional call means that with no subscribers, setting IsEnabled only
            // stores the value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        public DayCell(int day, int month, int year)
        {
            DayNumber = day;
            MonthNumber = month;
            YearNumber = year;
        }
    }

}
