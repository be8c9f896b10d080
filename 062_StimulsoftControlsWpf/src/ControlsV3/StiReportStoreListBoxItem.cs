/*
 * A ListBoxItem with a TypeText string property and two events, PinClick and UnpinClick. After its
 * template is applied, it looks up a RibbonPinButton2016 part named ribbonPinButton and listens to
 * that part's PinClick. Each click becomes one of this item's two events, chosen by the button's
 * IsPinned value when the handler runs, and the item itself is the sender.
 */
using System;
using  System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiReportStoreListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiReportStoreListBoxItem;
        }

        #endregion

        #region Properties

        public string TypeText
        {
            get
            {
                return (string)GetValue(TypeTextProperty);
            }
            set
            {
                SetValue(TypeTextProperty, value);
            }
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty TypeTextProperty =
           DependencyProperty.Register("TypeText", typeof(string), typeof(StiReportStoreListBoxItem));
        #endregion

        #region Events

        public event EventHandler PinClick;

        public event EventHandler UnpinClick;

        #endregion

        /// <summary>
        /// Holds the template part found in OnApplyTemplate; it stays null when the template has no
        /// matching part, and then neither event is raised.
        /// </summary>
        private RibbonPinButton2016 ribbonPinButton;

        public StiReportStoreListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // Content is centered inside the item, while the item itself sits at the top left of
            // the space its panel gives it.
            this.HorizontalContentAlignment = HorizontalAlignment.Center;
            this.VerticalContentAlignment = VerticalAlignment.Center;

            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        #region Overridens

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast yields null both when the part is missing and when it has another type,
            // and the null check then skips the subscription.
            this.ribbonPinButton = this.GetTemplateChild("ribbonPinButton") as RibbonPinButton2016;
            if (this.ribbonPinButton != null)
            {
                this.ribbonPinButton.PinClick += this.RibbonPinButton_PinClick;
            }
        }

        #endregion

        #region Event Handlers

        private void RibbonPinButton_PinClick(object sender, EventArgs e)
        {
            RibbonPinButton2016 ribbonPinButton = sender as RibbonPinButton2016;

            // IsPinned true raises PinClick and false raises UnpinClick; with no subscribers, the
            // ?. call does nothing.
            if (ribbonPinButton.IsPinned)
            {
                this.PinClick?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                this.UnpinClick?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
