/*
 * Two wizard services that each give a display name and image resource paths and, from Run, open a
 * modal wizard window owned by the caller. A report comes back only when the dialog closes with a
 * true result; otherwise Run returns null.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.Invoice;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;
using System.Windows;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiMasterDetailWizardService : StiWizardService
    {
        public override string ServiceName => StiLocalization.Get("Wizards", "MasterDetailReport");
        public override string ImagePath => "/ObtaFen;component/Images/Wizards/MasterDetailReport.png";
        public override string ImagePath_x2 => "/ObtaFen;component/Images/Wizards/MasterDetailReport_x2.png";

        public override StiReport Run(Window owner)
        {
            var window = new StiMasterDetailReportWizardWindow { Owner = owner };
            // ShowDialog returns a nullable bool, so both false and null count as a cancelled
            // wizard here.
            if (window.ShowDialog() != true)
                return null;

            return window.CreatedReport;
        }
    }


    public sealed class StiInvoiceWizardService : StiWizardService
    {
        /// <summary>
        /// Unlike the master-detail service, the name is fixed text rather than a localized lookup,
        /// and the images reuse the master-detail icons.
        /// </summary>
        public override string ServiceName => "Invoice";
        public override string ImagePath => "/ObtaFen;component/Images/Wizards/MasterDetailReport.png";
        public override string ImagePath_x2 => "/ObtaFen;component/Images/Wizards/MasterDetailReport_x2.png";

        public override StiReport Run(Window owner)
        {
            var window = new StiInvoiceWizardWindow { Owner = owner };
            if (window.ShowDialog() != true)
                return null;

            return window.ResultReport;
        }
    }
}
