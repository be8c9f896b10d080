/*
 * Sets up a wizard panel whose four buttons offer ways to place content: replace it, add it on the
 * left, add it on the right or add it on a new line. Outside design mode the constructor converts
 * designer images into WPF image content for those buttons, then localizes the Close caption. Both
 * steps use elements created by InitializeComponent, so they must run after it.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    internal sealed partial class StiHighlightComponentControl : UserControl
    {
        public StiHighlightComponentControl()
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.DoScaling();
            this.Localize();
        }


        #region Methods
        public void Localize()
        {
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Close");
        }

        private void DoScaling()
        {
            // Each image is converted to WPF content with ToImage before it is assigned to a
            // button.
            this.buttonReplaceContent.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.HighlightComponentReplaceContent());
            this.buttonAddContentLeft.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.HighlightComponentAddContentLeft());
            this.buttonAddContentRight.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.HighlightComponentAddContentRight());
            this.buttonAddContentNewLine.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.HighlightComponentAddContentNewLine());
        }
        #endregion
    }
}
