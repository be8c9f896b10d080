/*
 * Carries out the designer's main menu commands and reports which of them are enabled. Cloud
 * commands show windows obtained from the current account and, on success, load the returned
 * report and key into the designer and rebuild it. Close tears the report down and rebuilds empty
 * views. The remaining commands open modal dialogs owned by the designer, close the hosting form,
 * or start a process with an address, most of them supplied by the main menu service. Most
 * commands catch exceptions and show them through the exception provider. The nested States class
 * derives the title text and enabled flags from the designer's report, disabling most items when
 * there is no report or it is in page designer mode.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Check;
using Stimulsoft.Report.Events;
using System;
using System.Windows.Forms;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class MainMenu
        {
            /// <summary>
            /// Shares the designer's report in the cloud. A report without an item key is first
            /// saved through a cloud save window in share mode, placed at the designer's top-left
            /// screen corner; cancelling, or getting no key back, ends the command. The share
            /// window then runs, and its report is loaded into the designer only when it reports a
            /// cloud save with a key.
            /// </summary>
            public static void InvokeShare(StiDesignerControl designer)
            {
                try
                {
                    if (string.IsNullOrEmpty(designer.ReportItemKey))
                    {
                        var designerLocation = designer.PointToScreen(new System.Drawing.Point(0, 0));

                        var saveWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudSaveWindow(designer.Report, null, null);
                        saveWindow.SetShareMode();

                        var result = saveWindow.ShowDialog(designer.Handle, designerLocation.X, designerLocation.Y);

                        if (result == true && !string.IsNullOrEmpty(saveWindow.ReportItemKey))
                            designer.ReportItemKey = saveWindow.ReportItemKey;
                        else
                            return;
                    }

                    var window = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudShareWindow(designer.Report, designer.ReportItemKey);

                    window.ShowDialog(designer.Handle);

                    // Both a cloud save with a key and a non-null returned report are required
                    // before the designer is changed.
                    if (!window.IsReportSaveCloud || string.IsNullOrEmpty(window.ReportItemKey))
                        return;

                    var report = window.Report as StiReport;
                    if (string.IsNullOrEmpty(window.ReportItemKey) || report == null)
                        return;

                    // When the designer may change the file name, a recent-files entry is added.
                    // Example: key K1 and ReportFile "Sub\Sales.mrt" give
                    // "cloud\K1\Sub\Sales.mrt". Dropping the six-character "cloud\" prefix leaves
                    // "K1\Sub\Sales.mrt", which splits at the first backslash into key "K1" and
                    // file "Sub\Sales.mrt". The last segment, "Sales.mrt", becomes the entry name,
                    // and the title is the user name in brackets followed by "Sub\Sales.mrt".
                    if (StiOptions.Designer.CanDesignerChangeReportFileName)
                    {
                        var localFileString = $"cloud\\{window.ReportItemKey}\\{report.ReportFile}";

                        if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
                        {
                            var localFileKeyAndName = localFileString.Substring(6);
                            var delIndex = localFileKeyAndName.IndexOf("\\");
                            if (delIndex != -1)
                            {
                                var localFileKey = localFileKeyAndName.Substring(0, delIndex);
                                var localFileName = localFileKeyAndName.Substring(delIndex + 1);

                                var name = localFileName;
                                if (localFileName.Contains("\\"))
                                {
                                    var index = name.LastIndexOf("\\");
                                    name = name.Substring(index + 1);
                                }

                                StiRecent.Current.AddCloudFile(
                                    name,
                                    localFileKey,
                                    null,
                                    $"[{StiAccountSettings.CurrentAccount.User.UserName}] {localFileName}",
                                    false,
                                    false,
                                    false);
                            }
                        }
                    }

                    // The returned report replaces the current one and is marked as saved under
                    // its own file name. The backstage closes unless the preview tab is checked,
                    // and the report is then rebuilt.
                    designer.ReportItemKey = window.ReportItemKey;
                    designer.Report = report;
                    designer.ReportFileName = report.ReportFile;
                    designer.ReportNeverSaved = false;

                    if (!designer.RibbonDesignerUserControl.RibbonTabPreview.Checked)
                        designer.CloseBackStage();

                    if (designer?.Report != null)
                        designer.Builder.BuildReport(true);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Shows the publish window centred on the designer when an account is present; the
            /// report checker runs afterwards if the window asks for it.
            /// </summary>
            public static void InvokePublish(StiDesignerControl designer)
            {
                if (StiAccountSettings.CurrentAccount == null)
                    return;

                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetPublishWindow(designer.Report);
                window.ShowDialog(designer.Handle, GetDesignerCenterPoint(designer));

                if (window.IsNeedToCheck)
                    StiReportChecker.RunReportChecker(designer.Report, true);
            }

            /// <summary>
            /// Shows the trial window at the centre of the designer's form, scaled by the system UI
            /// scale. Example: a form at (100, 50) sized 800 by 600 with scale 2 gives (100 + 400)
            /// * 2 = 1000 and (50 + 300) * 2 = 700. The halves use integer division, so a width of
            /// 801 also gives 400.
            /// </summary>
            public static void InvokeTrialDaysLeft(StiDesignerControl designer)
            {
                if (StiAccountSettings.CurrentAccount?.User == null)
                    return;

                var form = designer.FindForm();
                var location = form.PointToScreen(System.Drawing.Point.Empty);
                var scale = StiScaleUI.System;
                var x = (location.X + form.Width / 2) * scale;
                var y = (location.Y + form.Height / 2) * scale;

                var window = StiAccountSettings.CurrentAccount.AccountCreater.GetTrialDaysLeftWindow();
                var result = window.ShowDialog(designer.Handle, new PointD(x, y));

                // A confirmed result sets the selection to null and back to the same objects, then
                // raises the selection-changed notification.
                if (result.GetValueOrDefault())
                {
                    var objectsArray = designer.SelectedObjects;
                    designer.SelectedObject = null;
                    designer.SelectedObjects = objectsArray;
                    designer.InvokeSelectedObjectsChanged();
                }
            }

            /// <summary>
            /// Closes the report unless TestReportSave returns true. The report is detached from
            /// the designer before its caches, dictionary and databases are cleared. The dictionary
            /// view, tabs and pages are then rebuilt with no report loaded.
            /// </summary>
            public static void InvokeClose(StiDesignerControl designer)
            {
                try
                {
                    if (designer.TestReportSave())
                        return;

                    var report = designer.Report;
                    designer.Report = null;

                    StiCacheCleaner.Clean(report);

                    report.Dictionary.Clear();
                    report.Dictionary.Databases.Clear();

                    designer.BuildDictionary();
                    report = null;

                    // The null-conditional calls let the rebuild proceed when the designer has no
                    // tab control or builder.
                    designer.TabControl?.Controls.Clear();
                    designer.Builder?.BuildReport(true);
                    designer.SelectedObject = null;
                    designer.InvokeSelectedObjectsChanged();
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Closes the form hosting the designer, if there is one.
            /// </summary>
            public static void InvokeExit(StiDesignerControl designer)
            {
                try
                {
                    designer.FindForm()?.Close();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }


            #region Dictionary
            /// <summary>
            /// Shows the data store of the report's dictionary in a modal viewer owned by the
            /// designer, and repaints the designer when the viewer closes.
            /// </summary>
            public static void InvokeDataStore(StiDesignerControl designer)
            {
                try
                {
                    using (var form = new Design.Dictionary.StiDataStoreViewerForm(designer.Report.Dictionary))
                    {
                        designer?.AddOwnedForm(form);
                        form.ShowDialog();
                        designer.Refresh();
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            /// <summary>
            /// An undo point named after the menu item is saved before the pages manager opens, so
            /// the manager's changes can be undone back to this state.
            /// </summary>
            public static void InvokePagesManager(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuToolsPagesManager"));
                    using (var form = new StiPagesManagerForm(designer))
                    {
                        designer?.AddOwnedForm(form);
                        form.ShowDialog();
                    }
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The toolbox is rebuilt after the services dialog closes, so it reflects the services
            /// configuration.
            /// </summary>
            public static void InvokeServicesConfigurator(StiDesignerControl designer)
            {
                try
                {
                    using (var form = new StiServicesForm(true))
                    {
                        designer?.AddOwnedForm(form);
                        form.ShowDialog();
                        designer.InvokeBuidingToolbox();
                        designer.Refresh();
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the designer options dialog modally, owned by the designer.
            /// </summary>
            public static void InvokeOptions(StiDesignerControl designer)
            {
                try
                {
                    using (StiOptionsForm form = new StiOptionsForm(designer))
                    {
                        designer?.AddOwnedForm(form);
                        form.ShowDialog();
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            #region Help
            /// <summary>
            /// Each help command looks up the main menu service first. When the service is missing,
            /// the error is logged with the designer type and shown to the user, and nothing else
            /// happens. The about form is shown only when the service exists, although none of its
            /// values are used here.
            /// </summary>
            public static void InvokeAbout(StiDesignerControl designer)
            {
                try
                {
                    var mainService = StiMainMenuService.GetService(designer);
                    if (mainService == null)
                    {
                        var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                        StiLogService.Write(designer.GetType(), message);
                        StiMessageBox.Show(message);
                    }
                    else
                    {
                        using (StiAboutForm form = new StiAboutForm())
                        {
                            designer.AddOwnedForm(form);
                            form.ShowDialog();
                        }
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the product home page address supplied by the main menu service.
            /// </summary>
            public static void InvokeProductHomePage(StiDesignerControl designer)
            {
                try
                {
                    var mainService = StiMainMenuService.GetService(designer);
                    if (mainService == null)
                    {
                        var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                        StiLogService.Write(designer.GetType(), message);
                        StiMessageBox.Show(message);
                    }
                    else
                        StiProcess.Start(mainService.ProductHomePage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the support address supplied by the main menu service.
            /// </summary>
            public static void InvokeSupport(StiDesignerControl designer)
            {
                try
                {
                    var mainService = StiMainMenuService.GetService(designer);
                    if (mainService == null)
                    {
                        var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                        StiLogService.Write(designer.GetType(), message);
                        StiMessageBox.Show(message);
                    }
                    else
                        StiProcess.Start(mainService.Support);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the support page address supplied by the main menu service.
            /// </summary>
            public static void InvokeSupportPage(StiDesignerControl designer)
            {
                try
                {
                    var mainService = StiMainMenuService.GetService(designer);
                    if (mainService == null)
                    {
                        var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                        StiLogService.Write(designer.GetType(), message);
                        StiMessageBox.Show(message);
                    }
                    else
                        StiProcess.Start(mainService.SupportPage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Opens the FAQ page address supplied by the main menu service.
            /// </summary>
            public static void InvokeFAQPage(StiDesignerControl designer)
            {
                try
                {
                    var mainService = StiMainMenuService.GetService(designer);
                    if (mainService == null)
                    {
                        var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                        StiLogService.Write(designer.GetType(), message);
                        StiMessageBox.Show(message);
                    }
                    else
                        StiProcess.Start(mainService.FaqPage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Starts a process with a fixed online-store address instead of one from the main menu
            /// service, so no service lookup happens.
            /// </summary>
            public static void InvokeHowToRegister(StiDesignerControl designer)
            {
                try
                {
                    StiProcess.Start("https://www.vendor.example/en/online-store");
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            /// <summary>
            /// Title text and enabled states for the main menu, computed from the designer's
            /// current report on each call.
            /// </summary>
            public sealed class States
            {
                #region Form States
                /// <summary>
                /// Builds the window title. Unless full names are enabled, only the part after the
                /// last backslash is kept, so "C:\Reports\Sales.mrt" becomes "Sales.mrt"; the
                /// designer title mask is then applied.
                /// </summary>
                public static string GetReportFile(StiDesignerControl designer)
                {
                    var reportFile = designer.ReportFileName;

                    if (!StiOptions.Designer.ShowFullFileNameInTitle &&
                        reportFile.IndexOfInvariant("\\") != -1)
                    {
                        reportFile = reportFile.Substring(reportFile.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);
                    }

                    return StiOptions.Designer.GetDesignerTitleWithMask(reportFile);
                }

                /// <summary>
                /// New is always available, with or without a report.
                /// </summary>
                public static bool GetNewEnabled()
                {
                    return true;
                }

                /// <summary>
                /// This and most getters below require a loaded report that is not in page designer
                /// mode.
                /// </summary>
                public static bool GetInfoEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Opening a report, like the recent files list below, is also allowed when no
                /// report is loaded.
                /// </summary>
                public static bool GetReportOpenEnabled(StiDesignerControl designer)
                {
                    return designer.Report == null || !designer.Report.IsPageDesigner;
                }

                public static bool GetRecentFilesEnabled(StiDesignerControl designer)
                {
                    return designer.Report == null || !designer.Report.IsPageDesigner;
                }

                public static bool GetPageNewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetFormNewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetFormUINewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetDashboardNewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetPageOpenEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetSaveAsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetReportSaveEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetReportSaveAsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetPageSaveAsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Deleting needs at least two pages, so the last page of a report cannot be
                /// deleted.
                /// </summary>
                public static bool GetPageDeleteEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Pages.Count > 1 && !designer.Report.IsPageDesigner;
                }

                public static bool GetReportPreviewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetCheckIssuesEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetReportSetupEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetOptionsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetCloseEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }
                #endregion
            }
        }

    }
}
