/*
 * Renders a preview of the chart in TMPChartSettings into a GDI+ bitmap and shows it as this
 * control's content, wrapped in a WPF Image. UpdateAxes sets the report zoom to 1 for the draw and
 * puts the old zoom back afterwards. It re-applies a custom style when one is set and draws into a
 * square bitmap that is doubled on scaled displays. Nothing happens until a caller sets
 * TMPChartSettings.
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
    public partial class StiChartAxesControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Chart being previewed; UpdateAxes writes its zoom, custom style name and style link, so
        /// those changes stay on this shared object.
        /// </summary>
        public StiChart TMPChartSettings { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The Image is always 350 by 350; on a scaled display the 700-pixel bitmap is shrunk to
        /// fit by Uniform stretch, and at x1 it is shown pixel for pixel. A null bitmap gives a
        /// null Image.
        /// </summary>
        private Image ConvertImageToWpfImage(Bitmap bmp)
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

        internal void UpdateAxes()
        {
            if (TMPChartSettings == null) return;

            // Zoom is saved so the chart is drawn at zoom 1 and the report's own zoom is put back
            // at the end.
            var oldZoom = TMPChartSettings.Report.Info.Zoom;
            TMPChartSettings.Report.Info.Zoom = 1;

            if (TMPChartSettings.Style is StiCustomStyle)
            {
                // Syncs the custom style name from the style, links the style back to this chart,
                // then applies it so the preview shows that style.
                TMPChartSettings.CustomStyleName = ((StiCustomStyle)TMPChartSettings.Style).CustomCore.ReportChartStyle.Name;
                TMPChartSettings.Style.Core.Chart = TMPChartSettings;
                TMPChartSettings.Core.ApplyStyle(TMPChartSettings.Style);
            }

            int size = 350;
            // For example, 350 becomes 700 on any scale other than x1, which matches the Uniform
            // stretch used in ConvertImageToWpfImage.
            if (StiScaleUI.Id != SystemScaleID.x1) size *= 2;
            RectangleF rect = new RectangleF(0, 0, size, size);

            using (var bmpChart = new Bitmap(size, size))
            using (var gr = Graphics.FromImage(bmpChart))
            {
                // The conversion runs inside the using block, before the bitmap and Graphics are
                // disposed.
                TMPChartSettings.DrawChart(gr, rect, false, false);
                Content = ConvertImageToWpfImage(bmpChart);
            }

            TMPChartSettings.Report.Info.Zoom = oldZoom;
        }
        #endregion

        #region Constructors
        public StiChartAxesControl()
        {
            InitializeComponent();

        }
        #endregion
    }
}
