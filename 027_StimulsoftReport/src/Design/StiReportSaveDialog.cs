/*
 * Shows a Windows save-file dialog for a report and writes the report in the format picked through
 * the file extension and the dialog filter. The four public overloads all pass into one private
 * method, where the designer may be null. That method first lets a global saving event take over
 * the whole save. Otherwise it chooses a start folder and a preselected filter, then shows the
 * dialog and asks for a password when an .mrx file is chosen. It then compiles a .dll or .exe,
 * writes .cs or .vb source, or saves a report file. Afterwards it always rebuilds the designer
 * view, raises the saved event on success and hides taskbar progress.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design
{
    public static class StiReportSaveDialog
    {
        #region Methods

        /// <summary>
        /// Saves with no designer, so no saving event is raised and no designer state (file name,
        /// never-saved flag, cloud item keys) is touched; the event source defaults to Save.
        /// </summary>
        public static bool SaveReport(StiReport report)
        {
            return SaveReport(null, report, StiSaveEventSource.Save);
        }

        public static bool SaveReport(StiReport report, StiSaveEventSource eventSource)
        {
            return SaveReport(null, report, eventSource);
        }

        /// <summary>
        /// The designer is dereferenced at once to get its report, so it must not be null.
        /// </summary>
        public static bool SaveReport(StiDesignerControl designer)
        {
            return SaveReport(designer, designer.Report, StiSaveEventSource.Save);
        }

        public static bool SaveReport(StiDesignerControl designer, StiSaveEventSource eventSource)
        {
            return SaveReport(designer, designer.Report, eventSource);
        }

        /// <summary>
        /// Returns true when the dialog was confirmed and a write branch ran, or when a
        /// saving-event handler reported the save as processed. It returns false on a null report,
        /// on a cancelled dialog or password prompt, and on any exception, which is logged and
        /// shown instead of rethrown.
        /// </summary>
        private static bool SaveReport(StiDesignerControl designer, StiReport report, StiSaveEventSource eventSource)
        {
            var isReportSaved = false;

            try
            {
                // Returning here still runs the finally block, but it skips the saved event and
                // the taskbar hiding at the end of the method.
                if (report == null) return isReportSaved;

                designer?.Refresh();

                var processed = false;
                // Only a designer gets the saving event; a true result means a handler did the
                // save, so the dialog is skipped and the else branch near the end marks the report
                // saved.
                if (designer != null)
                    processed = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, eventSource);

                if (!processed)
                {
                    using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
                    {
                        //Apply directory from report.
                        var oldDir = report?.ReportFile;
                        if (!string.IsNullOrEmpty(oldDir))
                        {
                            try
                            {
                                oldDir = oldDir.Trim();
                                // For a report file "C:\Reports\a.mrt" the dialog starts in
                                // "C:\Reports\"; if the path cannot be parsed the catch clears
                                // oldDir, so the stored save folder is used instead.
                                oldDir = Path.GetDirectoryName(oldDir) + '\\';
                            }
                            catch
                            {
                                oldDir = null;
                            }
                        }

                        //Apply directory from last saved/loaded similar report.
                        var path = string.Empty;
                        // The configured option wins over the value stored in settings, and either
                        // is used only if that folder exists on disk.
                        if (oldDir == null)
                        {
                            StiSettings.Load();
                            path = StiOptions.Designer.ReportSaveLoadPath;

                            if (string.IsNullOrEmpty(path))
                                path = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);

                            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                                saveFileDialog1.InitialDirectory = path;
                        }
                        else
                            saveFileDialog1.InitialDirectory = oldDir;

                        // DefaultExt adds ".mrt" when the user types a name without an extension,
                        // and RestoreDirectory puts the process current directory back after the
                        // dialog closes.
                        saveFileDialog1.OverwritePrompt = true;
                        saveFileDialog1.DefaultExt = "mrt";
                        saveFileDialog1.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs"));
                        saveFileDialog1.RestoreDirectory = true;
                        // With a designer only the bare name is proposed, so the selected filter
                        // supplies the extension; without one the report's full ReportFile is
                        // proposed.
                        saveFileDialog1.FileName = designer != null ? Path.GetFileNameWithoutExtension(designer.ReportFileName) : report.ReportFile;

                        var formats = StiReportSaveFormatHelper.GetAvailableFormats(report);
                        saveFileDialog1.Filter = StiReportSaveFormatHelper.ConvertToFileDialogFilter(formats);

                        // FilterIndex is one-based, hence the +1; if the default format is not in
                        // the list, the dialog keeps its own default filter.
                        var initialFormatId = StiReportSaveFormatHelper.GetDefaultFormatId(designer?.Info ?? report.Info, report, !string.IsNullOrEmpty(designer?.ReportKey));
                        var initialFormatIndex = formats.FindIndex(format => format.Id == initialFormatId);
                        if (initialFormatIndex != -1)
                            saveFileDialog1.FilterIndex = initialFormatIndex + 1;

                        // One-based index of the chooser filter, or 0 when that format is missing
                        // (FindIndex gives -1, plus 1); since a real FilterIndex is at least 1,
                        // the chooser branch below then never matches.
                        var index = formats.FindIndex(format => format.Id == StiReportSaveFormatId.ReportAsReportChooser) + 1;

                        //Show SaveDialog.
                        if (saveFileDialog1.ShowDialog(designer?.FindForm()) == DialogResult.OK &&
                            !string.IsNullOrEmpty(saveFileDialog1.FileName))
                        {
                            // Stores the extension with its dot, for example ".mrt".
                            StiSettings.Set("SaveDialog", "DefaultExt",
                                new FileInfo(saveFileDialog1.FileName).Extension);

                            var reportKey = string.Empty;
                            #region Encrypted Report
                            // Encrypted .mrx output needs a key: the designer's existing key is
                            // reused, otherwise the user is asked, and cancelling that prompt
                            // returns false with nothing written.
                            if (string.Equals(saveFileDialog1.FileName.Substring(saveFileDialog1.FileName.Length - 4, 4), ".mrx", StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.IsNullOrEmpty(designer?.ReportKey))
                                {
                                    reportKey = designer.ReportKey;
                                }
                                else
                                {
                                    using (StiSavePasswordForm form = new StiSavePasswordForm())
                                    {
                                        if (form.ShowDialog(designer?.FindForm()) == DialogResult.OK)
                                            reportKey = form.Password;
                                        else
                                            return false;
                                    }
                                }
                            }
                            #endregion

                            // Set before any write; if a write throws, the catch block sets it
                            // back to false.
                            isReportSaved = true;

                            // Indeterminate progress stays visible until HideTaskbarProgress at
                            // the end of the method.
                            Windows7Taskbar.ShowTaskbarProgress(report.Designer, Windows7Taskbar.ThumbnailProgressState.Indeterminate);

                            // Only when the start folder did not come from the report and no
                            // folder option is set is the chosen folder remembered for the next
                            // dialog.
                            if (oldDir == null)
                            {
                                path = StiOptions.Designer.ReportSaveLoadPath;
                                if (string.IsNullOrEmpty(path))
                                {
                                    StiSettings.Load();
                                    StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(saveFileDialog1.FileName));
                                    StiSettings.Save();
                                }
                            }

                            // Lowercased so the extension tests below ignore case.
                            var extFile = Path.GetExtension(saveFileDialog1.FileName).ToLowerInvariant();

                            // The language provider's extension fills the localized filter
                            // templates below, so they can be matched against the dialog's filter
                            // text.
                            StiProviderService provider = report.Language.GetProvider();
                            string codeProviderExt = provider.FileExtension;


                            // A .dll is a compiled class library written straight to the chosen
                            // path; the checks run afterwards and only show a message, so the
                            // method still reports success even when errors are found.
                            if (extFile == ".dll")
                            {
                                #region Compiled Report Assembly
                                // Compilation runs with the current directory set to the
                                // application directory when that option allows it.
                                if (StiOptions.Engine.AllowSetCurrentDirectory)
                                    Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                                report.CompiledReport = null;
                                report.Compile(saveFileDialog1.FileName, StiOutputType.ClassLibrary);
                                if (designer != null && designer.CheckHelper != null)
                                {
                                    designer.CheckHelper.BuildChecks(report);
                                    if (designer.CheckHelper.ErrorsCount > 0)
                                    {
                                        StiMessageBox.Show(StiLocalization.Get("Errors", "ReportCannotBeSaveDueToErrors"),
                                            StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs")),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (designer != null && report.CompilerResults?.Errors?.Count > 0)
                                    designer.InvokeShowingCompilerResults(report.CompilerResults);
                                #endregion
                            }
                            else if (extFile == ".exe")
                            {
                                #region Standalone Report
                                if (StiOptions.Engine.AllowSetCurrentDirectory)
                                    Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                                report.CompiledReport = null;
                                // An .exe is produced as a standalone command-line report, with
                                // the same check and compiler-result handling as the .dll branch.
                                report.CompileStandaloneReport(saveFileDialog1.FileName, StiStandaloneReportType.CommandLine);
                                if (designer != null && designer.CheckHelper != null)
                                {
                                    designer.CheckHelper.BuildChecks(report);
                                    if (designer.CheckHelper.ErrorsCount > 0)
                                    {
                                        StiMessageBox.Show(StiLocalization.Get("Errors", "ReportCannotBeSaveDueToErrors"),
                                            StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs")),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (designer != null && report.CompilerResults.Errors.Count > 0)
                                    designer.InvokeShowingCompilerResults(report.CompilerResults);
                                #endregion
                            }
                            else if (extFile == ".cs" || extFile == ".vb")
                            {
                                #region Source Code
                                if (designer != null) designer.Refresh();

                                // A dialog filter string alternates description and pattern, so
                                // the description of the selected filter sits at (FilterIndex - 1)
                                // * 2; for example, FilterIndex 3 reads element 4.
                                var filters = saveFileDialog1.Filter.Split('|');
                                var codeFilters = string.Format(Loc.Get("FileFilters", "InheritedLanguageFiles"), report.Language, codeProviderExt, codeProviderExt).Split('|');

                                // Choosing the inherited-language filter, whose description
                                // matches the first part of that localized template, selects the
                                // code-only source output.
                                var isJustCode = filters[(saveFileDialog1.FilterIndex - 1) * 2] == codeFilters[0];
                                report.SaveReportSourceCode(saveFileDialog1.FileName, isJustCode);
                                #endregion
                            }
                            else
                            {
                                var reportServices = StiSLService.GetReportSLServices(StiSLActions.Save);
                                var embededDataFilters = string.Format(Loc.Get("FileFilters", "ReportEmbededDataFiles"), report.Language, codeProviderExt, codeProviderExt).Split('|');
                                // Uses the same description match to tell whether the "report with
                                // embedded data" filter was chosen.
                                var isWithData = saveFileDialog1.Filter.Split('|')[(saveFileDialog1.FilterIndex - 1) * 2] == embededDataFilters[0];

                                // A save with data leaves the designer's file name and never-saved
                                // flag unchanged, so the designer keeps its previous file,
                                // although report.ReportFile below is still updated.
                                if (designer != null && !(isWithData))
                                {
                                    designer.ReportNeverSaved = false;

                                    if (StiDesigner.CanDesignerChangeReportFileName)
                                        designer.ReportFileName = saveFileDialog1.FileName;

                                    designer.Refresh();
                                }
                                report.ReportFile = saveFileDialog1.FileName;

                                // Records the file in the recent list kept for dashboards, passing
                                // whether the report contains a dashboard.
                                StiDashboardRecentHelper.Add(report.ContainsDashboard, saveFileDialog1.FileName);


                                switch (extFile.ToLowerInvariant())
                                {
                                    case ".mrz":
                                        #region Packed Report
                                        // Every service of this type in the list saves to the same
                                        // path, and each one also sets the packed format and may
                                        // write source code.
                                        foreach (var service in reportServices)
                                        {
                                            if (service is CydeRoedReportSLService)
                                            {
                                                report.Save(service, saveFileDialog1.FileName);
                                                report.SaveFormat = StiReportSaveFormatId.ReportAsPackedMrz;

                                                // With AutoSaveReportToReportClass on, source code
                                                // is also written beside the file under the same
                                                // name with the provider's extension, for example
                                                // report.mrz next to report.cs.
                                                if (report.Info.AutoSaveReportToReportClass)
                                                    report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog1.FileName, report.Language.GetProvider().FileExtension));
                                            }
                                        }
                                        #endregion
                                        break;

                                    case ".mrx":
                                        #region EncryptedReport
                                        // Uses the key taken from the designer or from the
                                        // password prompt earlier.
                                        report.SaveEncryptedReport(saveFileDialog1.FileName, reportKey);
                                        report.SaveFormat = StiReportSaveFormatId.ReportAsEncryptedMrx;

                                        if (report.Info.AutoSaveReportToReportClass)
                                            report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog1.FileName, report.Language.GetProvider().FileExtension));
                                        #endregion
                                        break;

                                    default:
                                        #region Report
                                        // The report-chooser filter saves through the JSON
                                        // service, even though the extension falls to the default
                                        // case.
                                        if (index == saveFileDialog1.FilterIndex)
                                        {
                                            var reportService = reportServices.FirstOrDefault(x => x is StiJsonReportSLService);
                                            report.Save(reportService, saveFileDialog1.FileName);
                                            report.SaveFormat = StiReportSaveFormatId.ReportAsReportChooser;

                                            if (report.Info.AutoSaveReportToReportClass)
                                                report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog1.FileName, report.Language.GetProvider().FileExtension));
                                        }
                                        else
                                        {
                                            if (isWithData)
                                            {
                                                // Data is snapshotted into a clone so the live
                                                // report is not changed; the clone is saved as XML
                                                // and disposed, and in this case no source code is
                                                // written.
                                                var clone = report.Clone() as StiReport;
                                                StiDataResourceHelper.SaveSnapshot(clone);
                                                var service = reportServices.FirstOrDefault(x => x is StiXmlReportSLService);
                                                clone.Save(service, saveFileDialog1.FileName);
                                                report.SaveFormat = StiReportSaveFormatId.ReportAsReportWithData;
                                                clone.Dispose();
                                            }
                                            else
                                            {
                                                // A plain save uses the XML service and records
                                                // ReportAsMrt as the report's save format.
                                                var service = reportServices.FirstOrDefault(x => x is StiXmlReportSLService);
                                                report.Save(service, saveFileDialog1.FileName);
                                                report.SaveFormat = StiReportSaveFormatId.ReportAsMrt;

                                                if (report.Info.AutoSaveReportToReportClass)
                                                    report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog1.FileName, report.Language.GetProvider().FileExtension));
                                            }
                                        }
                                        #endregion
                                        break;
                                }

                                // The recent-files entry uses the designer's file name, which
                                // matches the saved path only when the designer may change its
                                // file name.
                                if (designer != null && StiDesigner.CanDesignerChangeReportFileName)
                                    StiRecent.Current.AddLocalFile(designer.ReportFileName, false, true, true);

                                ((IStiReport)report).IsModified = false;
                            }

                            // Runs after every confirmed dialog, whatever format was written, so
                            // the designer is no longer tied to its earlier cloud item keys.
                            if (designer != null)
                            {
                                designer.ReportItemKey = null;
                                designer.ReportGoogleDriveItemKey = null;
                            }
                        }
                    }
                }
                else
                {
                    // The designer is known to be non-null here, since processed can only be true
                    // when a designer raised the saving event.
                    isReportSaved = true;
                    designer.ReportNeverSaved = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown after isReportSaved was set, makes the method
                // return false.
                isReportSaved = false;
                ex.Log(typeof(StiReportSaveDialog), "Saving report...ERROR");
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                if (designer != null && designer.Report != null)
                {
                    // Runs after every attempt (saved, cancelled or failed) and after the early
                    // null-report return, so the designer view is rebuilt from the current report.
                    designer.Builder.BuildReport(true);
                }
            }

            // The saved event is raised even when designer is null, which is the case for the
            // report-only overloads.
            if (isReportSaved)
                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);

            // Reached after both success and failure, so progress shown at the start of a write is
            // always cleared, but not after the early null-report return.
            Windows7Taskbar.HideTaskbarProgress();

            return isReportSaved;
        }
        #endregion
    }
}
