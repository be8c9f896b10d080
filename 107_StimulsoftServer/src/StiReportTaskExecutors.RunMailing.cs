/*
 * Runs a mailing task. RunTask checks that the mailing key is given, that it names an existing
 * StiMailingItem, and that this item points to an existing data item. It then opens the log, fills
 * the task and notification keys, sends the mailing notification and hands the whole context to
 * the app-domain worker. The worker's result, or any exception, is recorded on the task, and the
 * log is closed in finally.
 */
using System;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiReportTasks;

namespace Stimulsoft.Server
{
    internal static partial class StiReportTaskExecutors
    {
        /// <summary>
        /// Derives from RunAndTransfer but replaces RunTask entirely, so none of that class's
        /// destination handling runs here.
        /// </summary>
        internal class RunMailing : RunAndTransfer
        {
            public override void RunTask(StiTaskContext context) 
            {
                var task = context.Task as StiReportTasks.RunMailing;
                
                try
                {
                    if (task.MakeWrong().IsEmptyKey(task.MailingItemKey).IsNotSpecified("MailingItemKey"))
                        return;

                    var mailingItem = StiItems.Table.Get(task.MailingItemKey);

                    if (task.MakeWrong().IsNull(mailingItem).WithSpecifiedKeyIsNotFound("MailingItem"))
                        return;

                    var reportMailingItem = mailingItem as StiMailingItem;

                    // The as-cast above gives null for an item of another type, so this guard
                    // rejects an item that exists but is not a mailing.
                    if (task.MakeWrong().IsNull(reportMailingItem).SpecifiedItemIsNot("MailingItem"))
                        return;

                    if (task.MakeWrong().IsEmptyKey(reportMailingItem.DataItemKey).IsNotSpecified("DataItemKey"))
                        return;

                    var dataSourceItem = StiItems.Table.Get(reportMailingItem.DataItemKey);

                    if (task.MakeWrong().IsNull(dataSourceItem).WithSpecifiedKeyIsNotFound("DataSourceItem"))
                        return;

                    //прикрепление логов
                    context.TaskAccess.BeginLog(context.TaskLogAllowed, "Reports.[{0}].RunMailing", mailingItem.Name);

                    task.Key = task.Key.GetOrGeneratedKey();

                    task.NotificationKey = task.NotificationKey.GetOrGeneratedKey();

                    // Unlike the transfer executors, this executor sends its completion
                    // notification after the worker call whatever result.ResultSuccess holds.
                    StiReportTaskHelper.NotificationMailing(context, reportMailingItem);

                    //запуск задачи
                    var result = StiAppDomainWorker.GetWorker().Do(context);

                    //notification
                    StiReportTaskHelper.NotificationMailingComplete(context, mailingItem);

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
