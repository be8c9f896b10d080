/*
 * Keeps a task's manifest, its stored status record, in step with the task's run. NewQueueTask
 * creates it in the Created state and queues the task, MakeRunning moves it to Running with an
 * optional progress value, and MakeStopped or MakeFinished set it to Stopped, Finished or Error.
 * Each change is saved to the manifests table and then reported to StiMonitorWorker. Once a
 * manifest reports IsProcessed, MakeRunning, MakeStopped and MakeFinished return without saving.
 * Every storage call sits inside a try that logs the exception, so a storage failure does not
 * propagate to the caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static class StiTaskManifestExt
    {
        /// <summary>
        /// Saves the manifest as given, without the Created state, the monitor call or the queue
        /// send that NewQueueTask adds.
        /// </summary>
        internal static void NewThreadTask(this StiTaskManifest manifest)
        {
            try
            {
                StiTaskManifests.Table.Save(manifest);
            }
            catch(Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        /// <summary>
        /// Only applies when the service bus is a queue. Each matching Run entry is removed from
        /// both the queue and the manifest table, so no orphan manifest stays behind. A job type
        /// limits it to the Run entries of that type.
        /// </summary>
        internal static void RemoveAllSchedulerQueueTask(string schedulerItemKey, StiSchedulerJobType? jobType = null)
        {
            try
            {
                if (StiServerConfig.Storage.ServiceBusType != StiServiceBusType.Queue) return;

                var allQueueItems = StiTasks.Queue.FetchAll();
                if (allQueueItems == null) return;

                // A null jobType matches every Run entry of the item. Otherwise Type is tested as
                // flags, so a Run whose type shares any bit with jobType is removed. The filtered
                // list is fully built before the first delete.
                foreach (var queueItem in allQueueItems.Where(i => i is StiSchedulerTasks.Run).Cast<StiSchedulerTasks.Run>().Where(s => s.SchedulerItemKey == schedulerItemKey && (jobType == null || (s.Type & jobType.Value) > 0)).ToList())
                {
                    StiTasks.Queue.Delete(queueItem.Key);
                    StiTaskManifests.Table.Delete(queueItem.Key);
                }
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        /// <summary>
        /// The manifest is created before the task is sent, so the record already exists once the
        /// task is in the queue. All steps share one try, so if creating the manifest throws, the
        /// task is never queued.
        /// </summary>
        internal static void NewQueueTask(this StiTask task, StiTaskManifest manifest = null)
        {
            try
            {
                manifest = manifest ?? new StiTaskManifest(task, StiStatusResultIdent.Created);
                StiTaskManifests.Table.Create(manifest);
                StiMonitorWorker.TaskNew(manifest);
                StiTasks.Queue.Send(task);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        internal static void MakeRunning(this IStiTaskCommand task)
        {
            try
            {
                // A missing manifest is built from the command and saved, so a command with no
                // stored record still gets one.
                var manifest = StiTaskManifests.Table.Get(task.TaskKey);
                if (manifest == null) manifest = new StiTaskManifest(task);
                if (manifest.IsProcessed) return;

                // Progress is cleared because this overload carries none. Started keeps the first
                // start time, so a task marked running twice still reports when it began.
                manifest.Key = task.TaskKey;
                manifest.Progress = null;
                manifest.Started = manifest.Started == null ? DateTime.UtcNow : manifest.Started;
                manifest.Status = StiTaskStatus.Running;
                StiTaskManifests.Table.Save(manifest);
                StiMonitorWorker.TaskUpdate(manifest);
            }
            catch(Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        /// <summary>
        /// Looks the manifest up by the task's key and hands it to the overload below, which builds
        /// a new one when the lookup gives null.
        /// </summary>
        internal static void MakeRunning(this StiTask task)
        {
            try
            {
                MakeRunning(StiTaskManifests.Table.Get(task.Key), task);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        internal static void MakeRunning(this StiTaskManifest manifest, StiTask task)
        {
            try
            {
                if (manifest == null) manifest = new StiTaskManifest(task, StiStatusResultIdent.Created);
                if (manifest.IsProcessed) return;

                manifest.Key = task.Key;
                manifest.Progress = null;
                manifest.Started = manifest.Started == null ? DateTime.UtcNow : manifest.Started;
                manifest.Status = StiTaskStatus.Running;
                StiTaskManifests.Table.Save(manifest);
                StiMonitorWorker.TaskUpdate(manifest);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        internal static void MakeRunning(this IStiTaskCommand task, float progress)
        {
            try
            {
                var manifest = StiTaskManifests.Table.Get(task.TaskKey);
                if (manifest == null) manifest = new StiTaskManifest(task);
                if (manifest.IsProcessed) return;
                manifest.Started = manifest.Started == null ? DateTime.UtcNow : manifest.Started;
                manifest.Key = task.TaskKey;
                manifest.Progress = progress;
                manifest.Status = StiTaskStatus.Running;
                StiTaskManifests.Table.Save(manifest);
                StiMonitorWorker.TaskUpdate(manifest);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        /// <summary>
        /// Repeated calls keep Started and overwrite Progress, so the manifest holds only the
        /// latest reported value.
        /// </summary>
        internal static void MakeRunning(this StiTask task, float progress)
        {
            try
            {
                var manifest = StiTaskManifests.Table.Get(task.Key);
                if (manifest == null) manifest = new StiTaskManifest(task, StiStatusResultIdent.Created);
                if (manifest.IsProcessed) return;
                manifest.Started = manifest.Started == null ? DateTime.UtcNow : manifest.Started;
                manifest.Progress = progress;
                manifest.Status = StiTaskStatus.Running;
                StiTaskManifests.Table.Save(manifest);
                StiMonitorWorker.TaskUpdate(manifest);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        /// <summary>
        /// Sets Stopped and clears progress; unlike MakeFinished it sets no Processed time and
        /// attaches no notice.
        /// </summary>
        internal static void MakeStopped(string taskKey)
        {
            try
            {
                var manifest = StiTaskManifests.Table.Get(taskKey);
                if (manifest == null) manifest = new StiTaskManifest();
                if (manifest.IsProcessed) return;
                manifest.Progress = null;
                manifest.Status = StiTaskStatus.Stopped;
                StiTaskManifests.Table.Save(manifest);
                StiMonitorWorker.TaskUpdate(manifest);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }

        /// <summary>
        /// A StiServerException carries its own notice, which is passed on unchanged; any other
        /// exception is wrapped with StiNotice.Create. Both cases end in the Error state.
        /// </summary>
        internal static void MakeWrong(string taskKey, Exception exception)
        {
            if (exception is StiServerException)
                MakeFinished(taskKey, false, ((StiServerException)exception).Notice);
            else
                MakeFinished(taskKey, false, StiNotice.Create(exception));
        }

        internal static void MakeFinished(StiTask task)
        {
            MakeFinished(task.Key, task.ResultSuccess, task.ResultNotice);
        }

        internal static void MakeFinished(IStiTaskCommand taskCommand)
        {
            var command = taskCommand as StiCommand;            
            // TaskKey is used when StiKeyHelper accepts it as a key; otherwise the manifest is
            // looked up under ResultTaskKey. The outcome comes from the command's StiCommand
            // result fields.
            MakeFinished(StiKeyHelper.IsKey(taskCommand.TaskKey) ? taskCommand.TaskKey : taskCommand.ResultTaskKey, command.ResultSuccess, command.ResultNotice);
        }

        internal static void MakeFinished(this string taskKey, bool resultSuccess, StiNotice resultNotice)
        {
            try
            {
                var manifest = StiTaskManifests.Table.Get(taskKey);
                if (manifest == null) manifest = new StiTaskManifest();
                if (manifest.IsProcessed) return;
                manifest.Notice = resultNotice;
                // Example: resultSuccess false with a notice gives Status Error, that notice, and
                // Processed set to the current UTC time.
                manifest.Status = resultSuccess ? StiTaskStatus.Finished : StiTaskStatus.Error;
                manifest.Processed = DateTime.UtcNow;
                StiTaskManifests.Table.Save(manifest);
                StiMonitorWorker.TaskUpdate(manifest);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
        }
    }
}
