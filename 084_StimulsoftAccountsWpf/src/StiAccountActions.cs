/*
 * Saves report templates to, and opens them from, the signed-in account's item store on the
 * current connection, and reports start, progress and completion through events that are all
 * raised with a null sender. Both public save methods lead to one private SaveReportAsync. While a
 * save is running (isSaving is set by InvokeSaveReportStart), a new save request is not started
 * but parked in the reSave fields, and InvokeSaveReportCompleted replays the most recent parked
 * request once the running save ends. Opening looks the item up by key, fetches its content and
 * returns either raw bytes or a loaded report. The async paths and the save path call themselves
 * again when the account checker flags a server error as a session notice and the login check then
 * succeeds.
 */
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Client.Items;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf
{
    public sealed class StiAccountActions : IStiAccountActions
    {
        #region Save log

        /// <summary>
        /// When true, saving skips the dialog that asks for a change description, whatever the
        /// Cloud setting that SaveReportAsync checks says.
        /// </summary>
        public bool SkipRequestChangesSaving { get; set; } = false;

        public event EventHandler SaveReportStart;

        /// <summary>
        /// Set between InvokeSaveReportStart and InvokeSaveReportCompleted; the public save methods
        /// test it to decide whether to save now or park the request.
        /// </summary>
        private bool isSaving = false;

        internal void InvokeSaveReportStart()
        {
            isSaving = true;
            SaveReportStart?.Invoke(null, null);
        }

        /// <summary>
        /// The parked request is made of the report, item key, owner handle, encryption flag and
        /// password. Each request made while a save is running overwrites these fields, so only the
        /// latest one is replayed: three saves asked for during one upload produce one replay, of
        /// the third.
        /// </summary>
        private StiReport reSaveReport;

        private string reSaveItemKey;

        private IntPtr? reSaveOwner;

        private bool? reSaveEncrypted;

        private String rePassword;

        public event EventHandler SaveReportCompleted;

        /// <summary>
        /// isSaving is cleared and the event raised first, so the replayed save below sees no save
        /// in progress and runs instead of parking itself again. The parked fields are copied to
        /// locals and cleared before the await, so a request parked during the replay is kept for
        /// the next completion rather than wiped. SaveReportAsync calls this from its finally
        /// block, so it runs after successful, rejected and failed uploads alike.
        /// </summary>
        internal async void InvokeSaveReportCompleted()
        {
            isSaving = false;
            SaveReportCompleted?.Invoke(null, null);

            if (reSaveReport != null && !string.IsNullOrEmpty(reSaveItemKey))
            {
                var pendingReport = reSaveReport;
                var pendingItemKey = reSaveItemKey;
                var pendingOwner = reSaveOwner.GetValueOrDefault();
                reSaveReport = null;
                reSaveItemKey = null;
                reSaveOwner = null;
                // rePassword is passed even for an unencrypted request; with encrypted false the
                // password is not used.
                await SaveReportAsync(pendingItemKey, pendingReport, pendingOwner, rePassword, reSaveEncrypted.GetValueOrDefault());
            }
        }

        public event ProgressChangedEventHandler SaveReportProgressChanged;

        internal void InvokeSaveReportProgressChanged(int progressPercentage)
        {
            SaveReportProgressChanged?.Invoke(null, new ProgressChangedEventArgs(progressPercentage, null));
        }

        #endregion

        #region Open log

        public event EventHandler OpenReportStart;

        internal void InvokeOpenReportStart()
        {
            OpenReportStart?.Invoke(null, null);
        }

        public event EventHandler OpenReportCompleted;

        internal void InvokeOpenReportCompleted()
        {
            OpenReportCompleted?.Invoke(null, null);
        }

        public event ProgressChangedEventHandler OpenReportProgressChanged;

        internal void InvokeOpenReportProgressChanged(int progressPercentage)
        {
            OpenReportProgressChanged?.Invoke(null, new ProgressChangedEventArgs(progressPercentage, null));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the report as plain bytes, or parks it if a save is running. A report that is not
        /// an StiReport becomes null, and a null report is neither replayed nor saved.
        /// </summary>
        public async Task SaveReportAsync(string itemKey, object report, IntPtr owner)
        {
            var rep = report as StiReport;
            if (isSaving)
            {
                reSaveReport = rep;
                reSaveItemKey = itemKey;
                reSaveOwner = owner;
                reSaveEncrypted = false;
            }
            else
            {
                await SaveReportAsync(itemKey, rep, owner, null, false);
            }
        }

        /// <summary>
        /// Works like SaveReportAsync but marks the request as encrypted and keeps the password; a
        /// null password later falls back to the report's own Password.
        /// </summary>
        public async Task SaveEncryptedReportAsync(string itemKey, object report, string password, IntPtr owner)
        {
            var rep = report as StiReport;
            if (isSaving)
            {
                reSaveReport = rep;
                reSaveItemKey = itemKey;
                reSaveOwner = owner;
                reSaveEncrypted = true;
                rePassword = password;
            }
            else
            {
                await SaveReportAsync(itemKey, rep, owner, password, true);
            }
        }

        /// <summary>
        /// Nothing happens, and no events fire, for an empty key, a null report, or a cancelled
        /// change-description dialog, because those returns come before InvokeSaveReportStart.
        /// </summary>
        private async Task SaveReportAsync(string itemKey, StiReport report, IntPtr owner, string password = null, bool encrypted = false)
        {
            if (string.IsNullOrEmpty(itemKey) || report == null) return;

            var description = string.Empty;
            // The dialog appears only when SkipRequestChangesSaving is false and the
            // Cloud/RequestChangesWhenSavingToCloud setting is true, which is its default;
            // otherwise the description stays empty.
            if (!this.SkipRequestChangesSaving && StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true))
            {
                var changesWindow = new Items.StiRequestChangesSavingCloudWindow();
                var dlgResult = changesWindow.ShowDialog();
                // ShowDialog returns a nullable bool; both null and false abort the save.
                if (dlgResult == null || !(bool)dlgResult) return;
                description = changesWindow.DescriptionText;
            }

            // From here on, the finally block makes sure InvokeSaveReportCompleted runs, and that
            // call also replays any parked request.
            InvokeSaveReportStart();

            try
            {
                // Only report template items are accepted; any other item type at that key becomes
                // null through the as cast and produces the not-recognized message.
                var item = StiUserInfo.Connection.Items.GetByKey(itemKey) as StiReportTemplateItem;
                if (item == null)
                {
                    StiMessageBox.Show(string.Format(StiLocalization.Get("Notices", "IsNotRecognized"), "Item"), StiLocalization.Get("Errors", "Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                byte[] fileBytes;
                if (encrypted)
                    fileBytes = password != null ? report.SaveEncryptedReportToByteArray(password) : report.SaveEncryptedReportToByteArray(report.Password);
                else
                    fileBytes = report.SaveToByteArray();

                // The file must be strictly smaller than the quota maximum; a file exactly at the
                // limit gets the exceeded-size warning instead of an upload.
                var maxFileSize = StiQuotaHelper.GetMaxFileSize();

                if (fileBytes.Length < maxFileSize)
                {
                    try
                    {
                        await StiItemsHelper.UploadReportTemplateAsync(item.Key, fileBytes, description, ProgressUploadReport);
                    }
                    catch (StiServerException ex)
                    {
                        StiMessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    var exceededFileSizeText = StiQuotaHelper.GetQuotaMaximumFileSizeExceededText(maxFileSize);
                    StiMessageBox.Show(null, exceededFileSizeText, MessageBoxImage.Warning);
                }
            }
            catch (StiServerException ex)
            {
                // For server errors from the item lookup, a session notice followed by a
                // successful login check runs the whole save again, including the description
                // dialog. That nested call raises its own start and completed events before this
                // call's finally raises completed once more. A session notice with a failed login
                // check shows nothing, and other notices go to the WPF exception provider.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(ex.Notice))
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin())
                    {
                        await this.SaveReportAsync(itemKey, report, owner, password, encrypted);
                    }
                }
                else
                    Exceptions.StiWpfExceptionProvider.Show(ex, null);
            }
            finally
            {
                InvokeSaveReportCompleted();
            }
        }

        /// <summary>
        /// Turns the fraction into a rounded percent: 0.456 becomes 45.6 and then 46. Math.Round
        /// rounds half to even by default, so 0.125 gives 12. The method always returns false to
        /// the upload helper.
        /// </summary>
        private bool ProgressUploadReport(float progress)
        {
            InvokeSaveReportProgressChanged((int)Math.Round(100 * progress));
            return false;
        }

        /// <summary>
        /// Fetches a template's raw content together with its item name, without loading it into a
        /// report. It returns null for an empty key, a non-template item or a null resource. Server
        /// errors are shown and also give null, with no login retry. On every path past the key
        /// check, the finally block raises the open completed event.
        /// </summary>
        public StiLoadResult LoadReportByteArray(string itemKey)
        {
            if (string.IsNullOrEmpty(itemKey))
                return null;

            InvokeOpenReportStart();

            try
            {
                var itemReport = StiUserInfo.Connection.Items.GetByKey(itemKey);

                if (itemReport != null && itemReport is StiReportTemplateItem)
                {
                    // The Get resource command runs on the connection, and its result is cast back
                    // to Get so ResultResource can be read.
                    var command = new Get { ItemKey = itemKey };
                    command = StiUserInfo.Connection.RunCommand(command) as Get;

                    if (command.ResultResource != null)
                    {
                        return new StiLoadResult
                        {
                            Name = itemReport.Name,
                            Content = command.ResultResource
                        };
                    }
                }
            }
            catch (StiServerException ex)
            {
                StiMessageBox.Show(ex.Message);
                return null;
            }
            finally
            {
                InvokeOpenReportCompleted();
            }

            return null;
        }

        /// <summary>
        /// Works like LoadReportByteArray but loads the bytes into a new StiReport. ReportFile is
        /// set to the item name plus .mrx for the encrypted form, or .mrt otherwise.
        /// </summary>
        public IStiReport OpenReport(string itemKey)
        {
            if (string.IsNullOrEmpty(itemKey))
                return null;

            InvokeOpenReportStart();

            try
            {
                var itemReport = StiUserInfo.Connection.Items.GetByKey(itemKey);

                if (itemReport != null && itemReport is StiReportTemplateItem)
                {
                    var command = new Get { ItemKey = itemKey};
                    command = StiUserInfo.Connection.RunCommand(command) as Get;

                    if (command.ResultResource != null)
                    {
                        var report = new StiReport();
                        var array = command.ResultResource;
                        const int lenHeader = 3;

                        // Content longer than three bytes whose first three bytes are the
                        // characters m, r and x is loaded as an encrypted report and needs a
                        // password from the user. Shorter content, or content with any other
                        // start, is loaded as a plain report.
                        if (array.Length > lenHeader && array[0] == 'm' && array[1] == 'r' && array[2] == 'x')
                        {
                            var passwordWindow = new StiCloudOpenPasswordWindow();
                            // If the password window is cancelled, control falls through to the
                            // final return null.
                            if (passwordWindow.ShowDialog() == true)
                            {
                                string password = passwordWindow.Password;
                                report.LoadEncryptedReport(array, password);

                                report.ReportFile = itemReport.Name + ".mrx";
                                return report;
                            }
                        }
                        else
                        {
                            report.Load(array);

                            report.ReportFile = itemReport.Name + ".mrt";
                            return report;
                        }
                    }
                }
            }
            catch (StiServerException ex)
            {
                StiMessageBox.Show(ex.Message);
                return null;
            }
            finally
            {
                InvokeOpenReportCompleted();
            }

            return null;
        }

        /// <summary>
        /// The async form of OpenReport, with two differences. The item name goes into the report's
        /// Tag instead of ReportFile. A server error flagged as a session notice triggers a fresh
        /// call after a successful login check; if the login check fails, the message is shown as
        /// for any other server error.
        /// </summary>
        public async Task<IStiReport> OpenReportAsync(string itemKey)
        {
            if (string.IsNullOrEmpty(itemKey))
                return null;

            InvokeOpenReportStart();

            try
            {
                var itemReport = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey);

                if (itemReport != null && itemReport is StiReportTemplateItem)
                {
                    var command = new Get { ItemKey = itemKey };
                    command = await StiUserInfo.Connection.RunCommandAsync(command) as Get;

                    if (command.ResultResource != null)
                    {
                        var report = new StiReport { Tag = itemReport.Name };
                        var array = command.ResultResource;
                        const int lenHeader = 3;

                        if (array.Length > lenHeader && array[0] == 'm' && array[1] == 'r' && array[2] == 'x')
                        {
                            var passwordWindow = new StiCloudOpenPasswordWindow();
                            if (passwordWindow.ShowDialog() == true)
                            {
                                string password = passwordWindow.Password;
                                report.LoadEncryptedReport(array, password);
                                return report;
                            }
                        }
                        else
                        {
                            report.Load(array);
                            return report;
                        }
                    }
                }
            }
            catch (StiServerException ex)
            {
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(ex.Notice))
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin())
                    {
                        var result = await this.OpenReportAsync(itemKey);
                        return result;
                    }
                }

                StiMessageBox.Show(ex.Message);
                return null;
            }
            finally
            {
                InvokeOpenReportCompleted();
            }

            return null;
        }

        /// <summary>
        /// Downloads a template's content through the item's own download method and returns it
        /// with the item name. The login retry here also applies when the current account has no
        /// user. intPtr is passed to the login check, but the retried call is made without it. Null
        /// comes back for an empty key, a non-template item, or a server error that is not retried.
        /// </summary>
        public async Task<StiLoadResult> LoadReportByteArrayAsync(string itemKey, IntPtr? intPtr = null)
        {
            if (string.IsNullOrEmpty(itemKey))
                return await Task.Run(() => { return Task.FromResult<StiLoadResult>(null); });

            InvokeOpenReportStart();

            try
            {
                var itemReport = await StiUserInfo.Connection.Items.GetByKeyAsync(itemKey);

                if (itemReport is StiReportTemplateItem item)
                {
                    var reportResource = await item.DownloadToArrayAsync(null, DownloadProgress);
                    return await Task.Run(() =>
                    {
                        return new StiLoadResult
                        {
                            Name = itemReport.Name,
                            Content = reportResource
                        };
                    });
                }
            }
            catch (StiServerException ex)
            {
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(ex.Notice) || StiAccountSettings.CurrentAccount.User == null)
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(intPtr))
                    {
                        var result = LoadReportByteArrayAsync(itemKey);
                        return await Task.Run(() => { return result; });
                    }
                }

                StiMessageBox.Show(ex.Message);
                return await Task.Run(() => { return Task.FromResult<StiLoadResult>(null); });
            }
            finally
            {
                InvokeOpenReportCompleted();
            }

            return await Task.Run(() => { return Task.FromResult<StiLoadResult>(null); });
        }

        /// <summary>
        /// Uses the same conversion as ProgressUploadReport but raises OpenReportProgressChanged;
        /// 0.5 becomes 50.
        /// </summary>
        private bool DownloadProgress(float progress)
        {
            InvokeOpenReportProgressChanged((int)Math.Round(100 * progress));
            return false;
        }

        #endregion
    }
}
