/*
 * Builds a preview tile for an indicator style that shows only the style name, in fixed black
 * text, and the indicator icon; no colors are taken from the style.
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
    public partial class StiCloudStyleIndicatorControl : UserControl
    {
        public StiCloudStyleIndicatorControl(StiIndicatorStyle indicatorStyle)
        {
            this.InitializeComponent();
            // Designer mode skips the name and icon setup below.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Tag = indicatorStyle;

            this.labelName.Text = indicatorStyle.Name;
            this.labelName.Foreground = Brushes.Black;

            StiDesignerWpfImages.InitImage(this.image, StiDesignerWpfImages.Styles.StyleIndicator(), false);
        }
    }
}
