using System.IO;

namespace Stimulsoft.Report.Export.SL
{
    /// <summary>
    /// The file an export writes to: the system's save-file dialog with the service's filter and extension.
    /// </summary>
    public static class StiExportServiceHelper
    {
        /// <summary>
        /// The stream of the file chosen in the save-file dialog; null when the dialog is cancelled.
        /// </summary>
        public static Stream GetFileStream(this StiExportService service)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = service.GetFilter(), DefaultExt = service.DefaultExtension };
            return dialog.ShowDialog() == true ? dialog.OpenFile() : null;
        }
    }
}
