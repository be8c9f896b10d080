/*
 * Renders one 350×350 preview of the chart in TMPChartSettings with its legend shown or hidden,
 * and makes that image the control's content. UpdateLegend does nothing until TMPChartSettings is
 * set. It forces the report zoom to 1 while drawing and restores it afterwards, but the legend
 * visibility it sets stays on the chart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Chart;
using System.Windows.Interop;
using Stimulsoft.Report;
using System.ComponentModel;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartLegendControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudChartLegendControl : UserControl
    {
        public StiChart TMPChartSettings { get; set; }

        public StiCloudChartLegendControl()
        {
            this.InitializeComponent();
        }

        private static Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null) return null;
            var img = new Image();

            img.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);

            return img;

        }


        internal void UpdateLegend(bool isVisible)
        {
            if (this.TMPChartSettings == null) return;
            
            var oldZoom = this.TMPChartSettings.Report.Info.Zoom;
            this.TMPChartSettings.Report.Info.Zoom = 1;

            this.TMPChartSettings.Legend.Visible = isVisible;

            // For a custom style, its name is copied back to the chart and the style is bound to
            // this chart before being applied again, so the preview draws with that style.
            var customOldStyle = this.TMPChartSettings.Style as StiCustomStyle;
            if (customOldStyle != null)
            {
                this.TMPChartSettings.CustomStyleName = customOldStyle.CustomCore.ReportChartStyle.Name;
                this.TMPChartSettings.Style.Core.Chart = this.TMPChartSettings;
                this.TMPChartSettings.Core.ApplyStyle(customOldStyle);
            }

            //Draw preview image: 
            var bounds = new System.Drawing.RectangleF(0, 0, (float)350, (float)350);
            var bmp = new System.Drawing.Bitmap((int)350, (int)350);
            var g = System.Drawing.Graphics.FromImage(bmp);


            this.TMPChartSettings.DrawChart(g, bounds, false, false);

            var img = ConvertImageToWpfImage(bmp);
            bmp.Dispose();
            bmp = null;

            img.Stretch = Stretch.None;
            // Each call replaces the previous preview image.
            this.Content = img;

            this.TMPChartSettings.Report.Info.Zoom = oldZoom;
        }
    }
}
