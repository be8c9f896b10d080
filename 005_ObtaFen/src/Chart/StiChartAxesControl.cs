/*
 * Draws the assigned chart into a 350 by 350 GDI+ bitmap at report zoom 1 and shows the result,
 * unscaled, as the control's WPF image content. Nothing is drawn while ChartSettings is null.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

using Stimulsoft.Report.Chart;

namespace ObtaFen.Chart
{
	[DesignTimeVisible(false)]
	public partial class StiChartAxesControl : UserControl
	{
		public StiChart ChartSettings { get; set; }

		public StiChartAxesControl()
		{
			InitializeComponent();
		}

		System.Windows.Controls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
		{
			if (bmp == null) return null;
			return new System.Windows.Controls.Image
			{
				Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
			};
		}

		internal void UpdateAxes()
		{
            if (this.ChartSettings == null)
                return;

			// The report zoom is saved and forced to 1 so the chart draws at its natural size. The
			// saved value is put back at the end.
			double zoom = ChartSettings.Report.Info.Zoom;
			ChartSettings.Report.Info.Zoom = 1;

			// A custom style is linked back to this chart and applied again before drawing, so the
			// picture uses the style's current settings.
			if (ChartSettings.Style is StiCustomStyle)
			{
				ChartSettings.CustomStyleName = ((StiCustomStyle)ChartSettings.Style).CustomCore.ReportChartStyle.Name;
				ChartSettings.Style.Core.Chart = ChartSettings;
				ChartSettings.Core.ApplyStyle(ChartSettings.Style);
			}

            System.Windows.Controls.Image image = null;
            var rect = new System.Drawing.RectangleF(0, 0, 350, 350);

            using (var bmp = new System.Drawing.Bitmap(350, 350))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    this.ChartSettings.DrawChart(g, rect, false, false);
                    // The conversion runs inside the using blocks because the bitmap is disposed
                    // when they end.
                    image = this.ConvertImageToWpfImage(bmp);
                }
            }

            // Stretch.None shows the 350 by 350 bitmap at its pixel size.
            image.Stretch = Stretch.None;
			this.Content = image;
			ChartSettings.Report.Info.Zoom = zoom;
		}
	}
}
