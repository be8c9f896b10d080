/*
 * Builds a small preview tile for a map style. The constructor keeps the style in Tag and shows
 * its name in the style's label color. It fills a dashed, gray-bordered rectangle with the back
 * color. It then adds one narrow colored strip to panelColors for each entry in Colors.
 */
using Stimulsoft.Controls.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    /// <summary>
    /// Interaction logic for StiCloudStyleMapControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudStyleMapControl : UserControl
    {
        #region Methods

        public StiCloudStyleMapControl(StiMapStyle mapStyle)
        {
            InitializeComponent();

            // At design time the XAML layout is left as it is and mapStyle is never read.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Tag = mapStyle;

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(
                Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.Map(), imageStyleMap);

            this.rectMap.Stroke = Brushes.Gray;
            this.rectMap.StrokeDashArray = DashStyles.Dash.Dashes;

            this.labelName.Text = mapStyle.Name;
            this.labelName.Foreground = new SolidColorBrush(mapStyle.LabelForeground.ToWpfColor());

            this.rectMap.Fill = new SolidColorBrush(mapStyle.BackColor.ToWpfColor());

            foreach (var color in mapStyle.Colors)
            {
                // Only Width is set, so each color adds a strip 5 units wide, and the strips
                // appear in the order of Colors.
                var colorRect = new Rectangle
                {
                    Width = 5,
                    Fill = new SolidColorBrush(color.ToWpfColor())
                };
                this.panelColors.Children.Add(colorRect);
            }
        }

        #endregion
    }
}
