using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Wizard.Wpf.Services
{
    /// <summary>
    /// The blank form of the new-report page: a report whose only page is an empty form.
    /// </summary>
    public sealed class StiBlankFormWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "BlankForm");

        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Form;
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            var report = new StiReport();
            report.Pages.Clear();
            report.Pages.Add(new StiForm(report));
            return report;
        }
    }
}
