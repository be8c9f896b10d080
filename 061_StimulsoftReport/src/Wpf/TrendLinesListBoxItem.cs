/*
 * A ListBoxItem that keeps the list that created it and, when the buttonClose part of its template
 * is clicked, asks that list to raise DeleteItem for this item.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public sealed class TrendLinesListBoxItem : ListBoxItem
    {
        #region Fileds
        private TrendLinesListBox owner;
        #endregion

        public TrendLinesListBoxItem(TrendLinesListBox owner)
        {
            this.owner = owner;
        }

        #region Methods.Events
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonClose = this.GetTemplateChild("buttonClose") as Button;
            if (buttonClose != null)
            {
                buttonClose.Click += new RoutedEventHandler(ButtonClose_Click);
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Because of the null-conditional call, an item built with a null owner ignores the
            // click.
            owner?.InvokeDeleteItem(this);
        }
        #endregion
    }
}
