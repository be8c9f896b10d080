/*
 * A ListBox whose containers are TrendLinesListBoxItem instances holding a reference to this list,
 * so an item's close button can raise the list's DeleteItem event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public sealed class TrendLinesListBox : ListBox
    {
        #region Methods
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TrendLinesListBoxItem(this);
        }
        #endregion

        #region Methods.Events
        public event EventHandler DeleteItem;

        internal void InvokeDeleteItem(TrendLinesListBoxItem item)
        {
            // The item, not the list, is passed as sender.
            DeleteItem?.Invoke(item, new EventArgs());
        }
        #endregion
    }
}
