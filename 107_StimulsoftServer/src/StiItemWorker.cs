/*
 * Runs long item operations as background tasks and reports their progress and outcome: cleaning
 * the recycle bin, restoring, deleting, and copying or sending items. The abstract Worker wraps
 * each operation. Run posts a locked waiting notification, marks the task running and calls the
 * subclass's RunInternal. It then raises a finished flag, writes the final notification and sends
 * a completion signal. Subclasses pass ShowProgress as a callback into the bulk item operations.
 * Each call checks for a stop request and then, on a thread-pool task, maps the value into the
 * command's range and pushes it to the task state, signals and notification, while also renewing
 * the queue lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Stimulsoft;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Holds the nested workers only. Each worker is built around one command and runs through the
    /// inherited Run.
    /// </summary>
    internal class StiItemWorker
    {
        /// <summary>
        /// Command operations are performing, isolated from actual read / receive from the message bus
        /// </summary>
        internal abstract class Worker
        {
            #region Helpers

            /// <summary>
            /// Maps an operation-local fraction onto the command's Minimum..Maximum slice, which
            /// defaults to 0..1 when either is null. With Minimum 0.2, Maximum 0.6 and progress
            /// 0.5, the result is 0.2 + 0.4 * 0.5 = 0.4, so this operation fills only its part of
            /// the overall bar.
            /// </summary>
            private float ApplyMinMaxRangeToProgress(float progress)
            {
                var min = Command.Minimum ?? 0;
                var max = Command.Maximum ?? 1;

                return min + ((max - min) * progress);    // ex 0 + (1 - 0) * 0.45 = 0.45
            }

            #endregion

            /// <summary>
            /// Null until Run assigns it. Transfer reads its Permissions when sending to a contact
            /// list, so RunInternal should only be reached through Run.
            /// </summary>
            protected StiCommandContext context;
            /// <summary>
            /// Set once by the constructor. Subclasses re-cast it to their own command type through
            /// their typed properties.
            /// </summary>
            protected StiItemOperationCommand Command { get; private set; }

            /// <summary>
            /// Notification title to show while operation is performing
            /// </summary>
            protected abstract StiNoticeIdent NotificationTitleIdent { get; }

            /// <summary>
            /// Notification description to show while operation is performing
            /// </summary>
            protected abstract StiNoticeIdent NotificationWaitingIdent { get; }

            /// <summary>
            /// Notification description to show if operation is success completed
            /// </summary>
            protected abstract StiNoticeIdent NotificationCompleteIdent { get; }

            /// <summary>
            /// Notification description to show while operation reports progress
            /// </summary>
            protected abstract StiNoticeIdent NotificationProgressIdent { get; }

            /// <summary>
            /// Signal body sending to user if allowed by command
            /// </summary>
            /// <param name="result">Result data to fill into signal</param>
            /// <returns>Signal with result data</returns>
            protected abstract StiResultSignal CreateCompleteSignal(StiTaskResult result);

            /// <summary>
            /// Signal body sending to user if allowed by command
            /// </summary>
            /// <param name="progress">Progress data to fill into signal, already mapped to min-max range</param>
            /// <returns>Signal with progress data</returns>
            protected abstract StiProgressSignal CreateProgressSignal(float progress);

            /// <summary>
            /// Running operation. Here is operation body performs.
            /// </summary>
            public StiTaskResult Run(StiCommandContext context)
            {
                // Stored before any other step, so RunInternal and its helpers can rely on it.
                this.context = context;

                try
                {
                    // The waiting notification is created only when notifications are allowed,
                    // wait creation is requested and a notification key exists. It starts Locked
                    // with type Loading.
                    if (Command.AllowNotifications && Command.AllowCreateWaitNotification && !StiKeyHelper.IsEmptyKey(Command.NotificationKey))
                    {
                        StiNotificationCommandExt.Save(Command.SessionKey,
                            new StiNotification(Command.NotificationKey, Command.UserKey)
                            {
                                Locked = true,
                                Message = StiNotice.Create(NotificationWaitingIdent), 
                                Title = StiNotice.Create(NotificationTitleIdent),
                                Type = StiNotificationType.Loading,
                                Visible = Command.NotificationVisibility
                            });
                    }

                    // A command without a task key skips the task-state update. ShowProgress still
                    // calls MakeRunning with a value later.
                    if (StiKeyHelper.IsKey(Command.TaskKey))
                        Command.MakeRunning();

                    // Each RunInternal catches its own exceptions and returns a wrong result, so
                    // the notification and signal steps below run for failures too.
                    var runResult = RunInternal();

                    // Raised under the same lock that progress tasks take before touching task
                    // state or the notification. A progress task still queued after this point
                    // sees the flag and skips those writes, so it cannot turn the notification
                    // back to Processing after completion. Progress signals may still be sent.
                    lock (progressSync) finished = true;

                    // Unlike creation, the final update does not require
                    // AllowCreateWaitNotification. It only edits a notification that already
                    // exists in the table, and does nothing when the lookup returns null.
                    if (Command.AllowNotifications && !StiKeyHelper.IsEmptyKey(Command.NotificationKey))
                    {
                        var notification = StiNotifications.Table.Get(Command.NotificationKey);
                        if (notification != null)
                        {
                            notification.Locked = false;
                            // On success the completion notice is shown. On failure the result's
                            // own notice is shown, or OperationCancelled when the result has none.
                            // Locked is cleared and the type becomes Ok or Error.
                            notification.Message = runResult.ResultSuccess
                                ? StiNotice.Create(NotificationCompleteIdent)
                                : runResult.ResultNotice ?? StiNotice.Create(StiNoticeIdent.OperationCancelled);
                            notification.Type = runResult.ResultSuccess ? StiNotificationType.Ok : StiNotificationType.Error;
                            notification.UserKey = Command.UserKey;
                            StiNotificationCommandExt.Save(Command.SessionKey, notification);
                        }
                    }

                    // Built by the subclass after RunInternal, so the signal can include data
                    // gathered during the run, such as Delete's used items.
                    if (Command.AllowSignals && !StiKeyHelper.IsEmptyKey(Command.UserKey))
                        StiSignalWorker.SendToUser(Command.UserKey, CreateCompleteSignal(runResult));

                    // The caller gets a fresh result built only from the success flag and notice.
                    return StiTaskResult.Make(runResult.ResultSuccess, runResult.ResultNotice);
                }
                catch (Exception ex)
                {
                    // Reached only by exceptions from the notification, task-state or signal
                    // steps, since RunInternal handles its own. In that case no completion signal
                    // is sent.
                    return StiTaskResult.MakeWrong(ex.Message);
                }
            }

            /// <summary>
            /// Sends progress via any available communication ways: signals, task manifest, notifications
            /// </summary>
            /// <param name="progressValue">Progress value before applying the Command.Minimum - Command.Maximum range</param>
            /// <returns>Stop signal if user want to cancel operation</returns>
            protected bool ShowProgress(float progressValue)
            {
                // Checked synchronously so the bulk operation learns about cancellation on this
                // very call. The manifest is marked stopped, and true tells the caller to stop. No
                // progress is reported for that call.
                if (StiSemaphores.Table.Get(Command.TaskKey) is StiStopSemaphore)
                {
                    StiTaskManifestExt.MakeStopped(Command.TaskKey);

                    return true;
                }

                // The rest runs as a fire-and-forget thread-pool task, so the operation is not
                // slowed by storage and signal calls. The method returns false before this work
                // finishes, and tasks from consecutive calls may run in any order.
                Task.Run(() =>
                {
                    var progress = ApplyMinMaxRangeToProgress(progressValue);   // ex 0 + (1 - 0) * 0.45 = 0.45

                    // The finished check and MakeRunning share one lock with Run's flag, so the
                    // task state never receives progress after completion has begun.
                    lock (progressSync)
                    {
                        if (finished) return;
                        Command.MakeRunning(progress);
                    }

                    var signals = new List<StiSignal>();

                    // The progress > 0 test is applied to the mapped value. With Minimum 0.3, even
                    // a raw 0 maps to 0.3 and produces a signal.
                    if (!StiKeyHelper.IsEmptyKey(Command.UserKey) && Command.AllowSignals && progress > 0)
                        signals.Add(CreateProgressSignal(progress));

                    if (Command.AllowSchedulerSignals && !StiKeyHelper.IsEmptyKey(Command.UserKey) && progress > 0)
                    {
                        // Scheduler progress is rounded to two decimals, so 0.4567 is sent as
                        // 0.46. The item-specific signal keeps the unrounded value.
                        signals.Add(new StiSchedulerSignals.RunProgress
                        {
                            UserKey = Command.UserKey,
                            OwnerUserKey = Command.UserKey,
                            Progress = (float)Math.Round(progress, 2),
                            TaskKey = Command.TaskKey
                        });
                    }

                    // Both signals go out in one batch, and only when at least one was built.
                    if (signals.Count > 0) StiSignalWorker.SendToUser(Command.UserKey, signals);

                    // Finished is checked again, because Run may have completed while signals were
                    // being sent. The read, change and save stay under the lock. If Run reaches
                    // its flag while this block holds the lock, it waits, so its final
                    // notification save always lands after this one.
                    lock (progressSync)
                    if (!finished && Command.AllowNotifications && !StiKeyHelper.IsEmptyKey(Command.NotificationKey))
                    {
                        // As in the completion path in Run, a missing notification skips the
                        // update.
                        var notification = StiNotifications.Table.Get(Command.NotificationKey);
                        if (notification != null)
                        {
                            // Kept locked while processing, like the waiting notification. Run
                            // clears Locked at completion.
                            notification.Locked = true;
                            notification.Message = StiNotice.Create(NotificationProgressIdent);
                            notification.Type = StiNotificationType.Processing;
                            notification.Progress = progress;
                            notification.UserKey = Command.UserKey;
                            StiNotificationCommandExt.Save(Command.SessionKey, notification);
                        }
                    }

                    // Only queued tasks have an owner. The first progress call just records the
                    // time. Later calls renew the message lock once more than
                    // QueueMessageRenewalTime has passed. With a 30 s window, calls at 0 s, 10 s
                    // and 35 s record, skip and renew, and the renewal resets the clock.
                    if (Command.TaskOwner != null)
                    {
                        if (latestRenewLockTime == null)
                            latestRenewLockTime = DateTime.UtcNow;

                        else if ((DateTime.UtcNow - latestRenewLockTime.Value).TotalMilliseconds > StiServerConfig.Storage.QueueMessageRenewalTime.TotalMilliseconds)
                        {
                            // avoid messages allow to re-run by other instances
                            StiTasks.Queue.RenewLock(Command.TaskOwner);
                            latestRenewLockTime = DateTime.UtcNow;
                        }
                    }
                });

                // False means keep going. It is returned without waiting for the background
                // reporting.
                return false;
            }

            /// <summary>
            /// Performs the operation itself. It is given ShowProgress as its callback and should
            /// return a result rather than throw.
            /// </summary>
            public abstract StiTaskResult RunInternal();

            protected Worker(StiItemOperationCommand command)
            {
                Command = command;
            }

            /// <summary>
            /// Null until the first progress report of a queued task.
            /// </summary>
            private DateTime? latestRenewLockTime;

            /// <summary>
            /// Guards finished together with the task-state and notification writes described in
            /// Run and ShowProgress.
            /// </summary>
            private readonly object progressSync = new object();
            /// <summary>
            /// Set once by Run and never cleared, so a worker instance is meant for a single run.
            /// </summary>
            private bool finished;
        }
        
        /// <summary>
        /// Permanently removes the deleted items of the requesting user's workspace, with progress
        /// reported through the shared worker.
        /// </summary>
        internal class RecycleBinClean : Worker
        {
            protected StiItemCommands.CleanRecycleBin CleanCommand { get { return Command as StiItemCommands.CleanRecycleBin; } }

            protected override StiNoticeIdent NotificationTitleIdent { get { return StiNoticeIdent.CleanRecycleBinOperation; } }

            protected override StiNoticeIdent NotificationWaitingIdent { get { return StiNoticeIdent.OperationOnWaitingSource; } }

            protected override StiNoticeIdent NotificationCompleteIdent { get { return StiNoticeIdent.RecycleBinCleaningCompleted; } }

            protected override StiNoticeIdent NotificationProgressIdent { get { return StiNoticeIdent.CleanRecycleBinOperation; } }

            /// <summary>
            /// Carries only the outcome and task key. Run sends it only when signals are allowed
            /// and a user key exists.
            /// </summary>
            protected override StiResultSignal CreateCompleteSignal(StiTaskResult result)
            {
                return new StiItemSignals.RecycleBinCleaningComplete
                {
                    OwnerUserKey = Command.UserKey,
                    ResultSuccess = result.ResultSuccess,
                    ResultNotice = result.ResultNotice,
                    TaskKey = Command.TaskKey
                };
            }

            protected override StiProgressSignal CreateProgressSignal(float progress)
            {
                return new StiItemSignals.RecycleBinCleaningProgress
                {
                    OwnerUserKey = Command.UserKey,
                    Progress = progress,
                    TaskKey = Command.TaskKey
                };
            }

            public override StiTaskResult RunInternal()
            {
                try
                {
                    // The workspace is found through the user, so a missing user key or unknown
                    // user fails before anything is fetched.
                    if (StiKeyHelper.IsEmptyKey(Command.UserKey))
                        return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("UserKey"));

                    var user = StiUsers.Table.Get(Command.UserKey);
                    if (user == null)
                        return StiTaskResult.MakeWrong(StiNotice.IsNotRecognized("User"));

                    // Fetches the deleted items of that workspace only.
                    var items = StiItems.Table.FetchAllDeleted(user.WorkspaceKey, true);

                    // A null or empty list counts as success without calling Delete, and the
                    // completion notification and signal still go out.
                    var result = (items == null || items.Count == 0) 
                        ? StiDeleteItemResult.MakeFine()
                        : items.Delete(true, false, true, user.Key, ShowProgress);

                    // Only the notice of a failed delete is passed on. Other details of the delete
                    // result are dropped here.
                    if (!result.ResultSuccess)
                        return StiTaskResult.MakeWrong(result.ResultNotice);

                    return StiTaskResult.MakeFine();
                }
                catch (Exception ex)
                {
                    return StiTaskResult.MakeWrong(ex.Message);
                }
            }
            
            public RecycleBinClean(StiItemCommands.CleanRecycleBin command) : base(command) { }
        }

        /// <summary>
        /// Restores items either from a preloaded list or from the command's keys, passing
        /// ShowProgress to the bulk restore.
        /// </summary>
        internal class Restore : Worker
        {
            /// <summary>
            /// Passed through to the bulk restore. It defaults to true in the constructor.
            /// </summary>
            private bool allowFetchChilds;
            /// <summary>
            /// When set, it takes precedence over RestoreCommand.ItemKeys, which are then ignored.
            /// </summary>
            private List<StiItem> items;

            protected StiItemCommands.Restore RestoreCommand { get { return Command as StiItemCommands.Restore; } }

            protected override StiNoticeIdent NotificationTitleIdent { get { return StiNoticeIdent.RestoreOperation; } }

            protected override StiNoticeIdent NotificationWaitingIdent { get { return StiNoticeIdent.OperationOnWaitingSource; } }

            protected override StiNoticeIdent NotificationCompleteIdent { get { return StiNoticeIdent.RestoreCompleted; } }

            protected override StiNoticeIdent NotificationProgressIdent { get { return StiNoticeIdent.RestoreOperation; } }

            protected override StiResultSignal CreateCompleteSignal(StiTaskResult result)
            {
                return new StiItemSignals.RestoreComplete
                {
                    OwnerUserKey = Command.UserKey,
                    ResultSuccess = result.ResultSuccess,
                    ResultNotice = result.ResultNotice,
                    TaskKey = Command.TaskKey
                };
            }

            protected override StiProgressSignal CreateProgressSignal(float progress)
            {
                return new StiItemSignals.RestoreProgress
                {
                    OwnerUserKey = Command.UserKey,
                    Progress = progress,
                    TaskKey = Command.TaskKey
                };
            }

            public override StiTaskResult RunInternal()
            {
                try
                {
                    // Keys are checked only when no list was supplied. Null or empty keys finish
                    // as a success with nothing done, while Run still reports completion.
                    if (items == null)
                    {
                        if (RestoreCommand.ItemKeys == null || RestoreCommand.ItemKeys.Count == 0)
                            return StiTaskResult.MakeFine();
                    }

                    // A supplied list is restored even when it is empty. The empty-input shortcut
                    // covers only the key path.
                    var result = items != null
                        ? items.Restore(allowFetchChilds, Command.UserKey, ShowProgress)
                        : RestoreCommand.ItemKeys.Restore(allowFetchChilds, Command.UserKey, ShowProgress);

                    if (!result.ResultSuccess)
                        return StiTaskResult.MakeWrong(result.ResultNotice);

                    return StiTaskResult.MakeFine();
                }
                catch (Exception ex)
                {
                    return StiTaskResult.MakeWrong(ex.Message);
                }
            }

            /// <summary>
            /// Both optional arguments let a caller reuse items it already loaded and turn off
            /// child fetching. The defaults give key-based restore with children.
            /// </summary>
            public Restore(StiItemCommands.Restore command, List<StiItem> items = null, bool allowFetchChilds = true)
                : base(command)
            {
                this.allowFetchChilds = allowFetchChilds;
                this.items = items;
            }
        }

        /// <summary>
        /// Deletes items from a preloaded list or from the command's keys. It remembers the items
        /// the delete reports as used, so the completion signal can carry their keys.
        /// </summary>
        internal class Delete : Worker
        {
            private bool allowFetchChilds;
            private List<StiItem> items;
            /// <summary>
            /// Filled by RunInternal. It stays null when the run returns early or throws before the
            /// delete result is read, and then the signal's key list is null.
            /// </summary>
            private List<StiItem> usedItems;

            protected StiItemCommands.Delete DeleteCommand { get { return Command as StiItemCommands.Delete; } }

            protected override StiNoticeIdent NotificationTitleIdent { get { return StiNoticeIdent.DeleteOperation; } }

            protected override StiNoticeIdent NotificationWaitingIdent { get { return StiNoticeIdent.OperationOnWaitingSource; } }

            protected override StiNoticeIdent NotificationCompleteIdent { get { return StiNoticeIdent.DeleteCompleted; } }

            protected override StiNoticeIdent NotificationProgressIdent { get { return StiNoticeIdent.DeleteOperation; } }

            /// <summary>
            /// Run calls this after RunInternal, so usedItems already reflects the delete that just
            /// ran.
            /// </summary>
            protected override StiResultSignal CreateCompleteSignal(StiTaskResult result)
            {
                return new StiItemSignals.DeleteComplete
                {
                    OwnerUserKey = Command.UserKey,
                    ResultSuccess = result.ResultSuccess,
                    ResultNotice = result.ResultNotice,
                    ResultUsedItemKeys = usedItems?.Select(item => item.Key).ToList(),
                    TaskKey = Command.TaskKey
                };
            }

            protected override StiProgressSignal CreateProgressSignal(float progress)
            {
                return new StiItemSignals.DeleteProgress
                {
                    OwnerUserKey = Command.UserKey,
                    Progress = progress,
                    TaskKey = Command.TaskKey
                };
            }

            public override StiTaskResult RunInternal()
            {
                try
                {
                    // Same precedence as Restore: a supplied list wins, and null or empty keys are
                    // a no-op success.
                    if (items == null)
                    {
                        if (DeleteCommand.ItemKeys == null || DeleteCommand.ItemKeys.Count == 0)
                            return StiTaskResult.MakeFine();
                    }

                    // The command's flags control skipping undeletable items and moving to the
                    // recycle bin. Child fetching comes from the constructor instead.
                    var result = items != null
                        ? items.Delete(DeleteCommand.AllowSkipUndeletable, 
                            DeleteCommand.AllowMoveToRecycleBin, 
                            allowFetchChilds, 
                            DeleteCommand.UserKey, 
                            ShowProgress)
                        : DeleteCommand.ItemKeys.Delete(DeleteCommand.AllowSkipUndeletable,
                            DeleteCommand.AllowMoveToRecycleBin,
                            allowFetchChilds,
                            DeleteCommand.UserKey,
                            ShowProgress);

                    // Captured before the success check, so a failed delete still reports its used
                    // item keys in the completion signal.
                    usedItems = result.UsedItems;

                    if (!result.ResultSuccess)
                        return StiTaskResult.MakeWrong(result.ResultNotice);

                    return StiTaskResult.MakeFine();
                }
                catch (Exception ex)
                {
                    return StiTaskResult.MakeWrong(ex.Message);
                }
            }

            /// <summary>
            /// Defaults match Restore: key-based delete, with children fetched.
            /// </summary>
            public Delete(StiItemCommands.Delete command, List<StiItem> items = null, bool allowFetchChilds = true)
                : base(command)
            {
                this.allowFetchChilds = allowFetchChilds;
                this.items = items;
            }
        }

        /// <summary>
        /// Copies one item onto another, into a folder or the root, to cloud or file storage, or
        /// emails it to a contact list. The path is chosen from the source and destination item
        /// types.
        /// </summary>
        internal class Transfer : Worker
        {
            protected StiItemCommands.Transfer TransferCommand { get { return Command as StiItemCommands.Transfer; } }

            protected override StiNoticeIdent NotificationTitleIdent { get { return StiNoticeIdent.CopyOperation; } }

            protected override StiNoticeIdent NotificationWaitingIdent { get { return StiNoticeIdent.OperationOnWaitingSource; } }

            protected override StiNoticeIdent NotificationCompleteIdent { get { return StiNoticeIdent.CopyCompleted; } }

            protected override StiNoticeIdent NotificationProgressIdent { get { return StiNoticeIdent.CopyCompletedProcessing; } }

            protected override StiResultSignal CreateCompleteSignal(StiTaskResult result)
            {
                return new StiItemSignals.TransferComplete
                {
                    OwnerUserKey = Command.UserKey,
                    ResultSuccess = result.ResultSuccess,
                    ResultNotice = result.ResultNotice,
                    TaskKey = Command.TaskKey
                };
            }

            protected override StiProgressSignal CreateProgressSignal(float progress)
            {
                return new StiItemSignals.TransferProgress
                {
                    OwnerUserKey = Command.UserKey,
                    Progress = progress,
                    TaskKey = Command.TaskKey
                };
            }

            public override StiTaskResult RunInternal()
            {
                try
                {
                    // The source must be given and must exist. Both failures are reported as "not
                    // specified".
                    if (StiKeyHelper.IsEmptyKey(TransferCommand.FromItemKey))
                        return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("FromItemKey"));

                    var fromItem = StiItems.Table.Get(TransferCommand.FromItemKey);

                    if (fromItem == null)
                        return StiTaskResult.MakeWrong(StiNotice.IsNotSpecified("FromItem"));

                    // An empty destination key gives null, which later means the root folder.
                    StiItem toItem = StiKeyHelper.IsEmptyKey(TransferCommand.DestinationItemKey)
                        ? null
                        : StiItems.Table.Get(TransferCommand.DestinationItemKey);

                    // Only templates, snapshots and files may go to containers. A folder as source
                    // reaches none of the container branches and ends in the not-allowed error.
                    bool isAllowedToCopy = IsAllowedToCopy(fromItem);

                    // The same-type pairs come first and overwrite an existing item of that type.
                    // A template dropped onto a template updates it in place rather than creating
                    // a copy inside it.
                    if (fromItem is StiReportTemplateItem && toItem is StiReportTemplateItem)
                        return TransferReportTemplateToReportTemplate(fromItem as StiReportTemplateItem, toItem as StiReportTemplateItem);

                    if (fromItem is StiReportSnapshotItem && toItem is StiReportSnapshotItem)
                        return TransferReportSnapshotToReportSnapshot(fromItem as StiReportSnapshotItem, toItem as StiReportSnapshotItem);

                    // File-to-file copies also require matching file types, which is checked in
                    // TransferFileToFile.
                    if (fromItem is StiFileItem && toItem is StiFileItem)
                        return TransferFileToFile(fromItem as StiFileItem, toItem as StiFileItem);

                    // The containers are tried in this order: contact list, cloud storage, file
                    // storage, then folder or root.
                    if (isAllowedToCopy && toItem is StiContactListItem)
                        return TransferItemToContactList(fromItem, toItem as StiContactListItem);

                    if (isAllowedToCopy && toItem is StiCloudStorageItem)
                        return TransferItemToCloudStorage(fromItem, toItem as StiCloudStorageItem);

                    if (isAllowedToCopy && toItem is StiFileStorageItem)
                        return TransferItemToFileStorage(fromItem, toItem as StiFileStorageItem);

                    if (isAllowedToCopy && (toItem is StiFolderItem || toItem == null))
                        return TransferItemToFolder(fromItem, toItem as StiFolderItem);

                    // The error names "Root" when there is no destination item. For example, a
                    // template onto a snapshot gives "Copy from A to B is not allowed!".
                    var notAllowedName = toItem != null ? toItem.Name : "Root";

                    return StiTaskResult.MakeWrong(StiNotice.Create($"Copy from {fromItem.Name} to {notAllowedName} is not allowed!"));
                }
                catch (Exception ex)
                {
                    return StiTaskResult.MakeWrong(ex.Message);
                }
            }

            /// <summary>
            /// The one test for which source types may be copied, sent or uploaded.
            /// </summary>
            private bool IsAllowedToCopy(StiItem item)
            {
                return item is StiReportTemplateItem || item is StiReportSnapshotItem || item is StiFileItem;
            }

            /// <summary>
            /// Uses ToItemName when it is non-empty, otherwise the source name. A source without
            /// stored content uploads as a zero-length file, and upload progress flows through
            /// ShowProgress.
            /// </summary>
            private StiTaskResult TransferItemToCloudStorage(StiItem fromItem, StiCloudStorageItem toItem)
            {
                var resultName = string.IsNullOrEmpty(TransferCommand.ToItemName)
                    ? fromItem.Name
                    : TransferCommand.ToItemName;

                var content = StiItemVersionExt.GetContent(fromItem.Key, null, null, null);
                content = content ?? new byte[0];

                return StiRemoteStorageConnectionHelper.UploadToCloudStorage(toItem.Key, resultName, null,
                              content, ShowProgress);
            }

            /// <summary>
            /// Same naming rule as the cloud path, but no progress callback is passed, so no
            /// progress is reported for this upload.
            /// </summary>
            private StiTaskResult TransferItemToFileStorage(StiItem fromItem, StiFileStorageItem toItem)
            {
                var resultName = string.IsNullOrEmpty(TransferCommand.ToItemName)
                    ? fromItem.Name
                    : TransferCommand.ToItemName;

                return StiFileStorageConnectionHelper.Upload(fromItem, toItem, resultName);
            }

            /// <summary>
            /// The email is built from the contact list, the source item and the delivery mode. A
            /// subject or body from the command replaces the built one only when it has visible
            /// text.
            /// </summary>
            private StiTaskResult TransferItemToContactList(StiItem fromItem, StiContactListItem toItem)
            {
                var email = StiContactListEmailCreator.CreateEmail(toItem.Key, fromItem.Key, TransferCommand.UserKey, TransferCommand.AttachmentDelivery);

                if (TransferCommand.ContactListEmailSet != null)
                {
                    if (!string.IsNullOrWhiteSpace(TransferCommand.ContactListEmailSet.Subject)) email.Subject = TransferCommand.ContactListEmailSet.Subject;
                    if (!string.IsNullOrWhiteSpace(TransferCommand.ContactListEmailSet.Body)) email.Body = TransferCommand.ContactListEmailSet.Body;
                }

                // Uses the permissions from the context that Run stored.
                return StiEmailWorker.SendEmail(email, Command.SessionKey, true, context.Permissions, null);
            }

            /// <summary>
            /// Creates a new item instead of overwriting. It clones the source, gives the clone the
            /// requested key or a generated one, places it in the destination folder or the root,
            /// saves it and then copies the content across.
            /// </summary>
            private StiTaskResult TransferItemToFolder(StiItem fromItem, StiItem destinationItem)
            {
                var resultName = string.IsNullOrEmpty(TransferCommand.ToItemName)
                    ? fromItem.Name
                    : TransferCommand.ToItemName;

                // The clone keeps the source's fields except those reassigned below.
                var toItem = fromItem.Clone() as StiItem;
                toItem.Key = StiKeyHelper.GetOrGeneratedKey(TransferCommand.ToItemKey);

                // A ToItemName of only spaces is not empty, so it passes the fallback above and is
                // rejected here. The clone then keeps the source's name.
                if (!string.IsNullOrWhiteSpace(resultName))
                    toItem.Name = resultName;

                toItem.FolderKey = destinationItem?.Key;

                // Saved before the content copy so the new item exists when Copy writes into it.
                // SetDestinationVisibility may save it again.
                StiItems.Table.Save(toItem);

                SetDestinationVisibility(toItem);

                fromItem.Copy(toItem, UserKey.Do(TransferCommand.UserKey).UserDisplayName);

                // Hidden copies send no signals. Otherwise the workspace receives an Update for
                // the destination and a New for the copy.
                if (Command.AllowSignals && toItem.Visible)
                {
                    var signals = new List<StiSignal>
                    {
                        new StiItemSignals.Update {Items = destinationItem.ToItems()}.With(signal =>
                        {
                            signal.OwnerUserKey = Command.UserKey;
                            signal.UserKey = Command.UserKey;
                        }),
                        new StiItemSignals.New {Items = toItem.ToItems()}.With(signal =>
                        {
                            signal.OwnerUserKey = Command.UserKey;
                            signal.UserKey = Command.UserKey;
                        })
                    };

                    // Sent to the source's workspace, which is also the clone's workspace, since
                    // the clone is not given a new workspace key.
                    StiSignalWorker.SendToWorkspace(fromItem.WorkspaceKey, signals);
                }

                return StiTaskResult.MakeFine();
            }

            private StiTaskResult TransferReportTemplateToReportTemplate(StiReportTemplateItem fromItem, StiReportTemplateItem toItem)
            {
                return TransferItemToItem(fromItem, toItem);
            }

            private StiTaskResult TransferReportSnapshotToReportSnapshot(StiReportSnapshotItem fromItem, StiReportSnapshotItem toItem)
            {
                return TransferItemToItem(fromItem, toItem);
            }

            /// <summary>
            /// Types must match exactly, so a file of type "pdf" copied onto one of type "xlsx"
            /// fails with a message naming both.
            /// </summary>
            private StiTaskResult TransferFileToFile(StiFileItem fromItem, StiFileItem toItem)
            {
                if (fromItem.FileType != toItem.FileType)
                {
                    return StiTaskResult.MakeWrong(StiNotice.Create($"Copy from {fromItem.Name}.{fromItem.FileType} to {toItem.Name}.{toItem.FileType} is not allowed!"));
                }

                return TransferItemToItem(fromItem, toItem);
            }

            /// <summary>
            /// Copies content into an existing destination without changing its key or folder. Only
            /// an Update signal is sent, since no new item appears.
            /// </summary>
            private StiTaskResult TransferItemToItem(StiItem fromItem, StiItem toItem)
            {
                fromItem.Copy(toItem, UserKey.Do(TransferCommand.UserKey).UserDisplayName);

                SetDestinationVisibility(toItem);

                if (toItem.Visible && Command.AllowSignals)
                {
                    var workspaceKey = fromItem.WorkspaceKey;
                    StiSignalWorker.SendToWorkspace(workspaceKey, new StiItemSignals.Update { Items = toItem.ToItems() }
                         .With(signal =>
                         {
                             signal.OwnerUserKey = Command.UserKey;
                             signal.UserKey = Command.UserKey;
                         }));
                }

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Visibility changes only when the command sets it, and the item is then saved a
            /// second time. Without a value the destination keeps its current or cloned visibility.
            /// </summary>
            private void SetDestinationVisibility(StiItem toItem)
            {
                if (!TransferCommand.DestinationItemVisibility.HasValue) return;

                toItem.Visible = TransferCommand.DestinationItemVisibility.Value;
                StiItems.Table.Save(toItem);
            }

            public Transfer(StiItemCommands.Transfer command)
                : base(command)
            {

            }
        }
    }
}
