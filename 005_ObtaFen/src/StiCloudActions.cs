/*
 * Static command handlers for a WPF report designer. Each nested class groups the actions behind
 * one menu or ribbon area (main menu, view options, page, alignment, dictionary, font, clipboard
 * and undo, layout, style) and pairs them with a States class whose methods say whether a command
 * is enabled or checked. Every handler takes the StiDesignerControl, reads or changes its Report
 * and current page, and records an undo step where the edit is undoable. It then redraws through
 * one of the designer's paths: Refresh, RefreshAndSimpleUpdate, StiVisualUpdater.Update or a full
 * Builder.BuildReport. Many handlers catch exceptions and show them through
 * StiWpfExceptionProvider instead of letting them reach the UI. Native.MainMenu holds the report
 * lifecycle (new, open recent, save, save as, publish, share, close), and the outer MainMenu calls
 * into it when a new report is requested.
 */
extern alias StiReportDesign;
namespace ObtaFen
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Windows.Interop;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Server;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.CrossTab;
    using Stimulsoft.Base.Services;
    using System.Drawing.Printing;
    using System.Drawing;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Table;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.Maps;
    using Stimulsoft.Report.Gauge;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Dialogs;
    using ObtaFen.Components;
    using ObtaFen.Native;
    using ObtaFen.Check;
    using Stimulsoft.Report.Dashboard;
    using ObtaFen.Editors.Interaction;
    using ObtaFen.Visuals;
    using Stimulsoft.Base.RecentFiles;
    using ObtaFen.Dictionary;
    #endregion

    /// <summary>
    /// Entry points for designer commands. Every method is static, so the designer control passed
    /// in carries all the state they work on.
    /// </summary>
    internal static class StiCloudActions
    {
        #region Class MainMenu
        /// <summary>
        /// Top-level menu commands: account dialogs, opening and registering reports, adding,
        /// duplicating and deleting pages, setup dialogs and preview.
        /// </summary>
        public static class MainMenu
        {
            public static void InvokeTrialDaysLeft(StiDesignerControl designer)
            {
                // The trial-days window needs a signed-in user, so with no current account or no
                // user the command does nothing.
                if (StiAccountSettings.CurrentAccount?.User == null) return;

                // The owner handle comes from the WPF window that hosts the designer, so the
                // dialog opens modally over it.
                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(designer)).Handle;

                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetTrialDaysLeftWindow();
                // Only a true dialog result triggers the reselection below; false or null (window
                // closed) leaves the designer untouched.
                if (window.ShowDialog(handle) is true)
                {
                    // The same selection is cleared and then restored, and the change event is
                    // raised, so anything bound to the selection re-reads it while the selection
                    // itself stays the same.
                    var selectedObjects = designer.SelectedObjects;

                    designer.SelectedObject = null;
                    designer.SelectedObjects = selectedObjects;
                    designer.InvokeSelectedObjectsChanged();
                }
            }

            public static void InvokeGetStarted(StiDesignerControl designer)
            {
                // Unlike the other account dialogs, this one needs only an account and not a
                // signed-in user.
                if (StiAccountSettings.CurrentAccount == null) return;

                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(designer)).Handle;

                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetStartedWindow();
                // The dialog result is ignored and nothing in the designer changes afterwards.
                window.ShowDialog(handle);
            }

            public static void InvokeWhoAreYou(StiDesignerControl designer)
            {
                if (StiAccountSettings.CurrentAccount?.User == null) return;

                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(designer)).Handle;

                // The window opens with the user's current designer specification passed in.
                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetChooseSkillLevelWindow(
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification);

                // Both a confirmed dialog and a chosen value are required; confirming without a
                // value changes nothing.
                if (window.ShowDialog(handle) is true && window.DesignerSpecification.HasValue)
                {
                    // User is checked again after the modal dialog. If it is null by then the
                    // choice is not stored, but the selection refresh below still runs.
                    if (StiAccountSettings.CurrentAccount.User != null)
                    {
                        StiAccountSettings.CurrentAccount.User.DesignerSpecification = window.DesignerSpecification.Value;
                        // The user settings are written to file right after the specification
                        // changes.
                        StiAccountSettings.CurrentAccount.User.SaveToFile();
                    }

                    var selectedObjects = designer.SelectedObjects;

                    designer.SelectedObject = null;
                    designer.SelectedObjects = selectedObjects;
                    designer.InvokeSelectedObjectsChanged();
                }
            }

            #region Report
            public static void InvokeReportNew(StiDesignerControl designer)
            {
                // Delegates to the Native implementation, which raises the creating and created
                // events and runs the save check before replacing the report.
                StiCloudActions.Native.MainMenu.InvokeReportNewBlank(designer);
            }

            public static bool InvokeReportOpen(StiDesignerControl designer)
            {
                try
                {
                    var result = false;

                    result = StiCloudReportOpenDialog.OpenReport(designer);
                    // Auto-save mode is reapplied after every open attempt, whether or not a
                    // report was loaded. An exception skips it and makes the method return false.
                    designer.SetAutoSaveMode();

                    return result;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Same flow as the parameterless overload, but the given path is passed to the open
            /// helper.
            /// </summary>
            public static bool InvokeReportOpen(StiDesignerControl designer, string path)
            {
                try
                {
                    var result = StiCloudReportOpenDialog.OpenReport(designer, path);
                    designer.SetAutoSaveMode();

                    return result;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Overload for a load result produced elsewhere. Error handling and auto-save work as
            /// in the other overloads.
            /// </summary>
            public static bool InvokeReportOpen(StiDesignerControl designer, StiLoadResult loadResult)
            {
                try
                {
                    var result = StiCloudReportOpenDialog.OpenReport(designer, loadResult);
                    designer.SetAutoSaveMode();

                    return result;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }

            /// <summary>
            /// Makes the given report the designer's current report and rebuilds the whole design
            /// surface. The Native method of the same name also copies Tag, synchronizes the
            /// dictionary and keeps IsModified, and it only refreshes.
            /// </summary>
            public static void InvokeRegNewReport(StiDesignerControl designer, StiReport report)
            {
                try
                {
                    // Designer parameters are saved while the old report is still attached, before
                    // it is replaced.
                    designer.SaveDesignerParam();
                    if (designer.Report != null)
                    {
                        // Both the outgoing and the incoming report are reset to their first page.
                        designer.Report.CurrentPage = 0;
                    }
                    report.CurrentPage = 0;
                    // Dictionary content is carried from the old report into the new one only when
                    // an old report exists and is a different instance.
                    if ((designer.Report != null) && (designer.Report != report))
                        StiDictionaryInitializer.Initialize(designer.Report, report);

                    designer.Report = report;
                    designer.Report.ResetSelection();
                    // Pages[0] must exist. A report with no pages throws here, and the catch below
                    // shows the error.
                    designer.Report.Pages[0].Select();
                    designer.Report.Designer = designer;
                    StiDictionary.DoAutoSynchronize(report);

                    // A report counts as saved only if its ReportFile names a file that exists on
                    // disk. Otherwise the file name becomes ReportName plus .mrt, and the next
                    // InvokeReportSave goes to Save As unless the options skip it.
                    if (!string.IsNullOrEmpty(report.ReportFile) && File.Exists(report.ReportFile))
                    {
                        designer.ReportFileName = report.ReportFile;
                        designer.ReportNeverSaved = false;
                    }
                    else
                    {
                        designer.ReportFileName = report.ReportName + ".mrt";
                        designer.ReportNeverSaved = true;
                    }
                    // With no item key, Native save does not route this report to the account's
                    // cloud save.
                    designer.ReportItemKey = null;

                    // Undo history is cleared so that the first undo step belongs to the new
                    // report.
                    designer.UndoRedo.Clear();

                    // Full rebuild of the design surface for the new set of pages.
                    designer.Builder.BuildReport();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Page
            public static void InvokePageNew(StiDesignerControl designer)
            {
                try
                {
                    var page = new StiPage(designer.Report);
                    // In non-metric regions the new page becomes Letter: 850 by 1100 hundredths of
                    // an inch (8.5 by 11 in), converted to the report unit. Metric regions keep
                    // the StiPage defaults.
                    if (!RegionInfo.CurrentRegion.IsMetric)
                    {
                        page.PaperSize = PaperKind.Letter;
                        page.PageWidth = designer.Report.Unit.ConvertFromHInches(850);
                        page.PageHeight = designer.Report.Unit.ConvertFromHInches(1100);
                    }
                    // The undo snapshot is taken before the page is added, so undoing removes it
                    // again.
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageNew"));
                    designer.Report.Pages.Add(page);
                    // The page view is added to the designer only after the page is in the
                    // report's page collection.
                    designer.Builder.AddNewPage(page);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Clones the current page by saving it to memory and loading it into a new page,
            /// inserts the copy right after the original and returns the copy's index. Returns -1
            /// when no report is open. No undo step is recorded here.
            /// </summary>
            public static int InvokePageDuplicate(StiDesignerControl designer)
            {
                StiReport report = designer.Report;
                if (report == null) return -1;

                int currentPage = designer.Report.CurrentPage;
                StiPage selectedPage = report.Pages[currentPage];
                StiPage page = new StiPage { Report = report };
                // The generated name is unique in the report and built from the source page's
                // localized name and type.
                var pageName = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report, selectedPage.LocalizedName, selectedPage.GetType()));
                page.Name = pageName;

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    selectedPage.Save(memoryStream);
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    // Loading restores the source page's stored name, so the generated name is
                    // assigned again below.
                    page.Load(memoryStream);
                }
                page.Name = pageName;
                // A new GUID gives the copy its own identity, separate from the original.
                page.NewGuid();
                // Example: duplicating page index 1 of three pages inserts the copy at index 2,
                // and the old page 2 moves to index 3.
                currentPage++;
                report.Pages.Insert(currentPage, page);
                var components = page.GetComponents();
                // Components loaded from the stream keep the original names, so each one gets a
                // new name that is unique within the report.
                foreach (StiComponent component in components)
                {
                    component.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report, component.LocalizedName, component.GetType()));
                }

                designer.Builder.InsertPage(page, currentPage);
                return currentPage;
            }

            /// <summary>
            /// Needs an open report. The returned index is the one the removed page had; the
            /// builder uses the same index to remove its view.
            /// </summary>
            public static int InvokePageDelete(StiDesignerControl designer)
            {
                int currentPage = designer.Report.CurrentPage;
                designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageDelete"));
                designer.Report.Pages.RemoveAt(currentPage);
                // The report's collection is changed first and then the builder drops the view at
                // the same index, which keeps the two lists aligned.
                designer.Builder.RemovePage(currentPage);
                return currentPage;
            }

            /// <summary>
            /// Opens the page setup window on the Paper tab for the report's current page.
            /// </summary>
            public static void InvokePageSetup(StiDesignerControl designer, StiPage page)
            {
                try
                {
                    StiCloudPageSetupWindow pageSetupForm = new StiCloudPageSetupWindow(designer, designer.Report.GetCurrentPage(), StiCloudPageSetupWindow.StartPage.Paper);
                    pageSetupForm.Owner = StiWindowHelper.FindWindow(designer.DesignerControl as StiDesignerControl);
                    pageSetupForm.ShowDialog();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
            }
            #endregion

            #region Report
            public static void InvokeReportSetup(StiDesignerControl designer)
            {
                try
                {
                    StiCloudReportSetupWindow form = new StiCloudReportSetupWindow(designer);
                    form.Owner = StiWindowHelper.FindWindow(designer);
                
                    // The surface is rebuilt only after the user confirms the dialog.
                    if (form.ShowDialog() == true)
                    {
                        designer.Builder.BuildReport();
                    }

                    // Owner is released after the dialog has closed.
                    form.Owner = null;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Saves to the current file name. Returns true in every case except the Save As
            /// branch, which returns that dialog's result.
            /// </summary>
            public static bool InvokeReportSave(StiDesignerControl designer)
            {
                try
                {
                    // A report that was never saved goes to Save As unless DontAskSaveReport or
                    // IgnoreOptionReportNeverSaved is set. In that case the flags below are left
                    // unchanged.
                    if (designer.ReportNeverSaved && !StiOptions.Designer.DontAskSaveReport &&
                        !StiOptions.Designer.IgnoreOptionReportNeverSaved)
                        return InvokeReportSaveAs(designer, StiSaveEventSource.Ctrl_S_Key);

                    //fix designer icon in preview
                    designer.Report.Dictionary.Report = designer.Report;

                    // With DontAskSaveReport on and SaveReportWhenDontAskSaveReport off, nothing
                    // is written, the method returns true at once and the flags stay as they were.
                    if (!StiOptions.Designer.SaveReportWhenDontAskSaveReport && StiOptions.Designer.DontAskSaveReport)
                        return true;
                    else
                    {
                        // A global handler that returns true takes over saving. The built-in write
                        // and the Saved event are then skipped, but the report is still marked
                        // saved below.
                        var check = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, false, StiSaveEventSource.Auto);
                        if (!check)
                        {
                            // The format follows the extension: .mrt is saved plain, .mrx
                            // encrypted with the report's password, .mrz packed. Any other
                            // extension writes no file here.
                            if (designer.ReportFileName.EndsWith(".mrt"))
                                designer.Report.Save(designer.ReportFileName);

                            else if (designer.ReportFileName.EndsWith(".mrx"))
                                designer.Report.SaveEncryptedReport(designer.ReportFileName, designer.Report.Password);

                            else if (designer.ReportFileName.EndsWith(".mrz"))
                                designer.Report.SavePackedReport(designer.ReportFileName);

                            // Can also write the report's source code beside the file. For
                            // example, Sales.mrt becomes Sales.cs when the language provider's
                            // extension is cs.
                            if (designer.Report.Info.AutoSaveReportToReportClass)
                                designer.Report.SaveReportSourceCode(Path.ChangeExtension(designer.ReportFileName, designer.Report.Language.GetProvider().FileExtension));

                            StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
                        }
                    }

                    // Reached after any branch above that did not return. An exception skips it,
                    // so the report stays marked as modified after a failed save.
                    designer.ReportNeverSaved = false;
                    designer.Report.IsModified = false;
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return true;
            }

            /// <summary>
            /// Save As helper for this class. It delegates to the cloud save dialog and returns
            /// false when that throws.
            /// </summary>
            private static bool InvokeReportSaveAs(StiDesignerControl designer, StiSaveEventSource eventSource = StiSaveEventSource.Ctrl_S_Key)
            {
                try
                {
                    return StiCloudReportSaveDialog.SaveReport(designer, designer.Report, eventSource);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }

                return false;
            }
            #endregion

            internal static void InvokeReportPreview(StiDesignerControl designer)
            {
                try
                {
                    // Any previous rendering is cleared before the checks run.
                    designer.Report.ResetRenderedState();

                    // Old compiler messages are cleared and the report checks are rebuilt. If any
                    // error is found the results are shown and rendering is skipped.
                    designer.InvokeClearingCompilerResults();
                    designer.CheckHelper.BuildChecks(designer.Report);

                    if (designer.CheckHelper.ErrorsCount > 0)
                        designer.InvokeShowingCompilerResults(designer.Report.CompilerResults);

                    if (designer.CheckHelper.ErrorsCount == 0)
                    {
                        // Two render paths. A compiled report is rendered directly. Otherwise, in
                        // interpretation mode (set on the report or forced by the global option),
                        // a serialized copy is rendered. If neither applies, nothing is shown.
                        if (designer.Report.CompiledReport != null)
                        {
                            StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                            // Progress runs in a thread unless the report has a StiForm page; any
                            // such page turns it back off.
                            designer.Report.UseProgressInThread = true;
                            foreach (StiPage page in designer.Report.Pages)
                                if (page is StiForm) designer.Report.UseProgressInThread = false;

                            designer.Report.RenderWithWpf(true);
                            if (designer.CheckHelper != null)
                                designer.CheckHelper.BuildReportRenderingMessages(designer.Report);
                            // The viewer opens only if rendering finished.
                            if (designer.Report.IsRendered)
                            {
                                var form = new StiNativeViewerWindow(designer, designer.Report) { Owner = designer.Parameters.GetRootWindow() };
                                form.Show();
                            }
                        }
                        else if (designer.Report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
                        {
                            // Interpretation renders a copy made by saving the designed report to
                            // memory and loading it back. Registered data and business objects are
                            // registered on the copy separately.
                            StiReport reportInterpretation = new StiReport();
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                designer.Report.Save(memoryStream);
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                reportInterpretation.Load(memoryStream);
                            }
                            reportInterpretation.RegData(designer.Report.DataStore);
                            reportInterpretation.RegBusinessObject(designer.Report.BusinessObjectsStore);
                            StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);
                            reportInterpretation.RenderWithWpf(false);
                            if (designer.CheckHelper != null)
                                designer.CheckHelper.BuildReportRenderingMessages(reportInterpretation);
                            // The viewer opens non-modally with Show, owned by the designer's root
                            // window.
                            var form = new StiNativeViewerWindow(designer, reportInterpretation) { Owner = designer.Parameters.GetRootWindow() };
                            form.Show();
                        }
                    }
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
                finally
                {
                    // Runs in every case. It resets threaded progress, calls
                    // Dictionary.Connect(false) and drops the compiled report, so each preview
                    // starts again from the designed report.
                    designer.Report.UseProgressInThread = false;
                    designer.Report.Dictionary.Connect(false);
                    designer.Report.CompiledReport = null;
                }
            }

            #region Class States
            public static class States
            {
                /// <summary>
                /// Example: with ShowFullFileNameInTitle off, Reports\Sales.mrt becomes Sales.mrt,
                /// and a name without a backslash is kept whole. The result then goes through the
                /// title mask.
                /// </summary>
                public static string GetReportFile(StiDesignerControl designer)
                {
                    string s = designer.ReportFileName;
                    if (!StiOptions.Designer.ShowFullFileNameInTitle)
                    {
                        if (s.IndexOfInvariant("\\") != -1) s = s.Substring(s.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);
                    }

                    return StiOptions.Designer.GetDesignerTitleWithMask(s);
                }

                /// <summary>
                /// New, Open and Preview follow one rule: allowed for any report that is not in
                /// page-designer mode. New and Open are also allowed with no report open; Preview
                /// is not.
                /// </summary>
                public static bool GetNewEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return true;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetReportOpenEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return true;

                    return !designer.Report.IsPageDesigner;
                }

                internal static bool GetReportPreviewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }
            }
            #endregion
        }
        #endregion

        #region ViewOptions
        /// <summary>
        /// Each command changes one view setting on the report, saves designer parameters and
        /// redraws. Quick-info commands redraw with Refresh when the overlay is on, and run a full
        /// StiVisualUpdater.Update when it is off.
        /// </summary>
        public static class ViewOptions
        {
            public static void InvokeQuickInfoShowContent(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            public static void InvokeQuickInfoShowFields(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            /// <summary>
            /// Toggles the overlay and then picks the redraw path from the new value.
            /// </summary>
            public static void InvokeQuickInfoOverlay(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoOverlay = !designer.Report.Info.QuickInfoOverlay;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            /// <summary>
            /// Grid mode changes redraw with Refresh only, whatever the quick-info overlay state.
            /// </summary>
            public static void InvokeGridModeLines(StiDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Lines;

                designer.SaveDesignerParam();

                designer.Refresh();
            }
            public static void InvokeGridModeDots(StiDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Dots;

                designer.SaveDesignerParam();

                designer.Refresh();
            }
            public static void InvokeQuickInfoNone(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.None;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            public static void InvokeQuickInfoShowFieldsOnly(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            public static void InvokeQuickInfoShowComponentsNames(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            public static void InvokeQuickInfoShowAliases(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowAliases;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            public static void InvokeQuickInfoShowEvents(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;

                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay)
                {
                    designer.Refresh();
                }
                else
                {
                    StiVisualUpdater.Update(designer);
                }
            }

            /// <summary>
            /// View mode changes and the simple grid and order toggles need only a Refresh.
            /// </summary>
            public static void InvokeNormal(StiDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.Normal;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            public static void InvokeAlignToGrid(StiDesignerControl designer)
            {
                designer.Report.Info.AlignToGrid = !designer.Report.Info.AlignToGrid;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            public static void InvokeShowGrid(StiDesignerControl designer)
            {
                designer.Report.Info.ShowGrid = !designer.Report.Info.ShowGrid;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            public static void InvokePageBreakPreview(StiDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.PageBreakPreview;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            /// <summary>
            /// Every component is marked invalid before the refresh, so all of them are redrawn
            /// with the new header setting.
            /// </summary>
            public static void InvokeShowHeaders(StiDesignerControl designer)
            {
                designer.Report.Info.ShowHeaders = !designer.Report.Info.ShowHeaders;
                designer.SaveDesignerParam();
                designer.MarkAllComponentsAsInvalid();
                designer.Refresh();
            }

            /// <summary>
            /// Rulers are toggled with a full BuildReport instead of a Refresh.
            /// </summary>
            public static void InvokeShowRulers(StiDesignerControl designer)
            {
                designer.Report.Info.ShowRulers = !designer.Report.Info.ShowRulers;
                designer.SaveDesignerParam();
                designer.Builder.BuildReport();                
            }

            public static void InvokeShowOrder(StiDesignerControl designer)
            {
                designer.Report.Info.ShowOrder = !designer.Report.Info.ShowOrder;
                designer.SaveDesignerParam();
                designer.Refresh();
            }
        }
        #endregion

        #region Page Menu
        /// <summary>
        /// Ribbon page commands. They act on the report's current page and redraw with
        /// StiVisualUpdater.Update; none of them records an undo step.
        /// </summary>
        public static class Page
        {
            public static void InvokePageSetupDialog(StiDesignerControl designer)
            {
                try
                {
                    StiCloudPageSetupWindow pageSetupDialog = new StiCloudPageSetupWindow(designer, designer.Report.GetCurrentPage(), StiCloudPageSetupWindow.StartPage.Paper);
                    pageSetupDialog.Owner = StiWindowHelper.FindWindow(designer);
                    pageSetupDialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
            }

            public static void InvokeMarginsNormal(StiDesignerControl designerControl)
            {
                // The normal margin is 39 hundredths of an inch converted to the report unit and
                // rounded to one decimal: in centimeters 0.9906 becomes 1.0, and in inches 0.39
                // becomes 0.4. All four sides get the same value.
                var margins = (decimal)designerControl.Report.Unit.ConvertFromHInches(39);
                // Rounding happens in decimal before the narrow and wide commands halve or double
                // it, so their results are exact multiples of the rounded value.
                margins = Math.Round(margins, 1);
                var page = designerControl.Report.GetCurrentPage();
                page.Margins = new StiMargins((double)margins, (double)margins, (double)margins, (double)margins);
                StiVisualUpdater.Update(designerControl);
            }

            public static void InvokeMarginsNarrow(StiDesignerControl designerControl)
            {
                var margins = (decimal)designerControl.Report.Unit.ConvertFromHInches(39);
                // Narrow halves the rounded normal margin: 1.0 cm gives 0.5 cm, and 0.4 in gives
                // 0.2 in.
                margins = Math.Round(margins, 1) / 2;
                var page = designerControl.Report.GetCurrentPage();
                page.Margins = new StiMargins((double)margins, (double)margins, (double)margins, (double)margins);
                StiVisualUpdater.Update(designerControl);
            }

            public static void InvokeMarginsWide(StiDesignerControl designerControl)
            {
                var margins = (decimal)designerControl.Report.Unit.ConvertFromHInches(39);
                // Wide doubles the rounded normal margin: 1.0 cm gives 2.0 cm, and 0.4 in gives
                // 0.8 in.
                margins = Math.Round(margins, 1) * 2;
                var page = designerControl.Report.GetCurrentPage();
                page.Margins = new StiMargins((double)margins, (double)margins, (double)margins, (double)margins);
                StiVisualUpdater.Update(designerControl);
            }

            public static void InvokeOrientationPortrait(StiDesignerControl designerControl)
            {
                var page = designerControl.Report.GetCurrentPage();
                page.Orientation = StiPageOrientation.Portrait;
                // After this update a timer fires once, 1.05 seconds later, and runs a second
                // update of the selected items and remaining moves.
                StiVisualUpdater.Update(designerControl, true);
                // The designer travels in Tag so that the shared tick handler knows which control
                // to update.
                var timerProcess = new DispatcherTimer { Tag = designerControl, Interval = TimeSpan.FromSeconds(1.05) };
                timerProcess.Tick += new EventHandler(TimerUpdatePage_Tick);
                timerProcess.Start();
            }

            public static void InvokeOrientationLandscape(StiDesignerControl designerControl)
            {
                var page = designerControl.Report.GetCurrentPage();
                page.Orientation = StiPageOrientation.Landscape;
                StiVisualUpdater.Update(designerControl, true);
                var timerProcess = new DispatcherTimer { Tag = designerControl, Interval = TimeSpan.FromSeconds(1.05) };
                timerProcess.Tick += new EventHandler(TimerUpdatePage_Tick);
                timerProcess.Start();
            }

            private static void TimerUpdatePage_Tick(object sender, EventArgs e)
            {
                DispatcherTimer timerProcess = (DispatcherTimer)sender;
                // Stopping the timer first makes it fire only once. Each orientation change
                // creates its own timer.
                timerProcess.Stop();
                StiVisualUpdater.UpdateSelectedItemsAndMovesRemaining((StiDesignerControl)timerProcess.Tag, true);
            }

            public static void InvokeColumnsOne(StiDesignerControl designerControl)
            {
                var page = designerControl.Report.GetCurrentPage();
                // One column is stored as 0. GetColumnsOneChecked treats any value below 2 as one
                // column.
                page.Columns = 0;
                StiVisualUpdater.Update(designerControl);
            }

            public static void InvokeColumnsTwo(StiDesignerControl designerControl)
            {
                var page = designerControl.Report.GetCurrentPage();
                page.Columns = 2;
                StiVisualUpdater.Update(designerControl);
            }

            public static void InvokeColumnsThree(StiDesignerControl designerControl)
            {
                var page = designerControl.Report.GetCurrentPage();
                page.Columns = 3;
                StiVisualUpdater.Update(designerControl);
            }

            /// <summary>
            /// Every page state returns false when no report is open or the current page is a
            /// dialog form (StiForm).
            /// </summary>
            public sealed class States
            {
                #region Properties
                public static bool GetOrientationPortraitChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return designer.Report.GetCurrentPage().Orientation == StiPageOrientation.Portrait;
                }

                public static bool GetOrientationLandscapeChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return designer.Report.GetCurrentPage().Orientation == StiPageOrientation.Landscape;
                }

                public static bool GetColumnsOneChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return designer.Report.GetCurrentPage().Columns < 2;
                }

                public static bool GetColumnsTwoChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return designer.Report.GetCurrentPage().Columns == 2;
                }

                public static bool GetColumnsThreeChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return designer.Report.GetCurrentPage().Columns == 3;
                }

                public static bool GetMarginsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return true;
                }

                public static bool GetOrientationEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return true;
                }

                public static bool GetSizeEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return true;
                }

                public static bool GetColumnsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return true;
                }

                public static bool GetPageSetupDialogEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.Report.GetCurrentPage() is StiForm)
                        return false;

                    return true;
                }
                #endregion
            }
        }
        #endregion

        #region Class ContentAlignment
        public static class ContentAlignment
        {
            /// <summary>
            /// Shared path for horizontal alignment. It records one undo step, sets text, plain and
            /// cross-tab horizontal alignment through the current page's setters, redraws and
            /// raises the selection change so the panels refresh.
            /// </summary>
            private static void InvokeAlign(StiDesignerControl designer, StiTextHorAlignment textHorAlignment, StiHorAlignment horAlignment, StiCrossHorAlignment crossHorAligment)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"), true);
                    var page = designer.Report.GetCurrentPage();
                    page.SetTextHorAlign(textHorAlignment);
                    page.SetHorAlign(horAlignment);
                    page.SetCrossHorAlign(crossHorAligment);
                    designer.RefreshAndSimpleUpdate(false);
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Sets only text and cross-tab alignment to Width and leaves plain horizontal
            /// alignment untouched.
            /// </summary>
            public static void InvokeAlignWidth(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignWidth"), true);
                    designer.Report.GetCurrentPage().SetTextHorAlign(StiTextHorAlignment.Width);
                    designer.Report.GetCurrentPage().SetCrossHorAlign(StiCrossHorAlignment.Width);
                    designer.RefreshAndSimpleUpdate(false);
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Sets the vertical alignment of the current page's selection to Top, in one undoable
            /// step.
            /// </summary>
            public static void InvokeAlignLeft(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"), true);
                    designer.Report.GetCurrentPage().SetVertAlign(StiVertAlignment.Top);
                    designer.RefreshAndSimpleUpdate(false);
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Sets the vertical alignment to Center.
            /// </summary>
            public static void InvokeAlignCenter(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"), true);
                    designer.Report.GetCurrentPage().SetVertAlign(StiVertAlignment.Center);
                    designer.RefreshAndSimpleUpdate(false);
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Sets the vertical alignment to Bottom.
            /// </summary>
            public static void InvokeAlignBottom(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"), true);
                    designer.Report.GetCurrentPage().SetVertAlign(StiVertAlignment.Bottom);
                    designer.RefreshAndSimpleUpdate(false);
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The only caller shown for InvokeAlign, passing Right for all three alignment kinds.
            /// </summary>
            public static void InvokeAlignRight(StiDesignerControl designer)
            {
                InvokeAlign(designer, StiTextHorAlignment.Right, StiHorAlignment.Right, StiCrossHorAlignment.Right);
            }

            public static class States
            {
                /// <summary>
                /// A null vertical alignment from the current page disables the command.
                /// </summary>
                public static bool GetVerticalAlignmentEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    var va = page.GetVertAlignment();

                    return va != null;
                }


                /// <summary>
                /// Enabled if at least one selected component has text options or an angle and the
                /// report's restrictions allow changing it.
                /// </summary>
                public static bool GetRotateTextEnabled(StiDesignerControl designer)
                {
                    foreach (var component in designer.SelectedComponentsOnPage)
                    {
                        if (component is IStiTextOptions || component is IStiEnumAngle)
                        {
                            if (StiRestrictionsHelper.IsAllowChange(component)) return true;
                        }
                    }

                    return false;
                }

                public static bool GetLineSpacingEnabled(StiDesignerControl designer)
                {
                    foreach (var component in designer.SelectedComponentsOnPage)
                    {
                        if (component is StiText && StiRestrictionsHelper.IsAllowChange(component)) return true;
                    }

                    return false;
                }

                /// <summary>
                /// The first non-null argument decides, tested in the order text, horizontal,
                /// cross-tab; later arguments are ignored. Example: text Center together with
                /// horizontal Left gives false.
                /// </summary>
                public static bool GetAlignLeftChecked(StiDesignerControl designer, object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (textHorizontalAlignmentObj != null)
                    {
                        var value = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return value == StiTextHorAlignment.Left;
                    }
                    else if (horizontalAlignmentObj != null)
                    {
                        var value = (StiHorAlignment)horizontalAlignmentObj;
                        return value == StiHorAlignment.Left;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        var value = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return value == StiCrossHorAlignment.Left;
                    }

                    return false;
                }

                public static bool GetAlignCenterChecked(StiDesignerControl designer, object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (textHorizontalAlignmentObj != null)
                    {
                        var value = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return value == StiTextHorAlignment.Center;
                    }
                    else if (horizontalAlignmentObj != null)
                    {
                        var value = (StiHorAlignment)horizontalAlignmentObj;
                        return value == StiHorAlignment.Center;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        var value = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return value == StiCrossHorAlignment.Center;
                    }

                    return false;
                }

                /// <summary>
                /// Unlike the Left and Center checks, this one also returns false when no report is
                /// open.
                /// </summary>
                public static bool GetAlignRightChecked(StiDesignerControl designer, object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null)
                        return false;

                    if (textHorizontalAlignmentObj != null)
                    {
                        var value = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return value == StiTextHorAlignment.Right;
                    }
                    else if (horizontalAlignmentObj != null)
                    {
                        var value = (StiHorAlignment)horizontalAlignmentObj;
                        return value == StiHorAlignment.Right;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        var value = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return value == StiCrossHorAlignment.Right;
                    }

                    return false;
                }

                /// <summary>
                /// Only text and cross-tab values are tested for Width.
                /// </summary>
                public static bool GetAlignWidthChecked(StiDesignerControl designer, object textHorizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (textHorizontalAlignmentObj != null)
                    {
                        StiTextHorAlignment value = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return value == StiTextHorAlignment.Width;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        StiCrossHorAlignment value = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return value == StiCrossHorAlignment.Width;
                    }

                    return false;
                }

                /// <summary>
                /// A null value means no common vertical alignment to show, so every vertical
                /// toggle is unchecked.
                /// </summary>
                public static bool GetAlignTopChecked(StiDesignerControl designer, object verticalAlignmentObj)
                {
                    if (verticalAlignmentObj == null) return false;

                    var value = (StiVertAlignment)verticalAlignmentObj;
                    return value == StiVertAlignment.Top;
                }

                public static bool GetAlignMiddleChecked(StiDesignerControl designer, object verticalAlignmentObj)
                {
                    if (verticalAlignmentObj == null) return false;

                    var value = (StiVertAlignment)verticalAlignmentObj;
                    return value == StiVertAlignment.Center;
                }

                public static bool GetAlignBottomChecked(StiDesignerControl designer, object verticalAlignmentObj)
                {
                    if (verticalAlignmentObj == null) return false;

                    var value = (StiVertAlignment)verticalAlignmentObj;
                    return value == StiVertAlignment.Bottom;
                }

                public static bool GetWordWrapChecked(StiDesignerControl designer)
                {
                    var wordWrap = designer.Report.GetCurrentPage().GetWordWrap();

                    // A null or non-bool result gives false.
                    return wordWrap is bool && (bool)wordWrap;
                }

                /// <summary>
                /// Left, center and right are enabled when text or plain horizontal alignment is
                /// available. Cross-tab alignment alone does not enable them.
                /// </summary>
                public static bool GetAlignLeftCenterRightEnabled(StiDesignerControl designer)
                {
                    var page = designer.Report.GetCurrentPage();

                    var textHorizontalAlignment = page.GetTextHorAlignment();
                    var horizontalAlignment = page.GetHorAlignment();

                    return textHorizontalAlignment != null || horizontalAlignment != null;
                }

                public static bool GetAlignWidthEnabled(StiDesignerControl designer)
                {
                    var page = designer.Report.GetCurrentPage();
                    var textHorizontalAlignment = page.GetTextHorAlignment();

                    return textHorizontalAlignment != null;
                }
            }
        }
        #endregion

        #region Class Dictionary
        public sealed class Dictionary
        {
            #region Class CalcDataColumn
            /// <summary>
            /// Opens the calculated column editor non-modally and returns false at once.
            /// OnCalcDataColumnClosed applies the changes later and finds the column through the
            /// form's Tag.
            /// </summary>
            public static bool InvokeCalcDataColumnEdit(StiDesignerControl designerControl, StiCalcDataColumn column)
            {
                StiCloudCalcDataColumnEditWindow form = new StiCloudCalcDataColumnEditWindow(designerControl, designerControl.Report, true);
                form.Owner = designerControl.Parameters.GetRootWindow();
                form.Tag = column;

                form.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit"));

                form.textBoxName.Text = column.Name;
                form.textBoxAlias.Text = column.Alias;
                form.textBoxValue.Text = column.Value;

                // The type list starts from the known wrappers. The column's type is matched by
                // its ToString text, and a null type selects the object wrapper.
                var wrappers = StiTypeWrapper.GetTypeWrappers();
                var list = new List<StiTypeWrapper>(wrappers);

                int index = 0;
                int selectedIndex = -1;
                foreach (StiTypeWrapper typeWrapper in wrappers)
                {
                    if ((column.Type != null && typeWrapper.Type.ToString() == column.Type.ToString()) ||
                        (column.Type == null && typeWrapper.Type == typeof(object)))
                    {
                        selectedIndex = index;
                        break;
                    }

                    index++;
                }
                // With no match, a wrapper for the column's own type is added at the end and
                // selected, so the combo always shows the current type.
                if (selectedIndex == -1)
                {
                    list.Add(new StiTypeWrapper(column.Type));
                    selectedIndex = list.Count - 1;
                }

                foreach (StiTypeWrapper typeWrapper in list)
                {
                    form.comboBoxType.Items.Add(typeWrapper);
                }
                form.comboBoxType.SelectedIndex = selectedIndex;

                //Events
                form.Closed += OnCalcDataColumnClosed;

                form.Show();

                return false;
            }

            /// <summary>
            /// Applies the editor's values only when its result is positive; otherwise the column
            /// is left as it was.
            /// </summary>
            static void OnCalcDataColumnClosed(object sender, EventArgs e)
            {
                var form = (StiCloudCalcDataColumnEditWindow)sender;
                var column = (StiCalcDataColumn)form.Tag;

                var designerControl = form.designerControl;

                if (form.ResDialogResult)
                {
                    // The undo step is saved before any column is created or changed.
                    designerControl.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));

                    StiDataSource copyDataSource = null;

                    // In copy mode a new column is created in the same data source and gets the
                    // values, while the column that was edited stays unchanged.
                    if (form.CopyModeActivated)
                    {
                        copyDataSource = column.DataSource;
                        column = new StiCalcDataColumn();
                        copyDataSource.Columns.Add(column);
                    }

                    column.Name = form.textBoxName.Text;
                    column.Alias = form.textBoxAlias.Text;

                    column.Value = form.textBoxValue.Text;
                    // SelectedItem is cast to StiTypeWrapper; the combo was filled only with
                    // wrappers.
                    column.Type = ((StiTypeWrapper)form.comboBoxType.SelectedItem).Type;

                    if (form.CopyModeActivated)
                    {
                        var columnName = form.textBoxName.Text;

                        // Finds a free name. Example: if Total exists, Total plus the localized
                        // copy suffix is tried, then the same name followed by 2, 3 and so on
                        // until one is unused.
                        if (copyDataSource.Columns.Contains(columnName))
                        {
                            var suff = 1;

                            while (true)
                            {
                                if (suff == 1)
                                    columnName = string.Format("{0}{1}", form.textBoxName.Text, StiLocalization.Get("Report", "CopyOf"));
                                else
                                    columnName = string.Format("{0}{1}{2}", form.textBoxName.Text, StiLocalization.Get("Report", "CopyOf"), suff);

                                if (!copyDataSource.Columns.Contains(columnName))
                                    break;

                                suff++;
                            }
                        }

                        // An alias that equalled the name follows the rename; a different alias is
                        // kept.
                        if (column.Name == column.Alias)
                            column.Alias = columnName;

                        column.Name = columnName;
                    }

                    // Rebuilds the dictionary panel so it shows the edited or copied column.
                    designerControl.DictionaryPanelService.BuildDictionary();
                }
            }
            #endregion
        }
        #endregion

        #region Class Font
        /// <summary>
        /// Font ribbon commands. The style toggles go through SetFont with one apply flag set; grow
        /// and shrink call page methods directly.
        /// </summary>
        public static class Font
        {
            /// <summary>
            /// Builds a System.Drawing font and passes it to the current page together with flags
            /// that choose which parts to apply. A missing name falls back to Arial and a size of 0
            /// or less to 1, since the Font constructor rejects non-positive sizes.
            /// StiFontUtils.CorrectStyle may adjust the style for the chosen family.
            /// </summary>
            private static void SetFont(StiDesignerControl designer, bool setFontFamily, bool setSize, bool setStyleBold, bool setStyleItalic, bool setStyleUnderline, bool setStyleStrikeout, string fontName, float fontSize, bool valueOfBold, bool valueOfItalic, bool valueOfUnderline)
            {
                var fontStyle = System.Drawing.FontStyle.Regular;
                // Strikeout has an apply flag but no value argument, so the style built here never
                // includes it.
                if (valueOfBold) fontStyle |= System.Drawing.FontStyle.Bold;
                if (valueOfItalic) fontStyle |= System.Drawing.FontStyle.Italic;
                if (valueOfUnderline) fontStyle |= System.Drawing.FontStyle.Underline;

                if (string.IsNullOrEmpty(fontName)) fontName = "Arial";

                if (fontSize <= 0) fontSize = 1;

                var font = new System.Drawing.Font(fontName, fontSize, StiFontUtils.CorrectStyle(fontName, fontStyle));
                designer.Report.GetCurrentPage().SetFont(font, setFontFamily, setSize, setStyleBold, setStyleItalic, setStyleUnderline, setStyleStrikeout);
                designer.RefreshAndSimpleUpdate(false);
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeBold(StiDesignerControl designer, bool valueOfBold)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"), true);
                    // Among the apply flags only setStyleBold is true. The null name and zero size
                    // are replaced by the fallbacks before the font is built.
                    SetFont(designer, false, false, true, false, false, false, null, 0, valueOfBold, false, false);
                    designer.GetStyleFromComponents();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeItalic(StiDesignerControl designer, bool valueOfItalic)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleItalic"), true);
                    SetFont(designer, false, false, false, true, false, false, null, 0, false, valueOfItalic, false);
                    designer.GetStyleFromComponents();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeUnderline(StiDesignerControl designer, bool valueOfUnderline)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleUnderline"), true);
                    SetFont(designer, false, false, false, false, true, false, null, 0, false, false, valueOfUnderline);
                    designer.GetStyleFromComponents();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeGrowFont(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontGrow"), true);
                    // Grow and shrink work inside the page's methods. Only a simple redraw
                    // follows, and no selection change is raised.
                    designer.Report.GetCurrentPage().GrowFont();
                    designer.RefreshAndSimpleUpdate(false);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeShrinkFont(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontGrow"), true);
                    designer.Report.GetCurrentPage().ShrinkFont();
                    designer.RefreshAndSimpleUpdate(false);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static class States
            {
                public static bool GetFontEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    var font = page.GetFont();

                    // Font commands are enabled when the selection gives any font value.
                    return font != null;
                }

                public static bool GetFontBoldChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    // A null value or one that is not a System.Drawing.Font leaves the toggle
                    // unchecked.
                    var font = page.GetFont() as System.Drawing.Font;

                    return font != null && ((font.Style & System.Drawing.FontStyle.Bold) > 0);
                }

                public static bool GetFontItalicChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    var font = page.GetFont() as System.Drawing.Font;

                    return font != null && ((font.Style & System.Drawing.FontStyle.Italic) > 0);
                }

                public static bool GetFontUnderlineChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    var font = page.GetFont() as System.Drawing.Font;

                    return font != null && ((font.Style & System.Drawing.FontStyle.Underline) > 0);
                }

                /// <summary>
                /// Same test as GetFontEnabled but without the report check, so it needs an open
                /// report.
                /// </summary>
                public static bool CanFontGrowShrinkEnabled(StiDesignerControl designer)
                {
                    var page = designer.Report.GetCurrentPage();
                    var font = page.GetFont();

                    return font != null;
                }
            }
        }
        #endregion

        #region Class Clipboard
        public static class Clipboard
        {
            #region Class Delete/Cut/Copy/Paste
            /// <summary>
            /// Collects the selected components of a container tree. A selected container adds all
            /// of its children; an unselected one adds only its selected descendants. The
            /// collection is walked under its SyncRoot lock.
            /// </summary>
            private static StiComponentsCollection GetSelectedComponents(StiContainer container)
            {
                var list = new StiComponentsCollection();

                lock (container.Components.SyncRoot)
                {
                    foreach (StiComponent component in container.Components)
                    {
                        // A selected container is added itself here, and its contents are added
                        // just below.
                        if (component.IsSelected) list.Add(component);

                        var cont = component as StiContainer;
                        if (cont != null)
                        {
                            if (cont.IsSelected)
                                cont.GetComponents(ref list);
                            else
                                cont.GetSelectedComponents(ref list);
                        }
                    }
                }

                return list;
            }

            public static void InvokeSelectAll(StiDesignerControl designer)
            {
                if (designer.Report == null) return;

                // Selects everything on the current page and then updates only the selection
                // display.
                designer.Report.GetCurrentPage().SelectAll();
                StiVisualUpdater.SimpleUpdateOnlySelection(designer);
            }

            public static void InvokePaste(StiDesignerControl designer)
            {
                if (designer.Report == null) return;

                try
                {
                    // With an empty cloud clipboard there is nothing to paste and no undo step is
                    // made.
                    var clipboard = StiCloudClipboard.Get();  
                    if (clipboard == null)
                        return;

                    // The select tool is activated and the undo step recorded before anything is
                    // inserted.
                    designer.SelectToolService.Activate();
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditPaste") + " " + StiLocalization.Get("Report", "Components"), true);

                    try
                    {                        
                        // The clipboard text is first parsed as a component group with the same
                        // header that Copy and Cut write. Any failure falls into the catch, which
                        // pastes the raw text instead.
                        var cloudGroup = StiReportDesign::Stimulsoft.Report.Design.StiGroup.CreateFromString(clipboard, "StiReport Clipboard");

                        StiCloudInsertionComponents.InsertGroups(designer, cloudGroup, false);
                        designer.PageViewControl.View.InvalidateVisual();
                    }
                    catch
                    {
                        var page = designer.Report.GetCurrentPage();
                        page.ResetSelection();

                        // Fallback: a new text component that holds the clipboard text, at default
                        // size and centered on the page. Example: page width 19 and text width 3
                        // give Left 8.
                        StiText text = new StiText();
                        text.Text.Value = clipboard;
                        text.ClientRectangle = page.Unit.ConvertFromHInches(text.DefaultClientRectangle);
                        text.Left = (page.Width - text.Width) / 2;
                        text.Top = (page.Height - text.Height) / 2;
                        page.Components.Add(text);
                        text.Select();

                        StiCloudInsertionComponents.Insert(designer, true);
                    }
                    // Both paths end with the same refresh.
                    designer.Refresh(false);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeDelete(StiDesignerControl designer)
            {
                if (designer.Report == null) return;

                var page = designer.Report.GetCurrentPage();
                var selectedComponents = GetSelectedComponents(page);

                // With nothing selected there is no undo step and no redraw.
                if (selectedComponents.Count == 0)
                    return;

                var lineDeleted = false;
                foreach (StiComponent comps in selectedComponents)
                {
                    if (comps is StiPointPrimitive) lineDeleted = true; //it is necessary to guarantee the correct redrawing of all lines

                    // Each removed component is queued for the partial redraw that follows.
                    designer.ComponentsToUpdate.Add(comps);
                }

                // Invalidation and the undo snapshot happen before removal, while the components
                // are still on the page.
                designer.MarkSelectedComponentsAsInvalid(false);

                designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Report", "Components"), true);
                page.RemoveAllSelected();
                // Cross-line primitives left invalid by the removal are removed from the page's
                // components as well.
                StiCrossLinePrimitiveHelper.RemoveIncorrectLinesFromContainer(page.Components);
                designer.AddSelectedToPropertyGrid();
                // Deleting a point primitive forces a full update; otherwise only the removed
                // items are redrawn.
                if (lineDeleted)
                {
                    StiVisualUpdater.Update(designer);
                }
                else
                {
                    designer.SimpleRedrawRemovingItems();
                }
            }

            public static void InvokeCut(StiDesignerControl designer)
            {
                if (designer.Report == null) return;

                try
                {
                    var page = designer.Report.GetCurrentPage();

                    var selectedComponents = GetSelectedComponents(page);

                    foreach (StiComponent comps in selectedComponents)
                    {
                        designer.ComponentsToUpdate.Add(comps);
                    }

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditCut") + " " + StiLocalization.Get("Report", "Components"), true);

                    // The group is built from the page's current selection, so it must be taken
                    // before RemoveAllSelected. The header string is the one Paste expects.
                    var group = StiReportDesign::Stimulsoft.Report.Design.StiGroup.GetGroupFromPage(page);
                    StiCloudClipboard.Set(group.ToString("StiReport Clipboard"));

                    page.RemoveAllSelected();
                    designer.AddSelectedToPropertyGrid();
                    // Only the removed items are redrawn.
                    designer.SimpleRedrawRemovingItems();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeCopy(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return;

                var group = StiReportDesign::Stimulsoft.Report.Design.StiGroup.GetGroupFromPage(designer.Report.GetCurrentPage());
                // Copy leaves the report unchanged, so no undo step is made; only the ribbon
                // design area is refreshed.
                StiCloudClipboard.Set(group.ToString("StiReport Clipboard"));
                designer.RibbonMenu.RefreshOnlyRibbonDesign();
            }
            #endregion

            #region Undo/Redo
            /// <summary>
            /// Applies the previous snapshot. A snapshot with PageIndex -1 holds the whole report
            /// and replaces designer.Report; any other index holds one page, which replaces that
            /// page in place.
            /// </summary>
            public static void InvokeUndo(StiDesignerControl designer)
            {
                if (designer.UndoRedo == null || !designer.UndoRedo.CanUndo)
                    return;

                // The page count and data store are read before the snapshot is applied. The data
                // store is put back on a restored report, and the count decides whether the
                // dictionary panel is refreshed.
                var oldCountPages = designer.Report.Pages.Count;
                var dataStore = designer.Report.Dictionary.DataStore;

                var ur = designer.UndoRedo.Undo(designer.Report, designer);
                // The snapshot's CurrentPage is the page to show afterwards; its PageIndex is the
                // page being replaced.
                var PageIndex = ur.CurrentPage;

                object o = null;

                if (ur.PageIndex == -1)
                {
                    // Old components are detached from their parent and page and their containers
                    // emptied before the report is rebuilt from the snapshot.
                    var comps = designer.Report.GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;

                        var container = comp as StiContainer;
                        if (container != null)
                            container.Components.Clear();
                    }
                    designer.Report.Pages.Clear();

                    // IsSerializing stays set while the snapshot is deserialized and is reset in
                    // finally, even if deserialization throws.
                    designer.Report.IsSerializing = true;
                    try
                    {
                        o = StiCloudUndoRedo.CreateObjectFromUR(ur, designer.Report);
                    }
                    finally
                    {
                        designer.Report.IsSerializing = false;
                    }
                }
                else
                {
                    // A new StiPage is passed as the target of CreateObjectFromUR, and the call's
                    // return value replaces it.
                    o = new StiPage();

                    designer.Report.IsSerializing = true;
                    try
                    {
                        o = StiCloudUndoRedo.CreateObjectFromUR(ur, o);
                    }
                    finally
                    {
                        designer.Report.IsSerializing = false;
                    }

                    // The old page's components are detached after the new page is built and
                    // before it takes the old page's slot.
                    var comps = designer.Report.Pages[ur.PageIndex].GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;

                        var container = comp as StiContainer;
                        if (container != null)
                            container.Components.Clear();
                    }
                }

                if (ur.PageIndex == -1)
                {
                    designer.Report = o as StiReport;
                    designer.Report.Dictionary.DataStore = dataStore;
                    // The restored report gets back the kept data store and is reconnected with
                    // Connect(false).
                    designer.Report.Dictionary.Connect(false);
                }
                else
                {
                    designer.Report.Pages[ur.PageIndex] = o as StiPage;
                }

                // Every page's Report is pointed at the current report, whichever kind of snapshot
                // was applied.
                foreach (StiPage page in designer.Report.Pages)
                {
                    page.Report = designer.Report;
                }

                // Clamps the page to show. Example: with 3 pages, a stored CurrentPage of 5 gives
                // 2, and -1 gives 0.
                if (PageIndex < 0) PageIndex = 0;
                if (PageIndex >= designer.Report.Pages.Count) PageIndex = designer.Report.Pages.Count - 1;
                designer.Report.CurrentPage = PageIndex;

                designer.Builder.RefreshPages();
                // The dictionary panel is refreshed only when the page count did not change.
                if (oldCountPages == designer.Report.Pages.Count)
                {
                    designer.InvokeRefreshDictionary();
                }
                designer.AddSelectedToPropertyGrid();
                designer.InvokeSelectedObjectsChanged();
                designer.RefreshAndUpdate(false);
            }

            /// <summary>
            /// Same steps as InvokeUndo, using the snapshot returned by Redo.
            /// </summary>
            public static void InvokeRedo(StiDesignerControl designer)
            {
                if (designer.UndoRedo == null || !designer.UndoRedo.CanRedo)
                    return;

                var oldCountPages = designer.Report.Pages.Count;
                var dataStore = designer.Report.Dictionary.DataStore;

                // The redo snapshot follows the same PageIndex rule: -1 replaces the whole report,
                // any other index replaces one page.
                var ur = designer.UndoRedo.Redo(designer.Report, designer);
                var PageIndex = ur.CurrentPage;

                object o = null;

                if (ur.PageIndex == -1)
                {
                    var comps = designer.Report.GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;

                        var container = comp as StiContainer;
                        if (container != null)
                            container.Components.Clear();
                    }
                    designer.Report.Pages.Clear();

                    designer.Report.IsSerializing = true;
                    try
                    {
                        o = StiCloudUndoRedo.CreateObjectFromUR(ur, designer.Report);
                    }
                    finally
                    {
                        designer.Report.IsSerializing = false;
                    }
                }
                else
                {
                    o = new StiPage();

                    designer.Report.IsSerializing = true;
                    try
                    {
                        o = StiCloudUndoRedo.CreateObjectFromUR(ur, o);
                    }
                    finally
                    {
                        designer.Report.IsSerializing = false;
                    }

                    var comps = designer.Report.Pages[ur.PageIndex].GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;

                        var container = comp as StiContainer;
                        if (container != null)
                            container.Components.Clear();
                    }
                }

                if (ur.PageIndex == -1)
                {
                    designer.Report = o as StiReport;
                    designer.Report.Dictionary.DataStore = dataStore;
                    designer.Report.Dictionary.Connect(false);
                }
                else
                {
                    designer.Report.Pages[ur.PageIndex] = o as StiPage;
                }

                foreach (StiPage page in designer.Report.Pages)
                {
                    page.Report = designer.Report;
                }

                // Same clamp as in undo, so CurrentPage always points at an existing page when at
                // least one page exists.
                if (PageIndex < 0) PageIndex = 0;
                if (PageIndex >= designer.Report.Pages.Count) PageIndex = designer.Report.Pages.Count - 1;
                designer.Report.CurrentPage = PageIndex;

                designer.Builder.RefreshPages();
                if (oldCountPages == designer.Report.Pages.Count)
                {
                    designer.InvokeRefreshDictionary();
                }
                designer.AddSelectedToPropertyGrid();
                designer.InvokeSelectedObjectsChanged();
                designer.RefreshAndUpdate(false);
            }

            public static string GetUndoText(StiDesignerControl designer)
            {
                // Menu text: ampersand markers are stripped from the localized label, and the
                // pending undo description is appended.
                if (designer.UndoRedo.CanUndo)
                    return StiLocalization.Get("MainMenu", "menuEditUndo").Replace("&", string.Empty) + " " + designer.UndoRedo.UndoText;
                else
                    return StiLocalization.Get("MainMenu", "menuEditCantUndo").Replace("&", string.Empty);
            }

            public static string GetRedoText(StiDesignerControl designer)
            {
                // Built from the redo label and the undo history's UndoText; when redo is not
                // possible the can't-undo label is used.
                if (designer.UndoRedo.CanRedo)
                    return StiLocalization.Get("MainMenu", "menuEditRedo").Replace("&", string.Empty) + " " + designer.UndoRedo.UndoText;
                else
                    return StiLocalization.Get("MainMenu", "menuEditCantUndo").Replace("&", string.Empty);
            }
            #endregion

            public static class States
            {
                public static bool CanCopy(StiDesignerControl designerControl)
                {
                    if (designerControl.Report == null) return false;
                    return designerControl.SelectedComponentsOnPage.Count > 0;
                }

                public static bool CanPaste(StiDesignerControl designerControl)
                {
                    // Paste is enabled whenever the cloud clipboard holds any text, whether or not
                    // it parses as a group, because text that does not parse is pasted as a text
                    // component.
                    if (designerControl.Report == null) return false;

                    var clipboard = StiCloudClipboard.Get();
                    return clipboard != null;
                }

                public static bool CanCut(StiDesignerControl designerControl)
                {
                    if (designerControl.Report == null) return false;
                    return designerControl.SelectedComponentsOnPage.Count > 0;
                }

                public static bool CanSelectAll(StiDesignerControl designerControl)
                {
                    return designerControl.Report != null;
                }

                public static bool CanUndo(StiDesignerControl designerControl)
                {
                    if (designerControl.Report == null) return false;
                    return designerControl.UndoRedo.CanUndo;
                }

                public static bool CanRedo(StiDesignerControl designerControl)
                {
                    if (designerControl.Report == null) return false;
                    return designerControl.UndoRedo.CanRedo;
                }
            }
        }
        #endregion

        #region Layout
        public static class Layout
        {
            /// <summary>
            /// Lock and Link set the state on the selection in one undoable step, redraw, raise the
            /// selection change and update the selection display.
            /// </summary>
            public static void InvokeLock(StiDesignerControl designer, bool lockState)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Lock"), true);
                    designer.Report.GetCurrentPage().SetLock(lockState);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    StiVisualUpdater.SimpleUpdateOnlySelection(designer);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeLink(StiDesignerControl designer, bool linkState)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Link"), true);
                    designer.Report.GetCurrentPage().SetLink(linkState);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    StiVisualUpdater.SimpleUpdateOnlySelection(designer);
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Snaps the selection to the grid in one undoable step.
            /// </summary>
            public static void InvokeAlignToGrid(StiDesignerControl designerControl)
            {
                designerControl.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignToGrid"), true);
                designerControl.Report.GetCurrentPage().AlignToGrid();
                designerControl.Refresh();
                designerControl.InvokeSelectedObjectsChanged();
            }

            public static void InvokeAlignLeft(StiDesignerControl designerControl)
            {
                designerControl.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"), true);
                // StiAligning selects the edge or center that the page's AlignTo works on. The
                // same pattern repeats for each align command below.
                designerControl.Report.GetCurrentPage().AlignTo(StiAligning.Left);
                designerControl.Refresh();
                designerControl.InvokeSelectedObjectsChanged();
            }

            public static void InvokeAlignCenter(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"), true);
                designer.Report.GetCurrentPage().AlignTo(StiAligning.Center);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }
                        
            public static void InvokeAlignRight(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignRight"), true);
                designer.Report.GetCurrentPage().AlignTo(StiAligning.Right);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeAlignTop(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"), true);
                designer.Report.GetCurrentPage().AlignTo(StiAligning.Top);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeAlignMiddle(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"), true);
                designer.Report.GetCurrentPage().AlignTo(StiAligning.Middle);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeAlignBottom(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignBottom"), true);
                designer.Report.GetCurrentPage().AlignTo(StiAligning.Bottom);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeCenterVertically(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"), true);
                designer.Report.GetCurrentPage().SetCenterVertically();
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeCenterHorizontally(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"), true);
                designer.Report.GetCurrentPage().SetCenterHorizontally();
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeMakeHorizontalSpacingEqual(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"), true);
                designer.Report.GetCurrentPage().MakeHorizontalSpacingEqual();
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeMakeVerticalSpacingEqual(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"), true);
                designer.Report.GetCurrentPage().MakeVerticalSpacingEqual();
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            /// <summary>
            /// Z-order commands call Correct after reordering and then refresh the positions of all
            /// components, not just the selected ones.
            /// </summary>
            public static void InvokeBringToFront(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "BringToFront"), true);
                designer.Report.GetCurrentPage().BringToFront();
                designer.Report.GetCurrentPage().Correct();
                designer.RefreshAndUpdateAllCompsPositions();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeSendToBack(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "SendToBack"), true);
                designer.Report.GetCurrentPage().SendToBack();
                designer.Report.GetCurrentPage().Correct();
                designer.RefreshAndUpdateAllCompsPositions();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeMoveForward(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveForward"), true);
                designer.Report.GetCurrentPage().MoveForward();
                designer.Report.GetCurrentPage().Correct();               
                designer.RefreshAndUpdateAllCompsPositions();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeMoveBackward(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveBackward"), true);
                designer.Report.GetCurrentPage().MoveBackward();
                designer.Report.GetCurrentPage().Correct();
                designer.RefreshAndUpdateAllCompsPositions();
                designer.InvokeSelectedObjectsChanged();
            }

            /// <summary>
            /// The first component in selection order is the reference, and its size is passed to
            /// the page's MakeSameSize. At least one selected component is needed because comps[0]
            /// is read.
            /// </summary>
            public static void InvokeMakeSameSize(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameSize"), true);
                StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                comps.SortBySelectionTick();
                designer.Report.GetCurrentPage().MakeSameSize(new SizeD(comps[0].Width, comps[0].Height));
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeMakeSameWidth(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameWidth"), true);
                StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                comps.SortBySelectionTick();
                designer.Report.GetCurrentPage().MakeSameWidth(comps[0].Width);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static void InvokeMakeSameHeight(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameHeight"), true);
                StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                comps.SortBySelectionTick();
                designer.Report.GetCurrentPage().MakeSameHeight(comps[0].Height);
                designer.Refresh();
                designer.InvokeSelectedObjectsChanged();
            }

            public static class States
            {
                /// <summary>
                /// Keeps only the selected components that the restrictions allow changing. Link
                /// and Lock use this to decide if they are enabled.
                /// </summary>
                public static Stimulsoft.Report.Components.StiComponentsCollection GetSelectedComponentsCollection(StiDesignerControl designer)
                {
                    var restrictionComponents = new StiComponentsCollection();

                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        if (StiRestrictionsHelper.IsAllowChange(comp))
                            restrictionComponents.Add(comp);
                    }

                    return restrictionComponents;
                }

                public static bool GetLinkEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return GetLinkEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetLinkEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null)
                        return false;

                    // Enabled with at least one changeable selected component and at least one
                    // component on the page.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }

                public static bool GetLockEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return GetLockEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetLockEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null)
                        return false;

                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }

                public static bool GetLockChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var page = designer.Report.GetCurrentPage();
                    // A null value shows unchecked; otherwise the boxed bool is unboxed.
                    var va = page.GetLock();

                    if (va == null)
                        return false;

                    return (bool)(va);
                }

                public static bool GetLinkChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var page = designer.Report.GetCurrentPage();
                    var va = page.GetLink();

                    if (va == null)
                        return false;

                    return (bool)(va);
                }
            }
        }

        #endregion

        #region Style
        public static class Style
        {
            /// <summary>
            /// Opens interaction editing for the first selected component, or for the current page
            /// when nothing is selected. Dashboard elements and dashboards use the inplace editor;
            /// everything else gets the modal interaction window, and the designer refreshes only
            /// if that window reports a positive result. Errors here go to StiExceptionProvider,
            /// not the WPF provider.
            /// </summary>
            public static void InvokeInteraction(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    var component = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (component == null)
                        component = designer.Report.GetCurrentPage();

                    if (component is IStiElement || component is IStiDashboard)
                    {
                        StiReportDesign::Stimulsoft.Report.Design.StiInplaceEditor.OnInteractionEditorClick(component);
                    }
                    else
                    {
                        var editor = new StiInteractionEditorWindow(designer, component, StiInteractionEditorWindow.StartTab.PageBookmark) { Owner = designer.Parameters.GetRootWindow() };
                        editor.ShowDialog();
                        if (editor.DialogResultValue)
                        {
                            designer.Refresh();
                            designer.InvokeSelectedObjectsChanged();
                        }
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Applies one style to every selected component in a single undo step and chooses how
            /// by component type. A null style clears the style wherever the type branch handles
            /// null.
            /// </summary>
            public static void InvokeSelectStyle(StiDesignerControl designer, StiBaseStyle style)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Style"), true);

                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        // A chart style from the report's style collection is applied by name
                        // through StiCustomStyle. Any other style is cast to IStiChartStyle, which
                        // gives null if it is not one.
                        if (comp is StiChart)
                        {
                            var chart = (StiChart)comp;
                            if (style is Stimulsoft.Report.StiChartStyle)
                            {
                                chart.CustomStyleName = style.Name;
                                chart.Core.ApplyStyle(new StiCustomStyle(style.Name));
                            }
                            else
                                chart.Core.ApplyStyle(style as IStiChartStyle);
                        }
                        else if (comp is StiMap)
                        {
                            var map = (StiMap)comp;
                            // A map FX style sets MapStyle and clears ComponentStyle; any other
                            // style sets ComponentStyle to its name, or to empty for null.
                            if (style is StiMapStyleFX)
                            {
                                map.MapStyle = ((StiMapStyleFX)style).StyleId;
                                map.ComponentStyle = string.Empty;
                            }
                            else
                                map.ComponentStyle = style == null ? string.Empty : style.Name;
                        }
                        else if (comp is StiGauge)
                        {
                            var gauge = (StiGauge)comp;
                            // A gauge style object is cloned into the gauge, the custom name
                            // cleared and the style applied. A StiGaugeStyle from the report only
                            // sets CustomStyleName.
                            if (style is IStiGaugeStyle)
                            {
                                gauge.Style = (IStiGaugeStyle)style.Clone();
                                gauge.CustomStyleName = null;
                                gauge.ApplyStyle(gauge.Style);
                            }
                            else if (style is StiGaugeStyle)
                                gauge.CustomStyleName = ((StiGaugeStyle)style).Name;
                        }
                        else if (comp is StiCrossTab)
                        {
                            var ctab = (StiCrossTab)comp;
                            if (style == null)
                                ctab.CrossTabStyle = null;
                            else if (style is StiCrossTabStyle)
                            {
                                StiCrossTabStyle st = (StiCrossTabStyle)style;
                                // An unnamed cross-tab style is matched by color against the
                                // designer's StyleColors and sets the style index; if no color
                                // matches, the cross-tab is left unchanged. A named style is
                                // applied by name.
                                if (string.IsNullOrEmpty(st.Name))
                                {
                                    Color[] colors = StiOptions.Designer.CrossTab.StyleColors;
                                    for (int ind = 0; ind < colors.Length; ind++)
                                    {
                                        if (colors[ind] == st.Color)
                                        {
                                            ctab.CrossTabStyleIndex = ind;
                                            break;
                                        }
                                    }
                                }
                                else
                                    ctab.CrossTabStyle = st.Name;
                            }
                        }
                        else if (comp is StiTable)
                        {
                            StiTable table = comp as StiTable;
                            // Tables take only FX styles, as the result of Clone(); other styles
                            // leave a table unchanged.
                            if (style is StiTableStyleFX)
                                table.TableStyleFX = (StiTableStyleFX)style.Clone();
                        }
                        else
                        {
                            // Other components store only the style name, or empty for null.
                            if (style == null)
                                comp.ComponentStyle = string.Empty;
                            else
                                comp.ComponentStyle = style.Name;
                        }
                    }
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    // Raises the styles-changed event as well as the selection change.
                    designer.InvokeSelectedStylesChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static class States
            {
                public static bool GetInteractionEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    // Disabled when there is no selection array, when the only selected object is
                    // the report itself, or in page-designer mode.
                    if (designer.SelectedObjects == null || designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is StiReport 
                        || designer.Report.IsPageDesigner)
                        return false;

                    var component = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (component == null)
                        component = designer.Report.GetCurrentPage();

                    // A table of contents is excluded from interaction editing.
                    if (component is StiTableOfContents)
                        return false;

                    // An empty SelectedObjects array disables the command.
                    return designer.SelectedObjects.Length != 0;
                }

                /// <summary>
                /// Marked when the first selected component has conditions.
                /// </summary>
                public static bool GetConditionsMarked(StiDesignerControl designer) =>
                    designer.SelectedComponentsOnPage.ToList().FirstOrDefault() is IStiConditions component && component.Conditions?.Count > 0;

                /// <summary>
                /// Marked when the component's interaction differs from the default. On dashboards
                /// this is read from DashboardInteraction, and a missing one counts as unmarked;
                /// other pages use Interaction.IsDefaultExt.
                /// </summary>
                public static bool GetInteractionMarked(StiDesignerControl designer)
                {
                    if (!GetInteractionEnabled(designer)) return false;

                    var component = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (component == null)
                        component = designer.Report.GetCurrentPage();

                    if (component == null) return false;

                    if (designer.GetCurrentPageViewPage().Page.IsDashboard)
                    {
                        var interaction = ((component as IStiElementInteraction)?.DashboardInteraction);
                        if (interaction == null)
                            return false;

                        return !interaction.IsDefault;
                    }

                    return !component.Interaction.IsDefaultExt;
                }
            }
        }
        #endregion

        #region Class Native
        /// <summary>
        /// Report lifecycle actions that also deal with the cloud account: saving to the account
        /// when the report has an item key, publishing and sharing.
        /// </summary>
        public static class Native
        {
            #region Class MainMenu
            public static class MainMenu
            {
                #region Report
                /// <summary>
                /// Creates an empty report. The creating event may cancel, and a true result from
                /// TestReportSave keeps the current report. The created event is raised in finally,
                /// so it fires after a cancel or an error as well.
                /// </summary>
                public static void InvokeReportNewBlank(StiDesignerControl designer)
                {
                    try
                    {
                        var cancel = false;

                        if (designer != null)
                            cancel = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer);

                        if (!cancel)
                        {
                            try
                            {
                                if (!designer.TestReportSave())
                                {
                                    // Registration catches its own exceptions, so this flag is
                                    // always lowered again afterwards.
                                    designer.DontAskSaveReportInDesigner = true;
                                    var report = new StiReport();
                                    InvokeRegNewReport(designer, report);
                                    designer.DontAskSaveReportInDesigner = false;
                                }

                                // Auto-save mode is reapplied after the save check, whether or not
                                // a new report was created.
                                designer.SetAutoSaveMode();
                            }
                            catch (Exception e)
                            {
                                StiWpfExceptionProvider.Show(e);
                            }
                        }
                    }
                    finally
                    {
                        StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
                    }
                }

                /// <summary>
                /// Swaps in the given report and only calls Refresh, with no full rebuild.
                /// </summary>
                public static void InvokeRegNewReport(StiDesignerControl designer, StiReport report)
                {
                    try
                    {
                        designer.SaveDesignerParam();
                        if (designer.Report != null)
                        {
                            designer.Report.CurrentPage = 0;
                        }
                        report.CurrentPage = 0;
                        if ((designer.Report != null) && (designer.Report != report))
                            StiDictionaryInitializer.Initialize(designer.Report, report);
                            
                        if (designer.Report != null)
                        {
                            // The old report's Tag carries over to the new one.
                            report.Tag = designer.Report.Tag;
                        }
                        report.Dictionary.Synchronize();
                        // IsModified is captured after synchronizing and written back after
                        // designer.Report is assigned, so the report keeps that state through the
                        // swap.
                        var isModified = report.IsModified;
                        designer.Report = report;
                        designer.Report.IsModified = isModified;

                        designer.Report.ResetSelection();
                        designer.Report.Pages[0].Select();
                        designer.Report.Designer = designer;

                        StiDictionary.DoAutoSynchronize(report);

                        if (!string.IsNullOrEmpty(report.ReportFile) && System.IO.File.Exists(report.ReportFile))
                        {
                            designer.ReportFileName = report.ReportFile;
                            designer.ReportNeverSaved = false;
                        }
                        else
                        {
                            // No file name is set in this branch. Below, when
                            // CanDesignerChangeReportFileName is on, the name becomes ReportName
                            // plus .mrt in both branches, replacing an existing file path too.
                            designer.ReportNeverSaved = true;
                        }
                        designer.ReportItemKey = null;

                        // UndoRedo may be null here and is cleared only when it exists.
                        if (designer.UndoRedo != null)
                        {
                            designer.UndoRedo.Clear();
                        }

                        if (StiOptions.Designer.CanDesignerChangeReportFileName)
                            designer.ReportFileName = designer.Report.ReportName + ".mrt";

                        designer.Refresh();
                        designer.AddSelectedToPropertyGrid();
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }
                }

                /// <summary>
                /// A global handler that returns true takes over the open. Otherwise, after the
                /// save check, the old report's cache is cleaned and the file opened; auto-save
                /// mode is reapplied in every case.
                /// </summary>
                public static async Task InvokeRecentFileAsync(StiDesignerControl designer, StiRecentFile recentFile)
                {
                    if (!StiOptions.Engine.GlobalEvents.InvokeOpenRecentFileInDesigner(designer, recentFile))
                    {
                        try
                        {
                            if (!designer.TestReportSave())
                            {
                                StiCacheCleaner.Clean(designer.Report);

                                #region Check Account
                                if (recentFile.Path.StartsWith("cloud"))
                                {
                                    await designer.OpenRecentCloudFile(recentFile);
                                }
                                else
                                {
                                    // Only a successful local open refreshes the report file
                                    // display.
                                    bool result = designer.OpenFile(recentFile.Path);

                                    if (result)
                                    {
                                        var fileInfo = new FileInfo(recentFile.Path);
                                        designer.RefreshReportFile();
                                    }
                                }
                                #endregion
                            }
                        }
                        catch (Exception e)
                        {
                            // The error is logged twice (a message and then the exception) and
                            // then shown.
                            StiLogService.Write(designer.GetType(), "Open report...ERROR");
                            StiLogService.Write(designer.GetType(), e);
                            StiWpfExceptionProvider.Show(e);
                        }
                    }
                    designer.SetAutoSaveMode();
                }

                public static bool InvokeReportSave(StiDesignerControl designer)
                {
                    return InvokeInternalReportSave(designer);
                }

                /// <summary>
                /// Routes the save. Never-saved reports go to Save As. With an account and a cloud
                /// item key the report goes to the account. Otherwise it is written to disk by
                /// extension and listed among recent files. Returns true except when Save As
                /// returns false.
                /// </summary>
                private static bool InvokeInternalReportSave(StiDesignerControl designer)
                {
                    try
                    {
                        if (designer.ReportNeverSaved && !StiOptions.Designer.DontAskSaveReport && !StiOptions.Designer.IgnoreOptionReportNeverSaved)
                            return InvokeReportSaveAs(designer);

                        //fix designer icon in preview
                        designer.Report.Dictionary.Report = designer.Report;

                        if (!StiOptions.Designer.SaveReportWhenDontAskSaveReport && StiOptions.Designer.DontAskSaveReport)
                            return true;
                        else if (StiAccountSettings.CurrentAccount != null && !string.IsNullOrEmpty(designer.ReportItemKey))
                        {
                            var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(designer)).Handle;
                            // A .mrx report is sent encrypted with designer.ReportKey and anything
                            // else through the plain save. The returned task is not awaited, so
                            // the flags below are cleared right after the call returns.
                            if (designer.ReportFileName.Length > 4 && designer.ReportFileName.EndsWith(".mrx"))
                                StiAccountSettings.CurrentAccount.Actions.SaveEncryptedReportAsync(designer.ReportItemKey, designer.Report, designer.ReportKey, handle);
                            else
                                StiAccountSettings.CurrentAccount.Actions.SaveReportAsync(designer.ReportItemKey, designer.Report, handle);
                        }
                        else
                        {
                            // A global handler that returns true skips the local write,
                            // recent-file updates and the Saved event.
                            var check = StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, false, StiSaveEventSource.Auto);
                            if (!check)
                            {
                                if (designer.ReportFileName.EndsWith(".mrt"))
                                {
                                    designer.Report.Save(designer.ReportFileName);
                                    // The plain and packed saves clear ReportKey; the encrypted
                                    // save keeps it.
                                    designer.ReportKey = null;
                                    // Each local write also adds the file to the recent list.
                                    StiRecent.Current.AddLocalFile(designer.ReportFileName, false);
                                }
                                else if (designer.ReportFileName.EndsWith(".mrx"))
                                {
                                    designer.Report.SaveEncryptedReport(designer.ReportFileName, designer.Report.Password);
                                    StiRecent.Current.AddLocalFile(designer.ReportFileName, false);
                                }
                                else if (designer.ReportFileName.EndsWith(".mrz"))
                                {
                                    designer.Report.SavePackedReport(designer.ReportFileName);
                                    designer.ReportKey = null;
                                    StiRecent.Current.AddLocalFile(designer.ReportFileName, false);
                                }

                                if (designer.Report.Info.AutoSaveReportToReportClass)
                                    designer.Report.SaveReportSourceCode(Path.ChangeExtension(designer.ReportFileName, designer.Report.Language.GetProvider().FileExtension));

                                // Runs for any extension when the designer may change the file
                                // name, even one that was not written above.
                                if (StiOptions.Designer.CanDesignerChangeReportFileName)
                                    designer.AddRecentFile(designer.ReportFileName);

                                StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
                            }
                        }

                        // Reached after the cloud branch and after the local branch, so a cloud
                        // save also clears the flags.
                        designer.ReportNeverSaved = false;
                        designer.Report.IsModified = false;
                    }
                    catch (Exception e)
                    {
                        StiLogService.Write(designer.GetType(), "Saving report...ERROR");
                        StiLogService.Write(designer.GetType(), e);
                        StiWpfExceptionProvider.Show(e);
                    }

                    return true;
                }

                public static bool InvokeReportSaveAs(StiDesignerControl designer)
                {
                    return InvokeReportSaveAs(designer, StiSaveEventSource.Ctrl_S_Key);
                }

                /// <summary>
                /// Save As into the given local folder through the save dialog helper. Errors are
                /// shown and give false.
                /// </summary>
                public static bool InvokeReportSaveAsFromLocalFolder(StiDesignerControl designer, string localPath)
                {
                    try
                    {
                        return StiCloudReportSaveDialog.SaveReportFromLocalFolder(designer, designer.Report, localPath);
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }

                    return false;
                }

                private static bool InvokeReportSaveAs(StiDesignerControl designer, StiSaveEventSource eventSource)
                {
                    try
                    {
                        return StiCloudReportSaveDialog.SaveReport(designer, designer.Report, eventSource);
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }

                    return false;
                }

                /// <summary>
                /// Opens the account's publish window modally, then runs the report checker when
                /// the window asks for it. The window object must also implement IStiPublishWindow
                /// for that check.
                /// </summary>
                public static void InvokePublish(StiDesignerControl designer)
                {
                    try
                    {
                        var publishWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetPublishWindow(designer.Report) as Window;
                        publishWindow.Owner = StiWindowHelper.FindWindow(designer.DesignerControl as StiDesignerControl);
                        publishWindow.ShowDialog();

                        if (((IStiPublishWindow)publishWindow).IsNeedToCheck)
                            StiCloudReportChecker.RunReportChecker(designer);
                    }
                    catch
                    {
                    }
                }

                public static void InvokeShare(StiDesignerControl designer)
                {
                    try
                    { 
                        var shareWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudShareWindow(designer.Report, designer.ReportItemKey);
                        var window = shareWindow as Window;
                        window.Owner = StiWindowHelper.FindWindow(designer.DesignerControl as StiDesignerControl);
                        window.ShowDialog();

                        // Only a report saved to the cloud with a key replaces the designer's
                        // report. The key and the file name come from the share window.
                        if (shareWindow.IsReportSaveCloud && !string.IsNullOrEmpty(shareWindow.ReportItemKey))
                        {
                            StiReport report = shareWindow.Report as StiReport;
                            designer.Report = report;

                            designer.ReportNeverSaved = false;
                            designer.ReportItemKey = shareWindow.ReportItemKey;
                            designer.ReportFileName = report.ReportFile;

                            if (StiOptions.Designer.CanDesignerChangeReportFileName)
                            {
                                // The recent entry uses the cloud prefix that
                                // InvokeRecentFileAsync tests for, so reopening it goes through
                                // the account.
                                var localFileName = $"cloud\\{shareWindow.ReportItemKey}\\{report.ReportFile}";
                                designer.AddRecentFile(localFileName, shareWindow.ReportItemKey); 
                            }

                            designer.RefreshReportFile();
                        }
                    }
                    catch
                    {
                    }
                }

                /// <summary>
                /// Closes the report after the save check. It clears the dictionary and databases,
                /// rebuilds the dictionary panel while the report is still set, then detaches the
                /// report and page view and resets the selection.
                /// </summary>
                public static void InvokeClose(StiDesignerControl designer)
                {
                    try
                    {
                        if (!designer.TestReportSave())
                        {
                            designer.Report.Dictionary.Clear();
                            designer.Report.Dictionary.Databases.Clear();

                            // The panel is rebuilt from the emptied dictionary before the report
                            // is detached, and is then switched to its empty state.
                            designer.DictionaryPanelService.BuildDictionary();
                            designer.Report = null;

                            designer.DictionaryPanelService.UpdateDictionaryEmptyState();

                            // Page view content is dropped only when the presenter exists.
                            if (designer.presenterPageView != null)
                            {
                                designer.presenterPageView.Content = null;
                                designer.PageViewControl = null;
                            }

                            // The builder rebuilds with no report set, and the selection is then
                            // cleared and announced.
                            if (designer.Builder != null)
                            {
                                designer.Builder.BuildReport();
                            }

                            designer.SelectedObject = null;
                            designer.InvokeSelectedObjectsChanged();

                            designer.Refresh();
                        }
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }
                }

                /// <summary>
                /// Options window owned by the designer's window; Owner is cleared after it closes.
                /// </summary>
                public static void InvokeOptions(StiDesignerControl designer)
                {
                    try
                    {
                        StiOptionsWindow form = new StiOptionsWindow(designer);
                        form.Owner = StiWindowHelper.FindWindow(designer.DesignerControl as StiDesignerControl);
                        form.ShowDialog();
                        form.Owner = null;
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }
                }
                #endregion

                #region Help
                /// <summary>
                /// About window opened modally over the designer's window; Owner is cleared after
                /// it closes.
                /// </summary>
                public static void InvokeAbout(StiDesignerControl designer)
                {
                    try
                    {
                        StiAboutWindow form = new StiAboutWindow();
                        form.Owner = StiWindowHelper.FindWindow(designer.DesignerControl as StiDesignerControl);
                        form.ShowDialog();
                        form.Owner = null;
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
