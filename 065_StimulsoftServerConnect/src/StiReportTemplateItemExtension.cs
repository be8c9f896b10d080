using Stimulsoft.Base;
using Stimulsoft.Client;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemCommands;
using static Stimulsoft.Server.Objects.StiReportCommands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiReportTemplateItemExtension
    {
        #region GetDocumentAsync

        /// <summary>
        /// Asynchronously returns the report snapshot, in which data source are stored. This may be a dashboard or a report.
        /// </summary>
        /// <param name="reportSnapshotItem">This item may be a category, report snapshot file, or file storage.</param>
        public static async Task<StiReport> GetDocumentAsync(this StiReportSnapshotItem reportSnapshotItem)
        {
            // The blocking GetDocument runs on a thread-pool thread. Exceptions reach the caller
            // through the awaited task.
            return await Task.Run(() =>
            {
                return GetDocument(reportSnapshotItem);
            });
        }
        #endregion

        #region GetDocument

        /// <summary>
        /// Returns the report snapshot, in which data source are stored. This may be a dashboard or a report.
        /// </summary>
        /// <param name="reportSnapshotItem">This item may be a category, report snapshot file, or file storage.</param>
        public static StiReport GetDocument(this StiReportSnapshotItem reportSnapshotItem)
        {
            reportSnapshotItem.CheckIsStored();
            var result = new StiReport();

            using (var memoryStream = new MemoryStream())
            {
                // The download writes into memory first, so the bytes are complete before loading
                // begins.
                reportSnapshotItem.DownloadToStream(memoryStream, null, null, true);
                var array = memoryStream.ToArray();

                // An empty download leaves the new report empty instead of trying to load zero
                // bytes.
                if (array.Length != 0)
                {
                    result.LoadDocument(array);
                }
            }

            // The method always returns a report instance, even when nothing was downloaded.
            return result;
        }
        #endregion

        #region AttachItemAsync
        /// <summary>
        /// Asynchronously attaches a storage to the report template. This allows you to run a report with all the attached resources from the cloud, including images, styles, data sources, etc.
        /// </summary>
        public static async Task<StiReportTemplateItem> AttachItemAsync(this StiReportTemplateItem item, StiItem resourceItem)
        {
            // It offloads the synchronous attach, including its Save, to the thread pool.
            return await Task.Run(() =>
            {
                return AttachItem(item, resourceItem);
            });
        }
        #endregion

        #region AttachItem
        /// <summary>
        /// Attaches a storage to the report template. This allows you to run a report with all the attached resources from the cloud, including images, styles, data sources, etc.
        /// </summary>
        public static StiReportTemplateItem AttachItem(this StiReportTemplateItem reportTemplateItem, StiItem resourceItem)
        {
            // Only the resource is checked for being stored here; the template itself is checked
            // inside Save.
            resourceItem.CheckIsStored();
            // The attached list is created on first use, so an item that was never attached to
            // starts with an empty list.
            if (reportTemplateItem.AttachedItems == null)
            {
                reportTemplateItem.AttachedItems = new List<string>();
            }

            // CanAttach is checked before the duplicate test, so an unsupported item is reported
            // as such even if its key is already listed.
            if (!reportTemplateItem.CanAttach(resourceItem))
            {
                throw new StiNotSupportedException("This item cannot be attached to the report template!");
            }

            // Keys are stored once each; attaching the same resource twice throws and does not
            // save again.
            if (reportTemplateItem.AttachedItems.Contains(resourceItem.Key))
            {
                throw new StiNotSupportedException("This item already attached to the report template!");
            }
            reportTemplateItem.AttachedItems.Add(resourceItem.Key);
            // The change goes to the server through Save right after the key is added. If Save
            // throws, the key stays in the local list.
            reportTemplateItem.Save();

            return reportTemplateItem;
        }
        #endregion

        #region DetachItemAsync
        /// <summary>
        /// Asynchronously detaches a storage from the report template.
        /// </summary>
        public static async Task<StiReportTemplateItem> DetachItemAsync(this StiReportTemplateItem item, StiResourceItem resourceItem)
        {
            // It offloads the synchronous detach, including its Save, to the thread pool.
            return await Task.Run(() =>
            {
                return DetachItem(item, resourceItem);
            });
        }
        #endregion

        #region DetachItem
        /// <summary>
        /// Detaches a storage from the report template.
        /// </summary>
        public static StiReportTemplateItem DetachItem(this StiReportTemplateItem reportTemplateItem, StiResourceItem resourceItem)
        {
            resourceItem.CheckIsStored();
            // A null list means nothing was ever attached, so every detach attempt fails with this
            // message.
            if (reportTemplateItem.AttachedItems == null)
            {
                throw new StiNotSupportedException("This item is not attached to the report template and cannot be detached!");
            }

            if (!reportTemplateItem.AttachedItems.Contains(resourceItem.Key))
            {
                throw new StiNotSupportedException("This item is not attached to the report template!");
            }

            // Remove takes out the one matching key; AttachItem never adds a duplicate.
            reportTemplateItem.AttachedItems.Remove(resourceItem.Key);
            // The reduced list is saved at once, in the same way as attach.
            reportTemplateItem.Save();

            return reportTemplateItem;
        }
        #endregion

        #region GetReportAsync

        /// <summary>
        ///  Asynchronously returns the report template, the data source of which is stored on the cloud.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        public static async Task<StiReport> GetReportAsync(this StiReportTemplateItem reportTemplateItem)
        {
            // The synchronous Design round trip runs on a pool thread.
            return await Task.Run(() =>
            {
                return GetReport(reportTemplateItem);
            });
        }
        #endregion

        #region GetReport
        /// <summary>
        ///  Returns the report template, the data source of which is stored on the cloud.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        public static StiReport GetReport(this StiReportTemplateItem reportTemplateItem)
        {
            reportTemplateItem.CheckIsStored();

            // Only the template key is sent; the Design command returns the template content in
            // ResultReport.
            var dt = new Design
            {
                ReportTemplateItemKey = reportTemplateItem.Key
            };
            dt = reportTemplateItem.Connection().RunCommand(dt) as Design;
            var result = new StiReport();
            // A null ResultReport likewise gives an empty report rather than an exception here.
            if (dt.ResultReport != null)
            {
                result.Load(dt.ResultReport);
            }

            return result;
        }
        
        #endregion
        
        #region GetReportInfoAsync

        /// <summary>
        /// Asynchronously returns the report template info.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        public static async Task<StiReportInfo> GetReportInfoAsync(this StiReportTemplateItem reportTemplateItem)
        {
            // The synchronous info request runs on a pool thread.
            return await Task.Run(() =>
            {
                return GetReportInfo(reportTemplateItem);
            });
        }
        #endregion

        #region GetReportInfo
        /// <summary>
        /// Returns the report template info.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        public static StiReportInfo GetReportInfo(this StiReportTemplateItem reportTemplateItem)
        {
            reportTemplateItem.CheckIsStored();

            var getReportInfo = new GetReportInfo
            {
                ReportTemplateItemKey = reportTemplateItem.Key
            };
            getReportInfo = reportTemplateItem.Connection().RunCommand(getReportInfo) as GetReportInfo;
            // Only the two content flags are copied; the info shows whether the template holds
            // dashboards, report pages or both.
            var result = new StiReportInfo
            {
                ContainsDashboards = getReportInfo.ResultContainsDashboards,
                ContainsReportPages = getReportInfo.ResultContainsReportPages
            };

            return result;
        }
        #endregion

        #region RunAsync

        /// <summary>
        /// Asynchronously runs the report, generates it in the specified format and save it to the specified cloud storage as a report snapshot file.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="cloudStorageItem">Cloud storage, where to upload the report.</param>
        /// <param name="itemName">The name of the report that will be saved in the storage. If it is empty, the file name of the report template will be used.</param>
        /// <param name="fileType">The format in which the report should be exported.</param>
        /// <param name="exportSet">Additional settings for report export. Which settings are can be used, depends on the settings for export formats.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static async Task RunAsync(this StiReportTemplateItem reportTemplateItem,
            StiCloudStorageItem cloudStorageItem,
            string itemName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // This calls the private cloud storage Run, which leads into RunInternal.
            await Task.Run(() =>
            {
                Run(reportTemplateItem, cloudStorageItem, itemName, fileType, exportSet, versionKey, progress);
            });
        }
        #endregion

        #region Run
        /// <summary>
        /// This overload is private; the cloud storage target is reachable only through RunAsync.
        /// </summary>
        private static void Run(this StiReportTemplateItem reportTemplateItem,
            StiCloudStorageItem cloudStorageItem,
            string itemName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // It uses the same logic as the file storage overload, including the fallback to the
            // template name.
            RunInternal(reportTemplateItem, cloudStorageItem, itemName, fileType, exportSet, versionKey, progress);
        }

        /// <summary>
        /// Asynchronously runs the report, sends it as an attachment in the format you specify, and deletes the report afterwards.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="contactListItem">Contacts to whom the report will be sent.</param>
        /// <param name="attachmentName">The name of the attached file.</param>
        /// <param name="fileType">The file format to export the report.</param>
        /// <param name="exportSet">Additional export settings. Note that not all export settings can be used, it depends on the export format.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static async Task RunAsync(this StiReportTemplateItem reportTemplateItem,
            StiContactListItem contactListItem,
            string attachmentName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // It wraps the contact list overload; the task finishes after the server task, if one
            // was started, has finished.
            await Task.Run(() =>
            {
                Run(reportTemplateItem, contactListItem, attachmentName, fileType, exportSet, versionKey, progress);
            });
        }

        /// <summary>
        /// Runs the report, sends it as an attachment in the format you specify, and deletes the report afterwards.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="contactListItem">Contacts to whom the report will be sent.</param>
        /// <param name="attachmentName">The name of the attached file.</param>
        /// <param name="fileType">The file format to export the report.</param>
        /// <param name="exportSet">Additional export settings. Note that not all export settings can be used, it depends on the export format.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static void Run(this StiReportTemplateItem reportTemplateItem,
            StiContactListItem contactListItem,
            string attachmentName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            reportTemplateItem.CheckIsStored();
            contactListItem.CheckIsStored();

            // The key of the result file is generated here and sent to the server, but this
            // overload does not return it.
            var resultFileItemKey = StiKeyHelper.GenerateKey();
            var command = new Run
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = contactListItem.Key,
                FileItemName = string.IsNullOrWhiteSpace(attachmentName) ? reportTemplateItem.Name : attachmentName,
                FileItemKey = resultFileItemKey,
                FileType = fileType,
                ReportTemplateItemKey = reportTemplateItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };
            command = reportTemplateItem.Connection().RunCommand(command) as Run;
            // As in the other overloads, the task is awaited only when the server accepted the
            // command.
            if (command != null && command.ResultSuccess)
            {
                reportTemplateItem.Connection().WaitTaskCommand(command, progress);
            }
        }
        #endregion

        #region RunAsync
        /// <summary>
        /// Asynchronously runs the report, generates it in the specified format and saves it to the specified cloud file.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="fileItem">The file to which the report should be saved.</param>
        /// <param name="parameters">A list of parameters with which the report should be run.</param>
        /// <param name="exportSet">Additional settings for report export. Which settings are can be used, depends on the settings for export formats.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static async Task RunAsync(this StiReportTemplateItem reportTemplateItem,
            StiFileItem fileItem,
            List<StiReportParameter> parameters = null,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // It wraps the file overload, so an unsupported file type fails the returned task.
            await Task.Run(() =>
            {
                Run(reportTemplateItem, fileItem, parameters, exportSet, versionKey, progress);
            });
        }
        #endregion

        #region Run
        /// <summary>
        /// Runs the report, generates it in the specified format and saves it to the specified cloud file.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="fileItem">The file to which the report should be saved.</param>
        /// <param name="parameters">A list of parameters with which the report should be run.</param>
        /// <param name="exportSet">Additional settings for report export. Which settings are can be used, depends on the settings for export formats.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static void Run(this StiReportTemplateItem reportTemplateItem,
            StiFileItem fileItem,
            List<StiReportParameter> parameters = null,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // A template, a snapshot or an unknown type cannot be an export target. The check runs
            // before CheckIsStored, so such a file is rejected before the stored checks and before
            // any server call.
            if (fileItem.FileType == StiFileType.Unknown ||
                fileItem.FileType == StiFileType.ReportTemplate ||
                fileItem.FileType == StiFileType.ReportSnapshot)
            {
                throw new StiNotSupportedException($"Report can't be exported to '{fileItem.FileType}' format of item!");
            }

            reportTemplateItem.CheckIsStored();
            fileItem.CheckIsStored();

            var command = new Run
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = fileItem.Key,
                ExportSet = exportSet,
                FileType = fileItem.FileType,
                Parameters = parameters,
                ReportTemplateItemKey = reportTemplateItem.Key,
                VersionKey = versionKey
            };
            command = reportTemplateItem.Connection().RunCommand(command) as Run;
            // The wait here has no success check, unlike the folder and storage overloads.
            reportTemplateItem.Connection().WaitTaskCommand(command, progress);
        }
        #endregion

        #region RunAsync
        /// <summary>
        /// Asynchronously runs the report, generates it in the specified format and then uploads it as a file to the specified cloud storage.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="fileStorageItem">Cloud storage, where to upload the report.</param>
        /// <param name="itemName">The name of the report that will be saved in the storage. If it is empty, the file name of the report template will be used.</param>
        /// <param name="fileType">The format in which the report should be exported.</param>
        /// <param name="exportSet">Additional settings for report export. Which settings are can be used, depends on the settings for export formats.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static async Task RunAsync(this StiReportTemplateItem reportTemplateItem,
            StiFileStorageItem fileStorageItem,
            string itemName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // It wraps the file storage overload, which leads into RunInternal.
            await Task.Run(() =>
            {
                Run(reportTemplateItem, fileStorageItem, itemName, fileType, exportSet, versionKey, progress);
            });
        }
        #endregion

        #region Run
        /// <summary>
        /// Runs the report, generates it in the specified format and then uploads it as a file to the specified cloud storage.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="fileStorageItem">Cloud storage, where to upload the report.</param>
        /// <param name="itemName">The name of the report that will be saved in the storage. If it is empty, the file name of the report template will be used.</param>
        /// <param name="fileType">The format in which the report should be exported.</param>
        /// <param name="exportSet">Additional settings for report export. Which settings are can be used, depends on the settings for export formats.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static void Run(this StiReportTemplateItem reportTemplateItem,
            StiFileStorageItem fileStorageItem,
            string itemName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            RunInternal(reportTemplateItem, fileStorageItem, itemName, fileType, exportSet, versionKey, progress);
        }
        #endregion

        #region RunAsync
        /// <summary>
        /// Asynchronously runs the report, generates it in the specified format and save it to the specified cloud folder.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="folderItem">The cloud folder where the report will be uploaded.</param>
        /// <param name="fileItemName">The name of the file generated from the report template.</param>
        /// <param name="fileType">The format of the file generated from the report template.</param>
        /// <param name="exportSet">Additional export settings. Note that not all export settings can be used, it depends on the export format.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        /// <param name="overwriteIfExists">Overwrite a file with the same name if it exists?</param>
        public static async Task RunAsync(this StiReportTemplateItem reportTemplateItem, 
            StiFolderItem folderItem,
            string fileItemName,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null,
            bool overwriteIfExists = true)
        {
            // The key returned by Run is dropped here, so callers that need the new file's key
            // must use the synchronous overload.
            await Task.Run(() =>
            {
                return Run(reportTemplateItem, folderItem, fileItemName, fileType, exportSet, versionKey, progress, overwriteIfExists);
            });
        }
        #endregion

        #region Run
        /// <summary>
        /// Runs the report, generates it in the specified format and save it to the specified cloud folder.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="folderItem">The cloud folder where the report will be uploaded.</param>
        /// <param name="fileItemName">The name of the file generated from the report template.</param>
        /// <param name="fileType">The format of the file generated from the report template.</param>
        /// <param name="exportSet">Additional export settings. Note that not all export settings can be used, it depends on the export format.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        /// <param name="overwriteIfExists">Overwrite a file with the same name if it exists?</param>
        public static string Run(this StiReportTemplateItem reportTemplateItem, 
            StiFolderItem folderItem,
            string fileItemName,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null,
            bool overwriteIfExists = true)
        {
            reportTemplateItem.CheckIsStored();
            folderItem.CheckIsStored();

            var resultFileItemKey = StiKeyHelper.GenerateKey();
            // The name is passed as it is, with no fallback to the template name, unlike the
            // storage and contact overloads.
            var command = new Run
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = folderItem.Key,
                FileItemName = fileItemName,
                FileItemKey = resultFileItemKey,
                FileType = fileType,
                OverwriteIfExists = overwriteIfExists,
                ReportTemplateItemKey = reportTemplateItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };
            command = reportTemplateItem.Connection().RunCommand(command) as Run;
            // The wait happens only for a successful Run result. A null cast result or a failure
            // returns without error.
            if (command != null && command.ResultSuccess)
            {
                reportTemplateItem.Connection().WaitTaskCommand(command, progress);
            }

            // The generated key is returned even when the command is not a successful Run and
            // nothing is waited on, so the caller cannot tell from the key alone whether a file
            // was written.
            return resultFileItemKey;
        }
        #endregion

        #region RunAsync
        
        /// <summary>
        /// Asynchronously runs the report and saves it to the specified cloud storage as a report snapshot file.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="reportSnapshotItem">Cloud storage, where to save the report snapshot.</param>
        /// <param name="parameters">A list of parameters with which the report should be run.</param>
        /// <param name="exportSet">Additional export settings. Note that not all export settings can be used, it depends on the export format.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static async Task RunAsync(this StiReportTemplateItem reportTemplateItem,
            StiReportSnapshotItem reportSnapshotItem,
            List<StiReportParameter> parameters = null,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            // It wraps the snapshot overload on a pool thread.
            await Task.Run(() =>
            {
                Run(reportTemplateItem, reportSnapshotItem, parameters, exportSet, versionKey, progress);
            });
        }

        #endregion

        #region Run
        /// <summary>
        /// Runs the report and saves it to the specified cloud storage as a report snapshot file.
        /// </summary>
        /// <param name="reportTemplateItem">This item may be a category, report template file, or file storage.</param>
        /// <param name="reportSnapshotItem">Cloud storage, where to save the report snapshot.</param>
        /// <param name="parameters">A list of parameters with which the report should be run.</param>
        /// <param name="exportSet">Additional export settings. Note that not all export settings can be used, it depends on the export format.</param>
        /// <param name="versionKey">The version of the report template.</param>
        /// <param name="progress">A delegate for receiving notifications about the progress of the run.</param>
        public static void Run(this StiReportTemplateItem reportTemplateItem, 
            StiReportSnapshotItem reportSnapshotItem,
            List<StiReportParameter> parameters = null,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            reportTemplateItem.CheckIsStored();
            reportSnapshotItem.CheckIsStored();

            // No name, type or result key is set; the destination snapshot item fixes where the
            // result goes.
            var command = new Run
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = reportSnapshotItem.Key,
                ExportSet = exportSet,
                Parameters = parameters,
                ReportTemplateItemKey = reportTemplateItem.Key,
                VersionKey = versionKey
            };
            command = reportTemplateItem.Connection().RunCommand(command) as Run;
            // The wait here has no success check, unlike the folder and storage overloads.
            reportTemplateItem.Connection().WaitTaskCommand(command, progress);
        }
        #endregion

        #region RunInternal
        /// <summary>
        /// This is the shared body of the cloud storage and file storage overloads. The destination
        /// is taken as a plain StiItem, and only its key is sent.
        /// </summary>
        private static void RunInternal(this StiReportTemplateItem reportTemplateItem,
            StiItem destinationItem,
            string itemName = null,
            StiFileType fileType = StiFileType.ReportSnapshot,
            StiExportSet exportSet = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            reportTemplateItem.CheckIsStored();
            destinationItem.CheckIsStored();

            // Each call gets a fresh key, so two runs with the same name give files with different
            // keys.
            var resultFileItemKey = StiKeyHelper.GenerateKey();
            var command = new Run
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = destinationItem.Key,
                FileItemName = string.IsNullOrWhiteSpace(itemName) ? reportTemplateItem.Name : itemName,
                FileItemKey = resultFileItemKey,
                FileType = fileType,
                ReportTemplateItemKey = reportTemplateItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };
            command = reportTemplateItem.Connection().RunCommand(command) as Run;
            // The wait happens only for a successful Run result; otherwise the method returns
            // quietly.
            if (command != null && command.ResultSuccess)
            {
                reportTemplateItem.Connection().WaitTaskCommand(command, progress);
            }
        }
        #endregion

        #region SaveAsync
        /// <summary>
        /// Asynchronously saves information about the report template without changing the resource associated with it.
        /// </summary>
        public static async Task<StiReportTemplateItem> SaveAsync(this StiReportTemplateItem item)
        {
            // It wraps Save on a pool thread; the same item instance is returned.
            return await Task.Run(() =>
            {
                return Save(item);
            });
        }
        #endregion

        #region Save 

        /// <summary>
        /// Saves information about the report template without changing the resource associated with it.
        /// </summary>
        public static StiReportTemplateItem Save(this StiReportTemplateItem item)
        {
            // SaveEmptyResources is true only when IsStored is null or false, that is, for an item
            // the server has not seen yet. An already stored item is saved with it false, which
            // keeps its resource unchanged.
            var command = new Save
            {
                SaveEmptyResources = !(item.IsStored ?? false),
                Items = item.ToItems()
            };
            item.Connection().RunCommand(command);
            // This is set only after RunCommand returns, so an exception from the command leaves
            // the item still marked as not stored.
            item.IsStored = true;

            return item;
        }
        #endregion

        #region SetShareAsync
        /// <summary>
        /// Asynchronously configures sharing of a report template. If sharing is no set (StiShareLevel.None), the applications do not have access to the item.
        /// </summary>
        public static async Task<StiReportTemplateItem> SetShareAsync(this StiReportTemplateItem item, StiShareSettings settings)
        {
            // It wraps SetShare with the settings object on a pool thread.
            return await Task.Run(() =>
            {
                return SetShare(item, settings);
            });
        }
        #endregion

        #region SetShare
        /// <summary>
        /// Configures sharing of a report template. If sharing is no set (StiShareLevel.None), the applications do not have access to the item.
        /// </summary>
        public static StiReportTemplateItem SetShare(this StiReportTemplateItem item, StiShareSettings settings)
        {
            // Expiries is passed through as it is; a null value means no expiry date is sent.
            return item.SetShare(settings.Level, settings.Expiries);
        }
        #endregion

        #region SetShareAsync

        /// <summary>
        /// Asynchronously configures sharing of a report template. If sharing is no set (StiShareLevel.None), the applications do not have access to the item.
        /// </summary>
        /// <param name="level">Determines the rights and availability of the item.</param>
        /// <param name="shareExpires">The date when sharing of the item expires.</param>
        public static async Task<StiReportTemplateItem> SetShareAsync(this StiReportTemplateItem item, StiShareLevel level, DateTime? shareExpires = null)
        {
            // It wraps SetShare with a level and expiry on a pool thread.
            return await Task.Run(() =>
            {
                return SetShare(item, level, shareExpires);
            });
        }
        #endregion

        #region SetShare

        /// <summary>
        /// Configures sharing of a report template. If sharing is no set (StiShareLevel.None), the applications do not have access to the item.
        /// </summary>
        /// <param name="level">Determines the rights and availability of the item.</param>
        /// <param name="shareExpires">The date when sharing of the item expires.</param>
        public static StiReportTemplateItem SetShare(this StiReportTemplateItem item, StiShareLevel level, DateTime? shareExpires = null)
        {
            item.CheckIsStored();
            // The command takes a list of keys, but only this item's key is sent.
            var command = new SetShareInfo
            {
                ItemKeys = new List<string> { item.Key },
                ShareLevel = level,
                ShareExpires = shareExpires
            };
            // The command's result is not read here; the local state is updated right after it
            // returns.
            item.Connection().RunCommand(command);
            // The local fields are updated only after the server command returns, so a failed
            // command leaves the item's share fields as they were.
            item.ShareExpires = shareExpires;
            item.ShareLevel = level;

            return item;
        }
        #endregion

        #region GetShareAsync
        /// <summary>
        /// Asynchronously returns sharing settings for the report template.
        /// </summary>
        public static async Task<StiShareSettings> GetShareAsync(this StiReportTemplateItem item)
        {
            // It wraps GetShare on a pool thread.
            return await Task.Run(() =>
            {
                return GetShare(item);
            });
        }
        #endregion

        #region GetShare
        /// <summary>
        /// Returns sharing settings for the report template.
        /// </summary>
        public static StiShareSettings GetShare(this StiReportTemplateItem item)
        {
            item.CheckIsStored();
            var command = new GetShareInfo
            {
                ItemKey = item.Key
            };
            command = item.Connection().RunCommand(command) as GetShareInfo;
            return new StiShareSettings
            {
                Level = command.ResultShareLevel ?? StiShareLevel.None,
                Expiries = command.ResultShareExpires,
                Url = command.ResultUrl
            };
        }
        #endregion

        #region RefreshShareUrlAsync
        /// <summary>
        /// Asynchronously updates the direct link to a report template. Use if you want to make an existing link invalid and generate a new one. 
        /// </summary>
        /// <returns>An updated link.</returns>
        public static async Task<string> RefreshShareUrlAsync(this StiReportTemplateItem item)
        {
            // It wraps RefreshShareUrl on a pool thread.
            return await Task.Run(() =>
            {
                return RefreshShareUrl(item);
            });
        }
        #endregion

        #region RefreshShareUrl
        /// <summary>
        /// Updates the direct link to a report template. Use if you want to make an existing link invalid and generate a new one. 
        /// </summary>
        /// <returns>An updated link.</returns>
        public static string RefreshShareUrl(this StiReportTemplateItem item)
        {
            item.CheckIsStored();
            var command = new RefreshShareUrl
            {
                ItemKey = item.Key
            };
            command = item.Connection().RunCommand(command) as RefreshShareUrl;
            // The new link is returned as the server gives it. The previous link is no longer
            // valid once this call succeeds.
            return command.ResultUrl;
        }
        #endregion

        #region UploadAsync
        /// <summary>
        /// Asynchronously uploads the new version of the report template to the cloud. This new version of the report template will become the main one and when running the report, this new version will be used.
        /// </summary>
        public static async Task UploadAsync(this StiReportTemplateItem item, StiReport report, StiProgressDelegate progress = null, string changesDescription = null)
        {
            // Serialization and upload both run on a pool thread.
            await Task.Run(() =>
            {
                Upload(item, report, progress, changesDescription);
            });
        }
        #endregion

        #region Upload
        /// <summary>
        /// Uploads the new version of the report template to the cloud. This new version of the report template will become the main one and when running the report, this new version will be used.
        /// </summary>
        public static void Upload(this StiReportTemplateItem item, StiReport report, StiProgressDelegate progress = null, string changesDescription = null)
        {
            // The template must already exist on the server before a new version can be uploaded
            // to it.
            item.CheckIsStored();

            // The report is serialized to a byte array on the client and uploaded as a new
            // version, which becomes the version used by later runs.
            item.UploadFromArray(report.SaveToByteArray(), progress, changesDescription);
        }
        #endregion

        #region ViewAsync
        internal static async Task ViewAsync(this StiReportTemplateItem reportTemplateItem,
            List<StiReportParameter> parameters = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            await Task.Run(() =>
            {
                // The snapshot key returned by View is dropped, so this form only waits for the
                // work to finish.
                return View(reportTemplateItem, parameters, versionKey, progress);
            });
        }
        #endregion

        #region View
        /// <summary>
        /// This returns the key of the snapshot to show: either one the server already holds or one
        /// built under a newly generated key.
        /// </summary>
        internal static string View(this StiReportTemplateItem reportTemplateItem,
            List<StiReportParameter> parameters = null,
            string versionKey = null,
            StiProgressDelegate progress = null)
        {
            reportTemplateItem.CheckIsStored();

            // The key is made on the client and handed to the server, so the caller learns where
            // the snapshot will live before the run completes.
            var resultCachedSnapshotKey = StiKeyHelper.GenerateKey();
            var command = new View
            {
                ReportSnapshotItemKey = resultCachedSnapshotKey,
                Parameters = parameters,
                ReportTemplateItemKey = reportTemplateItem.Key,
                VersionKey = versionKey
            };
            command = reportTemplateItem.Connection().RunCommand(command) as View;

            if (StiKeyHelper.IsKey(command.ResultCachedSnapshotKey))
            {
                return command.ResultCachedSnapshotKey;
            }
            else
            {
                // Otherwise the server builds the snapshot under the key generated above, so that
                // key is returned only after the task finishes.
                reportTemplateItem.Connection().WaitTaskCommand(command, progress);
                return resultCachedSnapshotKey;
            }
        }
        #endregion
    }
}
