/*
 * Decides whether a task runs on its own thread right away or is placed in the task queue. Every
 * threaded run first registers a task manifest with the context, then passes the work to
 * RunTaskInternal. That method runs the work inline when the context is core and on a background
 * thread otherwise, and in both cases marks the command finished or wrong.
 */
namespace Stimulsoft.Server
{
    using System;
    using System.Threading;
    using Objects;


    internal static class StiTaskCenter
    {
        internal static bool AllowThread => StiServerConfig.System.AllowThread;

        #region Methods
        /// <summary>
        /// Run and export tasks are always threaded when the item is not a template or when the key
        /// they reference contains dashboards; run tasks check ReportTemplateItemKey and export
        /// tasks check FileItemKey. Every other case follows the AllowThread configuration flag.
        /// </summary>
        private static bool IsAllowThread(StiCommandContext context, StiTask task, StiItem item)
        {
            var templItem = item as StiReportTemplateItem;

            if (task is StiReportTasks.Run runTask)
            {
                
                if (templItem == null || StiReportContentHelper.ContainsDashboards(runTask.ReportTemplateItemKey))
                    return true;

                return AllowThread;
            }

            if (task is StiReportTasks.Export exportTask)
            {
                if (templItem == null || StiReportContentHelper.ContainsDashboards(exportTask.FileItemKey))
                    return true;
                
                return AllowThread;
            }

            return AllowThread;
        }

        /// <summary>
        /// The manifest is registered before the work starts, so the task is already tracked while
        /// it executes.
        /// </summary>
        public static void Run(StiCommandContext context, StiTask task, StiItem item = null)
        {
            if (IsAllowThread(context, task, item))
            {
                var manifest = new StiTaskManifest(task, StiStatusResultIdent.Task);
                context.TaskManifests.NewThreadTask(manifest);

                RunTaskInternal(context,
                    () =>
                    {
                        // The task returned by RunTask replaces the local one, and that returned
                        // task is the one marked finished.
                        task = context.ThreadTasks.RunTask(task);
                        task.MakeFinished();
                    });
            }
            else
            {
                // A task that is not threaded is only queued here; nothing runs in this call.
                context.TaskManifests.NewQueueTask(task);
            }
        }

        public static void Run(StiCommandContext context, Action method)
        {
            var manifest = new StiTaskManifest(context.Command as StiTaskCommand);
            context.TaskManifests.NewThreadTask(manifest);

            RunTaskInternal(context, method);
        }

        /// <summary>
        /// Expects context.Command to be a StiTaskCommand, because its TaskKey is read without a
        /// null check.
        /// </summary>
        public static void RunFindTask(StiCommandContext context, Action method)
        {
            var command = context.Command as StiTaskCommand;

            var manifest = new StiTaskManifest(command.TaskKey, StiStatusResultIdent.TaskFind);
            context.TaskManifests.NewThreadTask(manifest);

            RunTaskInternal(context, method);
        }

        /// <summary>
        /// Exceptions raised by method are reported through MakeWrong and never reach the caller.
        /// MakeFinished runs only when method completes without throwing.
        /// </summary>
        public static void RunTaskInternal(StiCommandContext context, Action method)
        {
            if (context.IsCore)
            {
                try
                {
                    method();

                    (context.Command as StiTaskCommand).MakeFinished();
                }
                catch (Exception e)
                {
                    context.Command.MakeWrong(e, true);
                }
            }
            else
            {
                var thread = new Thread(delegate ()
                {
                    try
                    {
                        method();

                        (context.Command as StiTaskCommand).MakeFinished();
                    }
                    catch (Exception e)
                    {
                        context.Command.MakeWrong(e, true);
                    }
                });
                // A background thread does not keep the process alive, and the caller returns
                // without waiting for it.
                thread.IsBackground = true;
                thread.Start();
            }
        }
        #endregion
    }
}
