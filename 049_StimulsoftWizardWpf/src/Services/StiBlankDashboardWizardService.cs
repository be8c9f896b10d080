/*
 * Offers an empty dashboard in the wizard list without opening any dialog. The properties give the
 * localized caption, the image paths and the Dashboard report type. Run ignores the designer,
 * owner and base report and returns a new dashboard from StiReport.CreateNewDashboard.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiBlankDashboardWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "BlankDashboard");

        public override string ImagePath => "/Stimulsoft.Wizard.Wpf;component/Images/Wizards/BlankDashboard.png";

        public override string ImagePath_x2 => "/Stimulsoft.Wizard.Wpf;component/Images/Wizards/BlankDashboard_x2.png";

        /// <summary>
        /// The WinForms image points at the same double-size picture as ImagePath_x2, not at a
        /// separate file.
        /// </summary>
        public override string ImageWinFormsPath => "/Stimulsoft.Wizard.Wpf;component/Images/Wizards/BlankDashboard_x2.png";

        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Dashboard;

        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            return StiReport.CreateNewDashboard();
        }
    }
}
