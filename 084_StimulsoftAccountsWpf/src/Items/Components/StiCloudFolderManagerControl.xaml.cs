/*
 * A WPF user control that browses the signed-in user's cloud items one folder at a time and shows
 * them as a vertical list of toggle buttons. RefreshAsync checks the login and account activation,
 * fetches the children of a folder key, filters them by ViewMode and rebuilds the list.
 * Double-clicking a folder descends and pushes its key onto pathFolder; the back button pops a key
 * and reloads the parent. Single clicks record the selected report or folder and raise ItemClick,
 * and GetSelectedReportAsync then downloads and loads that report.
 */
#region Using directives
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading.Tasks;
using static Stimulsoft.Server.Objects.StiItemResourceCommands;
#endregion

namespace Stimulsoft.Accounts.Wpf.Items.Components
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class StiCloudFolderManagerControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Stack of the folder keys entered by double-click, innermost last; an empty list means
        /// the root.
        /// </summary>
        private List<string> pathFolder = new List<string>();
        
        /// <summary>
        /// When false, ActivateProgress still disables the control but leaves the spinner hidden.
        /// </summary>
        public bool ShowProgress { get; set; } = true;
        #endregion

        #region Methods
        public StiCloudFolderManagerControl()
        {
            StiWpfV3ThemeHelper.InitTheme(this);

            InitializeComponent();

            Localize();
        }

        /// <summary>
        /// Raised with a null sender, so handlers read SelectedReportItemKey and
        /// SelectedReportItemName instead.
        /// </summary>
        public event EventHandler SelectedReportMouseDoubleClick;
        private void InvokeSelectedReportMouseDoubleClick()
            => SelectedReportMouseDoubleClick?.Invoke(null, null);

        /// <summary>
        /// The clicked StiItem is passed as the sender, with null event args.
        /// </summary>
        public event EventHandler ItemClick;
        private void InvokeItemClick(StiItem item)
            => ItemClick?.Invoke(item, null);

        /// <summary>
        /// The error message string is passed as the sender.
        /// </summary>
        public event EventHandler ErrorOccurred;
        private void InvokeErrorOccurred(string error)
            => ErrorOccurred?.Invoke(error, null);

        /// <summary>
        /// Static, so the setting is shared by every instance; it applies only to the root listing
        /// in OnlyFolder mode.
        /// </summary>
        internal static bool ShowRootFolder { get; set; }

        /// <summary>
        /// Holds every item currently listed, folders included, after AllowItem filtering and the
        /// optional root entry.
        /// </summary>
        internal List<StiItem> ReportTemplates { get; private set; }

        /// <summary>
        /// Set only in Open mode, by a click or a double-click on a report template button.
        /// </summary>
        public string SelectedReportItemKey { get; private set; }
        public string SelectedReportItemName { get; private set; }

        #region Folder Mode
        /// <summary>
        /// Set only in OnlyFolder mode, when a folder button is clicked.
        /// </summary>
        internal StiFolderItem SelectedFolderItem { get; private set; }
        #endregion

        #region Design Mode
        /// <summary>
        /// Open lists folders and report templates; OnlyFolder lists folders only and makes folders
        /// selectable.
        /// </summary>
        public StiViewItemsMode ViewMode { get; set; }
        #endregion

        #region Local Storage follow up fields
        /// <summary>
        /// This field is needed to check the session for expiration
        /// when we are not logged in other views via ribbon etc.
        /// </summary>
        public IntPtr? IntPtr { get; set; }
        #endregion

        private void Localize()
        {
            this.textBlockFolderEmpty.Text = StiLocalization.Get("Cloud", "WeDidntFindAnything");
        }

        public async Task<IStiReport> GetSelectedReportAsync()
        {
            // Nothing has been selected yet, so no request is made.
            if (string.IsNullOrEmpty(this.SelectedReportItemKey))
                return null;

            ActivateProgress(true);

            try
            {
                // The item fetch supplies the name used for Tag and ReportFile; the Get command
                // supplies the report bytes.
                var itemReport = await StiUserInfo.Connection.Items.GetByKeyAsync(this.SelectedReportItemKey);
                var resultCommand = await StiUserInfo.Connection.RunCommandAsync(new Get { ItemKey = this.SelectedReportItemKey }) as Get;

                if (resultCommand.ResultResource != null)
                {
                    try
                    {
                        var report = new Report.StiReport { Tag = itemReport.Name };
                        var reportBytes = resultCommand.ResultResource;

                        // Encrypted reports get the .mrx extension and plain ones .mrt. If the
                        // password dialog is cancelled, the report is never loaded, and the empty
                        // StiReport is still checked and returned.
                        if (StiReport.IsEncryptedFile(reportBytes))
                        {
                            var passwordWindow = new StiCloudOpenPasswordWindow
                            {
                                Owner = StiWindowHelper.FindWindow(this)
                            };

                            if (passwordWindow.ShowDialog() == true)
                            {
                                report.LoadEncryptedReport(reportBytes, passwordWindow.Password);
                                report.ReportFile = $"{itemReport.Name}.mrx";
                            }
                        }
                        else
                        {
                            report.Load(reportBytes);
                            report.ReportFile = $"{itemReport.Name}.mrt";
                        }

                        // The helper is looked up by name at run time. If the type or the method
                        // is not found, result stays null and the loaded report is kept.
                        var stiCompilationModeHelperType = StiTypeFinder.GetType("Stimulsoft.Report.Design.StiCompilationModeHelper");
                        var isAllowToOpenMethod = stiCompilationModeHelperType?.GetMethod("IsAllowToOpen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                        var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault();

                        // The method is looked up as static, so the form passed as the target has
                        // no effect on the call.
                        var result = isAllowToOpenMethod?.Invoke(form, new object[] { null, report });
                        if (result is bool isAllowToOpen && isAllowToOpen == false)
                        {
                            // A false answer replaces the loaded report with a blank one rather
                            // than returning null.
                            report = new StiReport();
                        }

                        return report;
                    }
                    catch (StiDashboardNotSupportedException)
                    {
                        // Both inner catches fall through to the final return null after showing
                        // their message.
                        StiDashboardNotSupportedWindow.Run(this);
                    }
                    catch (Exception ex)
                    {
                        StiMessageBox.Show(ex.Message, StiLocalization.Get("Errors", "Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only server errors are shown to the user; any other exception returns null
                // without a message.
                var serverException = ex as StiServerException;
                if (serverException != null)
                    StiMessageBox.Show(serverException.Message);
            }
            finally
            {
                ActivateProgress(false);
            }

            return null;
        }

        public void ActivateProgress(bool activate)
        {
            // Disabling the whole control blocks clicks while a server call is in progress.
            this.IsEnabled = !activate;

            if (this.ShowProgress)
                this.progress.IsActive = activate;
        }

        public string GetCurrentFolderKey()
        {
            // For example, pathFolder [A, B] gives B, and an empty list gives null, meaning the
            // root.
            return this.pathFolder.Count > 0 ? this.pathFolder[this.pathFolder.Count - 1] : null;
        }

        internal async Task CreateNewFolder(string folderName, string folderKey)
        {
            ActivateProgress(true);

            try
            {
                if (folderKey != null)
                {
                    // A key that does not resolve to a folder creates nothing, but the list is
                    // still refreshed.
                    var folder = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey) as StiFolderItem;

                    if (folder != null)
                        folder.NewFolder(folderName).Save();
                }
                else
                    await StiUserInfo.Connection.Items.Root.NewFolder(folderName).SaveAsync();

                // This already runs under this method's progress, so the refresh does not toggle
                // it again.
                await RefreshAsync(folderKey, false);
            }
            catch (Exception ex)
            {
                var parentWindow = StiWindowHelper.FindWindow(this);
                StiMessageBox.Show(parentWindow, ex.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
            }
            finally
            {
                ActivateProgress(false);
            }
        }

        private bool AllowItem(StiItem item)
        {
            // Folders are always listed, report templates only in Open mode, and every other item
            // kind is dropped.
            if (item.Ident == StiItemIdent.FolderItem)
                return true;

            if (item.Ident == StiItemIdent.ReportTemplateItem && this.ViewMode == StiViewItemsMode.Open)
                return true;

            return false;
        }

        internal async Task RefreshAsync(string itemKey = null, bool showProgress = true)
        {
            var owner = StiWindowHelper.FindWindow(this);

            // The window handle is captured once, on the first refresh, and reused for later login
            // checks.
            if (!this.IntPtr.HasValue)
            {
                this.IntPtr = new WindowInteropHelper(owner).Handle;
            }

            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(this.IntPtr))
            {
                // If the session is no longer logged in, the hosting window is closed instead of
                // loading the list.
                owner?.Close();
                return;
            }

            if (showProgress)
            {
                ActivateProgress(true);
            }

            try
            {
                var userInfo = await StiUserInfo.Connection.Accounts.Users.Current.RefreshAsync();

                if (!userInfo.Activated)
                {
                    // The control stays disabled while the resend-email dialog is open. Declining
                    // the dialog closes the hosting window.
                    this.IsEnabled = false;

                    var resendEmailWindow = new StiResendEmailWindow
                    {
                        Owner = owner
                    };

                    if (resendEmailWindow.ShowDialog() != true)
                    {
                        owner.Close();
                        return;
                    }

                    this.IsEnabled = true;
                }

                var items = await StiUserInfo.Connection.Items.FetchAllChildsAsync(itemKey);
                this.ReportTemplates = items.Where(this.AllowItem).ToList();

                // Listing the root in folder-only mode can add a pseudo folder with a null key at
                // the top, so the root itself can be picked.
                if (itemKey == null && this.ViewMode == StiViewItemsMode.OnlyFolder && ShowRootFolder)
                {
                    var folder = new StiFolderItem { Key = null, Name = "root" };
                    this.ReportTemplates.Insert(0, folder);
                }

                Dispatcher.Invoke(() =>
                {
                    // The list is rebuilt from scratch on every refresh. Only non-root listings
                    // get a back button.
                    this.rootStackPanel.Children.Clear();
                    FillItems(this.ReportTemplates, itemKey != null);
                });
            }
            catch (Exception ex)
            {
                var serverException = ex as StiServerException;
                // A session notice the account checker accepts causes the whole refresh to be
                // retried with the same arguments; any other error is shown and reported through
                // ErrorOccurred.
                if (serverException != null && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(serverException.Notice))
                {
                    await RefreshAsync(itemKey, showProgress);
                    return;
                }
                StiMessageBox.Show(ex.Message);
                InvokeErrorOccurred(ex.Message);
            }
            finally
            {
                if (showProgress)
                {
                    ActivateProgress(false);
                }
            }
        }

        private void FillItems(List<StiItem> items, bool showBackButton)
        {
            // The empty-folder text depends only on the fetched items, so a back button can appear
            // alongside it.
            this.textBlockFolderEmpty.Visibility = items.Count > 0 ? Visibility.Collapsed : Visibility.Visible;

            if (showBackButton)
            {
                // The back button carries a key string rather than an item, which is how click
                // handlers tell it apart.
                this.rootStackPanel.Children.Add(GetButton(GetCurrentFolderKey(), null, 0));
            }

            var leftMargin = 0d;

            foreach (var item in items)
            {
                this.rootStackPanel.Children.Add(GetButton(item.Key, item, leftMargin));

                if (item.Key == null && ShowRootFolder)
                    leftMargin = 32;
            }
        }

        private StiToggleButton2 GetButton(string itemkey, StiItem item, double leftMargin)
        {
            // The Tag is either the StiItem or, for the back button, a plain key string; handlers
            // cast with "as StiItem" and get null for the back button.
            object tag = itemkey;
            if (item != null)
                tag = item;

            var button = new StiToggleButton2
            {
                Height = 40,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 4),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Tag = tag
            };

            var stackPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(leftMargin, 0, 0, 0)
            };

            var ident = item?.Ident;

            var image = new Image
            {
                Margin = new Thickness(6, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center,
            };

            // A null ident (the back button) or any unknown kind falls through to the return icon.
            if (ident == StiItemIdent.FolderItem)
            {
                StiControlsWpfImages.Ribbon22.Folder().InitImage(image, StiScaleImageMode.Default, false);
            }
            else if (ident == StiItemIdent.ReportTemplateItem)
            {
                StiControlsWpfImages.Files.ReportCloudFile().InitImage(image, StiScaleImageMode.Default, false);
            }
            else
            {
                StiAccountImages.Share.ReturnItem().InitImage(image, StiScaleImageMode.Default, false);
            }

            var label = new StiLabelDefault
            {
                Text = item?.Name ?? ". . .",
                Margin = new Thickness(4, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center
            };

            stackPanel.Children.Add(image);
            stackPanel.Children.Add(label);

            button.Content = stackPanel;

            button.MouseDoubleClick += this.Button_MouseDoubleClick;
            button.Click += this.Button_Click;

            return button;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The buttons act as a single-choice group: all are unchecked, then the sender is
            // checked. The cast holds because GetButton creates every child.
            foreach (StiToggleButton2 buttonItem in this.rootStackPanel.Children)
            {
                buttonItem.IsChecked = false;
            }
            var button = sender as StiToggleButton2;
            button.IsChecked = true;

            var item = button.Tag as StiItem;
            // Clicking the back button, or an item not selectable in the current mode, only
            // changes the check state and leaves the selection unchanged.
            if (item != null)
            {
                if (item.Ident == StiItemIdent.ReportTemplateItem)
                {
                    if (this.ViewMode == StiViewItemsMode.Open)
                    {
                        this.SelectedReportItemName = item.Name;
                        this.SelectedReportItemKey = item.Key;

                        InvokeItemClick(item);
                    }
                }
                else if (item.Ident == StiItemIdent.FolderItem)
                {
                    if (this.ViewMode == StiViewItemsMode.OnlyFolder)
                    {
                        this.SelectedFolderItem = (StiFolderItem)item;
                        InvokeItemClick(item);
                    }
                }
            }
        }

        private async void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var button = sender as StiToggleButton2;
            var item = button.Tag as StiItem;

            if (item != null)
            {
                if (item.Ident == StiItemIdent.FolderItem)
                {
                    // The list is refreshed before the key is pushed, so while FillItems runs,
                    // GetCurrentFolderKey still returns the parent key.
                    await RefreshAsync(item.Key);
                    this.pathFolder.Add(item.Key);
                }
                else if (item.Ident == StiItemIdent.ReportTemplateItem && this.ViewMode == StiViewItemsMode.Open)
                {
                    this.SelectedReportItemKey = item.Key;
                    this.SelectedReportItemName = item.Name;

                    InvokeSelectedReportMouseDoubleClick();
                }
            }
            else
            {
                // A null tag means the back button. For example, pathFolder [A, B] becomes [A] and
                // the list reloads A; [A] becomes [] and the list reloads the root.
                this.pathFolder.RemoveAt(this.pathFolder.Count - 1);

                var pathKey = this.pathFolder.Count > 0 ? this.pathFolder[this.pathFolder.Count - 1] : null;

                await RefreshAsync(pathKey);
            }
        }
        #endregion
    }
}
