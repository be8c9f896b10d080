using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.SL
{
    public delegate void StiCheckedChangedEventHandler(StiToggleButtonBase sender, EventArgs e);

    /// <summary>
    /// A content control with a two-state IsChecked; a click turns it over and CheckedChanged tells of each change.
    /// </summary>
    public class StiToggleButtonBase : ContentControl
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(StiToggleButtonBase),
                new PropertyMetadata(false, (d, e) => ((StiToggleButtonBase)d).OnCheckedChanged()));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public event StiCheckedChangedEventHandler CheckedChanged;

        /// <summary>
        /// Raised when the button becomes checked (after CheckedChanged).
        /// </summary>
        public event RoutedEventHandler Checked;

        /// <summary>
        /// Raised when the button becomes unchecked (after CheckedChanged).
        /// </summary>
        public event RoutedEventHandler Unchecked;

        protected virtual void OnCheckedChanged()
        {
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            if (IsChecked)
                Checked?.Invoke(this, new RoutedEventArgs());
            else
                Unchecked?.Invoke(this, new RoutedEventArgs());
        }

        protected virtual void OnToggle()
        {
            IsChecked = !IsChecked;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsEnabled) OnToggle();
        }
    }
}
