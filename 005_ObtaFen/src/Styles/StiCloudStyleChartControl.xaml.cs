/*
 * Builds a preview tile for a chart style. It shows the style's icon and name inside a gray dashed
 * frame, adds one colored strip per style color, and tints the name with the basic style color.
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
    public partial class StiCloudStyleChartControl : UserControl
    {
        public StiCloudStyleChartControl(StiChartStyle chartStyle, double margins)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = chartStyle;

            this.contentImageChart.Margin = new Thickness(margins);
            StiDesignerWpfImages.InitImage(this.imageStyleChart, StiDesignerWpfImages.Styles.StyleChart(), false);

            this.rectChart.Stroke = Brushes.Gray;
            this.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;

            this.nameChart.Text = chartStyle.Name;

            // i is the grid column for the next strip, so each color gets its own column. Three
            // colors give three equal-width columns, 0 to 2; with no colors the grid stays without
            // columns.
            var i = 0;
            foreach (var color in chartStyle.StyleColors)
            {
                this.contentChart.ColumnDefinitions.Add(new ColumnDefinition());
                var brdr = new Border
                {
                    Background = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color)),
                };
                brdr.SetValue(Grid.ColumnProperty, i++);
                this.contentChart.Children.Add(brdr);
            }

            this.nameChart.Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(chartStyle.BasicStyleColor));
        }
    }
}
