/*
 * Text box that edits a double kept between Minimum and Maximum, and the Up and Down arrow keys
 * step it by one. Value is the dependency property that other code binds to. Its change callback
 * rewrites Text and raises ValueChanged, while OnTextChanged parses typed text back into a clamped
 * Value. The Locked flag, set only inside that callback, stops the two paths from feeding each
 * other. The static constructor binds the two step commands to the arrow keys for every instance.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class DoubleUpDown : TextBox, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// True only while OnValueProperty writes Text, so OnTextChanged skips the text it just
        /// produced.
        /// </summary>
        internal bool Locked = false;
        #endregion

        #region Commands
        public static readonly RoutedCommand IntUpCommand = new RoutedCommand("IntUp", typeof(DoubleUpDown));
        public static readonly RoutedCommand IntDownCommand = new RoutedCommand("IntDown", typeof(DoubleUpDown));
        #endregion

        #region IStiWpfV2Control
        /// <summary>
        /// Virtual so a subclass can report its own identifier.
        /// </summary>
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DoubleUpDown;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Upper bound used by OnTextChanged and IntUp, 100 by default. It is a plain property, not
        /// a dependency property, so it cannot be bound or styled.
        /// </summary>
        [Category("Behavior")]
        public double Maximum { get; set; } = 100;

        [Category("Behavior")]
        public double Minimum { get; set; } = 0;
        #endregion

        #region Events
        #region Value
        /// <summary>
        /// Default is 50. WPF calls OnValueProperty only when the value actually changes, so Text
        /// stays empty until Value is first set to something else.
        /// </summary>
        public static readonly DependencyProperty ValueProperty
         = DependencyProperty.Register("Value", typeof(double), typeof(DoubleUpDown), new FrameworkPropertyMetadata((double)50, OnValueProperty));
        [Bindable(true)]
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Runs after every real change of Value, whether it comes from a binding, IntUp/IntDown or
        /// OnTextChanged. No clamping happens here.
        /// </summary>
        private static void OnValueProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            DoubleUpDown txt = sender as DoubleUpDown;
            txt.Locked = true;

            txt.Text = txt.Value.ToString();
            // Raised while Locked is still true, so a handler that sets Text does not go through
            // parsing.
            txt.RaiseEvent(new RoutedEventArgs(DoubleUpDown.ValueChangedEvent));

            txt.Locked = false;
        }
        #endregion

        /// <summary>
        /// Bubbling, so a container can listen for changes of any DoubleUpDown inside it.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DoubleUpDown));

        [Category("Behavior")]
        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (Locked) return;

            double i;
            // Text that does not parse is left as typed, and Value keeps its last value.
            if (Double.TryParse(this.Text, out i))
            {
                // Example with Minimum 0 and Maximum 100: "150" becomes 100 and "-3" becomes 0.
                i = Math.Max(i, Minimum);
                i = Math.Min(i, Maximum);

                // Value and Text are written only when the clamped number differs from the current
                // Value.
                if (this.Value != i)
                {
                    this.Value = i;
                    // This write re-enters OnTextChanged unlocked, where the parsed number now
                    // equals Value, so nothing more happens.
                    this.Text = this.Value.ToString();
                }
            }
        }
        #endregion

        public DoubleUpDown()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
            }
        }

        /// <summary>
        /// Example with Maximum 100: Value 99.5 gives 100.5, which is cut to 100.
        /// </summary>
        public void IntUp()
        {
            var newVal = this.Value + 1;
            if (newVal > Maximum) newVal = Maximum;
            this.Value = newVal;
        }

        public void IntDown()
        {
            var newVal = this.Value - 1;
            if (newVal < Minimum) newVal = Minimum;
            this.Value = newVal;
        }

        private static void OnIntCommand(object target, ExecutedRoutedEventArgs args)
        {
            var ctrl = (DoubleUpDown)target;
            if (args.Command == DoubleUpDown.IntUpCommand)
                ctrl.IntUp();

            else if (args.Command == DoubleUpDown.IntDownCommand)
                ctrl.IntDown();
        }

        /// <summary>
        /// Always enabled; the bounds are applied inside IntUp and IntDown rather than by disabling
        /// the command.
        /// </summary>
        private static void OnQueryIntCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }


        /// <summary>
        /// Registers a class-wide command binding and key binding, so every instance of controlType
        /// responds to the gesture without per-instance setup.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command,
            ExecutedRoutedEventHandler executedRoutedEventHandler,
            CanExecuteRoutedEventHandler canExecuteRoutedEventHandler,
            InputGesture inputGesture)
        {
            CommandManager.RegisterClassCommandBinding(controlType,
                new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));

            CommandManager.RegisterClassInputBinding(controlType,
                new InputBinding(command, inputGesture));
        }

        /// <summary>
        /// Runs once before the first DoubleUpDown is used.
        /// </summary>
        static DoubleUpDown()
        {
            DoubleUpDown.RegisterCommandHandler(
                typeof(DoubleUpDown),
                DoubleUpDown.IntUpCommand,
                DoubleUpDown.OnIntCommand,
                    DoubleUpDown.OnQueryIntCommand,
                new KeyGesture(Key.Up));

            DoubleUpDown.RegisterCommandHandler(
                typeof(DoubleUpDown),
                DoubleUpDown.IntDownCommand,
                DoubleUpDown.OnIntCommand,
                    DoubleUpDown.OnQueryIntCommand,
                new KeyGesture(Key.Down));
        }
    }
}
