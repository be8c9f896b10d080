/*
 * Run shows StiPurchaseOrderWizardWindow as a modal dialog over the given owner and returns its
 * ResultReport when the user finishes, or null when the dialog ends without a true result. The
 * name is fixed text, and the images reuse the master-detail icons.
 */
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.PurchaseOrder;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;
using Stimulsoft.Wizard.Wpf.Wizards.Invoice;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiPurchaseOrderWizardService : StiWizardService
    {
        public override string ServiceName => "Purchase Order";
        public override string ImagePath => "/ObtaFen;component/Images/Wizards/MasterDetailReport.png";
        public override string ImagePath_x2 => "/ObtaFen;component/Images/Wizards/MasterDetailReport_x2.png";

        public override StiReport Run(Window owner)
        {
            var window = new StiPurchaseOrderWizardWindow { Owner = owner };
            if (window.ShowDialog() != true)
                return null;

            return window.ResultReport;
        }
    }
}
