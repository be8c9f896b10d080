/*
 * Provides the blank-dashboard wizard entry with a localized name and an icon, and reports itself
 * as a dashboard-type service. When invoked, it replaces the designer's current report with a new
 * empty dashboard.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using ObtaFen.Images;
using ObtaFen.Native;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System.Windows.Controls;


namespace ObtaFen.Services
{
    public class StiBlankDashboardWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "BlankDashboard");
        #endregion

        #region Methods
        public override System.Windows.Controls.Image GetIcon()
        {
            return StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.BlankDashboard());
        }
        #endregion        

        public override StiDesignerWizardServiceType ServiceType => StiDesignerWizardServiceType.BlankDashboard;

        /// <summary>
        /// Overrides the base default of Report so callers can tell that this wizard produces a
        /// dashboard.
        /// </summary>
        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Dashboard;

        public override void InvokeWizard(StiDesignerControl designerControl)
        {
            designerControl.Report = StiReport.CreateNewDashboard();
        }
    }
}
