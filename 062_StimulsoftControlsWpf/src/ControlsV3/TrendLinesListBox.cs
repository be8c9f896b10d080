/*
 * A ListBox whose generated item containers are TrendLinesListBoxItem instances that hold a
 * reference back to this list. A close button inside an item calls back into the list, which then
 * raises DeleteItem for that item.
 */
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class TrendLinesListBox : ListBox, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TrendLinesListBox;
        }

        #endregion

        #region Events

        public event EventHandler DeleteItem;

        /// <summary>
        /// The item container, not the list, is passed as sender, so a handler identifies the item
        /// to remove by casting sender.
        /// </summary>
        internal void InvokeDeleteItem(TrendLinesListBoxItem item)
        {
            this.DeleteItem?.Invoke(item, EventArgs.Empty);
        }

        #endregion

        #region Constructor

        public TrendLinesListBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion

        #region Overridens

        /// <summary>
        /// Each container made here gets this list as its owner; an item that is already a
        /// ListBoxItem serves as its own container and never passes through here.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TrendLinesListBoxItem(this);
        }

        #endregion
    }
}
