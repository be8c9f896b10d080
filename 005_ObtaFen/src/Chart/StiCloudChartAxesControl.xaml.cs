/*
 * Draws the chart held in TMPChartSettings into a 350 by 350 pixel bitmap and shows that picture
 * as the control's whole content. A caller sets TMPChartSettings and then calls UpdateAxes each
 * time the preview should be redrawn. While drawing, the report's zoom is forced to 1 and then put
 * back to the value it had before.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Packaging;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using ObtaFen.Controls;
using ObtaFen.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartAxesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudChartAxesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Chart being previewed; while it is null, UpdateAxes returns without touching the
        /// content.
        /// </summary>
        private StiChart tmpChartSettings;
        #endregion
        #region Properties        
        public StiChart TMPChartSettings
        {
            get
            {
                return this.tmpChartSettings;
            }
            set
            {
                this.tmpChartSettings = value;                
            }
        }
        #endregion

        public StiCloudChartAxesControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns null for a null bitmap; otherwise wraps the image source built by the Stimulsoft
        /// WPF helper in a new Image element.
        /// </summary>
        private System.Windows.Controls.Image ConvertImageToWpfImage(Bitmap bmp)
        {
            if (bmp == null) return null;

            System.Windows.Controls.Image image = new System.Windows.Controls.Image();

            ImageSource WpfBitmap = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            image.Source = WpfBitmap;

            return image;
        }

        #region Methods
        internal void UpdateAxes()
        {
            if (this.tmpChartSettings == null)
                return;

            // The report zoom is saved and set to 1 so the chart is drawn at its unscaled size;
            // the saved value is restored as the last step.
            double zoom = this.tmpChartSettings.Report.Info.Zoom;
            this.tmpChartSettings.Report.Info.Zoom = 1;


            // For a custom style, the style name is recorded on the chart and the style is linked
            // back to this chart and re-applied before drawing.
            if (this.tmpChartSettings.Style is StiCustomStyle)
            {
                this.tmpChartSettings.CustomStyleName = ((StiCustomStyle)this.tmpChartSettings.Style).CustomCore.ReportChartStyle.Name;
                this.tmpChartSettings.Style.Core.Chart = this.tmpChartSettings;
                this.tmpChartSettings.Core.ApplyStyle(this.tmpChartSettings.Style);
            }

            // The drawing area and the bitmap share the same 350 by 350 size, so the chart fills
            // the bitmap exactly.
            RectangleF r = new RectangleF(0, 0, 350, 350);
            Bitmap bmp = new Bitmap(350, 350);
            Graphics g = Graphics.FromImage(bmp);
            this.tmpChartSettings.DrawChart(g, r, false, false);
            System.Windows.Controls.Image img = ConvertImageToWpfImage(bmp);
            bmp.Dispose();
            bmp = null;
            // Stretch.None shows the picture at its pixel size instead of scaling it to the
            // control.
            img.Stretch = Stretch.None;
            this.Content = img;
            this.tmpChartSettings.Report.Info.Zoom = zoom;
        }
        #endregion
    }
}
