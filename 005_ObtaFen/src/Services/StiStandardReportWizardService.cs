/*
 * Provides the standard-report wizard entry with a localized name and an icon. Invoking it shows a
 * modal standard-report wizard window over the designer's root window, seeded with the current
 * report and the designer. Only a true dialog result together with a non-null CreatedReport
 * replaces the designer's report.
 */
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

        public override StiDesignerWizardServiceType ServiceType => StiDesignerWizardServiceType.Standard;

        public override void InvokeWizard(StiDesignerControl designerControl)
        {
            // The wizard program's window builds a new report from the designer's dictionary; OK gives it to the
            // designer.
            var swwWindow = new Stimulsoft.Wizard.Wpf.Wizards.StandardReport.StiStandardReportWizardWindow(designerControl.Report, designerControl);
            // Ownership must be set before ShowDialog, since it cannot be changed once the dialog
            // is open.
            swwWindow.Owner = designerControl.Parameters.GetRootWindow();
            if (swwWindow.ShowDialog() == true && swwWindow.CreatedReport != null)
                designerControl.Report = swwWindow.CreatedReport;
        }
    }
}
