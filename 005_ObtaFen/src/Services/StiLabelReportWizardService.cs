using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Native;
using Stimulsoft.Report.Wpf;
using ObtaFen.Wizards;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Services
{
    public sealed class StiLabelReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "LabelReport");
        #endregion

        #region Methods
        public override System.Windows.Controls.Image GetIcon()
        {
            return StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.LabelReport());
        }
        #endregion        

        public override StiDesignerWizardServiceType ServiceType => StiDesignerWizardServiceType.LabelReport;

        public override void InvokeWizard(StiDesignerControl designerControl)
        {
            // The wizard window receives the designer control; any report it builds is applied by
            // the window, not here.
            var lwwWindow = new StiLabelReportWizardWindow(designerControl);
            // Owned by the designer's root window; ShowDialog blocks until the wizard closes.
            lwwWindow.Owner = designerControl.Parameters.GetRootWindow();
            lwwWindow.ShowDialog();
        }
    }
}
