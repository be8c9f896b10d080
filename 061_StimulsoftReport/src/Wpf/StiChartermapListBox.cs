/*
 * A ListBox that makes StiChartermapListBoxItem containers for its items, so each entry gets that
 * item's centered content and top-left placement.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
	[DesignTimeVisible(false)]
	public sealed class StiChartermapListBox : ListBox
	{
		#region Methods
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new StiChartermapListBoxItem();
		}
		#endregion

		#region Methods.Styles
		public StiChartermapListBox()
		{
		}
		#endregion
	}
}
