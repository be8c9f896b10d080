/*
 * Takes queued tasks one at a time and runs each through an executor chosen by its task ident,
 * keeping the task manifest's running state and the user's failure notification up to date. The
 * processor also serves as the execution context and task access handed to every executor: it
 * exposes lazily created helpers for commands, e-mail, items, permissions, task manifests and
 * thread tasks. Process counts consecutive failed passes in a static counter; after six in a row
 * it writes an error file and stops the server agent. The polling delay starts at 10 ms and grows
 * while the queue stays empty, depending on the storage and service bus configuration.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;

namespace Stimulsoft.Server
{
    public class StiTasksProcessor : StiProcessor, IStiExecutionContext, IStiTaskAccess
    {
        #region IStiTask
        /// <summary>
        /// Each check forwards to StiPermissionsHelper with the owning processor's IsCore flag,
        /// which this processor always reports as true.
        /// </summary>
        public class PermissionAccess : IStiPermissionAccess
        {
            private StiTasksProcessor processor;

            public bool Check(StiItem item, StiPermissions permissions, StiCommand command)
            {
                return StiPermissionsHelper.Check(processor.IsCore, item, permissions, command);
            }

            public StiPermissionsResult Check(StiCommandPermissions permissions, StiCommand command)
            {
                return StiPermissionsHelper.Check(processor.IsCore, permissions, command);
            }

            public StiPermissionsResult Check(StiItem item, StiPermissions permissions, string sessionKey)
            {
                return StiPermissionsHelper.Check(processor.IsCore, item, permissions, sessionKey);
            }

            public PermissionAccess(StiTasksProcessor processor)
            {
                this.processor = processor;
            }
        }

        /// <summary>
        /// Each method builds the matching user e-mail with StiUserEmailCreator and sends it
        /// through StiEmailWorker.SendEmail with the same fixed arguments and the owning
        /// processor's Permissions helper.
        /// </summary>
        public class EmailAccess : IStiEmailAccess
        {
            private StiTasksProcessor processor;

            public StiTaskResult SendInvite(string userName, StiUserInvite invite)
            {
                return StiEmailWorker.SendEmail(StiUserEmailCreator.CreateInviteEmail(userName, invite), null, true, processor.Permissions);
            }

            public StiTaskResult SendResetPassword(StiUser user, StiUserResetPassword resetPassword)
            {
                return StiEmailWorker.SendEmail(StiUserEmailCreator.CreateResetPasswordEmail(user, resetPassword), null, true, processor.Permissions);
            }

            public StiTaskResult SendSubscribeNewsletters(StiUser user, string password)
            {
                return StiEmailWorker.SendEmail(StiUserEmailCreator.CreateSubscribeNewslettersEmail(user, password), null, true, processor.Permissions);
            }

            public StiTaskResult SendUserNamePassword(StiUser user, string password)
            {
                return StiEmailWorker.SendEmail(StiUserEmailCreator.CreateUsernamePasswordEmail(user, password), null, true, processor.Permissions);
            }

            public StiTaskResult SendSignUp(StiUser user, StiUserActivation activateUserKey)
            {
                return StiEmailWorker.SendEmail(StiUserEmailCreator.CreateSignUpEmail(user, activateUserKey), null, true, processor.Permissions);
            }

            public EmailAccess(StiTasksProcessor processor)
            {
                this.processor = processor;
            }
        }

        /// <summary>
        /// Save and SetShare pass the stored execution context along with the session key.
        /// StopSchedulerByCommand casts with "as", so an item that is not a StiSchedulerItem
        /// reaches SetStatus as null.
        /// </summary>
        public class ItemAccess : IStiItemAccess
        {
            private IStiExecutionContext context;

            public void SaveByCommand(StiItem item, string sessionKey)
            {
                StiItemCommandExt.Save(context, item, sessionKey);
            }

            public void SetShareByCommand(StiItem item, StiShareLevel level, string sessionKey)
            {
                StiItemCommandExt.SetShare(context, item, level, sessionKey);
            }

            public void StopSchedulerByCommand(StiItem item, string sessionKey)
            {
                StiSchedulerItemCommandExt.SetStatus(item as StiSchedulerItem, StiSchedulerStatus.Stopping, sessionKey);
            }

            public ItemAccess(IStiExecutionContext context)
            {
                this.context = context;
            }
        }

        /// <summary>
        /// Holds no state; every member forwards directly to the StiTaskManifests table or its
        /// resource store.
        /// </summary>
        public class TaskManifestAccess : IStiTaskManifestAccess
        {
            public System.Collections.Generic.List<StiTaskManifest> FetchAll()
            {
                return StiTaskManifests.Table.FetchAll();
            }

            public System.Collections.Generic.List<StiTaskManifest> FetchAll(int index, int count)
            {
                return StiTaskManifests.Table.FetchAll(index, count);
            }

            public void NewThreadTask(StiTaskManifest manifest)
            {
                manifest.NewThreadTask();
            }

            public void NewQueueTask(StiTask task, StiTaskManifest manifest = null)
            {
                task.NewQueueTask(manifest);
            }

            public void SaveResource(string key, byte[] bytes)
            {
                StiTaskManifests.Resource.Save(key, bytes);
            }

            public byte[] GetResource(string key)
            {
                return StiTaskManifests.Resource.Get(key);
            }

            public StiTaskManifest Get(string key)
            {
                return StiTaskManifests.Table.Get(key);
            }
        }

        /// <summary>
        /// Each call constructs and starts a new StiCore and runs the task on that core's own tasks
        /// processor, returning the task it produces.
        /// </summary>
        public class ThreadTaskAccess : IStiThreadTaskAccess
        {
            public StiTask RunTask(StiTask task)
            {
                StiCore core = new StiCore(false, false);
                core.Start(false);
                return core.TasksProcessor.Run(task);
            }
        }

        public class CommandAccess : IStiCommandAccess
        {
            public StiCommand Run(StiCommand command)
            {
                return StiCommandWorker.Core.RunOnCore(command);
            }
        }

        private IStiCommandAccess commands;
        /// <summary>
        /// Each helper property creates its object on first use and returns the same instance
        /// afterwards. ItemAccess, EmailAccess and PermissionAccess are given this processor; the
        /// others need no owner.
        /// </summary>
        public IStiCommandAccess Commands => commands ?? (commands = new CommandAccess());

        private IStiEmailAccess emails;
        public IStiEmailAccess Emails => emails ?? (emails = new EmailAccess(this));

        private IStiItemAccess items;
        public IStiItemAccess Items => items ?? (items = new ItemAccess(this));

        private IStiPermissionAccess permissions;
        public IStiPermissionAccess Permissions => permissions ?? (permissions = new PermissionAccess(this));

        private IStiTaskManifestAccess taskManifests;
        public IStiTaskManifestAccess TaskManifests => taskManifests ?? (taskManifests = new TaskManifestAccess());

        private IStiThreadTaskAccess threadTasks;
        public IStiThreadTaskAccess ThreadTasks => threadTasks ?? (threadTasks = new ThreadTaskAccess());
        #endregion

        /// <summary>
        /// When taskStatusManagement is true, the manifest is marked running before execution and
        /// the finally block marks the task finished even if execution throws. Exceptions are not
        /// caught here, so they reach the caller after that cleanup. Nested runs from a command
        /// list pass false, so only the outer task touches manifest state.
        /// </summary>
        public StiTask Run(StiTask task, bool taskStatusManagement = true, bool taskLogAllowed = true)
        {
            try
            {
                // The manifest is only used when status management is on.
                var manifest = StiTaskManifests.Table.Get(task.Key);

                if (taskStatusManagement)
                    manifest.MakeRunning(task);

                task = RunTaskInternal(task, taskLogAllowed);

                // A failure notification is sent unless the executor has already handled one.
                if (!task.ResultNotificationErrorProcessed)
                    ProcessErrorNotification(task);

                return task;
            }
            finally
            {
                // The null check matters because task is reassigned from RunTaskInternal's result.
                if (task != null && taskStatusManagement)
                    task.MakeFinished();
            }
        }

        /// <summary>
        /// When logging is disabled nothing is formatted or recorded. Otherwise the message is
        /// formatted with args, for example "Commands.Order.[{0}].Run" with key K gives
        /// "Commands.Order.[K].Run", opened as a processor task entry and written to the
        /// connections log. Calls must be paired with EndLog using the same flag.
        /// </summary>
        public void BeginLog(bool taskLogAllowed, string message, params object[] args)
        {
            if (!taskLogAllowed) return;
            string log = string.Format(message, args);
            BeginTask(log);
            StiLog.Connections.WriteInformation(log);
        }

        public void EndLog(bool taskLogAllowed)
        {
            if (taskLogAllowed)
                EndTask();
        }

        /// <summary>
        /// Acts only on failed tasks that carry both a notification key and a user key, and only if
        /// that notification still exists. It is turned into an unlocked alert showing the task's
        /// notice, or a generic task-failed notice, with progress cleared. It is saved under the
        /// core session key. Errors are logged rather than rethrown, so Run still returns the task.
        /// </summary>
        private void ProcessErrorNotification(StiTask task)
        {
            if (task.ResultSuccess) return;

            if (StiKeyHelper.IsEmptyKey(task.NotificationKey) || StiKeyHelper.IsEmptyKey(task.UserKey))
                return;

            try
            {
                var notification = StiNotifications.Table.Get(task.NotificationKey);
                if (notification == null) return;

                notification.Locked = false;
                notification.Message = task.ResultNotice ?? StiNotice.Create(StiNoticeIdent.Task_Failed_2);
                notification.Progress = null;
                notification.Type = StiNotificationType.Alert;
                notification.UserKey = notification.UserKey;
                StiNotificationCommandExt.Save(Core.SessionKey, notification);
            }
            catch (Exception e)
            {
                StiLog.Tasks.WriteError(e);
            }
        }

        /// <summary>
        /// Executors are created fresh for each task and receive a StiTaskContext that passes this
        /// processor twice, as execution context and as task access, plus the logging flag. An
        /// unrecognized ident throws, and the exception propagates out of Run.
        /// </summary>
        private StiTask RunTaskInternal(StiTask task, bool taskLogAllowed = true)
        {
            switch (task.Ident)
            {
                case StiTaskIdent.CommandListRun:
                    RunCommandListRunTask(task as StiCommandListTasks.Run, taskLogAllowed);
                    break;

                case StiTaskIdent.MonitorCheck:
                    new StiMonitorTaskExecutors.Check().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.MonitorRetrieveProcessors:
                    new StiMonitorTaskExecutors.RetrieveProcessors().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.MonitorSetProcessorStatus:
                    new StiMonitorTaskExecutors.SetProcessorStatus().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.ReportExport:
                    new StiReportTaskExecutors.Export().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.ReportExportAndTransfer:
                    new StiReportTaskExecutors.ExportAndTransfer().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.ReportRun:
                    new StiReportTaskExecutors.Run().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.ReportRunAndTransfer:
                    new StiReportTaskExecutors.RunAndTransfer().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.ReportRunMailing:
                    new StiReportTaskExecutors.RunMailing().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                case StiTaskIdent.SchedulerRun:
                    new StiSchedulerTaskExecutors.Run().RunTask(new StiTaskContext(task, this, this, taskLogAllowed));
                    break;

                default:
                    throw StiNotRecognizedException.Get(task.Ident);
            }

            return task;
        }

        /// <summary>
        /// Always true here; PermissionAccess passes it to every permission check.
        /// </summary>
        public bool IsCore => true;

        /// <summary>
        /// Runs the listed commands in order under the core session key, stopping at the first one
        /// whose ResultSuccess is false and marking the list wrong with that command's notice.
        /// Nested task-run commands get a key if they lack one and run through Run without status
        /// management; other commands go through Commands.Run. An exception marks the list wrong.
        /// MakeFine is reached only when every command succeeds.
        /// </summary>
        private void RunCommandListRunTask(StiCommandListTasks.Run task, bool taskLogAllowed = true)
        {
            try
            {
                // If the command list is missing, the method returns without running anything.
                if (task.MakeWrong().IsNull(task.Commands).IsNotSpecified(nameof(task.Commands)))
                    return;

                BeginLog(taskLogAllowed, "Commands.Order.[{0}].Run", task.Key);

                foreach (var command in task.Commands)
                {
                    // Null entries are skipped rather than treated as failures.
                    if (command == null) continue;
                    command.SessionKey = Core.SessionKey;

                    if (command is StiTaskCommands.Run batchCommand)
                    {
                        if (batchCommand.MakeWrong().IsNull(batchCommand.Task).IsNotSpecified(nameof(batchCommand.Task)))
                            return;

                        batchCommand.Task.Key = StiKeyHelper.GetOrGeneratedKey(batchCommand.Task.Key);
                        Run(batchCommand.Task, false);
                    }
                    else
                    {
                        Commands.Run(command);
                    }

                    if (task.MakeWrong().IsFalse(command.ResultSuccess).Get(command.ResultNotice)) return;
                }
            }
            catch (Exception e)
            {
                task.MakeWrong(e);
                return;
            }
            finally
            {
                EndLog(taskLogAllowed);
            }

            task.MakeFine();
        }

        /// <summary>
        /// Polling delay used by SuspendTime: 10 ms after any received task, and larger while the
        /// queue stays empty.
        /// </summary>
        private TimeSpan suspendTime = TimeSpan.FromMilliseconds(10);

        public StiTasksProcessor(IStiCore core, int? processorIndex) : base(core, processorIndex)
        {
        }

        public override string Name => "Tasks-Processor";

        protected override TimeSpan SuspendTime => suspendTime;

        /// <summary>
        /// Static, so it is shared by every instance in the process. It counts consecutive failed
        /// passes and is reset by any successful pass.
        /// </summary>
        private static int failedTaskReceivingCount;

        /// <summary>
        /// ProcessTasks handles errors raised once a task is received. This catch therefore sees
        /// failures of the queue Receive call or of deleting the error file. The sixth consecutive
        /// failure (count greater than 5) records the exception in the error file and stops the
        /// agent.
        /// </summary>
        protected override void Process()
        {
            try
            {
                ProcessTasks();
                failedTaskReceivingCount = 0;

                // A successful pass removes any error file left by an earlier shutdown.
                StiServerFile.TaskProcessorError.Delete();
            }
            catch (Exception e)
            {
                StiLog.Tasks.WriteError(e);
                failedTaskReceivingCount++;

                if (failedTaskReceivingCount > 5)
                {
                    StiServerFile.TaskProcessorError.WriteError(StiExceptionConverter.ConvertToString(e));
                    StiServerAgentAssembly.Stop(Core as StiCore);
                }
            }
        }

        /// <summary>
        /// On an empty queue the delay backs off. A Jet311 database uses a fixed one second. With a
        /// Redis cache service bus, each empty poll adds 10 ms until the configured limit is
        /// reached; for a 100 ms limit the delay goes 10, 20, ... 100 over nine empty polls and
        /// then stays. Other bus types keep the current delay.
        /// </summary>
        protected void ProcessTasks()
        {
            var task = StiTasks.Queue.Receive(false);
            try
            {
                if (task == null)
                {
                    if (StiServerConfig.Storage.DatabaseType == PriviVelType.Jet311)
                        suspendTime = TimeSpan.FromSeconds(1);
                    else if (suspendTime < StiServerConfig.Processors.TasksProcessorSuspendTime &&
                        StiServerConfig.Storage.ServiceBusType == StiServiceBusType.RedisCache)
                    {
                        suspendTime += TimeSpan.FromMilliseconds(10);
                    }
                    return;
                }

                suspendTime = TimeSpan.FromMilliseconds(10);
                // Complete is called before Run, so acknowledging the task in the queue does not
                // depend on how the run turns out.
                StiTasks.Queue.Complete(task);
                Run(task);
            }
            catch (Exception e)
            {
                // Errors from running a task are logged here and do not count toward the failure
                // counter in Process.
                StiLog.Tasks.WriteError(e);
            }
        }
    }
}
