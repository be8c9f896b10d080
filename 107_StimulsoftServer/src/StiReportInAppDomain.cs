/*
 * Runs three kinds of long report jobs against stored items: exporting a rendered snapshot to a
 * file, rendering a template into a snapshot or a file, and mailing one message per data row with
 * an optional rendered attachment. Each job class has the same shape: Do starts a background loop
 * that checks a stop semaphore, reports rounded progress, renews the queue lock and sends signals,
 * while RunInternal does the work on the calling thread. The two sides share instance fields. Run
 * can store large results as per-page iterations or page blocks, and the static manifest writers
 * record how a result was stored so Export can read it back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Data;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Serializing;

using Newtonsoft.Json.Linq;
using Stimulsoft.Server.Objects;

using Stimulsoft.Server.Connect;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Units;

using Data = Stimulsoft.Report.Dictionary.StiDataSource;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Holds the Export, Run and Mailing job classes and the two manifest writers they share; it
    /// has no state of its own.
    /// </summary>
    internal class StiReportInAppDomain
    {
        #region StiExport
        /// <summary>
        /// Exports an existing report snapshot version into a new version of a file item. One
        /// instance serves one task: RunInternal sets exportTask and the other non-serialized
        /// fields, and the progress loop started in Do reads them. Do is the entry point whenever
        /// progress and completion signals are wanted.
        /// </summary>
        [Serializable]
        internal class Export
        {
            /// <summary>
            /// The task being processed; assigned at the start of RunInternal and read by
            /// ShowProgress, AllowSignal and the completion signal.
            /// </summary>
            [NonSerialized]
            StiReportTasks.Export exportTask;

            /// <summary>
            /// File type of the target item, taken in RunInternal; together with the task's export
            /// set it picks the export service and its settings.
            /// </summary>
            [NonSerialized]
            StiFileType fileType;

            /// <summary>
            /// Signals go out only when the task names a user and has signals enabled; an empty
            /// user key suppresses them even when AllowSignals is true.
            /// </summary>
            private bool AllowSignal
            {
                get
                {
                    return StiKeyHelper.IsEmptyKey(this.exportTask.UserKey) == false && this.exportTask.AllowSignals;
                }
            }

            /// <summary>
            /// Time of the last queue lock renewal; null until the first progress tick, which only
            /// records the time.
            /// </summary>
            [NonSerialized]
            DateTime? latestRenewLockTime;

            /// <summary>
            /// A background loop waits InvokeReportExportingProgressEachTime and then calls
            /// ShowProgress, until isStopped is set; the export itself runs on the calling thread.
            /// After RunInternal returns, isStopped is set and the method polls every 100 ms until
            /// the loop has exited. Only then is the result copied onto the task and the completion
            /// signal sent. If RunInternal throws, the task is marked wrong, null is returned, and
            /// the loop ends on its next check.
            /// </summary>
            internal StiTaskResult Do(StiReportTasks.Export task)
            {
                StiTaskResult result = null;

                Boolean isProgressWorking;
                try
                {
                    isProgressWorking = true;

                    Task.Run(() =>
                    {
                        while (true)
                        {
                            // Checked before the delay, so a stop set during the delay still lets
                            // one more ShowProgress run before the loop leaves.
                            if (this.isStopped)
                                break;

                            Task.Delay(StiServerConfig.Reports.InvokeReportExportingProgressEachTime).Wait();
                            this.ShowProgress();
                        }

                        // Cleared only when the loop exits; Do waits on this flag before
                        // finishing.
                        isProgressWorking = false;
                    });

                    result = this.RunInternal(task);
                    // Ends the progress loop. It is set again in finally, so an exception in
                    // RunInternal also stops the loop.
                    this.isStopped = true;

                    while (isProgressWorking)
                    {
                        Task.Delay(100).Wait();
                    }

                    // The outcome is copied onto the task object, which SignalExportCompleteSignal
                    // reads for the completion signal.
                    task.ResultSuccess = result.ResultSuccess;
                    task.ResultNotice = result.ResultNotice;
                }
                catch (Exception e)
                {
                    task.MakeWrong(e);
                }
                finally
                {
                    this.isStopped = true;
                }

                // Sent after the finally block, so it goes out for successful, failed and thrown
                // runs alike, provided AllowSignal holds.
                this.SignalExportCompleteSignal();

                return result;
            }

            /// <summary>
            /// Validates the keys and loads the snapshot and target file items. It checks that the
            /// export set allows the file type, then builds a report in hundredths of inch and
            /// exports it to a memory stream. The bytes become a new version of the file item, and
            /// its file manifest is saved. A failed check returns a wrong result without throwing;
            /// an exception while loading, exporting or saving is logged and returned as a wrong
            /// result.
            /// </summary>
            internal StiTaskResult RunInternal(StiReportTasks.Export task)
            {
                // Stored before any check, so ShowProgress and the completion signal have the task
                // even when validation fails.
                this.exportTask = task;

                if (task.ReportSnapshotItemKey.IsEmptyKey())
                    return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("ReportSnapshotItemKey"));

                if (task.FileItemKey.IsEmptyKey())
                    return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("FileItemKey"));

                var reportSnapshotItem = StiItems.Table.Get(task.ReportSnapshotItemKey) as StiReportSnapshotItem;
                if (reportSnapshotItem == null)
                    return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("ReportSnapshotItem"));

                var fileItem = StiItems.Table.Get(task.FileItemKey) as StiFileItem;
                if (fileItem == null)
                    return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("File Item"));

                // Both values are kept in fields for later steps: fileType selects the export
                // service, and workspaceKey goes onto the new file version.
                this.fileType = fileItem.FileType;
                this.workspaceKey = fileItem.WorkspaceKey;

                // A file type that the task's export set does not allow is rejected before any
                // report is built.
                if (StiExportSetHelper.Allow(this.fileType, this.exportTask.ExportSet) == false)
                    return StiTaskResult.MakeWrong(StiExportSetHelper.DoesNotAllowNotice(this.fileType, this.exportTask.ExportSet));

                StiLog.Reports.WriteInformation("Reports.[{0}].Export..start", reportSnapshotItem.Name);

                // The report starts empty in hundredths of inch. Its pages come either from the
                // page store on demand or from the whole snapshot document below.
                var report = new StiReport { Unit = StiUnit.HundredthsOfInch };

                // Subscribed before any pages are added, so placeholder pages can be filled from
                // the store when the page cache asks for them; the handler is removed in finally.
                report.RenderedPages.LoadPageFromCache += this.RenderedPagesLoadPageFromCache;

                try
                {
                    // The manifest, written by SaveSnapshotManifest when the snapshot was
                    // rendered, says whether pages were stored as blocks and under which group
                    // key. When it is null, per-page iterations are used.
                    this.manifest = StiReportManifests.Table.Get(reportSnapshotItem.Key, task.ReportSnapshotVersionKey);

                    // GetPagination decides between the stored-pages path and loading the single
                    // snapshot document.
                    var mode = StiReportManifestHelper.GetPagination(this.manifest, reportSnapshotItem.Key, task.ReportSnapshotVersionKey);
                    using (var stream = new MemoryStream())
                    {
                        if (mode)
                        {
                            // Pagination path: the page list is rebuilt with one empty placeholder
                            // for each stored page.
                            report.RenderedPages.Clear();

                            // The page count comes from block records when the manifest says
                            // blocks, otherwise from the per-page iterations of this snapshot
                            // version.
                            int count = (this.manifest != null && this.manifest.IsBlocks) ?
                                StiReportPageBlockExt.GetCount(manifest, reportSnapshotItem.Key, task.ReportSnapshotVersionKey) :
                                StiReportPageIterationExt.GetCount(reportSnapshotItem.Key, task.ReportSnapshotVersionKey);

                            for (int index = 0; index < count; index++)
                            {
                                // Each placeholder gets its own Guid, formatted without dashes as
                                // 32 hex digits, and a link back to the report. Its content is
                                // filled later by RenderedPagesLoadPageFromCache, using the page
                                // index.
                                report.RenderedPages.Add(new StiPage
                                {
                                    Report = report,
                                    Guid = Guid.NewGuid().ToString().Replace("-", "")
                                });
                            }

                            // With cache mode on, the page collection raises LoadPageFromCache
                            // when a page is needed.
                            report.ReportCacheMode = StiReportCacheMode.On;

                            report.RenderedPages.CanUseCacheMode = true;
                            report.RenderedPages.CacheMode = true;
                        }
                        else
                        {
                            // Non-pagination path: the whole rendered document is read from the
                            // snapshot version. Missing content returns a wrong result from inside
                            // the try, so finally still disposes the report.
                            var reportContent = StiItemVersionExt.GetContent(reportSnapshotItem.Key, task.ReportSnapshotVersionKey);
                            if (reportContent == null)
                                return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("Resource"));

                            report.LoadDocument(reportContent);
                        }

                        // The service and the settings both depend on the file type and the task's
                        // export set.
                        var service = this.fileType.GetExportService(this.exportTask.ExportSet);
                        var settings = this.fileType.GetExportSettings(this.exportTask.ExportSet);

                        try
                        {
                            // ReportExporting feeds progressValue and pageIndex to the progress
                            // loop and passes a user stop on to the service. The handler is
                            // removed in finally even if the export throws.
                            service.Exporting += ReportExporting;
                            service.ExportTo(report, stream, settings);
                        }
                        finally
                        {
                            service.Exporting -= ReportExporting;
                        }

                        // The exported bytes are written as the file item's version under the key
                        // chosen by the task, with the user's display name. The file manifest
                        // saved next records the snapshot's state key and the export set.
                        StiItemVersionExt.InsertContent(new StiItemVersion()
                        {
                            Description = StiNotice.VersionCreatedFromItem(reportSnapshotItem.Name),
                            ItemKey = this.exportTask.FileItemKey,
                            Key = this.exportTask.FileItemVersionKey,
                            WorkspaceKey = this.workspaceKey,
                            UserName = UserKey.Do(task.UserKey).UserDisplayName
                        }, stream.ToArray(), false);

                        StiReportInAppDomain.SaveFileManifest(task.FileItemKey, reportSnapshotItem, task.ExportSet);
                    }
                }
                catch (Exception e)
                {
                    report.Dispose();
                    // A failure during loading, export or saving is logged with the snapshot name
                    // and returned as a wrong result; the cache handler is still removed in
                    // finally.
                    return MakeWrong(reportSnapshotItem.Name, StiNotice.Create(e.Message));
                }
                finally
                {
                    report.RenderedPages.LoadPageFromCache -= RenderedPagesLoadPageFromCache;
                    report.Dispose();
                }

                return MakeFine(reportSnapshotItem.Name);
            }

            /// <summary>
            /// Sends ExportComplete with the result that Do has already copied onto the task; does
            /// nothing when AllowSignal is false.
            /// </summary>
            private void SignalExportCompleteSignal()
            {
                if (this.AllowSignal)
                {
                    var userKey = this.exportTask.UserKey;
                    var signal = new StiReportSignals.ExportComplete
                    {
                        OwnerUserKey = this.exportTask.UserKey,
                        TaskKey = this.exportTask.Key,
                        ResultSuccess = this.exportTask.ResultSuccess,
                        ResultNotice = this.exportTask.ResultNotice
                    };
                    StiSignalWorker.SendToUser(userKey, signal);
                }
            }

            /// <summary>
            /// Logs success under the snapshot name and returns a fine result.
            /// </summary>
            private StiTaskResult MakeFine(string reportSnapshotName)
            {
                StiLog.Reports.WriteInformation("Reports.[{0}].Export..ok", reportSnapshotName);

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Logs the error with the snapshot name and the notice, then returns a wrong result
            /// carrying the same notice.
            /// </summary>
            private StiTaskResult MakeWrong(string reportSnapshotName, StiNotice message)
            {
                StiLog.Reports.WriteError("Reports.[{0}].Export..error..{1}", reportSnapshotName, message);

                return StiTaskResult.MakeWrong(message);
            }

            private StiTaskResult MakeWrong(StiNotice message)
            {
                return StiTaskResult.MakeWrong(message);
            }

            /// <summary>
            /// Set by ShowProgress when a stop semaphore is found; ReportExporting then stops the
            /// export service at its next event.
            /// </summary>
            [NonSerialized]
            internal bool isReportStopped;
            /// <summary>
            /// Ends the progress loop started in Do; unlike isReportStopped, it does not touch the
            /// export.
            /// </summary>
            [NonSerialized]
            internal bool isStopped;
            /// <summary>
            /// Fraction from 0 to 1 of the export. ReportExporting writes it on the export thread,
            /// and ShowProgress reads it on the loop thread.
            /// </summary>
            [NonSerialized]
            internal float progressValue;
            /// <summary>
            /// Last reported progress, after the task's min/max range and rounding to two places;
            /// it never decreases.
            /// </summary>
            [NonSerialized]
            internal decimal progress;
            /// <summary>
            /// Value of the last exporting event, sent as PageIndex with ExportProgress signals.
            /// </summary>
            [NonSerialized]
            internal int pageIndex;

            /// <summary>
            /// Snapshot manifest loaded in RunInternal. RenderedPagesLoadPageFromCache also reads
            /// it to choose between block storage and iteration storage.
            /// </summary>
            [NonSerialized]
            StiReportManifest manifest;

            /// <summary>
            /// One progress tick. If a stop semaphore exists for the task, the task is marked
            /// stopped, isReportStopped is set, and nothing else happens. Otherwise the fraction is
            /// mapped through the task range, rounded and kept from moving back. The queue lock is
            /// renewed and the task marked running. Signals for the notification, the user and the
            /// scheduler are then collected into one list and sent in one call.
            /// </summary>
            private void ShowProgress()
            {
                var semaphore = StiSemaphores.Table.Get(this.exportTask.Key);
                if (semaphore is StiStopSemaphore)
                {
                    // For stoping task by user
                    StiTaskManifestExt.MakeStopped(this.exportTask.Key);
                    isReportStopped = true;
                    return;
                }

                // Example: Minimum 0.5, Maximum 1 and progressValue 0.3 give 0.5 + 0.5 × 0.3 =
                // 0.65; Math.Max keeps an earlier 0.70 from dropping to 0.65.
                var newProgress = Math.Round((decimal)this.ApplyMinMaxRangeToProgress(this.progressValue), 2);
                this.progress = Math.Max(newProgress, this.progress);

                // RenewLockTime decides itself when a renewal is due, so it is called on every
                // tick.
                this.RenewLockTime();

                this.exportTask.MakeRunning((float)this.progress);

                // Create and fill notifications list before sending
                var notifications = new List<StiSignal>();


                // Update task progres as notification progress
                if (this.exportTask.AllowNotifications && !this.exportTask.NotificationKey.IsEmptyKey())
                {
                    var notification = StiNotifications.Table.Get(this.exportTask.NotificationKey);
                    if (notification != null)
                    {
                        // The notification is saved only when its stored progress is missing or
                        // lower, which keeps the stored value from moving back. The updated object
                        // is still sent to the client when it is visible.
                        var notificationProgress = notification.Progress;
                        notification.Progress = (float)this.progress;
                        if (notificationProgress == null || (decimal)notificationProgress.Value < this.progress)
                        {
                            StiNotifications.Table.Save(notification);
                        }

                        if (notification.Visible)
                        {
                            // Send updated notification to client
                            notifications.Add(new StiNotificationSignals.Update()
                            {
                                OwnerUserKey = this.exportTask.UserKey,
                                Notifications = notification.ToNotifications()
                            });
                        }
                    }
                }

                // Each signal kind depends on its own task flag; the progress is rounded again to
                // two places and sent as a float.
                if (this.exportTask.AllowSignals)
                {
                    notifications.Add(new StiReportSignals.ExportProgress
                    {
                        OwnerUserKey = this.exportTask.UserKey,
                        Progress = (float)Math.Round(this.progress, 2),
                        PageIndex = this.pageIndex,
                        TaskKey = this.exportTask.Key
                    });
                }

                if (this.exportTask.AllowSchedulerSignals)
                {
                    notifications.Add(new StiSchedulerSignals.RunProgress
                    {
                        OwnerUserKey = this.exportTask.UserKey,
                        Progress = (float)Math.Round(this.progress, 2),
                        TaskKey = this.exportTask.Key
                    });
                }

                // Nothing is sent when no flag produced a signal.
                if (notifications.Count > 0)
                {
                    // Send notifications to client
                    StiSignalWorker.SendToUser(this.exportTask.UserKey, notifications);
                }
            }

            /// <summary>
            /// The first call only records the time. Later calls renew the owner task's queue lock
            /// once more than QueueMessageRenewalTime has passed since the last renewal. Example:
            /// with a 30 s renewal time and ticks every second, a renewal happens about every 31st
            /// tick.
            /// </summary>
            private void RenewLockTime()
            {
                if (this.exportTask != null)
                {
                    if (this.latestRenewLockTime == null)
                    {
                        this.latestRenewLockTime = DateTime.UtcNow;
                    }
                    else if ((DateTime.UtcNow - (DateTime)this.latestRenewLockTime).TotalMilliseconds > StiServerConfig.Storage.QueueMessageRenewalTime.TotalMilliseconds)
                    {
                        StiTasks.Queue.RenewLock(this.exportTask.GetOwnerTask());
                        this.latestRenewLockTime = DateTime.UtcNow;
                    }
                }
            }

            /// <summary>
            /// Maps a 0–1 fraction into the task's Minimum..Maximum slice, using 0..1 when the
            /// bounds are unset. Example: Minimum 0.2, Maximum 0.6 and progress 0.5 give 0.2 + 0.4
            /// × 0.5 = 0.4.
            /// </summary>
            private float ApplyMinMaxRangeToProgress(float progress)
            {
                var minimum = this.exportTask.Minimum ?? 0;
                var maximum = this.exportTask.Maximum ?? 1;

                return minimum + (maximum - minimum) * progress;
            }

            /// <summary>
            /// Fills a placeholder page when the cached page collection requests it. With a block
            /// manifest, the bytes come from the block store by group key and page index. Otherwise
            /// they come from the per-page iteration for the task's snapshot item and version. Both
            /// paths deserialize into the event's page through the same serializer.
            /// </summary>
            private void RenderedPagesLoadPageFromCache(object sender, StiSaveLoadPageEventArgs e)
            {
                // The serializer is created on first use and reused for every later page of this
                // export.
                this.CheckSerializator();

                // this is a first time invokation, we will load a page data from store in any case
                if (this.manifest != null && this.manifest.IsBlocks == true)
                {                    
                    byte[] content = StiReportPageBlockExt.GetContent(this.manifest.GroupKey, e.PageIndex);
                    StiReportPageHelper.Load(sr, e.Page, content, "StiCache");
                }
                else
                {                    
                    byte[] content = StiReportPageIterationExt.GetFromResource(this.exportTask.ReportSnapshotItemKey, e.PageIndex, this.exportTask.ReportSnapshotVersionKey);
                    StiReportPageHelper.Load(sr, e.Page, content, "StiCache");
                }
            }

            /// <summary>
            /// StiSerializing instance created by CheckSerializator and reused across page loads.
            /// </summary>
            [NonSerialized]
            StiSerializing sr;

            private void CheckSerializator()
            {
                if (this.sr == null)
                    this.sr = new StiSerializing(new StiReportObjectStringConverter());
            }

            /// <summary>
            /// Workspace of the target file item, written onto the new file version.
            /// </summary>
            [NonSerialized]
            string workspaceKey;

            /// <summary>
            /// Turns the service's pass and value counters into one fraction. Each of MaximumPass
            /// passes gets an equal share, earlier passes count as complete, and the current pass
            /// adds Value/Maximum of its share. Example: MaximumPass 2, CurrentPass 2, Value 30 and
            /// Maximum 60 give 0.5 + 0.5 × 0.5 = 0.75.
            /// </summary>
            private void ReportExporting(object sender, StiExportingEventArgs e)
            {
                float operationProgress = 1f / (float)e.MaximumPass;
                float passProgress = operationProgress * (float)(e.CurrentPass - 1);

                this.progressValue = passProgress + (float)e.Value / (float)e.Maximum * operationProgress;

                this.pageIndex = e.Value;

                // Emulate task sotpping by user
                if (this.isReportStopped && sender is StiExportService)
                    ((StiExportService)sender).IsStopped = true;
            }
        }

        #endregion

        #region StiRun

        /// <summary>
        /// Renders a report template into a snapshot item, or into a file item when the snapshot
        /// key names one. While rendering, it reports progress and serves the first pages and
        /// requested pages to the client. At the end it chooses how the result is stored. One
        /// instance serves one task. The non-serialized fields are shared between the rendering
        /// thread, the progress loop and the hot-page handlers.
        /// </summary>
        [Serializable]
        internal class Run
        {
            /// <summary>
            /// The task being rendered, assigned first thing in RunInternal.
            /// </summary>
            [NonSerialized]
            StiReportTasks.Run runTask;

            /// <summary>
            /// Completion signals need both a non-empty user key and AllowSignals.
            /// </summary>
            private bool AllowSignal
            {
                get
                {
                    return StiKeyHelper.IsEmptyKey(this.runTask.UserKey) == false && this.runTask.AllowSignals;
                }
            }

            /// <summary>
            /// Early sending of pages 0 and 1 needs a non-empty user key and the task's
            /// AllowFirstPage flag; sub-report runs set the flag to false.
            /// </summary>
            private bool AllowFirstPage
            {
                get
                {
                    return StiKeyHelper.IsEmptyKey(this.runTask.UserKey) == false && this.runTask.AllowFirstPage;
                }
            }

            /// <summary>
            /// Runs once before the type is first used. It points the server resource hooks for
            /// images, rich text and sub-reports at the Resources methods, so reports rendered here
            /// resolve those references from stored items.
            /// </summary>
            static Run()
            {
                StiStimulsoftServerResource.GetImageDelegate = new StiStimulsoftServerResource.StiGetImageDelegate(Resources.GetImage);
                StiStimulsoftServerResource.GetRichTextDelegate = new StiStimulsoftServerResource.StiGetRichTextDelegate(Resources.GetRichText);
                StiStimulsoftServerResource.GetSubReportDelegate = new StiStimulsoftServerResource.StiGetSubReportDelegate(Resources.GetSubReport);
            }

            /// <summary>
            /// Resolves references that a report makes to server items, given an item key.
            /// </summary>
            public static class Resources
            {
                /// <summary>
                /// Returns the image bytes made from the item's stored content. An empty key or any
                /// exception gives null, so a missing or unreadable image does not raise an error
                /// here.
                /// </summary>
                public static byte[] GetImage(StiImage image, string key)
                {
                    try
                    {
                        if (key.IsEmptyKey())
                            return null;

                        var item = StiItemVersionExt.GetContent(key);

                        return Stimulsoft.Report.Helpers.StiImageHelper.GetImageBytesFromObject(item);
                    }
                    catch
                    {
                        return null;
                    }
                }

                /// <summary>
                /// Decodes the item's stored bytes to a string; an empty key or any exception gives
                /// null.
                /// </summary>
                public static string GetRichText(StiRichText richText, string key)
                {
                    try
                    {
                        if (key.IsEmptyKey())
                            return null;

                        var item = StiItemVersionExt.GetContent(key);

                        var value = StiBytesToStringConverter.ConvertBytesToString(item);

                        return value;
                    }
                    catch
                    {
                        return null;
                    }
                }

                /// <summary>
                /// Renders another template as a nested Run and returns the rendered document. A
                /// hidden temporary snapshot item is created in the template's workspace as the
                /// render target and deleted in finally, after its content has been loaded into the
                /// returned report. Returns null for an empty key, a key that is not a template
                /// item, or missing content. Throws StiWrongTaskProcessingException when the nested
                /// run fails.
                /// </summary>
                public static StiReport GetSubReport(StiSubReport subReport, string key)
                {
                    if (key.IsEmptyKey())
                        return null;

                    var reportTemplateItem = StiItems.Table.Get(key) as StiReportTemplateItem;
                    if (reportTemplateItem == null)
                        return null;

                    var reportSnapshotItem = new StiReportSnapshotItem
                    {
                        Visible = false,
                        WorkspaceKey = reportTemplateItem.WorkspaceKey
                    };
                    StiItems.Table.Create(reportSnapshotItem);

                    try
                    {
                        var parameters = new List<StiReportParameter>();
                        // Sub-report parameters are copied by name and value into the nested
                        // task's parameter list.
                        foreach (Stimulsoft.Report.Components.StiParameter parameter in subReport.Parameters)
                        {
                            parameters.Add(new StiReportParameter { Name = parameter.Name, Value = parameter.Value });
                        }

                        // The parent report's Tag holds its Run task, set in RunInternal, so the
                        // nested task can carry the parent's key; the key is null when Tag holds
                        // something else.
                        var parentTask = subReport.Report.Tag as StiReportTasks.Run;

                        // The nested run has all client output turned off: no first page,
                        // notifications, scheduler signals or other signals.
                        var task = new StiReportTasks.Run
                        {
                            AllowFirstPage = false,
                            AllowNotifications = false,
                            AllowSchedulerSignals = false,
                            AllowSignals = false,
                            Key = parentTask?.Key,
                            Parameters = parameters,
                            ReportSnapshotItemKey = reportSnapshotItem.Key,
                            ReportTemplateItemKey = key
                        };

                        // Runs synchronously on this thread with isSubReport set, which makes
                        // RunInternal give the template's pages unlimited, non-breakable height.
                        var result = new StiReportInAppDomain.Run { isSubReport = true }.Do(task);
                        if (result.ResultSuccess)
                        {
                            // Reads the content that the nested run saved for the temporary
                            // snapshot item.
                            var content = StiItemVersionExt.GetContent(task.ReportSnapshotItemKey);
                            if (content == null)
                                return null;

                            var report = new StiReport();
                            report.LoadDocument(content);

                            return report;
                        }
                        else
                        {
                            throw new StiWrongTaskProcessingException(result.ResultNotice);
                        }
                    }
                    finally
                    {
                        StiItems.Table.Delete(new List<string> { reportSnapshotItem.Key }, true, false, false, null);
                    }
                }
            }

            /// <summary>
            /// Performs the rendering tasks.
            /// </summary>

            internal StiTaskResult Do(StiReportTasks.Run task)
            {
                // Same structure as Export.Do, with a different loop order. Each iteration waits,
                // reports progress and moves hot pages before it checks isStopped. So one final
                // pass runs after rendering ends, and pages queued late still reach the client.
                StiTaskResult result = null;

                // A fresh group key for each run. Page blocks and the snapshot manifest are both
                // stored under it, which is how Export finds the blocks later.
                this.reportGroupKey = StiKeyHelper.GenerateKey();
                var time = TimeSpan.Zero;
                Stopwatch watch = null;

                Boolean isProgressWorking;
                try
                {
                    isProgressWorking = true;

                    Task.Run(() =>
                    {
                        // Sets a process-wide library option from the background task, before the
                        // first progress tick.
                        StiOptions.Dictionary.AllowConnectToFirstTableForEmptyDataSource = false;

                        while (true)
                        {
                            watch = Stopwatch.StartNew();

                            Task.Delay(StiServerConfig.Reports.InvokeReportRenderingProgressEachTime).Wait();

                            // ShowProgress may set isReportStopped from a stop semaphore; the two
                            // hot-page calls read client requests and publish pages produced on
                            // the rendering thread.
                            this.ShowProgress();
                            this.ProcessHotPageRequests();
                            this.ProcessHotPageResponses();

                            if (this.isStopped)
                                break;

                            watch.Stop();
                            time += watch.Elapsed;
                        }

                        isProgressWorking = false;
                    });

                    result = this.RunInternal(task);

                    this.isStopped = true;

                    // Waits for the final loop pass, so the completion signal below follows every
                    // progress signal and page signal.
                    while (isProgressWorking)
                    {
                        Task.Delay(100).Wait();
                    }

                    task.ResultSuccess = result.ResultSuccess;
                    task.ResultNotice = result.ResultNotice;
                }
                catch (Exception e)
                {
                    task.MakeWrong(e);
                }
                finally
                {
                    if (watch != null && watch.IsRunning)
                        watch.Stop();

                    this.isStopped = true;
                }

                // Sends ExportComplete or RunComplete depending on runAndExport, after the result
                // is on the task.
                this.SignalReportCompleteSignal();

                return result;
            }

            /// <summary>
            /// Loads, compiles, feeds data to and renders the template, then either exports it into
            /// the file item or stores it as a snapshot. Order: validate keys and items, create the
            /// snapshot version record, load and compile, register data, render, store. Every stop
            /// check and every failure after the version record exists calls DeleteReportSnapshot,
            /// which removes the version and any stored pages in the background.
            /// </summary>
            internal StiTaskResult RunInternal(StiReportTasks.Run task)
            {
                this.runTask = task;

                // Reset for each run, so pages 0 and 1 can be sent early again by
                // ProcessHotPageRequestsInProgress.
                this.firstPageProcessing = false;
                this.secondPageProcessing = false;

                // A version key is generated when the task brings none. The same key is then used
                // for the version record, the stored pages and the cleanup.
                task.ReportSnapshotVersionKey = task.ReportSnapshotVersionKey.GetOrGeneratedKey();

                if (task.ReportSnapshotItemKey.IsEmptyKey())
                    return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("ReportSnapshotItemKey"));

                if (task.ReportTemplateItemKey.IsEmptyKey())
                    return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("ReportTemplateItemKey"));

                var reportTemplateItem = StiItems.Table.Get(this.runTask.ReportTemplateItemKey) as StiReportTemplateItem;
                if (reportTemplateItem == null)
                    return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("Report Template Item"));

                var reportSnapshotItem = StiItems.Table.Get(this.runTask.ReportSnapshotItemKey);
                if (reportSnapshotItem == null)
                    return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("Report Snapshot Item"));

                // A snapshot key that names a file item switches to render-and-export mode; its
                // file type must be allowed by the export set.
                var fileItem = reportSnapshotItem as StiFileItem;
                if (fileItem != null && StiExportSetHelper.Allow(fileItem.FileType, this.runTask.ExportSet) == false)
                    return StiTaskResult.MakeWrong(StiExportSetHelper.DoesNotAllowNotice(fileItem.FileType, this.runTask.ExportSet));

                this.runAndExport = fileItem != null;

                this.workspaceKey = reportTemplateItem.WorkspaceKey;

                StiLog.Reports.WriteInformation("Reports.[{0}].Run..start", reportTemplateItem.Name);

                this.report = null;

                try
                {
                    // Create database reports for the preview parameters version
                    var previewParametersItemVersion = this.CreateNewVersionInSnapshot(reportTemplateItem);

                    try
                    {
                        // Loads the requested template version, or a blank report with the default
                        // calculation mode when there is no content.
                        this.report = LoadReport(reportTemplateItem, task.ReportTemplateVersionKey);

                        // Server settings can override the template: without
                        // AllowReportCompilation the report is interpreted, and without
                        // AllowReportEngine the engine is set to EngineV2.
                        this.report.CalculationMode = StiServerConfig.Reports.AllowReportCompilation ? this.report.CalculationMode : StiCalculationMode.Interpretation;
                        this.report.EngineVersion = StiServerConfig.Reports.AllowReportEngine ? this.report.EngineVersion : Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;

                        // Process-wide QR code option, taken from the server configuration on
                        // every run.
                        StiOptions.Engine.BarcodeQRCodeDefaultByteModeEncoding = StiServerConfig.Reports.QRCodeECIMode;

                        // In a sub-report run, every template page gets unlimited, non-breakable
                        // height.
                        if (isSubReport)
                        {
                            foreach (StiPage page in this.report.Pages)
                            {
                                page.UnlimitedHeight = true;
                                page.UnlimitedBreakable = false;
                                page.Height = 100000000000;
                            }
                        }

                        // Dialog forms are hidden and disabled before compiling.
                        DisableAllDialogFormsInReport(this.report);

                        StiLog.Reports.WriteInformation("Reports.[{0}].Compile", reportTemplateItem.Name);

                        // Compilation happens only in Compilation mode and may return a different
                        // report object, which replaces the field.
                        this.report = CompileReport(this.report, reportTemplateItem, task.ReportTemplateVersionKey);
                        // SkipRequestParameters turns off the report's request for user
                        // parameters.
                        if (task.SkipRequestParameters) this.report.RequestParameters = false;

                        // GetSubReport finds its parent task through this Tag.
                        this.report.Tag = task;

                        StiLog.Reports.WriteInformation("Reports.[{0}].Data.Processing", reportTemplateItem.Name);

                        // ShowDataProgress receives the data loading progress and returns the stop
                        // flag. progressType is still Data at this point, its default value, so
                        // ShowProgress maps this into the 0–0.2 slice.
                        var registerResult = StiDataWorker.Report.RegisterData(this.report, reportTemplateItem.AttachedItems,
                            task.UserKey, ShowDataProgress, true);

                        // A data failure deletes the prepared snapshot version and returns the
                        // data notice.
                        if (registerResult.ResultSuccess == false)
                        {
                            StiLog.Reports.WriteWarning(registerResult.ResultNotice?.ToString(), reportTemplateItem.Name);

                            this.DeleteReportSnapshot();
                            return MakeWrong(reportTemplateItem.Name, registerResult.ResultNotice);
                        }

                        StiLog.Reports.WriteInformation("Reports.[{0}].Rendering", reportTemplateItem.Name);

                        // Rendering fills 0.2–0.8 of overall progress, or 0.2–0.6 when an export
                        // follows.
                        this.progressType = this.runAndExport ? Run.ProgressType.RenderingBeforeExporting : Run.ProgressType.Rendering;


                        // Blocks until rendering ends. ReportRendering events during it update
                        // progress, page metrics and the early pages.
                        this.RenderReport(task.ReportSnapshotItemKey);
                    }
                    catch (Exception e)
                    {
                        this.report.Dispose();
                        // A failure while loading, compiling, registering data or rendering
                        // disposes the report, deletes the snapshot and returns the exception's
                        // notice.
                        return this.ProcessException(e, reportTemplateItem);
                    }

                    // Set only when the block storage path is taken; it is recorded in the
                    // manifest.
                    bool isBlocks = false;

                    // A stop requested during rendering deletes the snapshot and ends the run with
                    // "Report is stopped".
                    if (this.ProcessReportStopping(reportTemplateItem))
                    {
                        return MakeWrongReportIsStopped();
                    }

                    if (this.runAndExport)
                    {
                        // The page index restarts for the export, so ExportProgress signals count
                        // exported pages.
                        this.pageIndex = 0;

                        StiLog.Reports.WriteInformation("Reports.[{0}].Exporting", reportTemplateItem.Name);

                        // The export fills 0.6–1.0, continuing from 0.6, where
                        // RenderingBeforeExporting ends.
                        this.progressType = ProgressType.Exporting;

                        var exportService = fileItem.FileType.GetExportService(task.ExportSet);
                        var exportSettings = fileItem.FileType.GetExportSettings(task.ExportSet);

                        using (var exportStream = new MemoryStream())
                        {
                            try
                            {
                                exportService.Exporting += ReportExporting;
                                exportService.ExportTo(this.report, exportStream, exportSettings);
                            }
                            finally
                            {
                                exportService.Exporting -= ReportExporting;
                            }

                            // Checked again after the export, since ReportExporting may have
                            // stopped the service part way through.
                            if (this.ProcessReportStopping(reportTemplateItem))
                            {
                                return MakeWrongReportIsStopped();
                            }

                            // The exported bytes become the snapshot item's version content. In
                            // this mode the item is a file item, so it gets a file manifest rather
                            // than a snapshot manifest.
                            StiItemVersionExt.InsertContent(new StiItemVersion()
                            {
                                Description = StiNotice.VersionCreatedFromItem(reportSnapshotItem.Name),
                                ItemKey = task.ReportSnapshotItemKey,
                                Key = task.ReportSnapshotVersionKey,
                                WorkspaceKey = this.workspaceKey,
                                UserName = UserKey.Do(task.UserKey).UserDisplayName
                            }, exportStream.ToArray(), false);

                            StiReportInAppDomain.SaveFileManifest(task.ReportSnapshotItemKey, reportTemplateItem, this.runTask.ExportSet, this.runTask.Parameters);
                        }
                    }
                    else
                    {
                        byte[] singleFileSnapshot = null;

                        // CacheMode true after rendering selects pagination storage directly; no
                        // unit conversion or storage decision is made below in that case.
                        bool mode = this.report.RenderedPages.CacheMode;
                        if (mode == false)
                        {
                            // Rendered pages are converted to hundredths of inch before anything
                            // is serialized.
                            this.ConvertReportUnitToHundredthsOfInch();

                            // With the report cache allowed, the whole document is serialized
                            // first. If it is larger than EnablePaginationAfterSnapshotSize bytes,
                            // it is also stored page by page; otherwise the same bytes are reused
                            // below. Example: with a 10 MB threshold, a 12 MB snapshot switches to
                            // iteration storage.
                            if (StiServerConfig.Reports.ReportRenderingCache.AllowReportCache)
                            {
                                singleFileSnapshot = this.CreateResultSnapshot();

                                if (singleFileSnapshot != null && 
                                    singleFileSnapshot.Length > StiServerConfig.Reports.ReportRenderingCache.EnablePaginationAfterSnapshotSize)
                                {
                                    mode = true;

                                    this.progressType = ProgressType.Pagination;

                                    this.EnablePaginationForSnapshotAsIteration(task.ReportSnapshotItemKey, this.report, reportTemplateItem);

                                    if (this.ProcessReportStopping(reportTemplateItem))
                                        return MakeWrongReportIsStopped();
                                }
                            }
                            else
                            {
                                // Without the report cache, block storage is used when it is
                                // allowed and the rendered page count reaches
                                // EnableBlockAfterPage. Example: with threshold 100, 250 pages
                                // select blocks and 99 pages stay in one document.
                                if (StiServerConfig.Reports.ReportBlocks.AllowReportBlocks)
                                {
                                    if (StiServerConfig.Reports.ReportBlocks.EnableBlockAfterPage <= this.report.RenderedPages.Count)
                                    {
                                        mode = true;

                                        isBlocks = true;

                                        this.progressType = ProgressType.Pagination;

                                        this.EnablePaginationForSnapshotAsBlocks(this.report, reportTemplateItem);

                                        if (this.ProcessReportStopping(reportTemplateItem))
                                            return MakeWrongReportIsStopped();
                                    }
                                }
                            }
                        }

                        // In pagination mode the pages are already stored, so only the bookmarks
                        // are saved; otherwise the single document is saved as the version
                        // content.
                        if (mode)
                        {
                            this.SaveSnapshotBookmarks(task.ReportSnapshotItemKey);
                        }
                        else
                        {
                            if (singleFileSnapshot == null)
                                singleFileSnapshot = this.CreateResultSnapshot();

                            this.SaveAllPagesInOneReportSnapshotInDatabase(singleFileSnapshot);
                        }

                        // Metrics, manifest and thumbnail are written for both storage modes.
                        this.SaveSnapshotMetrics(previewParametersItemVersion);

                        // The manifest records pagination, block storage and the group key, so
                        // Export can read the pages back.
                        StiReportInAppDomain.SaveSnapshotManifest(previewParametersItemVersion, reportTemplateItem, this.report, mode, isBlocks, this.reportGroupKey, this.runTask.Parameters);

                        this.SaveThumbnail();
                    }

                    // Final page count, sent by the last RunProgress signal from the loop's final
                    // pass.
                    this.totalPageCount = this.pageIndex = this.report.RenderedPages.Count;
                }
                catch (Exception e)
                {
                    this.report.Dispose();
                    return this.ProcessException(e, reportTemplateItem);
                }
                finally
                {
                    this.report.Dispose();
                }

                return MakeFine(reportTemplateItem.Name);
            }

            /// <summary>
            /// Returns true and deletes the snapshot when a stop was requested; callers then return
            /// the stopped result.
            /// </summary>
            private bool ProcessReportStopping(StiItem reportTemplateItem)
            {
                if (this.isReportStopped)
                {
                    StiLog.Reports.WriteWarning("Reports.[{0}].Run..stopped", reportTemplateItem.Name);
                    this.DeleteReportSnapshot();
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Schedules the snapshot deletion, then uses the notice carried by a
            /// StiServerException, or the exception message for any other exception.
            /// </summary>
            private StiTaskResult ProcessException(Exception e, StiReportTemplateItem reportTemplateItem)
            {
                this.DeleteReportSnapshot();

                StiNotice message = e is StiServerException ? ((StiServerException)e).Notice : StiNotice.Create(e.Message);

                return MakeWrong(reportTemplateItem.Name, message);
            }

            /// <summary>
            /// Starts a background task that removes the page blocks, the page iterations and the
            /// version record of this task's snapshot; the caller does not wait for it.
            /// </summary>
            private void DeleteReportSnapshot()
            {
                Task.Run(() =>
                {
                    StiReportPageBlockExt.DeleteAll(this.runTask.ReportSnapshotItemKey, null);
                    StiReportPageIterationExt.DeleteAll(this.runTask.ReportSnapshotItemKey);
                    StiItemVersions.Table.Delete(this.runTask.ReportSnapshotVersionKey);
                });
            }

            /// <summary>
            /// Converts every rendered page and then the report unit; does nothing when the report
            /// is already in hundredths of inch.
            /// </summary>
            private void ConvertReportUnitToHundredthsOfInch()
            {
                if (this.report.Unit != StiUnit.HundredthsOfInch)
                {
                    foreach (StiPage page in this.report.RenderedPages)
                    {
                        page.Convert(this.report.Unit, StiUnit.HundredthsOfInch, true);
                    }

                    this.report.Unit = StiUnit.HundredthsOfInch;
                }
            }

            /// <summary>
            /// Time of the last queue lock renewal; null until the first progress tick.
            /// </summary>
            [NonSerialized]
            DateTime? latestRenewLockTime;

            /// <summary>
            /// Also used by Mailing. Reads the template content for the given version key, which
            /// may be null. Empty or missing content gives a blank report with the default
            /// calculation mode.
            /// </summary>
            internal static StiReport LoadReport(StiReportTemplateItem reportTemplateItem, string versionKey = null)
            {
                var report = new StiReport();
                var content = StiItemVersionExt.GetContent(reportTemplateItem.Key, versionKey);
                if (content != null && content.Length > 0)
                {
                    report.Load(content);
                }
                else
                {
                    StiReportHelper.SetDefaultCalculationMode(report);
                }

                return report;
            }

            /// <summary>
            /// Also used by Mailing. Only a report in Compilation mode is compiled: the version key
            /// is resolved through the stored item version, and ReportGuid is set to the template's
            /// state key before compiling. Interpreted reports are returned unchanged.
            /// </summary>
            internal static StiReport CompileReport(StiReport report, StiReportTemplateItem reportTemplateItem, string versionKey = null)
            {
                // If report is not compiled, we will compile it here
                if (report.CalculationMode == StiCalculationMode.Compilation)
                {
                    var itemVersion = StiItemVersionExt.Get(reportTemplateItem.Key, versionKey);
                    versionKey = itemVersion?.Key; // If needed Epmty or Null will be replaced by last version of item

                    report.ReportGuid = reportTemplateItem.StateKey;

                    var reportCompiled = StiReportWorker.Compile.CompileReport(report, reportTemplateItem.Key, versionKey);
                    if (!ReferenceEquals(reportCompiled, report))
                        report = reportCompiled;
                }

                return report;
            }

            /// <summary>
            /// Workspace of the template, used for the snapshot version and all stored pages.
            /// </summary>
            [NonSerialized]
            string workspaceKey;

            /// <summary>
            /// Saves the snapshot's version record before rendering. The returned version's key is
            /// what SaveSnapshotMetrics and SaveSnapshotManifest later use.
            /// </summary>
            private StiItemVersion CreateNewVersionInSnapshot(StiReportTemplateItem reportTemplateItem)
            {
                this.runTask.ReportSnapshotVersionKey = this.runTask.ReportSnapshotVersionKey.GetOrGeneratedKey();

                var reportSnapshotItemVersion = new StiItemVersion()
                {
                    Key = this.runTask.ReportSnapshotVersionKey,
                    ItemKey = this.runTask.ReportSnapshotItemKey,
                    Description = StiNotice.VersionCreatedFromItem(reportTemplateItem.Name),
                    WorkspaceKey = this.workspaceKey,
                    UserName = UserKey.Do(this.runTask.UserKey).UserDisplayName
                };
                StiItemVersions.Table.Save(reportSnapshotItemVersion);

                return reportSnapshotItemVersion;
            }

            /// <summary>
            /// Stores the whole serialized document as the content of the snapshot version.
            /// </summary>
            private void SaveAllPagesInOneReportSnapshotInDatabase(byte[] snapshotArray)
            {
                var reportSnapshotVersionKey = this.runTask.ReportSnapshotVersionKey.GetOrGeneratedKey();

                StiItemVersionExt.SaveContent(this.workspaceKey, reportSnapshotVersionKey, snapshotArray);
            }

            /// <summary>
            /// Bookmarks are stored against the version returned for the snapshot item with a null
            /// version key; nothing is saved when the report has no bookmark.
            /// </summary>
            private void SaveSnapshotBookmarks(string reportSnapshotItemKey)
            {
                var itemVersion = StiItemVersionExt.Get(reportSnapshotItemKey, null);

                if (this.report.Bookmark != null)
                {
                    StiReportBookmarks.Resource.SaveReportBookmark(itemVersion.Key, this.report.Bookmark);
                }
            }

            /// <summary>
            /// Serializes one rendered page for the client. A clone is used, so the page in the
            /// rendering report stays untouched. The clone is converted to hundredths of inch
            /// unless it carries its own unit, detached from the report, and stripped of system
            /// strings.
            /// </summary>
            private byte[] GetReportPage(int pageIndex)
            {
                StiPage page = this.report.RenderedPages[pageIndex].Clone() as StiPage;

                if (this.report.Unit != StiUnit.HundredthsOfInch && page.ReportUnit == null)
                {
                    page.Convert(this.report.Unit, StiUnit.HundredthsOfInch, true);
                }

                page.Report = null;
                StiSystemVariablePageCleaner.RemoveSystemStrings(page);

                return StiReportPageHelper.Save(page, false);
            }

            /// <summary>
            /// Sends nothing when AllowSignal is false; otherwise sends the export or run
            /// completion signal with the result stored on the task.
            /// </summary>
            private void SignalReportCompleteSignal()
            {
                if (this.AllowSignal == false)
                    return;

                if (this.runAndExport)
                {
                    var userKey = this.runTask.UserKey;
                    var signal = new StiReportSignals.ExportComplete
                    {
                        OwnerUserKey = this.runTask.UserKey,
                        TaskKey = this.runTask.Key,
                        ResultSuccess = this.runTask.ResultSuccess,
                        ResultNotice = this.runTask.ResultNotice
                    };
                    StiSignalWorker.SendToUser(userKey, signal);
                }
                else
                {
                    var userKey = this.runTask.UserKey;
                    var signal = new StiReportSignals.RunComplete
                    {
                        OwnerUserKey = this.runTask.UserKey,
                        TaskKey = this.runTask.Key,
                        ResultSuccess = this.runTask.ResultSuccess,
                        ResultNotice = this.runTask.ResultNotice
                    };
                    StiSignalWorker.SendToUser(userKey, signal);
                }
            }

            /// <summary>
            /// Logs success under the template name and returns a fine result.
            /// </summary>
            private StiTaskResult MakeFine(string reportTemplateName)
            {
                StiLog.Reports.WriteInformation("Reports.[{0}].Run..ok", reportTemplateName);

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Logs the error with the template name and the notice, then returns a wrong result
            /// carrying the same notice.
            /// </summary>
            private StiTaskResult MakeWrong(string reportTemplateName, StiNotice message)
            {
                StiLog.Reports.WriteError("Reports.[{0}].Run..error..{1}", reportTemplateName, message);

                return StiTaskResult.MakeWrong(message);
            }

            /// <summary>
            /// Wrong result with a fixed text, returned by every stop check.
            /// </summary>
            private StiTaskResult MakeWrongReportIsStopped()
            {
                return StiTaskResult.MakeWrong("Report is stopped");
            }

            private StiTaskResult MakeWrong(StiNotice message)
            {
                return StiTaskResult.MakeWrong(message);
            }

            /// <summary>
            /// Hooks ReportRendering while rendering, fills the parameters, then renders through
            /// the report worker, passing this instance, the sub-report flag and the group key. The
            /// handler is removed even if rendering throws.
            /// </summary>
            private void RenderReport(string snapshotKey)
            {
                try
                {
                    this.report.Rendering += ReportRendering;

                    FillReportParameters();

                    var run = new StiReportWorker.Run(this.report, snapshotKey, this.workspaceKey);
                    run.RunReport(this, this.isSubReport, this.reportGroupKey);
                }
                finally
                {
                    report.Rendering -= ReportRendering;
                }
            }

            /// <summary>
            /// Fills the report parameters.
            /// </summary>

            public void FillReportParameters()
            {
                // Copies the task's parameters into the report. A parameter that matches a
                // dictionary variable is converted to the variable's type. A string value for a
                // non-string variable goes through the string converter first and falls back to
                // ChangeType. A name with no variable is set as given. Example: an int variable
                // with the value "42" is set through ConvertStringToValue. A failing parameter is
                // logged, and the remaining ones still apply.
                if (this.runTask.Parameters == null)
                    return;

                foreach (var reportParameter in this.runTask.Parameters)
                {
                    try
                    {
                        // The server parameter table is created on demand, and each name is
                        // recorded in it before the blank-name check.
                        if (report.ServerParameters == null)
                            report.ServerParameters = new Hashtable();

                        report.ServerParameters[reportParameter.Name] = reportParameter.Name;

                        if (String.IsNullOrWhiteSpace(reportParameter.Name))
                            continue;

                        var variable = report.Dictionary.Variables[reportParameter.Name];
                        if (variable != null)
                        {
                            // Hack for sending to the report data source in DateTime format
                            if (variable.Type != typeof(string) && reportParameter.Value is string)
                            {
                                try
                                {
                                    report[reportParameter.Name] = StiTypeValueConverter.ConvertStringToValue(variable.Type, reportParameter.Value as string);
                                }
                                catch
                                {
                                    report[reportParameter.Name] = StiConvert.ChangeType(reportParameter.Value, variable.Type);
                                }
                            }
                            else
                            {
                                report[reportParameter.Name] = StiConvert.ChangeType(reportParameter.Value, variable.Type);
                            }
                        }
                        else
                        {
                            report[reportParameter.Name] = reportParameter.Value;
                        }
                    }
                    catch (Exception e)
                    {
                        StiLog.Reports.WriteError(e);
                    }
                }
            }

            /// <summary>
            /// Disables all the dialog forms in the report.
            /// </summary>

            internal static void DisableAllDialogFormsInReport(StiReport report)
            {
                // Each template page that is a dialog form is made invisible and disabled; other
                // pages are left as they are.
                foreach (var page in report.Pages)
                {
                    var form = page as StiForm;
                    if (form != null)
                    {
                        form.Visible = false;
                        form.Enabled = false;
                    }
                }
            }

            /// <summary>
            /// Clears the report's variables, then serializes the document, packed when
            /// AllowPacking is on.
            /// </summary>
            private byte[] CreateResultSnapshot()
            {
                if (report.Variables != null)
                    report.Variables.Clear();

                if (StiServerConfig.System.AllowPacking == false)
                    return this.report.SaveDocumentToByteArray();

                return this.report.SavePackedDocumentToByteArray();
            }

            /// <summary>
            /// -1 until rendering reports pages. After that it holds the current rendered, exported
            /// or stored page position, depending on the phase.
            /// </summary>
            [NonSerialized]
            internal int pageIndex = -1;
            /// <summary>
            /// -1 until rendering reports pages, then the rendered page count sent with
            /// RunProgress.
            /// </summary>
            [NonSerialized]
            internal int totalPageCount = -1;

            /// <summary>
            /// Current phase. It starts as Data, the enum's first value, and selects the overall
            /// slice in GetProgressValue.
            /// </summary>
            [NonSerialized]
            internal ProgressType progressType;
            /// <summary>
            /// Set only for nested runs created by GetSubReport.
            /// </summary>
            [NonSerialized]
            internal bool isSubReport;

            /// <summary>
            /// Set from the stop semaphore; rendering, export, pagination and data loading each
            /// check it.
            /// </summary>
            [NonSerialized]
            internal bool isReportStopped;

            /// <summary>
            /// Ends the progress loop started in Do.
            /// </summary>
            [NonSerialized]
            internal bool isStopped;

            /// <summary>
            /// Fraction from 0 to 1 within the current phase. The working thread writes it,
            /// ShowProgress nudges it during data loading, and the loop reads it.
            /// </summary>
            [NonSerialized]
            internal float progressValue;

            /// <summary>
            /// Last reported overall progress, rounded to two places; it never decreases.
            /// </summary>
            [NonSerialized]
            internal decimal progress;

            /// <summary>
            /// Group key generated in Do, used for page blocks and the manifest.
            /// </summary>
            [NonSerialized]
            internal string reportGroupKey;

            /// <summary>
            /// True when the target is a file item and the rendered report is exported into it.
            /// </summary>
            [NonSerialized]
            internal bool runAndExport;

            /// <summary>
            /// The report being rendered; disposed when RunInternal ends.
            /// </summary>
            [NonSerialized]
            internal StiReport report;

            /// <summary>
            /// Page size ranges collected during rendering and handed to the next RunProgress
            /// signal, which replaces the list.
            /// </summary>
            [NonSerialized]
            internal List<StiReportPageMetricRange> reportPageMetrics = new List<StiReportPageMetricRange>();

            /// <summary>
            /// Serialized pages keyed by page index, waiting to be published. They are filled on
            /// the rendering thread, drained by the loop, and accessed under this object's lock.
            /// </summary>
            [NonSerialized]
            Hashtable responses = new Hashtable();

            /// <summary>
            /// Page indexes the client asked for that are not yet available; the loop adds them and
            /// the rendering thread serves them.
            /// </summary>
            [NonSerialized]
            List<int> requestPageIndexes = new List<int>();

            /// <summary>
            /// Marks that page 0 has been queued for the client in this run; the next field does
            /// the same for page 1.
            /// </summary>
            [NonSerialized]
            bool firstPageProcessing;

            [NonSerialized]
            bool secondPageProcessing;

            /// <summary>
            /// Called repeatedly during rendering. Updates the progress fraction, passes a stop on
            /// to the report, and records the current page count. It adds the size of the last
            /// rendered page to the metric ranges and serves pending page requests.
            /// </summary>
            private void ReportRendering(object sender, EventArgs e)
            {
                this.progressValue = this.report.ProgressOfRendering / 100f;

                if (this.isReportStopped)
                    this.report.IsStopped = true;

                this.pageIndex = this.totalPageCount = this.report.RenderedPages.Count;

                lock (this.reportPageMetrics)
                {
                    if (this.report.RenderedPages.Count > 0)
                    {
                        // Size of the most recently rendered page, converted to hundredths of inch
                        // when the report uses another unit.
                        var lastMetric = GetPageMetricRange(this.report.RenderedPages[this.pageIndex - 1]);
                        if (this.report.ReportUnit != StiReportUnitType.HundredthsOfInch)
                            lastMetric.ConvertToHInches(this.report.Unit);

                        lastMetric.EndIndex = lastMetric.StartIndex = this.pageIndex - 1;

                        var prevMetric = this.reportPageMetrics.Count > 0
                            ? this.reportPageMetrics[this.reportPageMetrics.Count - 1]
                            : null;

                        // A page with the same width and height as the last range extends that
                        // range's end; a different size starts a new range.
                        if (prevMetric == null || !prevMetric.IsWidthHeightSame(lastMetric))
                            this.reportPageMetrics.Add(lastMetric);
                        else
                            prevMetric.EndIndex++;
                    }
                }

                this.ProcessHotPageRequestsInProgress();
            }

            /// <summary>
            /// Same pass arithmetic as Export.ReportExporting; its fraction lands in the 0.6–1.0
            /// slice through the Exporting phase.
            /// </summary>
            private void ReportExporting(object sender, StiExportingEventArgs e)
            {
                float operationProgress = 1f / (float)e.MaximumPass;
                float passProgress = operationProgress * (float)(e.CurrentPass - 1);

                this.progressValue = passProgress + (float)e.Value / (float)e.Maximum * operationProgress;

                this.pageIndex = e.Value;

                // Emulate task sotpping by user
                if (this.isReportStopped && sender is StiExportService)
                    ((StiExportService)sender).IsStopped = true;
            }

            #region EnablePaginationForSnapshot

            /// <summary>
            /// Runs on the progress loop. Fetches the client's page requests for this task and
            /// queues each index above 1 that is below the rendered page count. Every fetched
            /// request is deleted, queued or not; pages 0 and 1 are covered by the early first-page
            /// path.
            /// </summary>
            private void ProcessHotPageRequests()
            {
                var requests = StiReportHotPageRequests.Table.FetchAll(this.runTask.Key);
                if (requests == null)
                    return;

                foreach (var request in requests)
                {
                    if (request.PageIndex > 1 && request.PageIndex < this.report.RenderedPages.Count)
                    {
                        lock (this.requestPageIndexes)
                        {
                            this.requestPageIndexes.Add(request.PageIndex);
                        }
                    }

                    // We have processed the request
                    StiReportHotPageRequests.Table.Delete(request.Key);
                }
            }

            /// <summary>
            /// Runs on the progress loop. Takes and clears the pending pages under lock, publishes
            /// them to the hot page hub in index order, and sends FirstPageReady to the user when
            /// page 0 is among them.
            /// </summary>
            private void ProcessHotPageResponses()
            {
                List<int> indexes;
                List<byte[]> pages;

                lock (this.responses)
                {
                    indexes = this.responses.Keys.Cast<int>().OrderBy(k => k).ToList();
                    // Pages are read in the same sorted order as the indexes, so the two lists
                    // line up by position.
                    pages = indexes.Select(i => this.responses[i] as byte[]).ToList();

                    this.responses.Clear();
                }

                int index = 0;
                foreach (int pageIndex in indexes)
                {
                    StiReportHotPages.Hub.Create(this.runTask.Key, pageIndex, pages[index++]);

                    if (pageIndex == 0)
                    {
                        var userKey = this.runTask.UserKey;
                        var signal = new StiReportSignals.FirstPageReady
                        {
                            OwnerUserKey = this.runTask.UserKey,
                            ReportSnapshotItemKey = this.runTask.ReportSnapshotItemKey,
                            TaskKey = this.runTask.Key
                        };
                        StiSignalWorker.SendToUser(userKey, signal);
                    }
                }
            }

            /// <summary>
            /// Runs on the thread producing pages, both in rendering events and in the pagination
            /// loops. A page is serialized only when a later page already exists and the page has
            /// components.
            /// </summary>
            private void ProcessHotPageRequestsInProgress()
            {
                if (this.AllowFirstPage)
                {
                    // Page 0 is sent once two pages exist and page 1 once three exist, each at
                    // most once per run.
                    if (!this.firstPageProcessing && this.report.RenderedPages.Count > 1 && this.report.RenderedPages[0].Components.Count > 0)
                    {
                        this.firstPageProcessing = true;

                        lock (this.responses)
                        {
                            this.responses[0] = this.GetReportPage(0);
                        }
                    }

                    if (!this.secondPageProcessing && this.report.RenderedPages.Count > 2 && this.report.RenderedPages[1].Components.Count > 0)
                    {
                        this.secondPageProcessing = true;

                        lock (this.responses)
                        {
                            this.responses[1] = this.GetReportPage(1);
                        }
                    }
                }

                lock (this.requestPageIndexes)
                {
                    // The index advances only when an entry stays. A served entry is removed in
                    // place, so the next one slides into the same position. Example: with [5, 9]
                    // pending and only page 5 ready, [9] is left.
                    for (int index = 0; index < this.requestPageIndexes.Count;)
                    {
                        var pageIndex = this.requestPageIndexes[index];
                        // Requires a following page, so a request for the last rendered page
                        // waits.
                        if (pageIndex < this.report.RenderedPages.Count - 1 && this.report.RenderedPages[pageIndex].Components.Count > 0)
                        {
                            lock (this.responses)
                            {
                                this.responses[pageIndex] = this.GetReportPage(pageIndex);
                            }

                            this.requestPageIndexes.RemoveAt(index);
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
            }

            /// <summary>
            /// Stores per-page size and margin metrics under the snapshot version key. A page that
            /// Equals the previous metric increases that metric's PageCount instead of adding a new
            /// entry.
            /// </summary>
            private void SaveSnapshotMetrics(StiItemVersion itemVersion)
            {
                var metric = new StiReportMetric { Key = itemVersion.Key };
                foreach (StiPage page in this.report.RenderedPages)
                {
                    var current = metric.PageMetrics.Count == 0 ? null : metric.PageMetrics[metric.PageMetrics.Count - 1];
                    if (current != null && current.Equals(page))
                    {
                        current.PageCount++;
                    }
                    else
                    {
                        metric.PageMetrics.Add(GetPageMetric(page));
                    }
                }

                StiReportMetrics.Resource.SaveReportMetric(itemVersion.Key, metric);
            }

            /// <summary>
            /// Metric for one page with PageCount 1; the bookmark value is stored as its string
            /// form, or null.
            /// </summary>
            private static StiReportPageMetric GetPageMetric(StiPage page)
            {
                return new StiReportPageMetric
                {
                    PageCount = 1,
                    PageWidth = page.PageWidth,
                    PageHeight = page.PageHeight,
                    MarginLeft = page.Margins.Left,
                    MarginRight = page.Margins.Right,
                    MarginTop = page.Margins.Top,
                    MarginBottom = page.Margins.Bottom,
                    SegmentPerWidth = page.SegmentPerWidth,
                    SegmentPerHeight = page.SegmentPerHeight,
                    Guid = page.Guid,
                    Bookmark = page.BookmarkValue != null ? page.BookmarkValue.ToString() : null
                };
            }

            /// <summary>
            /// Only width and height are copied; the start and end indexes are set by
            /// ReportRendering.
            /// </summary>
            private static StiReportPageMetricRange GetPageMetricRange(StiPage page)
            {
                return new StiReportPageMetricRange
                {
                    Width = page.PageWidth,
                    Height = page.PageHeight
                };
            }

            /// <summary>
            /// Pagination is used for 1) shorten time of the first page rendering 2) reducing of the memory usage
            /// </summary>
            private void EnablePaginationForSnapshotAsIteration(string snapshotKey, StiReport report, StiReportTemplateItem reportTemplateItem)
            {
                // Serializes each rendered page with one shared serializer and stores it as an
                // iteration keyed by snapshot item and page index, serving hot page requests
                // between pages. A stop sets the report's IsStopped and returns early; the
                // caller's stop check then deletes what was stored.
                StiLog.Reports.WriteInformation("Reports.[{0}].Pagination.As.Iteration", reportTemplateItem.Name);

                var sr = new StiSerializing(new StiReportObjectStringConverter());

                this.pageIndex = 0;
                foreach (StiPage page in report.RenderedPages)
                {
                    float operationProgress = (float)this.pageIndex / (float)report.RenderedPages.Count;

                    var bytes = StiReportPageHelper.Save(sr, page);

                    StiReportPageIterationExt.InsertContent(this.workspaceKey, snapshotKey, this.pageIndex, bytes);

                    this.ProcessHotPageRequestsInProgress();

                    // Progress only moves forward here: the page fraction is scaled by 0.01 and
                    // compared with the current value.
                    this.progressValue = Math.Max(operationProgress * 0.01f, this.progressValue);

                    if (this.isReportStopped)
                    {
                        report.IsStopped = true;
                        return;
                    }

                    this.pageIndex++;
                }
            }

            /// <summary>
            /// Pagination is used for 1) shorten time of the first page rendering 2) reducing of the memory usage
            /// </summary>
            private void EnablePaginationForSnapshotAsBlocks(StiReport report, StiReportTemplateItem reportTemplateItem)
            {
                // Works in two phases. First, pages are serialized in order into in-memory blocks.
                // Then the blocks are saved in parallel, each as a block record under the run's
                // group key plus the block's bytes. A stop in either phase sets the report's
                // IsStopped and returns.
                StiLog.Reports.WriteInformation("Reports.[{0}].Pagination.As.Iteration", reportTemplateItem.Name);

                var binaryBlocks = new List<BinaryBlockDescription>();

                var sr = new StiSerializing(new StiReportObjectStringConverter());

                int countInBlock = 0;
                var guid = StiKeyHelper.GenerateKey();
                int startPageIndex = 0;
                var stream = new MemoryStream();
                // Byte length of each serialized page in the current block, in order; saved
                // comma-joined with the block, for example "1200,980,1500" for three pages.
                var sizes = new List<int>();

                this.pageIndex = 0;
                foreach (StiPage page in report.RenderedPages)
                {
                    this.ProcessHotPageRequestsInProgress();

                    // Phase one covers 0.5–0.8 of the phase fraction. Example: page 50 of 100
                    // gives 0.5 × 0.3 + 0.5 = 0.65, which the Pagination slice turns into 0.8 +
                    // 0.65 × 0.2 = 0.93 overall.
                    this.progressValue = ((float)this.pageIndex / (float)report.RenderedPages.Count) * 0.3f + 0.5f;

                    if (this.isReportStopped)
                    {
                        report.IsStopped = true;
                        return;
                    }

                    var bytes = StiReportPageHelper.Save(sr, page);

                    stream.Write(bytes, 0, bytes.Length);
                    sizes.Add(bytes.Length);

                    countInBlock++;

                    // A block is closed when its stream passes BlockSize bytes, at the last page,
                    // or when countInBlock equals PagesInOneBlock. Its start and end page indexes
                    // are inclusive.
                    if (stream.Length > StiServerConfig.Reports.ReportBlocks.BlockSize ||
                        this.pageIndex == report.RenderedPages.Count - 1 ||
                        countInBlock == StiServerConfig.Reports.ReportBlocks.PagesInOneBlock)
                    {
                        lock (binaryBlocks)
                        {
                            binaryBlocks.Add(new BinaryBlockDescription
                            {
                                Key = guid,
                                Stream = stream,
                                StartPageIndex = startPageIndex,
                                EndPageIndex = this.pageIndex,
                                Sizes = sizes
                            });
                            // A new key, stream and size list start the next block, which begins
                            // at the following page.
                            guid = StiKeyHelper.GenerateKey();
                            stream = new MemoryStream();
                            startPageIndex = this.pageIndex + 1;
                            sizes = new List<int>();
                        }
                    }

                    this.pageIndex++;
                }

                // Reused in phase two as a count of saved blocks for progress; it is incremented
                // under the list lock because the saves run in parallel.
                this.pageIndex = 0;

                Parallel.ForEach(binaryBlocks, block =>
                {
                    this.ProcessHotPageRequestsInProgress();

                    // Phase two covers 0.8–0.995 of the phase fraction.
                    this.progressValue = ((float)this.pageIndex / (float)binaryBlocks.Count) * 0.195f + 0.8f;

                    if (this.isReportStopped)
                    {
                        report.IsStopped = true;
                        // Returning from the lambda skips only this block; blocks that are already
                        // running continue.
                        return;
                    }

                    // The record keeps the group key, the block key, the page range and the page
                    // sizes. The bytes are saved separately under the block key, and then the
                    // stream is released.
                    StiReportPageBlocks.Table.Create(
                        new StiReportPageBlock()
                        {
                            GroupKey = this.reportGroupKey,
                            BlockKey = block.Key,
                            StartPageIndex = block.StartPageIndex,
                            EndPageIndex = block.EndPageIndex,
                            Sizes = string.Join(",", block.Sizes)
                        });

                    block.Stream.Flush();
                    StiReportPageBlocks.Resource.Save(block.Key, block.Stream.ToArray());
                    block.Stream.Dispose();
                    block.Stream = null;

                    lock (binaryBlocks)
                    {
                        this.pageIndex++;
                    }
                });

                StiLog.Reports.WriteInformation("Stop.Pagination.As.Block");
            }

            /// <summary>
            /// One block built in phase one: its key, inclusive page range, per-page byte sizes and
            /// the serialized page bytes.
            /// </summary>
            public class BinaryBlockDescription
            {
                public string Key;
                public int StartPageIndex;
                public int EndPageIndex;
                public List<int> Sizes = new List<int>();
                public MemoryStream Stream = new MemoryStream();
            }

            #endregion

            #region Progress

            /// <summary>
            /// Phases of a run; GetProgressValue gives each one its slice of overall progress.
            /// </summary>
            public enum ProgressType
            {
                Data,
                Rendering,
                RenderingBeforeExporting,
                Exporting,
                Pagination
            }

            /// <summary>
            /// One tick of the progress loop; it does nothing until RunInternal has set the task. A
            /// stop semaphore marks the task stopped and sets isReportStopped. During Data, the
            /// fraction is nudged up each tick. It is then mapped to its phase slice and the task
            /// range, rounded, and kept from moving back before the signals are built.
            /// </summary>
            private void ShowProgress()
            {
                if (this.runTask == null)
                    return;

                var semaphore = StiSemaphores.Table.Get(this.runTask.Key);
                if (semaphore is StiStopSemaphore)
                {
                    // For stoping task by user
                    StiTaskManifestExt.MakeStopped(this.runTask.Key);
                    this.isReportStopped = true;
                    return;
                }

                if (this.progressType == ProgressType.Data)
                {
                    // Nudges during Data: +0.001 per tick below 0.1, +0.0005 below 0.2, nothing
                    // above. Example: starting from 0, it takes 100 ticks to reach 0.1 and about
                    // 200 more to reach 0.2.
                    if (this.progressValue < 0.1f)
                        this.progressValue += 0.001f;
                    else if (this.progressValue < 0.2f)
                        this.progressValue += 0.0005f;
                }

                // Phase slice first, then the task range. Example: Rendering at 0.5 gives 0.2 +
                // 0.5 × 0.6 = 0.5, and with Minimum 0 and Maximum 0.5 that becomes 0.25.
                var newProgress = Math.Round(this.ApplyMinMaxRangeToProgress(this.GetProgressValue()), 2);
                this.progress = Math.Max(newProgress, this.progress);

                this.RenewLockTime();

                this.runTask.MakeRunning((float)this.progress);

                // Create and fill notifications list before sending
                var notifications = new List<StiSignal>();

                // Update task progres as notification progress
                if (this.runTask.AllowNotifications && !this.runTask.NotificationKey.IsEmptyKey())
                {
                    var notification = StiNotifications.Table.Get(this.runTask.NotificationKey);
                    if (notification != null)
                    {
                        var notificationProgress = notification.Progress;
                        notification.Progress = (float)this.progress;
                        if (notificationProgress == null || (decimal)notificationProgress.Value < this.progress)
                        {
                            StiNotifications.Table.Save(notification);
                        }

                        if (notification.Visible)
                        {
                            // Send updated notification to client
                            notifications.Add(new StiNotificationSignals.Update()
                            {
                                OwnerUserKey = this.runTask.UserKey,
                                Notifications = notification.ToNotifications()
                            });
                        }
                    }
                }

                if (this.runTask.AllowSignals)
                {
                    // The collected ranges are taken and the list is replaced under lock, so each
                    // RunProgress carries only the ranges gathered since the previous signal.
                    List<StiReportPageMetricRange> metrics = null;
                    lock (this.reportPageMetrics)
                    {
                        metrics = this.reportPageMetrics.ToList();
                        this.reportPageMetrics = new List<StiReportPageMetricRange>();
                    }

                    // During export the client gets ExportProgress; in every other phase it gets
                    // RunProgress with the page count and the metrics.
                    if (this.progressType == ProgressType.Exporting)
                    {
                        notifications.Add(new StiReportSignals.ExportProgress
                        {
                            OwnerUserKey = this.runTask.UserKey,
                            Progress = (float)Math.Round(this.progress, 2),
                            PageIndex = this.pageIndex,
                            TaskKey = this.runTask.Key
                        });

                    }
                    else
                    {
                        notifications.Add(new StiReportSignals.RunProgress
                        {
                            OwnerUserKey = this.runTask.UserKey,
                            Progress = (float)Math.Round(this.progress, 2),
                            PageIndex = this.pageIndex,
                            TotalPageCount = this.totalPageCount,
                            TaskKey = this.runTask.Key,
                            Metrics = metrics
                        });
                    }
                }

                // Update task progress as scheduler progress
                if (this.runTask.AllowSchedulerSignals)
                {
                    notifications.Add(new StiSchedulerSignals.RunProgress
                    {
                        OwnerUserKey = this.runTask.UserKey,
                        Progress = (float)Math.Round(this.progress, 2),
                        TaskKey = this.runTask.Key
                    });
                }

                if (notifications.Count > 0)
                {
                    // Send notifications to client
                    StiSignalWorker.SendToUser(this.runTask.UserKey, notifications);
                }
            }

            /// <summary>
            /// Slices: Data 0–0.2, Rendering 0.2–0.8, RenderingBeforeExporting 0.2–0.6, Exporting
            /// 0.6–1.0, Pagination 0.8–1.0. An unknown phase throws.
            /// </summary>
            private decimal GetProgressValue()
            {
                switch (this.progressType)
                {
                    case ProgressType.Data:
                        return (decimal)this.progressValue * 0.2m;

                    case ProgressType.Rendering:
                        return 0.2m + (decimal)this.progressValue * 0.6m;

                    case ProgressType.RenderingBeforeExporting:
                        return 0.2m + (decimal)this.progressValue * 0.4m;

                    case ProgressType.Exporting:
                        return 0.6m + (decimal)this.progressValue * 0.4m;

                    case ProgressType.Pagination:
                        return 0.8m + (decimal)this.progressValue * 0.2m;

                    default:
                        throw new StiNotSupportedException(this.progressType.ToString());
                }
            }

            /// <summary>
            /// Callback for data registration: stores the data fraction and returns whether a stop
            /// was requested.
            /// </summary>
            private bool ShowDataProgress(float progressValue)
            {
                this.progressValue = progressValue;

                return this.isReportStopped;
            }

            /// <summary>
            /// Same renewal rule as in Export: the first call records the time, and later calls
            /// renew the owner task's lock once QueueMessageRenewalTime has passed.
            /// </summary>
            private void RenewLockTime()
            {
                if (this.runTask != null)
                {
                    if (this.latestRenewLockTime == null)
                    {
                        this.latestRenewLockTime = DateTime.UtcNow;
                    }
                    else if ((DateTime.UtcNow - (DateTime)this.latestRenewLockTime).TotalMilliseconds > StiServerConfig.Storage.QueueMessageRenewalTime.TotalMilliseconds)
                    {
                        StiTasks.Queue.RenewLock(this.runTask.GetOwnerTask());
                        this.latestRenewLockTime = DateTime.UtcNow;
                    }
                }
            }

            /// <summary>
            /// Decimal form of the min/max mapping; unset bounds default to 0 and 1.
            /// </summary>
            private decimal ApplyMinMaxRangeToProgress(decimal progress)
            {
                var minimum = (decimal)(this.runTask.Minimum ?? 0);
                var maximum = (decimal)(this.runTask.Maximum ?? 1);

                return minimum + (maximum - minimum) * progress;
            }
            #endregion

            /// <summary>
            /// Runs synchronously in test mode and on a background task otherwise; the catch covers
            /// the synchronous path and starting the task.
            /// </summary>
            private void SaveThumbnail()
            {
                try
                {
                    if (StiTestMode.IsEnabled)
                    {
                        SaveThumbnailInternal();
                    }
                    else
                    {
                        Task.Run(() => SaveThumbnailInternal());
                    }
                }
                catch (Exception exception)
                {
                    StiLog.WriteException(exception);
                }
            }

            /// <summary>
            /// Holds the lock on the rendered page collection while it takes the first page,
            /// serializes it and renders two thumbnails; does nothing when there are no pages.
            /// </summary>
            private void SaveThumbnailInternal()
            {
                lock (this.report.RenderedPages)
                {
                    var page = this.report.RenderedPages.ToList().FirstOrDefault();
                    if (page == null)
                        return;

                    this.report.RenderedPages.GetPage(page);

                    byte[] pageBytes = StiReportPageHelper.Save(page, false);

                    byte[] thumbnailSmall = page.GetThumbnailAsBytes(201);
                    byte[] thumbnailVeryBig = page.GetThumbnailAsBytes(1000);

                    // Save report snapshot item thumbnails
                    StiReportBigThumbnails.Resource.Save(this.runTask.ReportSnapshotItemKey, pageBytes);
                    // Each image is stored under both the snapshot key and the template key, so
                    // the template's images are replaced by every run that reaches this step.
                    StiReportBigThumbnails.Resource.Save(this.runTask.ReportTemplateItemKey, pageBytes);

                    StiReportSmallThumbnails.Resource.Save(this.runTask.ReportSnapshotItemKey, thumbnailSmall);
                    StiReportSmallThumbnails.Resource.Save(this.runTask.ReportTemplateItemKey, thumbnailSmall);

                    StiReportVeryBigThumbnails.Resource.Save(this.runTask.ReportSnapshotItemKey, thumbnailVeryBig);
                    StiReportVeryBigThumbnails.Resource.Save(this.runTask.ReportTemplateItemKey, thumbnailVeryBig);
                }
            }
        }

        #endregion

        #region StiMailing

        /// <summary>
        /// Sends one email per row of a data table. The email can carry a report rendered with
        /// row-specific parameters, or a stored file. Attachments are copied elsewhere when asked,
        /// and a statistics report of the outcome is saved. Progress and stop handling use the same
        /// loop as Export.
        /// </summary>
        [Serializable]
        internal class Mailing
        {
            /// <summary>
            /// The mailing task, assigned at the start of RunInternal.
            /// </summary>
            [NonSerialized]
            StiReportTasks.RunMailing mailingTask;

            /// <summary>
            /// Completion signals need a non-empty user key and AllowSignals.
            /// </summary>
            private bool AllowSignal
            {
                get
                {
                    return StiKeyHelper.IsEmptyKey(this.mailingTask.UserKey) == false && this.mailingTask.AllowSignals;
                }
            }

            [NonSerialized]
            DateTime? latestRenewLockTime;

            /// <summary>
            /// Ends the progress loop; ShowProgress also sets it when a stop semaphore is found.
            /// </summary>
            [NonSerialized]
            internal bool isStopped;

            /// <summary>
            /// Fraction of rows reached, set for each row as index/rows.
            /// </summary>
            [NonSerialized]
            internal float progressValue;

            /// <summary>
            /// Last reported progress after the task range, rounded; it never decreases.
            /// </summary>
            [NonSerialized]
            internal decimal progress;

            /// <summary>
            /// Same structure as Export.Do; the task is taken from the context as a mailing task.
            /// </summary>
            internal StiTaskResult Do(StiTaskContext context)
            {
                var task = context.Task as StiReportTasks.RunMailing;
                StiTaskResult result = null;

                Boolean isProgressWorking;
                try
                {
                    isProgressWorking = true;

                    Task.Run(() =>
                    {
                        while (true)
                        {
                            if (this.isStopped)
                                break;

                            Task.Delay(StiServerConfig.Reports.InvokeMailingProgressEachTime).Wait();
                            this.ShowProgress();
                        }

                        isProgressWorking = false;
                    });

                    result = this.RunInternal(context);
                    this.isStopped = true;

                    while (isProgressWorking)
                    {
                        Task.Delay(100).Wait();
                    }

                    task.ResultSuccess = result.ResultSuccess;
                    task.ResultNotice = result.ResultNotice;
                }
                catch (Exception e)
                {
                    task.MakeWrong(e);
                }
                finally
                {
                    this.isStopped = true;
                }

                this.SignalMailingCompleteSignal();

                return result;
            }

            /// <summary>
            /// Validates the mailing item and its data source, and prepares the attachment report
            /// once. It then loops over the table rows: build tokens, render the attachment if
            /// needed, copy it if asked, send the email, and record a result row. An exception in
            /// one row is logged and the loop moves on. The method returns fine unless validation,
            /// the data lookup or data registration fails.
            /// </summary>
            internal StiTaskResult RunInternal(StiTaskContext context)
            {
                var task = context.Task as StiReportTasks.RunMailing;
                this.mailingTask = task;

                if (task.MailingItemKey.IsEmptyKey())
                    return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("MailingItemKey"));

                var mailingItem = StiItems.Table.Get(task.MailingItemKey);
                if (mailingItem == null)
                    return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("MailingItem"));

                var mailing = mailingItem as StiMailingItem;
                if (mailing == null)
                    return StiTaskResult.MakeWrong(StiNotice.SpecifiedItemIsNot("MailingItem"));

                if (mailing.DataItemKey.IsEmptyKey())
                    return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("DataItemKey"));

                var dataSourceItem = StiItems.Table.Get(mailing.DataItemKey);
                if (dataSourceItem == null)
                    return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("DataSourceItem"));

                // Email is sent only when recipients, subject and body are all non-blank;
                // otherwise rows are still processed and recorded with an OK send result.
                var needSendEmail = (mailing.MessageTo.IsNullOrWhiteSpace() == false &&
                    string.IsNullOrWhiteSpace(mailing.MessageSubject) == false &&
                    string.IsNullOrWhiteSpace(mailing.MessageBody) == false);

                // Only a report template or a file item can be attached, and any other item is
                // ignored. A file item is attached as stored, while a template is rendered.
                var itemForAttach = mailing.MessageAttachmentItemKey.IsKey() ? StiItems.Table.Get(mailing.MessageAttachmentItemKey) : null;
                if (!(itemForAttach is StiReportTemplateItem) && !(itemForAttach is StiFileItem))
                    itemForAttach = null;

                var reportItemForAttach = itemForAttach as StiReportTemplateItem;

                var table = StiDataWorker.Worker.GetDataTable(mailing.DataItemKey, mailing.DataTableName);
                if (table == null)
                    return StiTaskResult.MakeWrong("Data not found!");

                StiReport reportForAttach = null;

                if (reportItemForAttach != null)
                {
                    // The attachment report is loaded, stripped of dialog forms, compiled and
                    // given data once, then reused for every row.
                    reportForAttach = StiReportInAppDomain.Run.LoadReport(reportItemForAttach);

                    StiReportInAppDomain.Run.DisableAllDialogFormsInReport(reportForAttach);

                    reportForAttach = StiReportInAppDomain.Run.CompileReport(reportForAttach, reportItemForAttach);

                    var registerResult = StiDataWorker.Report.RegisterData(reportForAttach, reportItemForAttach.AttachedItems,
                        task.UserKey, null, true);

                    if (registerResult.ResultSuccess == false)
                        return registerResult;
                }

                // The task's range becomes one progress range, and operationProgress is each row's
                // share of it. Example: range 0–1 with 4 rows gives 0.25 per row.
                var progressRange = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 1f).FirstOrDefault();
                var operationProgress = (progressRange.Maximum - progressRange.Minimum) / table.Rows.Count;

                // Destination for copies, used only when AlsoCopyTo is on and a key is set.
                var attachmentItem = mailing.AlsoCopyTo && mailing.AlsoCopyToItemKey.IsKey() ? StiItems.Table.Get(mailing.AlsoCopyToItemKey) : null;

                List<StiMailingsResult> dataStats = new List<StiMailingsResult>();
                
                // Lower bound of the current row's progress share, used for the copy's range.
                var progress = task.Minimum.GetValueOrDefault();
                // Row numbers start at 1 and also feed the INDEX token.
                var index = 1; 
                var rows = table.Rows.Count;
                StiItem attachmentTempItem = null;
                StiTaskResult reportResult = null;
                // Becomes true after a render with no parameters. From then on the same attachment
                // item is reused for every row without rendering again, and it is deleted only
                // after the loop.
                var isSnapshotReset = false;

                foreach (DataRow row in table.Rows)
                {
                    try
                    {
                        var tokens = this.GetTokens(row, index, rows);

                        var sender = needSendEmail ? StiEmailSender.GetByUserKey(task.UserKey) : null;
                        var emailTo = needSendEmail ? ApplyTokens(mailing.MessageTo, tokens) : null;
                        var emailSubject = needSendEmail ? ApplyTokens(mailing.MessageSubject, tokens) : null;
                        var emailBody = needSendEmail ? ApplyTokens(mailing.MessageBody, tokens) : null;

                        // Example: row 3 of 10 gives 0.3 before the task range is applied.
                        this.progressValue = (float)index / (float)rows;

                        if (!isSnapshotReset && reportItemForAttach != null)
                        {
                            // The attachment name comes from the templated name, or the template's
                            // name when that is blank.
                            var attachmentTempName = ApplyTokens(mailing.MessageAttachmentName, tokens);
                            if (string.IsNullOrWhiteSpace(attachmentTempName))
                                attachmentTempName = reportItemForAttach.Name;

                            // A snapshot item when the attachment type is a report document,
                            // otherwise a file item of that type; both are hidden and placed under
                            // the template's key.
                            attachmentTempItem = mailing.MessageAttachmentType == StiFileType.StiReport ?
                                this.CreateReportSnapshotItem(reportItemForAttach.WorkspaceKey, reportItemForAttach.Key, attachmentTempName) :
                                CreateFileItem(reportItemForAttach.WorkspaceKey, reportItemForAttach.Key, attachmentTempName, mailing.MessageAttachmentType);

                            var parameters = this.GetParameters(reportForAttach, mailing, tokens);

                            reportResult = RenderReport(reportForAttach, parameters, mailing, attachmentTempItem);

                            if (attachmentItem != null)
                            {
                                var name = ApplyTokens(mailing.AlsoCopyToItemName, tokens);
                                if (string.IsNullOrWhiteSpace(name))
                                    name = $"{mailing.Name}-{DateTime.UtcNow}-{reportItemForAttach.Name}-{index}";

                                // The copy gets the second half of this row's progress share, from
                                // progress plus half a step to progress plus a full step.
                                this.TransferItem(context, attachmentTempItem, attachmentItem, name,
                                    new StiProgressRange { Minimum = progress + operationProgress * 0.5f, Maximum = progress + operationProgress });
                            }

                            if (parameters == null || parameters.Count == 0)
                                isSnapshotReset = true;
                        }

                        StiTaskResult sendResult;
                        if (needSendEmail)
                        {
                            // Recipient strings may hold several addresses; they are split on
                            // commas and semicolons.
                            emailTo = SplitMessageTo(emailTo);

                            // Attaches the freshly rendered item when there is one, else the
                            // stored file item, else nothing.
                            sendResult = this.SendEmail(sender, emailTo, emailSubject, emailBody,
                                attachmentTempItem ?? itemForAttach as StiItem);
                        }
                        else
                        {
                            sendResult = StiTaskResult.MakeFine();
                        }

                        // The per-row attachment item is killed after sending, unless it is the
                        // reused one.
                        if (attachmentTempItem != null && !isSnapshotReset)
                        {
                            StiItems.Table.Kill(attachmentTempItem.Key);
                            attachmentTempItem = null;
                        }

                        // Each row records the recipients joined by newlines, the subject, the
                        // send outcome, and the render outcome, or "No Report" when nothing was
                        // rendered. A reused render keeps reporting its first result.
                        dataStats.Add(new StiMailingsResult
                        {
                            Index = index,
                            MessageTo = emailTo != null ? String.Join(Environment.NewLine, emailTo) : null,
                            MessageSubject = emailSubject,
                            MessageResult = sendResult.ResultSuccess ? "OK" : sendResult.ResultNotice.ToString(),
                            ReportResult = reportResult != null ? (reportResult.ResultSuccess ? "OK" : reportResult.ResultNotice.ToString()) : "No Report"
                        });
                    }
                    catch (Exception e)
                    {
                        StiLog.WriteException(e);
                    }

                    index++;
                    // Advanced even for rows that threw, which keeps the copy ranges in step with
                    // the row numbers.
                    progress += operationProgress;
                }

                if (reportForAttach != null)
                    reportForAttach.Dispose();

                // A reused attachment item is killed only here, after every row.
                if (attachmentTempItem != null)
                    StiItems.Table.Kill(attachmentTempItem.Key);

                // Statistics are saved even when individual rows failed.
                this.CreateStatsReport(mailing, dataSourceItem, dataStats, task.UserKey);

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Example: ["a;b", "c,d"] joins to "a;b;c,d" and splits into a, b, c and d; empty
            /// pieces are kept.
            /// </summary>
            private static string[] SplitMessageTo(string[] messages)
            {
                return string.Join(";", messages).Split(new[] {',', ';'});
            }

            /// <summary>
            /// Sets the given parameters through the report indexer, renders, then stores either
            /// the document or the exported bytes as a new version of the attachment item. Any
            /// exception becomes a wrong result.
            /// </summary>
            private static StiTaskResult RenderReport(StiReport report, List<StiReportParameter> parameters, StiMailingItem mailing, StiItem attachmentItem)
            {
                try
                {
                    if (parameters != null)
                    {
                        parameters.ForEach(p => report[p.Name] = p.Value);
                    }

                    report.Render(false);

                    if (mailing.MessageAttachmentType == StiFileType.StiReport)
                    {
                        StiItemVersionExt.InsertContent(new StiItemVersion
                        {
                            ItemKey = attachmentItem.Key
                        }, report.SaveDocumentToByteArray(), false);
                    }
                    else
                    {
                        using (var attachmentTempStream = new MemoryStream())
                        {
                            var service = mailing.MessageAttachmentType.GetExportService(mailing.MessageAttachmentExportSet);
                            var settings = mailing.MessageAttachmentType.GetExportSettings(mailing.MessageAttachmentExportSet);

                            service.ExportTo(report, attachmentTempStream, settings);

                            StiItemVersionExt.InsertContent(new StiItemVersion
                            {
                                ItemKey = attachmentItem.Key
                            }, attachmentTempStream.ToArray(), false);
                        }
                    }
                }
                catch (Exception exception)
                {
                    return StiTaskResult.MakeWrong(exception);
                }

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Builds the mailing statistics report. The result rows are serialized to JSON into
            /// the report's "results" resource, and the report is rendered. Older stats items of
            /// this user under the mailing are pruned, and the new snapshot is saved in the data
            /// source's workspace.
            /// </summary>
            private void CreateStatsReport(StiMailingItem mailingItem, StiItem dataSourceItem, List<StiMailingsResult> stats, string userKey)
            {
                using (var report = StiSchedulerReportsHelper.GetMailingsReport())
                {
                    var resourceData =
                        report.Dictionary.Resources.ToList().FirstOrDefault(r => r.Name == "results");
                    if (resourceData != null)
                    {
                        resourceData.Content = StiBytesToStringConverter.ConvertStringToBytes(StiJsonHelper.SaveToJsonString(stats));
                    }

                    report.Render(false);

                    var statsName = $"stats-{userKey}";

                    // Housekeeping
                    var listItems = StiItems.Table.GetByName(mailingItem.Key, mailingItem.WorkspaceKey, statsName).OrderByDescending(i => i.Created).ToList();
                    listItems = listItems.Skip(4).ToList();
                    if(listItems != null && listItems.Count > 0)
                        listItems.ForEach(i =>StiItems.Table.Kill(i.Key));

                    var statsItem = new StiReportSnapshotItem
                    {
                        Key = StiKeyHelper.GenerateKey(),
                        Name = statsName,
                        FolderKey = mailingItem.Key,
                        WorkspaceKey = dataSourceItem.WorkspaceKey
                    };
                    StiItems.Table.Save(statsItem);
                    StiItemVersionExt.InsertContent(new StiItemVersion
                    {
                        ItemKey = statsItem.Key
                    }, report.SaveDocumentToByteArray(), false);
                }
            }

            /// <summary>
            /// Builds parameters only for variables requested from the user that have a string
            /// value among the mailing's attachment parameters. Tokens are applied, and non-blank
            /// text is converted to the variable's type. A value is kept only when its runtime type
            /// equals that type, so a blank value survives only for string variables.
            /// </summary>
            private List<StiReportParameter> GetParameters(StiReport report, StiMailingItem mailingItem, List<StiEmailToken> tokens)
            {
                var result = new List<StiReportParameter>();

                foreach (var reportParameter in report.Dictionary.Variables.Cast<StiVariable>().Where(v => v.RequestFromUser))
                {
                    var mailingReportParameter = mailingItem.MessageAttachmentParameters.FirstOrDefault(m => m.Name == reportParameter.Name);
                    if (mailingReportParameter != null && mailingReportParameter.Value is string)
                    {
                        var value = ApplyTokens(mailingReportParameter.Value as string, tokens);

                        object obj = string.IsNullOrWhiteSpace(value) ? value : StiConvert.ChangeType(value, reportParameter.Type);
                        if (obj != null && obj.GetType() == reportParameter.Type)
                            result.Add(new StiReportParameter(reportParameter.Name, obj));
                    }
                }

                return result;
            }

            /// <summary>
            /// Checks the sender, recipients, subject, body and SMTP configuration in that order,
            /// and returns the first failure as a wrong result; an exception while sending is also
            /// returned, not thrown.
            /// </summary>
            private StiTaskResult SendEmail(string messageFrom, string[] messageTo, string messageSubject, string messageBody, StiItem attachmentItem)
            {
                if (string.IsNullOrWhiteSpace(messageFrom))
                    return StiTaskResult.MakeWrong("Email.From is not specified!");

                if (messageTo.IsNullOrWhiteSpace())
                    return StiTaskResult.MakeWrong("Email.To is not specified!");

                if (string.IsNullOrWhiteSpace(messageSubject))
                    return StiTaskResult.MakeWrong("Email.Subject is not specified!");

                if (string.IsNullOrWhiteSpace(messageBody))
                    return StiTaskResult.MakeWrong("Email.Body is not specified!");

                if (!(bool)StiEmailAgent.IsValidConfigured())
                    return StiTaskResult.MakeWrong("SMTP is not configured!");

                try
                {
                    StiEmailAgent.SendEmail(new StiEmail
                    {
                        From = messageFrom,
                        To = messageTo,
                        Subject = messageSubject,
                        Body = messageBody,
                        AttachmentItemKeys = attachmentItem != null ? new[] {attachmentItem.Key} : null
                    });
                }
                catch (Exception exception)
                {
                    return StiTaskResult.MakeWrong(exception);
                }

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Copies the item to the destination under the given name through a synchronous item
            /// transfer, with all notifications and signals off, using the task's user and the
            /// context's session.
            /// </summary>
            internal StiTaskResult TransferItem(StiTaskContext context, StiItem fromItem, StiItem destinationItem, string toName, StiProgressRange range)
            {
                var task = context.Task as StiReportTasks.IProcessTask;
                var arguments = new StiItemCommands.Transfer
                {
                    AllowCreateWaitNotification = false,
                    AllowNotifications = false,
                    AllowSignals = false,
                    AllowSchedulerSignals = false,
                    AttachmentDelivery = StiMessageAttachmentDelivery.StiCopy,
                    DestinationItemKey = destinationItem.Key,
                    DestinationItemVisibility = true,
                    FromItemKey = fromItem.Key,
                    SessionKey = context.Core.SessionKey,
                    ToItemName = toName,
                    UserKey = task.UserKey
                };

                return new StiItemWorker.Transfer(arguments).Run(null);
            }

            /// <summary>
            /// Hidden snapshot item with a new key, saved at once; the saved item is returned.
            /// </summary>
            internal StiItem CreateReportSnapshotItem(string workspaceKey, string folderKey, string snapshotName)
            {
                var newItem = new StiReportSnapshotItem
                {
                    Key = StiKeyHelper.GenerateKey(),
                    FolderKey = folderKey,
                    Name = snapshotName,
                    WorkspaceKey = workspaceKey,
                    Visible = false
                };
                return StiItems.Table.Save(newItem);
            }

            /// <summary>
            /// Hidden file item of the given type with a new key, saved at once; the saved item is
            /// returned.
            /// </summary>
            internal StiItem CreateFileItem(string workspaceKey, string folderKey, string snapshotName, StiFileType attachmenType)
            {
                var newItem = new StiFileItem
                {
                    Key = StiKeyHelper.GenerateKey(),
                    FolderKey = folderKey,
                    Name = snapshotName,
                    FileType = attachmenType,
                    WorkspaceKey = workspaceKey,
                    Visible = false
                };
                return StiItems.Table.Save(newItem);
            }

            /// <summary>
            /// Makes one token per column with the cell's string value, plus INDEX, COUNT, DATE,
            /// TIME and DATETIME, unless a column already has that name in any letter case.
            /// Example: a column named Index keeps its own value, and no INDEX token is added. Date
            /// and time use UTC.
            /// </summary>
            private List<StiEmailToken> GetTokens(DataRow row, int rowIndex, int rowCount)
            {
                var list = row.Table.Columns.Cast<DataColumn>()
                    .Select(c => new StiEmailToken(c.ColumnName, row[c.ColumnName] != null ? row[c.ColumnName].ToString() : string.Empty)).ToList();

                if (list.All(t => t.Name.ToUpperInvariant() != "INDEX"))
                    list.Add(new StiEmailToken("INDEX", rowIndex.ToString()));

                if (list.All(t => t.Name.ToUpperInvariant() != "COUNT"))
                    list.Add(new StiEmailToken("COUNT", rowCount.ToString()));

                if (list.All(t => t.Name.ToUpperInvariant() != "DATE"))
                    list.Add(new StiEmailToken("DATE", DateTime.UtcNow.ToShortDateString()));

                if (list.All(t => t.Name.ToUpperInvariant() != "TIME"))
                    list.Add(new StiEmailToken("TIME", DateTime.UtcNow.ToShortTimeString()));

                if (list.All(t => t.Name.ToUpperInvariant() != "DATETIME"))
                    list.Add(new StiEmailToken("DATETIME", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture)));

                return list;
            }

            /// <summary>
            /// Null stays null; any other text goes through the token helper.
            /// </summary>
            private string ApplyTokens(string str, List<StiEmailToken> tokens)
            {
                if (str == null)
                    return null;

                return StiEmailTokenHelper.ApplyToMessage(str, tokens);
            }

            /// <summary>
            /// Blank entries are dropped before tokens are applied.
            /// </summary>
            private string[] ApplyTokens(string[] str, List<StiEmailToken> tokens)
            {
                if (str == null)
                    return null;

                return str.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => ApplyTokens(s, tokens)).ToArray();
            }

            /// <summary>
            /// Same tick as Export.ShowProgress, except that a stop semaphore sets isStopped, which
            /// ends this progress loop, and the user signal is MailingProgress.
            /// </summary>
            private void ShowProgress()
            {
                var semaphore = StiSemaphores.Table.Get(this.mailingTask.Key);
                if (semaphore is StiStopSemaphore)
                {
                    // For stoping task by user
                    StiTaskManifestExt.MakeStopped(this.mailingTask.Key);
                    this.isStopped = true;
                    return;
                }

                var newProgress = Math.Round((decimal)this.ApplyMinMaxRangeToProgress(this.progressValue), 2);
                this.progress = Math.Max(newProgress, this.progress);

                this.RenewLockTime();

                this.mailingTask.MakeRunning((float)this.progress);

                // Create and fill notifications list before sending
                var notifications = new List<StiSignal>();

                // Update task progres as notification progress
                if (this.mailingTask.AllowNotifications && !this.mailingTask.NotificationKey.IsEmptyKey())
                {
                    var notification = StiNotifications.Table.Get(this.mailingTask.NotificationKey);
                    if (notification != null)
                    {
                        var notificationProgress = notification.Progress;
                        notification.Progress = (float)this.progress;
                        if (notificationProgress == null || (decimal)notificationProgress.Value < this.progress)
                        {
                            StiNotifications.Table.Save(notification);
                        }

                        if (notification.Visible)
                        {
                            // Send updated notification to client
                            notifications.Add(new StiNotificationSignals.Update()
                            {
                                OwnerUserKey = this.mailingTask.UserKey,
                                Notifications = notification.ToNotifications()
                            });
                        }
                    }
                }

                if (this.mailingTask.AllowSignals)
                {
                    notifications.Add(new StiReportSignals.MailingProgress
                    {
                        OwnerUserKey = this.mailingTask.UserKey,
                        Progress = (float)Math.Round(this.progress, 2),
                        TaskKey = this.mailingTask.Key
                    });
                }

                if (this.mailingTask.AllowSchedulerSignals)
                {
                    notifications.Add(new StiSchedulerSignals.RunProgress
                    {
                        OwnerUserKey = this.mailingTask.UserKey,
                        Progress = (float)Math.Round(this.progress, 2),
                        TaskKey = this.mailingTask.Key
                    });
                }

                if (notifications.Count > 0)
                {
                    // Send notifications to client
                    StiSignalWorker.SendToUser(this.mailingTask.UserKey, notifications);
                }
            }

            /// <summary>
            /// Same renewal rule as in Export, for the mailing task's owner.
            /// </summary>
            private void RenewLockTime()
            {
                if (this.mailingTask != null)
                {
                    if (this.latestRenewLockTime == null)
                    {
                        this.latestRenewLockTime = DateTime.UtcNow;
                    }
                    else if ((DateTime.UtcNow - (DateTime)this.latestRenewLockTime).TotalMilliseconds > StiServerConfig.Storage.QueueMessageRenewalTime.TotalMilliseconds)
                    {
                        StiTasks.Queue.RenewLock(this.mailingTask.GetOwnerTask());
                        this.latestRenewLockTime = DateTime.UtcNow;
                    }
                }
            }

            /// <summary>
            /// Maps the row fraction into the task's Minimum..Maximum slice, using 0..1 when the
            /// bounds are unset.
            /// </summary>
            private float ApplyMinMaxRangeToProgress(float progress)
            {
                var minimum = this.mailingTask.Minimum ?? 0;
                var maximum = this.mailingTask.Maximum ?? 1;

                return minimum + (maximum - minimum) * progress;
            }

            /// <summary>
            /// Sends MailingComplete with the result that Do copied onto the task, only when
            /// AllowSignal holds.
            /// </summary>
            private void SignalMailingCompleteSignal()
            {
                if (this.AllowSignal)
                {
                    var userKey = this.mailingTask.UserKey;
                    var signal = new StiReportSignals.MailingComplete
                    {
                        OwnerUserKey = this.mailingTask.UserKey,
                        TaskKey = this.mailingTask.Key,
                        ResultSuccess = this.mailingTask.ResultSuccess,
                        ResultNotice = this.mailingTask.ResultNotice
                    };
                    StiSignalWorker.SendToUser(userKey, signal);
                }
            }
        }

        #endregion

        /// <summary>
        /// Saves the manifest of a snapshot version, keyed by its version key. It holds the block
        /// group key, engine, block and pagination flags, compiled state, the run's parameters and
        /// the template's state key. Export reads it to decide how to load pages.
        /// </summary>
        internal static void SaveSnapshotManifest(StiItemVersion itemVersion, StiReportTemplateItem reportTemplateItem, StiReport report, bool pagination, bool isBlocks, string reportGroupKey, List<StiReportParameter> parameters = null)
        {
            var table = StiReportManifests.Table;
            var manifest = new StiReportManifest
            {
                GroupKey = reportGroupKey,
                EngineType = report.EngineVersion == Stimulsoft.Report.Engine.StiEngineVersion.EngineV1 ? StiEngineType.EngineV1 : StiEngineType.EngineV2,
                IsBlocks = isBlocks,                
                IsCompiled = report.IsCompiled,
                Key = itemVersion.Key,
                Pagination = pagination,
                Parameters = parameters,
                SourceStateKey = reportTemplateItem.StateKey
            };
            table.Save(manifest);
        }

        /// <summary>
        /// Saves the manifest for the version returned by fileKey.Get(), recording the source
        /// item's state key, the export set and the optional parameters.
        /// </summary>
        internal static void SaveFileManifest(string fileKey, IStiStateKey stateItem, StiExportSet exportSet, List<StiReportParameter> parameters = null)
        {
            var itemVersion = fileKey.Get();
            var table = StiItemFileManifests.Table;
            var manifest = new StiFileManifest
            {
                Key = itemVersion.Key,
                SourceStateKey = stateItem.StateKey,
                Parameters = parameters,
                ExportSet = exportSet
            };
            table.Save(manifest);
        }
    }
}
