/*
 * Runs three kinds of monitor task against the server core: it changes a named processor's run
 * state, checks a server part, or saves a snapshot of all processors. Each executor casts the
 * context's task to its own task type and checks the required fields. It then does the work and
 * records the outcome on that task. Any exception thrown along the way is caught and stored
 * through MakeWrong. RetrieveProcessors also stores a JSON resource under the task key, then
 * signals the requesting user.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiMonitorSignals;
using static Stimulsoft.Server.Objects.StiMonitorTasks;
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Stimulsoft.Server
{
    internal static class StiMonitorTaskExecutors
    {
        #region Classes
        /// <summary>
        /// That class resume (continue) or interrupt the execute of the processor of the reports or dashboards depending on the passed status
        /// </summary>
        internal class SetProcessorStatus : StiTaskExecutor
        {
            public override void RunTask(StiTaskContext context)
            {
                var task = context.Task as Stimulsoft.Server.Objects.StiMonitorTasks.SetProcessorStatus;

                try
                {
                    // Each guard chain returns early when it yields true, so MakeFine at the end
                    // is not reached for a missing status, a blank name or an unknown processor.
                    if (task.MakeWrong().IsNull(task.Status).IsNotSpecified("Status")) return;
                    if (task.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(task.ProcessorName)).IsNotSpecified("ProcessorName")) return;
                    var processor = context.Core.Processors.FirstOrDefault(e => e.ProcessorName == task.ProcessorName);
                    if (task.MakeWrong().IsNull(processor).IsNotFound("Processor")) return;

                    switch (task.Status.Value) {
                        case StiProcessorStatus.Paused:
                            processor.Pause();
                            break;
                        // Started resumes a paused processor with Continue and uses Start for any
                        // other state. For example, Paused goes through Continue, while Stopped
                        // goes through Start.
                        case StiProcessorStatus.Started:
                            if (processor.ProcessorStatus == StiProcessorStatus.Paused)
                                processor.Continue();
                            else
                                processor.Start();
                            break;
                        case StiProcessorStatus.Stopped:
                            processor.Stop();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    task.MakeWrong(ex);
                    return;
                }

                task.MakeFine();
            }
        }
        /// <summary>
        /// Checks a server part given in its System form by handing the matching Web part to
        /// StiMonitorCheckHelper.
        /// </summary>
        internal class Check : StiTaskExecutor
        {
            public override void RunTask(StiTaskContext context)
            {
                var task = context.Task as Stimulsoft.Server.Objects.StiMonitorTasks.Check; 
                try
                {
                    if (task.MakeWrong().IsNull(task.Part).IsNotSpecified("Part")) return;

                    var result = StiMonitorCheckHelper.CheckWebAndSystemWorkers(ConvertSystemToWeb(task.Part.Value));
                    // Copies the checker's success flag and notice onto the task before MakeFine
                    // runs.
                    task.Make(result.ResultSuccess, result.ResultNotice, true);
                }
                catch (Exception ex)
                {
                    task.MakeWrong(ex);
                    return;
                }

                task.MakeFine();
            }

            /// <summary>
            /// Maps each System part to its Web counterpart; for example, SystemWorker becomes
            /// WebWorker. Web parts and unlisted values throw, and the catch in RunTask records
            /// that exception on the task.
            /// </summary>
            private StiServerPart ConvertSystemToWeb(StiServerPart part)
            {
                switch (part)
                {
                    case StiServerPart.WebDesignerHandler:
                    case StiServerPart.WebWorker:
                    case StiServerPart.WebWorkerDatabase:
                    case StiServerPart.WebAppDataStorage:
                        throw new StiNotSupportedException(string.Format("The '{0}' is not support!", part));

                    case StiServerPart.SystemHandler:
                        return StiServerPart.WebDesignerHandler;

                    case StiServerPart.SystemWorker:
                        return StiServerPart.WebWorker;

                    case StiServerPart.SystemWorkerDatabase:
                        return StiServerPart.WebWorkerDatabase;

                    case StiServerPart.SystemAppDataStorage:
                        return StiServerPart.WebAppDataStorage;

                    default:
                        throw StiNotRecognizedException.Get(part);
                }
            }
        }

        /// <summary>
        /// Saves the information of the current processors as a task resource and sends the completion signal to the requesting user
        /// </summary>
        internal class RetrieveProcessors : StiTaskExecutor
        {
            public override void RunTask(StiTaskContext context)
            {
                var task = context.Task as Stimulsoft.Server.Objects.StiMonitorTasks.RetrieveProcessors;

                try
                {
                    // ToList evaluates GetProcessorInfo on every processor before anything is
                    // serialized.
                    var processors = context.Core.Processors.Select(e => e.GetProcessorInfo()).ToList();

                    SaveProcessors(context, processors);

                    task.MakeFine();
                }
                catch (Exception ex)
                {
                    task.MakeWrong(ex);
                }

                // The user key is read after the try block, so the signal is built whether or not
                // saving succeeded.
                var userKey = task.UserKey;

                // The completion signal goes out after the resource is saved and carries the
                // task's final result fields, on failure too.
                RetrieveProcessorsComplete response = new RetrieveProcessorsComplete();
                response.TaskKey = task.Key;
                response.OwnerUserKey = task.UserKey;
                response.ResultSuccess = task.ResultSuccess;
                response.ResultNotice = task.ResultNotice;

                StiSignalWorker.SendToUser(userKey, response);
            }

            private void SaveProcessors(StiTaskContext context, List<StiProcessorInfo> processors)
            {
                // Reads the task from the context again so the resource can be stored under that
                // task's key.
                var task = context.Task as Stimulsoft.Server.Objects.StiMonitorTasks.RetrieveProcessors;
                if (processors == null) return;

                var json = StiJsonHelper.SaveToJsonString(processors);
                // The JSON text is passed through CydeRoer.PackToBytes before saving; a reader of
                // this resource must reverse that step to recover the list.
                context.TaskManifests.SaveResource(task.Key, CydeRoer.PackToBytes(json, true));
            }
        }

        #endregion
    }
}
