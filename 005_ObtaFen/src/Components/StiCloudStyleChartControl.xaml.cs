/*
 * Builds a WPF preview of a Stimulsoft chart style: a dashed gray frame, the style name in the
 * style's basic color, and a row of equal-width colored strips, one for each style color. The
 * style object is stored in Tag so callers can get it back from the control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleChartControl : UserControl
    {
        public StiCloudStyleChartControl(Stimulsoft.Report.StiChartStyle chartStyle, double margins)
        {
            this.InitializeComponent();

            // In design mode the constructor stops after InitializeComponent, so only the XAML
            // layout shows.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = chartStyle;

            this.contentImageChart.Margin = new Thickness(margins);

            this.rectChart.Stroke = Brushes.Gray;
            this.rectChart.StrokeDashArray = DashStyles.Dash.Dashes;
            this.nameChart.Text = chartStyle.Name;
            int colIndex = 0;
            // Each color adds a default star-sized column and a Border placed in it, so three
            // colors give three equal thirds; colIndex is the column the next Border goes into.
            foreach (var color in chartStyle.StyleColors)
            {
                this.contentChart.ColumnDefinitions.Add(new ColumnDefinition());
                var rect = new Border
                {
                    Background = new SolidColorBrush(color.ColorToWpfColor())
                };
                rect.SetValue(Grid.ColumnProperty, colIndex++);
                this.contentChart.Children.Add(rect);
            }

            this.nameChart.Foreground = new SolidColorBrush(chartStyle.BasicStyleColor.ColorToWpfColor());
        }
    }
}
