/*
 * Connects the recent-files interface to the cloud item store that the static
 * StiUserInfo.Connection.Items exposes. It lists folder contents, resolves display paths and
 * breadcrumb levels, creates folders and report templates, uploads and downloads template bytes,
 * and deletes items. Most methods catch exceptions and report them as return values (an exception
 * object, a message string, null or false), so callers must check what comes back. Opening a
 * report raises start, progress and completed events in that order. Every connector built replaces
 * the shared StiAccountSettings.ServerAccount with a fresh StiAccountData.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Client.Items;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.Items.RecentFiles
{
    internal sealed class StiRecentFilesCloudConnector : IStiRecent22CloudConnector
    {
        #region Events
        /// <summary>
        /// Raised with a null sender and a ProgressChangedEventArgs that carries only the
        /// percentage and no user state.
        /// </summary>
        public event ProgressChangedEventHandler SaveReportProgressChanged;
        internal void InvokeSaveReportProgressChanged(int progressPercentage)
        {
            this.SaveReportProgressChanged?.Invoke(null, new ProgressChangedEventArgs(progressPercentage, null));
        }


        /// <summary>
        /// Raised with a null sender and null arguments; GetReportAsync fires it before any
        /// download work starts.
        /// </summary>
        public event EventHandler OpenReportStart;
        internal void InvokeOpenReportStart()
        {
            this.OpenReportStart?.Invoke(null, null);
        }

        /// <summary>
        /// Raised from GetReportAsync's finally block, so it follows every OpenReportStart whether
        /// the download succeeded, failed or found no template.
        /// </summary>
        public event EventHandler OpenReportCompleted;
        internal void InvokeOpenReportCompleted()
        {
            this.OpenReportCompleted?.Invoke(null, null);
        }

        /// <summary>
        /// Fed by DownloadProgress with whole percentages from 0 to 100 while a template is being
        /// downloaded.
        /// </summary>
        public event ProgressChangedEventHandler OpenReportProgressChanged;
        internal void InvokeOpenReportProgressChanged(int progressPercentage)
        {
            this.OpenReportProgressChanged?.Invoke(null, new ProgressChangedEventArgs(progressPercentage, null));
        }
        #endregion

        #region IStiRecent22CloudConnector
        /// <summary>
        /// Returns a new window instance on each call; nothing is cached.
        /// </summary>
        public IStiAuthorizationWindow GetAuthorizationWindow()
        {
            return new  Authorization.RecentFiles.StiServerAuthorizationWindow();
        }

        /// <summary>
        /// Resets the level with InitDefault, then adds one entry per child of level.Key: folders
        /// via AddFolder, report templates via AddFile, and any other ident is skipped. A failure
        /// is swallowed, so the level keeps only the entries added before the error.
        /// </summary>
        public async Task FillLevelAsync(IStiRecentCloudFileStructureLevel level)
        {
            try
            {
                level.InitDefault();

                var ii = await StiUserInfo.Connection.Items.FetchAllChildsAsync(level.Key);
                foreach (var item in ii)
                {
                    switch (item.Ident)
                    {
                        case StiItemIdent.FolderItem:
                            {
                                var levelItem = level.AddFolder();
                                levelItem.Name = item.Name;
                                levelItem.ItemKey = item.Key;
                                levelItem.FolderKey = item.FolderKey;
                                levelItem.DateModified = item.Modified;
                                levelItem.IsFolder = true;
                            }
                            break;

                        case StiItemIdent.ReportTemplateItem:
                            {
                                // The cast relies on the ident matching the runtime type. If it
                                // did not, the exception would end the loop through the empty
                                // catch.
                                var reportItem = (StiReportTemplateItem)item;
                                var levelItem = level.AddFile();
                                levelItem.Name = item.Name;
                                levelItem.ContentType = this.ConvertContentType(reportItem.ContentType);
                                levelItem.ItemKey = item.Key;
                                levelItem.FolderKey = item.FolderKey;
                                levelItem.DateModified = item.Modified;
                                levelItem.IsFolder = false;
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the new folder's key on success and the caught exception object on failure. It
        /// returns null when folderKey does not resolve to a folder, so callers must check the
        /// result's type.
        /// </summary>
        public async Task<object> CreateNewFolderAsync(string folderName, string folderKey)
        {
            try
            {
                if (folderKey != null)
                {
                    var folderItem = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey) as StiFolderItem;
                    if (folderItem != null)
                    {
                        var newFolderItem = folderItem.NewFolder(folderName);
                        await newFolderItem.SaveAsync();

                        return newFolderItem.Key;
                    }
                }
                else
                {
                    // A null folderKey means the new folder goes directly under the root.
                    var newFolderItem = StiUserInfo.Connection.Items.Root.NewFolder(folderName);
                    await newFolderItem.SaveAsync();

                    return newFolderItem.Key;
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }

        /// <summary>
        /// Builds a display path by walking parent folders upward and prepending each name. For
        /// example, item Sales in folder Reports, whose FolderKey is null, gives "Stimulsoft
        /// Cloud\Reports\Sales". With a signed-in user this becomes "[UserName] Stimulsoft
        /// Cloud\Reports\Sales". Returns null when the key resolves to nothing.
        /// </summary>
        public async Task<string> GetFullPathAsync(string itemKey)
        {
            try
            {
                var item = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey);
                if (item == null) return null;

                var sb = new StringBuilder();
                sb.Append(item.Name);

                if (!string.IsNullOrEmpty(item.FolderKey))
                {
                    string folderKey = item.FolderKey;
                    while (folderKey != null)
                    {
                        var folderItem = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey) as StiFolderItem;
                        // A parent that is missing or is not a folder stops the walk, and the path
                        // keeps whatever was collected so far.
                        if (folderItem == null) break;

                        sb.Insert(0, folderItem.Name + "\\");
                        folderKey = folderItem.FolderKey;
                    }
                }
                sb.Insert(0, "Stimulsoft Cloud\\");

                var user = Base.Server.StiAccountSettings.CurrentAccount?.User;
                if (user != null)
                {
                    sb.Insert(0, "[" + user.UserName + "] " );
                }

                return sb.ToString();
            }
            catch
            {
                // On any error the path falls back to the prefix plus the raw key, so callers
                // always receive text.
                return "Stimulsoft Cloud\\" + itemKey;
            }
        }

        /// <summary>
        /// Returns null on success and the exception message on failure.
        /// </summary>
        public async Task<string> DeleteItemAsync(string itemKey)
        {
            try
            {
                await StiUserInfo.Connection.Items.DeleteByKeyAsync(itemKey, true, false);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns false both when the item is absent and when the lookup throws, so the two cases
        /// cannot be told apart.
        /// </summary>
        public async Task<bool> ItemExistsAsync(string itemKey)
        {
            try
            {
                var item = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey);
                if (item != null) return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Walks from itemKey up through parent keys and inserts each level at the front. For C
        /// inside B inside A, where A's FolderKey is null, the list becomes [A,B,C], then
        /// [Root,A,B,C] after RootLevel is prepended. If any key fails to resolve, or an error
        /// occurs, the method returns without calling SetNewLevels, so fileStructure stays
        /// unchanged.
        /// </summary>
        public async Task FillLevelsAsync(IStiRecentCloudFileStructure fileStructure, string itemKey)
        {
            try
            {
                var newLevels = new List<IStiRecentCloudFileStructureLevel>();
                var folderKey = itemKey;
                while (true)
                {
                    var item = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey);
                    if (item == null) return;

                    var level = fileStructure.CreateLevel();
                    level.InitDefault();
                    level.Name = item.Name;
                    level.Key = item.Key;
                    level.FolderKey = item.FolderKey;
                    newLevels.Insert(0, level);

                    if (item.FolderKey == null) break;
                    folderKey = item.FolderKey;
                }

                newLevels.Insert(0, fileStructure.RootLevel);
                fileStructure.SetNewLevels(newLevels);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The result is a StiLoadResult holding the name and bytes, null when the key is not a
        /// report template, or the caught exception object.
        /// </summary>
        public async Task<object> GetReportAsync(string itemKey)
        {
            this.InvokeOpenReportStart();
            try
            {
                var item = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey);
                var itemReport = item as StiReportTemplateItem;
                if (itemReport == null) return null;

                var bytes = await itemReport.DownloadToArrayAsync(null, this.DownloadProgress, false);
                return new StiLoadResult
                {
                    Name = item.Name,
                    Content = bytes
                };
            }
            catch (Exception ex)
            {
                return ex;
            }
            finally
            {
                this.InvokeOpenReportCompleted();
            }
        }
        /// <summary>
        /// Converts the download fraction to a whole percentage. For example, 0.456 becomes
        /// Math.Round(45.6), which is 46. It returns false on every call.
        /// </summary>
        private bool DownloadProgress(float progress)
        {
            this.InvokeOpenReportProgressChanged((int)Math.Round(100f * progress));
            return false;
        }

        public int GetMaxFileSize()
        {
            return StiQuotaHelper.GetMaxFileSize();
        }

        /// <summary>
        /// The key is checked to be a report template before the upload. A non-template returns
        /// null, the same value as success; only a failure returns a message.
        /// </summary>
        public async Task<string> UpdateReportTemplateDataAsync(string itemKey, byte[] reportByteArray, string changes, StiProgressDelegate progress)
        {
            try
            {
                var item = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey);
                var report = item as StiReportTemplateItem;
                if (report == null) return null;

                await StiItemsHelper.UploadReportTemplateAsync(itemKey, reportByteArray, changes, progress);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string GetQuotaMaximumFileSizeExceededText()
        {
            return StiQuotaHelper.GetQuotaMaximumFileSizeExceededText(StiQuotaHelper.GetMaxFileSize());
        }

        /// <summary>
        /// Saves the empty template first so the server assigns a key, then uploads the content to
        /// that key. On success the result carries ItemKey and FolderKey, and on an error it
        /// carries Error. If folderKey does not resolve to a folder, the method returns null
        /// instead of a result.
        /// </summary>
        public async Task<StiRecentCreateReportTemplateResult> CreateReportTemplateAsync(object report, string folderKey, string reportName, byte[] reportByteArray, string changes, StiProgressDelegate progress)
        {
            StiRecentCreateReportTemplateResult result = new StiRecentCreateReportTemplateResult();

            try
            {
                StiFolderItem folderItem;
                if (string.IsNullOrEmpty(folderKey))
                {
                    folderItem = StiUserInfo.Connection.Items.Root;
                }
                else
                {
                    var item = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey);
                    folderItem = item as StiFolderItem;
                }
                if (folderItem == null) return null;

                // report must be a Report.StiReport. Any other type makes the cast throw, and the
                // catch turns that into result.Error.
                var itemContentType = Helper.StiReportContentHelper.GetItemContentType((Report.StiReport)report);
                var reportTemplateItem = folderItem.NewReportTemplate(reportName, itemContentType);
                reportTemplateItem = await reportTemplateItem.SaveAsync();
                await StiItemsHelper.UploadReportTemplateAsync(reportTemplateItem.Key, reportByteArray, changes, progress);

                result.ItemKey = reportTemplateItem.Key;
                result.FolderKey = reportTemplateItem.FolderKey;
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns null on success and also when folderKey is not a folder; only a failure returns
        /// the exception message. The upload here passes no progress callback.
        /// </summary>
        public async Task<string> CreateReportIfNnotExistsTemplateAsync(object report, string folderKey, string reportName, byte[] reportByteArray, string changes)
        {
            try
            { 
                StiFolderItem folderItem;
                if (string.IsNullOrEmpty(folderKey))
                {
                    folderItem = StiUserInfo.Connection.Items.Root;
                }
                else
                {
                    var item = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey);
                    folderItem = item as StiFolderItem;
                }
                if (folderItem == null) return null;

                // The report name is looked up by name in this folder. If nothing matches, a new
                // template is created with that name.
                StiReportTemplateItem reportTemplateItem = null;
                // When several items share the name, the first StiReportTemplateItem is reused and
                // later matches are ignored. Non-template items with that name are passed over.
                var existingItems = await folderItem.GetByNameAsync(reportName, true);
                if (existingItems != null)
                {
                    foreach (var existingItem in existingItems)
                    {
                        reportTemplateItem = existingItem as StiReportTemplateItem;
                        if (reportTemplateItem != null) break;
                    }
                }
                if (reportTemplateItem == null)
                {
                    var itemContentType = Helper.StiReportContentHelper.GetItemContentType((Report.StiReport)report);
                    reportTemplateItem = folderItem.NewReportTemplate(reportName, itemContentType);
                    reportTemplateItem = await reportTemplateItem.SaveAsync();
                }
                await StiItemsHelper.UploadReportTemplateAsync(reportTemplateItem.Key, reportByteArray, changes, null);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return null;
        }

        /// <summary>
        /// createItem supplies a fresh interface object for each matching template. The method
        /// returns null when the folder is missing, the name lookup returns null or an error
        /// occurs. It returns an empty list when matches exist but none are report templates.
        /// </summary>
        public async Task<List<IStiRecentCloudFileStructureItem>> GetReportTemplateListByNameAsync(string folderKey, string reportName, CreateRecentCloudFileStructureItem createItem)
        {
            try
            {
                StiFolderItem folderItem;
                if (string.IsNullOrEmpty(folderKey))
                {
                    folderItem = StiUserInfo.Connection.Items.Root;
                }
                else
                {
                    var item = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey);
                    folderItem = item as StiFolderItem;
                }
                if (folderItem == null) return null;

                var items = await folderItem.GetByNameAsync(reportName, true);
                if (items == null) return null;

                var list = new List<IStiRecentCloudFileStructureItem>();
                foreach (var item in items)
                {
                    var reportTemplateItem = item as StiReportTemplateItem;
                    if (reportTemplateItem != null)
                    {
                        var newItem = createItem();
                        newItem.Name = reportTemplateItem.Name;
                        newItem.ItemKey = reportTemplateItem.Key;
                        newItem.FolderKey = reportTemplateItem.FolderKey;
                        newItem.DateModified = reportTemplateItem.Modified;
                        list.Add(newItem);
                    }
                }
                return list;
            }
            catch
            {
            }
            return null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Dashboard and Form map directly; every other content type, including any added later, is
        /// treated as Report.
        /// </summary>
        private StiRecentItemContentType ConvertContentType(StiItemContentType type)
        {
            switch (type)
            {
                case StiItemContentType.Dashboard: return StiRecentItemContentType.Dashboard;
                case StiItemContentType.Form: return StiRecentItemContentType.Form;
                default: return StiRecentItemContentType.Report;
            }
        }
        #endregion

        /// <summary>
        /// Each new connector overwrites the shared ServerAccount setting, which is visible to all
        /// other code that reads it.
        /// </summary>
        public StiRecentFilesCloudConnector()
        {
            Base.Server.StiAccountSettings.ServerAccount = new StiAccountData();
        }
    }
}
