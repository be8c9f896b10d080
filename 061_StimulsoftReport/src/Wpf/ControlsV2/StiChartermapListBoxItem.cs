using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
	public sealed class StiChartermapListBoxItem : StiListBoxItem
	{
		#region Methods
		public StiChartermapListBoxItem()
		{
			this.HorizontalContentAlignment = HorizontalAlignment.Center;
			this.VerticalContentAlignment = VerticalAlignment.Center;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiChartermapListBoxItem;
        }
        #endregion
    }
}
