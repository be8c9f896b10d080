#region Using directives
using System;
using System.Drawing.Printing;
#endregion

namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// Carries the paper size and paper source for the next printed page; handlers may change
    /// them.
    /// </summary>
    public class StiQueryPageSettingsEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the paper size of the page.
        /// </summary>
        public object PaperSize { get; set; }

        /// <summary>
        /// Gets or sets the paper source of the page.
        /// </summary>
        public PaperSource PaperSource { get; set; }

        /// <summary>
        /// Gets the page settings of the printer for the page.
        /// </summary>
        public PageSettings PageSettings { get; }
        #endregion

        #region this
        public StiQueryPageSettingsEventArgs(object paperSize, PaperSource paperSource, PageSettings pageSettings)
        {
            this.PaperSize = paperSize;
            this.PaperSource = paperSource;
            this.PageSettings = pageSettings;
        }
        #endregion
    }
}
