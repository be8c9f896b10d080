/*
 * A new-report wizard control tied to a WinForms owner and an IntPtr. Flags mark a report made
 * from the data wizard or a blank report, and events announce a created report and a changed path.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Base.Wizards
{
    public delegate void StiCreatedReportEventHandler(object sender, StiCreatedReportEventArgs e);

    public interface IStiNewReportWizardControl
    {
        IntPtr IntPtr { get; set; }

        Form FormOwner { get; set; }

        bool IsCreatedReportFromDataWizard { get; set; }

        bool IsBlankReport { get; set; }

        event StiCreatedReportEventHandler ReportCreated;

        event EventHandler ReportPathChanged;

        void InitShow();

        Task RunStoreReport(string storeReportKey);
    }
}
