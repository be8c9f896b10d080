using System;
using System.IO;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiDataResourceHelper = Stimulsoft.Report.Helpers.StiDataResourceHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Save As of the WPF designer: a file dialog offers the formats the report may be saved in (the engine's
    /// StiReportSaveFormatHelper), starting in the report's folder, the given local folder or the remembered one; the chosen
    /// format writes the file (template, JSON template, packed, encrypted with a password asked for, with its data, assembly,
    /// source code, standalone program), then the designer takes the file as its own.
    /// </summary>
    public static class StiWpfReportSaveDialog
    {
        #region Methods
        public static bool SaveReport(StiWpfDesignerControl designer, StiReport report, StiSaveEventSource eventSource)
        {
            return SaveReport(designer, report, eventSource, null);
        }

        public static bool SaveReportFromLocalFolder(StiWpfDesignerControl designer, StiReport report, string localPath)
        {
            return SaveReport(designer, report, StiSaveEventSource.MainMenu, localPath);
        }

        private static bool SaveReport(StiWpfDesignerControl designer, StiReport report, StiSaveEventSource eventSource, string folder)
        {
            if (report == null) return false;

            var isReportSaved = false;
            try
            {
                designer?.Refresh();

                // A global handler may take the save over; a processed save counts as done.
                if (designer != null && StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, eventSource))
                {
                    designer.ReportNeverSaved = false;
                    isReportSaved = true;
                }
                else
                {
                    var dialog = new SaveFileDialog
                    {
                        OverwritePrompt = true,
                        DefaultExt = "mrt",
                        Title = StiLocalization.Get("MainMenu", "menuFileReportSaveAs"),
                        FileName = designer != null ? Path.GetFileNameWithoutExtension(designer.ReportFileName) : report.ReportFile
                    };

                    if (string.IsNullOrEmpty(folder) && !string.IsNullOrEmpty(report.ReportFile))
                    {
                        try
                        {
                            folder = Path.GetDirectoryName(report.ReportFile.Trim());
                        }
                        catch
                        {
                            folder = null;
                        }
                    }

                    var rememberFolder = string.IsNullOrEmpty(folder);
                    if (rememberFolder)
                    {
                        StiSettings.Load();
                        folder = StiOptions.Designer.ReportSaveLoadPath;
                        if (string.IsNullOrEmpty(folder))
                            folder = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);
                    }
                    if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                        dialog.InitialDirectory = folder;

                    var formats = StiReportSaveFormatHelper.GetAvailableFormats(report);
                    dialog.Filter = StiReportSaveFormatHelper.ConvertToFileDialogFilter(formats);

                    var initialFormatId = StiReportSaveFormatHelper.GetDefaultFormatId(report.Info, report,
                        !string.IsNullOrEmpty(designer?.ReportKey));
                    var initialFormatIndex = formats.FindIndex(format => format.Id == initialFormatId);
                    if (initialFormatIndex != -1)
                        dialog.FilterIndex = initialFormatIndex + 1;

                    var owner = designer != null ? Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer) : null;
                    if (dialog.ShowDialog(owner) != true || string.IsNullOrEmpty(dialog.FileName))
                        return false;

                    var fileName = dialog.FileName;
                    var formatId = dialog.FilterIndex > 0 && dialog.FilterIndex <= formats.Count
                        ? formats[dialog.FilterIndex - 1].Id
                        : StiReportSaveFormatId.XmlTemplate;

                    var reportKey = string.Empty;
                    if (formatId == StiReportSaveFormatId.EncryptedTemplate)
                    {
                        if (!string.IsNullOrEmpty(designer?.ReportKey))
                        {
                            reportKey = designer.ReportKey;
                        }
                        else
                        {
                            var form = new StiSavePasswordWindow { Owner = owner };
                            if (form.ShowDialog() != true) return false;
                            reportKey = form.Password;
                        }
                    }

                    if (rememberFolder && string.IsNullOrEmpty(StiOptions.Designer.ReportSaveLoadPath))
                    {
                        StiSettings.Load();
                        StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(fileName));
                        StiSettings.Save();
                    }

                    isReportSaved = true;
                    var isTemplate = true;
                    switch (formatId)
                    {
                        case StiReportSaveFormatId.DllFiles:
                            report.CompiledReport = null;
                            report.Compile(fileName, StiOutputType.ClassLibrary);
                            isTemplate = false;
                            break;

                        case StiReportSaveFormatId.StandaloneReport:
                            report.CompiledReport = null;
                            report.CompileStandaloneReport(fileName, StiStandaloneReportType.CommandLine);
                            isTemplate = false;
                            break;

                        case StiReportSaveFormatId.SourceCode:
                        case StiReportSaveFormatId.SourceCodeForInheritedReports:
                            report.SaveReportSourceCode(fileName, formatId == StiReportSaveFormatId.SourceCodeForInheritedReports);
                            isTemplate = false;
                            break;

                        case StiReportSaveFormatId.TemplateWithEmbeddedData:
                            // The data is captured on a clone, so the report in the designer keeps no snapshot.
                            using (var clone = report.Clone() as StiReport)
                            {
                                StiDataResourceHelper.SaveSnapshot(clone);
                                clone.Save(fileName);
                            }
                            isTemplate = false;
                            break;

                        case StiReportSaveFormatId.PackedTemplate:
                            report.SavePackedReport(fileName);
                            break;

                        case StiReportSaveFormatId.EncryptedTemplate:
                            report.SaveEncryptedReport(fileName, reportKey);
                            if (designer != null) designer.ReportKey = reportKey;
                            break;

                        case StiReportSaveFormatId.JsonTemplate:
                            File.WriteAllText(fileName, report.SaveToJsonString());
                            break;

                        default:
                            report.Save(fileName);
                            break;
                    }

                    if (isTemplate)
                    {
                        report.SaveFormat = formatId;
                        report.ReportFile = fileName;
                        if (report.Info.AutoSaveReportToReportClass)
                            report.SaveReportSourceCode(Path.ChangeExtension(fileName, report.Language.GetProvider().FileExtension));

                        StiDashboardRecentHelper.Add(report.ContainsDashboard, fileName);

                        if (designer != null)
                        {
                            designer.ReportNeverSaved = false;
                            if (StiWpfDesigner.CanDesignerChangeReportFileName)
                                designer.ReportFileName = fileName;

                            StiRecent.Current.AddLocalFile(fileName, false, true, true);
                            designer.ReportItemKey = null;
                        }
                        ((IStiReport)report).IsModified = false;
                    }
                }
            }
            catch (Exception e)
            {
                isReportSaved = false;
                StiLogService.Write(typeof(StiWpfReportSaveDialog), "Saving report...ERROR");
                StiLogService.Write(typeof(StiWpfReportSaveDialog), e);
                StiWpfExceptionProvider.Show(e);
            }
            finally
            {
                if (designer?.Report != null)
                    designer.Builder.BuildReport();
            }

            if (isReportSaved && designer != null)
                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);

            return isReportSaved;
        }
        #endregion
    }
}
