using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiReportStoreListBoxItem : StiListBoxItem
    {
        #region Fields
        private RibbonPinButton2016 ribbonPinButton;
        #endregion

        #region Methods
        public StiReportStoreListBoxItem()
        {
            this.HorizontalContentAlignment = HorizontalAlignment.Center;
            this.VerticalContentAlignment = VerticalAlignment.Center;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiReportStoreListBoxItem;
        }
        #endregion
        #endregion

        #region Events
        public event EventHandler PinClick;
        public event EventHandler UnpinClick;
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ribbonPinButton = GetTemplateChild("ribbonPinButton") as RibbonPinButton2016;
            if (this.ribbonPinButton != null)
            {
                this.ribbonPinButton.PinClick += RibbonPinButton_PinClick;
            }
        }
        #endregion

        #region Handlers
        private void RibbonPinButton_PinClick(object sender, EventArgs e)
        {
            var button = sender as RibbonPinButton2016;
            if (button.IsPinned)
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
