using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static partial class StiReportSnapshotItemExtension
    {
        #region Export

        /// <summary>
        /// Exporting a report snapshot and sending it to the specified chat in the messenger asynchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="contactListItem">Chat to which a message with a file will be sent.</param>
        /// <param name="attachmentName">A file attachment name in the chat.</param>
        /// <param name="fileType">Type of the exporting file.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress delegate.</param>
        public static async Task ExportAsync(this StiReportSnapshotItem reportSnapshotItem, StiContactListItem contactListItem, string attachmentName, StiFileType fileType, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            // Task.Run holds a thread-pool thread for the whole synchronous export, including the
            // wait for the server task.
            await Task.Run(() =>
            {
                reportSnapshotItem.Export(contactListItem, attachmentName, fileType, exportSet, versionKey, progress);
            });
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the specified chat in the messenger.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="contactListItem">Chat to which a message with a file will be sent.</param>
        /// <param name="attachmentName">File attachment name in the chat.</param>
        /// <param name="fileType">Type of the exporting file.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress delegate.</param>
        public static void Export(this StiReportSnapshotItem reportSnapshotItem, StiContactListItem contactListItem, string attachmentName, StiFileType fileType, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            // Only keys go to the server, so both items must already be stored. The checks run
            // before any key is made or command is sent.
            reportSnapshotItem.CheckIsStored();
            contactListItem.CheckIsStored();

            // The key of the new chat attachment is made on the client and sent with the command,
            // so the server stores the file under a key chosen here. This overload does not return
            // it, so the caller cannot look the attachment up by key afterwards.
            var fileKey = StiKeyHelper.GenerateKey();

            // Notifications and signals are switched off for this export, so the server raises no
            // alerts or signals for the file it creates.
            var command = new StiReportCommands.Export
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = contactListItem.Key,
                FileItemName = attachmentName,
                FileItemKey = fileKey,
                FileType = fileType,
                ReportSnapshotItemKey = reportSnapshotItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };

            // The server answers with a command object. A null cast result or ResultSuccess of
            // false ends the method without waiting and without an error raised here.
            command = reportSnapshotItem.Connection().RunCommand(command) as StiReportCommands.Export;
            if (command != null && command.ResultSuccess)
            {
                // The export runs as a server task. This call blocks until that task finishes and
                // reports to progress as it goes, so Export returns only after the file is
                // written.
                reportSnapshotItem.Connection().WaitTaskCommand(command, progress);
            }
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the file asynchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="fileItem">File to which the exported report will be written.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress of report rendering and exporting.</param>
        public static async Task ExportAsync(this StiReportSnapshotItem reportSnapshotItem, StiFileItem fileItem, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            await Task.Run(() =>
            {
                reportSnapshotItem.Export(fileItem, exportSet, versionKey, progress);
            });
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the file synchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="fileItem">File to which the exported report will be written.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress of report rendering and exporting.</param>
        public static void Export(this StiReportSnapshotItem reportSnapshotItem, StiFileItem fileItem, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            // The snapshot and the target file must both be stored, because the command refers to
            // them by key only.
            reportSnapshotItem.CheckIsStored();
            fileItem.CheckIsStored();

            // No file name or file key is sent, because the target is an existing file item. The
            // output format always comes from that file's own FileType, not from a parameter.
            var command = new StiReportCommands.Export
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = fileItem.Key,
                FileType = fileItem.FileType,
                ReportSnapshotItemKey = reportSnapshotItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };

            // The same rule applies here: the method waits for the server task only when the
            // command came back as an accepted export.
            command = reportSnapshotItem.Connection().RunCommand(command) as StiReportCommands.Export;
            if (command != null && command.ResultSuccess)
            {
                reportSnapshotItem.Connection().WaitTaskCommand(command, progress);
            }
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the file storage asynchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="fileStorageItem">File storage in which the exported file will be saved.</param>
        /// <param name="fileItemName">File name in the file storage.</param>
        /// <param name="fileType">Type of the exporting file.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress of report rendering and exporting.</param>
        public static async Task ExportAsync(this StiReportSnapshotItem reportSnapshotItem, StiFileStorageItem fileStorageItem, string fileItemName, StiFileType fileType, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            await Task.Run(() =>
            {
                // The async form awaits the export but gives back a plain Task, so the file key
                // returned by Export is dropped here.
                return reportSnapshotItem.Export(fileStorageItem, fileItemName, fileType, exportSet, versionKey, progress);
            });
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the file storage synchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="fileStorageItem">File storage in which the exported file will be saved.</param>
        /// <param name="fileItemName">File name in the file storage.</param>
        /// <param name="fileType">Type of the exporting file.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress of report rendering and exporting.</param>
        public static string Export(this StiReportSnapshotItem reportSnapshotItem, StiFileStorageItem fileStorageItem, string fileItemName, StiFileType fileType, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            // Both items are checked before the key is generated, so a failed check leaves nothing
            // half made.
            reportSnapshotItem.CheckIsStored();
            fileStorageItem.CheckIsStored();

            // The key is made before the command is sent, so the caller gets the new file's key
            // without another round trip. It is returned even when the server rejects the command.
            var fileKey = StiKeyHelper.GenerateKey();

            var command = new StiReportCommands.Export
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = fileStorageItem.Key,
                FileItemName = fileItemName,
                FileItemKey = fileKey,
                FileType = fileType,
                ReportSnapshotItemKey = reportSnapshotItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };

            command = reportSnapshotItem.Connection().RunCommand(command) as StiReportCommands.Export;
            if (command != null && command.ResultSuccess)
            {
                reportSnapshotItem.Connection().WaitTaskCommand(command, progress);
            }

            // The key is returned whether or not the command succeeded or the task was waited for.
            // It does not prove that the file exists.
            return fileKey;
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the folder asynchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="folderItem">Folder in which the exported file will be saved.</param>
        /// <param name="fileItemName">File name in the folder.</param>
        /// <param name="fileType">Type of the exporting file.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress of report rendering and exporting.</param>
        public static async Task ExportAsync(this StiReportSnapshotItem reportSnapshotItem, StiFolderItem folderItem, string fileItemName, StiFileType fileType, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            await Task.Run(() =>
            {
                // As above, the key made by Export is not passed on to callers of the async form.
                return reportSnapshotItem.Export(folderItem, fileItemName, fileType, exportSet, versionKey, progress);
            });
        }

        /// <summary>
        /// Exporting a report snapshot and sending it to the folder synchronously.
        /// </summary>
        /// <param name="reportSnapshotItem">Report snapshot that will be exported.</param>
        /// <param name="folderItem">Folder in which the exported file will be saved.</param>
        /// <param name="fileItemName">File name in the folder.</param>
        /// <param name="fileType">Type of the exporting file.</param>
        /// <param name="exportSet">Rendering settings for the exported file.</param>
        /// <param name="versionKey">Version key of the exporting file.</param>
        /// <param name="progress">Progress of report rendering and exporting.</param>
        public static string Export(this StiReportSnapshotItem reportSnapshotItem, StiFolderItem folderItem, string fileItemName, StiFileType fileType, StiExportSet exportSet = null, string versionKey = null, StiProgressDelegate progress = null)
        {
            reportSnapshotItem.CheckIsStored();
            folderItem.CheckIsStored();

            // The key is made on the client and given to the server as the new file's key, then
            // returned to the caller.
            var fileKey = StiKeyHelper.GenerateKey();

            var command = new StiReportCommands.Export
            {
                AllowNotifications = false,
                AllowSignals = false,
                DestinationItemKey = folderItem.Key,
                FileItemName = fileItemName,
                FileItemKey = fileKey,
                FileType = fileType,
                ReportSnapshotItemKey = reportSnapshotItem.Key,
                ExportSet = exportSet,
                VersionKey = versionKey
            };

            command = reportSnapshotItem.Connection().RunCommand(command) as StiReportCommands.Export;
            if (command != null && command.ResultSuccess)
            {
                reportSnapshotItem.Connection().WaitTaskCommand(command, progress);
            }

            // The key is returned whether or not the server accepted the export. A rejected
            // command leaves a key with no file behind it.
            return fileKey;
        }
        #endregion

        #region Misc
        /// <summary>
        /// Find all text coincidences asynchronously.
        /// </summary>
        /// <param name="item">Found object.</param>
        /// <param name="text">Searched text.</param>
        /// <param name="matchCase">The flag of coinciding the upper and lower case letters.</param>
        /// <param name="matchWholeWord">The flag of overall search word.</param>
        public static async Task<long?> FindTextAsync(this StiReportSnapshotItem item, string text, bool matchCase = false, bool matchWholeWord = false)
        {
            return await Task.Run(() =>
            {
                return item.FindText(text, matchCase, matchWholeWord);
            });
        }

        /// <summary>
        /// Find all text coincidences synchronously.
        /// </summary>
        /// <param name="item">Found object.</param>
        /// <param name="text">Searched text.</param>
        /// <param name="matchCase">The flag of coinciding the upper and lower case letters.</param>
        /// <param name="matchWholeWord">The flag of overall search word.</param>
        public static long? FindText(this StiReportSnapshotItem item, string text, bool matchCase = false, bool matchWholeWord = false)
        {
            // The three flags are packed into options, so both overloads send the same command.
            return item.FindText(new StiFindTextOptions { Text = text, MatchCase = matchCase, MatchWholeWord = matchWholeWord });
        }

        /// <summary>
        /// Find all text coincidences asynchronously.
        /// </summary>
        /// <param name="item">Found object.</param>
        /// <param name="options">Find text options.</param>
        public static async Task<long?> FindTextAsync(this StiReportSnapshotItem item, StiFindTextOptions options)
        {
            return await Task.Run(() =>
            {
                return item.FindText(options);
            });
        }

        /// <summary>
        /// Find all text coincidences synchronously.
        /// </summary>
        /// <param name="item">Found object.</param>
        /// <param name="options">Find text options.</param>
        public static long? FindText(this StiReportSnapshotItem item, StiFindTextOptions options)
        {
            // Unlike the page and share calls, this method checks nothing before sending. The key
            // is sent as it stands, even when the item is not stored.
            var command = new StiReportCommands.FindText
            {
                ReportSnapshotItemKey = item.Key,
                Options = options,
            };

            command = item.Connection().RunCommand(command) as StiReportCommands.FindText;

            // The command does not carry the matches. It gives back a task key, and the result is
            // fetched in a second call by that key.
            return item.GetFindResult(command.ResultTaskKey);
        }

        /// <summary>
        /// Waits for the find task of FindText to end and returns the index of the page where it found the text.
        /// </summary>
        private static long? GetFindResult(this StiReportSnapshotItem item, string taskKey)
        {
            var connection = item.Connection();
            connection.WaitTaskCommand(new StiReportCommands.FindText { ResultTaskKey = taskKey }, null);

            var status = connection.RunCommand(new StiTaskCommands.Status { TaskKey = taskKey }) as StiTaskCommands.Status;
            return (status?.ResultStatus as StiFindStatusResult)?.ResultPageIndex;
        }
        #endregion

        #region Page
        /// <summary>
        /// Get a report page asynchronously.
        /// </summary>
        /// <param name="item">Report snapshot.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <returns>Page of report snapshot.</returns>
        public static async Task<StiPage> GetPageAsync(this StiReportSnapshotItem item, int pageIndex)
        {
            return await Task.Run(() =>
            {
                return item.GetPage(pageIndex);
            });
        }

        /// <summary>
        /// Get a report page synchronously.
        /// </summary>
        /// <param name="item">Report snapshot.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <returns>Page of report snapshot.</returns>
        public static StiPage GetPage(this StiReportSnapshotItem item, int pageIndex)
        {
            item.CheckIsStored();

            var command = new StiReportCommands.GetPage
            {
                ReportSnapshotItemKey = item.Key,
                PageIndex = pageIndex,
            };

            command = item.Connection().RunCommand(command) as StiReportCommands.GetPage;
            // When the server returns no page for the index, the result is null rather than an
            // exception. An index out of range therefore shows up as null to the caller.
            return command.ResultPage?.GetPage();
        }

        /// <summary>
        /// Get a number of the report snapshot pages asynchronously.
        /// </summary>
        /// <param name="item">Report snapshot.</param>
        /// <returns>Number of the report snapshot pages.</returns>
        public static async Task<int> GetPagesCountAsync(this StiReportSnapshotItem item)
        {
            return await Task.Run(() =>
            {
                return item.GetPagesCount();
            });
        }

        /// <summary>
        /// Get a number of the report snapshot pages synchronously.
        /// </summary>
        /// <param name="item">Report snapshot.</param>
        /// <returns>Number of the report snapshot pages.</returns>
        public static int GetPagesCount(this StiReportSnapshotItem item)
        {
            item.CheckIsStored();

            var command = new StiReportCommands.GetPagesCount
            {
                ReportSnapshotItemKey = item.Key,
            };

            command = item.Connection().RunCommand(command) as StiReportCommands.GetPagesCount;
            // A missing count from the server is reported as 0 pages. A caller cannot tell that
            // apart from an empty snapshot.
            return (int)command.ResultCount.GetValueOrDefault(0);
        }
        #endregion

        #region Save
        /// <summary>
        /// Save an item asynchronously.
        /// </summary>
        /// <param name="item">Saving item.</param>
        /// <returns>Saved item.</returns>
        public static async Task<StiReportSnapshotItem> SaveAsync(this StiReportSnapshotItem item)
        {
            return await Task.Run(() =>
            {
                return item.Save();
            });
        }

        /// <summary>
        /// Save an item synchronously.
        /// </summary>
        /// <param name="item">Saving item.</param>
        /// <returns>Saved item.</returns>
        public static StiReportSnapshotItem Save(this StiReportSnapshotItem item)
        {
            // Empty resources are saved only for an item not yet known to be stored, where
            // IsStored is null or false. A resave of a stored item leaves them out.
            var command = new StiItemCommands.Save
            {
                SaveEmptyResources = !(item.IsStored ?? false),
                Items = item.ToItems(),
            };

            item.Connection().RunCommand(command);

            // The flag is set only after RunCommand returns. An exception from the command leaves
            // IsStored unchanged, so the next Save again sends empty resources.
            item.IsStored = true;
            return item;
        }
        #endregion

        #region Set/Get Share
        /// <summary>
        /// Set settings of sharing report.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="settings">Share settings.</param>
        public static async Task<StiReportSnapshotItem> SetShareAsync(this StiReportSnapshotItem item, StiShareSettings settings)
        {
            return await Task.Run(() =>
            {
                return item.SetShare(settings);
            });
        }

        /// <summary>
        /// Set settings of sharing report.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="settings">Share settings.</param>
        public static StiReportSnapshotItem SetShare(this StiReportSnapshotItem item, StiShareSettings settings)
        {
            // Only Level and Expiries are used from the settings. Any Url in them is ignored,
            // since the server creates the share URL.
            return item.SetShare(settings.Level, settings.Expiries);
        }

        /// <summary>
        /// Set settings of sharing report.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="level">Share level of the item.</param>
        /// <param name="shareExpires">The date by which the item is shared.</param>
        public static async Task<StiReportSnapshotItem> SetShareAsync(this StiReportSnapshotItem item, StiShareLevel level, DateTime? shareExpires = null)
        {
            return await Task.Run(() =>
            {
                return item.SetShare(level, shareExpires);
            });
        }

        /// <summary>
        /// Set settings of sharing report.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="level">Share level of the item.</param>
        /// <param name="shareExpires">The date by which the item is shared.</param>
        public static StiReportSnapshotItem SetShare(this StiReportSnapshotItem item, StiShareLevel level, DateTime? shareExpires = null)
        {
            // Sharing is set by key, so an unsaved item is rejected before anything is sent.
            item.CheckIsStored();

            var command = new StiItemCommands.SetShareInfo
            {
                ItemKeys = new List<string> { item.Key },
                ShareLevel = level,
                ShareExpires = shareExpires,
            };
            item.Connection().RunCommand(command);

            // The local item is updated only after the server command returns. This keeps the item
            // in line with the server without a new fetch. An exception leaves the old values in
            // place.
            item.ShareExpires = shareExpires;
            item.ShareLevel = level;

            return item;
        }

        /// <summary>
        /// Get settings of sharing report.
        /// </summary>
        /// <param name="item">Item object.</param>
        public static async Task<StiShareSettings> GetShareAsync(this StiReportSnapshotItem item)
        {
            return await Task.Run(() =>
            {
                return item.GetShare();
            });
        }

        /// <summary>
        /// Get settings of sharing report.
        /// </summary>
        /// <param name="item">Item object.</param>
        public static StiShareSettings GetShare(this StiReportSnapshotItem item)
        {
            // The item is read by key, so it must already be stored on the server.
            item.CheckIsStored();

            var command = new StiItemCommands.GetShareInfo
            {
                ItemKey = item.Key,
            };
            command = item.Connection().RunCommand(command) as StiItemCommands.GetShareInfo;

            return new StiShareSettings
            {
                Level = command.ResultShareLevel ?? StiShareLevel.None,
                Expiries = command.ResultShareExpires,
                Url = command.ResultUrl,
            };
        }

        /// <summary>
        /// Refresh share URL.
        /// </summary>
        /// <param name="item">The item object.</param>
        public static async Task<string> RefreshShareUrlAsync(this StiReportSnapshotItem item)
        {
            return await Task.Run(() =>
            {
                return item.RefreshShareUrl();
            });
        }

        /// <summary>
        /// Refresh share URL.
        /// </summary>
        /// <param name="item">The item object.</param>
        public static string RefreshShareUrl(this StiReportSnapshotItem item)
        {
            item.CheckIsStored();

            var command = new StiItemCommands.RefreshShareUrl
            {
                ItemKey = item.Key,
            };
            command = item.Connection().RunCommand(command) as StiItemCommands.RefreshShareUrl;

            // The server makes a new URL, and that value is returned. The item object itself is
            // not updated here.
            return command.ResultUrl;
        }
        #endregion

        #region Upload
        /// <summary>
        /// Upload a report snapshot from a report object asynchronously.
        /// </summary>
        /// <param name="item">Report snapshot.</param>
        /// <param name="report">Rendered report.</param>
        /// <param name="progress">Progress of uploading resource.</param>
        public static async Task UploadAsync(this StiReportSnapshotItem item, StiReport report, StiProgressDelegate progress = null)
        {
            await Task.Run(() =>
            {
                item.Upload(report, progress);
            });
        }

        /// <summary>
        /// Upload a report snapshot from a report object synchronously.
        /// </summary>
        /// <param name="item">Report snapshot.</param>
        /// <param name="report">Rendered report.</param>
        /// <param name="progress">Progress of uploading resource.</param>
        public static void Upload(this StiReportSnapshotItem item, StiReport report, StiProgressDelegate progress = null)
        {
            item.CheckIsStored();
            // The whole rendered document is serialized into one byte array in memory before the
            // upload begins, so memory use grows with document size. The item must already be
            // stored, because the upload goes to an existing key.
            item.UploadFromArray(report.SaveDocumentToByteArray(), progress, null);
        }
        #endregion
    }
}
