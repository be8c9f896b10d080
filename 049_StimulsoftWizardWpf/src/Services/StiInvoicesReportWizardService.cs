/*
 * Lets the user pick and fill in one of several invoice templates in a modal window. Run builds
 * the list of embedded template names and narrows it by FilterReport when that is set. It hands
 * the list, the base report and the designer to StiInvoicesWizardWindow, then attaches the owner.
 * It returns the window's ResultReport only when ShowDialog returns true, and otherwise null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.Invoice;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiInvoicesReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => "Invoice";

        public override string ImageWinFormsPath => "Stimulsoft.Wizard.Wpf.Images.Wizards.InvoiceWinForms.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/Invoice.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/Invoice_x2.png";
        #endregion

        /// <summary>
        /// When set, only template names that contain this value followed by .mrt are kept. A null
        /// or empty value keeps all six names.
        /// </summary>
        public string FilterReport { get; set; }

        public override object Run(object designer, object owner, object baseReport)
        {
            var names = new string[]
            {
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.Invoice.mrt"), 
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.SalesInvoice.mrt"), 
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.ServiceInvoice.mrt"), 
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.BillingStatement.mrt"), 
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.BusinessInvoice.mrt"), 
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.RecurringInvoice.mrt"), 
            };

            if (!string.IsNullOrEmpty(FilterReport))
            {
                // The match has no leading dot. A filter of Invoice therefore keeps Invoice.mrt,
                // SalesInvoice.mrt, ServiceInvoice.mrt, BusinessInvoice.mrt and
                // RecurringInvoice.mrt. A filter that matches nothing passes an empty array to the
                // window.
                names = names.Where(x => x.Contains($"{this.FilterReport}.mrt")).ToArray();
            }

            // A baseReport that is not an StiReport reaches the window as null.
            var wizard = new StiInvoicesWizardWindow(names, baseReport as StiReport, designer);

            if (owner is Window)
                wizard.Owner = (Window)owner;
            else if (owner is IntPtr)
            {
                var helper = new WindowInteropHelper(wizard);
                helper.Owner = (IntPtr)(object)owner;
            }

            if (wizard.ShowDialog() == true)
            {
                return wizard.ResultReport;
            }

            return null;
        }
    }
}
