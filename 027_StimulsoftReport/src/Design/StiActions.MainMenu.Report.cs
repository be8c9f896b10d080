using System;
using System.Drawing.Printing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        /// <summary>
        /// The commands of the main menu on the report and its pages: new, open, save, page new, open, save,
        /// delete and setup, report setup.
        /// </summary>
        public sealed partial class MainMenu
        {
            #region Helpers
            /// <summary>
            /// The centre of the designer's window in device pixels, where the windows the menu opens over it
            /// (publish) are placed.
            /// </summary>
            private static Stimulsoft.Base.Drawing.PointD GetDesignerCenterPoint(StiDesignerControl designer)
            {
                var parentForm = designer.FindForm();

                var screenPos = parentForm.PointToScreen(System.Drawing.Point.Empty);
                var scale = StiScaleUI.System;

                return new Stimulsoft.Base.Drawing.PointD((screenPos.X + parentForm.Width / 2) * scale, (screenPos.Y + parentForm.Height / 2) * scale);
            }
            #endregion

            #region Report
            /// <summary>
            /// Puts the report into the designer: the designer keeps its report instance and takes the content of
            /// the new one (with the data of the old report where the options ask for it).
            /// </summary>
            public static void InvokeRegNewReport(StiDesignerControl designer, StiReport report)
            {
                try
                {
                    designer.SaveDesignerParam();

                    designer.LockTabControlRefresh = true;
                    designer.LockRefreshDesigner = true;

                    if (designer.Report != null) designer.Report.CurrentPage = 0;
                    report.CurrentPage = 0;

                    // The new report takes the data of the old one as the options say (StiOptions.Designer.NewReport): a
                    // wizard's report (the cross-tab's) names the old report's sources without holding them.
                    if (designer.Report != null && designer.Report != report)
                    {
                        Stimulsoft.Report.Helpers.StiDictionaryInitializer.Initialize(designer.Report, report);
                        report.Tag = designer.Report.Tag;
                    }

                    // The content is copied into the designer's report through a string, so the designer keeps its
                    // report instance; the modified flag survives the round trip.
                    var isModified = report.IsModified;
                    var content = report.SaveToString();

                    if (designer.Report == null) designer.Report = new StiReport();
                    designer.Report.LoadFromString(content);
                    designer.Report.IsModified = isModified;
                    // The bands stand where they dock, as in a report the designer is given (a wizard leaves them at the top).
                    foreach (StiPage page in designer.Report.Pages) page.DockToContainer();

                    designer.Report.ResetSelection();
                    designer.Report.Pages[0].Select();
                    designer.Report.Designer = designer.ParentDesigner;

                    // A new report has no file yet: the next Save goes through Save As.
                    designer.ReportKey = null;
                    designer.ReportItemKey = null;
                    designer.ReportNeverSaved = true;
                    designer.UndoRedo?.Clear();

                    if (StiOptions.Designer.CanDesignerChangeReportFileName)
                        designer.ReportFileName = designer.Report.ReportName + ".mrt";

                    designer.Builder.BuildReport();
                    designer.InvokeBuidingToolbox();

                    designer.LockRefreshDesigner = false;
                    designer.LockTabControlRefresh = false;
                    designer.Refresh();

                    designer.AddSelectedToPropertyGrid();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Asks for the kind of the new report (blank, wizards) and puts it into the designer.
            /// </summary>
            public static void InvokeReportNew(StiDesignerControl designer)
            {
                try
                {
                    if (!designer.TestReportSave())
                    {
                        designer.dontAskSaveReportInDesigner = true;
                        var report = StiReportNewDialog.CreateNewReport(designer);
                        if (report != null)
                            InvokeRegNewReport(designer, report);
                        designer.dontAskSaveReportInDesigner = false;
                    }

                    designer.SetAutoSaveMode();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Puts a new blank report into the designer (after asking to save the changed one).
            /// </summary>
            public static void InvokeReportNewBlank(StiDesignerControl designer)
            {
                InvokeReportNewBlank(designer, false);
            }

            /// <summary>
            /// Puts a new report whose one page is a dashboard into the designer.
            /// </summary>
            public static void InvokeDashboardNewBlank(StiDesignerControl designer)
            {
                InvokeReportNewBlank(designer, true);
            }

            private static void InvokeReportNewBlank(StiDesignerControl designer, bool isDashboard)
            {
                // A handler of the creating event may cancel; the created event is raised whatever happens.
                if (StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer))
                    return;

                try
                {
                    if (!designer.TestReportSave())
                    {
                        designer.dontAskSaveReportInDesigner = true;

                        var report = isDashboard ? StiReport.CreateNewDashboard() : new StiReport();
                        InvokeRegNewReport(designer, report);

                        designer.dontAskSaveReportInDesigner = false;
                    }

                    designer.SetAutoSaveMode();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                finally
                {
                    StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
                }
            }

            /// <summary>
            /// Asks for a report file and opens it in the designer.
            /// </summary>
            public static async Task<bool> InvokeReportOpenAsync(StiDesignerControl designer)
            {
                try
                {
                    var isOpened = await new StiReportOpenDialog().OpenAsync(designer);
                    designer.SetAutoSaveMode();
                    return isOpened;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }

            /// <summary>
            /// Opens the report file in the designer.
            /// </summary>
            public static async Task<bool> InvokeReportOpenAsync(StiDesignerControl designer, string fileName)
            {
                try
                {
                    var isOpened = await new StiReportOpenDialog().OpenAsync(designer, fileName);
                    designer.SetAutoSaveMode();
                    return isOpened;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }

            /// <summary>
            /// Saves the report to its file in the format of the file's extension (.mrt, .mrx with the report's
            /// password, .mrz); a report never saved goes through Save As.
            /// </summary>
            public static bool InvokeReportSave(StiDesignerControl designer)
            {
                try
                {
                    if (designer.ReportNeverSaved && !StiOptions.Designer.DontAskSaveReport && !StiOptions.Designer.IgnoreOptionReportNewerSaved)
                        return InvokeReportSaveAs(designer);

                    designer.Report.Dictionary.Report = designer.Report;
                    designer.SaveScript();

                    // With DontAskSaveReport and without SaveReportWhenDontAskSaveReport nothing is written.
                    if (!StiOptions.Designer.SaveReportWhenDontAskSaveReport && StiOptions.Designer.DontAskSaveReport)
                        return true;

                    if (!StiOptions.Engine.GlobalEvents.InvokeSavingReportInDesigner(designer, false, StiSaveEventSource.Save))
                    {
                        var fileName = designer.ReportFileName;
                        var extension = Path.GetExtension(fileName).ToLowerInvariant();
                        if (extension == ".mrx")
                            designer.Report.SaveEncryptedReport(fileName, designer.Report.Password);

                        else if (extension == ".mrz")
                            designer.Report.SavePackedReport(fileName);

                        else
                            designer.Report.Save(fileName);

                        designer.Report.ReportFile = fileName;
                        StiOptions.Engine.GlobalEvents.InvokeSavedReportInDesigner(designer);
                    }

                    designer.ReportNeverSaved = false;
                    designer.Report.IsModified = false;
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Asks for the file and the format and saves the report there.
            /// </summary>
            public static bool InvokeReportSaveAs(StiDesignerControl designer)
            {
                try
                {
                    designer.SaveScript();
                    return StiReportSaveDialog.SaveReport(designer, StiSaveEventSource.FromSaveAsMenuItem);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
                return false;
            }

            /// <summary>
            /// Opens the form of the settings of the report.
            /// </summary>
            public static void InvokeReportSetup(StiDesignerControl designer)
            {
                try
                {
                    using (var form = new StiReportSetupForm(designer))
                    {
                        designer.AddOwnedForm(form);
                        form.ShowDialog();
                    }

                    // The settings may change the pages: the report is built anew on its first page.
                    designer.Builder.BuildReport();
                    designer.TabControl.SelectedTabIndex = 0;
                    designer.InvokeBuidingToolbox();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the settings of the preview of the report (its buttons, zoom, page view).
            /// </summary>
            public static void InvokePreviewSettingsEditor(StiDesignerControl designer)
            {
                try
                {
                    using (var form = new Stimulsoft.Report.Render.Design.StiPreviewSettingsEditorForm(designer.Report))
                    {
                        designer.AddOwnedForm(form);
                        if (form.ShowDialog() == DialogResult.OK)
                            designer.Report.IsModified = true;
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the settings of the exports of the report (on the tab of dashboards for a dashboard).
            /// </summary>
            public static void InvokeExportSettingsEditor(StiDesignerControl designer)
            {
                try
                {
                    var startTab = designer.Report.GetCurrentPage().IsDashboard
                        ? Stimulsoft.Report.Viewer.Design.StiExportSettingsEditorForm.StartTab.Dashboard
                        : Stimulsoft.Report.Viewer.Design.StiExportSettingsEditorForm.StartTab.Report;

                    using (var form = new Stimulsoft.Report.Viewer.Design.StiExportSettingsEditorForm(designer.Report, startTab))
                    {
                        designer.AddOwnedForm(form);
                        if (form.ShowDialog() == DialogResult.OK)
                            designer.Report.IsModified = true;
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Page
            public static void InvokePageNew(StiDesignerControl designer)
            {
                InvokePageNew(designer, -1, null, false);
            }

            /// <summary>
            /// Adds a new page to the report (at the index, or at the end for -1) and shows it. Outside metric regions
            /// the page is of the Letter size.
            /// </summary>
            public static void InvokePageNew(StiDesignerControl designer, int index, string pageName, bool checkName)
            {
                try
                {
                    var page = new StiPage(designer.Report);
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    {
                        page.PaperSize = PaperKind.Letter;
                        page.PageWidth = designer.Report.Unit.ConvertFromHInches(850d);
                        page.PageHeight = designer.Report.Unit.ConvertFromHInches(1100d);
                    }

                    AddPage(designer, page, index, pageName, checkName, StiLocalization.Get("MainMenu", "menuFilePageNew"));
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeFormNew(StiDesignerControl designer)
            {
                try
                {
                    var form = new Dialogs.StiForm(designer.Report);
                    AddPage(designer, form, -1, null, false, StiLocalization.Get("MainMenu", "menuFileFormNew"));
                    // The caption of a new form is its name.
                    form.Text = form.Name;
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeDashboardNew(StiDesignerControl designer)
            {
                InvokeDashboardNew(designer, -1, null);
            }

            public static void InvokeDashboardNew(StiDesignerControl designer, int index, string dashboardName)
            {
                try
                {
                    var dashboard = StiDashboardCreator.CreateDashboard(designer.Report) as StiPage;
                    AddPage(designer, dashboard, index, dashboardName, true, StiLocalization.Get("MainMenu", "menuFileDashboardNew"));
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeScreenNew(StiDesignerControl designer)
            {
                try
                {
                    var screen = StiAppCreator.CreateScreen(designer.Report) as StiPage;
                    AddPage(designer, screen, -1, null, false, StiLocalization.Get("MainMenu", "menuFileScreenNew"));
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            private static void AddPage(StiDesignerControl designer, StiPage page, int index, string pageName, bool checkName, string undoName)
            {
                designer.UndoRedoSave(undoName);

                if (!string.IsNullOrEmpty(pageName))
                    page.Name = checkName ? StiNameCreation.CreateName(designer.Report, pageName) : pageName;
                else
                    page.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(page));

                if (index == -1)
                {
                    index = designer.Report.Pages.Count;
                    designer.Report.Pages.Add(page);
                }
                else
                    designer.Report.Pages.Insert(index, page);

                designer.Builder.BuildReport();
                designer.TabControl.SelectedTabIndex = index;
                designer.Report.CurrentPage = index;
                designer.InvokeBuidingToolbox();
            }

            /// <summary>
            /// Deletes the current page after asking; the last page of a report is never deleted.
            /// </summary>
            public static void InvokePageDelete(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report.Pages.Count <= 1) return;

                    if (MessageBox.Show(designer.FindForm(), StiLocalization.Get("Questions", "qnPageDelete"),
                        StiOptions.Designer.GetDesignerTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;

                    InvokePageDelete(designer, designer.Report.CurrentPage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Deletes the page of the index, without asking.
            /// </summary>
            public static void InvokePageDelete(StiDesignerControl designer, int index)
            {
                if (designer.Report.Pages.Count <= 1 || index < 0 || index >= designer.Report.Pages.Count) return;

                designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageDelete"));
                designer.Report.Pages.RemoveAt(index);

                index = Math.Min(index, designer.Report.Pages.Count - 1);
                designer.Report.CurrentPage = index;
                designer.Builder.BuildReport();
                designer.TabControl.SelectedTabIndex = index;
                designer.InvokeBuidingToolbox();
            }

            /// <summary>
            /// Opens the setup of the current page (the editor of its type).
            /// </summary>
            public static void InvokePageSetup(StiDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    var compDesigner = StiComponentDesigner.GetComponentDesigner(designer, page.GetType());
                    if (compDesigner != null && compDesigner.Design(page) == DialogResult.OK)
                    {
                        designer.Builder.BuildReport();
                        designer.InvokeSelectedObjectsChanged();
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Asks for a page file and adds its page to the report (a form when the file holds one).
            /// </summary>
            public static void InvokePageOpen(StiDesignerControl designer)
            {
                StiOptions.Engine.GlobalEvents.InvokeLoadingPageInDesigner(designer, EventArgs.Empty);

                try
                {
                    using (var dialog = new OpenFileDialog())
                    {
                        var path = GetPageSaveLoadPath();
                        if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                            dialog.InitialDirectory = path;

                        dialog.Filter = StiSLService.GetPageFilters(StiSLActions.Open);
                        dialog.Title = StiLocalization.Get("MainMenu", "menuFilePageOpen");
                        dialog.RestoreDirectory = true;

                        if (dialog.ShowDialog(designer.FindForm()) != DialogResult.OK || string.IsNullOrEmpty(dialog.FileName))
                            return;

                        SetPageSaveLoadPath(dialog.FileName);
                        designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageOpen"));

                        var isForm = StiPageTypeHelper.GetPageTypeFromFile(dialog.FileName) == "StiForm";
                        var page = isForm ? new Dialogs.StiForm() : new StiPage();
                        page.Report = designer.Report;

                        // The page is read while it stands in the report, then named and its components renamed
                        // where their names are taken, so the page brings no duplicate names.
                        designer.Report.Pages.Add(page);
                        page.Load(StiSLService.GetPageSLServices(StiSLActions.Open)[dialog.FilterIndex - 1], dialog.FileName);
                        page.Components.SortByPriority();
                        designer.Report.Pages.Remove(page);
                        page.Name = StiNameCreation.CreateName(designer.Report, isForm ? "Form" : "Page");

                        foreach (StiComponent comp in page.GetComponents())
                        {
                            if (!StiNameCreation.IsValidName(designer.Report, comp.Name))
                                comp.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(comp));
                        }

                        designer.Report.Pages.Add(page);
                        if (!isForm && page.ReportUnit != null)
                        {
                            page.Convert(page.ReportUnit, designer.Report.Unit);
                            page.ReportUnit = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    StiLogService.Write(typeof(StiDesignerControl), e);
                    StiExceptionProvider.Show(e);
                }
                finally
                {
                    designer.Builder.BuildReport();
                }
            }

            /// <summary>
            /// Asks for a file and saves the current page there (with the unit of the report, for reading back).
            /// </summary>
            public static void InvokePageSave(StiDesignerControl designer)
            {
                StiOptions.Engine.GlobalEvents.InvokeSavingPageInDesigner(designer, EventArgs.Empty);

                try
                {
                    using (var dialog = new SaveFileDialog())
                    {
                        var path = GetPageSaveLoadPath();
                        if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                            dialog.InitialDirectory = path;

                        dialog.Filter = StiSLService.GetPageFilters(StiSLActions.Save);
                        dialog.RestoreDirectory = true;
                        dialog.Title = StiLocalization.Get("MainMenu", "menuFilePageSaveAs");
                        dialog.FileName = StiLocalization.Get("Components", "StiPage");
                        dialog.DefaultExt = "pg";

                        if (dialog.ShowDialog(designer.FindForm()) != DialogResult.OK || string.IsNullOrEmpty(dialog.FileName))
                            return;

                        SetPageSaveLoadPath(dialog.FileName);

                        var page = designer.Report.GetCurrentPage();
                        page.ReportUnit = page.Unit;
                        page.Save(StiSLService.GetPageSLServices(StiSLActions.Save)[dialog.FilterIndex - 1], dialog.FileName);
                        page.ReportUnit = null;
                    }
                }
                catch (Exception e)
                {
                    StiLogService.Write(typeof(StiDesignerControl), e);
                    StiExceptionProvider.Show(e);
                }
            }

            private static string GetPageSaveLoadPath()
            {
                var path = StiOptions.Designer.PageSaveLoadPath;
                if (string.IsNullOrEmpty(path))
                {
                    StiSettings.Load();
                    path = StiSettings.GetStr("StiDesigner", "PageSaveLoadPath", string.Empty);
                }
                return path;
            }

            private static void SetPageSaveLoadPath(string fileName)
            {
                if (!string.IsNullOrEmpty(StiOptions.Designer.PageSaveLoadPath)) return;

                StiSettings.Load();
                StiSettings.Set("StiDesigner", "PageSaveLoadPath", Path.GetDirectoryName(fileName));
                StiSettings.Save();
            }
            #endregion
        }
    }
}
