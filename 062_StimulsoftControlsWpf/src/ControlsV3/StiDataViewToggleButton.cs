/*
 * A clickable header element for a data view that acts as a toggle without deriving from
 * ToggleButton. A left mouse press flips IsChecked and then raises Click. DropDownContent,
 * FilterIcon and ShowSort are dependency properties that the theme template can bind to for the
 * drop-down, the filter glyph and the sort indicator.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiDataViewToggleButton : ContentControl, IStiWpfV3Control
    {
        #region Properties
        public bool IsChecked
        {
            get { return (bool)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }
        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }
        public object FilterIcon
        {
            get { return this.GetValue(FilterIconProperty); }
            set { this.SetValue(FilterIconProperty, value); }
        }
        public Visibility ShowSort
        {
            get { return (Visibility)this.GetValue(ShowSortProperty); }
            set { this.SetValue(ShowSortProperty, value); }
        }
        #endregion

        #region DependencyProperty
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(StiDataViewToggleButton));

        public static readonly DependencyProperty FilterIconProperty = DependencyProperty.Register("FilterIcon", typeof(object), typeof(StiDataViewToggleButton));

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StiDataViewToggleButton));

        /// <summary>
        /// With no value set, ShowSort defaults to Collapsed, so the sort indicator takes no space
        /// until it is made visible.
        /// </summary>
        public static readonly DependencyProperty ShowSortProperty = DependencyProperty.Register("ShowSort", typeof(Visibility), typeof(StiDataViewToggleButton), new PropertyMetadata(Visibility.Collapsed));
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDataViewToggleButton;
        }
        #endregion

        /// <summary>
        /// Raised once per left mouse press, after IsChecked has already changed.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Marking the event handled stops it from bubbling to parent elements, and the base
        /// handler is not called.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The toggle happens before Click fires, so handlers read the new state. For example,
            // unchecked becomes checked and then Click sees true.
            this.IsChecked = !this.IsChecked;
            Click?.Invoke(this, EventArgs.Empty);
        }

        #region Ctor
        public StiDataViewToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
