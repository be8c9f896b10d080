/*
 * Edits a TimeSpan through five template text boxes for days, hours, minutes, seconds and
 * milliseconds, each backed by an int dependency property. Setting SelectedTime splits it into
 * those parts while isUpdatingTime is raised, then raises the bubbling SelectedTimeChanged event
 * with the new and old values. Changing a single part goes the other way: its callback bounds the
 * part, and SetNewTime rebuilds SelectedTime from all five. Keystrokes caught in PreviewTextInput
 * and KeyUp are merged with the box text, validated into the part properties and moved on to the
 * next box; Up and Down step the focused part. A template checkbox toggles IsNullState.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class TimePicker : Control, IStiWpfV3Control
    {
        /// <summary>
        /// Inclusive bounds handed to MathUtil for validating and stepping hours, minutes and
        /// seconds; the minimums default to 0. Days and milliseconds use the literal bounds 0 and
        /// 999 instead of fields.
        /// </summary>
        private int HourMinValue;
        private int HourMaxValue = 23;
        private int MinuteMinValue;
        private int MinuteMaxValue = 59;
        private int SecondMinValue;
        private int SecondMaxValue = 59;
        /// <summary>
        /// Template parts found in OnApplyTemplate; each stays null when the template has no part
        /// of that name.
        /// </summary>
        private TextBox textBoxDays;
        private TextBox textBoxHours;
        private TextBox textBoxMinutes;
        private TextBox textBoxSeconds;
        private TextBox textBoxMilliSeconds;
        /// <summary>
        /// The box that last got focus or mouse capture; arrow-key stepping acts on the part this
        /// box edits.
        /// </summary>
        private TextBox currentlySelectedTextBox;
        /// <summary>
        /// Raised while SelectedTimePropertyChanged copies a new time into the part properties, so
        /// the part callbacks do not rebuild SelectedTime from half-updated parts.
        /// </summary>
        private bool isUpdatingTime;

        public TimePicker()
        {
            // The theme loads before the time is set. Unless it is exactly midnight, the current
            // time of day differs from the zero default, so the change callback runs and fills
            // every part, milliseconds included.
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.SelectedTime = DateTime.Now.TimeOfDay;
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TimePicker;
        }

        #region public properties
        public TimeSpan SelectedTime
        {
            get => (TimeSpan) base.GetValue(SelectedTimeProperty);
            set => base.SetValue(SelectedTimeProperty, value);
        }

        #region OnValidate
        /// <summary>
        /// Coercion callback that WPF runs on each SelectedTime assignment before the change
        /// callback; a value inside TimeSpan's range comes back unchanged.
        /// </summary>
        private static object ForceValidSelectedTime(DependencyObject sender, object value)
        {
            var selectedTime = (TimeSpan) value;
            if (selectedTime < TimeSpan.MinValue)
                return TimeSpan.MinValue;
            if (selectedTime > TimeSpan.MaxValue)
                return TimeSpan.MaxValue;
            return selectedTime;
        }
        #endregion

        #region Value Changed
        private static void SelectedTimePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (TimePicker) sender;
            var newTime = (TimeSpan)e.NewValue;
            var oldTime = (TimeSpan)e.OldValue;
            // A change that arrives while the parts are being copied is ignored, which keeps the
            // copy from re-entering itself.
            if (timePicker.isUpdatingTime)
                return;

            // The parts are set one at a time. With the flag raised, each part callback skips
            // SetNewTime; without it, setting days first would rebuild SelectedTime from the new
            // days and the old hours and re-enter this method. Only parts that differ are written.
            // Example: 1.02:03:04.005 sets days 1, hours 2, minutes 3, seconds 4 and milliseconds
            // 5.
            timePicker.BeginUpdateSelectedTime();

            if (timePicker.SelectedDays != newTime.Days)
                timePicker.SelectedDays = newTime.Days;

            if (timePicker.SelectedHour != newTime.Hours)
                timePicker.SelectedHour = newTime.Hours;

            if (timePicker.SelectedMinute != newTime.Minutes)
                timePicker.SelectedMinute = newTime.Minutes;

            if (timePicker.SelectedSecond != newTime.Seconds)
                timePicker.SelectedSecond = newTime.Seconds;

            if (timePicker.SelectedMilliSeconds != newTime.Milliseconds)
                timePicker.SelectedMilliSeconds = newTime.Milliseconds;

            timePicker.EndUpdateSelectedTime();

            // Raised after the flag drops, including when the change came from SetNewTime. The new
            // value is read back from the property, so it reflects coercion.
            timePicker.OnTimeSelectedChanged(timePicker.SelectedTime, oldTime);
        }

        private void BeginUpdateSelectedTime()
        {
            this.isUpdatingTime = true;
        }

        private void EndUpdateSelectedTime()
        {
            this.isUpdatingTime = false;
        }

        /// <summary>
        /// Wraps both times in the event args and raises SelectedTimeChanged from this control, so
        /// the event bubbles up the element tree.
        /// </summary>
        private void OnTimeSelectedChanged(TimeSpan newTime, TimeSpan oldTime)
        {
            var args = new TimeSelectedChangedRoutedEventArgs(SelectedTimeChangedEvent)
            {
                NewTime = newTime,
                OldTime = oldTime
            };
            base.RaiseEvent(args);
        }
        #endregion

        public int SelectedHour
        {
            get => (int) base.GetValue(SelectedHourProperty);
            set => base.SetValue(SelectedHourProperty, value);
        }

        #region Value Changed
        /// <summary>
        /// Runs whenever SelectedHour changes, whether from typing, arrow keys or the time split
        /// above. If MathUtil returns a different value for the current bounds, the property is set
        /// again. That re-enters this callback with the new value before the outer call resumes,
        /// and the outer SetNewTime then finds SelectedTime already equal and writes nothing.
        /// </summary>
        private static void SelectedHourChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (TimePicker) sender;
            var value = MathUtil.ValidateNumber(timePicker.SelectedHour, timePicker.HourMinValue, timePicker.HourMaxValue);
            if (value != timePicker.SelectedHour)
            {
                timePicker.SelectedHour = value;
            }
            // Rebuilds SelectedTime from all five parts unless a split is in progress.
            SetNewTime(timePicker);
        }
        #endregion

        public int SelectedDays
        {
            get => (int) base.GetValue(SelectedDaysProperty);
            set => base.SetValue(SelectedDaysProperty, value);
        }

        #region Value Changed
        /// <summary>
        /// Same pattern as SelectedHourChanged, but days are bounded by the fixed range 0 to 999
        /// rather than by fields.
        /// </summary>
        private static void SelectedDaysChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (TimePicker)sender;
            var value = MathUtil.ValidateNumber(timePicker.SelectedDays, 0, 999);
            if (value != timePicker.SelectedDays)
            {
                timePicker.SelectedDays = value;
            }
            SetNewTime(timePicker);
        }
        #endregion

        public int SelectedMilliSeconds
        {
            get => (int)base.GetValue(SelectedMilliSecondsProperty);
            set => base.SetValue(SelectedMilliSecondsProperty, value);
        }

        #region Value Changed
        /// <summary>
        /// Milliseconds share the 0 to 999 range, which matches the range of TimeSpan.Milliseconds
        /// for a non-negative span.
        /// </summary>
        private static void SelectedMilliSecondsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (TimePicker)sender;
            var value = MathUtil.ValidateNumber(timePicker.SelectedMilliSeconds, 0, 999);
            if (value != timePicker.SelectedMilliSeconds)
            {
                timePicker.SelectedMilliSeconds = value;
            }
            SetNewTime(timePicker);
        }
        #endregion

        public int SelectedMinute
        {
            get => (int) base.GetValue(SelectedMinuteProperty);
            set => base.SetValue(SelectedMinuteProperty, value);
        }

        #region Value Changed
        /// <summary>
        /// Bounded by MinuteMinValue and MinuteMaxValue, then folded into SelectedTime like the
        /// other parts.
        /// </summary>
        private static void SelectedMinuteChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (TimePicker) sender;
            var value = MathUtil.ValidateNumber(timePicker.SelectedMinute, timePicker.MinuteMinValue, timePicker.MinuteMaxValue);
            if (value != timePicker.SelectedMinute)
            {
                timePicker.SelectedMinute = value;
            }
            SetNewTime(timePicker);
        }
        #endregion

        public int SelectedSecond
        {
            get => (int) base.GetValue(SelectedSecondProperty);
            set => base.SetValue(SelectedSecondProperty, value);
        }

        #region Value Changed
        /// <summary>
        /// Bounded by SecondMinValue and SecondMaxValue, then folded into SelectedTime like the
        /// other parts.
        /// </summary>
        private static void SelectedSecondChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (TimePicker) sender;
            var value = MathUtil.ValidateNumber(timePicker.SelectedSecond, timePicker.SecondMinValue, timePicker.SecondMaxValue);
            if (value != timePicker.SelectedSecond)
            {
                timePicker.SelectedSecond = value;
            }
            SetNewTime(timePicker);
        }
        #endregion

        /// <summary>
        /// Stored for the template to bind; nothing in this class reads it.
        /// </summary>
        public Visibility ShowNullState
        {
            get => (Visibility)base.GetValue(ShowNullStateProperty);
            set => base.SetValue(ShowNullStateProperty, value);
        }

        /// <summary>
        /// True means no time is chosen. It defaults to true, so the null-state checkbox starts
        /// unchecked; the checkbox writes this property, but later changes to the property are not
        /// copied back to the checkbox.
        /// </summary>
        public bool IsNullState
        {
            get => (bool)base.GetValue(IsNullStateProperty);
            set => base.SetValue(IsNullStateProperty, value);
        }

        /// <summary>
        /// IsReadOnly and AdditionalData are likewise only stored here, for bindings and callers.
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)base.GetValue(IsReadOnlyProperty);
            set => base.SetValue(IsReadOnlyProperty, value);
        }

        public object AdditionalData
        {
            get => (object)base.GetValue(AdditionalDataProperty);
            set => base.SetValue(AdditionalDataProperty, value);
        }
        #endregion

        /// <summary>
        /// SelectedTime defaults to zero, and its metadata wires in the coercion and change
        /// callbacks. Each part property defaults to 0 and runs its own change callback, which
        /// feeds back into SelectedTime.
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register(nameof(SelectedTime), typeof(TimeSpan), typeof(TimePicker),
            new UIPropertyMetadata(new TimeSpan(0, 0, 0), new PropertyChangedCallback(SelectedTimePropertyChanged), new CoerceValueCallback(ForceValidSelectedTime)));
        public static readonly DependencyProperty SelectedHourProperty = DependencyProperty.Register(nameof(SelectedHour), typeof (int), typeof (TimePicker),
            new UIPropertyMetadata(0, SelectedHourChanged));
        public static readonly DependencyProperty SelectedDaysProperty = DependencyProperty.Register(nameof(SelectedDays), typeof(int), typeof(TimePicker),
            new UIPropertyMetadata(0, SelectedDaysChanged));
        public static readonly DependencyProperty SelectedMilliSecondsProperty = DependencyProperty.Register(nameof(SelectedMilliSeconds), typeof(int), typeof(TimePicker),
            new UIPropertyMetadata(0, SelectedMilliSecondsChanged));
        public static readonly DependencyProperty SelectedMinuteProperty = DependencyProperty.Register(nameof(SelectedMinute), typeof (int), typeof (TimePicker),
            new UIPropertyMetadata(0, SelectedMinuteChanged));
        public static readonly DependencyProperty SelectedSecondProperty = DependencyProperty.Register(nameof(SelectedSecond), typeof (int), typeof (TimePicker),
            new UIPropertyMetadata(0, SelectedSecondChanged));
        public static readonly DependencyProperty ShowNullStateProperty = DependencyProperty.Register(nameof(ShowNullState), typeof(Visibility), typeof(TimePicker), 
            new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty IsNullStateProperty = DependencyProperty.Register(nameof(IsNullState), typeof(bool), typeof(TimePicker), 
            new PropertyMetadata(true));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(TimePicker));
        public static readonly DependencyProperty AdditionalDataProperty = DependencyProperty.Register(nameof(AdditionalData), typeof(object), typeof(TimePicker));


        #region public events
        /// <summary>
        /// Bubbling routed event raised once for each SelectedTime change, after the parts are in
        /// sync; the public event below maps to AddHandler and RemoveHandler.
        /// </summary>
        public static readonly RoutedEvent SelectedTimeChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedTimeChanged), RoutingStrategy.Bubble,
            typeof(TimeSelectedChangedEventHandler), typeof(TimePicker)); 

        public event TimeSelectedChangedEventHandler SelectedTimeChanged
        {
            add => base.AddHandler(SelectedTimeChangedEvent, value);
            remove => base.RemoveHandler(SelectedTimeChangedEvent, value);
        }
        #endregion

        #region Overriden functions
        /// <summary>
        /// Any mouse press on the control, not only on a text box, takes keyboard focus.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        /// <summary>
        /// Each part is optional, and a missing one gets no handlers. PreviewTextInput handles
        /// typed characters, and KeyUp handles arrows and edits such as deletions that raise no
        /// text input. GotFocus and GotMouseCapture both select the whole box, so the next digit
        /// replaces its content.
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.textBoxDays = this.GetTemplateChild("PART_Days") as TextBox;
            if (this.textBoxDays != null)
            {
                this.textBoxDays.PreviewTextInput += this.DaysTextChanged;
                this.textBoxDays.KeyUp += this.DaysKeyUp;
                this.textBoxDays.GotFocus += TextGotFocus;
                this.textBoxDays.GotMouseCapture += TextGotFocus;
            }

            this.textBoxHours = this.GetTemplateChild("PART_Hours") as TextBox;
            if (this.textBoxHours != null)
            {
                this.textBoxHours.PreviewTextInput += this.HoursTextChanged;
                this.textBoxHours.KeyUp += this.HoursKeyUp;
                this.textBoxHours.GotFocus += TextGotFocus;
                this.textBoxHours.GotMouseCapture += TextGotFocus;
            }

            this.textBoxMinutes = this.GetTemplateChild("PART_Minutes") as TextBox;
            if (this.textBoxMinutes != null)
            {
                this.textBoxMinutes.PreviewTextInput += this.MinutesTextChanged;
                this.textBoxMinutes.KeyUp += this.MinutesKeyUp;
                this.textBoxMinutes.GotFocus += TextGotFocus;
                this.textBoxMinutes.GotMouseCapture += TextGotFocus;

            }

            this.textBoxSeconds = this.GetTemplateChild("PART_Seconds") as TextBox;
            if (this.textBoxSeconds != null)
            {
                this.textBoxSeconds.PreviewTextInput += this.SecondsTextChanged;
                this.textBoxSeconds.KeyUp += this.SecondsKeyUp;
                this.textBoxSeconds.GotFocus += TextGotFocus;
                this.textBoxSeconds.GotMouseCapture += TextGotFocus;
            }

            this.textBoxMilliSeconds = this.GetTemplateChild("PART_MilliSeconds") as TextBox;
            if (this.textBoxMilliSeconds != null)
            {
                this.textBoxMilliSeconds.PreviewTextInput += this.MilliSecondsTextChanged;
                this.textBoxMilliSeconds.KeyUp += this.MilliSecondsKeyUp;
                this.textBoxMilliSeconds.GotFocus += TextGotFocus;
                this.textBoxMilliSeconds.GotMouseCapture += TextGotFocus;
            }

            // The checkbox shows the inverse of IsNullState, so checked means a time is set. Its
            // state is set once here; afterwards only the checkbox's own changes flow into
            // IsNullState.
            var stiCheckBox = this.GetTemplateChild("PART_CheckBoxNullState") as StiCheckBox;
            if (stiCheckBox != null)
            {
                stiCheckBox.IsChecked = !IsNullState;
                stiCheckBox.CheckedChanged += CheckBox_CheckedChanged;
            }
        }

        /// <summary>
        /// An indeterminate checkbox, whose IsChecked is null, counts as unchecked and therefore as
        /// the null state.
        /// </summary>
        void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var checkBox = sender as StiCheckBox;
            var isNullState = !checkBox.IsChecked.GetValueOrDefault();
            if (IsNullState != isNullState)
                IsNullState = isNullState;
        }

        /// <summary>
        /// Remembers the box for arrow stepping and selects all of its text, so TrimSelectedText
        /// removes that text on the next typed digit.
        /// </summary>
        private void TextGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            this.currentlySelectedTextBox = textBox;
            textBox.SelectAll();
        }
        #endregion

        #region Input handling

        /// <summary>
        /// Handles a typed character in the hours box. The selection is removed, AdjustText merges
        /// the character at the caret, and the result goes to ValidateAndSetHour. The merged text
        /// is never written to the box; only the validated number reaches SelectedHour. Example:
        /// right after focus the whole box is selected, so it is emptied and the typed digit alone
        /// is validated.
        /// </summary>
        private void HoursTextChanged(object sender, TextCompositionEventArgs e)
        {
            TrimSelectedText(this.textBoxHours);
            var txt = AdjustText(this.textBoxHours, e.Text);
            this.ValidateAndSetHour(txt);
            AdjustCarretIndexOrMoveToNeighbour(this.textBoxHours, this.textBoxMinutes);
            // Marks the input as handled, so the TextBox does not insert the character itself on
            // top of the merge above.
            e.Handled = true;
        }

        /// <summary>
        /// Called when a PreviewTextInput event occurs on Days Text Box
        /// </summary>
        private void DaysTextChanged(object sender, TextCompositionEventArgs e)
        {
            TrimSelectedText(this.textBoxDays);
            var txt = AdjustText(this.textBoxDays, e.Text);
            this.ValidateAndSetDays(txt);
            AdjustCarretIndexOrMoveToNeighbour(this.textBoxDays, this.textBoxHours);
            e.Handled = true;
        }

        /// <summary>
        /// Called when a PreviewTextInput event occurs on Minutes Text Box
        /// </summary>
        private void MinutesTextChanged(object sender, TextCompositionEventArgs e)
        {
            TrimSelectedText(this.textBoxMinutes);
            var txt = AdjustText(this.textBoxMinutes, e.Text);
            this.ValidateAndSetMinute(txt);
            AdjustCarretIndexOrMoveToNeighbour(this.textBoxMinutes, this.textBoxSeconds);
            e.Handled = true;
        }

        /// <summary>
        /// Called when a PreviewTextInput event occurs on Seconds Text Box
        /// </summary>
        private void SecondsTextChanged(object sender, TextCompositionEventArgs e)
        {
            TrimSelectedText(this.textBoxSeconds);
            var txt = AdjustText(this.textBoxSeconds, e.Text);
            this.ValidateAndSetSeconds(txt);
            AdjustCarretIndexOrMoveToNeighbour(this.textBoxSeconds, this.textBoxMilliSeconds);
            e.Handled = true;
        }

        /// <summary>
        /// Called when a PreviewTextInput event occurs on MilliSeconds Text Box
        /// </summary>
        private void MilliSecondsTextChanged(object sender, TextCompositionEventArgs e)
        {
            TrimSelectedText(this.textBoxMilliSeconds);
            var txt = AdjustText(this.textBoxMilliSeconds, e.Text);
            this.ValidateAndSetMilliSeconds(txt);
            // Milliseconds is the last box, so with no neighbour the caret only advances from 0 to
            // 1.
            AdjustCarretIndexOrMoveToNeighbour(this.textBoxMilliSeconds, null);
            e.Handled = true;
        }

        /// <summary>
        /// Steps the focused part and returns true for Up or Down. Any other key returns false, so
        /// the caller validates the box text instead.
        /// </summary>
        private bool IncrementDecrementTime(Key selectedKey)
        {
            if (selectedKey == Key.Up)
            {
                this.IncrementDecrementTime(true);
            }
            else if (selectedKey == Key.Down)
            {
                this.IncrementDecrementTime(false);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called when a key is released on hour text box
        /// </summary>
        private void HoursKeyUp(object sender, KeyEventArgs e)
        {
            // Hours has no left neighbour here, so Left never leaves this box; Right moves to
            // minutes once the caret is past the last character. Every key except Up and Down,
            // arrows included, then revalidates the box text, which catches deletions that raise
            // no PreviewTextInput.
            TryFocusNeighbourControl(this.textBoxHours, null, this.textBoxMinutes, e.Key);
            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetHour(this.textBoxHours.Text);
            }
        }

        /// <summary>
        /// Called when a key is released on days text box
        /// </summary>
        private void DaysKeyUp(object sender, KeyEventArgs e)
        {
            // Days has no left neighbour, so only Right at the end of the text leaves the box,
            // moving to hours.
            TryFocusNeighbourControl(this.textBoxDays, null, this.textBoxHours, e.Key);
            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetDays(this.textBoxDays.Text);
            }
        }

        /// <summary>
        /// Called when a key is released on minutes text box
        /// </summary>
        private void MinutesKeyUp(object sender, KeyEventArgs e)
        {
            // Minutes sits between hours and seconds, so both arrows can leave this box at its
            // edges.
            TryFocusNeighbourControl(this.textBoxMinutes, this.textBoxHours, this.textBoxSeconds, e.Key);
            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetMinute(this.textBoxMinutes.Text);
            }
        }

        /// <summary>
        /// Called when a key is released on seconds text box
        /// </summary>
        private void SecondsKeyUp(object sender, KeyEventArgs e)
        {
            TryFocusNeighbourControl(this.textBoxSeconds, this.textBoxMinutes, this.textBoxMilliSeconds, e.Key);

            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetSeconds(this.textBoxSeconds.Text);
            }
        }

        /// <summary>
        /// Called when a key is released on milliseconds text box
        /// </summary>
        private void MilliSecondsKeyUp(object sender, KeyEventArgs e)
        {
            // Milliseconds has no right neighbour, so only Left at caret 0 leaves the box, moving
            // to seconds.
            TryFocusNeighbourControl(this.textBoxMilliSeconds, this.textBoxSeconds, null, e.Key);

            if (!IncrementDecrementTime(e.Key))
            {
                ValidateAndSetMilliSeconds(this.textBoxMilliSeconds.Text);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Steps the number shown in the focused box, not the stored property, within that part's
        /// bounds. Only hours and minutes are matched by name; every other case steps seconds,
        /// including the days and milliseconds boxes or no focused box.
        /// </summary>
        private void IncrementDecrementTime(bool increment)
        {
            if (this.textBoxHours == this.currentlySelectedTextBox)
            {
                this.SelectedHour =
                    MathUtil.IncrementDecrementNumber(this.textBoxHours.Text, this.HourMinValue, this.HourMaxValue, increment);
            }
            else if (this.textBoxMinutes == this.currentlySelectedTextBox)
            {
                this.SelectedMinute =
                    MathUtil.IncrementDecrementNumber(this.textBoxMinutes.Text, this.MinuteMinValue, this.MinuteMaxValue, increment);
            }
            else
            {
                this.SelectedSecond =
                    MathUtil.IncrementDecrementNumber(this.textBoxSeconds.Text, this.SecondMinValue, this.SecondMaxValue, increment);
            }
        }

        /// <summary>
        /// The assignment runs the part's change callback, which bounds the value again and
        /// rebuilds SelectedTime; the same holds for the other ValidateAndSet methods below.
        /// </summary>
        private int ValidateAndSetHour(string text)
        {
            var value = MathUtil.ValidateNumber(text, this.HourMinValue, this.HourMaxValue);
            this.SelectedHour = value;
            return value;
        }

        private int ValidateAndSetDays(string text)
        {
            var value = MathUtil.ValidateNumber(text, 0, 999);
            this.SelectedDays = value;
            return value;
        }

        private int ValidateAndSetMinute(string text)
        {
            var value = MathUtil.ValidateNumber(text, this.MinuteMinValue, this.MinuteMaxValue);
            this.SelectedMinute = value;
            return value;
        }

        private int ValidateAndSetSeconds(string text)
        {
            var value = MathUtil.ValidateNumber(text, this.SecondMinValue, this.SecondMaxValue);
            this.SelectedSecond = value;
            return value;
        }

        private int ValidateAndSetMilliSeconds(string text)
        {
            var value = MathUtil.ValidateNumber(text, 0, 999);
            this.SelectedMilliSeconds = value;
            return value;
        }

        /// <summary>
        /// Arrows leave a box only at its edges: Left when the caret is at 0, and Right when it is
        /// after the last character. Inside the text they just move the caret, and a null neighbour
        /// keeps focus in place.
        /// </summary>
        private static void TryFocusNeighbourControl(TextBox currentControl, TextBox leftControl, TextBox rightControl, Key keyPressed)
        {
            if (keyPressed == Key.Left && leftControl != null && currentControl.CaretIndex == 0)
            {
                leftControl.Focus();
                return;
            }
            if (keyPressed == Key.Right && rightControl != null && currentControl.CaretIndex == currentControl.Text.Length)
            {
                rightControl.Focus();
            }
        }

        /// <summary>
        /// With two or more characters, the typed digit replaces the one at the caret, or the last
        /// one. Example: "07", caret 0, typed "3" gives "37"; otherwise it prepends or
        /// appends, so "5", caret 1, typed "2" gives "52".
        /// </summary>
        private static string AdjustText(TextBox textBox, string newText)
        {
            // Math.Min keeps the index in range when the caret is after the last character.
            // Example: with "12", caret 2 and typed "5", index 1 is removed and the result is
            // "15".
            if (textBox.Text.Length >= 2)
            {
                var index = Math.Min(textBox.CaretIndex, textBox.Text.Length - 1);
                return textBox.Text.Remove(index, 1).Insert(index, newText);
            }

            return textBox.CaretIndex == 0
                       ? newText + textBox.Text
                       : textBox.Text + newText;
        }

        /// <summary>
        /// Adjusts the caret index of the current control. If the caret index is on last position
        /// then the focus is set on the neighbor control.
        /// </summary>
        private static void AdjustCarretIndexOrMoveToNeighbour(TextBox current, TextBox neighbour)
        {
            // A digit typed at position 0 advances the caret to 1, and a digit typed at position 1
            // hands focus to the neighbour. Other caret positions are left as they are.
            if (current.CaretIndex == 1 && neighbour != null)
            {
                neighbour.Focus();
            }
            else if (current.CaretIndex == 0)
            {
                // Increment the Caret index if the user inserts the number in a specific index.
                current.CaretIndex += 1;
            }
        }

        /// <summary>
        /// If SelectionLength is greater than 0 then remove the selected part of the text
        /// </summary>
        private static void TrimSelectedText(TextBox textBox)
        {
            // Setting Text directly drops the selected characters before the typed digit is
            // merged, so the digit takes the place of the selection.
            if (textBox.SelectionLength > 0)
            {
                textBox.Text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
            }
        }

        /// <summary>
        /// Skipped while SelectedTimePropertyChanged copies parts. The TimeSpan constructor takes
        /// days, hours, minutes, seconds and milliseconds in that order, so 1, 2, 3, 4, 5 gives
        /// 1.02:03:04.005. Writing only when the value differs avoids a change callback and an
        /// event when nothing moved.
        /// </summary>
        private static void SetNewTime(TimePicker timePicker)
        {
            if (timePicker.isUpdatingTime)
                return;

            var newTime = new TimeSpan(timePicker.SelectedDays, timePicker.SelectedHour, timePicker.SelectedMinute, timePicker.SelectedSecond, timePicker.SelectedMilliSeconds);
            if (timePicker.SelectedTime != newTime)
            {
                timePicker.SelectedTime = newTime;
            }
        }
        #endregion
    }

    #region TimeSelectedChangedRoutedEventArgs
    /// <summary>
    /// Payload of SelectedTimeChanged: NewTime is the value after coercion, and OldTime is the
    /// previous value.
    /// </summary>
    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public TimeSpan NewTime { get; set; }
        public TimeSpan OldTime { get; set; }

        public TimeSelectedChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }
    }
    #endregion
}
