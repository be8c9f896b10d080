/*
 * Shows a gauge style as a dashed gray frame filled with the style's brush, plus a gauge icon. The
 * name is drawn with the brush used for major tick labels, and the style itself is kept in Tag.
 */
#region Using
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.WpfDesign.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleGaugeControl : UserControl
    {
        public StiCloudStyleGaugeControl(StiGaugeStyle gaugeStyle)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = gaugeStyle;
            // The styleGauge panel is made visible only after the design-mode check has passed.
            this.styleGauge.Visibility = Visibility.Visible;
            this.rectGauge.Stroke = System.Windows.Media.Brushes.Gray;					
            this.rectGauge.StrokeDashArray = DashStyles.Dash.Dashes;
            this.nameGauge.Text = gaugeStyle.Name;
            this.rectGauge.Fill = gaugeStyle.Brush.ToWpfBrush();            
			this.nameGauge.Foreground = gaugeStyle.TickLabelMajorTextBrush.ToWpfBrush();
			StiControlsWpfImages.Toolbox.Gauge().InitImage(this.imageStyleGauge);			
        }
    }
}
