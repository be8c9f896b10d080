/*
 * Runs one queued scheduler job. RunTask checks the scheduler item, stops time-range schedulers
 * whose dates rule out further runs, and may queue the next occurrence and its repeats. It may
 * then execute the item's actions in order, stopping at the first failure. The task's flags, keys
 * and progress range are passed to each action as a command executed through the task context.
 * After the job, it sends a completion notification, per-user notifications and a completion
 * signal, and on failure it records the error on the item and stops it. The item's StateKey,
 * copied into each queued task, lets stale tasks finish without doing anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Holds the task executors for scheduler tasks; the nested Run class handles
    /// StiSchedulerTasks.Run.
    /// </summary>
    internal static class StiSchedulerTaskExecutors
    {
        /// <summary>
        /// Executor for StiSchedulerTasks.Run. Its Type flags pick the work: Schedule queues the
        /// next occurrence, Run executes the actions, and both may be set.
        /// </summary>
        internal class Run : StiTaskExecutor
        {
            #region Methods

            /// <summary>
            /// The task in the context is cast to StiSchedulerTasks.Run with no check, so this
            /// executor must only receive that task type.
            /// </summary>
            public override void RunTask(StiTaskContext context) 
            {
                var task = context.Task as StiSchedulerTasks.Run;
                // Declared outside the try so the closing steps can use it; it stays null if the
                // lookup fails or throws first.
                StiSchedulerItem schedulerItem = null;
                
                try
                {
                    // When a guard's condition holds, the method returns at once. Because that
                    // return is inside the try, the finally still calls EndLog, but the
                    // notification, signal and error steps after the try block do not run.
                    if (task.MakeWrong().IsEmptyKey(task.SchedulerItemKey).IsNotSpecified("SchedulerItemKey")) return;

                    var item = StiItems.Table.Get(task.SchedulerItemKey);
                    if (task.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    
                    schedulerItem = item as StiSchedulerItem;
                    if (task.MakeWrong().IsNull(schedulerItem).SpecifiedItemIsNot("SchedulerItem")) return;

                    if (task.MakeWrong().IsNull(schedulerItem.Scheduler).IsNotSpecified("SchedulerItem.Scheduler")) return;

                    // CreateTask copies the item's StateKey into each queued task. If the item's
                    // key has changed since, the task ends as fine and does nothing, so it neither
                    // runs nor plans a next time.
                    if (schedulerItem.StateKey != task.StateKey)
                    {
                        task.MakeFine(true);
                        return;
                    }

                    // The second check runs only if the first returns false. Either one stops the
                    // scheduler, saves it and signals the update. The task then ends as fine with
                    // no next occurrence queued.
                    if (StopSchedulerIfStartDateIsLargeThanEndDate(context, schedulerItem) ||
                        StopSchedulerIfEndDateArrived(context, schedulerItem))
                    {
                        task.MakeFine(true);
                        return;
                    }
                    
                    // Logging starts only after the checks that can end the task early. The log
                    // name is built from the item name and the Type flags.
                    context.TaskAccess.BeginLog(context.TaskLogAllowed, "Schedulers.[{0}].{1}", schedulerItem.Name, task.Type);

                    // Scheduling happens before the run, so the next occurrence is queued even if
                    // the actions below fail or throw.
                    if ((task.Type & StiSchedulerJobType.Schedule) > 0)
                        RunSchedulerRunTask_Schedule(context, schedulerItem);

                    // AllowToRun may advance and save the RunEvery counter even when it then
                    // returns false.
                    if (AllowToRun(context, schedulerItem))
                    {
                        // Keys are fixed before the actions run. Every child command then shares
                        // this task's Key and NotificationKey, and the running and complete
                        // notifications update the same record.
                        task.Key = StiKeyHelper.GetOrGeneratedKey(task.Key);
                        task.NotificationKey = StiKeyHelper.GetOrGeneratedKey(task.NotificationKey);

                        // A failed action does not throw. Its notice is copied onto the task so
                        // the closing steps see ResultSuccess as false.
                        var taskResult = RunSchedulerRunTask_Run(context, schedulerItem);
                        if (!taskResult.ResultSuccess)
                            task.MakeWrong(taskResult.ResultNotice, true);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the early returns, a caught exception lets execution continue to the
                    // closing steps below, which report the failure.
                    task.MakeWrong(ex, true);
                }
                finally
                {
                    context.TaskAccess.EndLog(context.TaskLogAllowed);
                }

                // These steps read task.ResultSuccess and ResultNotice, so they must follow the
                // try block. Each one catches and logs its own exceptions, so one failing does not
                // skip the rest. ProcessSchedulerError runs last and may stop the scheduler.
                NotificationSchedulerComplete(context, schedulerItem);
                NotifyUsers(context, schedulerItem);
                SignalSchedulerComplete(context);
                ProcessSchedulerError(context, schedulerItem);
            }

            /// <summary>
            /// Computes the next fire time after TimeToSchedule, stores it on the item as UTC and
            /// queues a Run and Schedule task for it. It then queues any repeats as run-only tasks.
            /// </summary>
            private void RunSchedulerRunTask_Schedule(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                
                var nextSchedule = StiSchedulerHelper.GetNextFireTime(schedulerItem.Scheduler, task.TimeToSchedule);
                // A null next time means no further occurrence. The item's NextTime is left as it
                // was and no task is queued.
                if (nextSchedule == null) return;

                schedulerItem.Scheduler.NextTime = nextSchedule.Value.UtcDateTime;
                StiItems.Table.Save(schedulerItem);
                SignalItemUpdate(context, schedulerItem);

                // The new task carries both flags, so when it fires it both runs the actions and
                // plans the occurrence after it.
                CreateTask(schedulerItem, nextSchedule, StiSchedulerJobType.Run | StiSchedulerJobType.Schedule);

                var repeatCount = StiSchedulerHelper.GetRepeatCount(schedulerItem.Scheduler);
                // A count of zero or less, or a missing span, means only the regular occurrence is
                // queued.
                if (repeatCount <= 0) return;

                var repeatTimeSpan = StiSchedulerHelper.GetRepeatTimeSpan(schedulerItem.Scheduler);
                if (repeatTimeSpan == null) return;

                // Repeats are run-only and plan nothing further. For example, a next time of
                // 10:00, a 15 minute span and a count of 3 give runs at 10:15, 10:30 and 10:45.
                // Only the CreateTask call for the regular run removes the item's queued regular
                // runs; queued repeats stay.
                while (repeatCount > 0)
                {
                    nextSchedule = nextSchedule.Value.Add(repeatTimeSpan.Value);
                    CreateTask(schedulerItem, nextSchedule, StiSchedulerJobType.Run);
                    repeatCount--;
                }
            }

            /// <summary>
            /// Runs the scheduler's actions in list order and returns the first failing result. A
            /// success is returned only if every action succeeds.
            /// </summary>
            private StiTaskResult RunSchedulerRunTask_Run(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;

                try
                {
                    task.NotificationKey = StiKeyHelper.GetOrGeneratedKey(task.NotificationKey);

                    // Before any action runs, the previous error is cleared and LastTime is set,
                    // then saved and signalled to the workspace.
                    ResetSchedulerRunningStatus(context, schedulerItem);
                    NotificationSchedulerRunning(context, schedulerItem);

                    // The task's progress span from Minimum to Maximum is split into one range per
                    // action. ranges[i] belongs to the i-th action, and each action reports
                    // progress inside its own slice.
                    var ranges = StiProgressRange.Calculate(task.Minimum, task.Maximum, schedulerItem.Scheduler.Actions.Count);
                    var indexAction = 0;

                    foreach (var action in schedulerItem.Scheduler.Actions)
                    {
                        // indexAction is only advanced after an action succeeds, so it stays in
                        // step with the foreach position.
                        var range = ranges[indexAction];

                        switch (action.Ident)
                        {
                            case StiSchedulerActionIdent.CopyAction:
                                var copy = RunCopyAction(context, action as StiCopyAction, range);
                                if (!copy.ResultSuccess) return copy; 
                                break;

                            case StiSchedulerActionIdent.DeleteAction:
                                // Delete and send-email actions take no progress range; their
                                // slice is still reserved in ranges.
                                var delete = RunDeleteAction(context, action as StiDeleteAction);
                                if (!delete.ResultSuccess) return delete;
                                break;

                            case StiSchedulerActionIdent.RunMailingAction:
                                var mailing = RunMailingAction(context, action as StiRunMailingAction, range);
                                if (!mailing.ResultSuccess) return mailing;
                                break;

                            case StiSchedulerActionIdent.RunReportAction:
                                var report = RunReportAction(context, action as StiRunReportAction, range);
                                if (!report.ResultSuccess) return report;
                                break;

                            case StiSchedulerActionIdent.RunSchedulerAction:
                                var scheduler = RunSchedulerAction(context, action as StiRunSchedulerAction, range);
                                if (!scheduler.ResultSuccess) return scheduler;
                                break;

                            case StiSchedulerActionIdent.SendEmailAction:
                                var email = RunSendEmailAction(context, action as StiSendEmailAction);
                                if (!email.ResultSuccess) return email;
                                break;

                            default:
                                // An unknown action ident throws. The catch below turns that into
                                // a failed result, and the remaining actions do not run.
                                throw StiNotRecognizedException.Get(action.Ident);
                        }

                        indexAction++;
                    }
                    return StiTaskResult.MakeFine();
                }
                catch (Exception ex)
                {
                    return StiTaskResult.MakeWrong(ex);
                }
            }

            #region Run complex actions

            /// <summary>
            /// Loads the listed items, skips keys that resolve to nothing, and deletes the rest in
            /// a single call. With no keys, or none found, it succeeds without deleting anything.
            /// </summary>
            private StiTaskResult RunDeleteAction(StiTaskContext context, StiDeleteAction action)
            {
                if (action.ItemKeys == null || action.ItemKeys.Count <= 0)
                    return StiTaskResult.MakeFine();

                var items = action.ItemKeys
                    .Select(k => StiItems.Table.Get(k, true, false))
                    .Where(i => i != null)
                    .ToList();

                if (items.Count == 0)
                    return StiTaskResult.MakeFine();

                var result = StiItems.Table.Delete(items, false, true, true, null);
                
                // items is non-empty here, so FirstOrDefault returns an item. All deleted keys go
                // in one signal to the first item's workspace, even if the items belong to several
                // workspaces.
                var workspaceKey = items.FirstOrDefault().WorkspaceKey;
                var itemSignal = new StiItemSignals.Delete {ItemKeys = items.Select(i => i.Key).ToList()};
                itemSignal.UserKey = context.Task.UserKey;
                itemSignal.OwnerUserKey = context.Task.UserKey;
                // The delete signal is sent whether or not the delete succeeded; the delete's own
                // result is returned after it.
                StiSignalWorker.SendToWorkspace(workspaceKey, itemSignal);
                
                return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
            }

            /// <summary>
            /// Transfers each listed item to the destination, one Transfer command per key through
            /// context.Commands. Every transfer reports progress over the same range.
            /// </summary>
            private StiTaskResult RunCopyAction(StiTaskContext context, StiCopyAction action, StiProgressRange range)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                if (action.ItemKeys == null || action.ItemKeys.Count <= 0)
                    return StiTaskResult.MakeFine();

                foreach (var itemKey in action.ItemKeys)
                {
                    var access = context.Commands;

                    var command = new StiItemCommands.Transfer();
                    command.AllowCreateWaitNotification = false;
                    command.AllowNotifications = task.AllowNotifications;
                    command.AllowSchedulerSignals = task.AllowSignals;

                    command.AttachmentDelivery = action.AttachmentDelivery;
                    command.DestinationItemKey = action.DestinationItemKey;
                    command.FromItemKey = itemKey;
                    command.Maximum = range.Maximum;
                    command.Minimum = range.Minimum;
                    command.NotificationKey = task.NotificationKey;
                    command.SessionKey = context.Core.SessionKey;
                    command.TaskKey = task.Key;
                    command.TaskOwner = task.GetOwnerTask();
                    command.UserKey = task.UserKey;
                    
                    var result = access.Run(command);
                    // The first failed transfer ends the loop. Items already transferred stay at
                    // the destination, and the remaining keys are not processed.
                    if (!result.ResultSuccess) return StiTaskResult.MakeWrong(result.ResultNotice);
                }

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Runs the mailing item as a RunMailing task through TaskAccess. It shares this task's
            /// key, notification key, owner and user, and it receives the action's progress range.
            /// </summary>
            private StiTaskResult RunMailingAction(StiTaskContext context, StiRunMailingAction action, StiProgressRange range)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                var access = context.TaskAccess;
                
                var command = new StiReportTasks.RunMailing();
                command.AllowActionComplete = false;
                command.AllowNotifications = task.AllowNotifications;
                command.AllowSchedulerSignals = task.AllowSignals;
                command.MailingItemKey = action.MailingItemKey;            
                command.Key = task.Key;
                command.Maximum = range.Maximum;
                command.Minimum = range.Minimum;
                command.NotificationKey = task.NotificationKey;
                command.TaskOwner = task.GetOwnerTask();
                command.UserKey = task.UserKey;
                
                // Only ResultSuccess and ResultNotice of the child result are kept.
                var result = access.Run(command, false, true);
                return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
            }

            /// <summary>
            /// Builds a RunAndTransfer task from the action's report template, parameters, exports
            /// and destination. The task runs through TaskAccess, and only its success and notice
            /// are returned.
            /// </summary>
            private StiTaskResult RunReportAction(StiTaskContext context, StiRunReportAction action, StiProgressRange range)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                var access = context.TaskAccess;
                
                var command = new StiReportTasks.RunAndTransfer();
                command.AllowActionComplete = false;
                command.AllowNotifications = task.AllowNotifications;
                command.AllowSchedulerSignals = task.AllowSignals;

                command.AttachmentDelivery = action.AttachmentDelivery;
                command.ContactListEmailSet = action.ContactListEmailSet;
                command.DestinationItemKey = action.DestinationItemKey;
                command.Expires = action.ResultExpires;
                command.ExportSet = action.ExportSet;
                command.FileItemName = action.FileItemName;
                // When the action names no result type, a document is produced.
                command.FileType = action.ResultType ?? StiFileType.Document;
                // The produced item is created visible.
                command.ItemVisibility = true;
                command.Key = task.Key;
                command.Maximum = range.Maximum;
                command.Minimum = range.Minimum;
                command.NotificationKey = task.NotificationKey;
                command.TaskOwner = task.GetOwnerTask();
                command.OverwriteIfExists = action.OverwriteIfExists;
                command.Parameters = action.Parameters; 
                command.ReportTemplateItemKey = action.ReportTemplateItemKey;
                command.UserKey = task.UserKey;
                
                var result = access.Run(command, false, true);
                return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
            }

            /// <summary>
            /// Runs another scheduler's actions as a nested Run task. When this task does not allow
            /// it, the action is skipped and counts as a success.
            /// </summary>
            private StiTaskResult RunSchedulerAction(StiTaskContext context, StiRunSchedulerAction action, StiProgressRange range)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                if (!task.AllowRunScheduler) return StiTaskResult.MakeFine();

                var schedulerItem = StiItems.Table.Get(action.SchedulerItemKey) as StiSchedulerItem;
                if (schedulerItem == null) return StiTaskResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("SchedulerItem"));

                var access = context.TaskAccess;

                var command = new StiSchedulerTasks.Run();
                command.AllowActionComplete = false;
                command.AllowNotifications = task.AllowNotifications;
                command.AllowSchedulerSignals = task.AllowSignals;
                // The nested task has AllowRunScheduler off. Any run-scheduler actions inside it
                // are therefore skipped, which keeps nesting to one level.
                command.AllowRunScheduler = false;
                // The nested task also has AllowActionComplete off, so RunTask skips its
                // completion signal and completion notification; the outer task sends them
                // instead.
                command.CallByScheduler = true;
                command.Key = task.Key;
                command.Maximum = range.Maximum;
                command.Minimum = range.Minimum;
                command.NotificationKey = task.NotificationKey;
                command.SchedulerItemKey = action.SchedulerItemKey;
                // The nested task takes the target item's current StateKey, so the state check in
                // RunTask passes for it.
                command.StateKey = schedulerItem.StateKey;
                command.TaskOwner = task.GetOwnerTask();
                // Run only, without Schedule, so the nested run does not queue the target
                // scheduler's next occurrence.
                command.Type = StiSchedulerJobType.Run;
                command.UserKey = task.UserKey;

                var result = access.Run(command, false, true);
                return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
            }

            /// <summary>
            /// Prepares the attachment items for the chosen delivery, builds the message from the
            /// action's fields and sends it under this task.
            /// </summary>
            private StiTaskResult RunSendEmailAction(StiTaskContext context, StiSendEmailAction action)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                
                var items = ShareAttachedItems(context, action.AttachmentDelivery,
                    ItemKeys.Do(action.AttachmentItemKeys).Items());
                
                var mail = StiItemEmailCreator.CreateEmail(
                    action.From, 
                    action.To,
                    action.Subject,
                    action.Body,
                    items,
                    task.UserKey,
                    action.AttachmentDelivery);
                
                var result = StiEmailWorker.SendEmail(
                    mail, 
                    context.Core.SessionKey,
                    true, 
                    context.Permissions, task);

                return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
            }
            #endregion

            /// <summary>
            /// Returns the items to attach. For Link delivery the input list is returned as it is;
            /// nulls and items that are not IStiSharedItem are kept.
            /// </summary>
            private List<StiItem> ShareAttachedItems(
                StiTaskContext context, StiMessageAttachmentDelivery delivery, List<StiItem> items)
            {
                if (delivery == StiMessageAttachmentDelivery.Link) return items;

                var list = new List<StiItem>();
                // For other deliveries, nulls and items that are not IStiSharedItem are dropped
                // from the result.
                foreach (var item in items.Where(i => i != null && i is IStiSharedItem))
                {
                    // An item that is already publicly shared is attached as it is, with no copy
                    // made.
                    if (item.IsPublicShared())
                    {
                        list.Add(item);
                        continue;
                    }

                    // Any other item is replaced by a clone. The clone gets a new key, is hidden,
                    // expires one day from now (UTC) and has the Emailed share level.
                    var newItem = item.Clone() as StiItem;
                    newItem.Key = StiKeyHelper.GenerateKey();
                    newItem.Visible = false;
                    newItem.Expires = DateTime.UtcNow.AddDays(1);
                    ((IStiSharedItem) newItem).ShareLevel = StiShareLevel.Emailed;

                    // The clone is saved before the original's Copy call is made with it; the
                    // clone, not the original, goes into the result.
                    StiItems.Table.Save(newItem);
                    item.Copy(newItem, null);
                    
                    list.Add(newItem);
                }

                return list;
            }

            /// <summary>
            /// Runs only when the task failed and the item was loaded. It stores the failure time
            /// and notice on the item, saves and signals it, then stops the scheduler by command.
            /// </summary>
            private void ProcessSchedulerError(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                if (task.ResultSuccess || schedulerItem == null) return;
                
                try
                {
                    schedulerItem.Scheduler.ErrorTime = DateTime.UtcNow;
                    schedulerItem.Scheduler.ErrorNotice = task.ResultNotice;
                    
                    StiItems.Table.Save(schedulerItem);
                    SignalItemUpdate(context, schedulerItem);

                    context.Items.StopSchedulerByCommand(schedulerItem, context.Core.SessionKey);
                }
                catch (Exception ex)
                {
                    // Errors here are only logged, so the task's recorded result stays as it was.
                    StiLog.Tasks.WriteError(ex);
                }
            }

            private void ResetSchedulerRunningStatus(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                schedulerItem.Scheduler.ErrorNotice = null;
                schedulerItem.Scheduler.ErrorTime = null;
                schedulerItem.Scheduler.LastTime = DateTime.UtcNow;
                
                StiItems.Table.Save(schedulerItem);
                SignalItemUpdate(context, schedulerItem);
            }
            
            /// <summary>
            /// Sends the item's current state to every client of its workspace, marked with the
            /// task's user as both user and owner.
            /// </summary>
            private static void SignalItemUpdate(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                
                var workspaceKey = schedulerItem.WorkspaceKey;
                var itemSignal = new StiItemSignals.Update();
                itemSignal.OwnerUserKey = task.UserKey;
                itemSignal.UserKey = task.UserKey;
                itemSignal.Items = schedulerItem.ToItems();
                
                StiSignalWorker.SendToWorkspace(workspaceKey, itemSignal);
            }

            /// <summary>
            /// Decides whether the actions run now. The task must carry the Run flag and pass the
            /// RunEvery counter; for a time-range scheduler, the current time must also lie within
            /// its start and end dates.
            /// </summary>
            private bool AllowToRun(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                if ((task.Type & StiSchedulerJobType.Run) == 0) return false;
                
                if (!CheckRunEvery(context, schedulerItem)) return false;
                
                var scheduler = schedulerItem.Scheduler as StiTimeRangeScheduler;
                // Schedulers that are not time-range ones have no date window to check.
                if (scheduler == null) return true;

                var now = DateTimeOffset.Now;

                var startDate = StiSchedulerHelper.GetStartDateOffset(scheduler);
                // These comparisons use lifted nullable operators, so a missing start or end date
                // gives false and does not block the run.
                if (now < startDate) return false;

                var endDate = StiSchedulerHelper.GetEndDateOffset(scheduler);
                if (now > endDate) return false;

                return true;
            }

            /// <summary>
            /// Marks the scheduler as stopped and clears NextTime, then saves the item and signals
            /// the update.
            /// </summary>
            private void StopScheduler(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                schedulerItem.Scheduler.SetStatus(StiSchedulerStatus.Stopped);
                schedulerItem.Scheduler.NextTime = null;
                    
                StiItems.Table.Save(schedulerItem);
                SignalItemUpdate(context, schedulerItem);
            }
            
            /// <summary>
            /// Stops the scheduler when both dates are set and the start is later than the end.
            /// Returns true only then.
            /// </summary>
            private bool StopSchedulerIfStartDateIsLargeThanEndDate(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var scheduler = schedulerItem.Scheduler as StiTimeRangeScheduler;
                if (scheduler == null) return false;
                
                var startDate = StiSchedulerHelper.GetStartDateOffset(scheduler);
                var endDate = StiSchedulerHelper.GetEndDateOffset(scheduler);

                if (startDate != null && endDate != null && startDate.Value > endDate.Value)
                {
                    StopScheduler(context, schedulerItem);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Stops the scheduler once its end date lies in the past. DateTimeOffset comparison
            /// uses the UTC instant, so differing offsets do not matter.
            /// </summary>
            private bool StopSchedulerIfEndDateArrived(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var scheduler = schedulerItem.Scheduler as StiTimeRangeScheduler;
                if (scheduler == null) return false;
                
                var now = DateTimeOffset.Now;
                var endDate = StiSchedulerHelper.GetEndDateOffset(scheduler);

                if (endDate != null && endDate.Value < now)
                {
                    StopScheduler(context, schedulerItem);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Lets a time-range scheduler run once in every RunEvery calls. With RunEvery 3 and
            /// Iteration 0, successive calls move Iteration to 1 (run), 2 (skip), then 3, which
            /// wraps to 0 (skip), then 1 (run) again.
            /// </summary>
            private bool CheckRunEvery(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                // Once schedulers, other scheduler kinds and RunEvery values below 2 always pass,
                // and no counter is kept for them.
                if (schedulerItem.Scheduler is StiOnceScheduler) return true;

                var scheduler = schedulerItem.Scheduler as StiTimeRangeScheduler;
                if (scheduler == null || scheduler.RunEvery < 2) return true;

                scheduler.Iteration++;
                if (scheduler.Iteration >= scheduler.RunEvery) scheduler.Iteration = 0;

                // The counter is saved on every counted call, including skipped ones, so it
                // carries over between queued tasks.
                StiItems.Table.Save(schedulerItem);
                SignalItemUpdate(context, schedulerItem);
                
                return scheduler.Iteration == 1;
            }

            /// <summary>
            /// Queues a scheduler Run task that is locked until the given time and carries the
            /// item's current StateKey. Callers always pass a value; null throws.
            /// </summary>
            private static void CreateTask(StiSchedulerItem schedulerItem, DateTimeOffset? timeToSchedule, StiSchedulerJobType jobType)
            {
                if (timeToSchedule == null) throw new StiNotSupportedException();
                
                // Every queued scheduling run of this item is removed before a new one is added.
                if ((jobType & StiSchedulerJobType.Schedule) > 0)
                    StiTaskManifestExt.RemoveAllSchedulerQueueTask(schedulerItem.Key, StiSchedulerJobType.Schedule);

                var task = new StiSchedulerTasks.Run();
                // LockTime takes the UTC form of the time, and TimeToSchedule keeps the offset
                // value that the next GetNextFireTime starts from.
                task.LockTime = timeToSchedule.Value.UtcDateTime;
                task.SchedulerItemKey = schedulerItem.Key;
                task.StateKey = schedulerItem.StateKey;
                task.TimeToSchedule = timeToSchedule;
                task.Type = jobType;
                
                task.NewQueueTask(null);
            }

            /// <summary>
            /// Sends a completion notification to every user named by the scheduler's notify list.
            /// This does not depend on AllowNotifications or AllowActionComplete.
            /// </summary>
            private void NotifyUsers(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                if (schedulerItem == null || schedulerItem.Scheduler == null || !schedulerItem.Scheduler.IsNotifyUsersDefined()) return;
                
                try
                {
                    var scheduler = schedulerItem.Scheduler as IStiSchedulerNotifyUsers;
                    // The Hashtable is keyed by user key, so a user reached through several roles,
                    // workspaces or direct entries is notified only once.
                    var elements = new Hashtable();
                    
                    scheduler.NotifyUsers.ForEach(key =>
                    {
                        // Each entry is tried first as a role, then as a workspace, then as a user
                        // key. The first match wins, and keys matching nothing are ignored.
                        var role = StiRoles.Table.Get(key);
                        if (role != null)
                        {
                            // A role expands to its users within the scheduler's workspace.
                            var users = StiUsers.Table.FetchAllByRole(role.Key, schedulerItem.WorkspaceKey, true);
                            if (users == null) return;

                            users.ForEach(e => elements[e.Key] = e.Key);
                            return;
                        }

                        var workspace = StiWorkspaces.Table.Get(key);
                        if (workspace != null)
                        {
                            var users = StiUsers.Table.FetchAll(workspace.Key, true, false);
                            if (users == null) return;

                            users.ForEach(e => elements[e.Key] = e.Key);
                            return;
                        }

                        var user = StiUsers.Table.GetByKey(key, true, false);
                        if (user != null) elements[key] = user.Key;
                    });
                    
                    // Each user gets a separate new notification with the task's final success or
                    // notice.
                    foreach (string userKey in elements.Keys)
                        SendNotificationSchedulerComplete(context, userKey, schedulerItem);
                }
                catch (Exception ex)
                {
                    // A failure while collecting or notifying users is only logged; users already
                    // notified keep their notifications.
                    StiLog.WriteException(ex);
                }
            }

            /// <summary>
            /// Signals the task's user that the run finished, with the notice only on failure.
            /// Nothing is sent when signals or action-complete reporting are off, as for nested
            /// runs.
            /// </summary>
            private static void SignalSchedulerComplete(StiTaskContext context)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                
                try
                {
                    if (!task.AllowSignals || !task.AllowActionComplete) return;

                    var userKey = task.UserKey;

                    var signal = new StiSchedulerSignals.RunComplete();
                    signal.ResultSuccess = task.ResultSuccess;
                    signal.ResultNotice = task.ResultSuccess ? null : task.ResultNotice;
                    signal.TaskKey = task.Key;
                    signal.UserKey = task.UserKey;
                    signal.OwnerUserKey = task.UserKey;
                    
                    StiSignalWorker.SendToUser(userKey, signal);
                }
                catch (Exception ex)
                {
                    StiLog.WriteException(ex);
                }
            }

            /// <summary>
            /// Notifications need the AllowNotifications flag and a non-empty user key to address
            /// them to.
            /// </summary>
            private static bool IsNotificationAllowed(StiTaskContext context)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                return task.AllowNotifications && !StiKeyHelper.IsEmptyKey(task.UserKey);
            }

            /// <summary>
            /// Creates a new, unlocked notification for one user. It is typed Fine on success and
            /// Error with the task's notice on failure.
            /// </summary>
            private void SendNotificationSchedulerComplete(
                StiTaskContext context, string userKey, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                
                try
                {
                    var schedulerName = schedulerItem != null ? schedulerItem.Name : string.Empty;
                    var title = StiNotice.NotificationTitleSchedulerRunning(schedulerName);
                    
                    StiNotificationCommandExt.SendToUser(
                        new StiNotification 
                        {
                            Locked = false,
                            Message = task.ResultSuccess
                                ? StiNotice.NotificationSchedulerRunningComplete(schedulerName)
                                : task.ResultNotice,
                            Type = task.ResultSuccess ? StiNotificationType.Fine : StiNotificationType.Error,
                            Title = title,
                            UserKey = userKey
                        }, 
                        userKey, context.Core.SessionKey);
                }
                catch (Exception ex)
                {
                    StiLog.WriteException(ex);
                }
            }

            /// <summary>
            /// Turns the task's shared notification into the final one: unlocked, Yellow with a
            /// completion message on success, or Error with the notice on failure. GetOrCreate
            /// makes the record if the running notice was never saved.
            /// </summary>
            private void NotificationSchedulerComplete(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;
                
                try
                {
                    // Nested runs have AllowActionComplete off and leave the shared notification
                    // to the outer task.
                    if (!IsNotificationAllowed(context) || !task.AllowActionComplete) return;
                    
                    var schedulerName = schedulerItem != null ? schedulerItem.Name : string.Empty;
                    var title = StiNotice.NotificationTitleSchedulerRunning(schedulerName);
                    var notification = StiNotifications.Table.GetOrCreate(
                        task.NotificationKey, task.UserKey);

                    notification.Title = title;
                    notification.Message = task.ResultSuccess 
                        ? StiNotice.NotificationSchedulerRunningComplete(schedulerName)
                        : task.ResultNotice;
                    notification.Locked = false;
                    notification.Type = task.ResultSuccess
                        ? StiNotificationType.Yellow
                        : StiNotificationType.Error;

                    StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
                }
                catch (Exception ex)
                {
                    StiLog.WriteException(ex);
                }
            }

            /// <summary>
            /// Saves a Blue running message under the task's NotificationKey.
            /// NotificationSchedulerComplete later overwrites the same record.
            /// </summary>
            private void NotificationSchedulerRunning(StiTaskContext context, StiSchedulerItem schedulerItem)
            {
                var task = context.Task as StiSchedulerTasks.Run;

                try
                {
                    if (!IsNotificationAllowed(context)) return;
                    
                    var schedulerName = schedulerItem != null ? schedulerItem.Name : string.Empty;
                    var title = StiNotice.NotificationTitleSchedulerRunning(schedulerName);
                    var notification = StiNotifications.Table.GetOrCreate(
                        task.NotificationKey, task.UserKey);
                    
                    notification.Title = title;
                    notification.Message = StiNotice.NotificationSchedulerRunning(schedulerName);
                    notification.Type = StiNotificationType.Blue;

                    StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
                }
                catch (Exception ex)
                {
                    StiLog.WriteException(ex);
                }
            }

            #endregion
        }
    }
}
