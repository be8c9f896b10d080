/*
 * Runs the designer's application (File) menu and its Preview ribbon tab. The constructor
 * localizes the labels, reads the recent-file list and, when an account is signed in, adds the
 * account, notification and publish controls. Init must be called once before the menu is used: it
 * hosts panelApplication in the launcher window's ribbon and registers tabPreview and its
 * selection handler. Checking ribbonApplicationButton slides the menu in over the hidden designer
 * and shows the Open page. Unchecking it slides the menu out, and animationHideCompleted then
 * restores the button. CheckStateButtons keeps one page button checked and swaps the right-hand
 * page, and choosing Preview builds a viewer for the current report on a later dispatcher pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Help;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Collections.Generic;
using Stimulsoft.Report.Design;
using ObtaFen.Panels;
using Stimulsoft.Editor.StxEditor;

namespace ObtaFen.Native
{
    public sealed partial class StiWpfNativeRibbonMenu : UserControl
    {
        #region Fields
        /// <summary>
        /// Created only by CheckCurrentAccount when an account exists, and null otherwise, which is
        /// why Localize checks it before relabelling.
        /// </summary>
        private RibbonTabItemAccount2016 publishButton;
        /// <summary>
        /// Belongs to the launcher window's quick-access bar and is borrowed here only so its Click
        /// can be routed to the report-save action.
        /// </summary>
        private RibbonSmallButton quickButtonReportSave;
        internal StiDesignerControl designerControl;
        /// <summary>
        /// Set only by CheckCurrentAccount, so it stays null when no account is signed in.
        /// </summary>
        internal IStiLoginMenuControl loginMenuControl;
        internal IStiNotificationMenuControl notificationMenuControl;
        /// <summary>
        /// Re-entrance guard for CheckStateButtons, whose own IsChecked changes can raise Checked
        /// handlers that call it again.
        /// </summary>
        private bool isLock;
        /// <summary>
        /// The viewer built for the Preview tab; tabPreviewUnchecked reads it to decide whether to
        /// store the zoom, then drops it.
        /// </summary>
        private StiNativeViewerControl nativeViewerWindow;
        #endregion

        #region Properties
        /// <summary>
        /// Filled once by Read in the constructor.
        /// </summary>
        internal StiRecentFileHelper RecentFiles { get; set; } = new StiRecentFileHelper();
        #endregion

        public StiWpfNativeRibbonMenu(StiDesignerControl designerControl)
        {
            this.InitializeComponent();

            this.designerControl = designerControl;
            this.tabPreview.Header = Base.Localization.StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", string.Empty).Replace("...", string.Empty);
            // The cast requires NavigatorEmptyWindow to be a StiWpfDesignerLauncherWindow; any
            // other window type throws InvalidCastException here.
            var launcherWindow = (StiWpfDesignerLauncherWindow)designerControl.Parameters.NavigatorEmptyWindow;
            this.quickButtonReportSave = launcherWindow.quickButtonReportSave;
            this.quickButtonReportSave.Click += this.QuickButtonReportSave_Click;

            // Localize runs before CheckCurrentAccount, so the account controls and the publish
            // button are still null and are skipped by its null checks.
            this.Localize();

            this.RecentFiles.Read();

            this.CheckCurrentAccount();
        }

        #region Methods

        /// <summary>
        /// Menu strings are cleaned of the '&amp;' accelerator marker and a trailing ellipsis, so a
        /// value such as "Save &amp;As..." is shown as "Save As". It can be called again after a
        /// language change to relabel everything in place.
        /// </summary>
        public void Localize()
        {
            this.ribbonApplicationButton.Content = Base.Localization.StiLocalization.Get("PropertyMain", "File");

            this.biGroupInfo2010Label.Text = Base.Localization.StiLocalization.Get("ReportInfo", "Info");
            this.biReportOpenLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biGroupNewLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biReportSaveLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuFileSave").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biReportSaveAsLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biPublishLabel.Text = Base.Localization.StiLocalization.Get("Buttons", "Publish");
            this.biCloseLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuFileClose").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biOptionsLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuToolsOptions").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biAboutLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biHelp2010Label.Text = Base.Localization.StiLocalization.Get("Buttons", "Help").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biGroupInfo2010Label.Text = Base.Localization.StiLocalization.Get("ReportInfo", "Info");

            this.tabPreview.Header = Base.Localization.StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", string.Empty).Replace("...", string.Empty);

            // The language button shows the current culture name in upper case, so "en" is
            // displayed as "EN".
            this.biSelectLanguage.Header = Base.Localization.StiLocalization.CultureName.ToUpperInvariant();
            // These controls exist only when an account was found, so each is relabelled only if
            // it was created.
            if (this.loginMenuControl != null) this.loginMenuControl.Localize();
            if (this.notificationMenuControl != null) this.notificationMenuControl.Localize();
            if (this.publishButton != null) this.publishButton.Header = Base.Localization.StiLocalization.Get("Buttons", "Publish");
        }

        /// <summary>
        /// Does nothing when no account is current, so biPublish keeps its XAML visibility and no
        /// account controls are added.
        /// </summary>
        private void CheckCurrentAccount()
        {
            if (StiAccountSettings.CurrentAccount != null)
            {
                this.notificationMenuControl = StiAccountSettings.CurrentAccount.GetNotificationMenuControl();
                this.notificationMenuControl.CheckThemeState();
                var elementControlNotifications = this.notificationMenuControl as UIElement;
                // The notification control goes in at index 0, and the publish button is later
                // inserted at index 0 too. The panel therefore ends up as publish, then
                // notifications, then any XAML children, then the login control that is appended
                // at the end.
                if (elementControlNotifications != null) this.panelRight.Children.Insert(0, elementControlNotifications);

                this.loginMenuControl = StiAccountSettings.CurrentAccount.GetLoginMenuContol();
                this.loginMenuControl.CheckThemeState();
                var elementLoginMenuControl = this.loginMenuControl as UIElement;
                if (elementLoginMenuControl != null) this.panelRight.Children.Add(elementLoginMenuControl);

                // Each incoming notification is shown as a modal dialog owned by the native handle
                // of the window that contains this control.
                StiAccountSettings.CurrentAccount.ShowNewNotification += (s, arg) =>
                {
                    if (arg is StiAccountMessageEventArgs a)
                    {
                        StiAccountSettings.CurrentAccount.GetMessageWindow(
                            a.Title.ToString(),
                            a.Message.ToString(),
                            a.Icon,
                            a.Button)
                        .ShowDialog(
                            new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle);
                    }
                };

                this.biPublish.Visibility = Visibility.Visible;

                this.publishButton = new RibbonTabItemAccount2016
                {
                    Header = Base.Localization.StiLocalization.Get("Buttons", "Publish")
                };
                // The tab item is used as a one-shot button. It is unchecked at once so the next
                // click raises Checked again, and the account is tested again because it may have
                // gone since the handler was attached.
                this.publishButton.Checked += (a, b) =>
                {
                    this.publishButton.IsChecked = false;

                    if (StiAccountSettings.CurrentAccount != null)
                    {
                        // Publish report
                        StiCloudActions.Native.MainMenu.InvokePublish(this.designerControl);
                    }
                };
                this.panelRight.Children.Insert(0, this.publishButton);
            }
        }

        public void Init()
        {
            // Emptying panelRoot releases the elements this control held. A WPF element can have
            // only one parent, so the menu panel must be free before it becomes the ribbon
            // border's content. Calling Init twice would add tabPreview and the selection handler
            // a second time.
            this.panelRoot.Children.Clear();
            this.designerControl.Parameters.NavigatorEmptyWindow.RibbonWindowBorder.TabControlContent = this.panelApplication;

            this.designerControl.Parameters.NavigatorEmptyWindow.RibbonTabControl.Items.Add(this.tabPreview);
            this.designerControl.Parameters.NavigatorEmptyWindow.RibbonTabControl.SelectionChanged += this.OnTabsSelectionChanged;
        }

        /// <summary>
        /// Rebuilds the language submenu from scratch each time it opens, with the progress
        /// indicator active while the localization folder is scanned.
        /// </summary>
        private async Task BuildSelectLanguageMenuItemAsync()
        {
            this.biSelectLanguageContent.Children.Clear();

            this.progressLanguage.IsActive = true;
            // The short delay yields to the dispatcher so the progress indicator can render before
            // the synchronous file scan.
            await Task.Delay(100);

            try
            {
                var defaultMenuItem = new MenuItem { Header = Base.Localization.StiLocalization.Get("FormOptions", "Default") };
                defaultMenuItem.Click += this.OnSelectLanguageClick;
                // The built-in language counts as selected when no localization file name is set.
                defaultMenuItem.IsChecked = Base.Localization.StiLocalization.Localization == string.Empty;
                this.biSelectLanguageContent.Children.Add(defaultMenuItem);

                var path = StiOptions.Localization.GetDirectory();
                var localizationDirectory = new DirectoryInfo(path);
                if (localizationDirectory.Exists)
                {
                    // Files whose names contain ".ext" or "server." are not offered as languages.
                    var files = localizationDirectory.GetFiles().Where(f => !f.Name.Contains(".ext") && !f.Name.Contains("server."));

                    this.biSelectLanguageContent.Children.Add(new CloudHorizontalDotSeparator());

                    var menuItems = new List<MenuItem>();
                    foreach (var file in files)
                    {
                        string key;
                        string engName;
                        string localName;

                        // GetParam reads the language parameters from each file. A file that
                        // yields an empty key is left out of the menu.
                        StiLocalization.GetParam(file.FullName, out key, out engName, out localName, path);
                        if (!string.IsNullOrEmpty(key))
                        {
                            // Name takes the first space-separated word of the key, so a key "ab
                            // cd" gives Name "ab". The menu is sorted on this Name, and Tag keeps
                            // the bare file name that OnSelectLanguageClick reads back.
                            var items = new MenuItem
                            {
                                Name = key.Split(' ').First(),
                                Header = engName,
                                IsChecked = file.Name == StiLocalization.Localization,
                                Tag = file.Name
                            };
                            items.Click += this.OnSelectLanguageClick;
                            menuItems.Add(items);
                        }
                    }
                    // Items are added sorted by Name rather than in directory order.
                    foreach (var menuItem in menuItems.OrderBy(x => x.Name))
                    {
                        this.biSelectLanguageContent.Children.Add(menuItem);
                    }
                }
            }
            catch { }

            this.progressLanguage.IsActive = false;
        }

        /// <summary>
        /// Enables the report-dependent buttons only while a report is loaded. The StiOptions
        /// visibility switches are applied only in the loaded case.
        /// </summary>
        internal void UpdateControlsState()
        {
            if (this.designerControl.Report == null)
            {
                this.biGroupInfo.IsEnabled = false;
                this.biGroupReportSave.IsEnabled = false;
                this.biGroupReportSaveAs.IsEnabled = false;
                this.biClose.IsEnabled = false;
                this.biOptions.IsEnabled = false;
            }
            else
            {
                this.biGroupInfo.IsEnabled = true;
                this.biGroupReportSave.IsEnabled = true;
                this.biGroupReportSaveAs.IsEnabled = true;
                this.biClose.IsEnabled = true;
                this.biOptions.IsEnabled = true;

                this.biClose.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuClose ? Visibility.Visible : Visibility.Collapsed;
                this.biOptions.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuOptions ? Visibility.Visible : Visibility.Collapsed;
                this.biGroupReportSaveAs.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs ? Visibility.Visible : Visibility.Collapsed;
                this.ribbonApplicationButton.Visibility = StiOptions.Designer.Ribbon.ShowOfficeButton ? Visibility.Visible : Visibility.Collapsed;
                this.biGroupNew.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuNew ? Visibility.Visible : Visibility.Collapsed;
                this.biAbout.Visibility = StiOptions.Designer.Ribbon.ShowAbout ? Visibility.Visible : Visibility.Collapsed;
                this.biHelp2010.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuHelp ? Visibility.Visible : Visibility.Collapsed;
            }

            // Passes the same report-present flag to the launcher window's quick-access buttons.
            this.designerControl.Parameters.NavigatorEmptyWindow.UpdateQuickButtonsState(this.designerControl.Report != null);
        }
        #endregion

        #region Checked buttons
        /// <summary>
        /// Checks only the given page button and replaces the right panel with a freshly built page
        /// for it. A new page object is created on every call, so no page state survives switching.
        /// The argument must not be null.
        /// </summary>
        private void CheckStateButtons(RibbonGroupMenuItem2010 checkedButtons)
        {
            // Clearing and setting IsChecked below can raise Checked handlers that call back into
            // this method. The lock makes those nested calls return without rebuilding.
            if (this.isLock)
                return;
            this.isLock = true;

            if (this.biGroupInfo != null)
                this.biGroupInfo.IsChecked = false;
            if (this.biGroupOpen != null)
                this.biGroupOpen.IsChecked = false;
            if (this.biGroupNew != null)
                this.biGroupNew.IsChecked = false;
            if (this.biGroupReportSave != null)
                this.biGroupReportSave.IsChecked = false;
            if (this.biGroupReportSaveAs != null)
                this.biGroupReportSaveAs.IsChecked = false;

            checkedButtons.IsChecked = true;
            // Only one page is ever shown; the previous page is discarded before the matching new
            // one is added.
            this.rightPanelContent.Children.Clear();

            if (checkedButtons == this.biGroupInfo)
                this.rightPanelContent.Children.Add(new StiNativeMenuItem2013InfoUserControl(this));

            if (checkedButtons == this.biGroupOpen)
                this.rightPanelContent.Children.Add(new StiNativeMenuItem2013OpenFilesUserControl(this));

            if (checkedButtons == this.biGroupNew)
                this.rightPanelContent.Children.Add(new StiNativeMenuItem2013NewUserControl(this));

            if (checkedButtons == this.biGroupReportSave)
                this.rightPanelContent.Children.Add(new StiNativeMenuItem2013SaveUserControl(this));

            if (checkedButtons == this.biGroupReportSaveAs)
                this.rightPanelContent.Children.Add(new StiNativeMenuItem2013SaveAsUserControl(this));

            this.isLock = false;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The Default item has no Tag, so an empty value resets to the built-in strings. Either
        /// way the choice is written to the "Localization"/"FileName" setting and the whole
        /// designer is relocalized.
        /// </summary>
        private async void OnSelectLanguageClick(object sender, RoutedEventArgs e)
        {
            this.biSelectLanguage.IsChecked = false;
            var language = (sender as MenuItem).Tag as string;
            if (string.IsNullOrEmpty(language))
            {
                StiLocalization.Localization = string.Empty;

                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", string.Empty);
                StiSettings.Save();

                this.designerControl.Localize();

                return;
            }

            var path = StiOptions.Localization.GetDirectory();

            // Only the file name is kept, so any directory part in the Tag is ignored and GetParam
            // resolves the file against the localization folder.
            language = Path.GetFileName(language);
            string key;
            string engName;
            string localName;
            StiLocalization.GetParam(language, out key, out engName, out localName, path);
            // A file that yields no key leaves the current language and saved settings untouched.
            if (string.IsNullOrEmpty(key)) return;

            StiLocalization.Localization = language;

            StiSettings.Load();
            StiSettings.Set("Localization", "FileName", language);
            StiSettings.Save();

            this.designerControl.Localize();
            // The submenu is rebuilt so the check mark moves to the newly chosen language.
            await this.BuildSelectLanguageMenuItemAsync();
        }

        /// <summary>
        /// Shifts the ribbon tabs right so they start past the application button. For example, a
        /// button width of 60 gives a left padding of 67.
        /// </summary>
        private void ribbonApplicationButtonSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.designerControl == null) return;
            this.designerControl.Parameters.NavigatorEmptyWindow.RibbonWindowBorder.TabControl.Padding = new Thickness(e.NewSize.Width + 7, 0, 0, 0);
        }

        /// <summary>
        /// Opens the backstage menu: it leaves the preview tab, slides the menu in, spins the back
        /// arrow, hides the designer and shows the Open page.
        /// </summary>
        private void ribbonApplicationButtonChecked(object sender, RoutedEventArgs e)
        {
            if (this.tabPreview.IsChecked == true)
                this.designerControl.Parameters.NavigatorEmptyWindow.RibbonTabControl.SelectedIndex = 0;

            this.rightPanelContent.Children.Clear();
            this.ribbonMainMenuBackground.Visibility = Visibility.Visible;
            this.ribbonApplicationButton.Visibility = Visibility.Collapsed;

            #region Navigation on MainMenu
            // The menu background slides in from a left margin of -170 to 0 over 0.3 s, easing
            // out. Unchecking plays the reverse.
            var oThicknessAnimation = new ThicknessAnimation
            {
                From = new Thickness(-170, 0, 0, 0),
                To = new Thickness(0, 0, 0, 0),
            };
            var oEase = new CircleEase { EasingMode = EasingMode.EaseOut };
            oThicknessAnimation.EasingFunction = oEase;
            oThicknessAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            this.ribbonMainMenuBackground.BeginAnimation(FrameworkElement.MarginProperty, oThicknessAnimation);

            // The back arrow rotates from -90 to 0 degrees over 0.2 s, starting 0.1 s after the
            // slide begins.
            var daRotate = new DoubleAnimation(-90d, 0d, new Duration(TimeSpan.FromSeconds(0.2)))
            {
                BeginTime = new TimeSpan?(TimeSpan.FromSeconds(0.1))
            };
            var rtApplicationBackButton = new RotateTransform();
            this.ribbonApplicationBackButtonInternal.RenderTransform = rtApplicationBackButton;
            this.ribbonApplicationBackButtonInternal.RenderTransformOrigin = new Point(0.5, 0.5);
            rtApplicationBackButton.BeginAnimation(RotateTransform.AngleProperty, daRotate);
            #endregion

            // The designer stays hidden while the menu is open and is shown again in
            // ribbonApplicationButtonUnchecked.
            this.designerControl.Visibility = Visibility.Collapsed;
            this.biSelectLanguage.Visibility = Visibility.Hidden;

            // Changing these check states can raise their Checked handlers. The clear-and-add that
            // follows ensures exactly one Open page is shown whatever those handlers added.
            this.biGroupOpen.IsChecked = true;
            this.biGroupInfo.IsChecked = false;
            this.biGroupNew.IsChecked = false;

            this.rightPanelContent.Children.Clear();
            this.rightPanelContent.Children.Add(new StiNativeMenuItem2013OpenFilesUserControl(this));
            // Focus on the background lets its PreviewKeyDown handler see Escape.
            this.ribbonMainMenuBackground.Focus();

            this.UpdateControlsState();
        }

        /// <summary>
        /// Closes the menu. It fades out the current page and rotates the arrow back only when a
        /// page is shown, then slides the menu out.
        /// </summary>
        private void ribbonApplicationButtonUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.biGroupNew.IsChecked == true)
                this.biGroupNew.IsChecked = false;

            if (this.rightPanelContent.Children.Count > 0)
            {
                var frameworkElement = this.rightPanelContent.Children[0] as FrameworkElement;
                if (frameworkElement != null)
                {
                    var oHideAnimation = new DoubleAnimation
                    {
                        From = 1d,
                        To = 0.0d,
                        Duration = new Duration(TimeSpan.FromSeconds(0.3)),
                    };
                    this.rightPanelContent.Children[0].BeginAnimation(UIElement.OpacityProperty, oHideAnimation);

                    var daRotate = new DoubleAnimation(0d, -90d, new Duration(TimeSpan.FromSeconds(0.3)));
                    var rtApplicationBackButton = new RotateTransform();
                    this.ribbonApplicationBackButtonInternal.RenderTransform = rtApplicationBackButton;
                    this.ribbonApplicationBackButtonInternal.RenderTransformOrigin = new Point(0.5, 0.5);
                    rtApplicationBackButton.BeginAnimation(RotateTransform.AngleProperty, daRotate);
                }
            }

            #region Navigation on MainMenu
            // The slide-out takes 0.4 s. The background is collapsed and the application button
            // reshown only in animationHideCompleted, after the slide finishes.
            var oThicknessAnimation = new ThicknessAnimation
            {
                From = new Thickness(0, 0, 0, 0),
                To = new Thickness(-170, 0, 0, 0),
                Duration = new Duration(TimeSpan.FromSeconds(0.4)),
            };
            oThicknessAnimation.Completed += this.animationHideCompleted;
            this.ribbonMainMenuBackground.BeginAnimation(FrameworkElement.MarginProperty, oThicknessAnimation);
            #endregion

            // The designer reappears at once, underneath the menu while it is still sliding out.
            this.designerControl.Visibility = Visibility.Visible;
            this.biSelectLanguage.Visibility = Visibility.Visible;
        }

        private void animationHideCompleted(object sender, EventArgs e)
        {
            this.ribbonMainMenuBackground.Visibility = Visibility.Collapsed;
            this.ribbonApplicationButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clicking the backdrop, pressing Escape and the back button all close the menu the same
        /// way, by unchecking the application button.
        /// </summary>
        private void ribbonMainMenuBackgroundMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
        }

        private void ribbonMainMenuBackgroundPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.ribbonApplicationButton.IsChecked = false;
        }

        private void ribbonApplicationBackButtonClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
        }

        /// <summary>
        /// Checking the info label marks the Info page button as checked.
        /// </summary>
        private void biGroupInfo2010_Checked(object sender, RoutedEventArgs e)
        {
            this.biGroupInfo.IsChecked = true;
        }

        private void biGroupInfo2010_Click(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        /// <summary>
        /// Click only checks the button; its Checked handler builds the page. Clicking a button
        /// that is already checked raises no Checked event, so the page is not rebuilt.
        /// </summary>
        private void biGroupNewClick(object sender, RoutedEventArgs e)
        {
            this.biGroupNew.IsChecked = true;
        }

        private void biGroupNewChecked(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        private void QuickButtonReportOpen_Click(object sender, RoutedEventArgs e)
        {
            // Opening goes through StiCloudActions.MainMenu, while the other menu actions here use
            // StiCloudActions.Native.MainMenu.
            StiCloudActions.MainMenu.InvokeReportOpen(this.designerControl);
        }

        private void biGroupOpen_Click(object sender, RoutedEventArgs e)
        {
            this.biGroupOpen.IsChecked = true;
        }

        private void biGroupOpen_Checked(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        private void QuickButtonReportSave_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Native.MainMenu.InvokeReportSave(this.designerControl);
        }

        /// <summary>
        /// The menu is closed first. The 500 ms wait outlasts the 0.4 s slide-out, so the save runs
        /// after the menu has gone.
        /// </summary>
        private async void biReportSaveClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);

            StiCloudActions.Native.MainMenu.InvokeReportSave(this.designerControl);
        }

        /// <summary>
        /// Save As does not act directly; it shows its own page through CheckStateButtons.
        /// </summary>
        private void biReportSaveAsClick(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        /// <summary>
        /// Publish and Close run straight after closing the menu, without the 500 ms wait used by
        /// Save, Options, About and Help.
        /// </summary>
        private void biPublishClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.Native.MainMenu.InvokePublish(this.designerControl);
        }

        private void biCloseClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.Native.MainMenu.InvokeClose(this.designerControl);
        }

        private async void biOptionsClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);

            StiCloudActions.Native.MainMenu.InvokeOptions(this.designerControl);
        }

        private async void biAboutClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);

            StiCloudActions.Native.MainMenu.InvokeAbout(this.designerControl);
        }

        private async void biHelp_Click(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);

            StiHelpViewerForm.Show("user-manual/index.html");
        }

        /// <summary>
        /// The language list is rebuilt on every opening of the submenu, so files added to the
        /// folder appear without a restart.
        /// </summary>
        private async void biSelectLanguageOpened(object sender, RoutedEventArgs e)
        {
            await this.BuildSelectLanguageMenuItemAsync();
        }
        #endregion

        #region Preview
        /// <summary>
        /// When Preview becomes active, a 1 ms one-shot timer defers building the viewer to a later
        /// dispatcher pass after the selection change. Leaving Preview empties the viewer tab and
        /// reselects the designer tab.
        /// </summary>
        private void OnTabsSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (tabPreview.IsChecked == true)
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1) };
                timer.Tick += OnPreviewTick;
                timer.Start();
            }
            else
            {
                this.designerControl.Parameters.NavigatorEmptyWindow.TabItemViewer.Content = null;
                this.designerControl.Parameters.NavigatorEmptyWindow.TabItemDesigner.IsSelected = true;
            }
        }

        /// <summary>
        /// Stopping the timer and detaching this handler makes it fire only once. Every activation
        /// builds a new viewer for the current report.
        /// </summary>
        private void OnPreviewTick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            timer.Stop();
            timer.Tick -= OnPreviewTick;

            this.designerControl.Parameters.NavigatorEmptyWindow.TabItemViewer.IsSelected = true;

            this.nativeViewerWindow = new StiNativeViewerControl(this.designerControl, this.designerControl.Parameters.NavigatorEmptyWindow.RibbonTabControl, this.tabPreview, this.designerControl.Report);
            this.designerControl.Parameters.NavigatorEmptyWindow.TabItemViewer.Content = this.nativeViewerWindow;
        }

        private void tabPreviewUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.nativeViewerWindow != null && this.designerControl.Report != null)
            {
                // The designer zoom slider works in percent and Info.Zoom in fractions, so a
                // slider value of 150 is stored as 1.5. The viewer reference is then dropped.
                this.designerControl.Report.Info.Zoom = designerControl.ZoomToolbarService.SliderZoom.Value / 100;
                this.nativeViewerWindow = null;
            }
        }
        #endregion
    }
}
