using Stimulsoft.Base;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Opens an exported file with the program the system gives its kind (the export windows'
    /// "open after export"); a file that was not saved to a local path (null) is not opened.
    /// </summary>
    internal static class StiProcessHelper
    {
        public static void Start(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            StiProcess.Start(path);
        }
    }
}
