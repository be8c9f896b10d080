using System.Diagnostics;

namespace Stimulsoft.Report.Help
{
    /// <summary>
    /// The topics of the online help and the way they are opened. The address of the help is a
    /// setting (HelpUrl): without it no help page is opened.
    /// </summary>
    public static partial class StiHelpProvider
    {
        #region Properties
        /// <summary>
        /// Gets or sets the address of the online help that the topics are relative to.
        /// </summary>
        public static string HelpUrl { get; set; } = string.Empty;

        /// <summary>The start page of the user manual (the help menu's introduction).</summary>
        public static string Introduction => "user-manual/index.html";
        #endregion

        #region Methods
        /// <summary>
        /// Opens the help topic in the browser of the system.
        /// </summary>
        public static void ShowHelpInBrowser(string topic)
        {
            if (string.IsNullOrEmpty(HelpUrl) || string.IsNullOrEmpty(topic)) return;

            Process.Start(new ProcessStartInfo(HelpUrl.TrimEnd('/') + "/" + topic.TrimStart('/')) { UseShellExecute = true });
        }

        /// <summary>
        /// Opens the help topic that a window's help button names; the help is read in the browser of the system.
        /// </summary>
        public static void ShowHelpViewer(string topic)
        {
            ShowHelpInBrowser(topic);
        }
        #endregion

        /// <summary>
        /// The topics of the viewer.
        /// </summary>
        public static partial class Viewer
        {
            public static string ViewerControl => "user-manual/viewer.htm";

            public static string ToolBar => "user-manual/viewing_reports_basic_toolbar_of_report_viewer.htm";

            public static string ExportsPowerPoint => "user-manual/viewer_exports_powerpoint.htm";
        }
    }
}
