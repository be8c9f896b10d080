/*
 * Builds a preview tile for a cross-tab style. Outside the designer it keeps the style in Tag,
 * fills both rectangles with the style's single color and shows the style name.
 */
using Stimulsoft.Controls.Wpf;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleCrossTabControl : UserControl
    {
        public StiCloudStyleCrossTabControl(StiCrossTabStyle crossTabStyle)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = crossTabStyle;

            // Both rectangles use the same color, so the tile has no second shade.
            this.rect1.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
            this.rect2.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
            
            this.labelName.Text = crossTabStyle.Name;
        }
    }
}
