/*
 * Runs a report template through the app-domain worker. RunTask looks up the template only to name
 * the log entry and the rendering notification. It fills the snapshot version key and the
 * notification key and passes the whole context to StiAppDomainWorker. The worker's result, or any
 * exception, is recorded on the task, and the log is closed in finally.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;

using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiReportTasks;

namespace Stimulsoft.Server
{
    internal static partial class StiReportTaskExecutors
    {
        internal class Run : StiTaskExecutor
        {
            //для новой задачи
            public override void RunTask(StiTaskContext context)
            {
                //приведение к правильному типу задачи
                var task = context.Task as StiReportTasks.Run;

                try
                {
                    //прикрепление логов
                    var item = StiItems.Table.Get(task.ReportTemplateItemKey) as StiReportTemplateItem;
                    // A missing key, or an item that is not a template, only leaves the log name
                    // empty; no guard stops the run here.
                    var itemName = item != null ? item.Name : string.Empty;

                    context.TaskAccess.BeginLog(context.TaskLogAllowed, "Reports.[{0}].Run", itemName);

                    task.ReportSnapshotVersionKey = task.ReportSnapshotVersionKey.GetOrGeneratedKey();

                    task.NotificationKey = task.NotificationKey.GetOrGeneratedKey();
                    
                    StiReportTaskHelper.NotificationReportRendering(context, item);

                    var result = StiAppDomainWorker.GetWorker().Do(context);

                    //сделать заметку и сохранить
                    task.Make(result.ResultSuccess, result.ResultNotice, true);
                }
                catch (Exception ex)
                {
                    //для ошибок работы модуля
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
