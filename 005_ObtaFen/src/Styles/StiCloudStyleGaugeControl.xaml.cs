/*
 * Builds a preview tile for a gauge style. It makes the gauge panel visible and adds the gauge
 * icon and a gray dashed frame. It then fills the frame with the style's brush and colors the name
 * with the major tick label text brush.
 */
using System.Windows.Controls;
using ObtaFen.Images;
using Stimulsoft.Report;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleGaugeControl : UserControl
    {
        public StiCloudStyleGaugeControl(StiGaugeStyle gaugeStyle)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Tag keeps a reference to the style the tile was built from.
            this.Tag = gaugeStyle;

            this.styleGauge.Visibility = Visibility.Visible;

            StiDesignerWpfImages.InitImage(this.imageStyleGauge, StiDesignerWpfImages.Styles.StyleGauge(), false);

            this.rectGauge.Stroke = Brushes.Gray;
            this.rectGauge.StrokeDashArray = DashStyles.Dash.Dashes;

            this.nameGauge.Text = gaugeStyle.Name;

            this.rectGauge.Fill = StiBrushHelper.BrushToWpfBrush(gaugeStyle.Brush);
            this.nameGauge.Foreground = StiBrushHelper.BrushToWpfBrush(gaugeStyle.TickLabelMajorTextBrush);
        }
    }
}
