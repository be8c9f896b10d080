/*
 * Builds a preview tile for a dialog style. The XAML layout gets the margin, the dialog icon, a
 * gray dashed frame and the style name. The frame is then filled with the style's back color and
 * the name drawn in its fore color.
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
    public partial class StiCloudStyleDialogControl : UserControl
    {
        public StiCloudStyleDialogControl(StiDialogStyle dialogStyle, double margins)
        {
            this.InitializeComponent();
            // In the designer the constructor returns here, so no style data is read.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = dialogStyle;

            this.contentImageDialog.Margin = new Thickness(margins);
            StiDesignerWpfImages.InitImage(this.imageStyleDialog, StiDesignerWpfImages.Styles.StyleDialog(), false);

            this.rectDialog.Stroke = Brushes.Gray;
            this.rectDialog.StrokeDashArray = DashStyles.Dash.Dashes;

            this.nameDialog.Text = dialogStyle.Name;

            this.rectDialog.Fill = new SolidColorBrush(StiColorHelper.ColorToWpfColor(dialogStyle.BackColor));
            this.nameDialog.Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(dialogStyle.ForeColor));
        }
    }
}
