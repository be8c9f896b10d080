/*
 * Adds a master-detail entry to the designer's wizard list, with its own localized name, help link
 * and image. CreateReport reuses the standard report wizard form in master-detail mode, shows it
 * modally for the calling report and returns the form's result only on OK.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Wizards
{
    [StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiToolbox(true)]
    public class StiMasterDetailWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "MasterDetailReport");


        public override string HelpUrl => StiHelpProvider.Designer.CreatingReportsMasterDetailWizard;


        public override Bitmap Image => StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.MasterDetailReport.png");
        #endregion

        #region Methods
        /// <summary>
        /// Creates a report by the specified wizard.
        /// </summary>
        /// <param name="report">Current report which calls a wizard.</param>
        /// <returns>Return created report or null if the wizard was not confirmed.</returns>
        public override StiReport CreateReport(StiReport report)
        {
            // The isMasterDetail argument switches the standard wizard form into its master-detail
            // variant, and the using block disposes the form once the dialog closes.
            using (var wizard = new StiStandardReportWizardForm(report, isMasterDetail: true))
            {
                // A report without a designer or designer control still shows the dialog, just
                // without an owner window.
                report?.Designer?.DesignerControl?.AddOwnedForm(wizard);

                return wizard.ShowDialog() == DialogResult.OK ? wizard.CreatedReport : null;
            }
        }
        #endregion
    }
}
