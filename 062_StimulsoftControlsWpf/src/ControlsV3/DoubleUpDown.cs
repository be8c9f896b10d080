using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Text box for a number between Minimum and Maximum (the page sizes and margins, angles and scales of
    /// the designers' windows): Value and the shown text follow each other; typed text is kept within the
    /// limits, text that is no number leaves Value unchanged.
    /// </summary>
    [DesignTimeVisible(false)]
    public class DoubleUpDown : TextBox, IStiWpfV3Control
    {
        #region Fields
        private bool locked;
        #endregion

        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DoubleUpDown;
        }
        #endregion

        #region Properties
        [Category("Behavior")]
        public double Maximum { get; set; } = 100;

        [Category("Behavior")]
        public double Minimum { get; set; } = 0;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueProperty));

        [Bindable(true)]
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueProperty(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (DoubleUpDown)sender;
            ctrl.locked = true;
            ctrl.Text = ctrl.Value.ToString();
            ctrl.locked = false;

            ctrl.RaiseEvent(new RoutedEventArgs(ValueChangedEvent));
        }
        #endregion

        #region Events
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DoubleUpDown));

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

            double value;
            if (double.TryParse(this.Text, out value))
            {
                value = Math.Min(Math.Max(value, Minimum), Maximum);
                if (this.Value != value)
                {
                    this.Value = value;
                    this.Text = this.Value.ToString();
                }
            }
        }
        #endregion

        public DoubleUpDown()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.Text = this.Value.ToString();
        }
    }
}
