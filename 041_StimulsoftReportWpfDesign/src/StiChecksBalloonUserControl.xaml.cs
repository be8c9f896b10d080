/*
 * Prepares the WPF balloon control that shows report-check results. Outside a design surface, it
 * loads its error, warning, question and rendering-message icons into the four image elements and
 * sets the localized "click for more details" caption. Inside a designer, it keeps only what
 * InitializeComponent builds from the XAML.
 */
using Stimulsoft.Report.WpfDesign.Images;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;


namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiChecksBalloonUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiChecksBalloonUserControl : UserControl
    {
        public StiChecksBalloonUserControl()
        {
            InitializeComponent();

            // The early return skips the icon and caption lookups when the control is hosted on a
            // design surface, leaving the images and text block as the XAML declares them.
            if (DesignerProperties.GetIsInDesignMode(this)) 
            {
                return;
            }
            DoScaling();
            this.Localize();
        }

        private void Localize()
        {
            this.textBlockClickForMoreDetails.Text = StiLocalization.Get("Report", "ClickForMoreDetails");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(
                StiControlsWpfImages.Actions.Error(),
                this.imageError);
            StiControlsWpfImages.InitImage(
                StiControlsWpfImages.Actions.Warning(),
                this.imageWarning);
            StiControlsWpfImages.InitImage(
                StiControlsWpfImages.Actions.Question(),
                this.imageMessage);
            StiControlsWpfImages.InitImage(
                StiDesignerWpfImages.Actions.RenderingMessage(),
                this.imageReportRenderingMessage);
         }
    }
}
