/*
 * Saves the designer's current report in a format the user picks, through one of two entry points:
 * SaveReport shows StiSaveThisFileWindow, while SaveReportFromLocalFolder shows a Windows Forms
 * SaveFileDialog whose filter list is built from the registered save services and designer
 * options. Both first raise the global saving event and skip any dialog when it returns true.
 * Otherwise they branch on the lowercased file extension: .dll and .exe compile the report, .cs
 * and .vb write its source code, and .mrt, .mrz and .mrx write the report file through a save
 * service or with encryption. An .mrx save needs a password, taken from designer.ReportKey or
 * asked for in StiCloudSavePasswordWindow, and any other extension clears ReportKey. Both methods
 * end the same way: an exception is shown and turns the result to false, and the global saved
 * event fires only when the result is true.
 */
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Password;
using Stimulsoft.Base.RecentFiles;
using ObtaFen.Ribbon.Ribbon22;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;


namespace ObtaFen
{
    /// <summary>
    /// Holds no state of its own; each call works only on the designer and report passed in, plus
    /// global StiOptions and StiRecent settings.
    /// </summary>
    internal static class StiCloudReportSaveDialog
    {
        #region Methods
        /// <summary>
        /// Returns true when the report was written or compiled, and also when the saving event
        /// returns true. Returns false for a null designer, a dismissed dialog, the more-options
        /// path, a dismissed password window or any exception. eventSource is passed on to the
        /// saving event only.
        /// </summary>
        public static bool SaveReport(StiDesignerControl designer, StiReport report, StiSaveEventSource eventSource = StiSaveEventSource.UserAction)
        {
            if (designer == null) return false;

            var result = false;
            try
            {
                // The saving event is raised before any window opens; a true result skips the
                // dialog and reaches the final else, which sets result to true so the saved event
                // still fires.
                var cancel = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, eventSource);
                if (!cancel)
                {
                    var saveYourFileDialog = new StiSaveThisFileWindow(designer)
                    {
                        Owner = designer.Parameters.GetRootWindow()
                    };

                    var dialogResult = saveYourFileDialog.ShowDialog();
                    if (dialogResult == true)
                    {
                        // More options hands off to the ribbon's save-as page and returns false
                        // from inside the try, so the saved event below is not raised and nothing
                        // is written here.
                        if (saveYourFileDialog.IsMoreOptionsMode)
                        {
                            designer.GotoRibbonSaveAsThisPC();
                            return false;
                        }

                        var extension = saveYourFileDialog.Extension.ToLowerInvariant();
                        var password = string.Empty;

                        // An .mrx save reuses designer.ReportKey when one is set, so a report that
                        // already holds a key is re-encrypted without asking. Otherwise the
                        // password window must be confirmed, or the method returns false with
                        // nothing written. Every other extension drops the key, so a later .mrx
                        // save asks again.
                        if (extension == ".mrx")
                        {
                            if (string.IsNullOrEmpty(designer.ReportKey))
                            {
                                var passwordWindow = new StiCloudSavePasswordWindow(designer)
                                {
                                    Owner = designer.Parameters.GetRootWindow()
                                };
                                dialogResult = passwordWindow.ShowDialog();
                                if (dialogResult == true)
                                {
                                    password = passwordWindow.Password;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                password = designer.ReportKey;
                            }
                        }
                        else
                        {
                            designer.ReportKey = null;
                        }

                        // result is set before compiling or writing, so compiler errors, which are
                        // only shown through InvokeShowingCompilerResults, leave the return value
                        // true; only an exception turns it to false.
                        result = true;
                        if (extension == ".dll")
                        {
                            // The .dll branch always moves the process's current directory to the
                            // application directory, then clears CompiledReport before Compile
                            // writes a class library to the chosen path.
                            Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;
                            report.CompiledReport = null;
                            report.Compile(saveYourFileDialog.FullFileName, StiOutputType.ClassLibrary);

                            if (report.CompilerResults.Errors.Count > 0)
                                designer.InvokeShowingCompilerResults(report.CompilerResults);
                        }
                        else if (extension == ".exe")
                        {
                            // Unlike the .dll branch, the current directory changes here only when
                            // AllowSetCurrentDirectory is on.
                            if (StiOptions.Engine.AllowSetCurrentDirectory)
                                Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                            report.CompiledReport = null;
                            report.CompileStandaloneReport(saveYourFileDialog.FullFileName, StiStandaloneReportType.Show);

                            if (report.CompilerResults.Errors.Count > 0)
                                designer.InvokeShowingCompilerResults(report.CompilerResults);
                        }
                        else if (extension == ".cs" || extension == ".vb")
                        {
                            // For .cs, extW becomes "*.cs". The localized InheritedLanguageFiles
                            // template is filled with the language and that pattern twice, then
                            // split on '|', and its first element, the label part, is compared
                            // with the filter the user picked. A match passes true to
                            // SaveReportSourceCode; any other filter uses the single-argument
                            // call.
                            var extW = $"*{saveYourFileDialog.Extension}";
                            var filterStrings = string.Format(StiLocalization.Get("FileFilters", "InheritedLanguageFiles"), report.Language, extW, extW).Split('|');
                            if (saveYourFileDialog.FilterText == filterStrings[0])
                            {
                                report.SaveReportSourceCode(saveYourFileDialog.FullFileName, true);
                            }
                            else
                            {
                                report.SaveReportSourceCode(saveYourFileDialog.FullFileName);
                            }
                        }
                        else
                        {
                            // Only report-file formats reach this branch, so compile and
                            // source-code saves leave ReportNeverSaved, ReportFileName, the window
                            // title and IsModified unchanged.
                            if (designer != null)
                            {
                                designer.ReportNeverSaved = false;
                                if (StiOptions.Designer.CanDesignerChangeReportFileName)
                                    designer.ReportFileName = saveYourFileDialog.FullFileName;

                                // The title uses the text after the last backslash. For example,
                                // C:\Reports\Sales.mrt gives "Sales.mrt - " plus the localized
                                // designer title, and a name with no backslash is used whole. When
                                // CanDesignerChangeReportFileName is off, the title is built from
                                // the previous ReportFileName rather than the path just chosen.
                                string fileName = designer.ReportFileName;
                                if (fileName.IndexOf("\\", StringComparison.InvariantCulture) != -1)
                                {
                                    fileName = fileName.Substring(fileName.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);
                                }
                                designer.WindowTitle = fileName + " - " + StiLocalization.Get("FormDesigner", "title");
                            }

                            // sl holds the services registered for saving; each case below picks
                            // from it by service type rather than by position.
                            var sl = StiSLService.GetReportSLServices(StiSLActions.Save);
                            switch (extension)
                            {
                                case ".mrt":
                                    // IsJsonFilter chooses between the JSON and XML services for
                                    // the same .mrt extension. With AutoSaveReportToReportClass
                                    // set, source code is also written beside the file under the
                                    // language provider's extension; for example, Sales.mrt gains
                                    // Sales.cs when that extension is cs.
                                    if (saveYourFileDialog.IsJsonFilter)
                                    {
                                        var ssl = sl.FirstOrDefault(x => x is StiJsonReportSLService);
                                        report.Save(ssl, saveYourFileDialog.FullFileName);
                                        if (report.Info.AutoSaveReportToReportClass)
                                            report.SaveReportSourceCode(Path.ChangeExtension(saveYourFileDialog.FullFileName, report.Language.GetProvider().FileExtension));

                                        // Each report-file case adds the path to the recent local
                                        // files only after the write call returns, so an exception
                                        // from Save keeps it off the list.
                                        StiRecent.Current.AddLocalFile(saveYourFileDialog.FullFileName, save: false);
                                    }
                                    else
                                    {
                                        var ssl = sl.FirstOrDefault(x => x is StiXmlReportSLService);
                                        report.Save(ssl, saveYourFileDialog.FullFileName);
                                        if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveYourFileDialog.FullFileName, report.Language.GetProvider().FileExtension));

                                        StiRecent.Current.AddLocalFile(saveYourFileDialog.FullFileName, save: false);
                                    }
                                    break;
                                case ".mrz":
                                    // Every registered packed service writes to the same file, so
                                    // the last one wins when there are several. Like the other
                                    // formats, this branch passes FullFileName.
                                    foreach (var ssl in sl)
                                    {
                                        if (ssl is CydeRoedReportSLService)
                                        {
                                            report.Save(ssl, saveYourFileDialog.FullFileName);
                                            if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveYourFileDialog.FullFileName, report.Language.GetProvider().FileExtension));
                                        }
                                    }

                                    StiRecent.Current.AddLocalFile(saveYourFileDialog.FullFileName, save: false);
                                    break;
                                case ".mrx":
                                    // The password comes from the .mrx step above: either the
                                    // existing ReportKey or the one just confirmed in the password
                                    // window.
                                    report.SaveEncryptedReport(saveYourFileDialog.FullFileName, password);
                                    if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveYourFileDialog.FullFileName, report.Language.GetProvider().FileExtension));

