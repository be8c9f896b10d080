#region Using
using System.Collections.Generic;
#endregion Using

namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The choices of the publish dialog that a builder follows when it writes the application.
    /// </summary>
    public class StiBuilderOptions
    {
        #region Properties.Report
        /// <summary>
        /// What the application does with the report: show, design or export it.
        /// </summary>
        public StiReportActionType ReportAction { get; set; } = StiReportActionType.Show;

        /// <summary>
        /// Where the application loads the report from.
        /// </summary>
        public StiReportSourceType LoadReportSource { get; set; } = StiReportSourceType.File;

        /// <summary>
        /// The format of the export action.
        /// </summary>
        public StiExportFormat ExportFormat { get; set; } = StiExportFormat.Pdf;

        /// <summary>
        /// The export action creates an export settings object of the format.
        /// </summary>
        public bool ChangeExportSettings { get; set; }
        #endregion

        #region Properties.Viewer
        public bool FullScreenViewer { get; set; }

        public bool IncludeLicenseKey { get; set; }

        public bool IncludeLocalization { get; set; }

        /// <summary>
        /// The viewer picks the localization of the browser; no localization file is named.
        /// </summary>
        public bool AutoLocalization { get; set; }

        /// <summary>
        /// The name of the localization file, without extension.
        /// </summary>
        public string Localization { get; set; }

        public bool IncludeUITheme { get; set; }

        public string ThemeStyle { get; set; }

        public string ThemeBackground { get; set; }

        /// <summary>
        /// A standalone application carries the product's libraries.
        /// </summary>
        public bool IncludeStandaloneLibs { get; set; }
        #endregion

        #region Properties.Data
        public List<StiReportConnection> Connections { get; set; } = new List<StiReportConnection>();

        public List<StiReportParameter> Parameters { get; set; } = new List<StiReportParameter>();
        #endregion
    }
}
