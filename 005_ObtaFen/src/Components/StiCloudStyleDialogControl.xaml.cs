/*
 * Shows a dialog style preview as a dashed gray rectangle filled with the style's back color, with
 * the style name drawn in its fore color. The margin is applied around the image area, and the
 * style is stored in Tag for callers.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiCloudStyleDialogControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleDialogControl : UserControl
    {
        public StiCloudStyleDialogControl(Stimulsoft.Report.StiDialogStyle dialogStyle, double margins)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = dialogStyle;

            // Thickness(margins) puts the same value on all four sides.
            this.contentImageDialog.Margin = new Thickness(margins);

            this.rectDialog.Stroke = Brushes.Gray;
            this.rectDialog.StrokeDashArray = DashStyles.Dash.Dashes;
            this.nameDialog.Text = dialogStyle.Name;

            this.rectDialog.Fill = new SolidColorBrush(dialogStyle.BackColor.ColorToWpfColor());
            this.nameDialog.Foreground = new SolidColorBrush(dialogStyle.ForeColor.ColorToWpfColor());
        }
    }
}
