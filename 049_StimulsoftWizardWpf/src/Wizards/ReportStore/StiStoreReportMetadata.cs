/*
 * Base class that raises INotifyPropertyChanged notifications, so store items can tell bound WPF
 * views which property changed.
 */
using System.ComponentModel;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    public class StiStoreReportMetadata : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
