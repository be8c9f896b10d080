/*
 * Supplies the Vehicle Production sample dashboard without a dialog. Run loads a report template
 * embedded in the assembly that defines StiWizardService into a new StiReport and returns it. The
 * designer, owner and base report go unused. The properties give a fixed caption, the image paths
 * and the Dashboard type.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;
using System.Reflection;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiVehicleProductionDashboardWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => "Vehicle Production";

        /// <summary>
        /// When StiScale.Id is anything other than x1, _x2 is appended before .png to pick the
        /// double-size WinForms image.
        /// </summary>
        public override string ImageWinFormsPath => $"Stimulsoft.Wizard.Wpf.Images.Wizards.VehicleProductionDashboardWinForms{((StiScale.Id == SystemScaleID.x1) ? string.Empty : "_x2")}.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/VehicleProductionDashboard.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/VehicleProductionDashboard_x2.png";

        public override StiDesignerWizardReportType ReportType => StiDesignerWizardReportType.Dashboard;
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            // The resource stream stays open only for the using block and is disposed after Load
            // and the return.
            using (var stream = typeof(StiWizardService).Assembly.GetManifestResourceStream("Stimulsoft.Wizard.Wpf.Reports.VehicleProduction.mrt"))
            {
                var report = new StiReport();
                report.Load(stream);

                return report;
            }
        }
    }
}
