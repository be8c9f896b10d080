/*
 * Provides the standard-report wizard as a toolbox wizard service: CreateReport shows the wizard
 * form as a modal dialog and returns the report it built.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Wizards
{
    [StiServiceCategoryBitmapAttribute(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiToolboxAttribute(true)]
    public class StiStandardWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "StandardReport");

        public override string HelpUrl => StiHelpProvider.Designer.CreatingReportsStandardReportWizard;

        public override System.Drawing.Bitmap Image => Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StandardReport.png");
        #endregion

        public override StiReport CreateReport(StiReport report)
        {
            using (var form = new StiStandardReportWizardForm(report, false))
            {
                // Each link may be null, so a report without a designer still shows the wizard,
                // only without an owner form.
                report?.Designer?.DesignerControl?.AddOwnedForm(form);
                // Any result other than OK yields null, and the using block disposes the form in
                // both cases after CreatedReport has been read.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return form.CreatedReport;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
