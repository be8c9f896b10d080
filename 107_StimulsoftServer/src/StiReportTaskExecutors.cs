/*
 * Exports a report snapshot through the app-domain worker. RunTask looks up the snapshot only to
 * name the log entry and the exporting notification. It fills the file item version key and the
 * notification key, runs the worker on the whole context, and records its result, or any
 * exception, on the task before closing the log.
 */
using System;

using Stimulsoft.Base;
using Stimulsoft.Report;

using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiReportTasks;

namespace Stimulsoft.Server
{
    internal static partial class StiReportTaskExecutors
    {
        internal class Export : StiTaskExecutor
        {
            //для новой задачи
            public override void RunTask(StiTaskContext context)
            {
                //приведение к правильному типу задачи
                var task = context.Task as StiReportTasks.Export;

                try
                {
                    //прикрепление логов
                    var item = StiItems.Table.Get(task.ReportSnapshotItemKey);
                    // A missing item only leaves the log name empty; no guard stops the export
                    // here.
                    var itemName = item != null ? item.Name : string.Empty;

                    context.TaskAccess.BeginLog(context.TaskLogAllowed, "Reports.[{0}].Export", itemName);

                    task.FileItemVersionKey = task.FileItemVersionKey.GetOrGeneratedKey();

                    task.NotificationKey = task.NotificationKey.GetOrGeneratedKey();

                    StiReportTaskHelper.NotificationReportExporting(context, item);

                    var result = StiAppDomainWorker.GetWorker().Do(context);

                    task.Make(result.ResultSuccess, result.ResultNotice, true);
                }
                catch (Exception ex)
                {
                    task.MakeWrong(ex, true);
                }
                finally
                {
                    //закрытие логов
                    context.TaskAccess.EndLog(context.TaskLogAllowed);
                }
            }
        }
    }
}
