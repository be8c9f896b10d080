using System;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Carries the exported report together with the settings used for the export. Both are fixed
    /// at construction and read-only, so handlers can inspect them but not replace them.
    /// </summary>
    public class StiExportDataEventArgs : EventArgs
    {
        private StiReport report;
        /// <summary>
        /// Gets a report that was exported.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return report;
            }
        }

        private StiExportSettings settings;
        /// <summary>
        /// Gets export settings.
        /// </summary>
        public StiExportSettings Settings
        {
            get
            {
                return settings; 
            }
        }

        /// <summary>
        /// Creates a new instance of the StiExportDataEventArgs class.
        /// </summary>
        /// <param name="report">Exported report.</param>
        /// <param name="settings">Export settings.</param>
        public StiExportDataEventArgs(StiReport report, StiExportSettings settings)
        {
            this.report = report;
            this.settings = settings;
        }
    }
}
