using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A tree item whose theme template holds a delete button (PART_ButtonDelete); a click on it
    /// raises DeleteClick, and the owner removes the item.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeViewItemWithDelete : StiTreeViewItem
    {
        #region Events
        public event EventHandler DeleteClick;
        #endregion

        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTreeViewItemWithDelete;
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var deleteButton = GetTemplateChild("PART_ButtonDelete") as Button;
            if (deleteButton != null)
                deleteButton.Click += this.ButtonDelete_Click;
        }

        /// <summary>
        /// Marking the click handled keeps it from selecting the item.
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.DeleteClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
