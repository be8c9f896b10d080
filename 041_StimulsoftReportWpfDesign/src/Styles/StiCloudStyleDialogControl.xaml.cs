/*
 * Builds a preview tile for a dialog style: a dashed gray frame with a button icon, filled with
 * the style's back color, and the style name written in its fore color. The style is kept in Tag.
 */
#region Using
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
    public partial class StiCloudStyleDialogControl : UserControl
    {
        public StiCloudStyleDialogControl(StiDialogStyle dialogStyle, double margins)
        {
            this.InitializeComponent();

            // Returns before dialogStyle is used when hosted in a visual designer, so nothing
            // below runs at design time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Tag = dialogStyle;
            this.contentImageDialog.Margin = new Thickness(margins);
            StiControlsWpfImages.Toolbox.ButtonElement().InitImage(this.imageStyleDialog);
            this.rectDialog.Stroke = System.Windows.Media.Brushes.Gray;
            this.rectDialog.StrokeDashArray = DashStyles.Dash.Dashes;
            this.nameDialog.Text = dialogStyle.Name;
            this.rectDialog.Fill = new SolidColorBrush(StiColorHelper.ColorToWpfColor(dialogStyle.BackColor));
            this.nameDialog.Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(dialogStyle.ForeColor));
        }
    }
}
