using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
	[DesignTimeVisible(false)]
	public sealed class StiDashboardDataListBox : StiListBox
	{
		#region Properties
		public static readonly DependencyProperty ThicknessSizeProperty = DependencyProperty.Register("ThicknessSize", typeof(double), typeof(StiDashboardDataListBox), new PropertyMetadata(1d));

		public static readonly DependencyProperty IsDragActiveProperty = DependencyProperty.Register("IsDragActive", typeof(bool), typeof(StiDashboardDataListBox),
			new FrameworkPropertyMetadata(false));

		public bool IsDragActive
		{
			get => (bool)this.GetValue(IsDragActiveProperty);
			set => this.SetValue(IsDragActiveProperty, value);
		}
		#endregion

		/// <inheritdoc/>
		public StiDashboardDataListBox()
		{
			if (StiOSVersion.IsWindows11())
			{
				this.SetValue(ThicknessSizeProperty, StiScale.ScaleThickness);
			}
		}

		public override StiWpfV2ControlID GetV2ID()
		{
			return StiWpfV2ControlID.StiDashboardDataListBox;
		}
	}
}
