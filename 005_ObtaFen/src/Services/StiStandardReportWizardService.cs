using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Native;
using Stimulsoft.Report.Wpf;
using ObtaFen.Wizards;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Services
{
    public sealed class StiStandardReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "StandardReport");
        #endregion

        #region Methods
        public override System.Windows.Controls.Image GetIcon()
        {
            return StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.StandardReport());
        }
        #endregion        

        public override StiDesignerWizardServiceType ServiceType => StiDesignerWizardServiceType.StandardReport;

        public override void InvokeWizard(StiDesignerControl designerControl)
        {
            // The wizard window receives the designer control; any report it builds is applied by
            // the window, not here.
            var swwWindow = new StiStandardReportWizardWindow(designerControl);
            // Owned by the designer's root window; ShowDialog blocks until the wizard closes.
            swwWindow.Owner = designerControl.Parameters.GetRootWindow();
            swwWindow.ShowDialog();
        }
    }
}
