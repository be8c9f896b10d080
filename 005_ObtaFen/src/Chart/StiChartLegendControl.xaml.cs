/*
 * Draws the assigned chart with its legend shown or hidden into a 350 by 350 GDI+ bitmap at report
 * zoom 1 and sets the unscaled WPF image as the control's content. Nothing is drawn while
 * ChartSettings is null.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

using Stimulsoft.Report.Chart;

namespace ObtaFen.Chart
{
	[DesignTimeVisible(false)]
	public partial class StiChartLegendControl : UserControl
	{
		public StiChartLegendControl()
		{
			InitializeComponent();
		}

		public StiChart ChartSettings { get; set; }

		#region Methods
		private static System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
		{
			if (bmp == null) return null;
			return new System.Windows.Controls.Image
			{
				Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
			};
		}

		/// <summary>
		/// The isVisible value is written to the chart's legend and stays there after the method
		/// returns. Only the report zoom is restored.
		/// </summary>
		internal void UpdateLegend(bool isVisible)
		{
            if (this.ChartSettings == null)
                return;

			// Drawing at zoom 1 keeps the picture independent of the report's current zoom. The
			// saved value is put back after drawing.
			double zoom = ChartSettings.Report.Info.Zoom;
			ChartSettings.Report.Info.Zoom = 1;
			ChartSettings.Legend.Visible = isVisible;

			// A custom style is tied back to this chart and applied again so the picture reflects
			// it.
			if (ChartSettings.Style is StiCustomStyle)
			{
				StiCustomStyle style = (StiCustomStyle)ChartSettings.Style;
				ChartSettings.CustomStyleName = ((StiCustomStyle)ChartSettings.Style).CustomCore.ReportChartStyle.Name;
				ChartSettings.Style.Core.Chart = ChartSettings;
				ChartSettings.Core.ApplyStyle(style);
			}

            System.Windows.Controls.Image image = null;
            var rect = new System.Drawing.RectangleF(0, 0, 350, 350);

            using (var bmp = new System.Drawing.Bitmap(350, 350))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    ChartSettings.DrawChart(g, rect, false, false);
                    // The conversion must happen before the bitmap is disposed at the end of the
                    // using block.
                    image = ConvertImageToWpfImage(bmp);
                }
            }

            // Stretch.None shows the bitmap at its pixel size.
            image.Stretch = System.Windows.Media.Stretch.None;
			this.Content = image;

			ChartSettings.Report.Info.Zoom = zoom;
		}
		#endregion
	}
}
