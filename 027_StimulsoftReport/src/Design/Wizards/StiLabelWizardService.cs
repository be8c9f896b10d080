/*
 * Adds a label-report entry to the designer's wizard list, identified by a localized name, a help
 * link and a toolbar image. CreateReport opens a modal label wizard for the calling report and
 * returns what the form built only when the dialog ends with OK.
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
    public class StiLabelWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "LabelReport");


        public override string HelpUrl => StiHelpProvider.Designer.CreatingReportsLabelReportWizard;


        public override Bitmap Image => StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.LabelReport.png");
        #endregion

        #region Methods
        /// <summary>
        /// Creates a report by the specified wizard.
        /// </summary>
        /// <param name="report">Current report which calls a wizard.</param>
        /// <returns>Return created report or null if the wizard was not confirmed.</returns>
        public override StiReport CreateReport(StiReport report)
        {
            using (var wizard = new StiLabelReportWizardForm(report))
            {
                // If there is no report, designer or designer control, the null-conditional chain
                // stops without error and the dialog opens without an owner window.
                report?.Designer?.DesignerControl?.AddOwnedForm(wizard);
                // CreatedReport is read here, inside the using block, so the value is taken before
                // the form is disposed.
                return wizard.ShowDialog() == DialogResult.OK ? wizard.CreatedReport : null;
            }
        }
        #endregion
    }
}
