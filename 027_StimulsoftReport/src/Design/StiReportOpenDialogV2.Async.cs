/*
 * Loads a report into the designer from an in-memory StiLoadResult, using its Content bytes, and
 * its Name for the password prompt, messages and later checks. The public OpenAsync clears undo
 * history and lets the loading event take over; if the event does not, it calls OpenInternalAsync.
 * Its finally block then reconnects the dictionary and refreshes the designer. OpenInternalAsync
 * builds a fresh report and assigns it to the designer only after every check passes, so a failed
 * load leaves the current report in place.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design
{
    public partial class StiReportOpenDialogV2 : StiReportDialog
    {
        #region Methods.Async
        public async Task<bool> OpenAsync(StiDesignerControl designer, StiLoadResult loadResult)
        {
            bool reportOpenResult = false;

            try
            {
                designer?.UndoRedo?.Clear();

                if (designer != null)
                {
                    // A true result from the loading event counts as success, so the loaded event
                    // below is raised even though no bytes were read here.
                    reportOpenResult = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                }

                if (!reportOpenResult)
                {
                    reportOpenResult = await OpenInternalAsync(designer, loadResult);
                }

                designer.ReportNeverSaved = false;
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
                    // The progress is shown first, and DoEvents pumps pending window messages so
                    // it can be drawn before the dictionary connection starts.
                    StiDictionaryPanelHelper.ShowProgress(designer, Base.Localization.Loc.Get("DesignerFx", "LoadingData"), false);

                    Application.DoEvents();

                    await designer.Report.Dictionary.ConnectAsync(false, null);

                    RefreshDesigner(designer);
                }
            }

            if (reportOpenResult)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            HideTaskbarProgress();

            return reportOpenResult;
        }

        private async Task<bool> OpenInternalAsync(StiDesignerControl designer, StiLoadResult loadResult)
        {
            var bytes = loadResult.Content;

            var key = string.Empty;
            // The encryption test runs on the bytes, while the password prompt uses the load
            // result's Name.
            if (StiReport.IsEncryptedFile(bytes) && !CheckPassword(designer, loadResult.Name, ref key))
                return false;

            var report = CreateNewReport();

            ShowTaskbarProgress(designer);

            InitReportBefore(designer);

            try
            {
                // Awaiting a short delay makes the method yield once before the load begins,
                // letting the UI thread process pending work.
                await Task.Delay(1);

                StiSerializing.ThrowExceptionOnContentMismatch = true;

                var reportIsEncrypted = StiReport.IsEncryptedFile(bytes);
                if (reportIsEncrypted)
                {
                    await report.LoadEncryptedReportAsync(bytes, key);
                }
                else
                {
                    await report.LoadAsync(bytes);
                }

                report.SaveFormat = StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, reportIsEncrypted);

                // Both checks return false here without changing the designer's report or showing
                // a message.
                if (!StiCompilationModeHelper.IsAllowToOpen(designer.FindForm(), report))
                    return false;

                if (IsNeedToOpenFormDesigner(report, loadResult.Name, designer.Handle))
                    return false;

                await StiAdapterHelper.CheckDownloadAdapterAsync(report, designer);

                // Assigned only after loading, both open checks and the adapter check have
                // succeeded.
                designer.Report = report;
            }
            catch (StiDashboardNotSupportedException)
            {
                StiMessageBoxes.ShowDashboardNotSupportedMessageBox(designer);
                return false;
            }
            catch (StiFileContentMismatchException)
            {
                StiMessageBoxes.ShowReportTemplateFormatNotRecognizedMessageBox(designer, loadResult.Name);
                return false;
            }
            catch (Exception ex)
            {
                StiMessageBoxes.ShowCanNotLoadThisReportTemplateMessageBox(designer, ex);
                return false;
            }
            finally
            {
                StiSerializing.ThrowExceptionOnContentMismatch = false;
            }

            ApplyNewReportLoading(designer, report, loadResult.Name);

            return true;
        }
        #endregion
    }
}
