/*
 * Lists the cloud items under one folder as a column of toggle buttons and turns clicks into
 * selection, navigation and report loading. RefreshAsync checks the login and user activation,
 * fetches the children of a folder key and filters them by ViewMode, then hands them to FillItems,
 * which rebuilds the panel with GetButton making each button and wiring its click handlers.
 * Double-clicking a folder refreshes into it and pushes its key onto pathFolder, while
 * double-clicking the back button pops that stack and refreshes the parent, so GetCurrentFolderKey
 * returns the top of the stack. A single click records the selected report or folder, depending on
 * ViewMode, and raises ItemClick. GetSelectedReportAsync then downloads the selected report's
 * resource and loads it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Server;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using StiReport = Stimulsoft.Report.StiReport;
using System.ComponentModel;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class StiCloudFolderManagerControl : UserControl
    {
        /// <summary>
        /// When false, ActivateProgress still disables the control but leaves the progress
        /// indicator untouched.
        /// </summary>
        public bool ShowProgress { get; set; }
        /// <summary>
        /// Stack of folder keys entered by double-click; the last element is the folder being
        /// shown, and an empty list means the root listing.
        /// </summary>
        private List<string> pathFolder = new List<string>();

        public StiCloudFolderManagerControl()
        {
            StiAccountV2ThemeHelper.InitTheme(this);
            this.ShowProgress = true;
            this.InitializeComponent();

            // Localize writes to textBlockFolderEmpty, which exists only after InitializeComponent
            // has run.
            this.Localize();
        }

        public event EventHandler SelectedReportMouseDoubleClick;
        private void InvokeSelectedReportMouseDoubleClick()
        {
            // Sender and args are null, so handlers read the choice from SelectedReportItemKey and
            // SelectedReportItemName.
            this.SelectedReportMouseDoubleClick?.Invoke(null, null);
        }

        public event EventHandler ItemClick;
        private void InvokeItemClick(StiItem item)
        {
            // The clicked item travels as the sender argument.
            this.ItemClick?.Invoke(item, null);
        }

        public event EventHandler ErrorOccurred;
        private void InvokeErrorOccurred(string error)
        {
            // The error message string travels as the sender argument.
            this.ErrorOccurred?.Invoke(error, null);
        }

        /// <summary>
        /// Static, so every instance shares it; when true in folder mode at the root, RefreshAsync
        /// prepends a synthetic root folder with a null key.
        /// </summary>
        internal static bool ShowRootFolder { get; set; }

        /// <summary>
        /// The filtered list from the last RefreshAsync, including any synthetic root entry.
        /// </summary>
        internal List<StiItem> ReportTemplates { get; private set; }
        public string SelectedReportItemKey { get; private set; }
        public string SelectedReportItemName { get; private set; }
        internal StiFolderItem SelectedFolderItem { get; private set; }
        public StiViewItemsMode ViewMode { get; set; }
        /// <summary>
        /// Owner window handle for the login check; RefreshAsync fills it once if the caller has
        /// not set it.
        /// </summary>
        public IntPtr? IntPtr { get; set; }

        /// <summary>
        /// Makes the panel's toggle buttons act as a single-choice group by unchecking every button
        /// and checking the clicked one. A selection is recorded only when the item kind matches
        /// ViewMode, so in OnlyFolder mode clicking a report changes only the check state. The back
        /// button carries a string Tag and records nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            foreach (RibbonSmallToggleButton item in this.rootStackPanel.Children)
            {
                item.IsChecked = false;
            }
            var toggleButton = sender as RibbonSmallToggleButton;
            toggleButton.IsChecked = true;

            var reportItem = toggleButton.Tag as StiItem;
            if (reportItem != null)
            {
                if (reportItem.Ident == StiItemIdent.ReportTemplateItem)
                {
                    if (this.ViewMode == StiViewItemsMode.OnlyReports)
                    {
                        this.SelectedReportItemName = reportItem.Name;
                        this.SelectedReportItemKey = reportItem.Key;
                        this.InvokeItemClick(reportItem);
                    }
                }
                else if (reportItem.Ident == StiItemIdent.FolderItem)
                {
                    if (this.ViewMode == StiViewItemsMode.OnlyFolder)
                    {
                        this.SelectedFolderItem = (StiFolderItem)reportItem;
                        this.InvokeItemClick(reportItem);
                    }
                }
            }
        }

        /// <summary>
        /// The Tag decides the action. A folder item navigates into that folder. A report item in
        /// OnlyReports mode is selected and announced through SelectedReportMouseDoubleClick. A
        /// non-item Tag, which only the back button has, goes up one level.
        /// </summary>
        private async void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var toggleButton = sender as RibbonSmallToggleButton;
            var reportItem = toggleButton.Tag as StiItem;
            if (reportItem != null)
            {
                if (reportItem.Ident == StiItemIdent.FolderItem)
                {
                    // The key is pushed after RefreshAsync returns, so the back button built
                    // during that refresh gets the previous top as its Tag; the back handler
                    // ignores that Tag and uses the stack.
                    await this.RefreshAsync(reportItem.Key);
                    this.pathFolder.Add(reportItem.Key);
                }
                else if (reportItem.Ident == StiItemIdent.ReportTemplateItem)
                {
                    if (this.ViewMode == StiViewItemsMode.OnlyReports)
                    {
                        this.SelectedReportItemKey = reportItem.Key;
                        this.SelectedReportItemName = reportItem.Name;
                        this.InvokeSelectedReportMouseDoubleClick();
                    }
                }
            }
            else
            {
                // Pops the current folder; the new top, or null for the root when the stack is
                // empty, is shown next. Example: [A, B] becomes [A] and A is listed; [A] becomes
                // [] and the root is listed.
                this.pathFolder.RemoveAt(this.pathFolder.Count - 1);
                var pathFolderKey = this.pathFolder.Count > 0 ? this.pathFolder[this.pathFolder.Count - 1] : null;
                await this.RefreshAsync(pathFolderKey);
            }
        }

        private void Localize()
        {
            this.textBlockFolderEmpty.Text = StiLocalization.Get("Cloud", "WeDidntFindAnything");
        }

        /// <summary>
        /// Returns null when nothing is selected, when the server sends no resource, when the
        /// password dialog is cancelled, when a dashboard is rejected, or on any error. Load errors
        /// and server errors are shown in a message box, while other failures of the fetch return
        /// null silently. The control stays disabled for the whole call and is re-enabled in
        /// finally.
        /// </summary>
        public async Task<IStiReport> GetSelectedReportAsync()
        {
            if (string.IsNullOrEmpty(this.SelectedReportItemKey))
            {
                return null;
            }

            this.ActivateProgress(true);
            try
            {
                // The item is fetched only for its Name, which becomes the report's Tag and the
                // base of ReportFile.
                var reportItem = await StiUserInfo.Connection.Items.GetByKeyAsync(this.SelectedReportItemKey);
                var command = new Stimulsoft.Server.Objects.StiItemResourceCommands.Get() { ItemKey = SelectedReportItemKey };
                // The returned Get command carries the resource bytes in ResultResource.
                var resulCommand = await StiUserInfo.Connection.RunCommandAsync(command) as Stimulsoft.Server.Objects.StiItemResourceCommands.Get;
                if (resulCommand.ResultResource != null)
                {
                    try
                    {
                        var report = new StiReport() { Tag = reportItem.Name };
                        try
                        {
                            var bytes = resulCommand.ResultResource;
                            // A resource longer than three bytes whose first three bytes are the
                            // characters m, r, x is loaded as an encrypted report using a password
                            // typed by the user and is named .mrx; any other resource is loaded
                            // directly and named .mrt.
                            if (bytes.Length > 3 && bytes[0] == 'm' && bytes[1] == 'r' && bytes[2] == 'x')
                            {
                                var window = new StiCloudOpenPasswordWindow();
                                var owner = StiWindowHelper.FindWindow(this);
                                if (owner != null)
                                {
                                    window.Owner = owner;
                                }
                                // A cancelled dialog falls through every try block to the final
                                // return null.
                                if (window.ShowDialog().GetValueOrDefault())
                                {
                                    var password = window.Password;
                                    report.LoadEncryptedReport(bytes, password);
                                    report.ReportFile = reportItem.Name + ".mrx";
                                    return report;
                                }
                            }
                            else
                            {
                                report.Load(bytes);
                                report.ReportFile = reportItem.Name + ".mrt";
                                return report;
                            }
                        }
                        catch (StiDashboardNotSupportedException)
                        {
                            // A rejected dashboard gets its own window instead of the generic
                            // error box below.
                            StiDashboardNotSupportedWindow.Run(this);
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // After showing the error, control falls through to the final return null.
                        CloudMessageBox.Show(ex.Message, StiLocalization.Get("Errors", "Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch(Exception ex)
            {
                // Only server exceptions are shown to the user; any other failure just yields
                // null.
                var exServer = ex as StiServerException;
                if (exServer != null)
                {
                    CloudMessageBox.Show(exServer.Message);
                }
                return null;
            }
            finally
            {
                this.ActivateProgress(false);
            }
            return null;
        }

        /// <summary>
        /// Disables the whole control while busy so that no clicks arrive during a request.
        /// </summary>
        public void ActivateProgress(bool activate)
        {
            this.IsEnabled = !activate;
            if (this.ShowProgress)
            {
                this.progress.IsActive = activate;
            }
        }

        /// <summary>
        /// Top of pathFolder, or null at the root.
        /// </summary>
        public string GetCurrentFolderKey()
        {
            if (this.pathFolder.Count > 0)
            {
                return this.pathFolder[this.pathFolder.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// A null folderKey creates the folder under the root; otherwise it goes under the folder
        /// fetched by that key. A key that does not resolve to a folder creates nothing but still
        /// refreshes. Any exception ends the call without a message.
        /// </summary>
        internal async Task CreateNewFolder(string folderName, string folderKey)
        {
            this.ActivateProgress(true);
            try
            {
                if (folderKey != null)
                {
                    var folderItem = await StiUserInfo.Connection.Items.GetByKeyAsync(folderKey) as StiFolderItem;
                    if (folderItem != null)
                    {
                        var newFolderItem = folderItem.NewFolder(folderName);
                        newFolderItem.Save();
                    }
                }
                else
                {
                    var newFolderItem = StiUserInfo.Connection.Items.Root.NewFolder(folderName);
                    await newFolderItem.SaveAsync();
                }
                // Passing false stops RefreshAsync from re-enabling the control before this
                // method's finally does.
                await this.RefreshAsync(folderKey, false);
            }
            catch
            {
                return;
            }
            finally
            {
                this.ActivateProgress(false);
            }
        }

        /// <summary>
        /// Folders pass in every mode so navigation keeps working; report templates pass only in
        /// OnlyReports mode, and all other item kinds are dropped.
        /// </summary>
        private bool AllowItem(StiItem item)
        {
            if (item.Ident == StiItemIdent.FolderItem)
            {
                return true;
            }
            if (item.Ident == StiItemIdent.ReportTemplateItem  && this.ViewMode == StiViewItemsMode.OnlyReports)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the children of itemKey, where null means the root. The order matters. The login
        /// check runs first and closes the owner window if it fails. Next the user is refreshed,
        /// and an unactivated user must confirm the resend-email dialog or the owner window closes.
        /// Items are fetched only after both checks.
        /// </summary>
        internal async Task RefreshAsync(string itemKey = null, bool showProgress = true)
        {
            var owner = StiWindowHelper.FindWindow(this);
            if (!this.IntPtr.HasValue)
            {
                // The handle is read from the hosting window on the first call and cached in
                // IntPtr for later calls.
                this.IntPtr = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
            }
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(this.IntPtr))
            {
                if (owner != null)
                {
                    owner.Close();
                }
                return;
            }

            if (showProgress)
            {
                this.ActivateProgress(true);
            }
            try
            {
                var user = await StiUserInfo.Connection.Accounts.Users.Current.RefreshAsync();
                if (!user.Activated)
                {
                    // The control stays disabled while the resend dialog is open and is re-enabled
                    // only when the dialog returns true.
                    this.IsEnabled = false;
                    var resendwindow = new StiResendEmailWindow()
                    {
                        Owner = owner
                    };
                    if (!resendwindow.ShowDialog().GetValueOrDefault())
                    {
                        owner.Close();
                        return;
                    }
                    this.IsEnabled = true;
                }

                List<StiItem> items = await StiUserInfo.Connection.Items.FetchAllChildsAsync(itemKey);
                this.ReportTemplates = items.Where(x => AllowItem(x)).ToList();
                // The synthetic root entry has a null key and sits first, which makes FillItems
                // indent every item after it.
                if (itemKey == null && this.ViewMode == StiViewItemsMode.OnlyFolder && StiCloudFolderManagerControl.ShowRootFolder)
                {
                    var rootFolder = new StiFolderItem()
                    {
                        Key = null,
                        Name = "root"
                    };
                    this.ReportTemplates.Insert(0, rootFolder);
                }
                // Panel changes go through the Dispatcher so they run on the UI thread.
                this.Dispatcher.Invoke(() =>
                {
                    this.rootStackPanel.Children.Clear();
                    // Any non-root listing gets a back button.
                    this.FillItems(this.ReportTemplates, itemKey != null);
                });
            }
            catch (Exception ex)
            {
                var exServer = ex as StiServerException;
                // When the account checker accepts the session notice, the whole refresh is
                // retried with the same arguments and this call returns without showing the error.
                if (exServer != null && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(exServer.Notice))
                {
                    await this.RefreshAsync(itemKey, showProgress);
                    return;
                }
                // Other failures are shown in a message box and also raised through ErrorOccurred.
                CloudMessageBox.Show(ex.Message);
                this.InvokeErrorOccurred(ex.Message);
            }
            finally
            {
                if (showProgress)
                {
                    this.ActivateProgress(false);
                }
            }
        }

        /// <summary>
        /// Expects a cleared panel. The empty-folder text depends only on items, so an empty
        /// subfolder shows both the back button and the empty message.
        /// </summary>
        private void FillItems(List<StiItem> items, bool showBackButton)
        {
            this.textBlockFolderEmpty.Visibility = items.Count > 0 ? Visibility.Collapsed : Visibility.Visible;            
            if (showBackButton)
            {
                this.rootStackPanel.Children.Add(this.GetButton(this.GetCurrentFolderKey(), null, 0));
            }

            var margin = 0.0;
            foreach (StiItem item in items)
            {
                this.rootStackPanel.Children.Add(this.GetButton(item.Key, item, margin));
                // Once the root entry has been added (null key with ShowRootFolder on), every
                // later button is indented 32 units so it appears under root. Example: [root, A,
                // B] gives margins 0, 32, 32.
                if (item.Key == null && StiCloudFolderManagerControl.ShowRootFolder)
                {
                    margin = 32.0;
                }
            }
        }

        /// <summary>
        /// The Tag is the item when there is one and the key string otherwise; click handlers tell
        /// the back button apart by whether Tag is an StiItem.
        /// </summary>
        private RibbonSmallToggleButton GetButton(string itemkey, StiItem item, double leftMargin)
        {
            object tag = itemkey;
            if (item != null)
            {
                tag = item;
            }
            var button = new RibbonSmallToggleButton()
            {
                Height = 40,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Margin = new Thickness(0, 0, 0, 4),
                Tag = tag                
            };
            var stackPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(leftMargin, 0, 0, 0)
            };

            StiItemIdent? itemIdent = null;
            if (item != null)
            {
                itemIdent = item.Ident;
            }

            // Any scale other than x1 uses the _x2 images. The return-arrow icon is the default
            // and is replaced for folders and report templates.
            var urlReturn = StiScale.Id == SystemScaleID.x1 ? "" : "_x2";
            var urlIcon = $"/Stimulsoft.Accounts.Wpf;component/Images/CloudItems/ReturnItem{urlReturn}.png";
            if (itemIdent == StiItemIdent.FolderItem)
            {
                urlIcon = $"/Stimulsoft.Accounts.Wpf;component/Images/CloudItems/BigFolder{urlReturn}.png";
            }
            else if(itemIdent == StiItemIdent.ReportTemplateItem)
            {
                urlIcon = $"/Stimulsoft.Accounts.Wpf;component/Images/CloudItems/BigReportTemplate{urlReturn}.png";
            }
            var image = new Image()
            {
                Height = 32,
                Width = 32,
                Stretch = System.Windows.Media.Stretch.Uniform,
                Source = new BitmapImage(new Uri(urlIcon, UriKind.RelativeOrAbsolute)),
                VerticalAlignment = VerticalAlignment.Center
            };

            var textBlock = new TextBlock()
            {
                Text = item != null ? item.Name : ". . .",
                Margin = new Thickness(4, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center
            };

            stackPanel.Children.Add(image);
            stackPanel.Children.Add(textBlock);
            button.Content = stackPanel;
            button.MouseDoubleClick += this.Button_MouseDoubleClick;
            button.Click += this.Button_Click;

            return button;
        }
    }
}
