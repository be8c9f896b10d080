/*
 * Carries out task commands: reporting a task's status from its manifest, queuing a new task,
 * asking a running task to stop, and clearing every queued task. Status chooses its result shape
 * from the manifest's ResultType and may fill it from the manifest's stored resource. Stop does
 * not touch the task itself; it writes a stop semaphore keyed by the task key. StopAndRemoveAll
 * acts only on a Redis service bus and otherwise reports success without doing anything.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json.Converters;


namespace Stimulsoft.Server
{
    #region Tasks
    internal static class StiTaskCommandExecutors
    {
        internal class Status : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiTaskCommands.Status;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect(nameof(command.TaskKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.TaskKey).IsNotSpecified(nameof(command.TaskKey))) return;

                    // When the config flag is set, the thread blocks for one second before the
                    // manifest is read.
                    if (StiServerConfig.System.DelayForReturnTaskCommand)
                        Task.Delay(1000).Wait();

                    // A missing manifest is reported as "Task" not found.
                    var taskManifest = context.TaskManifests.Get(command.TaskKey);
                    if (command.MakeWrong().IsNull(taskManifest).IsNotFound("Task")) return;

                    // ResultType chooses the status object. Processors loads the processor list
                    // from the resource, FindResult copies ResultPageIndex from the stored find
                    // result, and null stays null if there is none. Every other type gets the
                    // plain StiStatusResult.
                    if (taskManifest.ResultType == StiStatusResultIdent.Processors)
                    {
                        command.ResultStatus =
                            new StiProcessorsStatusResult(taskManifest)
                            {
                                Processors = this.GetProcessors(context)
                            };
                    }
                    else if (taskManifest.ResultType == StiStatusResultIdent.FindResult)
                    {
                        var pages = StiTaskManifests.Resource.GetFindResult(command.TaskKey);

                        command.ResultStatus =
                            new StiFindStatusResult(taskManifest)
                            {
                                ResultPageIndex = pages?.ResultPageIndex
                            };
                    }
                    else
                    {
                        command.ResultStatus = new StiStatusResult(taskManifest);
                    }

                    // This runs after ResultStatus is set, so a failed task still returns its
                    // status together with the manifest's notice.
                    if (taskManifest.IsError)
                    {
                        command.MakeWrong(taskManifest.Notice, true);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Returns null when the task has no resource or when the unpacked text is blank;
            /// otherwise it fills a new list from the JSON text.
            /// </summary>
            private List<StiProcessorInfo> GetProcessors(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiTaskCommands.Status;

                var resource = context.TaskManifests.GetResource(command.TaskKey);
                if (resource == null)
                    return null;

                // The resource is unpacked with CydeRoer.UnpackToString before it is parsed as
                // JSON.
                string processors = CydeRoer.UnpackToString(resource);
                if (string.IsNullOrWhiteSpace(processors))
                    return null;

                var result = new List<StiProcessorInfo>();
                StiJsonHelper.LoadFromJsonString(processors, result);

                return result;
            }

        }
        internal class StopAndRemoveAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiTaskCommands.StopAndRemoveAll;
                try
                {
                    // On any other bus type the command reports success, and no tasks or manifests
                    // are removed.
                    if (StiServerConfig.Storage.ServiceBusType != StiServiceBusType.ServiceBusRedis)
                    { //skip, because only redis support stopping all queue tasks
                        command.MakeFine(true);
                        return;
                    }

                    // Queued tasks are deleted one at a time by key, and then all task manifests
                    // are cleared.
                    var tasks = StiTasks.Queue.FetchAll();
                    foreach (var task in tasks)
                    {
                        StiTasks.Queue.Delete(task.Key);
                    }

                    StiTaskManifests.Table.DeleteAll();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Queues the task from the command. Unlike Status and Stop, it has no empty-key guard, so
        /// an empty key gets past the checks.
        /// </summary>
        internal class Send : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiTaskCommands.Send;
                try
                {
                    if (command.MakeWrong().IsNull(command.Task).IsNotSpecified(nameof(command.Task))) return;

                    // The key's format is checked before StiKeyHelper.GetOrGeneratedKey replaces
                    // Task.Key with the value it returns.
                    if (command.MakeWrong().IsNotCorrectKey(command.Task.Key).IsNotCorrect("Task.Key")) return;

                    command.Task.Key = StiKeyHelper.GetOrGeneratedKey(command.Task.Key);

                    // The task is placed on the queue with a null argument.
                    command.Task.NewQueueTask(null);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        internal class Stop : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiTaskCommands.Stop;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect(nameof(command.TaskKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.TaskKey).IsNotSpecified(nameof(command.TaskKey))) return;

                    // The stop request is stored as a semaphore record keyed by the task key; the
                    // task is not stopped here.
                    StiSemaphores.Table.Create(new StiStopSemaphore
                    {
                        Key = command.TaskKey
                    });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
    }
    #endregion
}
