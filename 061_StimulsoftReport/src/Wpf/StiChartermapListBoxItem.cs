/*
 * A ListBoxItem container whose constructor only sets default layout values.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
	[DesignTimeVisible(false)]
	public sealed class StiChartermapListBoxItem : ListBoxItem
	{
		
		#region Methods.Styles
		public StiChartermapListBoxItem()
		{
			// Content is centered inside the item, while the item itself is placed at the top left
			// of the space its panel gives it.
			this.HorizontalContentAlignment = HorizontalAlignment.Center;
			this.VerticalContentAlignment = VerticalAlignment.Center;
			this.HorizontalAlignment = HorizontalAlignment.Left;
			this.VerticalAlignment = VerticalAlignment.Top;
		}
		#endregion
	}
}
