using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SL.RequestFromUser.List
{
    /// <summary>
    /// The input of a list value requested from the user: its items' controls one under another; an item's remove
    /// button takes it off the list.
    /// </summary>
    public class StiListButtonXControl : UserControl
    {
        #region Fields
        private readonly StackPanel itemsPanel = new StackPanel();
        #endregion

        #region Methods
        public void RemoveItem(IStiListItemControl item)
        {
            itemsPanel.Children.Remove(item as UIElement);
        }
        #endregion

        public StiListButtonXControl()
        {
            this.Content = itemsPanel;
        }
    }
}
