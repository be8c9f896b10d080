#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// Carries the number of the page being printed and the printed range.
    /// </summary>
    public class StiPrintPageEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the number of the page being printed (from 1).
        /// </summary>
        public int PageNumber { get; }

        public int FromPage { get; }

        public int ToPage { get; }
        #endregion

        #region this
        public StiPrintPageEventArgs(int pageNumber, int fromPage, int toPage)
        {
            this.PageNumber = pageNumber;
            this.FromPage = fromPage;
            this.ToPage = toPage;
        }
        #endregion
    }
}
