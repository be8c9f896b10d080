/*
 * Declares the WPF print entry point, which takes a page range, a copy count and a printer name.
 */
namespace Stimulsoft.Report.Print
{

    public interface IStiWpfPrintProvider
    {
        void Print(object printTicketObject, bool showPrintDialog, int fromPage, int toPage, int copies, string printerName);
    }
}
