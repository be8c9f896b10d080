/*
 * Returns the Traffic Analytics sample dashboard directly. Run reads an embedded template from the
 * assembly that defines StiWizardService, loads it into a new StiReport and returns it without
 * using its arguments. The caption is fixed and unlocalized, and the type is Dashboard.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;
using System.Reflection;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiTrafficAnalyticsDashboardWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => "Traffic Analytics";

        /// <summary>
        /// The WinForms image name has no suffix at scale x1; every other StiScale.Id selects the
        /// _x2 variant.
        /// </summary>
        public override string ImageWinFormsPath => $"Stimulsoft.Wizard.Wpf.Images.Wizards.TrafficAnalyticsDashboardWinForms{((StiScale.Id == SystemScaleID.x1) ? string.Empty : "_x2")}.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/TrafficAnalyticsDashboard.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/TrafficAnalyticsDashboard_x2.png";

        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Dashboard;
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            // The stream is disposed when the using block exits, which is after Load has read it.
            using (var stream = typeof(StiWizardService).Assembly.GetManifestResourceStream("Stimulsoft.Wizard.Wpf.Reports.TrafficAnalytics.mrt"))
            {
                var report = new StiReport();
                report.Load(stream);

                return report;
            }
        }
    }
}
