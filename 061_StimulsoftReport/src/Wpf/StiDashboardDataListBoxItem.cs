/*
 * Once its template is applied, the item turns clicks on the template's PART_DeleteButton into its
 * own DeleteClick event.
 */
namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDashboardDataListBoxItem : System.Windows.Controls.ListBoxItem
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var btn = GetTemplateChild("PART_DeleteButton") as System.Windows.Controls.Button;
            // Templates that lack this part simply get no delete behavior.
            if (btn != null)
            {
                btn.Click += new System.Windows.RoutedEventHandler(OnDeleteClick);
            }
        }

        private void OnDeleteClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling up to the item or the list.
            e.Handled = true;
            DeleteClick?.Invoke(this, System.EventArgs.Empty);
        }

        public event System.EventHandler DeleteClick;
    }
}
