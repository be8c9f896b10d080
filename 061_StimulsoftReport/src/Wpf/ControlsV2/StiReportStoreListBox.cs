using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiReportStoreListBox : StiListBox
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiReportStoreListBox;
        }
        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {
            var item = new StiReportStoreListBoxItem();
            item.PinClick += Item_PinClick;
            item.UnpinClick += Item_UnpinClick;
            return item;
        }

        private void Item_PinClick(object sender, EventArgs e)
        {
            var item = sender as StiReportStoreListBoxItem;
            ItemPinClick?.Invoke(item, EventArgs.Empty);
        }

        private void Item_UnpinClick(object sender, EventArgs e)
        {
            var item = sender as StiReportStoreListBoxItem;
            ItemUnpinClick?.Invoke(item, EventArgs.Empty);
        }
        #endregion

        public event EventHandler ItemPinClick;
        public event EventHandler ItemUnpinClick;
    }
}
