using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// An item of the SL ribbon's menus and context menus. A click raises Click; a check-box item
    /// (IsCheckBoxButton) is checked by the click, and checking it unchecks the other items of its GroupIndex in the
    /// same list; with AutoCollapseOnChecked the list's menu button closes its popup.
    /// </summary>
    public class StiMenuItemEx : ContentControl
    {
        #region Events
        public event RoutedEventHandler Click;
        #endregion

        #region Properties
        public bool IsCheckBoxButton { get; set; }

        public bool AutoCollapseOnChecked { get; set; }

        /// <summary>
        /// Items with the same non-zero group index in one list are checked one at a time.
        /// </summary>
        public int GroupIndex { get; set; }

        public bool IsChecked { get; set; }
        #endregion

        #region Methods
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsEnabled) return;

            var list = ItemsControl.ItemsControlFromItemContainer(this) ?? Parent as ItemsControl;
            if (IsCheckBoxButton)
            {
                if (GroupIndex != 0 && list != null)
                {
                    foreach (object item in list.Items)
                    {
                        if (item is StiMenuItemEx other && other != this && other.GroupIndex == GroupIndex)
                            other.IsChecked = false;
                    }
                    IsChecked = true;
                }
                else
                    IsChecked = !IsChecked;

                if (AutoCollapseOnChecked && list is StiTopMenuItemEx top && top.DropDownButton != null)
                    top.DropDownButton.ClosePopup();
            }

            Click?.Invoke(this, new RoutedEventArgs());
        }
        #endregion
    }
}
