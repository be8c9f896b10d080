/*
 * Opens report templates into the designer in synchronous and asynchronous forms, either through a
 * file picker or from a known file name. The public entry points create a blank report, pass it to
 * the picker overloads, and on success install it in the designer. The picker overloads check
 * TestReportSave, raise the loading event and show the picker, then call the file-level overloads.
 * The file-level overloads obtain a key for encrypted files, load the file, check whether it may
 * open here, and add it to the recent lists. The picker and named-file paths reconnect the
 * dictionary and refresh the designer in a finally block, and raise the loaded event only when
 * their own load succeeded.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Ribbon;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design
{
    public partial class StiReportOpenDialog
    {
        #region Methods.Async
        /// <summary>
        /// Runs the picker-based load into a fresh report and, on success, makes it the designer's
        /// report. The finally block hides the dictionary-panel progress that the file-level load
        /// shows when the designer had no report, and it runs on cancel, failure or exception too.
        /// </summary>
        public async Task<bool> OpenAsync(StiDesignerControl designer)
        {
            try
            {
                var report = CreateNewReport();

                var result = await OpenAsync(designer, report);
                if (!result) return false;

                // The key is read after loading, where the file-level overload stores the key
                // obtained for an encrypted file (empty otherwise). It is written back after
                // SetReportAsync so the installed report keeps that value whatever the swap does
                // to the property.
                var key = designer.ReportKey;

                await designer.SetReportAsync(report);
                designer.ReportKey = key;
                // Cleared only on success; a cancelled or failed open leaves the flag as it was.
                designer.ReportNeverSaved = false;

                return true;
            }
            finally
            {
                StiDictionaryPanelHelper.HideProgress(designer);
            }
        }

        /// <summary>
        /// Synchronous counterpart of OpenAsync(designer); it assigns the report directly and does
        /// not carry ReportKey across the assignment.
        /// </summary>
        public bool Open(StiDesignerControl designer)
        {
            var report = CreateNewReport();

            var result = Open(designer, report);
            if (!result) return false;

            designer.Report = report;
            designer.ReportNeverSaved = false;

            return true;
        }

        /// <summary>
        /// Loads with no designer, so the TestReportSave check, the loading event and the
        /// finally-block refresh in the called overload are skipped, since those steps test for a
        /// null designer.
        /// </summary>
        public bool Open(StiReport report)
        {
            return Open(null, report);
        }

        /// <summary>
        /// Loads a named file without a picker. Setting LockInvokeLoadingReportInDesigner skips the
        /// loading event. When the event runs and returns true, the handler is taken to have loaded
        /// the report and no file is read. The result then stays false, so the loaded event is not
        /// raised.
        /// </summary>
        public async Task<bool> OpenAsync(StiDesignerControl designer, string fileName)
        {
            bool reportOpenResult = false;

            try
            {
                designer?.UndoRedo?.Clear();

                var isLoaded = false;
                if (designer != null && !LockInvokeLoadingReportInDesigner)
                {
                    isLoaded = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                }

                if (!isLoaded)
                {
                    var report = CreateNewReport();

                    reportOpenResult = await OpenAsync(designer, report, fileName);
                    // Returning here still runs the finally block, but it skips the loaded event
                    // and HideTaskbarProgress below.
                    if (!reportOpenResult) return false;

                    var key = designer.ReportKey;

                    await designer.SetReportAsync(report);
                    designer.ReportKey = key;

                    designer.ReportNeverSaved = false;
                }
            }
            finally
            {
                if (designer != null && designer.Report != null)
                {
                    // Runs whether the load succeeded, failed or was handled by the event, so
                    // whatever report the designer now holds gets its dictionary connected and the
                    // designer redrawn.
                    await designer.Report.Dictionary.ConnectAsync(false, null);

                    RefreshDesigner(designer);
                }
            }

            if (reportOpenResult)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            HideTaskbarProgress();

            return reportOpenResult;
        }

        /// <summary>
        /// Picker-based load. It proceeds only when there is no designer or TestReportSave returns
        /// false; otherwise no dialog is shown and the result is false. Any exception from the
        /// picker or the load is logged and shown, and the method returns false instead of
        /// throwing.
        /// </summary>
        internal bool Open(StiDesignerControl designer, StiReport report)
        {
            bool result = false;

            try
            {
                if (designer == null || !designer.TestReportSave())
                {
                    designer?.UndoRedo?.Clear();

                    bool isLoaded = false;
                    if (designer != null)
                    {
                        isLoaded = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                    }

                    if (!isLoaded)
                    {
                        using (OpenFileDialog openDialog = new OpenFileDialog())
                        {
                            InitOpenFileDialog(openDialog);

                            // A cancelled dialog or an empty file name leaves the result false,
                            // and the finally block still reconnects and refreshes.
                            if (openDialog.ShowDialog() == DialogResult.OK && openDialog.FileName.Length > 0)
                            {
                                // The guards above allow a null designer, so this step checks
                                // for it before reading the ribbon button.
                                var appBtn = designer?.GetRibbonApplicationButton();
                                // When the application button's Tag is the backstage control and
                                // its welcome screen is active, the start screen is turned off
                                // before the file loads.
                                if (appBtn?.Tag != null && appBtn.Tag is StiRibbonBackStageUserControl)
                                {
                                    var tag = (StiRibbonBackStageUserControl)appBtn.Tag;
                                    if (tag.IsWelcomeScreenActive())
                                        tag.DisableStartScreen();
                                }

                                result = Open(designer, report, openDialog.FileName);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.Log(typeof(StiReportOpenDialog), "Loading report...ERROR");
                StiExceptionProvider.Show(e);
            }
            finally
            {
                if (designer != null && designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);

                    RefreshDesigner(designer);
                }
            }

            // Fires only for a file loaded by this method; a load done by the loading-event
            // handler leaves result false.
            if (result)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            HideTaskbarProgress();

            return result;
        }

        /// <summary>
        /// Async twin of the picker-based Open above; it awaits the file-level OpenAsync, but its
        /// finally block still connects the dictionary synchronously.
        /// </summary>
        internal async Task<bool> OpenAsync(StiDesignerControl designer, StiReport report)
        {
            bool reportOpenResult = false;

            try
            {
                if (designer == null || !designer.TestReportSave())
                {
                    designer?.UndoRedo?.Clear();

                    bool isLoaded = false;
                    if (designer != null)
                        isLoaded = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);

                    if (!isLoaded)
                    {
                        using (OpenFileDialog openDialog = new OpenFileDialog())
                        {
                            InitOpenFileDialog(openDialog);

                            if (openDialog.ShowDialog() == DialogResult.OK && openDialog.FileName.Length > 0)
                            {
                                var appBtn = designer.GetRibbonApplicationButton();
                                if (appBtn?.Tag != null && appBtn.Tag is StiRibbonBackStageUserControl)
                                {
                                    var tag = (StiRibbonBackStageUserControl)appBtn.Tag;
                                    if (tag.IsWelcomeScreenActive())
                                        tag.DisableStartScreen();
                                }

                                reportOpenResult = await OpenAsync(designer, report, openDialog.FileName);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.Log(typeof(StiReportOpenDialog), "Loading report...ERROR");
                StiExceptionProvider.Show(e);
            }
            finally
            {
                if (designer != null && designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);

                    RefreshDesigner(designer);
                }
            }

            if (reportOpenResult)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            HideTaskbarProgress();

            return reportOpenResult;
        }

        /// <summary>
        /// File-level load. It returns false when the password check fails or when loading throws,
        /// after showing a message. It also returns false when the report must open elsewhere, and
        /// then the designer gets a blank report.
        /// </summary>
        internal async Task<bool> OpenAsync(StiDesignerControl designer, StiReport report, string fileName)
        {
            var key = string.Empty;
            // CheckPassword fills key by reference, and a failed check returns before any progress
            // is shown or the path is saved. For an unencrypted file, key stays empty and that
            // empty value is still written to ReportKey below.
            if (StiReport.IsEncryptedFile(fileName))
            {
                if (!CheckPassword(designer, fileName, ref key)) return false;
            }

            ShowTaskbarProgress(designer);

            SaveReportSaveLoadPath(fileName);

            // A designer with no report first gets one, so later steps that use designer.Report
            // have a target. When report is null, the blank report installed here is the one the
            // file is read into.
            if (designer != null && designer.Report == null)
            {
                StiDictionaryPanelHelper.ShowProgress(designer, Base.Localization.Loc.Get("DesignerFx", "LoadingData"));

                if (report == null)
                {
                    await designer.SetReportAsync(CreateNewReport());
                    report = designer.Report;
                }
                else
                {
                    await designer.SetReportAsync(report);
                }

                // Hidden only on this branch; OpenAsync(designer) also hides it in its finally
                // block, which covers a throw from SetReportAsync.
                StiDictionaryPanelHelper.HideProgress(designer);
            }

            InitReportBefore(designer);

            try
            {
                // The static serializer flag makes an unrecognised file raise
                // StiFileContentMismatchException, handled below. The finally block resets it so
                // later loads elsewhere are not affected, even after an error.
                StiSerializing.ThrowExceptionOnContentMismatch = true;

                var reportIsEncrypted = StiReport.IsEncryptedFile(fileName);

                if (reportIsEncrypted)
                {
                    await report.LoadEncryptedReportAsync(fileName, key);
                }
                else
                {
                    await report.LoadAsync(fileName);
                }

                designer.ReportKey = key;
                report.SaveFormat = StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, reportIsEncrypted);

                bool isToNewForm = false;

                // Two checks can send the report elsewhere: IsAllowToOpen failing for the
                // designer's form, or IsNeedToOpenFormDesigner returning true for this file and
                // window handle. Either one swaps in a blank report and returns false before the
                // file reaches the recent lists.
                if (!StiCompilationModeHelper.IsAllowToOpen(designer.FindForm(), report))
                    isToNewForm = true;

                if (IsNeedToOpenFormDesigner(report, fileName, designer.Handle))
                    isToNewForm = true;

                if (isToNewForm)
                {
                    await designer.SetReportAsync(CreateNewReport());

                    return false;
                }

                // The dashboard recent list is told whether the loaded pages contain dashboards,
                // alongside the general local-file recent list.
                StiDashboardRecentHelper.Add(report.Pages.ContainsDashboards, fileName);

                StiRecent.Current.AddLocalFile(fileName);

                // Last step in the try block, so an exception from the adapter check is reported
                // by the general catch like a load failure.
                await StiAdapterHelper.CheckDownloadAdapterAsync(report, designer);
            }
            catch (StiDashboardNotSupportedException)
            {
                // Only the message is shown here; the designer's report is left as it is.
                StiMessageBoxes.ShowDashboardNotSupportedMessageBox(designer);
                return false;
            }
            catch (StiFileContentMismatchException)
            {
                designer.Report = CreateNewReport();
                StiMessageBoxes.ShowReportTemplateFormatNotRecognizedMessageBox(designer, fileName);
                return false;
            }
            catch (Exception ex)
            {
                designer.Report = CreateNewReport();
                StiMessageBoxes.ShowCanNotLoadThisReportTemplateMessageBox(designer, ex);
                return false;
            }
            finally
            {
                StiSerializing.ThrowExceptionOnContentMismatch = false;
            }

            // Reached only after a successful load, once the serializer flag has been reset.
            ApplyNewReportLoading(designer, report, fileName);

            StiRecent.Current.AddLocalFile(fileName);

            return true;
        }

        /// <summary>
        /// Synchronous file-level load. It shows no dictionary progress and does not set ReportKey.
        /// When the report must open elsewhere, it starts a separate designer through
        /// StiDesignerFormLauncher, passing the file name and the designer's window handle.
        /// </summary>
        public bool Open(StiDesignerControl designer, StiReport report, string fileName)
        {
            var key = string.Empty;
            if (StiReport.IsEncryptedFile(fileName) && !CheckPassword(designer, fileName, ref key))
                return false;

            ShowTaskbarProgress(designer);

            SaveReportSaveLoadPath(fileName);

            if (designer != null && designer.Report == null)
            {
                if (report == null)
                {
                    designer.Report = CreateNewReport();
                    report = designer.Report;
                }
                else
                {
                    designer.Report = report;
                }
            }

            InitReportBefore(designer);

            try
            {
                StiSerializing.ThrowExceptionOnContentMismatch = true;

                var reportIsEncrypted = StiReport.IsEncryptedFile(fileName);

                if (reportIsEncrypted)
                    report.LoadEncryptedReport(fileName, key);
                else
                    report.Load(fileName);

                report.SaveFormat = StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, reportIsEncrypted);

                if (!StiCompilationModeHelper.IsAllowToOpen(designer?.FindForm(), report))
                {
                    designer.Report = CreateNewReport();
                    StiDesignerFormLauncher.RunDesigner(fileName, string.Empty, designer.Handle);
                    return false;
                }

                // With designer null the check receives IntPtr.Zero as the handle; otherwise it
                // receives designer.Handle.
                if (IsNeedToOpenFormDesigner(report, fileName, designer?.Handle ?? IntPtr.Zero))
                {
                    designer.Report = CreateNewReport();
                    StiDesignerFormLauncher.RunDesigner(fileName, string.Empty, designer.Handle);
                    return false;
                }

                StiRecent.Current.AddLocalFile(fileName);

                StiAdapterHelper.CheckDownloadAdapter(report, designer);
            }
            catch (StiDashboardNotSupportedException)
            {
                designer.Report = CreateNewReport();
                StiMessageBoxes.ShowDashboardNotSupportedMessageBox(designer);
                return false;
            }
            catch (StiFileContentMismatchException)
            {
                designer.Report = CreateNewReport();
                StiMessageBoxes.ShowReportTemplateFormatNotRecognizedMessageBox(designer, fileName);
                return false;
            }
            catch (Exception ex)
            {
                designer.Report = CreateNewReport();
                StiMessageBoxes.ShowCanNotLoadThisReportTemplateMessageBox(designer, ex);
                return false;
            }
            finally
            {
                StiSerializing.ThrowExceptionOnContentMismatch = false;
            }

            ApplyNewReportLoading(designer, report, fileName);

            StiRecent.Current.AddLocalFile(fileName);

            return true;
        }
        #endregion
    }
}
