using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The V2 date (and time) input of the designer's windows and property grid: the framework's date picker whose
    /// date is CurrentlySelectedDate (none picked reads as null), shown in the format DateTimeFormat names, raising
    /// DateSelectedChanged with the old and new date.
    /// </summary>
    [DesignTimeVisible(false)]
    public class DatePicker : System.Windows.Controls.DatePicker, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DatePicker;
        }
        #endregion

        #region Properties
        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;

        public DateTime? CurrentlySelectedDate
        {
            get { return this.SelectedDate; }
            set { this.SelectedDate = value; }
        }

        private StiDateTimeFormat dateTimeFormat = StiDateTimeFormat.Short;
        /// <summary>Gets or sets how the date is shown: long or short date, or the time alone.</summary>
        public StiDateTimeFormat DateTimeFormat
        {
            get { return this.dateTimeFormat; }
            set
            {
                this.dateTimeFormat = value;
                this.SelectedDateFormat = value == StiDateTimeFormat.Long
                    ? System.Windows.Controls.DatePickerFormat.Long
                    : System.Windows.Controls.DatePickerFormat.Short;
                UpdateText();
            }
        }
        #endregion

        #region Events
        public static readonly RoutedEvent DateSelectedChangedEvent = EventManager.RegisterRoutedEvent(
            "DateSelectedChanged", RoutingStrategy.Bubble, typeof(DateSelectedChangedEventHandler), typeof(DatePicker));

        public event DateSelectedChangedEventHandler DateSelectedChanged
        {
            add { AddHandler(DateSelectedChangedEvent, value); }
            remove { RemoveHandler(DateSelectedChangedEvent, value); }
        }
        #endregion

        #region Methods
        /// <summary>The time formats show the picked date's time of day in the box instead of the date.</summary>
        private void UpdateText()
        {
            var date = this.SelectedDate;
            if (date == null || (this.dateTimeFormat != StiDateTimeFormat.Time && this.dateTimeFormat != StiDateTimeFormat.ShortTime)) return;

            this.Text = date.Value.ToString(this.dateTimeFormat == StiDateTimeFormat.Time ? "T" : "t", CultureInfo.CurrentCulture);
        }

        protected override void OnSelectedDateChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            UpdateText();

            var oldDate = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as DateTime? : null;
            var newDate = e.AddedItems.Count > 0 ? e.AddedItems[0] as DateTime? : null;
            RaiseEvent(new DateSelectedChangedRoutedEventArgs(DateSelectedChangedEvent) { OldDate = oldDate, NewDate = newDate });
        }
        #endregion

        public DatePicker()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
    }
}
