/*
 * Implements the WPF report designer's main-menu commands: creating, opening and saving reports,
 * pages and forms, deleting pages, previewing and printing, and opening the wizard, setup and
 * checker windows. Each command takes the designer control and mostly works on designer.Report,
 * catching exceptions and showing them through StiWpfExceptionProvider.Show instead of rethrowing.
 * A new blank report passes through InvokeRegNewReport, which serializes the prepared report and
 * loads that text into the designer's own report object. Preview, quick print and print share one
 * private InvokeReportPreview, which uses designer.LockReportPreview against re-entry and resets
 * render state in its finally block. Page edits record an undo step before changing Pages and
 * rebuild the designer afterwards.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.WpfDesign.Check;
using Stimulsoft.Report.WpfDesign.Wizards;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        public sealed partial class MainMenu
        {
            #region Methods

            /// <summary>
            /// Shows the trial-days window modally and returns at once when there is no current
            /// account or user. A true dialog result makes the designer re-apply its current
            /// selection.
            /// </summary>
            public static void InvokeTrialDaysLeft(StiWpfDesignerControl designer)
            {
                var user = StiAccountSettings.CurrentAccount?.User;
                if (user == null) return;

                // The native handle of the WPF window that hosts the designer becomes the owner of
                // a dialog that takes a Win32 handle, so the dialog stays over the designer.
                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(designer)).Handle;

                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetTrialDaysLeftWindow();
                if (window.ShowDialog(handle) == true)
                {
                    // The selected set is kept, SelectedObject is cleared, and the set is assigned
                    // back before the change event is raised. Code bound to the selection then
                    // reads it again after the dialog closes.
                    var selectedObjects = designer.SelectedObjects;
                    designer.SelectedObject = null;
                    designer.SelectedObjects = selectedObjects;
                    designer.InvokeSelectedObjectsChanged();
                }
            }

            /// <summary>
            /// Shows the get-started window modally over the designer's host window and ignores its
            /// result. It does nothing when there is no current account.
            /// </summary>
            public static void InvokeGetStarted(StiWpfDesignerControl designer)
            {
                if (StiAccountSettings.CurrentAccount == null)
                    return;

                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(designer)).Handle;

                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetStartedWindow();
                window.ShowDialog(handle);
            }

            /// <summary>
            /// Makes the designer edit the content of report. designer.Report keeps its identity:
            /// it is created only when null, then refilled from a string serialization of report.
            /// Afterwards report is only the source and is not the object being edited. Designer
            /// refreshes stay locked until the new report is built, then one Refresh runs.
            /// </summary>
            public static void InvokeRegNewReport(StiWpfDesignerControl designer, StiReport report)
            {
                try
                {
                    #region Save Designer Param
                    // Designer parameters are stored while the previous report is still loaded.
                    designer.SaveDesignerParam();
                    #endregion

                    #region Refreshing
                    // Both locks hold back intermediate refreshes while the report is replaced and
                    // built. They are released just before the single Refresh at the end.
                    designer.LockTabControlRefresh = true;
                    designer.LockRefreshDesigner = true;
                    #endregion

                    if (designer.Report != null) designer.Report.CurrentPage = 0;

                    report.CurrentPage = 0;

                    // The dictionary reset runs only when a different report replaces an existing
                    // one. The new report's data store, sources, databases, relations, variables
                    // and restrictions are emptied, then initialized from the current report. It
                    // is skipped when the designer has no report yet, or when report is already
                    // the designer's report.
                    if (designer.Report != null && designer.Report != report)
                    {
                        report.Dictionary.DataStore.Clear();
                        report.Dictionary.DataSources.Clear();
                        report.Dictionary.Databases.Clear();
                        report.Dictionary.Relations.Clear();
                        report.Dictionary.Variables.Clear();
                        report.Dictionary.Restrictions.Clear();

                        StiDictionaryInitializer.Initialize(designer.Report, report);
                    }

                    if (designer.Report != null)
                    {
                        // The previous report's Tag is carried over to the incoming report.
                        report.Tag = designer.Report.Tag;
                    }

                    StiDictionary.DoAutoSynchronize(report);

                    // The modified flag is read before serialization and put back on
                    // designer.Report after loading. The designer then shows the same modified
                    // state that the incoming report had.
                    var isModified = report.IsModified;

                    // The whole report, including its dictionary, is passed to the designer as
                    // serialized text. LoadFromString then fills the designer's existing report
                    // object.
                    var sss = report.SaveToString();

                    #region Refreshing
                    if (designer.Report == null) designer.Report = new StiReport();
                    designer.Report.LoadFromString(sss);
                    designer.Report.IsModified = isModified;

                    // Selecting Pages[0] requires the loaded report to have at least one page.
                    // Setting Designer links the loaded report back to this control.
                    designer.Report.ResetSelection();
                    designer.Report.Pages[0].Select();
                    designer.Report.Designer = designer;

                    StiDictionary.DoAutoSynchronize(report);
                    #endregion

                    // Keys are cleared and ReportNeverSaved is set, so a later InvokeReportSave
                    // can go through Save As. Undo history belonged to the previous content, so it
                    // is dropped.
                    designer.ReportKey = null;
                    designer.ReportItemKey = null;
                    designer.ReportNeverSaved = true;
                    if (designer.UndoRedo != null) designer.UndoRedo.Clear();

                    // The file name comes from the report name: ReportName "Report" gives
                    // "Report.mrt". This happens only when the global option allows the designer
                    // to change it.
                    if (StiWpfDesigner.CanDesignerChangeReportFileName)
                        designer.ReportFileName = designer.Report.ReportName + ".mrt";

                    // The report surface and toolbox are built while refresh is still locked. The
                    // locks are then released and one Refresh runs. The property grid is filled
                    // last so it reflects the first page selected above.
                    designer.Builder.BuildReport();
                    designer.InvokeBuidingToolbox();

                    designer.LockRefreshDesigner = false;
                    designer.LockTabControlRefresh = false;
                    designer.Refresh();

                    designer.AddSelectedToPropertyGrid();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the new-report dialog only when TestReportSave returns false.
            /// dontAskSaveReportInDesigner is true while the dialog runs and false afterwards.
            /// SetAutoSaveMode runs whether or not the dialog was opened.
            /// </summary>
            public static void InvokeReportNew(StiWpfDesignerControl designer)
            {
                try
                {
                    if (!designer.TestReportSave())
                    {
                        designer.dontAskSaveReportInDesigner = true;
                        StiWpfReportNewDialog.CreateNewReport(designer);
                        designer.dontAskSaveReportInDesigner = false;
                    }

                    designer.SetAutoSaveMode();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Raises the creating event first, and a true result from it cancels the command. The
            /// early return sits inside the outer try, so the created event in finally is raised
            /// even after a cancel or a shown exception.
            /// </summary>
            public static void InvokeReportNewBlank(StiWpfDesignerControl designer)
            {
                try
                {
                    bool isCancel = false;

                    if (designer != null)
                        isCancel = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer);

                    if (isCancel)
                        return;

                    try
                    {
                        if (!designer.TestReportSave())
                        {
                            designer.dontAskSaveReportInDesigner = true;

                            // A blank report is an empty StiReport passed through
                            // InvokeRegNewReport, the same path that loads any prepared report
                            // into the designer.
                            var report = new StiReport();
                            InvokeRegNewReport(designer, report);

                            designer.dontAskSaveReportInDesigner = false;
                        }

                        designer.SetAutoSaveMode();
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }
                }
                finally
                {
                    StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
                }
            }

            /// <summary>
            /// Passing -1 appends the new page instead of inserting it.
            /// </summary>
            public static void InvokePageNew(StiWpfDesignerControl designer)
            {
                InvokePageNew(designer, -1);
            }

            /// <summary>
            /// Adds a page under one undo step, rebuilds the designer and switches tab and
            /// CurrentPage to the given index. Outside metric regions the page is set to Letter
            /// size: ConvertFromHInches takes hundredths of an inch, so 850 by 1100 becomes 8.5 by
            /// 11 inches in the report's unit.
            /// </summary>
            public static void InvokePageNew(StiWpfDesignerControl designer, int index)
            {
                try
                {
                    var page = new StiPage(designer.Report);

                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    {
                        page.PaperSize = PaperKind.Letter;
                        page.PageWidth = designer.Report.Unit.ConvertFromHInches(850);
                        page.PageHeight = designer.Report.Unit.ConvertFromHInches(1100);
                    }

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageNew"));
                    if (index == -1)
                    {
                        // With -1, the tab to select is read from PageCodeIndex before the page is
                        // appended to the end of Pages.
                        index = designer.PageCodeIndex;
                        designer.Report.Pages.Add(page);
                    }
                    else
                    {
                        // Only the insert branch gives the page a name here, made unique within
                        // the report from a name generated for its type.
                        page.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(page));
                        designer.Report.Pages.Insert(index, page);
                    }

                    designer.Builder.BuildReport();

                    designer.tabControlDesigner.SelectedIndex = index;
                    designer.Report.CurrentPage = index;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeFormNew(StiWpfDesignerControl designer)
            {
                InvokeFormNew(designer, -1);
            }

            /// <summary>
            /// Works like InvokePageNew but for a dialog form, with no paper-size adjustment. -1
            /// appends the form and selects PageCodeIndex; any other index inserts it there under a
            /// generated unique name.
            /// </summary>
            public static void InvokeFormNew(StiWpfDesignerControl designer, int index)
            {
                try
                {
                    StiForm page = new StiForm(designer.Report);

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileFormNew"));
                    if (index == -1)
                    {
                        index = designer.PageCodeIndex;
                        designer.Report.Pages.Add(page);
                    }
                    else
                    {
                        page.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(page));
                        designer.Report.Pages.Insert(index, page);
                    }
                    // The form's caption is set from its name after either branch.
                    page.Text = page.Name;
                    designer.Builder.BuildReport();
                    designer.tabControlDesigner.SelectedIndex = index;
                    designer.Report.CurrentPage = index;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the report at path through the open-dialog helper and turns on auto-save mode.
            /// Returns the helper's result, or false when an exception was shown.
            /// </summary>
            public static bool InvokeReportOpen(StiWpfDesignerControl designer, string path)
            {
                try
                {
                    var isOpened = StiWpfReportOpenDialog.OpenReport(designer, path);

                    designer.SetAutoSaveMode();

                    return isOpened;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Same as the path overload, but for a load result that is already available.
            /// </summary>
            public static bool InvokeReportOpen(StiWpfDesignerControl designer, StiLoadResult loadResult)
            {
                try
                {
                    var isOpened = StiWpfReportOpenDialog.OpenReport(designer, loadResult);

                    designer.SetAutoSaveMode();

                    return isOpened;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// When a WCF opening handler is registered, the command returns only that handler's
            /// result and does not call SetAutoSaveMode. Otherwise the open dialog runs and
            /// auto-save mode is set. An exception gives false.
            /// </summary>
            public static bool InvokeReportOpen(StiWpfDesignerControl designer)
            {
                try
                {
                    bool result = false;

                    if (StiOptions.WCFService.WCFOpeningReportInDesignerEventIsUsed)
                        result = StiOptions.WCFService.InvokeWCFOpeningReportInDesigner(designer);

                    else
                    {
                        result = StiWpfReportOpenDialog.OpenReport(designer);

                        designer.SetAutoSaveMode();
                    }

                    return result;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Kept only for compatibility; does nothing and returns false.
            /// </summary>
            [Obsolete("Method 'InvokeReportOpenFromGoogleDocs' is not used more!")]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static bool InvokeReportOpenFromGoogleDocs(StiWpfDesignerControl designer)
            {
                return false;
            }

            /// <summary>
            /// Loads a saved page or form file into the current report under one undo step. The
            /// loading event may cancel the command. The return sits inside try, so the finally
            /// block still rebuilds the designer after a cancel, a closed dialog or an error.
            /// </summary>
            public static void InvokePageOpen(StiWpfDesignerControl designer)
            {
                try
                {
                    bool isCancel = StiOptions.Engine.GlobalEvents.InvokeLoadingPageInDesigner(designer);

                    if (isCancel)
                        return;

                    using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
                    {
                        StiSettings.Load();

                        // The start folder is the configured PageSaveLoadPath, or the saved
                        // setting when that is empty. It is used only if the folder exists.
                        var path = StiOptions.Designer.PageSaveLoadPath;
                        if (string.IsNullOrEmpty(path))
                            path = StiSettings.GetStr("StiDesigner", "PageSaveLoadPath", string.Empty);

                        if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                            openFileDialog.InitialDirectory = path;

                        openFileDialog.Filter = StiSLService.GetPageFilters(StiSLActions.Open);
                        openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageOpen"));
                        openFileDialog.RestoreDirectory = true;

                        if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                        {
                            // The folder of the chosen file is remembered in settings only when no
                            // fixed PageSaveLoadPath is configured.
                            path = StiOptions.Designer.PageSaveLoadPath;
                            if (string.IsNullOrEmpty(path))
                            {
                                StiSettings.Load();
                                StiSettings.Set("StiDesigner", "PageSaveLoadPath", Path.GetDirectoryName(openFileDialog.FileName));
                                StiSettings.Save();
                            }

                            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageOpen"));

                            StiPage page = null;
                            string pageName = null;
                            // The file's content decides whether a form or a normal page is built.
                            // The base name for the later unique name follows from that choice.
                            var pageType = StiWpfPageTypeHelper.GetPageTypeFromFile(openFileDialog.FileName);
                            if (pageType == "StiForm")
                            {
                                page = new StiForm();
                                pageName = "Form";
                            }
                            else
                            {
                                page = new StiPage();
                                pageName = "Page";
                            }

                            // The page joins Pages while loading so it has the report as context.
                            // It is removed again before naming, so the new name is chosen against
                            // the other pages only.
                            page.Report = designer.Report;
                            designer.Report.Pages.Add(page);
                            // FilterIndex is 1-based, so the second filter in the dialog selects
                            // services[1]. The filter list and the service list both come from
                            // StiSLService for the Open action.
                            page.Load(StiSLService.GetPageSLServices(StiSLActions.Open)[openFileDialog.FilterIndex - 1], openFileDialog.FileName);
                            page.Components.SortByPriority();
                            designer.Report.Pages.Remove(page);
                            page.Name = StiNameCreation.CreateName(designer.Report, pageName, true, false, true);

                            var components = page.GetComponents();
                            // Components whose loaded names are not valid in this report are
                            // renamed with generated unique names. Valid names are kept.
                            foreach (StiComponent comp in components)
                            {
                                if (!StiNameCreation.IsValidName(designer.Report, comp.Name))
                                    comp.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(comp));
                            }

                            designer.Report.Pages.Add(page);
                            // A page file stores its unit in ReportUnit, set in InvokePageSaveAs.
                            // Non-form pages are converted from that unit to the report's unit,
                            // and the marker is then cleared. Forms are not converted.
                            if (!(page is IStiForm) && page.ReportUnit != null)
                            {
                                page.Convert(page.ReportUnit, page.Report.Unit, false);
                                page.ReportUnit = null;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Log(designer, "Loading page...ERROR");
                    StiWpfExceptionProvider.Show(ex);
                }
                finally
                {
                    designer.Builder.BuildReport();
                }
            }

            /// <summary>
            /// Writes the code editor's script only when an editor exists and the code tab is the
            /// selected tab.
            /// </summary>
            static void InvokeSaveReportScript(StiWpfDesignerControl designer)
            {
                if (designer.CodeEditor != null && designer.tabControlDesigner.SelectedIndex == designer.PageCodeIndex)
                {
                    designer.CodeEditor.SaveScript();
                }
            }

            /// <summary>
            /// Saves to designer.ReportFileName and returns true unless an exception was shown. A
            /// report that was never saved goes to Save As when the options allow asking.
            /// DontAskSaveReport without SaveReportWhenDontAskSaveReport returns true without
            /// writing and leaves the modified flag as it is.
            /// </summary>
            public static bool InvokeReportSave(StiWpfDesignerControl designer)
            {
                try
                {
                    if (designer.ReportNeverSaved && !StiOptions.Designer.DontAskSaveReport && !StiOptions.Designer.IgnoreOptionReportNeverSaved)
                        return InvokeReportSaveAs(designer, StiSaveEventSource.MainMenu);

                    // The dictionary's back-reference is set to the designer's report before
                    // saving.
                    designer.Report.Dictionary.Report = designer.Report;

                    if (!StiOptions.Designer.SaveReportWhenDontAskSaveReport && StiOptions.Designer.DontAskSaveReport)
                        return true;

                    // A true result from the saving event skips writing and the saved event. The
                    // never-saved and modified flags are still cleared below.
                    bool cancel = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, false, StiSaveEventSource.Designer);
                    if (!cancel)
                    {
                        // The extension chooses the format: "a.mrt" is saved plain, "a.mrx"
                        // encrypted with the report password, and "a.mrz" packed.
                        if (designer.ReportFileName.EndsWith(".mrt"))
                            designer.Report.Save(designer.ReportFileName);

                        else if (designer.ReportFileName.EndsWith(".mrx"))
                            designer.Report.SaveEncryptedReport(designer.ReportFileName, designer.Report.Password);

                        else if (designer.ReportFileName.EndsWith(".mrz"))
                            designer.Report.SavePackedReport(designer.ReportFileName);

                        // With AutoSaveReportToReportClass, the generated source goes next to the
                        // report file. Only the extension changes, to the one given by the report
                        // language's provider.
                        if (designer.Report.Info.AutoSaveReportToReportClass)
                        {
                            designer.Report.SaveReportSourceCode(
                                Path.ChangeExtension(designer.ReportFileName, designer.Report.Language.GetProvider().FileExtension));
                        }

                        StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
                    }

                    designer.ReportNeverSaved = false;
                    designer.Report.IsModified = false;
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                    return false;
                }

                // True is returned unless an exception was shown above.
                return true;
            }

            /// <summary>
            /// Saves through the save-dialog helper into localPath and returns its result, or false
            /// after showing an exception.
            /// </summary>
            public static bool InvokeReportSaveAsFromLocalFolder(StiWpfDesignerControl designer, string localPath)
            {
                try
                {
                    var result = StiWpfReportSaveDialog.SaveReportFromLocalFolder(designer, designer.Report, localPath);
                    return result;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Runs the save dialog for the designer's report and returns the helper's result. An
            /// exception is shown and gives false.
            /// </summary>
            public static bool InvokeReportSaveAs(StiWpfDesignerControl designer, StiSaveEventSource eventSource = StiSaveEventSource.MainMenu)
            {
                try
                {
                    var result = StiWpfReportSaveDialog.SaveReport(designer, designer.Report, eventSource);
                    return result;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Kept only for compatibility; does nothing and returns false.
            /// </summary>
            [Obsolete("Method 'InvokeReportSaveAsToGoogleDocs' is not used more!")]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static bool InvokeReportSaveAsToGoogleDocs(StiWpfDesignerControl designer)
            {
                return false;
            }

            /// <summary>
            /// Saves the current page to a file chosen by the user. The saving event may cancel the
            /// command. The folder rules match InvokePageOpen: a configured path, else a saved
            /// setting that is used only if the folder exists.
            /// </summary>
            public static void InvokePageSaveAs(StiWpfDesignerControl designer)
            {
                try
                {
                    bool isCancel = StiOptions.Engine.GlobalEvents.InvokeSavingPageInDesigner(designer);

                    if (isCancel)
                        return;

                    using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        StiSettings.Load();

                        var path = StiOptions.Designer.PageSaveLoadPath;
                        if (string.IsNullOrEmpty(path))
                            path = StiSettings.GetStr("StiDesigner", "PageSaveLoadPath", string.Empty);

                        if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                            saveFileDialog.InitialDirectory = path;

                        saveFileDialog.Filter = StiSLService.GetPageFilters(StiSLActions.Save);
                        saveFileDialog.RestoreDirectory = true;
                        saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageSaveAs"));
                        // The default name is the localized name of a page component, with "pg"
                        // added when the user types no extension.
                        saveFileDialog.FileName = StiLocalization.Get("Components", "StiPage");
                        saveFileDialog.DefaultExt = "pg";

                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            path = StiOptions.Designer.PageSaveLoadPath;
                            if (string.IsNullOrEmpty(path))
                            {
                                StiSettings.Load();
                                StiSettings.Set("StiDesigner", "PageSaveLoadPath", Path.GetDirectoryName(saveFileDialog.FileName));
                                StiSettings.Save();
                            }

                            // ReportUnit holds the page's unit only while writing, so the file
                            // records which unit its sizes use. InvokePageOpen reads it back to
                            // convert. The page object keeps no ReportUnit afterwards.
                            var page = designer.Report.GetCurrentPage();
                            page.ReportUnit = page.Unit;
                            // FilterIndex is 1-based: the first filter maps to the first save
                            // service.
                            page.Save(StiSLService.GetPageSLServices(StiSLActions.Save)[saveFileDialog.FilterIndex - 1], saveFileDialog.FileName);
                            page.ReportUnit = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Log(designer, "Saving page...ERROR");
                    StiWpfExceptionProvider.Show(ex);
                }
            }

            /// <summary>
            /// Deletes the page on the selected tab after a Yes answer, under one undo step. A
            /// report with a single page is left unchanged with no prompt. Tab indices are used
            /// directly as Pages indices.
            /// </summary>
            public static void InvokePageDelete(StiWpfDesignerControl designer)
            {
                try
                {
                    if (designer.Report.Pages.Count > 1)
                    {
                        var result = StiMessageBox.Show(StiWindowHelper.FindWindow(designer), StiLocalization.Get("Questions", "qnPageDelete"),
                            StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Yes)
                        {
                            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageDelete"));

                            // The tab moves back one before removal: deleting tab 2 selects tab 1
                            // and removes Pages[2]. Deleting tab 0 keeps selection 0, which then
                            // shows the page that followed it.
                            var index = designer.tabControlDesigner.SelectedIndex;
                            if (index > 0)
                                designer.tabControlDesigner.SelectedIndex--;

                            designer.Report.Pages.RemoveAt(index);

                            designer.Builder.BuildReport();

                            designer.InvokeBuidingToolbox();
                        }
                    }
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Quick print is the shared preview path with only isQuickPrint set, so PrintWithWpf
            /// gets false.
            /// </summary>
            public static void InvokeReportQuickPrint(StiWpfDesignerControl designer)
            {
                InvokeReportPreview(designer, false, true, false);
            }

            /// <summary>
            /// Print is the shared preview path with only isPrint set, so PrintWithWpf gets true.
            /// </summary>
            public static void InvokeReportPrint(StiWpfDesignerControl designer)
            {
                InvokeReportPreview(designer, false, false, true);
            }

            /// <summary>
            /// Runs the standard report wizard owned by the designer's window. The designer's
            /// report is replaced only when the dialog returns true and a report was created. The
            /// exception is logged and then shown.
            /// </summary>
            public static void InvokeReportWizard(StiWpfDesignerControl designer)
            {
                try
                {
                    StiStandardReportWizardWindow wizard = new StiStandardReportWizardWindow(designer.Report, designer);
                    wizard.Owner = StiWindowHelper.FindWindow(designer);
                    // ShowDialog returns a nullable bool, and reading Value requires it to be
                    // non-null.
                    if (wizard.ShowDialog().Value && wizard.CreatedReport != null)
                    {
                        designer.Report = wizard.CreatedReport;
                    }
                }
                catch (Exception e)
                {
                    StiLogService.Write(typeof(StiWpfDesignerControl), e);

                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Preview is the shared path with only isPreview set.
            /// </summary>
            public static void InvokeReportPreview(StiWpfDesignerControl designer)
            {
                InvokeReportPreview(designer, true, false, false);
            }

            /// <summary>
            /// Renders the report, then previews or prints it, after running the report checks.
            /// LockReportPreview makes a nested call return at once. Any check error shows the
            /// compiler results and skips rendering. The finally block always clears the lock,
            /// progress mode, compiled report and dictionary connection, even after an exception.
            /// </summary>
            static void InvokeReportPreview(StiWpfDesignerControl designer, bool isPreview, bool isQuickPrint, bool isPrint)
            {
                if (designer.LockReportPreview) return;

                try
                {
                    designer.LockReportPreview = true;

                    designer.Report.ResetRenderedState();
                    designer.InvokeClearingCompilerResults();
                    designer.checkHelper.BuildChecks(designer.Report, false);
                    if (designer.checkHelper.ErrorsCount > 0)
                        designer.InvokeShowingCompilerResults(designer.Report.CompilerResults);

                    if (designer.checkHelper.ErrorsCount == 0)
                    {
                        // A compiled report is rendered in place. Otherwise a report in
                        // interpretation mode, or running under forced interpretation, is rendered
                        // from a copy. If neither holds, nothing is rendered.
                        if (designer.Report.CompiledReport != null)
                        {
                            StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                            // Threaded progress is turned off when any page is a form: a report
                            // with three pages, one of them a StiForm, renders without it.
                            designer.Report.UseProgressInThread = true;
                            foreach (StiPage page in designer.Report.Pages)
                            {
                                if (page is StiForm) designer.Report.UseProgressInThread = false;
                            }
                            designer.Report.RenderWithWpf(true);

                            designer.checkHelper?.BuildReportRenderingMessages(designer.Report);

                            if (designer.Report.IsRendered)
                            {
                                if (isPreview)
                                {
                                    // When InvokePreviewProcessing returns false, the built-in
                                    // ribbon viewer opens. Any other result skips it.
                                    if (designer.InvokePreviewProcessing() == false)
                                        designer.Report.ShowWithWpfRibbonGUI();
                                }
                                else if (isQuickPrint)
                                    designer.Report.PrintWithWpf(false);

                                else if (isPrint)
                                    designer.Report.PrintWithWpf(true);

                                if (StiOptions.Engine.ShowReportRenderingMessages) designer?.InvokeShowingReportRenderingMessages();
                            }
                        }
                        else if (designer.Report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
                        {
                            // The interpretation path saves the designer's report to memory and
                            // loads it into a new StiReport. Rendering then works on that copy,
                            // with the designer's registered data and business objects attached,
                            // and leaves the edited report unchanged.
                            var ms = new MemoryStream();
                            designer.Report.Save(ms);
                            ms.Seek(0, SeekOrigin.Begin);

                            var report = new StiReport();
                            report.Load(ms);
                            report.RegData(designer.Report.DataStore, false);
                            report.RegBusinessObject(designer.Report.BusinessObjectsStore, false);

                            StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                            report.RenderWithWpf(false);

                            designer.checkHelper?.BuildReportRenderingMessages(report);

                            if (isPreview)
                                report.ShowWithWpfRibbonGUI();

                            else if (isQuickPrint)
                                report.PrintWithWpf(false);

                            else if (isPrint)
                                report.PrintWithWpf(true);

                            if (StiOptions.Engine.ShowReportRenderingMessages) designer?.InvokeShowingReportRenderingMessages();
                        }
                    }

                    // Checker messages collected before or during rendering are shown on every
                    // path that gets here, including after check errors.
                    if (designer.checkHelper.IsMessagesPresent)
                        designer.InvokeShowingReportCheckerResults();
                }
                catch (Exception e)
                {
                    StiLogService.Write(typeof(StiWpfDesignerControl), e);

                    StiWpfExceptionProvider.Show(e);
                }
                finally
                {
                    // Resetting these in finally makes the next preview start with threaded
                    // progress off, a disconnected dictionary, no compiled report and the lock
                    // free.
                    designer.Report.UseProgressInThread = false;
                    designer.Report.Dictionary.Connect(false);
                    designer.Report.CompiledReport = null;
                    designer.LockReportPreview = false;
                }
            }

            /// <summary>
            /// Opens the component designer registered for the current page's type in WPF mode. If
            /// none is registered, nothing happens.
            /// </summary>
            public static void InvokePageSetup(StiWpfDesignerControl designer)
            {
                try
                {
                    StiComponentDesigner compDesigner = StiComponentDesigner.GetComponentDesigner(designer, designer.Report.GetCurrentPage().GetType(), StiGuiMode.Wpf);
                    if (compDesigner != null) compDesigner.Design(designer.Report.GetCurrentPage());
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Shows the report setup window modally over the designer and clears its owner after
            /// it closes. The report is then rebuilt, the first tab selected and the toolbox
            /// rebuilt, whatever the dialog result.
            /// </summary>
            public static void InvokeReportSetup(StiWpfDesignerControl designer)
            {
                try
                {
                    StiReportSetupWindow window = new StiReportSetupWindow(designer);
                    window.Owner = StiWindowHelper.FindWindow(designer);
                    window.ShowDialog();
                    window.Owner = null;

                    designer.Builder.BuildReport();
                    designer.tabControlDesigner.SelectedIndex = 0;
                    designer.InvokeBuidingToolbox();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Runs the report checker on the designer's report and shows any exception it throws.
            /// </summary>
            public static void InvokeCheckIssues(StiWpfDesignerControl designer)
            {
                try
                {
                    StiReportChecker.RunReportChecker(designer.Report);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }
            #endregion
        }
    }
}
