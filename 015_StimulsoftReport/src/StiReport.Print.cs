using Stimulsoft.Report.Print;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Printing of the rendered pages through the framework's PrintDocument.
    /// </summary>
    public partial class StiReport
    {
        #region Methods.Print
        /// <summary>
        /// Prints the report; the print dialog is shown when the printer settings of the report ask
        /// for it. A report not yet rendered is rendered first.
        /// </summary>
        public void Print()
        {
            Print(PrinterSettings.ShowDialog);
        }

        /// <summary>
        /// Prints the report, with or without the print dialog. A report not yet rendered is
        /// rendered first.
        /// </summary>
        public void Print(bool showPrintDialog)
        {
            new StiPrintProvider().Print(this, showPrintDialog);
        }
        #endregion
    }
}
