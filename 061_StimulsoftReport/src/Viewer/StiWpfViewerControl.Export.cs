using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The export of the shown document, which the save and send-by-e-mail menus of every format
    /// run: the document goes through the engine's export service of the format, with its default
    /// settings, to the file that the user picks, or to a file in the temp folder that goes to the
    /// e-mail program.
    /// </summary>
    public partial class StiWpfViewerControl
    {
        #region Methods.Export
        /// <summary>
        /// Exports the shown document with the service; sendEMail sends the file by e-mail instead of
        /// asking where to save it.
        /// </summary>
        public void SaveDocument(StiExportService service, bool sendEMail)
        {
            var report = CurrentReport;
            if (report == null || service == null)
                return;

            var name = GetDocumentFileName(report);
            string fileName;
            if (sendEMail)
            {
                fileName = Path.Combine(Path.GetTempPath(), name + "." + service.DefaultExtension.TrimStart('.'));
            }
            else
            {
                var dialog = new SaveFileDialog
                {
                    Filter = service.GetFilter(),
                    FileName = name
                };
                if (dialog.ShowDialog(StiWindowHelper.FindWindow(this)) != true)
                    return;

                fileName = dialog.FileName;
            }

            if (!ExportDocument(service, fileName))
                return;

            if (sendEMail)
            {
                var alias = string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportName : report.ReportAlias;
                MAPI.SendEMail(alias, report.ReportDescription, fileName);
            }
        }

        /// <summary>
        /// Exports the shown document to the file with the service and its default settings; false
        /// when the export failed (the error is shown).
        /// </summary>
        public bool ExportDocument(StiExportService service, string fileName)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    service.ExportTo(CurrentReport, stream, null);

                return true;
            }
            catch (Exception ex)
            {
                Wpf.StiWpfExceptionProvider.Show(ex, StiWindowHelper.FindWindow(this));
                return false;
            }
        }

        /// <summary>
        /// The name of the file of the document: the loaded file's name, else the report's alias or
        /// name, without the characters that a file name cannot hold.
        /// </summary>
        private string GetDocumentFileName(StiReport report)
        {
            var name = !string.IsNullOrEmpty(LoadedReportFileName)
                ? Path.GetFileNameWithoutExtension(LoadedReportFileName)
                : (string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportName : report.ReportAlias);

            if (string.IsNullOrWhiteSpace(name))
                name = "Report";

            var invalid = Path.GetInvalidFileNameChars();
            return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
        #endregion

        #region Properties.Document
        /// <summary>
        /// Gets or sets the file from which the shown document was loaded; null when it was not
        /// loaded from a file.
        /// </summary>
        public string LoadedReportFileName { get; set; }
        #endregion
    }
}
