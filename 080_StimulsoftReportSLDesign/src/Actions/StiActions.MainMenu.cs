using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.SL.MessageBox;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The file commands of the Silverlight designer's main menu: a new blank report, open and save a report
        /// or a page through the file dialogs and the engine's template services, delete a page, and the help
        /// pages, which open in the host browser's window (none outside a browser).
        /// </summary>
        public sealed class MainMenu
        {
            #region Report
            public static void InvokeReportNewBlank(StiSLDesignerControl designer)
            {
                if (designer == null) return;
                try
                {
                    if (StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer)) return;

                    var report = new StiReport();
                    designer.Report = report;
                    designer.ReportNeverSaved = true;
                    designer.tabControlDesigner.SelectedIndex = 0;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static bool InvokeReportOpen(StiSLDesignerControl designer)
            {
                try
                {
                    if (StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer)) return true;

                    var services = StiSLService.GetReportSLServices(StiSLActions.Open);
                    var dialog = new OpenFileDialog
                    {
                        Filter = StiSLService.GetReportFilters(StiSLActions.Open),
                        Title = StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", string.Empty).Replace("...", string.Empty)
                    };
                    if (dialog.ShowDialog() != true || services.Count == 0) return false;

                    var report = new StiReport();
                    using (var stream = dialog.OpenFile())
                    {
                        var service = services[Math.Max(0, Math.Min(dialog.FilterIndex - 1, services.Count - 1))];
                        service.Load(report, stream);
                    }
                    report.ReportFile = dialog.FileName;

                    designer.Report = report;
                    designer.ReportNeverSaved = false;
                    designer.tabControlDesigner.SelectedIndex = 0;
                    StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);
                    return true;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }

            /// <summary>
            /// Opens a report from the user's Google Docs (the window asks to save a changed report first).
            /// </summary>
            public static bool InvokeReportOpenFromGoogleDocs(StiSLDesignerControl designer)
            {
                try
                {
                    StiReportOpenGoogleDocsDialog.OpenReport(designer);
                    return true;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }

            /// <summary>
            /// Saves the report into the file it came from; a report never saved asks where (Save As).
            /// </summary>
            public static bool InvokeReportSave(StiSLDesignerControl designer)
            {
                if (designer?.Report == null) return false;
                if (designer.ReportNeverSaved || string.IsNullOrEmpty(designer.ReportFileName))
                    return InvokeReportSaveAs(designer);

                try
                {
                    if (StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, false, StiSaveEventSource.MainMenu)) return true;

                    // The service whose filter names the file's extension (a packed .mrz stays packed); else XML.
                    var extension = Path.GetExtension(designer.ReportFileName).ToLowerInvariant();
                    var service = StiSLService.GetReportSLServices(StiSLActions.Save)
                        .Find(s => !string.IsNullOrEmpty(extension) && s.GetFilter().ToLowerInvariant().Contains("*" + extension));
                    if (service != null)
                        designer.Report.Save(service, designer.ReportFileName);
                    else
                        designer.Report.Save(designer.ReportFileName);
                    StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
                    return true;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }

            /// <summary>
            /// Asks where to save the report (its services' filters) and saves it there; false when nothing was saved.
            /// </summary>
            public static bool InvokeReportSaveAs(StiSLDesignerControl designer)
            {
                if (designer?.Report == null) return false;
                try
                {
                    if (StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, true, StiSaveEventSource.MainMenu)) return true;

                    var services = StiSLService.GetReportSLServices(StiSLActions.Save);
                    var dialog = new SaveFileDialog
                    {
                        Filter = StiSLService.GetReportFilters(StiSLActions.Save),
                        FileName = Path.GetFileName(designer.ReportFileName ?? string.Empty)
                    };
                    if (dialog.ShowDialog() != true || services.Count == 0) return false;

                    using (var stream = dialog.OpenFile())
                    {
                        var service = services[Math.Max(0, Math.Min(dialog.FilterIndex - 1, services.Count - 1))];
                        service.Save(designer.Report, stream);
                    }
                    designer.ReportFileName = dialog.FileName;
                    designer.ReportNeverSaved = false;
                    designer.Report.IsModified = false;
                    StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
                    return true;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }
            #endregion

            #region Report setup
            /// <summary>
            /// The report's setup: the report is selected, so that the property grid shows its settings.
            /// </summary>
            public static void InvokeReportSetup(StiSLDesignerControl designer)
            {
                if (designer?.Report == null) return;
                designer.Report.Select();
                designer.InvokeSelectedObjectsChanged();
                designer.Refresh();
            }

            /// <summary>
            /// The report's globalization strings in their window; the designer is redrawn when it closes.
            /// </summary>
            public static void InvokeGlobalizationStringsEditor(StiSLDesignerControl designer)
            {
                if (designer?.Report == null) return;
                designer.UndoRedoSave(StiLocalization.Get("FormGlobalizationEditor", "title"));
                var window = new StiGlobalizationEditorWindow(designer.Report);
                window.Closed += (sender, e) =>
                {
                    designer.Refresh();
                    designer.ResetFocus();
                };
                window.Show();
            }

            /// <summary>
            /// The designer's options in their window; the designer is redrawn when it closes.
            /// </summary>
            public static void InvokeOptions(StiSLDesignerControl designer)
            {
                if (designer?.Report == null) return;
                var window = new StiOptionsWindow(designer);
                window.Closed += (sender, e) =>
                {
                    designer.Refresh();
                    designer.ResetFocus();
                };
                window.Show();
            }
            #endregion

            #region Page
            /// <summary>
            /// Adds a page read from a file to the report (names taken in the report are made new).
            /// </summary>
            public static void InvokePageOpen(StiSLDesignerControl designer)
            {
                if (designer?.Report == null) return;
                try
                {
                    if (StiOptions.Engine.GlobalEvents.InvokeLoadingPageInDesigner(designer)) return;

                    var services = StiSLService.GetPageSLServices(StiSLActions.Open);
                    var dialog = new OpenFileDialog
                    {
                        Filter = StiSLService.GetPageFilters(StiSLActions.Open),
                        Title = StiLocalization.Get("MainMenu", "menuFilePageOpen").Replace("...", string.Empty)
                    };
                    if (dialog.ShowDialog() != true || services.Count == 0) return;

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageOpen"));

                    var report = designer.Report;
                    var page = new StiPage(report);
                    using (var stream = dialog.OpenFile())
                    {
                        var service = services[Math.Max(0, Math.Min(dialog.FilterIndex - 1, services.Count - 1))];
                        service.Load(page, stream);
                    }
                    page.Report = report;
                    page.Name = StiNameCreation.CreateName(report, "Page", true, false, true);
                    foreach (StiComponent comp in page.GetComponents())
                    {
                        comp.Report = report;
                        if (!StiNameCreation.IsValidName(report, comp.Name))
                            comp.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(comp));
                    }

                    report.Pages.Add(page);
                    if (page.ReportUnit != null)
                    {
                        page.Convert(page.ReportUnit, report.Unit, false);
                        page.ReportUnit = null;
                    }
                    report.CurrentPage = report.Pages.Count - 1;
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokePageSaveAs(StiSLDesignerControl designer)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    StiOptions.Engine.GlobalEvents.InvokeSavingPageInDesigner(designer, EventArgs.Empty);

                    var services = StiSLService.GetPageSLServices(StiSLActions.Save);
                    var dialog = new SaveFileDialog
                    {
                        Filter = StiSLService.GetPageFilters(StiSLActions.Save),
                        FileName = page.Name
                    };
                    if (dialog.ShowDialog() != true || services.Count == 0) return;

                    using (var stream = dialog.OpenFile())
                    {
                        var service = services[Math.Max(0, Math.Min(dialog.FilterIndex - 1, services.Count - 1))];
                        service.Save(page, stream);
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The page setup: a handler of the engine's RunPageSetupInDesigner may show its own; else the current
            /// page is selected, so that the property grid shows its setup (paper, margins, orientation, columns).
            /// </summary>
            public static void InvokePageSetup(StiSLDesignerControl designer)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                if (StiOptions.Engine.GlobalEvents.InvokeRunPageSetupInDesigner(designer)) return;

                page.ResetSelection();
                page.Select();
                designer.InvokeSelectedObjectsChanged();
                designer.Refresh();
            }

            /// <summary>
            /// Deletes the current page after the user agrees; the last page of a report stays.
            /// </summary>
            public static void InvokePageDelete(StiSLDesignerControl designer)
            {
                var report = designer?.Report;
                if (report == null || report.Pages.Count <= 1) return;

                var messageBox = StiMessageBoxHelper.GetMessageBox();
                messageBox.ButtonYesClick += (sender, e) =>
                {
                    try
                    {
                        designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageDelete"));

                        var index = Math.Max(0, Math.Min(report.CurrentPage, report.Pages.Count - 1));
                        report.Pages.RemoveAt(index);
                        report.CurrentPage = Math.Max(0, index - 1);
                        designer.tabControlDesigner.SelectedIndex = report.CurrentPage;
                        designer.InvokeSelectedObjectsChanged();
                        designer.Refresh();
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex);
                    }
                };
                messageBox.Show(StiLocalization.Get("Questions", "qnPageDelete"), StiOptions.Designer.GetDesignerTitle(), StiMessageBoxButton.YesNo, designer);
            }
            #endregion

            #region Help
            public static void InvokeProductHomePage()
            {
                OpenPage(StiOptions.Designer.MainMenu.ProductHomePageWPF);
            }

            public static void InvokeFAQPage()
            {
                OpenPage(StiOptions.Designer.MainMenu.FaqPageWPF);
            }

            /// <summary>
            /// Opens the address in a new window of the host browser; nothing happens without an address or a browser.
            /// </summary>
            private static void OpenPage(string address)
            {
                try
                {
                    if (string.IsNullOrEmpty(address)) return;
                    if (!Uri.TryCreate(address, UriKind.Absolute, out var uri)) return;
                    if (System.Windows.Browser.HtmlPage.Window == null) return;

                    System.Windows.Browser.HtmlPage.Window.Navigate(uri, "_blank");
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
        }
    }
}
