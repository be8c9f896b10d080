/*
 * A numeric text box that keeps a double Value and its Text in step. Typed text is parsed, clamped
 * into Minimum..Maximum and stored in Value. A change to Value rewrites Text and raises
 * ValueChanged, and the Locked flag marks that rewrite so OnTextChanged ignores it. The Up and
 * Down keys are bound once per class in the static constructor and route through commands to IntUp
 * and IntDown, which step Value by one.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public sealed class DoubleUpDown : TextBox
    {
        /// <summary>
        /// Routed commands bound to the Up and Down keys by the static constructor; OnIntCommand
        /// tells them apart by reference.
        /// </summary>
        public static readonly RoutedCommand IntUpCommand = new RoutedCommand("IntUp", typeof(DoubleUpDown));
        public static readonly RoutedCommand IntDownCommand = new RoutedCommand("IntDown", typeof(DoubleUpDown));

        /// <summary>
        /// Bubbling event raised from OnValueProperty whenever Value changes, whether from code,
        /// binding, typing or the arrow keys.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged",
            RoutingStrategy.Bubble, 
            typeof(RoutedEventHandler),
            typeof(DoubleUpDown));

        [Category("Behavior")]
        public event RoutedEventHandler ValueChanged
        {
            add { this.AddHandler(DoubleUpDown.ValueChangedEvent, value); }
            remove { this.RemoveHandler(DoubleUpDown.ValueChangedEvent, value); }
        }

        [Category("Behavior")]
        public double Minimum { get; set; }

        [Category("Behavior")]
        public double Maximum { get; set; } = 100;

        /// <summary>
        /// Set only while OnValueProperty writes Text, so OnTextChanged skips parsing that echo of
        /// the value it already holds.
        /// </summary>
        internal bool Locked;
        /// <summary>
        /// The default is 50.0, and the change callback runs only when the new value differs from
        /// the old one.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata(50.0, new PropertyChangedCallback(DoubleUpDown.OnValueProperty)));
        [Bindable(true)]
        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        static void OnValueProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var target = sender as DoubleUpDown;
            // The lock has to be set before Text is written, because writing Text calls
            // OnTextChanged.
            target.Locked = true;

            target.Text = target.Value.ToString();
            target.RaiseEvent(new RoutedEventArgs(DoubleUpDown.ValueChangedEvent));

            target.Locked = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (!this.Locked)
            {
                // Example with Minimum 0 and Maximum 100: typing 150 parses to 150 and is clamped
                // to 100, so Value becomes 100; since 100 differs from 150, the text is then
                // rewritten to 100.
                if (double.TryParse(this.Text, out double result))
                {
                    double typed = result;
                    result = Math.Max(result, this.Minimum);
                    result = Math.Min(result, this.Maximum);
                    this.Value = result;
                    // Text already within the bounds is kept as typed, so partial input such as a
                    // trailing decimal separator is not rewritten.
                    if (result == typed) return;
                }
                // Reached when the text does not parse or was clamped, so input such as letters is
                // replaced with the current Value.
                this.Text = this.Value.ToString();
            }
        }

        /// <summary>
        /// Handles the increment command, by increasing the Value property of the control.
        /// </summary>
        public void IntUp()
        {
            // Setting Value goes through OnValueProperty, which updates Text and raises
            // ValueChanged.
            if (Value < this.Maximum) Value++;
        }

        /// <summary>
        /// Handles the decrement command, by decreasing the Value property of the control.
        /// </summary>
        public void IntDown()
        {
            if (Value > this.Minimum) Value--;
        }

        private static void OnIntCommand(object target, ExecutedRoutedEventArgs args)
        {
            DoubleUpDown udControl = (DoubleUpDown)target;

            if (args.Command == IntUpCommand)
                udControl.IntUp();
            else if (args.Command == IntDownCommand)
                udControl.IntDown();
        }

        private static void OnQueryIntCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // Both commands are always allowed; the bounds are checked inside IntUp and IntDown
            // instead.
            args.CanExecute = true;
        }

        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command,
                                                    ExecutedRoutedEventHandler executedRoutedEventHandler,
                                                    CanExecuteRoutedEventHandler canExecuteRoutedEventHandler,
                                                    InputGesture inputGesture)
        {
            // Class-level bindings apply to every instance of controlType without any per-instance
            // setup.
            CommandManager.RegisterClassCommandBinding(controlType,
                new CommandBinding(command,
                executedRoutedEventHandler,
                canExecuteRoutedEventHandler));

            CommandManager.RegisterClassInputBinding(controlType,
                new InputBinding(command, inputGesture));
        }

        /// <summary>
        /// Runs once before the type is first used, so the Up and Down keys are wired for all
        /// instances.
        /// </summary>
        static DoubleUpDown()
        {
            RegisterCommandHandler(typeof(DoubleUpDown), IntUpCommand,
                                   new ExecutedRoutedEventHandler(OnIntCommand),
                                   new CanExecuteRoutedEventHandler(OnQueryIntCommand), new KeyGesture(Key.Up));
            RegisterCommandHandler(typeof(DoubleUpDown), IntDownCommand,
                                   new ExecutedRoutedEventHandler(OnIntCommand),
                                   new CanExecuteRoutedEventHandler(OnQueryIntCommand), new KeyGesture(Key.Down));
        }
    }
}
