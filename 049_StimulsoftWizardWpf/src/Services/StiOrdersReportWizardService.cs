/*
 * Shows the order template picker, a modal window shared with the invoice wizard, and returns the
 * report it produces. Run lists two embedded order templates and narrows them by FilterReport when
 * that is set. It opens StiInvoicesWizardWindow with the base report and designer, and attaches
 * the owner. It returns ResultReport only when ShowDialog returns true, and null otherwise.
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
    public sealed class StiOrdersReportWizardService : StiWizardService
    {
        #region Properties
        public override string ServiceName => "Order";

        public override string ImageWinFormsPath => "Stimulsoft.Wizard.Wpf.Images.Wizards.OrderWinForms.png";

        public override string ImagePath => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/Order.png";

        public override string ImagePath_x2 => "pack://application:,,,/Stimulsoft.Wizard.Wpf;component/Images/Wizards/Order_x2.png";
        #endregion

        /// <summary>
        /// A null or empty value keeps both templates. Any other value keeps only the template
        /// whose file name equals it.
        /// </summary>
        public string FilterReport { get; set; }

        public override object Run(object designer, object owner, object baseReport)
        {
            var names = new string[]
            {
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Order.Order.mrt"),
                ("Stimulsoft.Wizard.Wpf.Wizards.Reports.Order.PurchaseOrder.mrt"),
            };

            if (!string.IsNullOrEmpty(this.FilterReport))
            {
                // The leading dot anchors the match to the whole file name. Order matches only
                // Order.mrt, not PurchaseOrder.mrt, and PurchaseOrder matches only its own
                // template.
                names = names.Where(x => x.Contains($".{this.FilterReport}.mrt")).ToArray();
            }

            // The invoice selection window is reused here with the order template list. A
            // baseReport that is not an StiReport arrives as null.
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
