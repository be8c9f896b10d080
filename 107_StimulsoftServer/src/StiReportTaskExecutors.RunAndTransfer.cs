/*
 * Renders a report template and delivers the output to a destination item, either as a report
 * snapshot or as an exported file. RunTask validates the template and the optional destination,
 * fills the task's keys and file name, and calls RunAndTransferInternal, which picks a path from
 * the destination's runtime type and the requested file type. Each path gets its output from
 * CreateAndRunReportSnapshot or CreateAndRunFileItem, both of which can return a cached result,
 * and then calls TransferItem. The snapshot, file item and folder paths also set visibility on the
 * receiving item and save it.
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
        internal class RunAndTransfer : StiTaskExecutor
        {
            public override void RunTask(StiTaskContext context)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;
                
                try
                {                    
                    // The template key is required, while an empty destination key is allowed.
                    if (task.MakeWrong().IsEmptyKey(task.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey"))
                        return;

                    var reportTemplateItem = StiItems.Table.Get(task.ReportTemplateItemKey);                    

                    if (task.MakeWrong().IsNull(reportTemplateItem).WithSpecifiedKeyIsNotFound("ReportTemplateItem"))
                        return;

                    // A null destination here later selects one of the two folder paths, depending
                    // on the file type.
                    var destinationItem = task.DestinationItemKey.IsEmptyKey() ? null : StiItems.Table.Get(task.DestinationItemKey);

                    // Only a destination that is null, an IStiDestinationItem, a report snapshot
                    // or a file item gets past this guard. RunAndTransferInternal still throws for
                    // an accepted type that has no branch.
                    if (task.MakeWrong().
                        IsFalse(
                            destinationItem is IStiDestinationItem ||
                            destinationItem == null ||
                            destinationItem is StiReportSnapshotItem ||
                            destinationItem is StiFileItem
                        ).SpecifiedItemIsNot("Destination Item can't be used to save report."))
                        return;                    

                    if (task.MakeWrong().IsFalse(reportTemplateItem is StiReportTemplateItem).SpecifiedItemIsNot("ReportTemplateItem"))
                        return;
                    
                    // A destination, when given, must be in the template's workspace.
                    if (task.MakeWrong().IsTrue(destinationItem != null && destinationItem.WorkspaceKey != reportTemplateItem.WorkspaceKey).IsNotEqual("Workspace Keys"))
                        return;

                    //прикрепление логов
                    context.TaskAccess.BeginLog(context.TaskLogAllowed, "Reports.[{0}].RunAndTransfer", reportTemplateItem.Name);

                    task.Key = task.Key.GetOrGeneratedKey();

                    task.NotificationKey = task.NotificationKey.GetOrGeneratedKey();

                    // FileItemKey is set here because the folder paths create their target item
                    // under this key.
                    task.FileItemKey = task.FileItemKey.GetOrGeneratedKey();

                    task.FileItemName = StiFileNameHelper.CreateName(reportTemplateItem, task.FileItemName, task.FileType, destinationItem, reportTemplateItem.WorkspaceKey, task.ItemVisibility);

                    StiReportTaskHelper.NotificationReportRendering(context, reportTemplateItem);

                    //запуск задачи
                    var result = RunAndTransferInternal(context, reportTemplateItem as StiReportTemplateItem, destinationItem);

                    // The rendering-complete notification goes out only on success, while
                    // task.Make records either outcome.
                    if (result.ResultSuccess)
                        StiReportTaskHelper.NotificationReportRenderingComplete(context, reportTemplateItem);                   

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
            
            private StiTaskResult RunAndTransferInternal(StiTaskContext context, StiReportTemplateItem reportTemplateItem, StiItem destinationItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                // The two flags are exact opposites: SnapshotFile selects the plain-run branches,
                // and any other file type selects the run-and-export branches.
                var isFileTypeAndExportSetSpecified = task.FileType != StiFileType.SnapshotFile;
                var isSnapshotFile = task.FileType == StiFileType.SnapshotFile;
                var isDestinationFileItemEmptyOrFolderItem = destinationItem == null || destinationItem is StiFolderItem;

                // The order of the tests decides the path. A snapshot destination or a file item
                // destination is handled whatever the file type, and other destinations are split
                // by the flags. For example, a non-snapshot file type with a folder destination
                // skips RunToFolderItem and reaches RunAndExportToFolderItem, while SnapshotFile
                // with a contact list reaches RunToContactListItem.
                if (destinationItem is StiReportSnapshotItem)
                    return RunToReportSnapshotItem(context, destinationItem, reportTemplateItem);

                else if (isDestinationFileItemEmptyOrFolderItem && isSnapshotFile)
                    return RunToFolderItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiContactListItem && isSnapshotFile)
                    return RunToContactListItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiCloudStorageItem && isSnapshotFile)
                    return RunToStorageItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiFileStorageItem && isSnapshotFile)
                    return RunToStorageItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiFileItem)
                    return RunAndExportToFileItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiContactListItem && isFileTypeAndExportSetSpecified)
                    return RunAndExportToContactListItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiCloudStorageItem && isFileTypeAndExportSetSpecified)
                    return RunAndExportToStorageItem(context, destinationItem, reportTemplateItem);

                else if (destinationItem is StiFileStorageItem && isFileTypeAndExportSetSpecified)
                    return RunAndExportToStorageItem(context, destinationItem, reportTemplateItem);

                else if (isDestinationFileItemEmptyOrFolderItem && isFileTypeAndExportSetSpecified)
                    return RunAndExportToFolderItem(context, destinationItem, reportTemplateItem);

                else
                    throw new StiNotSupportedException($"Destionation item {destinationItem.Name} is not supported!");
            }

            /// <summary>
            /// Renders into a new snapshot with the template's share level and expiry, and
            /// transfers it into the existing snapshot destination. It then applies the task's
            /// visibility and saves the destination. If the transfer fails, it returns a wrong
            /// result before anything is saved.
            /// </summary>
            private StiTaskResult RunToReportSnapshotItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.9f);

                var reportSnapshotItem = CreateAndRunReportSnapshot(context, reportTemplateItem, ranges[0], reportTemplateItem.ShareLevel, reportTemplateItem.Expires);

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                var result = StiReportTaskHelper.TransferItem(context, reportSnapshotItem, destinationItem, ranges[1]);

                if (!result.ResultSuccess)
                    return StiTaskResult.MakeWrong(result.ResultNotice);

                destinationItem.Visible = task.ItemVisibility;

                //save
                context.Items.SaveByCommand(destinationItem, context.Core.SessionKey);

                return StiTaskResult.MakeFine();
            }

            /// <summary>
            /// Renders into a working snapshot, then creates the target snapshot in the folder, or
            /// with no parent when the destination is null, under task.FileItemKey and following
            /// OverwriteIfExists. The working snapshot is then transferred into it.
            /// </summary>
            private StiTaskResult RunToFolderItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.9f);

                var workspaceKey = StiReportTaskHelper.GetWorkspaceKey(context, task.UserKey, destinationItem, reportTemplateItem);

                var parentKey = destinationItem?.Key;

                var reportSnapshotItemForRun = CreateAndRunReportSnapshot(context, reportTemplateItem, ranges[0], reportTemplateItem.ShareLevel, reportTemplateItem.Expires);

                var reportSnapshotItem = StiReportTaskHelper.CreateReportSnapshotItem(context, task.OverwriteIfExists, task.FileItemKey, workspaceKey, parentKey, task.ItemVisibility);

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                var result = StiReportTaskHelper.TransferItem(context, reportSnapshotItemForRun, reportSnapshotItem, ranges[1]);

                if (!result.ResultSuccess)
                    return StiTaskResult.MakeWrong(result.ResultNotice);

                // Visibility is applied only after a successful transfer, just before the save, so
                // the stored item carries the task's setting.
                reportSnapshotItem.Visible = task.ItemVisibility;

                //save
                context.Items.SaveByCommand(reportSnapshotItem, context.Core.SessionKey);

                return StiTaskResult.MakeFine();
            }

            private StiTaskResult RunToContactListItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.8f);

                // For a contact list, the snapshot is shared with workspace users and expires one
                // day after the current UTC time. Nothing is saved after the transfer on this
                // path.
                var reportFileItem = CreateAndRunReportSnapshot(context, reportTemplateItem, ranges[0], StiShareLevel.WorkspaceUsers, DateTime.UtcNow.AddDays(1));

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, reportFileItem, destinationItem, ranges[1]);
            }

            private StiTaskResult RunToStorageItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.7f);
                                                                                            
                // With no share level or expiry given, a new snapshot gets AuthorOnly and a null
                // expiry.
                var reportFileItem = CreateAndRunReportSnapshot(context, reportTemplateItem, ranges[0]);

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, reportFileItem, destinationItem, ranges[1]);
            }

            private StiTaskResult RunAndExportToFileItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var fileItemForTransfer = destinationItem as StiFileItem;

                // The destination file's type replaces the task's file type before the run, so
                // both the cache search and the export in CreateAndRunFileItem use that type. A
                // task that asks for one type but targets a file of another type therefore runs
                // with the file's type, and the task keeps the changed value.
                if (fileItemForTransfer != null && fileItemForTransfer.FileType != task.FileType)
                    task.FileType = fileItemForTransfer.FileType;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.9f);
                
                var fileItem = CreateAndRunFileItem(context, reportTemplateItem, ranges[0], reportTemplateItem.ShareLevel, reportTemplateItem.Expires);

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);


                var result = StiReportTaskHelper.TransferItem(context, fileItem, destinationItem, ranges[1]);

                if (!result.ResultSuccess)
                    return StiTaskResult.MakeWrong(result.ResultNotice);

                destinationItem.Visible = task.ItemVisibility;

                //save
                context.Items.SaveByCommand(destinationItem, context.Core.SessionKey);

                return StiTaskResult.MakeFine();
            }

            private StiTaskResult RunAndExportToFolderItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.9f);

                var workspaceKey = StiReportTaskHelper.GetWorkspaceKey(context, task.UserKey, destinationItem, reportTemplateItem);

                var parentKey = destinationItem?.Key;

                // The working file is AuthorOnly. The target file created next starts hidden,
                // under task.FileItemKey, and gets the task's visibility only after a successful
                // transfer.
                var fileItemForRun = CreateAndRunFileItem(context, reportTemplateItem, ranges[0], StiShareLevel.AuthorOnly, reportTemplateItem.Expires);

                var fileItem = StiReportTaskHelper.CreateFileItem(context, task.OverwriteIfExists, task.FileItemKey, workspaceKey, parentKey, false, reportTemplateItem.ShareLevel, reportTemplateItem.Expires);

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                var result = StiReportTaskHelper.TransferItem(context, fileItemForRun, fileItem, ranges[1]);

                if (!result.ResultSuccess)
                    return StiTaskResult.MakeWrong(result.ResultNotice);

                fileItem.Visible = task.ItemVisibility;

                //save
                context.Items.SaveByCommand(fileItem, context.Core.SessionKey);

                return StiTaskResult.MakeFine();
            }

            private StiTaskResult RunAndExportToContactListItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                var ranges = StiProgressRange.CalculateTwo(task.Minimum, task.Maximum, 0.8f);

                // As on the snapshot contact-list path, the file is shared with workspace users
                // and expires one day from now.
                var fileItem = CreateAndRunFileItem(context, reportTemplateItem, ranges[0], StiShareLevel.WorkspaceUsers, DateTime.UtcNow.AddDays(1));

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, fileItem, destinationItem, ranges[1]);
            }

            private StiTaskResult RunAndExportToStorageItem(StiTaskContext context, StiItem destinationItem, StiReportTemplateItem reportTemplateItem)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                // This path cuts the range with CalculateThree at 0.4 and 0.8: ranges[0] drives
                // the run and ranges[1] the transfer.
                var ranges = StiProgressRange.CalculateThree(task.Minimum, task.Maximum, 0.4f, 0.8f);
                
                var fileItem = CreateAndRunFileItem(context, reportTemplateItem, ranges[0]);

                StiReportTaskHelper.NotificationTransferring(context, reportTemplateItem, destinationItem);

                return StiReportTaskHelper.TransferItem(context, fileItem, destinationItem, ranges[1]);
            }

            /// <summary>
            /// Returns a cached snapshot or a new one filled by RunReport. The cache is searched by
            /// template key, template state key and the task's parameters, and the search is
            /// skipped for templates that always refresh. A cached snapshot is returned as found,
            /// so the share level and expiry arguments apply only to a new one, which is created
            /// hidden with the template's key in the parent position.
            /// </summary>
            private StiReportSnapshotItem CreateAndRunReportSnapshot(StiTaskContext context, StiReportTemplateItem report, StiProgressRange range, StiShareLevel shareLevel = StiShareLevel.AuthorOnly, DateTime? expires = null)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                //поиск снэпшота в кэше
                var cachedSnapshot = AllowUseCache(report) ? StiReportCacheWorker.Find(report.Key, report.StateKey, task.Parameters) : null;

                if (cachedSnapshot != null)
                {
                    StiReportTaskHelper.SignalReportCompleteSignal(context);

                    return cachedSnapshot;
                }

                //create report snapshot
                var reportSnapshot = StiReportTaskHelper.CreateReportSnapshotItem(context, false, StiKeyHelper.GenerateKey(), report.WorkspaceKey, report.Key, false, shareLevel, expires);

                var resultRun = StiReportTaskHelper.RunReport(context, report.Key, null, reportSnapshot.Key, range);

                // A failed run becomes a StiServerException, which RunTask's catch records on the
                // task.
                if (!resultRun.ResultSuccess)
                    throw new StiServerException(resultRun.ResultNotice);

                return reportSnapshot;
            }

            /// <summary>
            /// Works like CreateAndRunReportSnapshot, but the cache search also uses the file type
            /// and export set. When no expiry is passed, the file expires at the current UTC time
            /// plus GetReportSnapshotCacheTime. That value is a TimeSpan?, and a null value makes
            /// the lifted addition yield a null expiry.
            /// </summary>
            private StiFileItem CreateAndRunFileItem(StiTaskContext context, StiReportTemplateItem report, StiProgressRange range, StiShareLevel shareLevel = StiShareLevel.AuthorOnly, DateTime? expires = null)
            {
                var task = context.Task as StiReportTasks.RunAndTransfer;

                //поиск файла в кэше
                var cachedFile = AllowUseCache(report) ? StiFileCacheWorker.Find(report.Key, report.StateKey, task.FileType, task.ExportSet, task.Parameters) : null;

                if (cachedFile != null)
                {
                    // A cache hit raises the export-complete signal rather than the
                    // report-complete one used for snapshots, and RunReport is not called.
                    StiReportTaskHelper.SignalExportCompleteSignal(context);

                    return cachedFile;
                }

                //create file item
                var fileItem = StiReportTaskHelper.CreateFileItem(context, false, StiKeyHelper.GenerateKey(), report.WorkspaceKey, report.Key, false, shareLevel, expires ?? (DateTime.UtcNow + GetReportSnapshotCacheTime(report)));

                //create and run report
                var resultRun = StiReportTaskHelper.RunReport(context, report.Key, null, fileItem.Key, range);

                if (!resultRun.ResultSuccess)
                    throw new StiServerException(resultRun.ResultNotice);

                return fileItem;
            }

            /// <summary>
            /// Templates that refresh always never reuse cached results.
            /// </summary>
            protected static bool AllowUseCache(StiReportTemplateItem item)
            {
                return item.RefreshFrequency != StiRefreshFrequency.Always;
            }

            /// <summary>
            /// Defaults to Once; only data table and data query items supply their own
            /// refresh frequency. A template item passed in here therefore always gets the
            /// Once time.
            /// </summary>
            private static TimeSpan? GetReportSnapshotCacheTime(StiItem item)
            {
                var refreshFrequency = StiRefreshFrequency.Once;

                var dataTable = item as StiDataTableItem;

                if (dataTable != null)
                    refreshFrequency = dataTable.RefreshFrequency;

                var dataQuery = item as StiDataQueryItem;

                if (dataQuery != null)
                    refreshFrequency = dataQuery.RefreshFrequency;

                return StiRefreshFrequencyHelper.Convert(refreshFrequency);
            }
            #endregion
        }
    }
}
