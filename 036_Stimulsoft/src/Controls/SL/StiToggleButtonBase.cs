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

        protected virtual void OnCheckedChanged()
        {
            CheckedChanged?.Invoke(this, EventArgs.Empty);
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
