using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Export.Wpf;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The export of the shown document, which the save and send-by-e-mail menus of every format
    /// run: the setup window of the format asks its settings (PDF, XPS, PowerPoint, RTF, text, Word,
    /// Excel, Excel XML, ODT, ODS, SYLK and DIF, the images; the other formats take the service's
    /// defaults), then the document goes through the
    /// engine's export service of the format to the file that the user picks, or to a file in the
    /// temp folder that goes to the e-mail program.
    /// </summary>
    public partial class StiWpfViewerControl
    {
        #region Handlers.Export
        /// <summary>
        /// A format item of an export menu built by StiExportMenuHelper (its Tag is the format's export
        /// service): saves the document in that format.
        /// </summary>
        internal void ItemExport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveDocument((sender as System.Windows.FrameworkElement)?.Tag as StiExportService, false);
        }

        /// <summary>
        /// A format item of a send-by-e-mail menu built by StiExportMenuHelper: sends the document in
        /// that format.
        /// </summary>
        internal void ItemSendEMail_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveDocument((sender as System.Windows.FrameworkElement)?.Tag as StiExportService, true);
        }
        #endregion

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

            StiExportSettings settings;
            if (!TryGetExportSettings(service, out settings))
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

            if (!ExportDocument(service, fileName, settings))
                return;

            if (sendEMail)
            {
                var alias = string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportName : report.ReportAlias;
                MAPI.SendEMail(alias, report.ReportDescription, fileName);
            }
        }

        /// <summary>
        /// Shows the setup window of the service's format over the viewer and gives the settings
        /// chosen; null settings (the service's defaults) for a format that has no setup window here;
        /// false when the window is cancelled.
        /// </summary>
        private bool TryGetExportSettings(StiExportService service, out StiExportSettings settings)
        {
            settings = null;
            System.Windows.Window form;
            Func<StiExportSettings> read;
            var currentPage = Math.Max(0, CurrentPrintPage);

            if (service is StiPdfExportService)
            {
                var pdfForm = new StiPdfExportSetupForm { CurrentPage = currentPage };
                form = pdfForm;
                read = () => pdfForm.pdfExportSetupControl.GetExportSettings();
            }
            else if (service is StiXpsExportService || service is StiPowerPointExportService)
            {
                var pptForm = new StiPptExportSetupForm { CurrentPage = currentPage };
                pptForm.ExportFormat = service is StiXpsExportService ? StiExportFormat.Xps : StiExportFormat.Ppt2007;
                form = pptForm;
                read = () => pptForm.xpsExportSetupControl.GetExportSettings();
            }
            else if (service is StiRtfExportService)
            {
                var rtfForm = new StiRtfExportSetupForm { CurrentPage = currentPage };
                form = rtfForm;
                read = () => rtfForm.rtfExportSetupControl.GetExportSettings();
            }
            else if (service is StiTxtExportService)
            {
                var txtForm = new StiTxtExportSetupForm { CurrentPage = currentPage };
                form = txtForm;
                read = () => txtForm.txtExportSetupControl.GetExportSettings();
            }
            else if (service is StiWordExportService)
            {
                var wordForm = new StiWordExportSetupForm { CurrentPage = currentPage };
                form = wordForm;
                read = () => wordForm.wordExportSetupControl.GetExportSettings();
            }
            else if (service is StiOdtExportService)
            {
                var odtForm = new StiOdtExportSetupForm { CurrentPage = currentPage };
                form = odtForm;
                read = () => odtForm.odtExportSetupControl.GetExportSettings();
            }
            else if (service is StiExcelXmlExportService)
            {
                var excelXmlForm = new StiExcelXmlExportSetupForm { CurrentPage = currentPage };
                form = excelXmlForm;
                read = () => new StiExcelXmlExportSettings { PageRange = excelXmlForm.PagesRange };
            }
            else if (service is StiExcelExportService)
            {
                var excelForm = new StiExcelExportSetupForm { CurrentPage = currentPage };
                form = excelForm;
                read = () =>
                {
                    var excelSettings = service is StiExcel2007ExportService ? new StiExcel2007ExportSettings() : new StiExcelExportSettings();
                    excelSettings.PageRange = excelForm.PagesRange;
                    excelSettings.ExportDataOnly = excelForm.ExportDataOnly;
                    excelSettings.ExportObjectFormatting = excelForm.ExportObjectFormatting;
                    excelSettings.UseOnePageHeaderAndFooter = excelForm.UseOnePageHeaderAndFooter;
                    excelSettings.ExportEachPageToSheet = excelForm.ExportEachPageToSheet;
                    excelSettings.ExportPageBreaks = excelForm.ExportPageBreaks;
                    excelSettings.ImageResolution = excelForm.Resolution;
                    excelSettings.ImageQuality = excelForm.ImageQuality;
                    return excelSettings;
                };
            }
            else if (service is StiSylkExportService || service is StiDifExportService)
            {
                var sylkForm = new StiSylkExportSetupForm { CurrentPage = currentPage };
                form = sylkForm;
                read = () =>
                {
                    var dataSettings = service is StiSylkExportService ? (StiDataExportSettings)new StiSylkExportSettings() : new StiDifExportSettings();
                    dataSettings.PageRange = sylkForm.PagesRange;
                    dataSettings.ExportDataOnly = sylkForm.ExportDataOnly;
                    dataSettings.Encoding = sylkForm.Encoding;
                    dataSettings.UseDefaultSystemEncoding = sylkForm.UseDefaultSystemEncoding;
                    return dataSettings;
                };
            }
            else if (service is StiImageExportService)
            {
                // The image services take the image type from themselves.
                var imageForm = new StiImageExportSetupForm { CurrentPage = currentPage };
                form = imageForm;
                read = () => new StiImageExportSettings
                {
                    PageRange = imageForm.PagesRange,
                    ImageZoom = imageForm.ImageZoom,
                    ImageResolution = imageForm.ImageResolution,
                    ImageFormat = imageForm.ImageFormat,
                    DitheringType = imageForm.MonochromeDitheringType,
                    TiffCompressionScheme = imageForm.TiffCompressionScheme,
                    CutEdges = imageForm.CutEdges,
                    MultipleFiles = imageForm.MultipleFiles
                };
            }
            else if (service is StiOdsExportService)
            {
                var odsForm = new StiOdsExportSetupForm { CurrentPage = currentPage };
                form = odsForm;
                read = () => odsForm.odsExportSetupControl.GetExportSettings();
            }
            else
            {
                return true;
            }

            form.Owner = StiWindowHelper.FindWindow(this);
            if (form.ShowDialog() != true)
                return false;

            settings = read();
            return true;
        }

        /// <summary>
        /// Exports the shown document to the file with the service and the settings (null: its
        /// default settings); false when the export failed (the error is shown).
        /// </summary>
        public bool ExportDocument(StiExportService service, string fileName, StiExportSettings settings = null)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    service.ExportTo(CurrentReport, stream, settings);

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
