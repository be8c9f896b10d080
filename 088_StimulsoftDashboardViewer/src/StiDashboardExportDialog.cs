/*
 * Shows a save dialog for exporting one dashboard element, then writes the file and can open it
 * afterwards. Save builds the dialog from the helpers: GetFilter and GetDefaultExtension map the
 * export format and its data or image subtype, GetFileName proposes a name, and CorrectFileName
 * replaces characters a file name may not hold. The chosen folder is remembered in StiSettings
 * under Dashboard/ExportPath unless StiDashboardViewerOptions.DefaultExportPath is set, and a set
 * default path always takes priority as the start folder. Errors anywhere in the flow are caught
 * and shown to the user, not rethrown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Dashboard.Viewer
{
    internal static class StiDashboardExportDialog
    {
        public static void Save(IStiElement element, StiDashboardExportSettings settings)
        {
            try
            {
                // Settings are reloaded before the stored ExportPath is read, and a non-empty
                // DefaultExportPath takes priority over it.
                StiSettings.Load();
                var exportPath = string.IsNullOrEmpty(StiDashboardViewerOptions.DefaultExportPath) ?
                    StiSettings.GetStr("Dashboard", "ExportPath", string.Empty) : StiDashboardViewerOptions.DefaultExportPath;

                string fileName = GetFileName(element);

                using (var sd = new SaveFileDialog())
                {
                    // A stored folder that no longer exists is ignored, and the dialog keeps its
                    // own default start folder.
                    if (!string.IsNullOrEmpty(exportPath) && Directory.Exists(exportPath))
                        sd.InitialDirectory = exportPath;

                    // Where no language holds the filter its text is the key alone, which the dialog refuses:
                    // the key then names the files of the extension.
                    var filter = GetFilter(settings);
                    sd.Filter = filter.Contains("|") ? filter : $"{filter} (*.{GetDefaultExtension(settings)})|*.{GetDefaultExtension(settings)}";
                    sd.RestoreDirectory = true;
                    sd.Title = StiHint.CreateHint(StiLocalization.Get("Buttons", "Export"));
                    // The proposed name is cleaned again here because the layout file name and the
                    // fallback alias from GetFileName do not pass through CorrectFileName.
                    sd.FileName = CorrectFileName(fileName);
                    sd.DefaultExt = GetDefaultExtension(settings);
                    // Cancelling the dialog, or confirming an empty name, skips the export.
                    if (sd.ShowDialog() == DialogResult.OK && (sd.FileName.Length > 0))
                    {
                        // The folder of the chosen file becomes the next start folder only when no
                        // fixed default path is configured. Settings are reloaded and saved around
                        // this one change.
                        if (string.IsNullOrEmpty(StiDashboardViewerOptions.DefaultExportPath))
                        {
                            StiSettings.Load();
                            StiSettings.Set("Dashboard", "ExportPath", Path.GetDirectoryName(sd.FileName));
                            StiSettings.Save();
                        }

                        StiFileUtils.ProcessReadOnly(exportPath);

                        var res = StiDashboardExportTools.ExportToFile(element, sd.FileName, settings, true);
                        // The file is opened afterwards only if the export reports success and the
                        // settings ask for it.
                        if (settings.OpenAfterExport && res)
                            OpenFile(sd.FileName);
                    }
                }
            }
            catch (Exception e)
            {
                // IO failures get a plain message box with the exception text. Any other exception
                // goes to the shared exception provider.
                if (e is IOException)
                {
                    StiMessageBox.Show(e.Message, "IOException");
                    return;
                }

                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// The path is wrapped in double quotes so that a path with spaces reaches the process
        /// starter as one argument. Win32 error 1155 is shown as a plain message box titled with
        /// the localized OpenAfterExport caption. Other failures go to the exception provider.
        /// </summary>
        private static void OpenFile(string path)
        {
            try
            {
                StiProcess.Start("\"" + path + "\"");
            }
            catch (Exception e)
            {
                var exp = e as Win32Exception;
                if (exp != null && (exp.NativeErrorCode == 1155))
                    StiMessageBox.Show(e.Message, StiLocalization.Get("Export", "OpenAfterExport"));
                else
                    StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Returns the localized file-dialog filter for the export format. For Data and Image the
        /// settings are cast to their subtype, so a settings object of another class throws
        /// InvalidCastException. A format or subtype not listed throws
        /// StiTypeNotRecognizedException, which Save catches and shows.
        /// </summary>
        private static string GetFilter(StiDashboardExportSettings settings)
        {
            switch (settings.Format)
            {
                case StiDashboardExportFormat.Pdf:
                    return Loc.Get("FileFilters", "PdfFiles");

                case StiDashboardExportFormat.Excel:
                    return Loc.Get("FileFilters", "Excel2007Files");

                case StiDashboardExportFormat.Html:
                    return Loc.Get("FileFilters", "HtmlFiles");

                case StiDashboardExportFormat.Data:
                    switch (((StiDataDashboardExportSettings)settings).DataType)
                    {
                        case StiDataType.Csv:
                            return Loc.Get("FileFilters", "CsvFiles");

                        case StiDataType.Dbf:
                            return Loc.Get("FileFilters", "DbfFiles");

                        case StiDataType.Xml:
                            return Loc.Get("FileFilters", "XmlFiles");

                        case StiDataType.Json:
                            return Loc.Get("FileFilters", "JsonFiles");

                        case StiDataType.Dif:
                            return Loc.Get("FileFilters", "DifFiles");

                        case StiDataType.Sylk:
                            return Loc.Get("FileFilters", "SylkFiles");

                        default:
                            throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(settings.Format);
                    }

                case StiDashboardExportFormat.Image:
                    switch (((StiImageDashboardExportSettings)settings).ImageType)
                    {
                        case StiImageType.Bmp:
                            return Loc.Get("FileFilters", "BmpFiles");

                        case StiImageType.Gif:
                            return Loc.Get("FileFilters", "GifFiles");

                        case StiImageType.Png:
                            return Loc.Get("FileFilters", "PngFiles");

                        case StiImageType.Tiff:
                            return Loc.Get("FileFilters", "TiffFiles");

                        case StiImageType.Jpeg:
                            return Loc.Get("FileFilters", "JpegFiles");

                        case StiImageType.Pcx:
                            return Loc.Get("FileFilters", "PcxFiles");

                        case StiImageType.Emf:
                            return Loc.Get("FileFilters", "EmfFiles");

                        case StiImageType.Svg:
                            return Loc.Get("FileFilters", "SvgFiles");

                        case StiImageType.Svgz:
                            return Loc.Get("FileFilters", "SvgzFiles");

                        default:
                            throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(settings.Format);
                    }

                default:
                    throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(settings.Format);
            }
        }

        /// <summary>
        /// Most extensions are the lowercased enum name: for example, StiDataType.Csv gives csv and
        /// StiImageType.Tiff gives tiff. Sylk gives slk and Jpeg gives jpg. The result is used as
        /// the dialog's DefaultExt and in the fallback filter that Save builds.
        /// </summary>
        private static string GetDefaultExtension(StiDashboardExportSettings settings)
        {
            switch (settings.Format)
            {
                case StiDashboardExportFormat.Pdf:
                    return "pdf";

                case StiDashboardExportFormat.Excel:
                    return "xlsx";

                case StiDashboardExportFormat.Html:
                    return "html";

                case StiDashboardExportFormat.Data:
                    var type = ((StiDataDashboardExportSettings)settings).DataType;
                    if (type == StiDataType.Sylk)
                        return "slk";

                    return type.ToString().ToLower();

                case StiDashboardExportFormat.Image:
                    var image = ((StiImageDashboardExportSettings)settings).ImageType;
                    if (image == StiImageType.Jpeg)
                        return "jpg";

                    return image.ToString().ToLower();

                default:
                    throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(settings.Format);
            }
        }

        /// <summary>
        /// Picks the first non-blank candidate in this order: the interaction layout's FileName
        /// expression parsed against the element, then the element's title text after cleaning and
        /// parsing, then the report alias, and last the localized dashboard component name. A
        /// candidate that parses to blank falls through to the next one.
        /// </summary>
        private static string GetFileName(IStiElement element)
        {
            var layout = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            if (!string.IsNullOrWhiteSpace(layout?.FileName))
            {
                var fileName = StiReportParser.Parse(layout.FileName, element, true);
                if (!string.IsNullOrWhiteSpace(fileName))
                    return fileName;
            }

            var title = element as IStiTitleElement;
            if (!string.IsNullOrWhiteSpace(title?.Title?.Text))
            {
                var titleStr = StiReportParser.Parse(CorrectFileName(title.Title?.Text), element, true);
                if (!string.IsNullOrWhiteSpace(titleStr))
                    return titleStr;
            }

            return element?.Report?.ReportAlias ?? Loc.Get("Components", "StiDashboard");
        }

        /// <summary>
        /// Replaces each of the nine characters / \ : * ? double quote &lt; &gt; | with an
        /// underscore and keeps every other character, so the length never changes. For example,
        /// Sales: Q1/Q2 becomes Sales_ Q1_Q2. A null input throws at ToCharArray.
        /// </summary>
        internal static string CorrectFileName(string str)
        {
            string notValidChars = @"/\:*?""<>|";
            string correctCharStr = str;
            char[] correctChars = correctCharStr.ToCharArray();

            for (int i = 0; i < correctChars.Length; i++)
            {
                int index = notValidChars.IndexOf(correctChars[i]);
                if (index != -1) correctChars[i] = '_';
            }

            return new string(correctChars);
        }
    }
}
