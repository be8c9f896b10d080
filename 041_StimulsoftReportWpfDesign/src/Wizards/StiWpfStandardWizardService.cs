/*
 * Provides the standard report entry in the designer's wizard list. It opens the standard report
 * wizard with the report and its designer control, owned by the designer's window when present,
 * and returns the wizard's created report on confirmation or null otherwise.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public class StiWpfStandardWizardService : StiWpfWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "StandardReport");
        #endregion

        #region Methods
        public override StiReport CreateReport(StiReport report)
        {
            // The null-conditional call passes null as the designer control when no designer is
            // attached.
            StiStandardReportWizardWindow wizard = new StiStandardReportWizardWindow(report, report.Designer?.DesignerControl);
            if (report.Designer != null)
            {
                wizard.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
            }

            var res = wizard.ShowDialog();
            if (res != null && (bool)res)
            {
                // The returned report is the one the wizard produced, not the one passed in.
                return wizard.CreatedReport;
            }

            return null;
        }
        #endregion
    }
}
