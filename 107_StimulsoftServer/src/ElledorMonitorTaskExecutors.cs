using Stimulsoft.Base.Helpers;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Objects.ElledorMonitorSignals;
using Stimulsoft.Server.Objects.ElledorMonitorTasks;
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Stimulsoft.Server
{
    internal static class ElledorMonitorTaskExecutors
    {
        #region Classes
        /// <summary>
        /// That class resume (continue) or interrupt the execute of the processor of the reports or dashboards depending on the passed status
        /// </summary>
        internal class SetProcessorStatus : ElledorTaskExecutor
        {
            public override void RunTask(ElledorTaskContext context)
            {
                var task = context.Task as Stimulsoft.Server.Objects.ElledorMonitorTasks.SetProcessorStatus;

                try
                {
                    // Each validation marks the task wrong and returns early, so the task never
                    // reaches MakeFine after a failed check.
                    if (task.MakeWrong().IsNull(task.Status).IsNotSpecified("Status")) return;
                    if (task.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(task.ProcessorName)).IsNotSpecified("ProcessorName")) return;
                    // Processor names are matched exactly and case-sensitively; with duplicate
                    // names only the first processor is affected.
                    var processor = context.Core.Processors.FirstOrDefault(e => e.ProcessorName == task.ProcessorName);
                    if (task.MakeWrong().IsNull(processor).IsNotFound("Processor")) return;

                    // task.Status is known non-null here because the check above returns when it
                    // is missing; any other status value falls through the switch and the task is
                    // still marked fine.
                    switch (task.Status.Value) {
                        case ElledorProcessorStatus.Paused:
                            processor.Pause();
                            break;
                        case ElledorProcessorStatus.Started:
                            // A paused processor is resumed with Continue rather than restarted,
                            // so Start is only used when it is not paused.
                            if (processor.ProcessorStatus == ElledorProcessorStatus.Paused)
                                processor.Continue();
                            else
                                processor.Start();
                            break;
                        case ElledorProcessorStatus.Stopped:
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
        internal class Check : ElledorTaskExecutor
        {
            public override void RunTask(ElledorTaskContext context)
            {
                var task = context.Task as Stimulsoft.Server.Objects.ElledorMonitorTasks.Check; 
                try
                {
                    if (task.MakeWrong().IsNull(task.Part).IsNotSpecified("Part")) return;

                    // The requested system part is translated to its web counterpart before the
                    // check; web parts passed directly are rejected by ConvertSystemToWeb and end
                    // up as a failed task.
                    var result = ElledorMonitorCheckHelper.CheckWebAndSystemWorkers(ConvertSystemToWeb(task.Part.Value));
                    // The check result is recorded first, then MakeFine runs after the try block.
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
            /// Maps each system part to its web counterpart, for example SystemWorker to WebWorker.
            /// Web parts throw a not-supported exception and unknown values throw a not-recognized
            /// exception.
            /// </summary>
            private ElledorServerPart ConvertSystemToWeb(ElledorServerPart part)
            {
                switch (part)
                {
                    case ElledorServerPart.WebDesignerHandler:
                    case ElledorServerPart.WebWorker:
                    case ElledorServerPart.WebDatabase:
                    case ElledorServerPart.WebAppDataStorage:
                        throw new ElledorNotSupportedException(string.Format("The '{0}' is not support!", part));

                    case ElledorServerPart.SystemHandler:
                        return ElledorServerPart.WebDesignerHandler;

                    case ElledorServerPart.SystemWorker:
                        return ElledorServerPart.WebWorker;

                    case ElledorServerPart.SystemDatabase:
                        return ElledorServerPart.WebDatabase;

                    case ElledorServerPart.SystemAppDataStorage:
                        return ElledorServerPart.WebAppDataStorage;

                    default:
                        throw ElledorNotRecognizedException.Get(part);
                }
            }
        }

        /// <summary>
        /// Sends the completion signal to the requesting user and saves the information of the current processors as a task resource
        /// </summary>
        internal class RetrieveProcessors : ElledorTaskExecutor
        {
            public override void RunTask(ElledorTaskContext context)
            {
                var task = context.Task as Stimulsoft.Server.Objects.ElledorMonitorTasks.RetrieveProcessors;

                try
                {
                    var processors = context.Core.Processors.Select(e => e.GetProcessorInfo()).ToList();

                    var userKey = task.UserKey;

                    // The completion signal carries the task's current result fields, which are
                    // set before MakeFine runs at the end of this method.
                    RetrieveProcessorsComplete response = new RetrieveProcessorsComplete();
                    response.TaskKey = task.Key;
                    response.OwnerUserKey = task.UserKey;
                    response.ResultSuccess = task.ResultSuccess;
                    response.ResultNotice = task.ResultNotice;

                    // The user is signalled before the resource is saved, so a failure while
                    // saving still marks the task wrong after the signal has been sent.
                    ElledorSignalWorker.SendToUser(userKey, response);

                    SaveProcessors(context, processors);

                }
                catch (Exception ex)
                {
                    task.MakeWrong(ex);
                    return;
                }

                task.MakeFine();
            }

            private void SaveProcessors(ElledorTaskContext context, List<ElledorProcessorInfo> processors)
            {
                var task = context.Task as Stimulsoft.Server.Objects.ElledorMonitorTasks.RetrieveProcessors;
                if (processors == null) return;

                // The processor list is stored as packed JSON under the task key, so a repeat run
                // for the same task writes to that same key.
                var json = ElledorJsonHelper.SaveToJsonString(processors);
                context.TaskManifests.SaveResource(task.Key, CydeRoer.PackToBytes(json, true));
            }
        }

        #endregion
    }
}
