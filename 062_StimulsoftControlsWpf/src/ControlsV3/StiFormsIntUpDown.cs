/*
 * A text box that edits a decimal Value. The Up and Down keys are bound at class level to commands
 * that step Value by one within Minimum and Maximum. Typed text is parsed in OnTextChanged,
 * clamped and written to the Value dependency property. The property's change callback rewrites
 * Text through ApplyText and raises the bubbling ValueChanged event, holding Locked so that
 * rewrite is not parsed again. While unfocused, non-Plain values are shown in fixed-point form
 * with DecimalDigits places.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Forms;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiFormsIntUpDown : TextBox, IStiWpfV3Control
    {
        #region Commands

        public static readonly RoutedCommand ValueUpCommand;
        public static readonly RoutedCommand ValueDownCommand;
        public static readonly RoutedEvent ValueChangedEvent;
        public static readonly DependencyProperty ValueProperty;

        static StiFormsIntUpDown()
        {
            ValueUpCommand = new RoutedCommand("ValueUp", typeof(StiFormsIntUpDown));
            ValueDownCommand = new RoutedCommand("ValueDown", typeof(StiFormsIntUpDown));

            ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiFormsIntUpDown));
            // Value defaults to 50. A default value does not run OnValueProperty, so Text is not
            // filled from it until focus, a format change or a new Value.
            ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(StiFormsIntUpDown), new FrameworkPropertyMetadata(new decimal(50), OnValueProperty));

            // These bindings fire for the arrow keys on every instance. OnQueryValueCommand always
            // enables them, and the bounds are checked inside ValueUp and ValueDown.
            RegisterCommandHandler(typeof(StiFormsIntUpDown), ValueUpCommand, OnValueCommand, OnQueryValueCommand, new KeyGesture(Key.Up));
            RegisterCommandHandler(typeof(StiFormsIntUpDown), ValueDownCommand, OnValueCommand, OnQueryValueCommand, new KeyGesture(Key.Down));
        }

        /// <summary>
        /// Registers both the command binding and its key gesture for the whole type, rather than
        /// for one object.
        /// </summary>
        internal static void RegisterCommandHandler(
            Type controlType,
            RoutedCommand command,
            ExecutedRoutedEventHandler executedRoutedEventHandler,
            CanExecuteRoutedEventHandler canExecuteRoutedEventHandler,
            InputGesture inputGesture)
        {
            CommandManager.RegisterClassCommandBinding(
                controlType,
                new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));

            CommandManager.RegisterClassInputBinding(
                controlType,
                new InputBinding(command, inputGesture));
        }

        #endregion

        #region IStiWpfControl

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiFormsIntUpDown;
        }

        #endregion

        public StiFormsIntUpDown()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            // With -1 for lo, mid and hi, all 96 mantissa bits are set, giving decimal.MinValue
            // here and decimal.MaxValue below. By default, clamping therefore changes nothing.
            this.Minimum = new decimal(-1, -1, -1, true, 0);
            this.Maximum = new decimal(-1, -1, -1, false, 0);
        }
        
        #region Properties

        [Category("Behavior")]
        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private StiNumberType numberType = StiNumberType.Int32;
        public StiNumberType NumberType
        {
            get
            {
                return this.numberType;
            }
            set
            {
                if (this.numberType != value)
                {
                    this.numberType = value;
                    // Reformats the current value at once so the new format shows without waiting
                    // for a Value change.
                    ApplyText(this, this.Value);
                }
            }
        }

        private int decimalDigits = 2;
        public int DecimalDigits
        {
            get
            {
                return this.decimalDigits;
            }
            set
            {
                if (this.decimalDigits != value)
                {
                    this.decimalDigits = value;
                    ApplyText(this, this.Value);
                }
            }
        }

        /// <summary>
        /// Held true by OnValueProperty while it writes Text, so OnTextChanged returns early. When
        /// false, every Text change is parsed back into Value.
        /// </summary>
        internal bool Locked { get; set; }

        /// <summary>
        /// False by default; in that case a negative parsed value has its sign flipped rather than
        /// being rejected.
        /// </summary>
        public bool IsAllowNegativeValue { get; set; }

        public decimal Minimum { get; set; }

        public decimal Maximum { get; set; }

        public decimal Value
        {
            get { return (decimal)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        #endregion

        #region CoreMethods

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Shows the raw value for editing. Locked is false here, so this Text change is itself
            // parsed by OnTextChanged.
            this.Text = this.Value.ToString();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ApplyText(this, this.Value);
        }

        /// <summary>
        /// Runs for every change of Value, whether it comes from typing, the step commands or code.
        /// </summary>
        private static void OnValueProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as StiFormsIntUpDown;
            control.Locked = true;
            ApplyText(control, control.Value);
            control.RaiseEvent(new RoutedEventArgs(ValueChangedEvent));
            control.Locked = false;
        }

        private static void ApplyText(StiFormsIntUpDown box, decimal value)
        {
            // Replacing Text moves the caret, so its position is saved and put back even if
            // formatting throws.
            var selStart = box.SelectionStart;
            try
            {
                // The focused and Plain cases use ToString with the current culture, the same
                // culture OnTextChanged parses with.
                if (box.IsFocused || box.NumberType == StiNumberType.Plain)
                {
                    box.Text = value.ToString();
                }
                else
                {
                    // Example with DecimalDigits 2: the value 1234.5 becomes "1234.50". The group
                    // size of 3 has no visible effect because the group separator is empty.
                    var format = new NumberFormatInfo() { NumberGroupSizes = new int[] { 3 } };
                    var numberDecimalDigits = box.DecimalDigits;
                    // Digits are clamped to 0..10, so a DecimalDigits of 15 shows ten places and
                    // -1 shows none.
                    if (numberDecimalDigits < 0) numberDecimalDigits = 0;
                    if (numberDecimalDigits > 10) numberDecimalDigits = 10;
                    format.NumberDecimalDigits = numberDecimalDigits;
                    format.NumberDecimalSeparator = ".";
                    format.NumberGroupSeparator = "";
                    box.Text = string.Format(format, "{0:N}", value);
                }
            }
            finally
            {
                box.SelectionStart = selStart;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Locked) return;

            var text = StiCultureHelper.ReplaceDecimalSeparator(this.Text);
            // Empty or whitespace text sets Value to 0 directly, without clamping to Minimum or
            // Maximum.
            if (string.IsNullOrWhiteSpace(text))
                this.Value = 0;
            else
            {
                // Double and Int32 both parse as decimal with a decimal point allowed, so for
                // Int32 "2.5" is accepted as 2.5. Text that fails to parse leaves Value unchanged.
                if (this.NumberType == StiNumberType.Double || this.NumberType == StiNumberType.Int32)
                {
                    decimal dValue = 0;

                    if (decimal.TryParse(text,
                        NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign,
                    Thread.CurrentThread.CurrentCulture, out dValue))
                    {
                        // Clamps to the bounds: with Minimum 0 and Maximum 10, the text "15" gives
                        // 10.
                        dValue = Math.Max(dValue, this.Minimum);
                        dValue = Math.Min(dValue, this.Maximum);

                        // The flip happens after clamping. With Minimum -5, "-8" becomes -5 and
                        // then 5. ApplyText rewrites the box at once, and that rewrite re-enters
                        // OnTextChanged with the positive text.
                        if (!this.IsAllowNegativeValue && dValue < 0)
                        {
                            dValue = -dValue;
                            ApplyText(this, dValue);
                        }

                        this.Value = dValue;
                    }
                }
                else
                {
                    long lValue = 0;
                    // Other number types use long.TryParse with default styles, so text with a
                    // decimal point fails and leaves Value unchanged. The comparisons run in
                    // decimal and are cast back to long.
                    if (long.TryParse(text, out lValue))
                    {
                        lValue = (long)Math.Max(lValue, this.Minimum);
                        lValue = (long)Math.Min(lValue, this.Maximum);

                        if (!this.IsAllowNegativeValue && lValue < 0)
                        {
                            lValue = -lValue;
                            ApplyText(this, lValue);
                        }

                        this.Value = lValue;
                    }
                }
            }
        }

        public void ValueUp()
        {
            // Each step is 1 whatever DecimalDigits is. The Value setter then reformats Text and
            // raises ValueChanged through OnValueProperty.
            if (this.Value < this.Maximum)
                this.Value++;
        }

        public void ValueDown()
        {
            if (this.Value > this.Minimum)
                this.Value--;
        }

        #endregion

        #region EventMethods

        private static void OnValueCommand(object target, ExecutedRoutedEventArgs args)
        {
            // target is the instance on which the class binding fired. One handler serves both
            // commands by comparing args.Command.
            var numeric = (StiFormsIntUpDown)target;
            if (args.Command == ValueUpCommand)
                numeric.ValueUp();
            else if (args.Command == ValueDownCommand)
                numeric.ValueDown();
        }

        private static void OnQueryValueCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // Always executable, because the bounds are enforced inside ValueUp and ValueDown.
            args.CanExecute = true;
        }

        #endregion
    }
}
