using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiListBoxItemWithDelete : StiListBoxItem
    {
        #region Events
        public event EventHandler DeleteClick;
        #endregion

        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiListBoxItemWithDelete;
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var buttonDelete = GetTemplateChild("PART_ButtonDelete") as Button;
            if (buttonDelete != null)
            {
                buttonDelete.Click += new RoutedEventHandler(ButtonDelete_Click);
            }
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var owner = Parent as StiListBox;
            if (owner != null)
            {
                owner.InvokeItemDeleteClick(this);
            }
            this.DeleteClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
