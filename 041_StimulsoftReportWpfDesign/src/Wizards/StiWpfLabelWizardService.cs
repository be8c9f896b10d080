/*
 * Provides the label report entry in the designer's wizard list. It opens the label report wizard
 * for the given report, owned by the designer's window when one exists, and returns the report
 * that the wizard produced on confirmation, or null when the dialog is cancelled.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public class StiWpfLabelWizardService : StiWpfWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "LabelReport");
        #endregion

        #region Methods
        public override StiReport CreateReport(StiReport report)
        {
            StiLabelReportWizardWindow wizard = new StiLabelReportWizardWindow(report);
            if (report.Designer != null)
            {
                wizard.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
            }

            var res = wizard.ShowDialog();
            if (res != null && (bool)res)
            {
                // The result is whatever report the wizard built. It is not the report passed in.
                return wizard.CreatedReport;
            }

            return null;
        }
        #endregion
    }
}
