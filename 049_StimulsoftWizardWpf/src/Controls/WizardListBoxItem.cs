/*
 * A ListBoxItem that finds the template part named buttonDelete and raises DeleteClick on the item
 * when that button is clicked. If the template has no such Button, DeleteClick is never raised.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Stimulsoft.Wizard.Wpf.Controls
{
    public class WizardListBoxItem : ListBoxItem
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The "as" cast gives null when the part is missing or is not a Button.
            var buttonDelete = GetTemplateChild("buttonDelete") as Button;
            if (buttonDelete != null)
            {
                buttonDelete.Click += new RoutedEventHandler(OnDeleteClick);
            }
        }

        public event EventHandler DeleteClick;

        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Marks the click handled, so handlers further up the route that skip handled events
            // do not see it.
            e.Handled = true;

            if (DeleteClick != null)
            {
                DeleteClick(this, EventArgs.Empty);
            }
        }
    }
}
