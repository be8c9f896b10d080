/*
 * Renders a chart preview into a WPF control. UpdateAxes draws the chart held in TMPChartSettings
 * onto a fixed 350 by 350 GDI+ bitmap, converts it through ConvertImageToWpfImage, and makes the
 * resulting Image the control's whole Content. The report zoom is forced to 1 only while the chart
 * is drawn, so the preview size does not follow the designer zoom, and it is put back afterwards.
 * TMPChartSettings must be assigned before UpdateAxes is called, otherwise nothing is drawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.WpfDesign.Chart.Designer
{
	/// <summary>
    /// Interaction logic for StiChartAxesControl.xaml
	/// </summary>
    [DesignTimeVisible(false)]
    public partial class StiChartAxesControl : UserControl
	{
		#region Properties
        private Report.Chart.StiChart tmpChartSettings;
        public Report.Chart.StiChart TMPChartSettings
        {
            get
            {
                return tmpChartSettings;
            }
            set
            {
                tmpChartSettings = value;
            }
        }

		#endregion

		#region Methods
        private Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            // A null bitmap yields null rather than an empty Image.
            if (bmp == null) return null;

            Image image = new Image();
            ImageSource img = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            image.Source = img;
            return image;
        }

        internal void UpdateAxes()
        {
            if (tmpChartSettings == null)
                return;

            // The current zoom is saved so it can be restored at the end, and the chart is drawn
            // at zoom 1.
            double zoom = tmpChartSettings.Report.Info.Zoom;
            tmpChartSettings.Report.Info.Zoom = 1;
            // For a custom style, the style's name is copied to CustomStyleName and the style is
            // bound back to this chart before it is applied.
            if (tmpChartSettings.Style is Report.Chart.StiCustomStyle)
            {
                tmpChartSettings.CustomStyleName = ((Report.Chart.StiCustomStyle)tmpChartSettings.Style).CustomCore.ReportChartStyle.Name;
                tmpChartSettings.Style.Core.Chart = tmpChartSettings;
                tmpChartSettings.Core.ApplyStyle(tmpChartSettings.Style);
            }

            Image chartImage = new Image();
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0, 0, 350, 350);

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(350, 350);
            System.Drawing.Graphics grph = System.Drawing.Graphics.FromImage(bmp);

            tmpChartSettings.DrawChart(grph, rect, false, false);

            chartImage = ConvertImageToWpfImage(bmp);
            // Stretch.None keeps the bitmap at its pixel size instead of scaling it to the
            // control.
            chartImage.Stretch = System.Windows.Media.Stretch.None;
            this.Content = chartImage;

            tmpChartSettings.Report.Info.Zoom = zoom;
        }
		#endregion

		#region Methods
		public StiChartAxesControl()
		{           
			this.InitializeComponent();          
		}
		#endregion
	}
}
