using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Text box for a whole number: Value and the shown text follow each other; text that is no
    /// number leaves Value unchanged.
    /// </summary>
    [DesignTimeVisible(false)]
    public class IntUpDown : TextBox, IStiWpfV3Control
    {
        #region Fields
        private bool locked;
        #endregion

        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.IntUpDown;
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(IntUpDown),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueProperty, CoerceValue));

        /// <summary>
        /// The value is kept between Minimum and Maximum.
        /// </summary>
        private static object CoerceValue(DependencyObject sender, object value)
        {
            var ctrl = (IntUpDown)sender;
            var number = (int)value;
            if (number < ctrl.Minimum) return ctrl.Minimum;
            if (number > ctrl.Maximum) return ctrl.Maximum;
            return number;
        }

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(IntUpDown),
            new FrameworkPropertyMetadata(int.MinValue, OnRangeProperty));

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(IntUpDown),
            new FrameworkPropertyMetadata(int.MaxValue, OnRangeProperty));

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private static void OnRangeProperty(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            sender.CoerceValue(ValueProperty);
        }

        [Bindable(true)]
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueProperty(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (IntUpDown)sender;
            ctrl.locked = true;
            ctrl.Text = ctrl.Value.ToString();
            ctrl.locked = false;

            ctrl.RaiseEvent(new RoutedEventArgs(ValueChangedEvent));
        }
        #endregion

        #region Events
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(IntUpDown));

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        #endregion

        #region Methods
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (locked) return;

            int value;
            if (int.TryParse(this.Text, out value))
                this.Value = value;
        }
        #endregion

        public IntUpDown()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.Text = this.Value.ToString();
        }
    }
}
