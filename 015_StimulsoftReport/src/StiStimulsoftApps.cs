namespace Stimulsoft.Report
{
    /// <summary>
    /// Which program of the suite is running: the designer started from the desktop package
    /// ("-rundesktop", set by the designer's start) or the full suite. The accounts windows name the
    /// program and its installer file by it.
    /// </summary>
    public static class StiStimulsoftApps
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether the designer was started with "-rundesktop".
        /// </summary>
        public static bool IsDesignerRunFromDesktop { get; set; }

        /// <summary>
        /// Gets whether the running program is the desktop designer.
        /// </summary>
        public static bool IsDesktopApp => IsDesignerRunFromDesktop;

        /// <summary>
        /// Gets the name of the running program, as the update windows show it.
        /// </summary>
        public static string StimulsoftCurrentAppName => IsDesktopApp ? "Stimulsoft Designer" : "Stimulsoft Ultimate";

        /// <summary>
        /// Gets the first part of the file name of the program's installer ("&lt;file&gt;-&lt;version&gt;.exe").
        /// </summary>
        public static string StimulsoftCurrentAppFile => IsDesktopApp ? "Stimulsoft-Designer" : "Stimulsoft-Ultimate";
        #endregion
    }
}
