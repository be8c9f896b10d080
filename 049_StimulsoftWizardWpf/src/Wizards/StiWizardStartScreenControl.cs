/*
 * Builds the start screen shown before a report is opened: a list of recently opened files, tiles
 * that start report and dashboard wizards, and buttons that open a report from disk or from the
 * cloud. Every route ends in one of two results, each stored on the control and announced to the
 * host. SetReport keeps a created or downloaded StiReport and raises ReportChanged. SetReportPath
 * keeps a file path and raises ReportPathChanged, which also records the file as recent when a
 * handler is attached. With a signed-in account, Build hands the create area to an embedded
 * StiNewReportWizardControl whose events feed those same two methods; otherwise it lays out one
 * button per wizard service. In WinForms mode the top grid drags the host form, which GetForm
 * resolves from a window handle.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using Stimulsoft.Base;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Wizard.Wpf.Services;
using Stimulsoft.Wizard.Wpf.Images;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report;
using Microsoft.Win32;
using System.IO;
using System.Windows.Input;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Wizard.Wpf.Services.Dashboard;
using ContextMenu = System.Windows.Controls.ContextMenu;
using Drawing = System.Drawing;
using Form = System.Windows.Forms.Form;
using MenuItem = System.Windows.Controls.MenuItem;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;
using Grid = System.Windows.Controls.Grid;
using Color = System.Windows.Media.Color;
using StackPanel = System.Windows.Controls.StackPanel;
using Brush = System.Windows.Media.Brush;
using Image = System.Windows.Controls.Image;
using Stimulsoft.Base.Theme;
using DataFormats = System.Windows.DataFormats;
using DragEventArgs = System.Windows.DragEventArgs;
using RowDefinition = System.Windows.Controls.RowDefinition;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// Interaction logic for StiWizardStartScreenControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiWizardStartScreenControl : UserControl, IStiWizardStartScreenControl
    {
        #region Fields
        /// <summary>
        /// Copy of the constructor argument; Build uses it to decide on the blank dashboard tile
        /// and passes it to the embedded wizard control, while the drag handlers read the static
        /// StiUXTheme.IsWinFormsMode instead.
        /// </summary>
        private bool isWinFormsMode;
        /// <summary>
        /// Drag state for the top grid: the press position relative to this control and whether a
        /// press is in progress; both are written only in WinForms mode.
        /// </summary>
        private Point initMousePoint;
        private bool beginDragged;

        /// <summary>
        /// Every wizard caption created by Build, each tagged with its wizard service, so Localize
        /// can refresh the captions without rebuilding the tiles.
        /// </summary>
        private List<TextBlock> wizardTextBlocks = new List<TextBlock>();

        /// <summary>
        /// One menu shared by all recent-file buttons; its Tag is set to the right-clicked entry
        /// when it opens, which is how the Remove item knows what to delete.
        /// </summary>
        private StiContextMenu contextMenuRecent;
        private StiMenuItem contextMenuItemDelete;
        private StiMenuItem contextMenuItemDeleteAll;

        /// <summary>
        /// Created by Build only when an account is signed in and null otherwise, which makes
        /// RunStoreReport do nothing and the data-wizard flag in SetReportPath false.
        /// </summary>
        private StiNewReportWizardControl newReportWizardControl;

        /// <summary>
        /// Host object handed on to wizard services and to the embedded wizard control; this class
        /// never inspects it.
        /// </summary>
        private object designer;

        /// <summary>
        /// Results exposed through Report and ReportPath; written only by SetReport and
        /// SetReportPath.
        /// </summary>
        private StiReport report;

        private string reportPath = string.Empty;

        /// <summary>
        /// Last recent entry the user clicked; assigned through the RecentFile property so its
        /// change event fires.
        /// </summary>
        private object recentFile;
        #endregion

        #region IStiWizardStartScreenControl
        /// <summary>
        /// Window handles from the host: GetForm resolves the control handle to a WinForms Form,
        /// and the form handle is given to wizard services and to the embedded wizard control.
        /// </summary>
        public IntPtr IntPtrParentControl { get; set; }
        public IntPtr IntPtrParentForm { get; set; }

        public IStiReport Report => this.report;

        public string ReportPath => this.reportPath;

        /// <summary>
        /// The setter raises RecentFileChanged on every assignment, even when the same entry is
        /// assigned again.
        /// </summary>
        public object RecentFile
        {
            get
            {
                return recentFile;
            }
            set
            {
                recentFile = value;
                InvokeRecentFileChanged();
            }
        }

        /// <summary>
        /// Raised with a null sender after the recent list is edited from the context menu, so a
        /// host showing its own copy of the list can reload it.
        /// </summary>
        public event EventHandler RefreshRecentFiles;
        private void InvokeRefreshRecentFiles()
        {
            RefreshRecentFiles?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribers receive the selected recent entry as the sender, not this control.
        /// </summary>
        public event EventHandler RecentFileChanged;
        private void InvokeRecentFileChanged()
        {
            RecentFileChanged?.Invoke(this.recentFile, EventArgs.Empty);
        }

        public event StiCreatedReportEventHandler ReportChanged;
        private void InvokeReportChanged(StiCreatedReportEventArgs args)
        {
            ReportChanged?.Invoke(this, args);
        }

        public event EventHandler CloudReportOpened;
        /// <summary>
        /// Expects a key in the cloud\item\file form built by OnOpenReportCloudClick. With no
        /// signed-in user, or without a backslash after the prefix, no recent entry is added, but
        /// the event is still raised with the full key as sender.
        /// </summary>
        private void InvokeCloudReportOpened(string reportItemKey)
        {
            if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
            {
                // Substring(6) drops the six-character cloud\ prefix. For
                // cloud\ABC\Folder\Sales.mrt the item key becomes ABC, the path Folder\Sales.mrt
                // and the file name Sales.mrt, and the entry's text is [user name]
                // Folder\Sales.mrt.
                string str = reportItemKey.Substring(6);

                int index = str.IndexOf("\\");
                if (index != -1)
                {
                    string reportItemKey2 = str.Substring(0, index);
                    string path = str.Substring(index + 1);

                    string fileName = path;
                    if (path.Contains("\\"))
                    {
                        int lastIndex = fileName.LastIndexOf("\\");
                        fileName = fileName.Substring(lastIndex + 1);
                    }

                    StiRecent.Current.AddCloudFile(fileName, reportItemKey2, null, $"[{StiAccountSettings.CurrentAccount.User.UserName}] {path}");
                }
            }

            CloudReportOpened?.Invoke(reportItemKey, EventArgs.Empty);
        }

        public event StiCreatedReportEventHandler ReportPathChanged;
        /// <summary>
        /// The local file is added to the recent list only when a handler is attached; without a
        /// subscriber the path is still stored by SetReportPath but neither recorded nor announced.
        /// </summary>
        private void InvokeReportPathChanged(StiCreatedReportEventArgs args)
        {
            if (ReportPathChanged != null)
            {
                StiRecent.Current.AddLocalFile(this.reportPath, false, true, true);
                ReportPathChanged(this, args);
            }
        }

        /// <summary>
        /// The three window-button events carry a null sender; the host decides what minimizing,
        /// maximizing or closing does.
        /// </summary>
        public event EventHandler ButtonMinimizeClick;
        private void InvokeButtonMinimizeClick()
        {
            ButtonMinimizeClick?.Invoke(null, EventArgs.Empty);
        }

        public event EventHandler ButtonMaximizeClick;
        private void InvokeButtonMaximizeClick()
        {
            ButtonMaximizeClick?.Invoke(null, EventArgs.Empty);
        }

        public event EventHandler ButtonCloseClick;
        private void InvokeButtonCloseClick()
        {
            ButtonCloseClick?.Invoke(null, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Sets the fixed label texts and the context menu headers; the menu items must already
        /// exist, so the constructor calls this only after creating them.
        /// </summary>
        private void LocalizeInternal()
        {
            this.contextMenuItemDelete.Header = StiLocalization.Get("Buttons", "Remove");
            this.contextMenuItemDeleteAll.Header = StiLocalization.Get("Buttons", "RemoveAll");

            this.groupCreateNewReportStoreLabel.Text = StiLocalization.Get("Cloud", "Create");
            this.groupCreateNewReportLabel.Text = StiLocalization.Get("Cloud", "Create");
            this.groupCreateNewDashboardLabel.Text = StiLocalization.Get("Wizards", "groupCreateNewDashboard");

            this.labelOpenReport.Text = StiLocalization.Get("Wizards", "OpenExistingReport");
            this.labelOpenReportCloud.Text = String.Format(StiLocalization.Get("Wizards", "OpenFrom"), "Stimulsoft Cloud");

            this.labelRecent.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
        }

        /// <summary>
        /// Re-localizes the fixed labels and every wizard caption, whose text is read again from
        /// the service stored in its Tag.
        /// </summary>
        public void Localize()
        {
            LocalizeInternal();

            foreach (var tb in this.wizardTextBlocks)
            {
                var wizard = tb.Tag as StiWizardService;
                if (wizard != null)
                {
                    tb.Text = wizard.ServiceName;
                }
            }
        }

        /// <summary>
        /// Resolves the WinForms window hosting this control from IntPtrParentControl; returns null
        /// in WPF mode, and also when the handle does not belong to a Form.
        /// </summary>
        public Form GetForm()
        {
            if (!StiUXTheme.IsWinFormsMode)
            {
                return null;
            }

            return System.Windows.Forms.Control.FromHandle(IntPtrParentControl) as Form;
        }

        /// <summary>
        /// IsWinFormsMode is a static flag, so it is set before the theme is initialized and the
        /// XAML is loaded, and it stays in effect for every other reader of StiUXTheme.
        /// </summary>
        public StiWizardStartScreenControl(bool isWinFormsMode, object designer)
        {
            this.isWinFormsMode = isWinFormsMode;
            this.designer = designer;
            StiUXTheme.IsWinFormsMode = isWinFormsMode;
            StiWpfV3ThemeHelper.InitTheme(this);
            InitializeComponent();

            // The header strip is shown only while the designer application is running.
            if (!StiDesignerAppStatus.IsRunning)
            {
                this.headerGrid.Visibility = Visibility.Collapsed;
            }

            // Hidden rather than collapsed, so the panel keeps its layout space in WinForms mode.
            if (isWinFormsMode)
            {
                this.buttonsBoxStackPanel.Visibility = Visibility.Hidden;
            }

            if (!isWinFormsMode)
            {
                this.buttonsBoxStackPanel.Margin = new Thickness(0);
                // In WPF mode the corner shapes follow the hosting Window's state, and that window
                // can only be found once the control is loaded.
                Loaded += ThisWpf_Loaded;
            }

            // Both menu items and their shared menu are built in code; their headers are set by
            // LocalizeInternal below.
            this.contextMenuItemDelete = new StiMenuItem();
            this.contextMenuItemDelete.IconColumnWidth = new GridLength(14, GridUnitType.Pixel);
            this.contextMenuItemDelete.Click += ContextMenuItemDelete_Click;

            this.contextMenuItemDeleteAll = new StiMenuItem();
            this.contextMenuItemDeleteAll.IconColumnWidth = new GridLength(14, GridUnitType.Pixel);
            this.contextMenuItemDeleteAll.Click += ContextMenuItemDeleteAll_Click;

            this.contextMenuRecent = new StiContextMenu();
            this.contextMenuRecent.MinWidth = 100;
            this.contextMenuRecent.Items.Add(contextMenuItemDelete);
            this.contextMenuRecent.Items.Add(contextMenuItemDeleteAll);

            LocalizeInternal();

            StiControlsWpfImages.InitInteractiveImage(StiWizardWpfImages.Actions.FolderWhite(StiImageSize.Large), this.imageOpenReport);
            StiControlsWpfImages.InitInteractiveImage(StiWizardWpfImages.Actions.CloudWhite(StiImageSize.Large), this.imageOpenReportCloud);
        }

        /// <summary>
        /// Clears every entry, rebuilds the panel from the now empty list so the placeholder text
        /// shows, then notifies the host.
        /// </summary>
        private void ContextMenuItemDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            StiRecent.Current.RemoveAllFile();

            BuildRecent();

            InvokeRefreshRecentFiles();
        }

        /// <summary>
        /// The target entry comes from the menu's Tag, set by ItemRecentFile_ContextMenuOpening
        /// just before the menu opened.
        /// </summary>
        private void ContextMenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            StiRecentFile file = this.contextMenuRecent.Tag as StiRecentFile;

            StiRecent.Current.RemoveFile(file);

            BuildRecent();

            InvokeRefreshRecentFiles();
        }

        /// <summary>
        /// Runs before the shared menu opens, tagging it with the entry of the button whose menu is
        /// opening.
        /// </summary>
        private void ItemRecentFile_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var button = (Button)sender;
            this.contextMenuRecent.Tag = button.Tag as StiRecentFile;
        }

        /// <summary>
        /// Builds the recent list and the create area, then hands StoreReportKey to the embedded
        /// wizard; the key is read at this moment, so it must be assigned before the control loads
        /// to take effect here.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            BuildRecent();
            Build();

            await RunStoreReport(this.StoreReportKey);
        }

        /// <summary>
        /// Does nothing when no account was signed in at Build time, since the embedded wizard
        /// control exists only then.
        /// </summary>
        private async Task RunStoreReport(string storeReportKey)
        {
            if (this.newReportWizardControl == null)
            {
                return;
            }

            await this.newReportWizardControl.RunStoreReport(storeReportKey);
        }

        public string StoreReportKey { get; set; }

        /// <summary>
        /// Fills the create area with one of two layouts. With a signed-in account the scroll view
        /// of tiles is collapsed and an embedded StiNewReportWizardControl takes its place, its
        /// created reports and saved paths forwarded to SetReport and SetReportPath. Otherwise one
        /// button is laid out per wizard: the built-in blank report, the blank dashboard when
        /// allowed, then every service in StiWizardService.Wizards. Report buttons go to the
        /// reports panel and all others to the dashboards panel.
        /// </summary>
        private void Build()
        {
            this.wrapPanelReports.Children.Clear();

            if (StiAccountSettings.CurrentAccount != null)
            {
                this.scrollViewerRoot.Visibility = Visibility.Collapsed;

                this.gridStrore.Visibility = Visibility.Visible;
                this.newReportWizardControl = new StiNewReportWizardControl(this.isWinFormsMode, this.designer, null);
                this.newReportWizardControl.rootPanel.TransparentMode = true;
                this.newReportWizardControl.ReportCreated += StoreWizard_ReportCreated;
                this.newReportWizardControl.ReportPathChanged += StoreWizard_ReportPathChanged;
                // The embedded wizard gets the parent form handle, the same one wizard services
                // receive when a tile is clicked.
                this.newReportWizardControl.IntPtr = this.IntPtrParentForm;

                Grid.SetRow(this.newReportWizardControl, 1);
                this.stackPanelStrore.Children.Add(this.newReportWizardControl);
            }
            else
            {
                var wizards = new List<StiWizardService>();
                wizards.Add(new StiBlankReportWizardService());

                // The blank dashboard tile appears only when the dashboard assembly is loaded and
                // the control runs in WinForms mode.
                if (StiDashboardAssembly.IsAssemblyLoaded && this.isWinFormsMode)
                {
                    this.groupCreateNewDashboard.Visibility = Visibility.Visible;
                    wizards.Add(new StiBlankDashboardWizardService());
                }

                int countReports = 0;
                int countDashboards = 0;

                foreach (var wizard in wizards)
                {
                    var sp = new System.Windows.Controls.StackPanel
                    {
                        Margin = new Thickness(4),
                        IsHitTestVisible = false
                    };

                    var image = new Image
                    {
                        Stretch = Stretch.UniformToFill,
                        Source = wizard.GetImage()
                    };

                    // Image size follows the wizard type: 144×203 for reports, 160×189 for light
                    // reports, and 259×144 for every other type, such as dashboards.
                    if (wizard.ReportType == StiDesignerWizardReportType.Report)
                    {
                        image.Width = 144;
                        image.Height = 203;
                    }
                    else if (wizard.ReportType == StiDesignerWizardReportType.LightReport)
                    {
                        image.Width = 160;
                        image.Height = 189;
                    }
                    else
                    {
                        image.Width = 259;
                        image.Height = 144;
                    }

                    var tb = new TextBlock
                    {
                        Text = wizard.ServiceName,
                        TextAlignment = TextAlignment.Center,
                        Margin = new Thickness(2, 8, 2, 4),
                        Tag = wizard
                    };
                    wizardTextBlocks.Add(tb);

                    sp.Children.Add(image);
                    sp.Children.Add(tb);

                    var button = new StiButton3
                    {
                        Tag = wizard,
                        Opacity = 0,
                        Content = sp
                    };

                    // Only Report wizards get the tall 175×245 button; light reports share the
                    // wide 290×186 size with dashboards and are also placed in the dashboards
                    // panel.
                    if (wizard.ReportType == StiDesignerWizardReportType.Report)
                    {
                        button.Width = 175;
                        button.Height = 245;
                    }
                    else
                    {
                        button.Width = 290;
                        button.Height = 186;
                    }

                    // Each button fades in over 0.2 s after a delay of 0.05 s plus 0.05 s per
                    // report button already added. The blank report comes first and starts at 0.05
                    // s; after it the counter is 1, so the blank dashboard starts at 0.10 s.
                    var startAnimation = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.2))
                    {
                        EasingFunction = new CircleEase
                        {
                            EasingMode = EasingMode.EaseIn
                        },
                        BeginTime = TimeSpan.FromSeconds(0.05 + 0.05 * countReports)
                    };
                    button.BeginAnimation(OpacityProperty, startAnimation);

                    if (wizard.ReportType == StiDesignerWizardReportType.Report)
                    {
                        button.Click += ReportTemplateButton_Click;
                        this.wrapPanelReports.Children.Add(button);
                        countReports++;
                    }
                    else
                    {
                        button.Click += ReportTemplateButton_Click;
                        this.wrapPanelDashboards.Children.Add(button);
                        countDashboards++;
                    }
                }

                // Registered wizards are added after the built-ins, so both counters continue from
                // their current values and the staggered fade-in carries on.
                foreach (var wizard in StiWizardService.Wizards)
                {
                    var sp = new System.Windows.Controls.StackPanel
                    {
                        Margin = new Thickness(4),
                        IsHitTestVisible = false
                    };

                    // GetWpfImage must return an Image or the cast throws; only dashboard images
                    // are resized here, and other images keep the size the service gave them.
                    var image = (Image)wizard.GetWpfImage();

                    if (wizard.ReportType == StiDesignerWizardReportType.Dashboard)
                    {
                        image.Stretch = Stretch.UniformToFill;
                        image.Width = 259;
                        image.Height = 144;
                    }

                    var tb = new TextBlock
                    {
                        Text = wizard.ServiceName,
                        TextAlignment = TextAlignment.Center,
                        Margin = new Thickness(2, 8, 2, 4),
                        Tag = wizard
                    };
                    wizardTextBlocks.Add(tb);

                    sp.Children.Add(image);
                    sp.Children.Add(tb);

                    var button = new StiButton3
                    {
                        Tag = wizard,
                        Opacity = 0,
                        Content = sp
                    };

                    if (wizard.ReportType == StiDesignerWizardReportType.Report)
                    {
                        button.Click += ReportTemplateButton_Click;
                        button.Width = 175;
                        button.Height = 245;
                    }
                    else
                    {
                        button.Click += ReportTemplateButton_Click;
                        button.Width = 290;
                        button.Height = 186;
                    }

                    // Delays are counted per panel. With only the blank report built in, the first
                    // registered report waits 0.05 + 0.05×1 = 0.10 s, and the first registered
                    // dashboard waits 0.05 s when no blank dashboard tile was added.
                    var delay = wizard.ReportType == StiDesignerWizardReportType.Report ? TimeSpan.FromSeconds(0.05 + 0.05 * countReports) : TimeSpan.FromSeconds(0.05 + 0.05 * countDashboards);

                    var startAnimation = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.2))
                    {
                        EasingFunction = new CircleEase
                        {
                            EasingMode = EasingMode.EaseIn
                        },
                        BeginTime = delay
                    };
                    button.BeginAnimation(OpacityProperty, startAnimation);

                    if (wizard.ReportType == StiDesignerWizardReportType.Report)
                    {
                        this.wrapPanelReports.Children.Add(button);
                        countReports++;
                    }
                    else
                    {
                        this.wrapPanelDashboards.Children.Add(button);
                        countDashboards++;
                    }
                }               
            }
        }

        /// <summary>
        /// Recreates one button per entry of StiRecent.Current.RecentFiles, in list order, each
        /// showing an icon, the file name without extension and a shortened path; when the list is
        /// empty a single wrapped hint text is shown instead.
        /// </summary>
        private void BuildRecent()
        {
            this.listBoxRecentReports.Children.Clear();
            var recentFiles = StiRecent.Current.RecentFiles;
            foreach (StiRecentFile recentFile in recentFiles)
            {
                Image image = new Image
                {
                    Margin = new Thickness(2, 0, 6, 0)
                };
                // Cloud entries are split into dashboard and report icons by the dashboard helper;
                // local entries are checked for forms first, then dashboards, and fall back to the
                // report icon.
                if (recentFile.IsCloud)
                {
                    if (StiDashboardRecentHelper.ContainsDbs(recentFile.Path))
                    {
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Files.DashboardCloudFile(), image);
                    }
                    else
                    {
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Files.ReportCloudFile(), image);
                    }
                }
                else if (StiReportContentHelper.ContainsForms(recentFile.Path))
                {
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Files.Forms(StiImageSize.Large), image);
                }
                else if (StiReportContentHelper.ContainsDbs(recentFile.Path))
                {
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Files.DashboardFile(), image);
                }
                else
                {
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Files.ReportFile(), image);
                }

                var tbName = new TextBlock
                {
                    FontSize = 12,
                    Text = Path.GetFileNameWithoutExtension(recentFile.Name),
                    Margin = new Thickness(2, 2, 10, 0),
                };

                // Backslashes become » separators, so a simplified path A\B\c.mrt is shown as A »
                // B » c.mrt.
                var path = StiRecentFilesSpecialFolderHelper.GetSimplifiedPath(recentFile.Path).Replace("\\", " » ");
                // For cloud and Google Drive entries, everything up to and including the first "]
                // " is dropped, so [name] Folder » Sales.mrt is shown as Folder » Sales.mrt; the
                // separator replacement leaves brackets untouched.
                if (recentFile.IsCloud || recentFile.IsGoogleDrive)
                {                                
                    var index = path.IndexOf("] ");
                    if (index != -1)
                    {
                        path = path.Substring(index + 2);
                    }
                }

                var tbPath = new TextBlock
                {
                    FontSize = 10,
                    TextTrimming = TextTrimming.CharacterEllipsis,                  
                    Text = path,
                    Margin = new Thickness(2, 2, 10, 0),                    
                };
                tbPath.SetValue(Grid.RowProperty, 1);

                // The label grid and the root grid ignore hit testing, so clicks and right-clicks
                // reach the button underneath.
                var gridLabels = new Grid
                {
                    IsHitTestVisible = false,                  
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(2, 0, 10, 2)
                };
                gridLabels.SetValue(Grid.ColumnProperty, 1);
                gridLabels.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                gridLabels.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                gridLabels.Children.Add(tbName);
                gridLabels.Children.Add(tbPath);

                var gridRoot = new Grid
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    IsHitTestVisible = false
                };
                gridRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                gridRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                gridRoot.Children.Add(image);
                gridRoot.Children.Add(gridLabels);

                // The Tag holds the recent entry for the click and context-menu handlers; the
                // tooltip shows the full path, except for paths starting with cloud, which show
                // the service name.
                var button = new DemoOpenWhiteButton
                {
                    Tag = recentFile,
                    Content = gridRoot,
                    Padding = new Thickness(20, 0, 20, 0),
                    ToolTip = recentFile.Path.StartsWith("cloud") ? "Stimulsoft Cloud" : recentFile.Path,
                    ContextMenu = this.contextMenuRecent,
                };
                button.ContextMenuOpening += ItemRecentFile_ContextMenuOpening;
                button.Click += ItemFileRecent_Click;
                this.listBoxRecentReports.Children.Add(button);
            }
            if (recentFiles.Count == 0)
            {
                var tb = new TextBlock
                {
                    Foreground = new SolidColorBrush(Colors.White),
                    FontSize = 12,
                    Margin = new Thickness(20, 2, 20, 20),
                    Text = StiLocalization.Get("Wizards", "YouHaveNotOpenedAnyReportRecently"),
                    TextWrapping = TextWrapping.WrapWithOverflow
                };
                this.listBoxRecentReports.Children.Add(tb);
            }
        }

        /// <summary>
        /// The single place where a produced report is stored; the same instance is put into the
        /// arguments before ReportChanged is raised, so handlers already see the updated Report.
        /// </summary>
        private void SetReport(StiReport report, StiCreatedReportEventArgs e)
        {
            this.report = report;
            e.Report = report;
            InvokeReportChanged(e);
        }

        /// <summary>
        /// Accepts null arguments and creates them. IsNewReportFromDataWizard is true only when the
        /// embedded wizard exists and reports that its data wizard made the file; the path is
        /// stored before InvokeReportPathChanged records it as recent.
        /// </summary>
        private void SetReportPath(string reportPath, StiCreatedReportEventArgs args)
        {
            args = args ?? new StiCreatedReportEventArgs();

            this.reportPath = reportPath;
            args.ReportPath = reportPath;
            args.IsNewReportFromDataWizard = this.newReportWizardControl != null && this.newReportWizardControl.IsCreatedReportFromDataWizard;
            InvokeReportPathChanged(args);
        }

        /// <summary>
        /// Runs once: the handler unhooks itself so later Loaded events don't subscribe to
        /// StateChanged again, then applies the current window state immediately.
        /// </summary>
        private void ThisWpf_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= ThisWpf_Loaded;

            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.StateChanged += Window_StateChanged;
                Window_StateChanged(window, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A maximized window gets square corners; otherwise the outer corners of the left panel,
        /// right panel and close button are rounded by 8 pixels.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {            
            if (((Window)sender).WindowState == WindowState.Maximized)
            {
                this.buttonClose.CornerRadius = new CornerRadius(0);
                this.panelRight.CornerRadius = new CornerRadius(0);
                this.panelLeft.CornerRadius = new CornerRadius(0);
            }
            else
            {
                this.buttonClose.CornerRadius = new CornerRadius(0, 8, 0, 0);
                this.panelRight.CornerRadius = new CornerRadius(0, 8, 8, 0);
                this.panelLeft.CornerRadius = new CornerRadius(8, 0, 0, 8);               
            }
        }

        private void StoreWizard_ReportCreated(object sender, StiCreatedReportEventArgs args)
        {
            if (args.Report != null)
            {
                SetReport((StiReport)args.Report, args);
            }
        }

        /// <summary>
        /// The embedded wizard passes the file path as the sender, so ToString recovers it. An
        /// empty path is ignored, and arguments of another type arrive as null and are replaced in
        /// SetReportPath.
        /// </summary>
        private void StoreWizard_ReportPathChanged(object sender, EventArgs args)
        {
            var reportFile = sender.ToString();
            var reportArgs = args as StiCreatedReportEventArgs;

            if (!string.IsNullOrEmpty(reportFile))
            {
                SetReportPath(reportFile, reportArgs);
            }
        }

        /// <summary>
        /// Accepts a drop only when it carries files. Names are lowercased, so the .mrt, .mrz and
        /// .mrx check ignores case. The first match for which File.Exists succeeds on the
        /// lowercased name is opened through SetReportPath with its original casing, and the loop
        /// stops. If that first match fails the check, the whole drop is ignored. Any exception is
        /// swallowed, leaving the event unhandled.
        /// </summary>
        private void This_PreviewDrop(object sender, DragEventArgs e)
        {
            var filenames = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (filenames == null)
            {
                return;
            }
            try
            {
                if (filenames.Length > 0)
                {
                    foreach (var s in filenames)
                    {
                        var fileNameLower = s.ToLowerInvariant();
                        if (fileNameLower.EndsWith(".mrt", StringComparison.InvariantCulture) ||
                            fileNameLower.EndsWith(".mrz", StringComparison.InvariantCulture) ||
                            fileNameLower.EndsWith(".mrx", StringComparison.InvariantCulture))
                        {
                            if (!File.Exists(fileNameLower))
                            {
                                return;
                            }

                            e.Handled = true;

                            var args = new StiCreatedReportEventArgs { ReportPath = s };
                            SetReportPath(s, args);

                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The entry is moved to the top and the list saved before RecentFileChanged handlers run;
        /// the panel itself is not rebuilt here.
        /// </summary>
        private void ItemFileRecent_Click(object sender, RoutedEventArgs e)
        {
            var recentFile = ((DemoOpenWhiteButton)sender).Tag as StiRecentFile;
            StiRecent.Current.MoveToTop(recentFile);
            StiRecent.Current.Save();

            this.RecentFile = recentFile;
        }

        /// <summary>
        /// The service comes from the button's Tag and runs with the designer and the parent form
        /// handle. A null or non-StiReport result changes nothing, and any exception is shown in
        /// the WPF exception dialog instead of propagating.
        /// </summary>
        private void ReportTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var service = (StiWizardService)((StiButton3)sender).Tag;

            try
            {
                var report = service.Run(designer, this.IntPtrParentForm) as StiReport;
                if (report == null)
                {
                    return;
                }

                var args = new StiCreatedReportEventArgs { WizardServiceName = service.ServiceName };
                SetReport(report, args);
            }
            catch (Exception exc)
            {
                StiWpfExceptionProvider.Show(exc);
            }
        }

        /// <summary>
        /// The dialog starts in StiOptions.Designer.ReportSaveLoadPath, falling back to the saved
        /// designer setting, and only when that folder exists. After a file is chosen, its folder
        /// is written back to the same setting so the next dialog opens there.
        /// </summary>
        private void OnOpenReportClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var openFileDialog = new OpenFileDialog();

            StiSettings.Load();
            var dir = StiOptions.Designer.ReportSaveLoadPath;
            if (string.IsNullOrEmpty(dir))
            {
                dir = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath");
            }
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
            {
                openFileDialog.InitialDirectory = dir;
            }

            openFileDialog.Filter = StiSLService.GetReportFilters(StiSLActions.Load);
            openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    StiSettings.Load();
                    StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(openFileDialog.FileName));
                    StiSettings.Save();
                }

                // Passing null lets SetReportPath create fresh arguments.
                SetReportPath(openFileDialog.FileName, null);
            }
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            InvokeButtonMinimizeClick();
        }

        private void ButtonMaximize_Click(object sender, RoutedEventArgs e)
        {
            InvokeButtonMaximizeClick();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            InvokeButtonCloseClick();
        }

        /// <summary>
        /// Dragging applies only in WinForms mode; in WPF mode these handlers return at once.
        /// </summary>
        private void TopGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!StiUXTheme.IsWinFormsMode)
            {
                return;
            }

            this.beginDragged = true;
            this.initMousePoint = e.GetPosition(this);
        }

        /// <summary>
        /// Moves the host form by the pointer's offset from the press point. The position is
        /// relative to this control, which moves with the form, so after each move the pointer
        /// again reads about the press point. Pressing at (100, 10) and moving to (130, 15) shifts
        /// the form by (30, 5), after which the same screen point reads (100, 10) again.
        /// </summary>
        private void TopGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (!StiUXTheme.IsWinFormsMode)
            {
                return;
            }

            if (beginDragged)
            {
                var point = e.GetPosition(this);
                var shiftX = point.X - initMousePoint.X;
                var shiftY = point.Y - initMousePoint.Y;

                var form = GetForm();
                if (form == null)
                {
                    return;
                }
                form.Location = new Drawing.Point((int)(form.Location.X + shiftX), (int)(form.Location.Y + shiftY));
            }
        }

        private void TopGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!StiUXTheme.IsWinFormsMode)
            {
                return;
            }

            this.beginDragged = false;
        }

        /// <summary>
        /// Leaving the grid ends the drag as releasing does, since moves outside the grid no longer
        /// reach TopGrid_MouseMove.
        /// </summary>
        private void TopGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!StiUXTheme.IsWinFormsMode)
            {
                return;
            }

            this.beginDragged = false;
        }

        /// <summary>
        /// Precondition: StiAccountSettings.CurrentAccount is set, since it is used here without a
        /// check.
        /// </summary>
        private void OnOpenReportCloudClick(object sender, RoutedEventArgs e)
        {
            var wnd = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudOpenWindow();

            // The cloud dialog is owned by the most recently opened WinForms form, if one is open.
            IntPtr activeFormHandle = Enumerable.Cast<Form>(System.Windows.Forms.Application.OpenForms).LastOrDefault()?.Handle ?? IntPtr.Zero;
            if (wnd.ShowDialog(activeFormHandle).GetValueOrDefault())
            {
                var report = wnd.Report as StiReport;

                if (!string.IsNullOrEmpty(wnd.ReportItemKey) && report != null)
                {
                    // The path uses the cloud\key\file form that InvokeCloudReportOpened parses
                    // into a recent entry; the report is stored through SetReport first, so Report
                    // is current when CloudReportOpened fires.
                    var path = $"cloud\\{wnd.ReportItemKey}\\{report.ReportFile}";

                    var args = new StiCreatedReportEventArgs { CloudReportKey = wnd.ReportItemKey };
                    SetReport(report, args);

                    InvokeCloudReportOpened(path);
                }
            }
        }
    }
}
