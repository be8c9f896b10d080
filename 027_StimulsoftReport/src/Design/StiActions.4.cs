/*
 * Main-menu commands for the report designer. Each Invoke method takes the designer control and
 * performs one command: sharing or publishing through the current cloud account, closing the
 * report, closing the window, opening a modal tool window, or launching a help page in an external
 * process. Most of them catch any exception and show it through StiExceptionProvider instead of
 * letting it escape. The help commands take their targets from StiMainMenuService and show a
 * localized not-found message when the service is missing. States holds the checks the menu calls
 * to enable items: most return false with no report loaded and false when the report is a page
 * designer report.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Check;
using Stimulsoft.Report.Design.Dashboard;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.QueryBuilder;
using Stimulsoft.Report.Dialogs;
using PrintDocument = Stimulsoft.Report.Export.Tools.Printer.PrintDocument;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region MainMenu
        public sealed class MainMenu
        {
            #region Help

            #region InvokeShare
            /// <summary>
            /// Shares the current report to the cloud. If the report has no cloud key yet, it must
            /// first be saved through a save window in share mode; cancelling that window ends the
            /// command. After the share window closes, the designer switches to the returned report
            /// only when that report was saved to the cloud with a key. Exceptions are swallowed
            /// without any message.
            /// </summary>
            public static void InvokeShare(StiDesignerControl designer)
            {
                try
                {
                    if (string.IsNullOrEmpty(designer.ReportItemKey))
                    {
                        // The designer's top-left corner in screen coordinates positions the save
                        // window.
                        var p = designer.PointToScreen(new Point(0, 0));

                        var saveWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudSaveWindow(designer.Report);
                        saveWindow.SetShareMode();

                        // Only an explicit true result that also yields a key continues; any other
                        // outcome returns before the share window opens.
                        if (saveWindow.ShowDialog(designer.Handle, p.X, p.Y) == true && !string.IsNullOrEmpty(saveWindow.ReportItemKey))
                        {
                            designer.ReportItemKey = saveWindow.ReportItemKey;
                        }
                        else return;
                    }

                    var dialog = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudShareWindow(designer.Report, designer.ReportItemKey);
                    dialog.ShowDialog(designer.Handle);

                    // Nothing changes in the designer unless the share window saved the report to
                    // the cloud and produced a key.
                    if (!dialog.IsReportSaveCloud || string.IsNullOrEmpty(dialog.ReportItemKey))
                        return;

                    // A report object must also be returned before the designer adopts it.
                    var report = dialog.Report as StiReport;

                    if (string.IsNullOrEmpty(dialog.ReportItemKey) || report == null)
                        return;

                    #region RecentFiles

                    // Recent-file entries are added only when the designer may change the report
                    // file name, and only for a signed-in user.
                    if (StiOptions.Designer.CanDesignerChangeReportFileName)
                    {
                        // Example: a key of abc and a ReportFile of Reports\Sales.mrt give
                        // cloud\abc\Reports\Sales.mrt. Substring(6) drops the six-character cloud\
                        // prefix, leaving dir abc, file Reports\Sales.mrt and the short name
                        // Sales.mrt. The entry is displayed as the user name in brackets followed
                        // by Reports\Sales.mrt.
                        var key = $"cloud\\{dialog.ReportItemKey}\\{report.ReportFile}";

                        // Recent files
                        if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
                        {
                            var filePart = key.Substring(6);
                            var indx = filePart.IndexOf("\\");

                            // With no separator after the key, no recent-file entry is added.
                            if (indx != -1)
                            {
                                var dir = filePart.Substring(0, indx);
                                var file = filePart.Substring(indx + 1);
                                var fieldName = file;

                                if (file.Contains("\\"))
                                {
                                    var indexLast = fieldName.LastIndexOf("\\");
                                    fieldName = fieldName.Substring(indexLast + 1);
                                }

                                StiRecent.Current.AddCloudFile(fieldName, dir, null, $"[{StiAccountSettings.CurrentAccount.User.UserName}] {file}", false, false);
                            }
                        }
                    }

                    #endregion

                    // The designer adopts the shared report and its file name. It is marked as
                    // saved because it now exists in the cloud.
                    designer.ReportItemKey = dialog.ReportItemKey;

                    designer.Report = report;
                    designer.ReportFileName = report.ReportFile;
                    designer.ReportNeverSaved = false;

                    // The backstage is closed unless the preview tab is active, and the page tabs
                    // are rebuilt for the new report.
                    if (!designer.RibbonDesignerUserControl.RibbonTabPreview.Checked)
                        designer.CloseBackStage();

                    if (designer?.Report != null)
                        designer.Builder.BuildReport(true);
                }
                catch
                {
                }
            }
            #endregion

            #region InvokePublish
            /// <summary>
            /// Opens the publish window for the current report, centered by GetDesignerCenterPoint,
            /// and does nothing without a current account. There is no try block here, so errors
            /// propagate to the caller.
            /// </summary>
            public static void InvokePublish(StiDesignerControl designer)
            {
                if (StiAccountSettings.CurrentAccount == null)
                    return;

                var dialog = StiAccountSettings.CurrentAccount.AccountCreater.GetPublishWindow(designer.Report);
                dialog.ShowDialog(designer.Handle, GetDesignerCenterPoint(designer));

                // If the publish window asks for a check, the report checker runs on the report
                // afterwards.
                if (dialog.IsNeedToCheck)
                    StiReportChecker.RunReportChecker(designer.Report, true);
            }
            #endregion

            #region InvokeTrialDaysLeft
            /// <summary>
            /// Shows the trial-days window centered on the designer's form; a missing account or
            /// user skips it.
            /// </summary>
            public static void InvokeTrialDaysLeft(StiDesignerControl designer)
            {
                if (StiAccountSettings.CurrentAccount?.User == null)
                    return;

                var form = designer.FindForm();
                // Center point: the form's client origin in screen coordinates plus half its width
                // and height, multiplied by the system UI scale. For example, an origin of (100,
                // 50), a form of 800 by 600 and a scale of 1.5 give (750, 525).
                var centerPoint = form.PointToScreen(Point.Empty);
                double scale = StiScaleUI.System;
                double x = (centerPoint.X + (form.Width / 2)) * scale;
                double y = (centerPoint.Y + (form.Height / 2)) * scale;

                var trialWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetTrialDaysLeftWindow();
                // On a true result, the selection is cleared and set back to the same objects, and
                // the change event is raised, so that views bound to the selection are notified
                // again.
                if (trialWindow.ShowDialog(designer.Handle, new PointD(x, y)) == true)
                {
                    var selectedComponents = designer.SelectedObjects;
                    designer.SelectedObject = null;
                    designer.SelectedObjects = selectedComponents;
                    designer.InvokeSelectedObjectsChanged();
                }
            }
            #endregion

            #region InvokeClose
            /// <summary>
            /// Closes the current report. When TestReportSave returns true, the close is abandoned
            /// with nothing changed.
            /// </summary>
            public static void InvokeClose(StiDesignerControl designer)
            {
                try
                {
                    if (designer.TestReportSave())
                        return;

                    var report = designer.Report;
                    // The designer lets go of the report before its caches and dictionary are
                    // cleared, so the designer no longer refers to the report while it is being
                    // emptied.
                    designer.Report = null;

                    StiCacheCleaner.Clean(report);

                    // Both the dictionary contents and its database connections are removed, and
                    // the dictionary panel is rebuilt to show the empty state.
                    report.Dictionary.Clear();
                    report.Dictionary.Databases.Clear();
                    designer.BuildDictionary();

                    report = null;
                    // Page tabs are removed, the builder runs with no report, and the selection is
                    // reset and announced, leaving an empty designer.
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
            #endregion

            #region InvokeExit
            /// <summary>
            /// Closes the hosting form, if there is one; the form's own closing logic decides what
            /// happens next.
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
            #endregion

            #region InvokeDataStore
            /// <summary>
            /// Shows the data store viewer for the report's dictionary as a modal window and
            /// disposes it on return.
            /// </summary>
            public static void InvokeDataStore(StiDesignerControl designer)
            {
                try
                {
                    using (var form = new StiDataStoreViewerForm(designer.Report.Dictionary))
                    {
                        // Registering the viewer as an owned form keeps it above the designer
                        // while it is open.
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

            #region InvokePagesManager
            /// <summary>
            /// An undo point named with the localized menu caption is saved before the pages
            /// manager opens, so the state before its edits can be restored with undo.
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
            #endregion

            #region InvokeServicesConfigurator
            /// <summary>
            /// Opens the services configuration window and, when it closes, rebuilds the toolbox
            /// and repaints the designer so the result of the configuration is shown.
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
            #endregion

            #region InvokeOptions
            /// <summary>
            /// Opens the options window as a modal dialog; nothing is refreshed afterwards.
            /// </summary>
            public static void InvokeOptions(StiDesignerControl designer)
            {
                try
                {
                    using (var form = new StiOptionsForm(designer))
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
            #endregion

            #region InvokeAbout
            /// <summary>
            /// The service lookup only decides whether the About window may open. When the service
            /// is missing, the not-found template is filled with the service type's name, logged
            /// under the designer's type and shown to the user.
            /// </summary>
            public static void InvokeAbout(StiDesignerControl designer)
            {
                try
                {
                    var serv = StiMainMenuService.GetService(designer);
                    if (serv == null)
                    {
                        // The localized template has a placeholder that string.Format fills with
                        // the service name.
                        var desStr = $"{StiLocalization.Get("Errors", "ServiceNotFound")}";
                        StiLogService.Write(designer.GetType(), string.Format(desStr, nameof(StiMainMenuService)));
                        StiMessageBox.Show(string.Format(desStr, nameof(StiMainMenuService)));
                    }
                    else
                    {
                        using (var form = new StiAboutForm())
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
            #endregion

            #region InvokeProductHomePage
            /// <summary>
            /// Opens the product home page taken from StiMainMenuService in an external process; a
            /// missing service is logged and reported the same way as in InvokeAbout.
            /// </summary>
            public static void InvokeProductHomePage(StiDesignerControl designer)
            {
                try
                {
                    var serv = StiMainMenuService.GetService(designer);
                    if (serv == null)
                    {
                        var desStr = $"{StiLocalization.Get("Errors", "ServiceNotFound")}";
                        StiLogService.Write(designer.GetType(), string.Format(desStr, nameof(StiMainMenuService)));
                        StiMessageBox.Show(string.Format(desStr, nameof(StiMainMenuService)));
                    }
                    else
                        StiProcess.Start(serv.ProductHomePage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region InvokeSupport
            /// <summary>
            /// Same pattern as the home page command, launching the service's Support target.
            /// </summary>
            public static void InvokeSupport(StiDesignerControl designer)
            {
                try
                {
                    var serv = StiMainMenuService.GetService(designer);
                    if (serv == null)
                    {
                        var desStr = $"{StiLocalization.Get("Errors", "ServiceNotFound")}";
                        StiLogService.Write(designer.GetType(), string.Format(desStr, nameof(StiMainMenuService)));
                        StiMessageBox.Show(string.Format(desStr, nameof(StiMainMenuService)));
                    }
                    else
                        StiProcess.Start(serv.Support);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region InvokeSupportPage
            /// <summary>
            /// Same pattern, launching the service's SupportPage target.
            /// </summary>
            public static void InvokeSupportPage(StiDesignerControl designer)
            {
                try
                {
                    var serv = StiMainMenuService.GetService(designer);
                    if (serv == null)
                    {
                        var desStr = $"{StiLocalization.Get("Errors", "ServiceNotFound")}";
                        StiLogService.Write(designer.GetType(), string.Format(desStr, nameof(StiMainMenuService)));
                        StiMessageBox.Show(string.Format(desStr, nameof(StiMainMenuService)));
                    }
                    else
                        StiProcess.Start(serv.SupportPage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region InvokeFAQPage
            /// <summary>
            /// Same pattern, launching the service's FaqPage target.
            /// </summary>
            public static void InvokeFAQPage(StiDesignerControl designer)
            {
                try
                {
                    var serv = StiMainMenuService.GetService(designer);
                    if (serv == null)
                    {
                        var desStr = $"{StiLocalization.Get("Errors", "ServiceNotFound")}";
                        StiLogService.Write(designer.GetType(), string.Format(desStr, nameof(StiMainMenuService)));
                        StiMessageBox.Show(string.Format(desStr, nameof(StiMainMenuService)));
                    }
                    else
                        StiProcess.Start(serv.FaqPage);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region InvokeHowToRegister
            /// <summary>
            /// Launches a fixed store page directly, without consulting StiMainMenuService; a
            /// failure to start is shown as an exception.
            /// </summary>
            public static void InvokeHowToRegister(StiDesignerControl designer)
            {
                try
                {
                    StiProcess.Start("https://www.reportvendor.example/en/online-store");
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #endregion

            /// <summary>
            /// All members are static, so instances carry no state.
            /// </summary>
            public MainMenu()
            {
            }

            #region States
            /// <summary>
            /// Enable checks for the main menu, evaluated against the designer's current report.
            /// </summary>
            public sealed class States
            {
                #region GetReportFile
                /// <summary>
                /// Builds the window title text from ReportFileName. Unless full names are enabled,
                /// only the part after the last backslash is kept; for example, Reports\Sales.mrt
                /// becomes Sales.mrt, and a name without a backslash is left as is. The result is
                /// then passed through the title mask.
                /// </summary>
                public static string GetReportFile(StiDesignerControl designer)
                {
                    var resultStr = designer.ReportFileName;

                    if (!StiOptions.Designer.ShowFullFileNameInTitle && resultStr.IndexOfInvariant("\\") != -1)
                        resultStr = resultStr.Substring(resultStr.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);

                    return StiOptions.Designer.GetDesignerTitleWithMask(resultStr);
                }
                #endregion

                #region CanNew
                /// <summary>
                /// New stays enabled in every case, including when no report is loaded.
                /// </summary>
                public static bool GetNewEnabled()
                {
                    return true;
                }

                /// <summary>
                /// Pattern shared by the checks below: false with no report loaded, otherwise
                /// enabled unless the report is a page designer report.
                /// </summary>
                public static bool GetInfoEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Unlike most checks, this returns true with no report, so a report can be opened
                /// into an empty designer.
                /// </summary>
                public static bool GetReportOpenEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return true;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Also true with no report, so recent files can be opened into an empty designer.
                /// </summary>
                public static bool GetRecentFilesEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return true;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Adding a page needs a loaded report that is not a page designer report.
                /// </summary>
                public static bool GetPageNewEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Adding a form follows the same rule as adding a page.
                /// </summary>
                public static bool GetFormNewEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetFormUINewEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Adding a dashboard follows the same rule.
                /// </summary>
                public static bool GetDashboardNewEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetPageOpenEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetSaveAsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Saving needs a loaded report that is not a page designer report.
                /// </summary>
                public static bool GetReportSaveEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetReportSaveAsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetPageSaveAsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Deleting a page also needs more than one page, so the last page cannot be
                /// removed: with 1 page this returns false, with 2 it returns true.
                /// </summary>
                public static bool GetPageDeleteEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return designer.Report.Pages.Count > 1 && !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Preview needs a loaded report that is not a page designer report.
                /// </summary>
                public static bool GetReportPreviewEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetCheckIssuesEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                public static bool GetReportSetupEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Options are disabled with no report loaded, even though the options window
                /// itself is opened from the designer.
                /// </summary>
                public static bool GetOptionsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Close is disabled with no report loaded, since there is nothing to close.
                /// </summary>
                public static bool GetCloseEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    return !designer.Report.IsPageDesigner;
                }

                #endregion
            }
            #endregion
        }
        #endregion
    }
}
