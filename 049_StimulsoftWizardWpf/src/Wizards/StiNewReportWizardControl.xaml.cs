/*
 * A WPF user control for starting a new report. It offers blank-wizard buttons, built-in report,
 * dashboard and form templates, pinned templates, reports read from a Reports folder beside the
 * assembly, and a search over store templates that loads more results as the user scrolls. Running
 * a wizard service, fetching a template's report or loading a store key through RunStoreReport
 * usually ends in SetReport, which stores the report and raises ReportCreated. Choosing a folder
 * file only sets ReportPath and raises ReportPathChanged. The Loaded handler builds the blank
 * buttons, tries the folder, builds the template panels only when the folder gave nothing, then
 * calls InitShow; the isLoadFromFolder flag it sets decides what the home page shows each time it
 * returns.
 */
#region Import
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Wizard.Wpf.Services;
using Stimulsoft.Wizard.Wpf.Services.Dashboard;
using Stimulsoft.Wizard.Wpf.Wizards.ReportStore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
#endregion

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiNewReportWizardControl : UserControl, IStiNewReportWizardControl
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor. When true, the type filter bar is shown and the checked
        /// filter button decides which templates are listed and which report type a search asks
        /// for.
        /// </summary>
        private bool isWinFormsMode = false;
        /// <summary>
        /// Passed unchanged to every wizard service run and every GetReportAsync call.
        /// </summary>
        private IStiReport baseReport = null;
        private object designer = null;
        /// <summary>
        /// Reports read from DefaultReportsFolder, bound to listInfoReports; rebuilt by
        /// LoadDefaultReportsAsync.
        /// </summary>
        private ObservableCollection<StiReportItem> itemsReports = new ObservableCollection<StiReportItem>();
        /// <summary>
        /// Search results bound to listFoundItemReports. Each new search replaces the whole
        /// collection, and the scroll handler appends later pages to it.
        /// </summary>
        private ObservableCollection<IStiStoreReportMetadata> foundItemReports = new ObservableCollection<IStiStoreReportMetadata>();
        /// <summary>
        /// Re-entry guard for ButtonFilter_Checked, so changes to the filter buttons' IsChecked
        /// made by code do not start a search or rebuild the templates.
        /// </summary>
        private bool lockButtonFilter = false;
        /// <summary>
        /// True when the Reports folder yielded at least one report. The home page then shows
        /// listInfoReports instead of the default templates and the filter bar.
        /// </summary>
        private bool isLoadFromFolder = false;
        /// <summary>
        /// Each pattern is searched on its own and the results are concatenated.
        /// </summary>
        private string[] reportFilesFilter = new[] { "*.mrt" };
        /// <summary>
        /// Held while the scroll handler fetches a page, so overlapping scroll events do not
        /// request the same page twice.
        /// </summary>
        private bool lockFindObj = false;
        /// <summary>
        /// Paging offset for FindOnlineAsync. It is reset to 0 by UpdateFindItemReports and
        /// advances by findCount per page: 0, 50, 100 and so on.
        /// </summary>
        private int startFindIndex = 0;
        private int findCount = 50;
        #endregion

        /// <summary>
        /// The "Reports" subfolder of the directory that holds the executing assembly's file.
        /// </summary>
        public string DefaultReportsFolder => Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Reports");

        #region Methods
        /// <summary>
        /// Reads report info from every matching file in DefaultReportsFolder, five files at a time
        /// on background tasks, and fills itemsReports. Returns true only if at least one item was
        /// added; a missing folder returns false.
        /// </summary>
        private async Task<bool> LoadDefaultReportsAsync()
        {
            // DataContext is detached while itemsReports is cleared and refilled, and reattached
            // on every exit path below.
            DataContext = null;
            itemsReports.Clear();

            DirectoryInfo dir = new DirectoryInfo(this.DefaultReportsFolder);
            if (!dir.Exists)
            {
                DataContext = this;
                return false;
            }

            try
            {
                GetReportDirectories(dir);

                // Only the folder's top level is searched, since GetFiles is called without a
                // recursive option.
                var files = reportFilesFilter.SelectMany(x => dir.GetFiles(x)).ToArray();

                if (files.Length > 0)
                {
                    // Parsing runs in batches of five. For 12 files, two full batches of 5 are
                    // awaited inside the loop and the remaining 2 are handled after it, so no more
                    // than five files are parsed at once.
                    var tasks = new List<Task<Info.StiReportInfo>>();
                    foreach (var fileInfo in files)
                    {
                        // GetReportInfoTask receives the file's full path as the task state and
                        // runs on the thread pool.
                        tasks.Add(Task<Info.StiReportInfo>.Factory.StartNew(StiReportInfoHelper.GetReportInfoTask, fileInfo.FullName));

                        if (tasks.Count == 5)
                        {
                            // Awaiting resumes on the UI thread, which is why the results can be
                            // added straight to the bound collection.
                            await Task.WhenAll(tasks);
                            foreach (var task in tasks)
                            {
                                itemsReports.Add(new StiReportItem(task.Result, false));
                            }
                            tasks.Clear();
                        }
                    }

                    // Flushes the last, partial batch that the five-item check inside the loop did
                    // not reach.
                    if (tasks.Count > 0)
                    {
                        await Task.WhenAll(tasks);
                        foreach (var task in tasks)
                        {
                            itemsReports.Add(new StiReportItem(task.Result, false));
                        }
                        tasks.Clear();
                    }
                }
            }
            catch
            {

            }

            // ItemsSource is cleared before Items.Clear because WPF does not allow Items to be
            // changed while ItemsSource is set; the list is then rebound to the refilled
            // collection.
            DataContext = this;
            listInfoReports.ItemsSource = null;
            listInfoReports.Items.Clear();
            listInfoReports.ItemsSource = itemsReports;

            return itemsReports.Count > 0;
        }

        /// <summary>
        /// Returns the subdirectories whose names do not start with ".stimulsoft"
        /// (case-insensitive), or null when dir is null.
        /// </summary>
        internal static DirectoryInfo[] GetReportDirectories(DirectoryInfo dir)
        {
            if (dir == null)
                return null;

            return dir.GetDirectories()
                .Where(d => !d.Name.StartsWithInvariantIgnoreCase(".stimulsoft"))
                .ToArray();
        }
        #endregion

        #region Events
        public event StiCreatedReportEventHandler ReportCreated;
        private void InvokeReportCreated(StiCreatedReportEventArgs args)
        {
            this.ReportCreated?.Invoke(this, args);
        }

        public event EventHandler ReportPathChanged;
        private void InvokeReportPathChanged()
        {
            // The current reportPath string is passed as the event sender, with a new, empty
            // StiCreatedReportEventArgs.
            this.ReportPathChanged?.Invoke(reportPath, new StiCreatedReportEventArgs());
        }
        #endregion

        /// <summary>
        /// Loads the report for a store key and hands it to SetReport. Offline metadata for the key
        /// is tried first; otherwise the report is downloaded through the current account's report
        /// commands service. An empty key, an empty download or no report leaves Report unchanged
        /// and raises no event. There is no catch, so exceptions reach the caller after the
        /// progress indicator is turned off.
        /// </summary>
        public async Task RunStoreReport(string storeReportKey)
        {
            this.progress.IsActive = true;

            try
            {
                StiReport report = null;

                if (!string.IsNullOrEmpty(storeReportKey))
                {
                    var offlineReportMetadata = StiStoreReportFinder.FindOfflineByKeyAsync(storeReportKey);
                    if (offlineReportMetadata != null)
                    {
                        report = await offlineReportMetadata.GetReportAsync(this.Dispatcher, this.designer, this.IntPtr, this.baseReport);
                    }
                    else
                    {
                        // Each null-conditional step means a missing account, creator or service
                        // gives a null task, which the next line turns into null bytes instead of
                        // an exception.
                        var downloadTask = StiAccountSettings.CurrentAccount?.AccountCreater?.GetReportCommandsService()?.DownloadAsync(storeReportKey);
                        var reportBytes = downloadTask != null ? await downloadTask : null;
                        if (reportBytes != null && reportBytes.Length > 0)
                        {
                            report = new StiReport();
                            report.Load(reportBytes);
                        }
                    }
                }

                if (report != null)
                {
                    var args = new StiCreatedReportEventArgs()
                    {
                        StoreReportKey = storeReportKey,
                        Report = report
                    };
                    SetReport(report, args);
                }
            }
            finally
            {
                // Runs on success and on exception, so the progress indicator never stays active.
                this.progress.IsActive = false;
            }
        }

        #region IStiStoreReportPreview
        /// <summary>
        /// Window handle passed along to the login check, wizard services, GetReportAsync and the
        /// form designer launcher.
        /// </summary>
        public IntPtr IntPtr { get; set; }

        /// <summary>
        /// The WinForms window that owns the page when a WinForms designer shows it.
        /// </summary>
        public System.Windows.Forms.Form FormOwner { get; set; }

        /// <summary>
        /// Gets a report instance of type StiReport.
        /// </summary>
        public StiReport Report => report;

        /// <summary>
        /// Written only by SetReport; exposed read-only through Report.
        /// </summary>
        private StiReport report = null;

        /// <summary>
        /// The field is assigned before the event is raised, so ReportCreated handlers can already
        /// read Report.
        /// </summary>
        private void SetReport(StiReport report, StiCreatedReportEventArgs e)
        {
            this.report = report;
            this.InvokeReportCreated(e);
        }

        public string ReportPath
        {
            get
            {
                return reportPath;
            }
            // Raises ReportPathChanged on every assignment, even when the value does not change.
            set
            {
                reportPath = value;
                InvokeReportPathChanged();
            }
        }
        private string reportPath = string.Empty;
        #endregion

        #region IStiNewReportWizardControl
        public bool IsCreatedReportFromDataWizard { get; set; }
        public bool IsBlankReport { get; set; }
        #endregion

        /// <summary>
        /// StiUXTheme.IsWinFormsMode is a static setting and is assigned before the theme is
        /// initialized. BuildStatePanel uses named XAML elements, so it must run after
        /// InitializeComponent has created them.
        /// </summary>
        public StiNewReportWizardControl(bool isWinFormsMode, object designer, IStiReport baseReport)
        {
            this.isWinFormsMode = isWinFormsMode;
            this.baseReport = baseReport;
            this.designer = designer;
            StiUXTheme.IsWinFormsMode = isWinFormsMode;

            StiWpfV3ThemeHelper.InitTheme(this);

            this.InitializeComponent();

            BuildStatePanel();
        }

        private void BuildStatePanel()
        {
            // The back button's icon is set from path markup parsed into a Geometry.
            this.buttonBack.Vector = Geometry.Parse("M14,4 L14,6 L4,6 L6,9 L4,9 L1,5 L4,1 L6,1 L4,4Z");

            if (isWinFormsMode)
            {
                // Checking All at startup is wrapped in the lock so ButtonFilter_Checked ignores
                // it.
                lockButtonFilter = true;
                this.buttonAll.IsChecked = true;
                lockButtonFilter = false;

                this.stackPanelFilter.Visibility = Visibility.Visible;
                // The Forms filter is offered only when a designer form is available.
                this.buttonForms.Visibility = StiDesignerExister.IsDesignerFormExist() ? Visibility.Visible : Visibility.Collapsed; 
            }
            else
            {
                this.stackPanelFilter.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True only in WinForms mode with a designer form available.
        /// </summary>
        public bool IsFilteredMode => isWinFormsMode && StiDesignerExister.IsDesignerFormExist();

        /// <summary>
        /// Builds a new list of built-in template metadata on each call. In a form configuration
        /// without Designer.exe in the current directory, only the default forms are returned.
        /// Otherwise, in WinForms mode the checked filter button chooses: All gives reports,
        /// dashboards and, if a designer form exists, forms; any other button gives just its own
        /// category; no checked button gives an empty list. Outside WinForms mode only the reports
        /// are returned.
        /// </summary>
        private List<StiOfflineStoreReportMetadata> GetDefaultReportsMetadata()
        {
            var metadataItems = new List<StiOfflineStoreReportMetadata>();

            #region Reports
            // The first entry has no ReportResource and allows only the Run action, unlike the
            // invoice and order templates, which allow all actions.
            StiOfflineStoreReportMetadata[] defaultReports = new[]
            {
                new StiOfflineStoreReportMetadata("MasterDetailReport")
                {
                    WizardService = new StiMasterDetailReportWizardService(),
                    Tags = new List<string> { "master", "detail" },
                    Actions = StiStoreReportActions.Run,
                    Name = "Wizard"
                },
                new StiOfflineStoreReportMetadata("Invoice")
                {
                    Name = "Invoice",
                    WizardService = new StiInvoicesReportWizardService { FilterReport = "Invoice" },
                    ReportResource = "Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.Invoice.mrt",
                    Tags = new List<string> { "invoice", "sales", "plain", "billing statement", "business", "recurring" },
                    Actions = StiStoreReportActions.All
                },
                new StiOfflineStoreReportMetadata("BusinessInvoice")
                {
                    Name = "Business Invoice",
                    WizardService = new StiInvoicesReportWizardService { FilterReport = "BusinessInvoice" },
                    ReportResource = "Stimulsoft.Wizard.Wpf.Wizards.Reports.Invoice.BusinessInvoice.mrt",
                    Tags = new List<string> { "invoice", "sales", "plain", "billing statement", "business", "recurring" },
                    Actions = StiStoreReportActions.All
                },
                new StiOfflineStoreReportMetadata("Order")
                {
                    WizardService = new StiOrdersReportWizardService { FilterReport = "Order" },
                    ReportResource = "Stimulsoft.Wizard.Wpf.Wizards.Reports.Order.Order.mrt",
                    Tags = new List<string> { "order", "purchase" },
                    Actions = StiStoreReportActions.All
                },
                new StiOfflineStoreReportMetadata("PurchaseOrder")
                {
                    Name = "Purchase Order",
                    WizardService = new StiOrdersReportWizardService { FilterReport = "PurchaseOrder" },
                    ReportResource = "Stimulsoft.Wizard.Wpf.Wizards.Reports.Order.PurchaseOrder.mrt",
                    Tags = new List<string> { "order", "purchase", "Purchase" },
                    Actions = StiStoreReportActions.All
                }
            };
            #endregion

            #region Dashboards
            // Dashboard templates allow only the Download action.
            StiOfflineStoreReportMetadata[] defaultDashboards = new[]
            {
                new StiOfflineStoreReportMetadata("TicketsStatisticsDashboard")
                {
                    WizardService = new StiTicketsStatisticsDashboardWizardService(),
                    ReportResource = "Stimulsoft.Wizard.Wpf.Reports.TicketsStatistics.mrt",
                    Tags = new List<string> { "tickets", "ticket" },
                    Actions = StiStoreReportActions.Download
                },
                new StiOfflineStoreReportMetadata("WebsiteAnalyticsDashboard")
                {
                    WizardService = new StiWebsiteAnalyticsDashboardWizardService(),
                    ReportResource = "Stimulsoft.Wizard.Wpf.Reports.WebsiteAnalytics.mrt",
                    Tags = new List<string> { "website", "analytics", "site", "www" },
                    Actions = StiStoreReportActions.Download
                },
                new StiOfflineStoreReportMetadata("TrafficAnalyticsDashboard")
                {
                    WizardService = new StiTrafficAnalyticsDashboardWizardService(),
                    ReportResource = "Stimulsoft.Wizard.Wpf.Reports.TrafficAnalytics.mrt",
                    Tags = new List<string> { "traffic" },
                    Actions = StiStoreReportActions.Download
                },
                new StiOfflineStoreReportMetadata("VehicleProductionDashboard")
                {
                    WizardService = new StiVehicleProductionDashboardWizardService(),
                    ReportResource = "Stimulsoft.Wizard.Wpf.Reports.VehicleProduction.mrt",
                    Tags = new List<string> { "vehicle", "country" },
                    Actions = StiStoreReportActions.Download
                },
                new StiOfflineStoreReportMetadata("SalesOverviewDashboard")
                {
                    WizardService = new StiSalesOverviewDashboardWizardService(),
                    ReportResource = "Stimulsoft.Wizard.Wpf.Reports.SalesOverview.mrt",
                    Tags = new List<string> { "sale", "sales", "selling" },
                    Actions = StiStoreReportActions.Download
                }
            };
            #endregion

            #region Forms
            // Default form metadata comes from StiOfflineStore rather than being declared here.
            var defaultForms = StiOfflineStore.GetDefaultFormsMetadata();
            #endregion

            #region Adds default reports to registered back list
            // When the configuration is for forms and Designer.exe sits in the current directory,
            // the choice below matches the non-form branch further down. Without Designer.exe,
            // only forms are added.
            if (StiOptions.Configuration.IsForm)
            {
                if (File.Exists(Path.Combine(Environment.CurrentDirectory, "Designer.exe")))
                {
                    if (isWinFormsMode)
                    {
                        // IsChecked is a nullable bool, so the comparison with true treats null as
                        // unchecked.
                        if (this.buttonAll.IsChecked == true)
                        {
                            metadataItems.AddRange(defaultReports);
                            metadataItems.AddRange(defaultDashboards);
                            if (StiDesignerExister.IsDesignerFormExist()) metadataItems.AddRange(defaultForms);
                        }
                        else if (this.buttonReports.IsChecked == true)
                        {
                            metadataItems.AddRange(defaultReports);
                        }
                        else if (this.buttonDashboards.IsChecked == true)
                        {
                            metadataItems.AddRange(defaultDashboards);
                        }
                        else if (this.buttonForms.IsChecked == true)
                        {
                            metadataItems.AddRange(defaultForms);
                        }
                    }
                    else
                    {
                        metadataItems.AddRange(defaultReports);

                        if (isWinFormsMode)
                            metadataItems.AddRange(defaultReports);
                    }
                }
                else
                {
                    metadataItems.AddRange(defaultForms);
                }
            }
            else
            {
                if (isWinFormsMode)
                {
                    if (this.buttonAll.IsChecked == true)
                    {
                        metadataItems.AddRange(defaultReports);
                        metadataItems.AddRange(defaultDashboards);
                        if (StiDesignerExister.IsDesignerFormExist()) metadataItems.AddRange(defaultForms);
                    }
                    else if (this.buttonReports.IsChecked == true)
                    {
                        metadataItems.AddRange(defaultReports);
                    }
                    else if (this.buttonDashboards.IsChecked == true)
                    {
                        metadataItems.AddRange(defaultDashboards);
                    }
                    else if (this.buttonForms.IsChecked == true)
                    {
                        metadataItems.AddRange(defaultForms);
                    }
                }
                else
                {
                    metadataItems.AddRange(defaultReports);

                    if (isWinFormsMode)
                        metadataItems.AddRange(defaultReports);
                }
            }
            #endregion

            return metadataItems;
        }

        /// <summary>
        /// Moves focus to the search box 300 ms later on the dispatcher instead of at once. The
        /// timer stops itself on its first tick, so focus is set only once.
        /// </summary>
        private void SetFocusOnFindText()
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
            timer.Tick += (a, c) =>
            {
                timer.Stop();
                this.textBoxFind.Focus();
            };
            timer.Start();
        }

        #region FastPinnedReport
        /// <summary>
        /// Adds a pinned button to the blank panel and stores the key with the pinned-report
        /// service.
        /// </summary>
        private void AddReportMetadataPinned(StiOfflineStoreReportMetadata metadata)
        {
            this.AddButtonReportMetadataPinned(metadata);
            StiReportMetadataPinnedService.Add(metadata.Key);
        }

        /// <summary>
        /// Finds the first button in wrapPanelBlank whose Tag is offline metadata with this key,
        /// fades it out, and removes both the button and the saved key only when the fade
        /// completes. If no button matches, the saved key is left as it is.
        /// </summary>
        private void RemoveReportMetadataPinned(string id)
        {
            foreach (var child in this.wrapPanelBlank.Children)
            {
                var button = child as RibbonPinButton2016;
                if (!(button?.Tag is StiOfflineStoreReportMetadata metadata && metadata.Key.Equals(id)))
                    continue;

                // Fade-out starts after 0.05 s and lasts 0.2 s.
                var doubleAnimation = new DoubleAnimation
                {
                    From = 1,
                    To = 0,
                    EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn },
                    BeginTime = TimeSpan.FromSeconds(.05),
                    Duration = new Duration(TimeSpan.FromSeconds(.2))
                };
                doubleAnimation.Completed += (a, c) =>
                {
                    this.wrapPanelBlank.Children.Remove(button);
                    StiReportMetadataPinnedService.Remove(id);
                };
                button.BeginAnimation(OpacityProperty, doubleAnimation);
                // Only the first matching button is removed.
                break;
            }
        }
        #endregion

        /// <summary>
        /// Sets the localized texts and, in a form configuration, the visibility and checked state
        /// of the filter buttons. It then rebuilds the suggested searches and schedules focus on
        /// the search box. This_Loaded calls it after the panels have been built.
        /// </summary>
        public void InitShow()
        {
            #region Localize
            this.buttonBack.Content = StiLocalization.Get("Report", "Office2010Back");
            this.textBlockFindEmpty.Text = StiLocalization.Get("Cloud", "WeDidntFindAnything");
            // A colon and a space are appended so the suggested links follow the label.
            this.textBlockSuggestedSearches.Text = StiLocalization.Get("MainMenu", "menuHelpSamples") + @": ";
            this.textBoxFind.Watermark = StiLocalization.Get("Cloud", "SearchForOnlineTemplates");

            this.buttonAll.Content = StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll");
            this.buttonReports.Content = StiLocalization.Get("Cloud", "TextReports");
            this.buttonDashboards.Content = StiLocalization.Get("Permissions", "ItemDashboards");
            this.buttonForms.Content = StiLocalization.Get("Permissions", "ItemForms");

            if (StiOptions.Configuration.IsForm)
            {
                if (File.Exists(Path.Combine(Environment.CurrentDirectory, "Designer.exe")))
                {
                    this.buttonAll.Visibility = Visibility.Visible;
                    this.buttonReports.Visibility = Visibility.Visible;
                    this.buttonDashboards.Visibility = Visibility.Visible;
                    this.buttonForms.Visibility = Visibility.Visible;
                }
                else
                {
                    this.buttonAll.Visibility = Visibility.Collapsed;
                    this.buttonReports.Visibility = Visibility.Collapsed;
                    this.buttonDashboards.Visibility = Visibility.Collapsed;
                    this.buttonForms.Visibility = Visibility.Visible;
                }

                // All four buttons are unchecked first so that Forms ends up as the only checked
                // filter.
                this.buttonAll.IsChecked = false;
                this.buttonReports.IsChecked = false;
                this.buttonDashboards.IsChecked = false;
                this.buttonForms.IsChecked = false;
                this.buttonForms.IsChecked = true;
            }

            // Refreshes the text of wizard buttons that already exist in the blank panel.
            this.LocalizeBlanks();
            #endregion

            this.BuildSuggestedSearches();
            this.SetFocusOnFindText();
        }

        /// <summary>
        /// Unlike the other wizard buttons, this one is made fully visible at once instead of
        /// fading in.
        /// </summary>
        private void BuildDefaultReportWizard()
        {
            var defaultWizardButton = GetWizardButton(new StiBlankReportWizardService());
            defaultWizardButton.Opacity = 1;
            defaultWizardButton.MouseDown += ReportTemplateButton_Click;
            this.wrapPanelBlank.Children.Add(defaultWizardButton);
        }

        private void BuildDefaultFormWizard()
        {
            var defaultWizardButton = GetWizardButton(new StiBlankFormWizardService());
            defaultWizardButton.Opacity = 1;
            defaultWizardButton.MouseDown += ReportTemplateButton_Click;
            this.wrapPanelBlank.Children.Add(defaultWizardButton);
        }

        /// <summary>
        /// Creates a button whose Tag holds the wizard service; ReportTemplateButton_Click reads
        /// the service back from the Tag. The button starts fully transparent, so the caller must
        /// set Opacity or animate it.
        /// </summary>
        private RibbonPinButton2016 GetWizardButton(StiWizardService service)
        {
            return new RibbonPinButton2016
            {
                Text = service.ServiceName,
                Icon = (Image)service.GetWpfImage(),
                Tag = service,
                UsePin = false,
                Opacity = 0
            };
        }

        /// <summary>
        /// Only buttons whose Tag is a wizard service are renamed; pinned template buttons, which
        /// carry metadata, keep their text.
        /// </summary>
        private void LocalizeBlanks()
        {
            foreach (var child in this.wrapPanelBlank.Children)
            {
                if (!(child is RibbonPinButton2016 button))
                    continue;

                var service = button.Tag as StiWizardService;
                if (service != null)
                    button.Text = service.ServiceName;
            }
        }

        /// <summary>
        /// Rebuilds the blank panel in this order: the blank report button when the ribbon option
        /// allows it, then the blank dashboard (WinForms mode only), blank form and data wizard
        /// buttons, then one button for each pinned template. In a form configuration without
        /// Designer.exe, only the blank form button is added.
        /// </summary>
        private async Task BuildBlanks()
        {
            this.wrapPanelBlank.Children.Clear();

            if (StiOptions.Configuration.IsForm && !File.Exists(Path.Combine(Environment.CurrentDirectory, "Designer.exe")))
            {
                BuildDefaultFormWizard();
                return;
            }

            if (StiOptions.Designer.Ribbon.ShowMainMenuReportNew)
            {
                BuildDefaultReportWizard();
            }

            // Yields briefly so the dispatcher can process pending work, such as rendering the
            // first button, before the rest are created.
            await Task.Delay(1);


            var services = new List<StiWizardService>();

            if (isWinFormsMode && StiOptions.Designer.Ribbon.ShowMainMenuDashboardNew)
            {
                services.Add(new StiBlankDashboardWizardService());
            }
            // The blank form wizard is offered in a form configuration or whenever a designer form
            // exists.
            if (StiOptions.Configuration.IsForm || StiDesignerExister.IsDesignerFormExist())
            {
                services.Add(new StiBlankFormWizardService());
            }

            if (!StiOptions.Configuration.IsForm)
            {
                services.Add(new StiDataWizardService());
            }

            // The delay index keeps counting into the pinned buttons, so they fade in after the
            // wizard buttons. The blank report button added above is not counted, because it is
            // already visible.
            int startDelayWizard = 0;
            foreach (var wizard in services)
            {
                var storeService = GetWizardButton(wizard);
                SetShowAnimation(storeService, startDelayWizard);

                storeService.MouseDown += this.ReportTemplateButton_Click;
                this.wrapPanelBlank.Children.Add(storeService);

                startDelayWizard++;
            }


            // Reloads the saved pinned keys. Each key is matched to the first store metadata with
            // the same key; keys without a match are skipped, and the saved order is kept.
            StiReportMetadataPinnedService.Load();

            var pinnedMetadataReports = new List<StiOfflineStoreReportMetadata>();
            foreach (var metadataReport in StiReportMetadataPinnedService.ReportMetadataPinnnedIdList)
            {
                var reportMetadatas = StiStoreReportFinder.MetadataReports
                    .Where(x => x.Key != null && x.Key.Equals(metadataReport))
                    .ToArray();

                if (reportMetadatas.Length > 0)
                    pinnedMetadataReports.Add(reportMetadatas[0]);
            }

            foreach (var metadata in pinnedMetadataReports)
            {
                this.AddButtonReportMetadataPinned(metadata, startDelayWizard);
                startDelayWizard++;
            }
        }

        /// <summary>
        /// Pinned buttons in the blank panel use ButtonPinnedReport_PinClick, which can only unpin,
        /// and open their template through ButtonStoreReport_Click. With the default index of 0, a
        /// newly pinned button fades in after 0.05 s.
        /// </summary>
        private void AddButtonReportMetadataPinned(StiOfflineStoreReportMetadata reportMetadata, int index = 0)
        {
            var image = reportMetadata.GetImage();
            var bottonReportPinned = new RibbonPinButton2016
            {
                Text = reportMetadata.Name,
                Icon = image,
                TypeText = $"{reportMetadata.ReportType}: ",
                Tag = reportMetadata,
                IsPinned = true,
                Opacity = 0
            };
            bottonReportPinned.PinClick += this.ButtonPinnedReport_PinClick;
            bottonReportPinned.MouseDown += this.ButtonStoreReport_Click;
            SetShowAnimation(bottonReportPinned, index);

            this.wrapPanelBlank.Children.Add(bottonReportPinned);
        }


        /// <summary>
        /// Rebuilds the default template panel from GetDefaultReportsMetadata, so the current
        /// filter button applies. Each button's pin state comes from the saved pinned keys, and its
        /// pin toggle goes to ButtonStoreReport_PinClick.
        /// </summary>
        private async Task BuildDefaults()
        {
            this.wrapPanelDefault.Children.Clear();

            var reports = this.GetDefaultReportsMetadata();
            await Task.Delay(10);

            int startDelayDefaults = 0;
            foreach (var report in reports)
            {
                var storeReport = new RibbonPinButton2016
                {
                    Text = report.Name,
                    Icon = report.GetImage(),
                    TypeText = $"{report.ReportType}: ",
                    Tag = report,
                    IsPinned = StiReportMetadataPinnedService.ReportMetadataPinnnedIdList.Contains(report.Key),
                    Opacity = 0
                };
                SetShowAnimation(storeReport, startDelayDefaults);
                storeReport.PinClick += this.ButtonStoreReport_PinClick;
                storeReport.MouseDown += this.ButtonStoreReport_Click;
                this.wrapPanelDefault.Children.Add(storeReport);

                startDelayDefaults++;
            }
        }

        /// <summary>
        /// Clears the pin mark on the default-panel button whose Tag is this exact metadata
        /// instance; buttons are compared by reference, not by key. The cast relies on
        /// BuildDefaults adding only RibbonPinButton2016 children.
        /// </summary>
        private void UnpinReportFromRootList(StiOfflineStoreReportMetadata metadata)
        {
            for (int i = 0; i < this.wrapPanelDefault.Children.Count; i++)
            {
                var report = (RibbonPinButton2016)this.wrapPanelDefault.Children[i];
                if (report.Tag != metadata)
                    continue;

                report.IsPinned = false;
                // Refreshes the pin image after IsPinned is changed in code.
                report.CheckImagePin();

                break;
            }
        }

        /// <summary>
        /// Fills the suggested-search links with a fixed word list chosen by StiLocaleHelper.IsRu.
        /// Clicking a link copies its text into the search box and runs the search.
        /// </summary>
        private void BuildSuggestedSearches()
        {
            List<string> SearchesList;
            if (!Helpers.StiLocaleHelper.IsRu)
            {
                SearchesList = new List<string>();
                SearchesList.Add("Invoice");
                SearchesList.Add("Order");
                SearchesList.Add("Analytics");
                SearchesList.Add("Chart");
                SearchesList.Add("Business");
            }
            else
            {
                SearchesList = new List<string>();
                SearchesList.Add("Шаблон");
                SearchesList.Add("Аналитика");
                SearchesList.Add("Бланк");
                SearchesList.Add("Диаграмма");
                SearchesList.Add("Бизнес");
            }

            this.stackPanelSuggestedSearchesItems.Children.Clear();
            foreach (var search in SearchesList)
            {
                var buttonSuggestedSearch = new StiLinkButton2 { Margin = new Thickness(6, 0, 6, 0), Content = search };
                buttonSuggestedSearch.Click += LinkButtonSuggestedSearch_Click;
                this.stackPanelSuggestedSearchesItems.Children.Add(buttonSuggestedSearch);
            }
        }

        /// <summary>
        /// Fades the element from transparent to opaque over 0.1 s, with the start staggered by
        /// index. For index 3, the fade begins at 0.05 + 0.05 × 3 = 0.2 s and ends at 0.3 s.
        /// </summary>
        private void SetShowAnimation(UIElement element, int index)
        {
            var doubleAnimation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn },
                BeginTime = TimeSpan.FromSeconds(.05 + .05 * index),
                Duration = new Duration(TimeSpan.FromSeconds(0.1))
            };
            element.BeginAnimation(OpacityProperty, doubleAnimation);
        }

        /// <summary>
        /// Switches to the results view: hides the home panels, the folder list and the
        /// empty-result text, shows the results and the back button, and collapses the first grid
        /// row to zero height. The filter bar is made visible here whatever the mode.
        /// </summary>
        private void ShowFindPage()
        {
            this.textBlockFindEmpty.Visibility = Visibility.Collapsed;
            this.scrollViewerBlank.Visibility = Visibility.Collapsed;
            this.scrollViewerDefault.Visibility = Visibility.Collapsed;
            this.stackPanelSuggestedSearches.Visibility = Visibility.Collapsed;
            this.separator.Visibility = Visibility.Collapsed;

            this.scrollViewerFind.Visibility = Visibility.Visible;
            this.buttonBack.Visibility = Visibility.Visible;

            this.listInfoReports.Visibility = Visibility.Collapsed;

            this.stackPanelFilter.Visibility = Visibility.Visible;

            this.rowFirstRoot.Height = new GridLength(0);
        }

        /// <summary>
        /// Returns to the home view. The blank panel is rebuilt so it reflects pins changed in the
        /// meantime, the first row is restored to 255, and the folder list or template panels are
        /// shown according to isLoadFromFolder. Passing an empty list clears the results and resets
        /// paging.
        /// </summary>
        private async Task ShowHomePage()
        {
            await this.BuildBlanks();
            await Task.Delay(1);

            this.scrollViewerBlank.Visibility = Visibility.Visible;
            this.scrollViewerDefault.Visibility = !this.isLoadFromFolder ? Visibility.Visible : Visibility.Collapsed;
            this.stackPanelSuggestedSearches.Visibility = Visibility.Visible;
            this.separator.Visibility = Visibility.Visible;

            this.scrollViewerFind.Visibility = Visibility.Collapsed;
            this.textBlockFindEmpty.Visibility = Visibility.Collapsed;
            this.buttonBack.Visibility = Visibility.Collapsed;


            this.rowFirstRoot.Height = new GridLength(255);

            this.listInfoReports.Visibility = this.isLoadFromFolder ? Visibility.Visible : Visibility.Collapsed;

            this.stackPanelFilter.Visibility = !this.isLoadFromFolder ? Visibility.Visible : Visibility.Collapsed;

            this.UpdateFindItemReports(new List<IStiStoreReportMetadata>());
        }

        /// <summary>
        /// Outside WinForms mode this always returns Report. Otherwise the checks run in the order
        /// Dashboards, Forms, Reports, and null is returned when only All is checked or none is.
        /// </summary>
        public StiDesignerWizardReportType? GetReportType()
        {
            if (!isWinFormsMode)
                return StiDesignerWizardReportType.Report;

            if (this.buttonDashboards.IsChecked == true)
                return StiDesignerWizardReportType.Dashboard;

            if (this.buttonForms.IsChecked == true)
                return StiDesignerWizardReportType.Form;

            if (this.buttonReports.IsChecked == true)
                return StiDesignerWizardReportType.Report;

            return null;
        }

        /// <summary>
        /// Runs a search for the text in the search box and shows the results page; an empty box
        /// does nothing. The search runs only when the account checker reports a login. A session
        /// notice from the server leads either to a retry or back to the home page; any other
        /// server error is shown in the empty-result text block.
        /// </summary>
        private async void InvokeFindAsync()
        {
            var textFind = this.textBoxFind.Text;
            if (string.IsNullOrEmpty(textFind))
                return;

            this.ShowFindPage();
            this.progress.IsActive = true;

            try
            {
                var isLogin = StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(IntPtr);
                if (isLogin)
                {
                    // The query is lower-cased and filtered by the report type of the checked
                    // filter button.
                    var reports = await StiStoreReportFinder.FindAsync(textFind.ToLower(), GetReportType());
                    // Form templates are dropped from the results when no designer form is
                    // available.
                    if (!StiDesignerExister.IsDesignerFormExist())
                    {
                        reports = reports.Where(x => x.ReportType != StiDesignerWizardReportType.Form).ToList();
                    }

                    this.UpdateFindItemReports(reports);

                    this.textBlockFindEmpty.Visibility = reports.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            catch (StiServerException err)
            {
                // For a session notice, the search is re-run if the checker then reports a login;
                // otherwise the control returns to the home page.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(err.Notice))
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(IntPtr))
                    {
                        this.InvokeFindAsync();
                    }
                    else
                    {
                        this.ButtonBack_Click(null, null);
                    }
                }
                else
                {
                    this.listFoundItemReports.ItemsSource = null;
                    this.listFoundItemReports.Items.Clear();
                    this.textBlockFindEmpty.Visibility = Visibility.Visible;
                    this.textBlockFindEmpty.Text = err.Message;
                }
            }
            finally
            {
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Every new result set resets the paging offset to 0 and releases the scroll lock, so
        /// paging starts again from the first page.
        /// </summary>
        private void UpdateFindItemReports(List<IStiStoreReportMetadata> reports)
        {
            this.startFindIndex = 0;
            this.lockFindObj = false;

            this.foundItemReports = new ObservableCollection<IStiStoreReportMetadata>(reports);
            this.listFoundItemReports.ItemsSource = null;
            this.listFoundItemReports.Items.Clear();
            this.listFoundItemReports.ItemsSource = this.foundItemReports;
        }

        #region Handlers
        /// <summary>
        /// The handler unsubscribes itself, so this setup runs once even though Loaded is raised
        /// again each time the control re-enters the visual tree. Blank buttons come first, then
        /// the folder scan, whose result decides between the folder list and the default templates,
        /// and then InitShow.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            await this.BuildBlanks();
            await Task.Delay(1);

            this.isLoadFromFolder = await this.LoadDefaultReportsAsync();

            // When the folder gave reports, the default templates are never built here.
            listInfoReports.Visibility = this.isLoadFromFolder ? Visibility.Visible : Visibility.Collapsed;

            this.stackPanelFilter.Visibility = !this.isLoadFromFolder ? Visibility.Visible : Visibility.Collapsed;

            if (!this.isLoadFromFolder)
                await this.BuildDefaults();

            this.InitShow();
        }

        /// <summary>
        /// Selecting a folder report sets ReportPath only if its file still exists. The selection
        /// is then cleared, so the same item can be chosen again; the SelectionChanged raised by
        /// the clearing finds no item and does nothing.
        /// </summary>
        private void ListInfoReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listInfoReports.SelectedItem is StiReportItem report)
            {
                FileInfo fi = new FileInfo(report.Path);
                if (fi.Exists)
                {
                    this.ReportPath = fi.FullName;
                }
            }

            listInfoReports.SelectedItem = null;
        }

        /// <summary>
        /// Loads the report for the selected search result and passes it to SetReport. Outside
        /// WinForms mode, a report that contains a dashboard shows a message instead and raises no
        /// event. A StiDashboardNotSupportedException opens its own window, and other exceptions
        /// are ignored. The selection is always cleared afterwards.
        /// </summary>
        private async void ListFoundItemReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listFoundItemReports.SelectedItem is IStiStoreReportMetadata reportMetadata)
            {
                this.progress.IsActive = true;

                try
                {
                    var report = await reportMetadata.GetReportAsync(this.Dispatcher, this.designer, this.IntPtr, this.baseReport);
                    if (!isWinFormsMode && report != null && report.ContainsDashboard)
                    {
                        // The progress indicator is turned off before the modal message box opens;
                        // the finally block then sets it to false again.
                        this.progress.IsActive = false;
                        StiMessageBox.Show(StiWindowHelper.FindWindow(this), StiLocalization.Get("Dashboard", "DashboardsNotSupportedIntheWPFDesigner"), StiLocalization.Get("FormDesigner", "title"), MessageBoxButton.OK);
                        return;
                    }

                    var args = new StiCreatedReportEventArgs()
                    {
                        StoreReportKey = reportMetadata.Key,
                        Report = report
                    };
                    this.SetReport(report, args);
                }
                catch (StiDashboardNotSupportedException)
                {
                    StiDashboardNotSupportedWindow.Run(this);
                }
                catch { }
                finally
                {
                    this.progress.IsActive = false;
                }
            }

            listFoundItemReports.SelectedItem = null;
        }

        private void TextBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking the Return key as handled stops it from being processed further once the
                // search starts.
                e.Handled = true;
                this.InvokeFindAsync();
            }
        }

        private void TextBoxFind_Find(object sender, EventArgs e)
        {
            this.InvokeFindAsync();
        }

        /// <summary>
        /// The search text is cleared only after the home page has been rebuilt.
        /// </summary>
        private async void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            await this.ShowHomePage();
            this.textBoxFind.Text = string.Empty;
        }

        /// <summary>
        /// Runs the wizard service stored in the clicked button's Tag. A null result or one that is
        /// not a StiReport does nothing. A report with a form, outside a form configuration, opens
        /// the separate form designer instead of raising ReportCreated. Otherwise the event
        /// arguments record which blank or data wizard produced the report. Any exception is shown
        /// through StiWpfExceptionProvider.
        /// </summary>
        private void ReportTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var service = (StiWizardService)((FrameworkElement)sender).Tag;
            try
            {
                var report = service.Run(this.designer, this.IntPtr, this.baseReport) as StiReport;
                if (report == null) return;

                // An empty author is filled with the current user's friendly name when the
                // designer option asks for it.
                if (string.IsNullOrEmpty(report.ReportAuthor) && StiOptions.Designer.StoreUserNameInReportAuthor)
                    report.ReportAuthor = StiAccountUserHelper.GetFriendlyName(StiAccountSettings.CurrentAccount?.User);

                if (report.ContainsForm && !StiOptions.Configuration.IsForm)
                {
                    Stimulsoft.Report.Design.StiDesignerFormLauncher.RunDesigner(string.Empty, "-startscreen=false", this.IntPtr);
                }
                else
                {
                    var args = new StiCreatedReportEventArgs
                    {
                        IsNewReportFromDataWizard = service is StiDataWizardService,
                        IsNewReport = service is StiBlankReportWizardService,
                        IsNewDashboard = service is StiBlankDashboardWizardService,
                        IsNewForm = service is StiBlankFormWizardService,
                        Report = report
                    };
                    this.SetReport(report, args);
                }
            }
            catch (Exception err)
            {
                StiWpfExceptionProvider.Show(err, null, false);
            }
        }

        /// <summary>
        /// Loads the report of the store template in the clicked button's Tag and passes it to
        /// SetReport, filling an empty author as the wizard path does. Exceptions are ignored. The
        /// finally block turns off the progress indicator on every exit, including the early return
        /// for a null report.
        /// </summary>
        private async void ButtonStoreReport_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.progress.IsActive = true;

            try
            {
                var element = (FrameworkElement)sender;
                var reportMeta = element.Tag as IStiStoreReportMetadata;

                var report = await reportMeta.GetReportAsync(this.Dispatcher, this.designer, this.IntPtr, this.baseReport);
                if (report == null) return;

                if (string.IsNullOrEmpty(report.ReportAuthor) && StiOptions.Designer.StoreUserNameInReportAuthor)
                    report.ReportAuthor = StiAccountUserHelper.GetFriendlyName(StiAccountSettings.CurrentAccount?.User);

                var args = new StiCreatedReportEventArgs
                {
                    StoreReportKey = reportMeta.Key,
                    Report = report
                };
                this.SetReport(report, args);
            }
            catch { }
            finally
            {
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Copies the link's text into the search box and searches for it at once.
        /// </summary>
        private void LinkButtonSuggestedSearch_Click(object sender, RoutedEventArgs e)
        {
            var searchButton = sender as StiLinkButton2;
            this.textBoxFind.Text = searchButton.Content.ToString();

            this.InvokeFindAsync();
        }

        /// <summary>
        /// Handles the pin toggle on a default-panel button. When IsPinned is true, the template
        /// gets a pinned button in the blank panel and its key is saved; when false, the pinned
        /// button and its saved key are removed.
        /// </summary>
        private void ButtonStoreReport_PinClick(object sender, EventArgs e)
        {
            var buttonReport = sender as RibbonPinButton2016;
            if (buttonReport == null) return;

            if (buttonReport.IsPinned)
            {
                var metadata = buttonReport.Tag as StiOfflineStoreReportMetadata;
                if (metadata != null)
                    this.AddReportMetadataPinned(metadata);
            }
            else
            {
                var metadata = buttonReport.Tag as StiOfflineStoreReportMetadata;
                if (metadata != null)
                    this.RemoveReportMetadataPinned(metadata.Key);
            }
        }

        /// <summary>
        /// Handles the pin toggle on a pinned button in the blank panel. It acts only when the
        /// button is now unpinned, removing it and clearing the pin mark on the matching
        /// default-panel button.
        /// </summary>
        private void ButtonPinnedReport_PinClick(object sender, EventArgs e)
        {
            var buttonReport = sender as RibbonPinButton2016;
            if (buttonReport == null || buttonReport.IsPinned) return;

            var metadata = buttonReport.Tag as StiOfflineStoreReportMetadata;

            this.RemoveReportMetadataPinned(metadata.Key);
            this.UnpinReportFromRootList(metadata);
        }

        /// <summary>
        /// Makes the clicked filter button the only checked one, re-runs the search if there is
        /// text, and rebuilds the default templates for the new filter. The lock stays held until
        /// BuildDefaults finishes; InvokeFindAsync is not awaited, so the search runs alongside.
        /// </summary>
        private async void ButtonFilter_Checked(object sender, RoutedEventArgs e)
        {
            if (lockButtonFilter)
                return;

            lockButtonFilter = true;

            this.buttonReports.IsChecked = false;
            this.buttonDashboards.IsChecked = false;
            this.buttonForms.IsChecked = false;
            this.buttonAll.IsChecked = false;

            ((StiToggleButton2)sender).IsChecked = true;
            this.InvokeFindAsync();

            await this.BuildDefaults();

            lockButtonFilter = false;
        }

        /// <summary>
        /// Loads the next page of online results when the view is scrolled near the bottom. For
        /// example, with an extent of 2000, a viewport of 600 and an offset of 1200, the remaining
        /// distance is 200, which is under 300, so the next 50 results are requested.
        /// </summary>
        private async void ListFoundItemReports_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (lockFindObj)
                return;

            lockFindObj = true;

            try
            {
                var marginY = e.ExtentHeight - e.ViewportHeight - e.VerticalOffset;
                // A remaining distance of exactly 0 does not trigger a load, and neither does
                // anything of 300 or more.
                if (marginY > 0 && marginY < 300)
                {
                    this.startFindIndex += this.findCount;
                    // Later pages come from FindOnlineAsync, while the first page came from
                    // FindAsync.
                    var reports = await StiStoreReportFinder.FindOnlineAsync(this.textBoxFind.Text.ToLower(), this.GetReportType(), this.startFindIndex, this.findCount);
                    if (!StiDesignerExister.IsDesignerFormExist())
                    {
                        reports = reports.Where(x => x.ReportType != StiDesignerWizardReportType.Form).ToList();
                    }

                    // An empty page returns before the lock below is released, so no further pages
                    // are requested until a new search resets the lock in UpdateFindItemReports.
                    if (reports.Count == 0)
                        return;

                    foreach (var report in reports)
                    {
                        foundItemReports.Add(report);
                    }
                    this.listFoundItemReports.ItemsSource = this.foundItemReports;
                }
            }
            catch { }

            lockFindObj = false;
        }
        #endregion
    }
}
