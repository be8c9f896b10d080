/*
 * A themed text box for one number kept in a decimal field, with up and down repeat buttons taken
 * from its template. Typed text is parsed only when focus leaves or Enter is pressed, and only if
 * it differs from the text remembered on focus. The buttons step by Increment and clamp at Maximum
 * or Minimum, while the Value setter rounds to DecimalPlaces and then clamps. Whenever the number
 * changes, the text is rebuilt through the element's TextFormat. ValueChanged fires for typed or
 * stepped changes, not for assignments through Value.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;


namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiNumberBoxInput : TextBox
    {
        #region Fields

        /// <summary>
        /// Supplies the TextFormat used by GetValueString, so it must be non-null before the
        /// constructor formats the first text.
        /// </summary>
        private StiNumberBoxElement element;

        /// <summary>
        /// The committed number; it starts at zero, which is what the constructor formats as the
        /// initial text.
        /// </summary>
        private decimal value;

        /// <summary>
        /// Text as it stood when focus arrived or after the last accepted edit; ApplyNewValue skips
        /// parsing while Text still equals it and restores it when parsing fails.
        /// </summary>
        private string lastText = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// All three 32-bit parts set, with the sign and scale zero, make decimal.MinValue, so by
        /// default there is no lower limit.
        /// </summary>
        public decimal Minimum { get; set; } = new decimal(-1, -1, -1, true, 0);

        /// <summary>
        /// The same parts without the sign make decimal.MaxValue, so by default there is no upper
        /// limit.
        /// </summary>
        public decimal Maximum { get; set; } = new decimal(-1, -1, -1, false, 0);

        /// <summary>
        /// Step for both buttons; it is added or subtracted without rounding to DecimalPlaces.
        /// </summary>
        public decimal Increment { get; set; } = decimal.One;

        #endregion

        public StiNumberBoxInput(StiNumberBoxElement element, StiControlColorCollection colors)
        {
            this.element = element;

            UpdateTheme(colors);

            Text = GetValueString();
        }

        #region Properties

        /// <summary>
        /// Defaults to true; this class only stores it.
        /// </summary>
        public static readonly DependencyProperty ShowButtonsProperty = 
            DependencyProperty.Register("ShowButtons", typeof(bool), typeof(StiNumberBoxInput), new PropertyMetadata(true));

        public bool ShowButtons
        {
            get
            {
                return (bool)GetValue(ShowButtonsProperty);
            }
            set
            {
                SetValue(ShowButtonsProperty, value);
            }
        }


        public decimal Value
        {
            get
            {
                return value;
            }
            set
            {
                // Rounds first, then clamps, so a limit with more digits is kept exactly;
                // Math.Round sends midpoints to even, e.g. 2.345 with DecimalPlaces 2 becomes
                // 2.34, and DecimalPlaces outside 0 to 28 throws.
                decimal newValue = Math.Round(value, DecimalPlaces);

                if (newValue < Minimum) newValue = Minimum;
                if (newValue > Maximum) newValue = Maximum;

                // This path raises no ValueChanged and leaves lastText as it was.
                this.value = newValue;
                Text = GetValueString();
            }
        }

        /// <summary>
        /// Digits kept by the Value setter and by ApplyNewValue; the buttons do not round.
        /// </summary>
        public int DecimalPlaces { get; set; }

        public bool ThousandsSeparator { get; set; }
        #endregion


        #region Event

        public event EventHandler ValueChanged;

        #endregion


        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Removing before adding keeps a second template application on the same buttons from
            // attaching the handler twice.
            if (GetTemplateChild("buttonUp") is RepeatButton buttonUp)
            {
                buttonUp.Click -= ButtonUp_Click;
                buttonUp.Click += ButtonUp_Click;
            }

            if (GetTemplateChild("buttonDown") is RepeatButton buttonDown)
            {
                buttonDown.Click -= ButtonDown_Click;
                buttonDown.Click += ButtonDown_Click;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Snapshot so that ApplyNewValue can tell whether anything was typed during this
            // focus.
            lastText = Text;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            ApplyNewValue();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Enter)
            {
                // Enter is marked handled and commits the text at once, without waiting for focus
                // to leave.
                e.Handled = true;

                ApplyNewValue();
            }
        }

        private void ApplyNewValue()
        {
            // Unchanged text is not reparsed, so leaving focus without typing never raises
            // ValueChanged.
            if (this.lastText != Text)
            {
                if (decimal.TryParse(Text, out var newValue))
                {
                    // Typed numbers are rounded here but not clamped to Minimum or Maximum.
                    newValue = Math.Round(newValue, DecimalPlaces);

                    if (this.value != newValue)
                    {
                        this.value = newValue;
                        Text = GetValueString();

                        ValueChanged?.Invoke(this, EventArgs.Empty);
                    }

                    // Stored after reformatting, so the next commit compares against the formatted
                    // text; if the rounded number equals the current one, the typed text stays and
                    // becomes the new baseline.
                    this.lastText = Text;
                }
                else
                {
                    // Text that is not a decimal reverts to the last accepted text.
                    Text = this.lastText;
                }
            }
        }

        private void UpButton()
        {
            // E.g. value 9, Increment 1 and Maximum 9.5 give 9.5; a further click keeps 9.5 and
            // raises nothing.
            decimal newValue = this.value + this.Increment;
            if (newValue > Maximum) newValue = Maximum;

            if (this.value != newValue)
            {
                this.value = newValue;
                Text = GetValueString();

                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void DownButton()
        {
            // E.g. value 0.3, Increment 1 and Minimum 0 give 0.
            decimal newValue = this.value - this.Increment;
            if (newValue < Minimum) newValue = Minimum;

            if (this.value != newValue)
            {
                this.value = newValue;
                Text = GetValueString();

                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string GetValueString()
        {
            // Formatting comes only from the element's TextFormat; DecimalPlaces and
            // ThousandsSeparator are not used here.
            return this.element.TextFormat.Format(this.value);
        }

        internal void UpdateTheme(StiControlColorCollection colors)
        {
            StiWpfThemeControlsHelper.LoadTheme(this, colors, "NumberBoxTheme");
        }

        #endregion

        #region Events

        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            // Handled stops the click from routing further; while held, the repeat button clicks
            // again and each click steps once.
            e.Handled = true;

            DownButton();
        }

        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            UpButton();
        }

        #endregion

    }
}
