/*
 * Runs the master-detail wizard as a modal dialog. Run gives StiMasterDetailReportWizardWindow the
 * base report, or null when the argument is not an StiReport, along with the designer. After the
 * owner is attached, CreatedReport is returned when ShowDialog yields true. Any other dialog
 * result produces null.
 */
using System;
using System.Windows.Interop;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiMasterDetailReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Wizards", "MasterDetailReport");

        public override string ImageWinFormsPath => "Stimulsoft.Wizard.Wpf.Images.Wizards.MasterDetailReportWinForms.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/MasterDetailReport.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/MasterDetailReport_x2.png";
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            var wizard = new StiMasterDetailReportWizardWindow(baseReport as StiReport, designer);

            // A WPF Window becomes the owner directly, and a native IntPtr handle is attached
            // through WindowInteropHelper. Other owner values leave the dialog without an owner.
            if (owner is System.Windows.Window)
                wizard.Owner = (System.Windows.Window)owner;
            else if (owner is IntPtr)
            {
                var helper = new WindowInteropHelper(wizard);
                helper.Owner = (IntPtr)(object)owner;
            }

            if (wizard.ShowDialog() == true)
            {
                return wizard.CreatedReport;
            }

            return null;
        }
    }
}
