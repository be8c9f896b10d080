/*
 * Shared steps for tasks that render a report, export it and transfer the result. The context's
 * Task is cast to IProcessAndTransferTask or IProcessTask, and its flags, keys, parameters and
 * export set are copied into item records, Run and Export task objects, and a Transfer command.
 * The success and notice of those runs are wrapped in StiTaskResult. Notification helpers update
 * the notification looked up by the task's NotificationKey at each stage, and the signal helpers
 * push run or export completion to the task's user.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiReportTasks;

namespace Stimulsoft.Server
{
    internal static class StiReportTaskHelper
    {
        /// <summary>
        /// Resolves the workspace in priority order: first the first item, in argument order, that
        /// is non-null with a non-empty WorkspaceKey; then the workspace of the current session;
        /// and finally the user's workspace, which is returned without an emptiness check. For
        /// example, with items (null, an item with an empty key, an item with key W), the result is
        /// W.
        /// </summary>
        internal static string GetWorkspaceKey(StiTaskContext context, string userKey, params StiItem[] items)
        {
            foreach (var item in items)
            {
                if (item != null && !StiKeyHelper.IsEmptyKey(item.WorkspaceKey)) return item.WorkspaceKey;
            }

            var workspaceKey = SessionKey.Do(context.Core.SessionKey).WorkspaceKey;
            if (!StiKeyHelper.IsEmptyKey(workspaceKey)) return workspaceKey;
            
            return UserKey.Do(userKey).WorkspaceKey;
        }

        /// <summary>
        /// Maps the generic Export type to a concrete file type only when the export set is a
        /// StiDataExportSet. For example, Export with DataType Csv gives Csv, while Export with any
        /// other data type, or any file type other than Export, comes back unchanged.
        /// </summary>
        internal static StiFileType GetExportFileType(StiFileType fileType, StiExportSet exportSet)
        {
            var dataExportSet = exportSet as StiDataExportSet;
            if (fileType != StiFileType.Export || dataExportSet == null) return fileType;

            switch (dataExportSet.DataType)
            {
                case Report.Export.StiDataType.Excel2007:
                    return StiFileType.Excel2007;

                case Report.Export.StiDataType.Excel2007Xml:
                    return StiFileType.Excel2007Xml;

                case Report.Export.StiDataType.Json:
                    return StiFileType.Json;

                case Report.Export.StiDataType.Xml:
                    return StiFileType.Xml;

                case Report.Export.StiDataType.Csv:
                    return StiFileType.Csv;

                default:
                    return fileType;
            }
        }

        /// <summary>
        /// Returns the file item that receives the task's output, named after task.FileItemName.
        /// With overwriteIfExists, an existing file item of that name in the same folder and
        /// workspace is reused as it is, without updating or saving its properties.
        /// </summary>
        internal static StiFileItem CreateFileItem(StiTaskContext context, bool overwriteIfExists, string fileItemKey, string workspaceKey, string folderKey = null, bool visible = false, StiShareLevel shareLevel = StiShareLevel.Session, DateTime? expires = null)
        {
            var task = context.Task as IProcessAndTransferTask;

            if (overwriteIfExists)
            {
                var item = StiItems.Table.GetByName(folderKey, workspaceKey, task.FileItemName, false, false)
                    .OfType<StiFileItem>()
                    .FirstOrDefault();

                // The existing item is reused only if its type equals the resolved export type; a
                // same-named item of another type falls through to GetOrCreateFileItem under
                // fileItemKey.
                if (item != null && item.FileType == GetExportFileType(task.FileType, task.ExportSet))
                    return item;
            }

            // The stored file type is the resolved export type, the same type the reuse check
            // above compares against.
            var fileItem = StiItems.Table.GetOrCreateFileItem(fileItemKey, GetExportFileType(task.FileType, task.ExportSet));
            fileItem.FolderKey = folderKey;
            fileItem.Name = task.FileItemName;
            fileItem.WorkspaceKey = workspaceKey;
            fileItem.Visible = visible;
            fileItem.ShareLevel = shareLevel;
            fileItem.Expires = expires;
            // Only a fetched or newly created item is saved here, with the session key; the reuse
            // branch above returns without saving.
            context.Items.SaveByCommand(fileItem, context.Core.SessionKey);
            return fileItem;
        }

        /// <summary>
        /// Follows the same pattern as CreateFileItem, but for rendered snapshots. Any
        /// StiReportSnapshotItem with the task's FileItemName in that folder and workspace is
        /// reused with no type check and is returned unsaved.
        /// </summary>
        internal static StiReportSnapshotItem CreateReportSnapshotItem(StiTaskContext context, bool overwriteIfExists, string reportSnapshotItemKey, string workspaceKey, string folderKey = null, bool visible = false, StiShareLevel shareLevel = StiShareLevel.Session, DateTime? expires = null)
        {
            var task = context.Task as IProcessAndTransferTask;

            if (overwriteIfExists)
            {
                var item = StiItems.Table.GetByName(folderKey, workspaceKey, task.FileItemName, false, false)
                    .OfType<StiReportSnapshotItem>()
                    .FirstOrDefault();

                if (item != null)
                    return item;
            }

            var reportSnapshotItem = StiItems.Table.GetOrCreateReportSnapshotItem(reportSnapshotItemKey);
            reportSnapshotItem.FolderKey = folderKey;
            reportSnapshotItem.Name = task.FileItemName;
            reportSnapshotItem.WorkspaceKey = workspaceKey;
            reportSnapshotItem.Visible = visible;
            reportSnapshotItem.ShareLevel = shareLevel;
            reportSnapshotItem.Expires = expires;
            context.Items.SaveByCommand(reportSnapshotItem, context.Core.SessionKey);
            return reportSnapshotItem;
        }

        /// <summary>
        /// Builds a Transfer command that moves fromItem to destinationItem under the name
        /// task.FileItemName, carrying the task's notification, signal, delivery and email
        /// settings, and runs it through the context's command access.
        /// </summary>
        internal static StiTaskResult TransferItem(StiTaskContext context, StiItem fromItem, StiItem destinationItem, StiProgressRange range)
        {
            var task = context.Task as IProcessAndTransferTask;
            IStiCommandAccess commands = context.Commands;
            var transfer = new StiItemCommands.Transfer();
            
            // The command is told not to create its own wait notification, whatever the task's
            // notification flags are.
            transfer.AllowCreateWaitNotification = false;
            transfer.AllowNotifications = task.AllowNotifications;
            transfer.AllowSignals = task.AllowSignals;
            
            transfer.AllowSchedulerSignals = task.AllowSchedulerSignals;
            transfer.AttachmentDelivery = task.AttachmentDelivery;
            transfer.ContactListEmailSet = task.ContactListEmailSet;
            transfer.DestinationItemKey = destinationItem.Key;
            transfer.FromItemKey = fromItem.Key;
            // The progress bounds come straight from range.
            transfer.Maximum = range.Maximum;
            transfer.Minimum = range.Minimum;
            transfer.SessionKey = context.Core.SessionKey;
            transfer.TaskKey = task.Key;
            transfer.TaskOwner = task.GetOwnerTask();
            transfer.ToItemName = task.FileItemName;
            transfer.UserKey = task.UserKey;
            // Only ResultSuccess and ResultNotice of the command result are kept.
            var result = commands.Run(transfer);
            return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
        }

        /// <summary>
        /// Starts a render task that writes into reportSnapshotItemKey from the given template
        /// version. It passes the task's key, parameters, export set and notification key along
        /// with range, and reduces the outcome to success and notice.
        /// </summary>
        internal static StiTaskResult RunReport(StiTaskContext context, string reportTemplateItemKey, string reportTemplateVersionKey, string reportSnapshotItemKey, StiProgressRange range)
        {
            var task = context.Task as IProcessAndTransferTask;
            IStiTaskAccess taskAccess = context.TaskAccess;

            var run = new Run()
            {
                AllowNotifications = task.AllowNotifications,
                AllowSignals = task.AllowSignals,
                AllowSchedulerSignals = task.AllowSchedulerSignals,
                ExportSet = task.ExportSet,
                Key = task.Key,
                Maximum = range.Maximum,
                Minimum = range.Minimum,
                NotificationKey = task.NotificationKey,
                TaskOwner = task.GetOwnerTask(),
                Parameters = task.Parameters,
                ReportSnapshotItemKey = reportSnapshotItemKey,
                ReportTemplateItemKey = reportTemplateItemKey,
                ReportTemplateVersionKey = reportTemplateVersionKey,
                UserKey = task.UserKey
            };
            var result = taskAccess.Run(run, false, true);
            return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
        }

        /// <summary>
        /// Counterpart of RunReport that exports one snapshot version into fileItemKey; unlike Run,
        /// it carries no report parameters, only the export set.
        /// </summary>
        internal static StiTaskResult ExportReport(StiTaskContext context, string reportSnapshotItemKey, string reportSnapshotVersionKey, string fileItemKey, StiProgressRange range)
        {
            var task = context.Task as IProcessAndTransferTask;
            IStiTaskAccess taskAccess = context.TaskAccess;

            var export = new Export()
            {
                AllowNotifications = task.AllowNotifications,
                AllowSignals = task.AllowSignals,
                AllowSchedulerSignals = task.AllowSchedulerSignals,
                ExportSet = task.ExportSet,
                FileItemKey = fileItemKey,
                Key = task.Key,
                Maximum = range.Maximum,
                Minimum = range.Minimum,
                NotificationKey = task.NotificationKey,
                TaskOwner = task.GetOwnerTask(),
                ReportSnapshotItemKey = reportSnapshotItemKey,
                ReportSnapshotVersionKey = reportSnapshotVersionKey,
                UserKey = task.UserKey
            };
            var result = taskAccess.Run(export, false, true);
            return StiTaskResult.Make(result.ResultSuccess, result.ResultNotice);
        }

        /// <summary>
        /// Notifications are written only when the task allows them and has a non-empty UserKey,
        /// because each notification is looked up by the task's NotificationKey together with that
        /// user.
        /// </summary>
        internal static bool IsNotificationAllowed(StiTaskContext context)
        {
            var task = context.Task as IProcessTask;
            return task.AllowNotifications && !StiKeyHelper.IsEmptyKey(task.UserKey);
        }

        internal static void NotificationMailing(StiTaskContext context, StiMailingItem mailingItem)
        {
            var task = context.Task as IProcessTask;
            if (!IsNotificationAllowed(context)) return;

            // GetOrCreate is called with the task's NotificationKey and UserKey, so every stage of
            // one task writes to the notification under the same keys.
            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            // Mailing sets the title unconditionally, while the rendering stage fills the title
            // only when it is still null.
            notification.Title = StiNotice.NotificationTitleMailing(mailingItem.Name);
            notification.Message = StiNotice.NotificationMailing();
            notification.Type = StiNotificationType.Server;
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        internal static void NotificationTransferring(StiTaskContext context, StiItem reportSnapshotItem, StiItem destinationItem)
        {
            var task = context.Task as IProcessTask;
            if (!IsNotificationAllowed(context)) return;

            // A null destination is allowed; its name then reaches the message as null.
            var destinationItemName = destinationItem != null ? destinationItem.Name : null;

            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            notification.Message = StiNotice.NotificationTransferring(reportSnapshotItem.Name, destinationItemName);
            notification.Type = StiNotificationType.Server;
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        internal static void NotificationReportExporting(StiTaskContext context, StiItem reportSnapshotItem)
        {
            var task = context.Task as IProcessTask;
            if (!IsNotificationAllowed(context)) return;

            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            notification.Message = StiNotice.NotificationReportExporting(reportSnapshotItem.Name);
            notification.Type = StiNotificationType.Server;
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        internal static void NotificationReportRendering(StiTaskContext context, StiItem reportTemplateItem)
        {
            var task = context.Task as IProcessTask;
            if (!IsNotificationAllowed(context)) return;

            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            notification.Message = StiNotice.NotificationReportRendering(reportTemplateItem.Name);
            notification.Type = StiNotificationType.Server;
            // Keeping an existing title means that a title set by an earlier stage on the same
            // notification, such as mailing, is not replaced.
            if (notification.Title == null) notification.Title = StiNotice.NotificationTitleReportRendering(reportTemplateItem.Name);
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        /// <summary>
        /// Marks the export as finished: the notification is unlocked, switched to the Action type
        /// and has its progress cleared. Here the task must be an IProcessAndTransferTask with
        /// AllowActionComplete set.
        /// </summary>
        internal static void NotificationReportExportingComplete(StiTaskContext context, StiItem reportSnapshotItem)
        {
            var task = context.Task as IProcessAndTransferTask;
            if (!IsNotificationAllowed(context) || !task.AllowActionComplete) return;

            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            notification.Message = StiNotice.NotificationReportExportingComplete(reportSnapshotItem.Name);
            notification.Locked = false;
            notification.Type = StiNotificationType.Action;
            notification.Progress = null;
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        internal static void NotificationMailingComplete(StiTaskContext context, StiItem reportTemplateItem)
        {
            var task = context.Task as IProcessTask;
            var taskTransfering = context.Task as IProcessAndTransferTask;
            // allowAction is true for a plain IProcessTask, and for an IProcessAndTransferTask
            // only when AllowActionComplete is set. For example, a transfer task with
            // AllowActionComplete false gets no completion notice.
            var allowAction = (taskTransfering != null && taskTransfering.AllowActionComplete) || taskTransfering == null;
            if (!IsNotificationAllowed(context) || !allowAction) return;

            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            notification.Message = StiNotice.NotificationMailingComplete(reportTemplateItem.Name);
            notification.Locked = false;
            notification.Type = StiNotificationType.Action;
            notification.Progress = null;
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        /// <summary>
        /// Uses the same completion gating and final notification state as
        /// NotificationMailingComplete, with the rendering-complete message.
        /// </summary>
        internal static void NotificationReportRenderingComplete(StiTaskContext context, StiItem reportTemplateItem)
        {
            var task = context.Task as IProcessTask;
            var taskTransfering = context.Task as IProcessAndTransferTask;
            var allowAction = (taskTransfering != null && taskTransfering.AllowActionComplete) || taskTransfering == null;
            if (!IsNotificationAllowed(context) || !allowAction) return;

            var notification = StiNotifications.Table.GetOrCreate(task.NotificationKey, task.UserKey);
            notification.Message = StiNotice.NotificationReportRenderingComplete(reportTemplateItem.Name);
            notification.Locked = false;
            notification.Type = StiNotificationType.Action;
            notification.Progress = null;
            StiNotificationCommandExt.Save(context.Core.SessionKey, notification);
        }

        /// <summary>
        /// Sends a RunComplete signal to the task's user when AllowSignals is set. It reads the
        /// task's ResultSuccess and ResultNotice at call time, so it reports whatever result the
        /// task holds at that moment.
        /// </summary>
        internal static void SignalReportCompleteSignal(StiTaskContext context)
        {
            var task = context.Task as IProcessTask;
            if (task.AllowSignals)
            {
                string userKey = task.UserKey;

                var signal = new StiReportSignals.RunComplete();
                signal.OwnerUserKey = task.UserKey;
                signal.TaskKey = task.Key;
                signal.ResultSuccess = task.ResultSuccess;
                signal.ResultNotice = task.ResultNotice;
                StiSignalWorker.SendToUser(userKey, signal);
            }
        }

        /// <summary>
        /// Works like SignalReportCompleteSignal, but sends an ExportComplete signal.
        /// </summary>
        internal static void SignalExportCompleteSignal(StiTaskContext context)
        {
            var task = context.Task as IProcessTask;
            if (task.AllowSignals)
            {
                string userKey = task.UserKey;

                var signal = new StiReportSignals.ExportComplete();
                signal.OwnerUserKey = task.UserKey;
                signal.TaskKey = task.Key;
                signal.ResultSuccess = task.ResultSuccess;
                signal.ResultNotice = task.ResultNotice;
                StiSignalWorker.SendToUser(userKey, signal);
            }
        }
    }
}
