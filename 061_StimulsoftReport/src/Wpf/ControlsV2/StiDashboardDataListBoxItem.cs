using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDashboardDataListBoxItem : StiListBoxItem
    {
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDashboardDataListBoxItem;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var button = GetTemplateChild("PART_DeleteButton") as Button;
            if (button != null)
            {
                button.Click += OnDeleteClick;
            }
        }

        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            DeleteClick?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DeleteClick;
    }
}
