/*
 * Provides the master-detail wizard entry with a localized name and an icon. Invoking it opens a
 * modal master-detail wizard window owned by the designer's root window. The window receives the
 * current report and the designer, and its CreatedReport becomes the designer's report after a
 * successful close.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Native;
using Stimulsoft.Report.Wpf;
using ObtaFen.Wizards;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Services
{
    public sealed class StiMasterDetailReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "MasterDetailReport");
        #endregion

        #region Methods
        public override System.Windows.Controls.Image GetIcon()
        {
            return StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.MasterDetailReport());
        }
        #endregion        

        public override StiDesignerWizardServiceType ServiceType => StiDesignerWizardServiceType.MasterDetail;

        public override void InvokeWizard(StiDesignerControl designerControl)
        {
            // The wizard program's window builds a new report from the designer's dictionary; OK gives it to the
            // designer.
            var lwwWindow = new Stimulsoft.Wizard.Wpf.Wizards.StandardReport.StiMasterDetailReportWizardWindow(designerControl.Report, designerControl);
            lwwWindow.Owner = designerControl.Parameters.GetRootWindow();
            // A cancelled dialog, or OK with a null CreatedReport, leaves the designer's report
            // unchanged.
            if (lwwWindow.ShowDialog() == true && lwwWindow.CreatedReport != null)
                designerControl.Report = lwwWindow.CreatedReport;
        }
    }
}
