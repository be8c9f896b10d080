/*
 * A tree item whose template delete button gets a remove icon. A click on it raises DeleteClick
 * with the item as sender.
 */
using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDeleteTreeViewItem : StiTreeViewItem
    {
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiDeleteTreeViewItem;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Without PART_ButtonDelete no icon is set and no click is wired.
            var button = GetTemplateChild("PART_ButtonDelete") as Button;
            if (button != null)
            {
                button.Content = StiReportWpfImages.ToReportWpfImage(StiReportWpfImages.SystemParts.Remove());
                button.Click += this.ButtonDelete_Click;

            }
        }

        public event EventHandler DeleteClick;

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops the routed Click from bubbling to the item and its
            // ancestors.
            e.Handled = true;

            this.DeleteClick?.Invoke(this, EventArgs.Empty);
        }
    }
}
