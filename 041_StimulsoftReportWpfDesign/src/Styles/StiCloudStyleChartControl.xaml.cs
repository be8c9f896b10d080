/*
 * Builds a preview tile for a chart style. The tile has a dashed gray frame with a chart icon, the
 * style name in the style's basic color, and a strip of colored bars, one per style color. The
 * style object is kept in Tag.
 */
#region Using
using Stimulsoft.Base.Drawing;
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
    public partial class StiCloudStyleChartControl : UserControl
    {
        public StiCloudStyleChartControl(StiChartStyle chartStyle, double margins)
        {
            this.InitializeComponent();

            // While hosted in a visual designer, all setup is skipped and only the bare XAML
            // layout shows.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = chartStyle;
            this.contentImageChart.Margin = new Thickness(margins);
            StiControlsWpfImages.Toolbox.ChartElement().InitImage(this.imageStyleChart);
            this.rectChart.Stroke = System.Windows.Media.Brushes.Gray;
            this.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;
            this.nameChart.Text = chartStyle.Name;
            var i = 0;
            // Each color adds a star-sized column with a filled Border in it, so three colors fill
            // columns 0, 1 and 2, each a third of the width.
            foreach (var color in chartStyle.StyleColors)
            {
                this.contentChart.ColumnDefinitions.Add(new ColumnDefinition());
                var border = new Border { Background = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color)) };
                border.SetValue(Grid.ColumnProperty, i++);
                this.contentChart.Children.Add(border);
            }
            this.nameChart.Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(chartStyle.BasicStyleColor));
        }
    }
}
