/*
 * Shows a cross-tab style preview as two rectangles filled with the style's color and labelled
 * with its name, keeping the style in Tag.
 */
using Stimulsoft.Controls.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleCrossTabControl : UserControl
    {
        public StiCloudStyleCrossTabControl(Stimulsoft.Report.StiCrossTabStyle crossTabStyle)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = crossTabStyle;
            // Each rectangle gets its own brush, built from the same color.
            this.rect1.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
            this.rect2.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
            this.labelName.Text = crossTabStyle.Name;
        }
    }
}
