using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DateTimePickerFormat = System.Windows.Forms.DateTimePickerFormat;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Date picker of the parameters panel: a date box with a calendar, and, when ShowNullState is
    /// visible, a check box in front of it that tells whether a date is given at all (IsNullState is
    /// true while it is unchecked).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiDatePicker : ContentControl, IStiWpfV3Control
    {
        #region Fields
        private readonly DatePicker picker = new DatePicker();
        private readonly CheckBox checkBoxNullState = new CheckBox { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) };
        private bool lockChanges;
        #endregion

        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDatePicker;
        }
        #endregion

        #region Properties
        private DateTime currentlySelectedDate = DateTime.Today;
        public DateTime CurrentlySelectedDate
        {
            get { return currentlySelectedDate; }
            set
            {
                if (currentlySelectedDate == value)
                    return;

                var oldDate = currentlySelectedDate;
                currentlySelectedDate = value;

                lockChanges = true;
                picker.SelectedDate = value;
                lockChanges = false;

                RaiseEvent(new DateSelectedChangedRoutedEventArgs(SelectedDateChangedEvent) { OldDate = oldDate, NewDate = value });
            }
        }

        public DateTime MinDate { get; set; } = DateTime.MinValue;

        public DateTimePickerFormat Format { get; set; } = DateTimePickerFormat.Long;

        /// <summary>
        /// Sets Format (and CustomFormat for date and time) by the kind of value shown.
        /// </summary>
        public StiDateTimeFormat DateTimeFormat
        {
            get { return dateTimeFormat; }
            set
            {
                dateTimeFormat = value;
                Format = value == StiDateTimeFormat.Short ? DateTimePickerFormat.Short
                    : value == StiDateTimeFormat.Time || value == StiDateTimeFormat.ShortTime ? DateTimePickerFormat.Time
                    : value == StiDateTimeFormat.DateTime ? DateTimePickerFormat.Custom : DateTimePickerFormat.Long;
                if (value == StiDateTimeFormat.DateTime) CustomFormat = "G";
            }
        }
        private StiDateTimeFormat dateTimeFormat = StiDateTimeFormat.Long;

        /// <summary>
        /// The pattern of the date shown when Format is Custom.
        /// </summary>
        public string CustomFormat { get; set; }

        public TextAlignment TextAlignment
        {
            get { return picker.HorizontalContentAlignment == HorizontalAlignment.Right ? TextAlignment.Right : picker.HorizontalContentAlignment == HorizontalAlignment.Center ? TextAlignment.Center : TextAlignment.Left; }
            set { picker.HorizontalContentAlignment = value == TextAlignment.Right ? HorizontalAlignment.Right : value == TextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left; }
        }

        public Visibility ShowNullState
        {
            get { return checkBoxNullState.Visibility; }
            set { checkBoxNullState.Visibility = value; }
        }

        public bool IsNullState
        {
            get { return checkBoxNullState.IsChecked != true; }
            set { checkBoxNullState.IsChecked = !value; }
        }
        #endregion

        #region Events
        public static readonly RoutedEvent SelectedDateChangedEvent = EventManager.RegisterRoutedEvent("SelectedDateChanged",
            RoutingStrategy.Bubble, typeof(DateSelectedChangedEventHandler), typeof(StiDatePicker));

        public event DateSelectedChangedEventHandler SelectedDateChanged
        {
            add { AddHandler(SelectedDateChangedEvent, value); }
            remove { RemoveHandler(SelectedDateChangedEvent, value); }
        }

        public event EventHandler IsNullStateChanged;
        #endregion

        #region Handlers
        private void Picker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!lockChanges && picker.SelectedDate != null)
                CurrentlySelectedDate = picker.SelectedDate.Value;
        }

        private void CheckBoxNullState_Changed(object sender, RoutedEventArgs e)
        {
            picker.IsEnabled = !IsNullState;
            IsNullStateChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiDatePicker()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            checkBoxNullState.IsChecked = true;
            checkBoxNullState.Visibility = Visibility.Collapsed;
            checkBoxNullState.Checked += CheckBoxNullState_Changed;
            checkBoxNullState.Unchecked += CheckBoxNullState_Changed;

            picker.SelectedDate = currentlySelectedDate;
            picker.SelectedDateChanged += Picker_SelectedDateChanged;

            var panel = new DockPanel();
            DockPanel.SetDock(checkBoxNullState, Dock.Left);
            panel.Children.Add(checkBoxNullState);
            panel.Children.Add(picker);
            this.Content = panel;
        }
    }
}
