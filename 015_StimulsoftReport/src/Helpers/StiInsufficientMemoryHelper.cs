using System;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Provides helper methods for detecting the current execution environment.
    /// </summary>
    public static class StiInsufficientMemoryHelper
    {
        #region Fields

        /// <summary>
        /// Detection runs once per process and the result is cached, since it walks every running
        /// process.
        /// </summary>
        private static readonly Lazy<bool> isExtendedDiagnosticsMode = new(DetectOnce);

        #endregion

        #region Properties

        /// <summary>
        /// Returns true if extended diagnostics mode is active: when the process is running under a debugger,
        /// or its parent process is a known IDE / designer host (Visual Studio, JetBrains Rider, Blend,
        /// WPF designer, MSBuild, MAUI toolkit, Uno Platform, Avalonia).
        /// Otherwise false.
        /// </summary>
        public static bool IsExtendedDiagnosticsMode => isExtendedDiagnosticsMode.Value;

        /// <summary>
        /// Gets a description of the current execution environment.
        /// </summary>
        public static string Environment =>
            IsExtendedDiagnosticsMode ?
                "Run from IDE" : "Run from Published";

        #endregion

        #region Methods

        private static bool DetectOnce()
        {
            // 1) Attached CLR debugger (Visual Studio, Rider debugger, windbg, etc.)
            if (System.Diagnostics.Debugger.IsAttached)
                return true;

            // 2) Check parent process
            var parent = StiParentProcessUtilities.GetParentProcess();
            // Without a debugger and without a readable parent, the mode is off.
            if (parent == null)
                return false;

            // 2.1) Check the process name
            var path = StiParentProcessUtilities.TryGetProcessPath(parent);
            if (string.IsNullOrEmpty(path))
                return false;

            // Lower-cased so the comparison below is case-insensitive, for example "DevEnv.EXE"
            // matches "devenv.exe".
            var exe = System.IO.Path.GetFileName(path).ToLowerInvariant();

            // Any parent name not in this list means a published run.
            if (exe != "devenv.exe" &&        // Visual Studio
                exe != "devenv.com" &&
                exe != "vshost.exe" &&
                exe != "vshost32.exe" &&
                exe != "vshost64.exe" &&
                exe != "rider64.exe" &&       // JetBrains Rider
                exe != "rider32.exe" &&
                exe != "rider.exe" &&
                exe != "blend.exe" &&         // Microsoft Blend
                exe != "xdesproc.exe" &&
                exe != "msbuild.exe" &&
                exe != "xbapviewer.exe" &&
                exe != "presentationhost.exe" &&
                exe != "xharness.exe" &&
                exe != "mauipreviewer.exe" && // MAUI Toolkit
                exe != "mauidesigntool.exe" &&// MAUI Toolkit
                exe != "uno.platform.designer.exe" && // Uno Platform
                exe != "avalonia.designer.host.exe" && // Avalonia
                exe != "vstudio.exe" &&       // Visual Studio
                exe != "wdexpress.exe")       // Visual Studio
                return false;

            return true;
        }

        #endregion
    }
}
