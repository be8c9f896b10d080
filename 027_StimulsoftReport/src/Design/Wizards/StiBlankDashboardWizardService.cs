using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// Registered under the wizard service category so the designer lists it with the other
    /// wizards.
    /// </summary>
    [StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiToolbox(true)]
    public class StiBlankDashboardWizardService : StiWizardService
    {
        #region Properties

        /// <summary>
        /// Gets a name of the reports wizard.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("Wizards", "BlankDashboard");

        /// <summary>
        /// Gets a help URL.
        /// </summary>
        public override string HelpUrl => StiHelpProvider.Designer.CreatingReportsStandardReportWizard;

        /// <summary>
        /// Gets a bitmap of a wizard.
        /// </summary>
        public override Bitmap Image => StiReportDesignImages.Wizard.BlankDashboard(StiImageSize.Bitmap20, false) as Bitmap;
        #endregion

        /// <summary>
        /// The passed report is ignored; a new dashboard is always returned, so data sources in the
        /// current report are not carried over.
        /// </summary>
        public override StiReport CreateReport(StiReport report)
        {
            return StiReport.CreateNewDashboard();
        }
    }
}
