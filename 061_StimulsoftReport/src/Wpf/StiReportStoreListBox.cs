/*
 * A ListBox that makes StiReportStoreListBoxItem containers and passes their pin and unpin clicks
 * on as its own ItemPinClick and ItemUnpinClick events, with the item as sender, so a consumer
 * subscribes once on the list instead of on each item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
	[DesignTimeVisible(false)]
	public sealed class StiReportStoreListBox : ListBox
	{
		#region Methods
		protected override DependencyObject GetContainerForItemOverride()
		{
			var item = new StiReportStoreListBoxItem();
			// Handlers are attached as each container is created, which is the only place where
			// the list wires itself to an item.
			item.PinClick += new EventHandler(Item_PinClick);
			item.UnpinClick += new EventHandler(Item_UnpinClick);
			return item;
		}
		#endregion

		#region Methods.Events
		private void Item_PinClick(object sender, EventArgs e)
		{
			var item = sender as StiReportStoreListBoxItem;

			if (this.ItemPinClick != null)
			{
				this.ItemPinClick(item, new EventArgs());
			}
		}

		private void Item_UnpinClick(object sender, EventArgs e)
		{
			var item = sender as StiReportStoreListBoxItem;

			if (this.ItemUnpinClick != null)
			{
				this.ItemUnpinClick(item, new EventArgs());
			}
		}
		#endregion

		#region Methods.Events
		public event EventHandler ItemPinClick;

		public event EventHandler ItemUnpinClick;
		#endregion

		#region Methods.Styles
		public StiReportStoreListBox()
		{

		}
		#endregion
	}
}
