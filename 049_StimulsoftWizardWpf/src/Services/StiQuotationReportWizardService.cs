/*
 * Runs the quotation wizard in a modal window built on one fixed embedded template. Run opens
 * StiInvoiceWizardWindow with that template name, the base report and the designer, then attaches
 * the owner. It returns the window's ResultReport only when ShowDialog returns true, and null
 * otherwise.
 */
using System;
using System.Windows.Interop;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.Invoice;

namespace Stimulsoft.Wizard.Wpf.Services
{
    public sealed class StiQuotationReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => "Quotation";

        public override string ImageWinFormsPath => "Stimulsoft.Wizard.Wpf.Images.Wizards.QuotationWinForms.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/Quotation.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/Quotation_x2.png";
        #endregion

        public override object Run(object designer, object owner, object baseReport)
        {
            // StiInvoiceWizardWindow takes a single template name, so this wizard has no template
            // list and no filter. A base report that is not an StiReport becomes null.
            var wizard = new StiInvoiceWizardWindow("Stimulsoft.Wizard.Wpf.Wizards.Reports.Quotation.Quotation.mrt", baseReport as StiReport, designer);

            // A WPF Window is set as owner directly, and a native handle is attached through
            // WindowInteropHelper. Any other value leaves the dialog unowned.
            if (owner is System.Windows.Window)
                wizard.Owner = (System.Windows.Window)owner;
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
