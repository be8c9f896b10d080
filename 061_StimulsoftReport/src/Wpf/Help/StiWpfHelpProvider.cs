namespace Stimulsoft.Report.Wpf.Help {
    using Stimulsoft.Base;

    public static class StiWpfHelpProvider {
        #region Methods
        public static void ShowHelpViewer(string url) {
            try {
                if (!string.IsNullOrEmpty(url) && !url.EndsWithInvariant("?toc=0"))
                    url += "?toc=0";

                // Only null falls back to "user-manual/". An empty string passes through unchanged
                // and gets no "?toc=0".
                string helpUrl = url ?? "user-manual/";

                StiWpfHelpViewerWindow.Show(helpUrl);
            }
            catch (System.Exception e) {
                StiWpfExceptionProvider.Show(e, null, false);
            }
        }

        /// <summary>
        /// Opens the help topic in the browser of the system, at the engine's help address (StiHelpProvider).
        /// </summary>
        public static void ShowHelpInBrowser(string url) {
            Stimulsoft.Report.Help.StiHelpProvider.ShowHelpInBrowser(url);
        }
        #endregion
    }
}
