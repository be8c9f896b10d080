/*
 * The container type for TrendLinesListBox. It wires a template button named buttonClose to a call
 * on its owning list, which then raises DeleteItem with this item as sender.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class TrendLinesListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TrendLinesListBoxItem;
        }

        #endregion

        /// <summary>
        /// Set only by the constructor that takes an owner; it is null for items made with the
        /// parameterless constructor, and in that case close clicks do nothing.
        /// </summary>
        private TrendLinesListBox owner;

        #region Constructor

        public TrendLinesListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public TrendLinesListBoxItem(TrendLinesListBox owner)
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.owner = owner;
        }

        #endregion

        #region Overridens

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one that is not a Button, leaves the close click unwired.
            var buttonClose = this.GetTemplateChild("buttonClose") as Button;
            if (buttonClose != null)
            {
                buttonClose.Click += this.ButtonClose_Click;
            }
        }

        #endregion

        #region Event Handlers

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // The ?. call means a click on an item that has no owner raises no event.
            this.owner?.InvokeDeleteItem(this);
        }

        #endregion
    }
}
