/*
 * A clickable content control that works as a toggle. A left mouse press flips IsChecked and then
 * raises Click. DropDownContent and FilterIcon are untyped content slots for a template to show,
 * and ShowSort holds the visibility of a sort indicator. Because every value is a dependency
 * property, a template can bind to each one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.DataView
{
    [DesignTimeVisible(false)]
    public class StiDataViewToggleButton : ContentControl
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(StiDataViewToggleButton));
        public object DropDownContent
        {
            get
            {
                return GetValue(DropDownContentProperty);
            }
            set
            {
                SetValue(DropDownContentProperty, value);
            }
        }

        public static readonly DependencyProperty FilterIconProperty = DependencyProperty.Register("FilterIcon", typeof(object), typeof(StiDataViewToggleButton));
        public object FilterIcon
        {
            get
            {
                return GetValue(FilterIconProperty);
            }
            set
            {
                SetValue(FilterIconProperty, value);
            }
        }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StiDataViewToggleButton));
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Hidden, so the sort indicator stays invisible until a caller sets it to
        /// Visible.
        /// </summary>
        public static readonly DependencyProperty ShowSortProperty = DependencyProperty.Register("ShowSort", typeof(Visibility), typeof(StiDataViewToggleButton), new PropertyMetadata(Visibility.Hidden));
        public Visibility ShowSort
        {
            get
            {
                return (Visibility)GetValue(ShowSortProperty);
            }
            set
            {
                SetValue(ShowSortProperty, value);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the press from bubbling to parent elements.
            // IsChecked is flipped before Click is raised, so handlers already see the new state.
            e.Handled = true;
            IsChecked = !IsChecked;
            if (Click != null) Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised on the left-button press itself, not on release, and always with EventArgs.Empty,
        /// so handlers must read IsChecked from the sender to learn the state.
        /// </summary>
        public event EventHandler Click;
    }
}
