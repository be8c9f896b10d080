/*
 * Runs a fixed sequence of maintenance jobs: refreshing cloud storages and deleting or resetting
 * expired, obsolete, lost or anonymous records across items, report hot pages, compiled reports,
 * logs, notifications, semaphores, signals, task manifests, users and sessions. Process calls
 * ProcessActions, which wraps each job in PerformAction so it is logged as a named task and kept
 * apart from the others. ThreadSleep waits for SuspendTime in one-second steps. That time is one
 * minute until the first wait ends and the configured elements-processor suspend time afterwards.
 */
using Stimulsoft.Server.Objects;
using System;
using System.Threading;

namespace Stimulsoft.Server
{
    public class StiElementsProcessor : StiProcessor
    {
        public StiElementsProcessor(IStiCore core, int? processorIndex)
            : base(core, processorIndex)
        {
        }

        #region Constants

        private const string ActionItemsCloudStoragesRefresh = "Items.Cloud.Storages.Refresh";
        private const string ActionItemsExpiredDelete = "Items.Expired.Delete";
        private const string ActionReportHotPagesDelete = "Reports.HotPages.Expired.Delete";
        private const string ActionReportHotPageRequestsExpiredDelete = "Reports.HotPageRequests.Expired.Delete";
        private const string ActionReportCompiledDelete = "Reports.Compiled.Delete";
        private const string ActionLogCleanUp = "Log.CleanUp";
        private const string ActionNotificationsLockedReset = "Notifications.Locked.Reset";
        private const string ActionSemaphoresObsoletedDelete = "Semaphores.Obsoleted.Delete";
        private const string ActionSignalsExpiredDelete = "Signals.Expired.Delete";
        private const string ActionTaskManifestsExpiredDelete = "TaskManifests.Expired.Delete";
        private const string ActionTaskManifestsLostDelete = "TaskManifests.Lost.Delete";
        private const string ActionUserAnonymousDelete = "User.Anonymous.Delete";
        private const string ActionUserActivationExpiredDelete = "User.Activation.Expired.Delete";
        private const string ActionUserResetPasswordExpiredDelete = "User.ResetPassword.Expired.Delete";
        private const string ActionUserSessionsExpiredDelete = "User.Sessions.Expired.Delete";

        #endregion

        /// <summary>
        /// The fifteen actions run one after another in the listed order on the calling thread; a
        /// failure in one is logged by PerformAction and the next one still runs.
        /// </summary>
        internal void ProcessActions()
        {
            PerformAction(ActionItemsCloudStoragesRefresh, StiCloudStorageExt.RefreshAllCloudStorages);
            PerformAction(ActionItemsExpiredDelete, StiItems.Table.DeleteAllExpired);
            PerformAction(ActionReportHotPagesDelete, StiReportHotPages.Table.DeleteAllExpired);
            PerformAction(ActionReportHotPageRequestsExpiredDelete, StiReportHotPageRequests.Table.DeleteAllExpired);
            PerformAction(ActionReportCompiledDelete, StiReportWorker.Compile.Clean);
            PerformAction(ActionLogCleanUp, StiLogs.Table.CleanUp);
            PerformAction(ActionNotificationsLockedReset, StiNotifications.Table.ResetAllLocked);
            PerformAction(ActionSemaphoresObsoletedDelete, StiSemaphores.Table.DeleteAllObsoleted);
            PerformAction(ActionSignalsExpiredDelete, StiSignals.Table.DeleteAllExpired);
            PerformAction(ActionTaskManifestsExpiredDelete, StiTaskManifests.Table.DeleteAllExpired);
            PerformAction(ActionTaskManifestsLostDelete, StiTaskManifests.Table.DeleteLosts);
            PerformAction(ActionUserAnonymousDelete, StiUsers.Table.DeleteAllAnonymous);
            PerformAction(ActionUserActivationExpiredDelete, StiUserActivations.Table.DeleteAllExpired);
            PerformAction(ActionUserResetPasswordExpiredDelete, StiUserResetPasswords.Table.DeleteAllExpired);
            PerformAction(ActionUserSessionsExpiredDelete, StiSessions.Table.DeleteAllExpired);
        }

        /// <summary>
        /// Opens a processor task entry named by actionStr, runs the delegate and logs
        /// "&lt;action&gt;...ok" on success. Any exception is written to the core log and
        /// swallowed, so PerformAction never throws to its caller.
        /// </summary>
        private void PerformAction(string actionStr, Action perform)
        {
            try
            {
                BeginTask(actionStr);
                perform();
                StiLog.Core.WriteInformation("{0}...ok", actionStr);
                EndTask();
            }
            catch (Exception e)
            {
                StiLog.Core.WriteError(e);
            }
        }

        public override string Name => "Elements-Processor";

        /// <summary>
        /// True until the first ThreadSleep finishes; it makes SuspendTime return the short initial
        /// wait.
        /// </summary>
        private bool processedFirstTime = true;

        protected override TimeSpan SuspendTime =>
            processedFirstTime
                ? TimeSpan.FromMinutes(1)
                : StiServerConfig.Processors.ElementsProcessorSuspendTime;

        protected override void Process()
        {
            ProcessActions();
        }

        /// <summary>
        /// Sleeps in one-second steps so a stop request is noticed within about a second instead of
        /// after the whole suspend time. SuspendTime is read once before the loop, and the body
        /// runs at least once. The loop continues while the remainder is zero or more. With no stop
        /// request, a one-minute wait takes 61 steps: after 60 steps the remainder is exactly zero,
        /// so one more step runs.
        /// </summary>
        protected override void ThreadSleep()
        {
            var savedTimeSpan = SuspendTime;
            do
            {
                var oneSecond = TimeSpan.FromSeconds(1);
                Thread.Sleep(oneSecond);
                savedTimeSpan -= oneSecond;
            } while (!StopRequired && savedTimeSpan.TotalMilliseconds >= 0);
            // Cleared only after the first wait, so every later wait uses the configured time.
            processedFirstTime = false;
        }
    }
}
