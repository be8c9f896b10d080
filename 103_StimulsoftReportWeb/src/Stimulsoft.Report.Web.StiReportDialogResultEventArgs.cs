using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Carries the dialog result for a report. It is fixed at construction and cannot be changed by
    /// handlers after the event is raised.
    /// </summary>
    public class StiReportDialogResultEventArgs : EventArgs
    {
        private DialogResult result;
        /// <summary>
        /// Gets report design result.
        /// </summary>
        public DialogResult Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// Creates a new instance of the StiReportDialogResultEventArgs class.
        /// </summary>
        /// <param name="result">Dialog result.</param>
        public StiReportDialogResultEventArgs(DialogResult result)
        {
            this.result = result;
        }
    }
}
