/*
 * Provides the master-detail report entry in the designer's wizard list. It opens the
 * master-detail wizard with the report and the designer control, which may be null, and returns
 * the wizard's created report only when the dialog is confirmed.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public class StiWpfMasterDetailWizardService : StiWpfWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "MasterDetailReport");
        #endregion

        #region Methods
        public override StiReport CreateReport(StiReport report)
        {
            // No owner window is set here, so the dialog is unowned.
            StiMasterDetailReportWizardWindow wizard = new StiMasterDetailReportWizardWindow(report, report.Designer?.DesignerControl);

            var res = wizard.ShowDialog();
            if (res != null && (bool)res)
            {
                return wizard.CreatedReport;
            }

            return null;
        }
        #endregion
    }
}
