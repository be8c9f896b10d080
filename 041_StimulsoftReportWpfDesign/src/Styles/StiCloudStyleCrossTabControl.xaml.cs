/*
 * Shows a cross-tab style as two rectangles filled with the style's single color beside its name,
 * and keeps the style in Tag. In a visual designer the XAML defaults are left untouched.
 */
#region Using
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.WpfDesign.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleCrossTabControl : UserControl
    {
        public StiCloudStyleCrossTabControl(StiCrossTabStyle crossTabStyle)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = crossTabStyle;
            this.rect1.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
            this.rect2.Fill = new SolidColorBrush(crossTabStyle.Color.ToWpfColor());
            this.labelName.Text = crossTabStyle.Name;
        }
    }
}
