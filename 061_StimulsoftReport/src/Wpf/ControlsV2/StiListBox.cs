using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A list box that loads its V2 theme; its subclasses give another identifier and item container.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiListBox : System.Windows.Controls.ListBox, IStiWpfV2Control
    {
        #region Events
        /// <summary>
        /// Occurs when the delete button of an item (StiListBoxItemWithDelete) is clicked; the item,
        /// not the list, is the sender.
        /// </summary>
        public event EventHandler ItemDeleteClick;

        internal void InvokeItemDeleteClick(ListBoxItem item)
        {
            ItemDeleteClick?.Invoke(item, EventArgs.Empty);
        }
        #endregion

        public StiListBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiListBox;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