                                    StiRecent.Current.AddLocalFile(saveYourFileDialog.FullFileName, save: false);
                                    break;
                            }
                            // IsModified is cleared after the switch, once the chosen file has
                            // been written.
                            report.IsModified = false;
                        }
                        // ReportItemKey is cleared after every branch of a confirmed dialog,
                        // compile and source-code saves included.
                        designer.ReportItemKey = null;
                    }
                    }
                    else
                    {
                        result = true;
                    }
            }
            catch (Exception ex)
            {
                // An exception from any step, a dialog or a save, is shown to the user and makes
                // the method return false without raising the saved event.
                result = false;

                StiWpfExceptionProvider.Show(ex);
            }

            //Event
            if (result)
                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);

            return result;
        }

        /// <summary>
        /// Follows the same flow as SaveReport, but the file and format come from a Windows Forms
        /// SaveFileDialog, and the saving event is raised with StiSaveEventSource.LocalFolder. A
        /// null localPath opens the dialog in the remembered LocalDefaultFolder, or in an empty
        /// directory if none is stored, and updates that folder after a save.
        /// </summary>
        public static bool SaveReportFromLocalFolder(StiDesignerControl designer, StiReport report, string localPath)
        {
            if (designer == null) return false;

            var result = false;
            try
            {
                var cancel = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, StiSaveEventSource.LocalFolder);
                if (!cancel)
                {
                    // The using block disposes the dialog on every exit, including the early
                    // return when the password window is dismissed.
                    using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        if (localPath != null)
                            saveFileDialog.InitialDirectory = localPath;
                        else
                            saveFileDialog.InitialDirectory = StiRecent.Current.LocalDefaultFolder ?? "";

                        // startFolder becomes the directory part of report.ReportFile after
                        // trimming; if Path.GetDirectoryName throws on the value, it is set to
                        // null instead.
                        var startFolder = report.ReportFile;
                        if (!string.IsNullOrEmpty(startFolder))
                        {
                            try
                            {
                                startFolder = startFolder.Trim();
                                startFolder = Path.GetDirectoryName(startFolder);
                            }
                            catch
                            {
                                startFolder = null;
                            }
                        }

                        var sl = StiSLService.GetReportSLServices(StiSLActions.Save);

                        // jsonFilterIndex counts from 1 because SaveFileDialog.FilterIndex is
                        // 1-based. For example, if the JSON service is third in sl,
                        // jsonFilterIndex is 3. It stays -1 when no JSON service is registered, so
                        // no filter index can match it.
                        var jsonFilterIndex = -1;
                        var index = 1;
                        foreach (var ssl in sl)
                        {
                            if (ssl is StiJsonReportSLService)
                            {
                                jsonFilterIndex = index;
                                break;
                            }
                            index += 1;
                        }

                        // extension is the report language's source-file extension, not the chosen
                        // file's; it fills the source-code filter templates here and the
                        // inherited-filter check below.
                        var extension = report.Language.GetProvider().FileExtension;
                        // Optional entries are appended after the service filters, each with a
                        // leading '|', so the filter string stays a run of label|pattern pairs and
                        // the service filters keep the first positions.
                        saveFileDialog.Filter = StiSLService.GetReportFilters(StiSLActions.Save);
                        if (StiOptions.Designer.AllowSaveToAssembly)
                            saveFileDialog.Filter += $"|{StiLocalization.Get("FileFilters", "DllFiles")}";
                        if (StiOptions.Designer.AllowSaveToSourceCode)
                            saveFileDialog.Filter += $"|{string.Format(StiLocalization.Get("FileFilters", "LanguageFiles"), report.Language, extension, extension)}";
                        if (StiOptions.Designer.AllowSaveSourceCodeForInheritedReports)
                            saveFileDialog.Filter += $"|{string.Format(StiLocalization.Get("FileFilters", "InheritedLanguageFiles"), report.Language, extension, extension)}";
                        if (StiOptions.Designer.AllowSaveStandaloneReport)
                            saveFileDialog.Filter += $"|{string.Format(StiLocalization.Get("FileFilters", "StandaloneReportFiles"), report.Language, extension, extension)}";

                        saveFileDialog.RestoreDirectory = true;
                        saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSaveAs"));
                        saveFileDialog.FileName = Path.GetFileNameWithoutExtension(designer.ReportFileName);
                        // The dialog preselects entry 2 when the designer holds a report key.
                        // Otherwise it preselects entry 4 when ReportFileName names an existing
                        // JSON report, and entry 1 in all other cases. These are positions in the
                        // filter list built above.
                        var filterIndex = 1;
                        if (!string.IsNullOrEmpty(designer.ReportKey)) filterIndex = 2;
                        else if (System.IO.File.Exists(designer.ReportFileName) && StiReport.IsJsonFile(designer.ReportFileName)) filterIndex = 4;
                        saveFileDialog.FilterIndex = filterIndex;
                        // An empty FileName after OK is handled like a dismissed dialog: nothing
                        // is saved and result stays false.
                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            if (localPath == null)
                                StiRecent.Current.LocalDefaultFolder = Path.GetDirectoryName(saveFileDialog.FileName);

                            // The chosen path is added to the recent local files right after the
                            // dialog closes, before the password step or any write.
                            StiRecent.Current.AddLocalFile(saveFileDialog.FileName, save: false);

                            // The extension is lowercased, so a name ending in .MRX follows the
                            // .mrx path.
                            string fileExt = Path.GetExtension(saveFileDialog.FileName).ToLowerInvariant();
                            string password = string.Empty;

                            if (fileExt == ".mrx")
                            {
                                if (string.IsNullOrEmpty(designer.ReportKey))
                                {
                                    var passwordWindow2 = new StiCloudSavePasswordWindow(designer)
                                    {
                                        Owner = designer.Parameters.GetRootWindow()
                                    };
                                    var result2 = passwordWindow2.ShowDialog();
                                    if (result2 == true)
                                    {
                                        password = passwordWindow2.Password;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    password = designer.ReportKey;
                                }
                            }
                            else
                            {
                                designer.ReportKey = null;
                            }

                            result = true;
                            if (fileExt == ".dll")
                            {
                                Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;
                                report.CompiledReport = null;
                                report.Compile(saveFileDialog.FileName, StiOutputType.ClassLibrary);

                                if (report.CompilerResults.Errors.Count > 0)
                                    designer.InvokeShowingCompilerResults(report.CompilerResults);
                            }
                            else if (fileExt == ".exe")
                            {
                                if (StiOptions.Engine.AllowSetCurrentDirectory)
                                    Environment.CurrentDirectory = StiOptions.Configuration.ApplicationDirectory;

                                report.CompiledReport = null;
                                report.CompileStandaloneReport(saveFileDialog.FileName, StiStandaloneReportType.Show);

                                if (report.CompilerResults.Errors.Count > 0)
                                    designer.InvokeShowingCompilerResults(report.CompilerResults);
                            }
                            else if (fileExt == ".cs" || fileExt == ".vb")
                            {
                                // The split filter alternates label and pattern, so the chosen
                                // label sits at (FilterIndex - 1) * 2. For example, FilterIndex 3
                                // reads element 4, the third label. A match with the inherited
                                // template's label selects the inherited source-code form.
                                var inheritedFilterString = string.Format(StiLocalization.Get("FileFilters", "InheritedLanguageFiles"), report.Language, extension, extension);
                                var filterString = saveFileDialog.Filter.Split('|');
                                var inheritedFilterStrings = inheritedFilterString.Split('|');

                                if (filterString[(saveFileDialog.FilterIndex - 1) * 2] == inheritedFilterStrings[0])
                                {
                                    report.SaveReportSourceCode(saveFileDialog.FileName, true);
                                }
                                else
                                {
                                    report.SaveReportSourceCode(saveFileDialog.FileName);
                                }
                            }
                            else
                            {
                                // For report-file formats, RefreshReportFile is called after
                                // ReportFileName may have been replaced by the chosen path,
                                // instead of setting the title directly as SaveReport does.
                                if (designer != null)
                                {
                                    designer.ReportNeverSaved = false;
                                    if (StiOptions.Designer.CanDesignerChangeReportFileName)
                                        designer.ReportFileName = saveFileDialog.FileName;

                                    string fileName = designer.ReportFileName;
                                    if (fileName.IndexOf("\\", StringComparison.InvariantCulture) != -1)
                                    {
                                        fileName = fileName.Substring(fileName.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);
                                    }
                                    designer.RefreshReportFile();
                                }

                                switch (fileExt)
                                {
                                    case ".mrt":
                                        foreach (var ssl in sl)
                                        {
                                            // A FilterIndex equal to jsonFilterIndex picks the
                                            // JSON service, and any other filter picks the XML
                                            // one. When no JSON service is registered,
                                            // jsonFilterIndex is -1 and the XML service is used.
                                            if (saveFileDialog.FilterIndex == jsonFilterIndex)
                                            {
                                                var ssl2 = sl.FirstOrDefault(x => x is StiJsonReportSLService);
                                                report.Save(ssl2, saveFileDialog.FileName);
                                                if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                            }
                                            else
                                            {
                                                var ssl2 = sl.FirstOrDefault(x => x is StiXmlReportSLService);
                                                report.Save(ssl2, saveFileDialog.FileName);
                                                if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                            }
                                        }
                                        break;
                                    case ".mrz":
                                        // Each CydeRoedReportSLService found in sl writes the
                                        // report to the chosen path, followed by the optional
                                        // source-code file.
                                        foreach (var ssl in sl)
                                        {
                                            if (ssl is CydeRoedReportSLService)
                                            {
                                                report.Save(ssl, saveFileDialog.FileName);
                                                if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                            }
                                        }
                                        break;
                                    case ".mrx":
                                        // The password is either the existing ReportKey or the one
                                        // confirmed in the password window above.
                                        report.SaveEncryptedReport(saveFileDialog.FileName, password);
                                        if (report.Info.AutoSaveReportToReportClass) report.SaveReportSourceCode(Path.ChangeExtension(saveFileDialog.FileName, report.Language.GetProvider().FileExtension));
                                        break;
                                }

                                // Unlike SaveReport, this path also adds ReportFileName to the
                                // designer's recent files, and only when the designer is allowed
                                // to change the file name.
                                if (StiOptions.Designer.CanDesignerChangeReportFileName)
                                    designer.AddRecentFile(designer.ReportFileName);

                                report.IsModified = false;
                            }
                            designer.ReportItemKey = null;
                        }
                    }
                }
                else
                {
                    // A true result from the saving event skips the dialog entirely but still
                    // counts as success, so the saved event below fires.
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown through StiWpfExceptionProvider and makes the method
                // return false, so the saved event is not raised.
                result = false;

                StiWpfExceptionProvider.Show(ex);
            }

            //Event
            if (result)
                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);

            return result;
        }
        #endregion
    }
}
