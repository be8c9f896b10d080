/*
 * Loads the control's markup, sets the localized caption of the close button and puts an image on
 * each of four content-placement buttons.
 */
#pragma warning disable 1591

using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiHighlightComponentControl : UserControl
    {
        public void Localize()
        {
            this.btCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// Each of the four buttons gets its own image from the designer's wizard image set,
        /// converted by ToImage.
        /// </summary>
        private void DoScaling()
        {
            this.btReplaceContent.Content = Images.StiDesignerWpfImages.Wizards.HighlightComponentReplaceContent().ToImage();
            this.btAddContentLeft.Content = Images.StiDesignerWpfImages.Wizards.HighlightComponentAddContentLeft().ToImage();
            this.btAddContentRight.Content = Images.StiDesignerWpfImages.Wizards.HighlightComponentAddContentRight().ToImage();
            this.btAddContentNewLine.Content = Images.StiDesignerWpfImages.Wizards.HighlightComponentAddContentNewLine().ToImage();
        }

        /// <summary>
        /// InitializeComponent must run first, because Localize and DoScaling write to buttons it
        /// creates.
        /// </summary>
        public StiHighlightComponentControl()
        {
            this.InitializeComponent();

            this.Localize();
            this.DoScaling();
        }
    }
}
