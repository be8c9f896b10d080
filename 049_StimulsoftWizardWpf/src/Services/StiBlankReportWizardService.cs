/*
 * Offers a blank report in the wizard list. The localized caption, the images and the Report type
 * describe the entry. Run shows no window and ignores all three arguments; it returns a newly
 * constructed, empty StiReport.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiBlankReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "BlankReport");

        public override string ImagePath => "/Stimulsoft.Wizard.Wpf;component/Images/Wizards/BlankReport.png";

        public override string ImagePath_x2 => "/Stimulsoft.Wizard.Wpf;component/Images/Wizards/BlankReport_x2.png";

        /// <summary>
        /// The WinForms path reuses the _x2 image that ImagePath_x2 also returns.
        /// </summary>
        public override string ImageWinFormsPath => "/Stimulsoft.Wizard.Wpf;component/Images/Wizards/BlankReport_x2.png";

        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Report;

        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            var report = new StiReport();
            return report;
        }
    }
}
