/*
 * Carries out an export-and-transfer task: it validates a stored report snapshot and an optional
 * destination, exports the snapshot to the requested file type, and moves the produced file into
 * the destination. RunTask runs the guards, fills the task's keys and file name, and calls
 * ExportAndTransferInternal, which picks one path from the destination's runtime type. Every path
 * gets its file from CreateAndExportFile, which may return a cached file, and then calls
 * StiReportTaskHelper.TransferItem, each step with its own slice of the task's progress range. The
 * result, or any exception, is written back onto the task, and the log is closed in finally.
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
        internal class ExportAndTransfer : StiTaskExecutor
        {
            public override void RunTask(StiTaskContext context)
            {
                var task = context.Task as StiReportTasks.ExportAndTransfer;
 
                // Any exception raised below is caught and recorded on the task by the catch
                // block, including the StiServerException from a failed export and the
                // StiNotSupportedException for an unhandled destination type.
                try
                {
                    // Each guard is a fluent chain that yields true when its check fails and ends
                    // with the text for that failure, and the method then returns before logging
                    // or exporting. This first guard refuses a file type that the task's export
                    // set does not allow.
                    if (task.MakeWrong().IsFalse(StiExportSetHelper.Allow(task.FileType, task.ExportSet)).Get(StiExportSetHelper.DoesNotAllowNotice(task.FileType, task.ExportSet)))
                        return;

                    // The snapshot key is required, while the destination key may be empty.
                    if (task.MakeWrong().IsEmptyKey(task.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey"))
                        return;

                    var reportSnapshotItem = StiItems.Table.Get(task.ReportSnapshotItemKey);

                    if (task.MakeWrong().IsNull(reportSnapshotItem).WithSpecifiedKeyIsNotFound("ReportSnapshotItem"))
                        return;

                    // An empty destination key leaves destinationItem null, and
                    // ExportAndTransferInternal sends a null destination down the folder path.
                    var destinationItem = task.DestinationItemKey.IsEmptyKey() ? null : StiItems.Table.Get(task.DestinationItemKey);

                    // The item must really be a StiReportSnapshotItem, because it is cast to that
                    // type when it is passed to ExportAndTransferInternal.
                    if (task.MakeWrong().IsFalse((reportSnapshotItem as StiReportSnapshotItem) is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem"))
                        return;
                    
                    // A destination, when given, must belong to the same workspace as the
                    // snapshot; a null destination passes this check.
                    if (task.MakeWrong().IsTrue(destinationItem != null && destinationItem.WorkspaceKey != reportSnapshotItem.WorkspaceKey).IsNotEqual("Workspace Keys"))
                        return;

                    //прикрепление логов
                    context.TaskAccess.BeginLog(context.TaskLogAllowed, "Reports.[{0}].ExportAndTransfer", reportSnapshotItem.Name);

                    task.Key = task.Key.GetOrGeneratedKey();

                    task.NotificationKey = task.NotificationKey.GetOrGeneratedKey();

                    // FileItemKey has to be set before dispatch, because the folder path creates
                    // its target file item under this key.
                    task.FileItemKey = task.FileItemKey.GetOrGeneratedKey();

                    // The task's FileItemName is overwritten with a name built from the snapshot,
                    // the requested name, the file type, the destination, the workspace and the
                    // visibility.
                    task.FileItemName = StiFileNameHelper.CreateName(reportSnapshotItem, task.FileItemName, task.FileType, destinationItem, reportSnapshotItem.WorkspaceKey, task.ItemVisibility);

                    StiReportTaskHelper.NotificationReportExporting(context, reportSnapshotItem);

                    //запуск задачи
                    var result = ExportAndTransferInternal(context, reportSnapshotItem as StiReportSnapshotItem, destinationItem);

                    // The completion notification goes out only on success, while task.Make below
                    // records either outcome.
                    if (result.ResultSuccess)
                        StiReportTaskHelper.NotificationReportExportingComplete(context, reportSnapshotItem);           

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

            #region Private Methods

            private StiTaskResult ExportAndTransferInternal(StiTaskContext context, StiReportSnapshotItem reportSnapshotItem, StiItem destinationItem)
            {
                // The type tests run in order and the first match wins: contact list, cloud
                // storage, file storage, file item, then folder or no destination. Any other type
                // throws.
                if (destinationItem is StiContactListItem)
                    return ExportToContactListItem(context, destinationItem, reportSnapshotItem);

                else if (destinationItem is StiCloudStorageItem)
                    return ExportToStorageItem(context, destinationItem, reportSnapshotItem);

                else if (destinationItem is StiFileStorageItem)
                    return ExportToStorageItem(context, destinationItem, reportSnapshotItem);

                else if (destinationItem is StiFileItem)
                    return ExportToFileItem(context, destinationItem, reportSnapshotItem);

                else if (destinationItem == null || destinationItem is StiFolderItem)
                    return ExportToFolderItem(context, destinationItem, reportSnapshotItem);

                else
                    throw new StiNotSupportedException($"Destionation item {destinationItem.Name} is not supported!");
            }

            private StiTaskResult ExportToContactListItem(StiTaskContext context, StiItem destinationItem, StiItem reportSnapshotItem)
            {
                var task = context.Task as StiReportTasks.ExportAndTransfer;

                // The task's progress range is split in two: ranges[0] goes to the export and
                // ranges[1] to the transfer. Only the third argument differs between paths: 0.8
                // here, 0.7 for storage, and 0.9 for file and folder items.
                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.8f);

                // A newly exported file is shared with workspace users and expires one day after
                // the current UTC time; a cached file is returned as found instead.
                var fileItem = CreateAndExportFile(context, reportSnapshotItem as StiReportSnapshotItem, ranges[0], StiShareLevel.WorkspaceUsers, DateTime.UtcNow.AddDays(1));

                StiReportTaskHelper.NotificationTransferring(context, reportSnapshotItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, fileItem, destinationItem, ranges[1]);
            }

            private StiTaskResult ExportToStorageItem(StiTaskContext context, StiItem destinationItem, StiReportSnapshotItem reportSnapshotItem)
            {
                var task = context.Task as StiReportTasks.ExportAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.7f);
                                                                                            
                // No share level or expiry is passed, so a newly exported file gets the AuthorOnly
                // default and a null expiry.
                var fileItem = CreateAndExportFile(context, reportSnapshotItem, ranges[0]);

                StiReportTaskHelper.NotificationTransferring(context, reportSnapshotItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, fileItem, destinationItem, ranges[1]);
            }

            private StiTaskResult ExportToFileItem(StiTaskContext context, StiItem destinationItem, StiReportSnapshotItem reportSnapshotItem)
            {
                var task = context.Task as StiReportTasks.ExportAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.9f);

                // The exported file takes the snapshot's own share level and expiry.
                var fileItem = CreateAndExportFile(context, reportSnapshotItem, ranges[0], reportSnapshotItem.ShareLevel, reportSnapshotItem.Expires);

                StiReportTaskHelper.NotificationTransferring(context, reportSnapshotItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, fileItem, destinationItem, ranges[1]);
            }

            private StiTaskResult ExportToFolderItem(StiTaskContext context, StiItem destinationItem, StiReportSnapshotItem reportSnapshotItem)
            {
                var task = context.Task as StiReportTasks.ExportAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.9f);

                // Workspace and parent come from the destination; with a null destination the
                // parent key is null as well.
                var workspaceKey = StiReportTaskHelper.GetWorkspaceKey(context, task.UserKey, destinationItem, reportSnapshotItem);

                var parentKey = destinationItem?.Key;

                // Two files take part: this AuthorOnly one receives the export. The one created
                // next, under task.FileItemKey in the target location and following
                // OverwriteIfExists, then receives that file through TransferItem.
                var fileItemForExport = CreateAndExportFile(context, reportSnapshotItem, ranges[0], StiShareLevel.AuthorOnly, reportSnapshotItem.Expires);

                var fileItem = StiReportTaskHelper.CreateFileItem(context, task.OverwriteIfExists, task.FileItemKey, workspaceKey, parentKey, task.ItemVisibility, reportSnapshotItem.ShareLevel, reportSnapshotItem.Expires);

                StiReportTaskHelper.NotificationTransferring(context, reportSnapshotItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, fileItemForExport, fileItem, ranges[1]);
            }

            /// <summary>
            /// Returns either a cached export of the snapshot or a new file item filled by
            /// ExportReport. The cache is searched by snapshot key, snapshot state key, file type
            /// and export set, so a different state or export set finds nothing. A cached file is
            /// returned as found, so the share level and expiry arguments apply only to a new file,
            /// which is created hidden with the snapshot's key in the parent position.
            /// </summary>
            private StiFileItem CreateAndExportFile(StiTaskContext context, StiReportSnapshotItem report, StiProgressRange range, StiShareLevel shareLevel = StiShareLevel.AuthorOnly, DateTime? expires = null)
            {
                var task = context.Task as StiReportTasks.ExportAndTransfer;

                //поиск файла в кэше
                var cashedFile = AllowUseCache(report) ? StiFileCacheWorker.Find(report.Key, report.StateKey, task.FileType, task.ExportSet) : null;

                if (cashedFile != null)
                {
                    // On a cache hit the export-complete signal is still raised, although
                    // ExportReport is not called.
                    StiReportTaskHelper.SignalExportCompleteSignal(context);

                    return cashedFile;
                }

                //create file item
                var fileItem = StiReportTaskHelper.CreateFileItem(context, false, StiKeyHelper.GenerateKey(), report.WorkspaceKey, report.Key, false, shareLevel, expires);

                //create and export report
                var resultExport = StiReportTaskHelper.ExportReport(context, report.Key, null, fileItem.Key, range);

                // A failed export becomes an exception, so RunTask's catch records it on the task.
                if (!resultExport.ResultSuccess)
                    throw new StiServerException(resultExport.ResultNotice);

                return fileItem;
            }

            private static bool AllowUseCache(StiReportSnapshotItem item)
            {
                // Returns true for every snapshot, so the file cache is always searched.
                return true;
            }

            #endregion
        }
    }
}
