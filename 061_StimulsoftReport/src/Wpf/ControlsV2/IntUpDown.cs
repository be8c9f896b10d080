/*
 * Text box that edits an int kept between Minimum and Maximum, and the Up and Down arrow keys step
 * it by one. The change callback of Value writes Text and raises ValueChanged under the Locked
 * flag. OnTextChanged parses typed text, clamps it into Value and then always rewrites Text from
 * Value. The static constructor binds the step commands to the arrow keys for all instances.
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
    public class IntUpDown : TextBox, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Set only while OnValueProperty writes Text, so OnTextChanged ignores that write.
        /// </summary>
        internal bool Locked = false;
        #endregion

        #region Commands
        public static readonly RoutedCommand IntUpCommand = new RoutedCommand("IntUp", typeof(IntUpDown));
        public static readonly RoutedCommand IntDownCommand = new RoutedCommand("IntDown", typeof(IntUpDown));
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.IntUpDown;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Defaults to Int32.MaxValue, and Minimum defaults to 0, so by default only negative input
        /// gets clamped.
        /// </summary>
        [Category("Behavior")]
        public int Maximum { get; set; } = Int32.MaxValue;

        [Category("Behavior")]
        public int Minimum { get; set; }
        #endregion

        #region Events
        #region Value
        /// <summary>
        /// Default is 50. The callback runs only on real changes, so Text stays empty until Value
        /// first changes.
        /// </summary>
        public static readonly DependencyProperty ValueProperty
         = DependencyProperty.Register("Value", typeof(int), typeof(IntUpDown), new FrameworkPropertyMetadata((int)50, OnValueProperty));
        [Bindable(true)]
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Runs for every real change of Value from any source. No clamping happens here.
        /// </summary>
        private static void OnValueProperty(object sender, DependencyPropertyChangedEventArgs e)
        {

            var ctrl = sender as IntUpDown;
            ctrl.Locked = true;

            ctrl.Text = ctrl.Value.ToString();
            // Raised while still locked, so a handler that sets Text does not trigger parsing.
            ctrl.RaiseEvent(new RoutedEventArgs(IntUpDown.ValueChangedEvent));

            ctrl.Locked = false;
        }
        #endregion

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(IntUpDown));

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

            int i;
            // Int32.TryParse fails for decimals, letters and numbers outside the int range; in
            // those cases Value stays as it was.
            if (Int32.TryParse(this.Text, out i))
            {
                // Example with Minimum 0 and Maximum 10: "25" gives 10 and "-4" gives 0.
                i = Math.Max(i, Minimum);
                i = Math.Min(i, Maximum);
                this.Value = i;
            }

            // Runs whether or not parsing succeeded, so invalid text is replaced by the current
            // Value. The write re-enters this method unlocked. That pass parses the same number,
            // and writing the same string again raises no further change, which ends the loop.
            this.Text = this.Value.ToString();
        }
        #endregion

        public IntUpDown()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
            }
        }

        /// <summary>
        /// The check comes before the increment, so Value never passes Maximum and Value++ cannot
        /// overflow at Int32.MaxValue.
        /// </summary>
        public void IntUp()
        {
            if (Value < Maximum)
                Value++;
        }

        /// <summary>
        /// Same guard on the low side: at Minimum nothing changes.
        /// </summary>
        public void IntDown()
        {
            if (Value > Minimum)
                Value--;
        }

        /// <summary>
        /// Sends each of the two step commands to IntUp or IntDown.
        /// </summary>
        private static void OnIntCommand(object target, ExecutedRoutedEventArgs args)
        {
            var ctrl = (IntUpDown)target;
            if (args.Command == IntUpDown.IntUpCommand)
                ctrl.IntUp();

            else if (args.Command == IntUpDown.IntDownCommand)
                ctrl.IntDown();
        }

        /// <summary>
        /// Always enabled; the bounds are checked inside the step methods.
        /// </summary>
        private static void OnQueryIntCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }


        /// <summary>
        /// Adds a class-wide command binding and key binding for controlType.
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
        /// Runs once before the first IntUpDown is used: Up maps to IntUpCommand and Down to
        /// IntDownCommand.
        /// </summary>
        static IntUpDown()
        {
            IntUpDown.RegisterCommandHandler(
                typeof(IntUpDown),
                IntUpDown.IntUpCommand,
                IntUpDown.OnIntCommand,
                    IntUpDown.OnQueryIntCommand,
                new KeyGesture(Key.Up));

            IntUpDown.RegisterCommandHandler(
                typeof(IntUpDown),
                IntUpDown.IntDownCommand,
                IntUpDown.OnIntCommand,
                    IntUpDown.OnQueryIntCommand,
                new KeyGesture(Key.Down));
        }
    }
}
