/*
 * Builds a small WPF preview of a map style: after loading its markup, it tags itself with the
 * style, draws a dashed gray frame filled with the style's back color, labels it with the style
 * name and adds one color swatch per style color.
 */
using Stimulsoft.Controls.Wpf;
using System.ComponentModel;
using System.Windows.Media;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Color = System.Windows.Media.Color;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleMapControl
    {
        #region Methods
        public StiCloudStyleMapControl(StiMapStyle mapStyle)
        {
            this.InitializeComponent();
            // In the designer the constructor stops right after loading markup, so none of the map
            // style's properties are read there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = mapStyle;
            StiDesignerWpfImages.InitImage(this.imageStyleMap, StiDesignerWpfImages.Styles.StyleMap(), false);

            this.rectMap.Stroke = Brushes.Gray;
            this.rectMap.StrokeDashArray = DashStyles.Dash.Dashes;

            this.labelName.Text = mapStyle.Name;
            this.labelName.Foreground = new SolidColorBrush(mapStyle.LabelForeground.ToWpfColor());
            this.rectMap.Fill = new SolidColorBrush(mapStyle.BackColor.ToWpfColor());

            // Swatches are appended to panelColors in the order of mapStyle.Colors, each 5 units
            // wide; three colors give three rectangles, and an empty list leaves the panel empty.
            foreach (var color in mapStyle.Colors)
            {
                var rectangle = new System.Windows.Shapes.Rectangle { Width = 5 };
                rectangle.Fill = new SolidColorBrush(color.ToWpfColor());
                panelColors.Children.Add(rectangle);
            }
        }
        #endregion
    }
}
