/*
 * Shows a preview of the chart in TMPChartSettings with its legend shown or hidden, drawn into a
 * GDI+ bitmap and set as this control's content. UpdateLegend sets the legend flag on the shared
 * chart and temporarily forces the report zoom to 1. It re-applies a custom style when one is set
 * and draws a square image that is doubled on scaled displays. The legend setting stays on the
 * chart after the call returns.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiChartLegendControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Chart being previewed; UpdateLegend writes its legend visibility and style fields, so
        /// the wizard sees those changes.
        /// </summary>
        public StiChart TMPChartSettings { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The Image is always 350 by 350; on a scaled display the 700-pixel bitmap is fitted down
        /// by Uniform stretch.
        /// </summary>
        private static Image ConvertImageToWpfImage(Bitmap bmp)
        {
            if (bmp == null) return null;
            var image = new Image()
            {
                Width = 350,
                Height = 350,
                Stretch = StiScaleUI.Id != SystemScaleID.x1 ? System.Windows.Media.Stretch.Uniform : System.Windows.Media.Stretch.None,
                Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp)
            };
            return image;
        }

        internal void UpdateLegend(bool isVisible)
        {
            // Does nothing until TMPChartSettings has been set.
            if (TMPChartSettings == null) return;

            // The chart is drawn at zoom 1, and the old zoom is restored at the end.
            var oldZoom = TMPChartSettings.Report.Info.Zoom;
            TMPChartSettings.Report.Info.Zoom = 1;

            // Set before the style is applied and the chart is drawn, so the preview shows the
            // requested visibility.
            TMPChartSettings.Legend.Visible = isVisible;
            if (TMPChartSettings.Style is StiCustomStyle)
            {
                // Syncs the custom style name, links the style to this chart, then applies it so
                // the preview uses that style.
                TMPChartSettings.CustomStyleName = ((StiCustomStyle)TMPChartSettings.Style).CustomCore.ReportChartStyle.Name;
                TMPChartSettings.Style.Core.Chart = TMPChartSettings;
                TMPChartSettings.Core.ApplyStyle((StiCustomStyle)TMPChartSettings.Style);
            }

            int size = 350;
            // For example, 350 becomes 700 on any scale other than x1.
            if (StiScaleUI.Id != SystemScaleID.x1) size *= 2;
            RectangleF rect = new RectangleF(0, 0, size, size);

            using (var bmpChart = new Bitmap(size, size))
            using (var gr = Graphics.FromImage(bmpChart))
            {
                TMPChartSettings.DrawChart(gr, rect, false, false);
                // The conversion happens before the using blocks dispose the bitmap and Graphics.
                this.Content = ConvertImageToWpfImage(bmpChart);
            }
            TMPChartSettings.Report.Info.Zoom = oldZoom;
        }
        #endregion

        #region Constructors
        public StiChartLegendControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
