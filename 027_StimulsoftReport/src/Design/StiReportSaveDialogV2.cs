/*
 * Shows the designer's save dialogs and writes the current report to the chosen file, choosing the
 * output by the lower-cased extension: compiled class library (.dll), standalone executable
 * (.exe), source code (.cs/.vb), packed (.mrz), encrypted (.mrx), or by default JSON or XML. Both
 * public methods follow the same sequence: refresh the designer, let the global saving event
 * cancel, show a dialog, obtain a password for .mrx, write the file, then update the designer's
 * file name, the recent-file lists and the modified flag. A finally block then rebuilds the
 * designer, and the saved event is raised when the result is true. SaveReport uses the ribbon's
 * save window, which reports the extension and filter text directly. SaveReportFromLocalFolder
 * uses a standard SaveFileDialog and works out the selected filter from its 1-based FilterIndex.
 * Any exception is logged, shown to the user and turns the result into false.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.SaveLoad;


namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Класс предназначен для вывода диалога сохранения отчета.
    /// </summary>
    public static class StiReportSaveDialogV2
    {
        /// <summary>
        /// Returns true when a local file was written, when the window reports a cloud save, or
        /// when a global saving handler cancelled the save. Returns false when the window can't be
        /// created or is dismissed, or when the user switches to the more-options view. It also
        /// returns false when the password prompt is cancelled or an exception occurs. Returns made
        /// inside the try block still run the finally block's rebuild, but they skip the saved
        /// event at the end.
        /// </summary>
        public static bool SaveReport(StiDesignerControl designer, StiReport report)
        {
            // A null designer ends the call before the try block, so neither the rebuild in
            // finally nor the saved event runs.
            if (designer == null) return false;

            var saved = false;
            // Set when the user asks for more save options. The finally block reads it after
            // rebuilding, so the ribbon's Save As page opens even though the method returns false.
            var goToRibbonSaveAsThisPC = false;
            try
            {
                if (designer != null)
                    designer.Refresh();

                var cancel = false;

                // A handler of the global saving event can cancel the dialog. The else branch at
                // the end then treats the save as done: saved becomes true and ReportNeverSaved is
                // cleared, so the saved event still fires.
                if (designer != null)
                    cancel = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, StiSaveEventSource.Designer);

                if (!cancel)
                {
                    var saveFileWindow = StiRibbonSaveLoadMenuCreator.CreateSaveThisFileWindow(designer);
                    if (saveFileWindow == null)
                        return false;

                    // The owner handle is the designer's form handle, or IntPtr.Zero when the
                    // designer is not placed on a form.
                    var hwnd = IntPtr.Zero;
                    var form = designer.FindForm();
                    if (form != null) hwnd = form.Handle;

                    // ShowDialog returns a nullable bool, and only an explicit true continues.
                    // False or null leaves saved as false.
                    if (saveFileWindow.ShowDialog(hwnd) == true)
                    {
                        // When the window reports a cloud save, no local file is written here and
                        // the method returns true at once.
                        if (saveFileWindow.SavaInCloud)
                            return true;

                        if (saveFileWindow.IsMoreOptionsMode)
                        {
                            goToRibbonSaveAsThisPC = true;
                            return false;
                        }

                        // Lower-cased once so every comparison below ignores case; for example an
                        // extension of ".MRX" takes the encrypted branch.
                        var ext = saveFileWindow.Extension.ToLowerInvariant();

                        var pass = string.Empty;
                        // Only .mrx needs a password. The designer's existing ReportKey is reused;
                        // otherwise the user is prompted, and cancelling the prompt returns false
                        // before anything is written.
                        if (ext == ".mrx")
                        {
                            if (string.IsNullOrEmpty(designer.ReportKey))
                            {
                                using (var saveWindow = new StiSavePasswordForm())
                                {
                                    var result = saveWindow.ShowDialog(designer.FindForm());
                                    if (result == DialogResult.OK)
                                        pass = saveWindow.Password;
                                    else
                                        return false;
                                }
                            }
                            else
                            {
                                pass = designer.ReportKey;
                            }
                        }

                        // Set before writing so that, if a compile or save throws, the catch block
                        // turns the result back to false. No early return remains after this
                        // point.
                        saved = true;

                        // The indeterminate taskbar progress stays visible until
                        // HideTaskbarProgress runs after the finally block.
                        Windows7Taskbar.ShowTaskbarProgress(report.Designer, Windows7Taskbar.ThumbnailProgressState.Indeterminate);

                        if (ext == ".dll")
                        {
                            #region DLL File
                            // When the options allow it, the process-wide current directory is
                            // switched to the application directory before compiling and is not
                            // restored afterwards.
                            if (StiOptions.Engine.AllowSetCurrentDirectory)
                                Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                            // The previously compiled instance is cleared before compiling into
                            // the chosen file.
                            report.CompiledReport = null;
                            report.Compile(saveFileWindow.FullFileName, StiOutputType.ClassLibrary);
                            if (designer != null)
                            {
                                if (designer.CheckHelper != null)
                                {
                                    // Report checks run after the file is compiled. Errors only
                                    // show a message box; they do not undo the write or change the
                                    // return value.
                                    designer.CheckHelper.BuildChecks(report, false);
                                    if (designer.CheckHelper.ErrorsCount > 0)
                                        StiMessageBox.Show(StiLocalization.Get("Errors", "ReportCannotBeSaveDueToErrors"),
                                            StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs")),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            if (designer != null)
                            {
                                var compilerResults = report.CompilerResults;
                                // The null-conditional chain treats missing results or a missing
                                // error list as no errors, because a lifted null > 0 is false. The
                                // results view opens only when Count is above zero.
                                if (compilerResults?.Errors?.Count > 0)
                                {
                                    designer.InvokeShowingCompilerResults(compilerResults);
                                }
                            }
                            #endregion
                        }
                        else if (ext == ".exe")
                        {
                            #region EXE File
                            if (StiOptions.Engine.AllowSetCurrentDirectory)
                                Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                            report.CompiledReport = null;
                            // Same steps as the class-library branch, but the output is a
                            // standalone executable built with StiStandaloneReportType.Show.
                            report.CompileStandaloneReport(saveFileWindow.FullFileName, StiStandaloneReportType.Show);
                            if (designer != null)
                            {
                                if (designer.CheckHelper != null)
                                {
                                    designer.CheckHelper.BuildChecks(report, false);
                                    if (designer.CheckHelper.ErrorsCount > 0)
                                        StiMessageBox.Show(StiLocalization.Get("Errors", "ReportCannotBeSaveDueToErrors"),
                                            StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs")),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            if (designer != null && report.CompilerResults.Errors.Count > 0)
                            {
                                designer.InvokeShowingCompilerResults(report.CompilerResults);
                            }
                            #endregion
                        }
                        else if ((ext == ".cs") || (ext == ".vb"))
                        {
                            if (designer != null)
                                designer.Refresh();

                            // The localized template is formatted with the report language and the
                            // "*" + extension pattern, then split on '|' so that element 0 is the
                            // filter's description; for example ".cs" gives the pattern "*.cs".
                            var reportLanguageFilter =
                                $"*{saveFileWindow.Extension}";
                            var fileTypes = string.Format(Loc.Get("FileFilters", "InheritedLanguageFiles"),
                                report.Language, reportLanguageFilter, reportLanguageFilter).Split('|');
                            // Matching the window's filter text against that description tells
                            // whether the inherited-language filter was chosen. That result is
                            // passed to SaveReportSourceCode as its second argument.
                            var isReportLanguageFilter = saveFileWindow.FilterText == fileTypes[0];

                            report.SaveReportSourceCode(saveFileWindow.FullFileName, isReportLanguageFilter);
                        }
                        else
                        {
                            // All registered save services; each format case below picks its
                            // service from this list by type.
                            var reportServices = StiSLService.GetReportSLServices(StiSLActions.Save);

                            var reportLanguageFilter =
                                $"*{saveFileWindow.Extension}";
                            var fileTypes = string.Format(Loc.Get("FileFilters", "ReportEmbededDataFiles"),
                                report.Language, reportLanguageFilter, reportLanguageFilter).Split('|');
                            // True when the user chose the embedded-data filter. That choice
                            // writes a snapshot copy further down and leaves the designer's file
                            // name unchanged.
                            var isReportLanguageFilter = saveFileWindow.FilterText == fileTypes[0];

                            // For ordinary saves the designer now counts the report as saved. When
                            // file names may change, it also adopts the new path as its current
                            // file.
                            if (designer != null && !isReportLanguageFilter)
                            {
                                designer.ReportNeverSaved = false;
                                if (StiDesigner.CanDesignerChangeReportFileName) designer.ReportFileName = saveFileWindow.FullFileName;
                                designer.Refresh();
                            }

                            // ReportFile is set to the chosen path for every format in this
                            // branch, including the embedded-data copy.
                            report.ReportFile = saveFileWindow.FullFileName;
                            // Records the path in the dashboard recent list, passing whether the
                            // report contains a dashboard.
                            StiDashboardRecentHelper.Add(report.ContainsDashboard, saveFileWindow.FullFileName, true);

                            // ext is already lower-case. Any extension other than .mrz or .mrx
                            // falls to the default case, which writes JSON or XML.
                            switch(ext.ToLower(CultureInfo.InvariantCulture))
                            {
                                #region mrz
                                case ".mrz":
                                    {                                
                                        // The file is written with each service in the list that
                                        // is a CydeRoedReportSLService. Setting the packed format
                                        // and the optional source-code file follow each such
                                        // write.
                                        foreach (StiReportSLService service in reportServices)
                                        {
                                            if (service is CydeRoedReportSLService)
                                            {
                                                report.Save(service, saveFileWindow.FullFileName);
                                                report.SaveFormat = StiReportSaveFormatId.Packed;

                                                // With AutoSaveReportToReportClass set, the report's
                                                // source code is also written to the same folder and
                                                // name, with the extension replaced by the language
                                                // provider's; for example Sales.mrz keeps Sales as
                                                // the name.
                                                if (report.Info.AutoSaveReportToReportClass)
                                                    report.SaveReportSourceCode(Path.ChangeExtension(saveFileWindow.FullFileName, report.Language.GetProvider().FileExtension));
                                            }
                                        }

                                        StiRecent.Current.AddLocalFile(saveFileWindow.FullFileName);
                                        break;
                                    }
                                #endregion

                                #region mrx
                                case ".mrx":
                                    {
                                        // Uses the password obtained above. The designer's
                                        // ReportKey is not updated here, so if it was empty a
                                        // later .mrx save prompts again.
                                        report.SaveEncryptedReport(saveFileWindow.FullFileName, pass);
                                        report.SaveFormat = StiReportSaveFormatId.Encrypted;
                                        if (report.Info.AutoSaveReportToReportClass)
                                            report.SaveReportSourceCode(Path.ChangeExtension(saveFileWindow.FullFileName, report.Language.GetProvider().FileExtension));

                                        StiRecent.Current.AddLocalFile(saveFileWindow.FullFileName);
                                        break;
                                    }
                                #endregion

                                #region mrt
                                default:
                                    {
                                        // The JSON flag of the window, not the extension, decides
                                        // between the JSON and XML services in this case.
                                        if (saveFileWindow.IsJsonFilter)
                                        {
                                            var service = reportServices.FirstOrDefault(x => x is StiJsonReportSLService);
                                            report.Save(service, saveFileWindow.FullFileName);
                                            report.SaveFormat = StiReportSaveFormatId.Json;

                                            if (report.Info.AutoSaveReportToReportClass)
                                                report.SaveReportSourceCode(Path.ChangeExtension(saveFileWindow.FullFileName, report.Language.GetProvider().FileExtension));

                                            // Only the JSON and ordinary XML saves add a
                                            // recent-file entry for the path inside this case.
                                            StiRecent.Current.AddLocalFile(saveFileWindow.FullFileName);
                                        }
                                        else
                                        {
                                            // With the embedded-data filter the snapshot is taken
                                            // on a clone, which is then written and disposed. The
                                            // designer's report only records SaveFormat Xml and
                                            // gets no source-code file here.
                                            if (isReportLanguageFilter)
                                            {
                                                var reportCopy = report.Clone() as StiReport;

                                                StiDataResourceHelper.SaveSnapshot(reportCopy);

                                                var service = reportServices.FirstOrDefault(x => x is StiXmlReportSLService);
                                                reportCopy.Save(service, saveFileWindow.FullFileName);
                                                report.SaveFormat = StiReportSaveFormatId.Xml;

                                                reportCopy.Dispose();
                                            }
                                            else
                                            {
                                                var service = reportServices.FirstOrDefault(x => x is StiXmlReportSLService);
                                                report.Save(service, saveFileWindow.FullFileName);
                                                report.SaveFormat = StiReportSaveFormatId.SingleFile;

                                                if (report.Info.AutoSaveReportToReportClass)
                                                    report.SaveReportSourceCode(Path.ChangeExtension(saveFileWindow.FullFileName, report.Language.GetProvider().FileExtension));

                                                StiRecent.Current.AddLocalFile(saveFileWindow.FullFileName);
                                            }
                                        }

                                        break;
                                    }
                                #endregion
                            }

                            // Also adds the designer's current file name to the recent list. After
                            // an ordinary save this is the new path; after an embedded-data save
                            // it is the previous name.
                            if (designer != null && StiDesigner.CanDesignerChangeReportFileName)
                            {
                                StiRecent.Current.AddLocalFile(designer.ReportFileName);
                            }

                            // The modified flag is cleared only in the format branch; compiled and
                            // source-code outputs leave it as it was.
                            report.IsModified = false;
                        }

                        // Cleared after every local save, including .dll, .exe and source code, so
                        // the designer no longer holds those item keys.
                        designer.ReportItemKey = null;
                        designer.ReportGoogleDriveItemKey = null;
                    }
                }
                else
                {
                    // Cancelled by a saving handler, yet reported as saved so the saved event
                    // below is raised.
                    saved = true;
                    designer.ReportNeverSaved = false;
                }
            }
            catch (Exception ex)
            {
                saved = false;
                // Logged under the StiReportSaveDialog type and shown to the user. With saved
                // false, no saved event follows.
                ex.Log(typeof(StiReportSaveDialog), "Saving report...ERROR");
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                // Runs on every exit from the try block, early returns included, so the designer
                // view is rebuilt even when nothing was saved.
                if (designer != null && designer.Report != null)
                {
                    designer.Builder.BuildReport(true);
                }

                // The Save As page is opened only after the rebuild.
                if (goToRibbonSaveAsThisPC)
                {
                    designer.GotoRibbonSaveAsThisPC();
                }
            }

            if (saved)
            {
                // Raised for a written file or a handler-cancelled save. Returns made inside the
                // try block never reach this line.
                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
            }

            // Hides the progress shown before writing; this line is reached on normal completion
            // and after a caught exception.
            Windows7Taskbar.HideTaskbarProgress();

            return saved;
        }

        /// <summary>
        /// Вывести диалог.
        /// </summary>
        public static bool SaveReportFromLocalFolder(StiDesignerControl designer, StiReport report, string localPath)
        {
            // Shows a standard SaveFileDialog and saves in the format implied by the chosen
            // extension and filter. The results follow the same rules as SaveReport, but there is
            // no cloud or more-options exit, and the designer is rebuilt only after a successful
            // save. A null designer returns false at once.
            if (designer == null) return false;
            var saved = false;
            try
            {
                if (designer != null)
                    designer.Refresh();

                var cancel = false;

                if (designer != null)
                    cancel = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, StiSaveEventSource.Designer);

                if (!cancel)
                {
                    using (var saveFileDialog = new SaveFileDialog())
                    {
                        // A null localPath falls back to the remembered default folder, then to an
                        // empty string.
                        saveFileDialog.InitialDirectory = localPath ?? StiRecent.Current.LocalDefaultFolder ?? string.Empty;
                        saveFileDialog.OverwritePrompt = true;
                        saveFileDialog.DefaultExt = "mrt";
                        saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs"));
                        saveFileDialog.RestoreDirectory = true;
                        // The suggested name is the designer's file name without its extension.
                        // DefaultExt supplies "mrt" when the user types no extension.
                        saveFileDialog.FileName = designer != null ? Path.GetFileNameWithoutExtension(designer.ReportFileName) : report.ReportFile;

                        // The dialog filter is built from the formats available for this report,
                        // so list positions line up with filter entries.
                        var list = StiReportSaveFormatHelper.GetAvailableFormats(report);
                        saveFileDialog.Filter = StiReportSaveFormatHelper.ConvertToFileDialogFilter(list);

                        // The default format depends on the designer settings, the report, and
                        // whether a ReportKey is set.
                        var initialFormatId = StiReportSaveFormatHelper.GetDefaultFormatId(designer.Info, report, !string.IsNullOrEmpty(designer.ReportKey));
                        // FilterIndex is 1-based while FindIndex is 0-based: a default format at
                        // list position 2 selects filter 3. When the format is absent (-1), the
                        // dialog keeps its own selection.
                        var initialFormatIndex = list.FindIndex(format => format.Id == initialFormatId);
                        if (initialFormatIndex != -1)
                        {
                            //+1 - Это индекс фильтра в диалоге SaveFileDialog 
                            saveFileDialog.FilterIndex = initialFormatIndex + 1;
                        }

                        //+1 - Это индекс фильтра в диалоге SaveFileDialog 
                        var indexFileExtJsonFile = list.FindIndex(format => format.Id == StiReportSaveFormatId.Json) + 1;

                        // Continues only on OK with a non-empty file name; otherwise saved stays
                        // false and the finally block skips the rebuild.
                        if (saveFileDialog.ShowDialog(designer.FindForm()) == DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            // The chosen folder is remembered as the new default only when no
                            // explicit folder was passed in.
                            if (localPath == null)
                                StiRecent.Current.LocalDefaultFolder = Path.GetDirectoryName(saveFileDialog.FileName);

                            var pass = string.Empty;
                            // Compares the last four characters without regard to case, matching
                            // the lower-cased extension used below.
                            if (string.Equals(saveFileDialog.FileName.Substring(saveFileDialog.FileName.Length - 4, 4), ".mrx", StringComparison.OrdinalIgnoreCase))
                            {
                                // A known ReportKey is reused; otherwise the password prompt runs,
                                // and cancelling it returns false before anything is written.
                                if (!string.IsNullOrEmpty(designer.ReportKey))
                                {
                                    pass = designer.ReportKey;
                                }
                                else
                                {
                                    using (var saveWindow = new StiSavePasswordForm())
                                    {
                                        var result = saveWindow.ShowDialog(designer.FindForm());
                                        if (result == DialogResult.OK)
                                            pass = saveWindow.Password;
                                        else
                                            return false;
                                    }
                                }
                            }

                            saved = true;

                            Windows7Taskbar.ShowTaskbarProgress(report.Designer, Windows7Taskbar.ThumbnailProgressState.Indeterminate);

                            // Taken from the chosen path and lower-cased with the invariant
                            // culture; for example Sales.MRZ gives ".mrz".
                            var ext = Path.GetExtension(saveFileDialog.FileName).ToLower(CultureInfo.InvariantCulture);
                            // The language provider's extension fills the filter templates used
                            // below.
                            var languageExt = report.Language.GetProvider().FileExtension;

                            if (ext == ".dll")
                            {
                                #region DLL File
                                // Same compile sequence as in SaveReport. The current directory
                                // may be switched and the old compiled instance is cleared before
                                // the library is written. Checks and compiler errors are then
                                // shown without undoing the file.
                                if (StiOptions.Engine.AllowSetCurrentDirectory)
                                    Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                                report.CompiledReport = null;
                                report.Compile(saveFileDialog.FileName, StiOutputType.ClassLibrary);
                                if (designer != null)
                                {
                                    if (designer.CheckHelper != null)
                                    {
                                        designer.CheckHelper.BuildChecks(report, false);
                                        if (designer.CheckHelper.ErrorsCount > 0)
                                            StiMessageBox.Show(StiLocalization.Get("Errors", "ReportCannotBeSaveDueToErrors"),
                                                StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs")),
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (designer != null)
                                {
                                    var compilerResults = report.CompilerResults;
                                    if (compilerResults?.Errors?.Count > 0)
                                    {
                                        designer.InvokeShowingCompilerResults(compilerResults);
                                    }
                                }
                                #endregion
                            }
                            else if (ext == ".exe")
                            {
                                #region EXE File
                                if (StiOptions.Engine.AllowSetCurrentDirectory)
                                    Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                                report.CompiledReport = null;
                                // Standalone executable; the check and compiler-error reporting
                                // below mirror the class-library branch.
                                report.CompileStandaloneReport(saveFileDialog.FileName, StiStandaloneReportType.Show);
                                if (designer != null)
                                {
                                    if (designer.CheckHelper != null)
                                    {
                                        designer.CheckHelper.BuildChecks(report, false);
                                        if (designer.CheckHelper.ErrorsCount > 0)
                                            StiMessageBox.Show(StiLocalization.Get("Errors", "ReportCannotBeSaveDueToErrors"),
                                                StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs")),
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (designer != null && report.CompilerResults.Errors.Count > 0)
                                {
                                    designer.InvokeShowingCompilerResults(report.CompilerResults);
                                }
                                #endregion
                            }
                            else if (ext == ".cs" || ext == ".vb")
                            {
                                if (designer != null)
                                    designer.Refresh();

                                // Filter holds description/pattern pairs, so the chosen filter's
                                // description sits at (FilterIndex - 1) * 2; for example with
                                // "A|*.mrt|B|*.cs" and FilterIndex 2 the index is 2, giving "B".
                                var filterTypes = saveFileDialog.Filter.Split('|');
                                var fileTypes = string.Format(Loc.Get("FileFilters", "InheritedLanguageFiles"),
                                    report.Language, languageExt, languageExt).Split('|');
                                // That description is compared with element 0 of the formatted
                                // inherited-language template, which decides the second argument
                                // of SaveReportSourceCode.
                                var isReportLanguageFilter = filterTypes[(saveFileDialog.FilterIndex - 1) * 2] == fileTypes[0];

                                report.SaveReportSourceCode(saveFileDialog.FileName, isReportLanguageFilter);
                            }
                            else
                            {
                                var reportServices = StiSLService.GetReportSLServices(StiSLActions.Save);

                                var fileTypes =
                                    string.Format(Loc.Get("FileFilters", "ReportEmbededDataFiles"), report.Language, languageExt, languageExt).Split('|');
                                // Same description lookup, compared with the embedded-data
                                // template; a match makes the default case save a snapshot copy.
                                var isReportLanguageFilter = saveFileDialog.Filter.Split('|')[(saveFileDialog.FilterIndex - 1) * 2] == fileTypes[0];

                                // Ordinary saves update the designer's saved state and, where
                                // allowed, its file name; the embedded-data copy leaves both
                                // untouched.
                                if (designer != null && !isReportLanguageFilter)
                                {
                                    designer.ReportNeverSaved = false;
                                    if (StiDesigner.CanDesignerChangeReportFileName) designer.ReportFileName = saveFileDialog.FileName;
                                    designer.Refresh();
                                }

                                report.ReportFile = saveFileDialog.FileName;

                                var extLower = ext.ToLower(CultureInfo.InvariantCulture);
                                switch (extLower)
                                {
                                    #region mrz
                                    case ".mrz":
                                        {                                
                                            // Writes with each CydeRoedReportSLService found, as
                                            // in SaveReport. The recent-file entry is added once
                                            // after the switch.
                                            foreach (StiReportSLService service in reportServices)
                                            {
                                                if (service is CydeRoedReportSLService)
                                                {
                                                    report.Save(service, saveFileDialog.FileName);
                                                    report.SaveFormat = StiReportSaveFormatId.Packed;

                                                    if (report.Info.AutoSaveReportToReportClass)
                                                        report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                                }
                                            }
                                            break;
                                        }
                                    #endregion

                                    #region mrx
                                    case ".mrx":
                                        {
                                            report.SaveEncryptedReport(saveFileDialog.FileName, pass);
                                            report.SaveFormat = StiReportSaveFormatId.Encrypted;
                                            // The password is kept as the designer's ReportKey, so
                                            // the next .mrx save reuses it without prompting.
                                            designer.ReportKey = pass;
                                            if (report.Info.AutoSaveReportToReportClass)
                                                report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                            break;
                                        }
                                    #endregion

                                    #region mrt
                                    default:
                                        {
                                            // JSON is chosen by filter position, not by extension.
                                            // If JSON is not among the formats,
                                            // indexFileExtJsonFile is -1 + 1 = 0, which never
                                            // equals the 1-based FilterIndex.
                                            if (indexFileExtJsonFile == saveFileDialog.FilterIndex)
                                            {
                                                var service =
                                                    reportServices.FirstOrDefault(x => x is StiJsonReportSLService);
                                                report.Save(service, saveFileDialog.FileName);
                                                report.SaveFormat = StiReportSaveFormatId.Json;
                                                if (report.Info.AutoSaveReportToReportClass)
                                                    report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                            }
                                            else
                                            {
                                                // With the embedded-data filter the snapshot is
                                                // taken on a clone, which is written and disposed.
                                                // The designer's report only records SaveFormat Xml.
                                                if (isReportLanguageFilter)
                                                {
                                                    var reportCopy = report.Clone() as StiReport;

                                                    StiDataResourceHelper.SaveSnapshot(reportCopy);

                                                    var service =
                                                        reportServices.FirstOrDefault(x => x is StiXmlReportSLService);
                                                    reportCopy.Save(service, saveFileDialog.FileName);
                                                    report.SaveFormat = StiReportSaveFormatId.Xml;

                                                    reportCopy.Dispose();
                                                }
                                                else
                                                {
                                                    var service =
                                                        reportServices.FirstOrDefault(x => x is StiXmlReportSLService);
                                                    report.Save(service, saveFileDialog.FileName);
                                                    report.SaveFormat = StiReportSaveFormatId.SingleFile;
                                                    if (report.Info.AutoSaveReportToReportClass)
                                                        report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                                }
                                            }

                                            break;
                                        }
                                    #endregion
                                }

                                // Here the recent lists are updated once for every format of this
                                // branch, the embedded-data copy included, using the pages'
                                // dashboard flag.
                                StiDashboardRecentHelper.Add(report.Pages.ContainsDashboards, saveFileDialog.FileName, true);
                                StiRecent.Current.AddLocalFile(saveFileDialog.FileName);

                                // Adds the designer's file name too; it equals the new path unless
                                // the embedded-data filter left the previous name in place.
                                if (designer != null && StiDesigner.CanDesignerChangeReportFileName)
                                {
                                    StiRecent.Current.AddLocalFile(designer.ReportFileName);
                                }

                                // Cleared only here, not for .dll, .exe or source-code output.
                                report.IsModified = false;
                            }

                            // Cleared after any local save, so the designer no longer holds those
                            // item keys.
                            designer.ReportItemKey = null;
                            designer.ReportGoogleDriveItemKey = null;
                        }
                    }
                }
                else
                {
                    // The saving handler cancelled the save; it is treated as saved so the rebuild
                    // and the saved event still run.
                    saved = true;
                    designer.ReportNeverSaved = false;
                }
            }
            catch (Exception ex)
            {
                saved = false;
                ex.Log(typeof(StiReportSaveDialog), "Saving report...ERROR");
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                // The designer is rebuilt only when saved is true, so a dismissed dialog leaves
                // the view as it is.
                if (saved)
                {
                    if (designer?.Report != null)
                    {
                        designer.Builder.BuildReport(true);
                    }
                }
            }

            if (saved)
            {
                // Raised for a written file or a handler-cancelled save. The return after a
                // cancelled password prompt skips this and the taskbar reset below.
                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
            }

            Windows7Taskbar.HideTaskbarProgress();

            return saved;
        }
    }
}
