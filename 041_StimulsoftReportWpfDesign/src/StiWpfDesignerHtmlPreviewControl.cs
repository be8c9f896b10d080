/*
 * Previews the designer's report as HTML in a Windows Forms WebBrowser hosted inside this WPF
 * control. A refresh compiles the designer's report, renders it while the Rendering event shows
 * status text, exports it to a new HTML file under local application data and points the browser
 * at it. DoRefresh and DoStop run the button handlers on the UI thread, even when called from
 * another thread. The designer's LockReportPreview flag is shared state: a refresh only starts
 * when it is clear, and it is set for the whole refresh.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.ComponentModel;

using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiWpfDesignerHtmlPreviewControl.xaml
    /// </summary>
    public partial class StiWpfDesignerHtmlPreviewControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The designer whose Report is compiled and rendered; the handlers read it without a null
        /// check.
        /// </summary>
        private StiWpfDesignerControl designer = null;
        private System.Windows.Forms.WebBrowser webBrowser;
        #endregion

        #region Constructors
        /// <summary>
        /// Chains with a null designer, so the control is not registered with any designer.
        /// </summary>
        public StiWpfDesignerHtmlPreviewControl()
            : this(null)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiWpfDesignerHtmlPreviewControl class.
        /// </summary>
        public StiWpfDesignerHtmlPreviewControl(StiWpfDesignerControl designer)
        {
            // The theme is loaded before InitializeComponent, so its resources exist when the XAML
            // elements are built.
            StiThemesHelper.LoadTheme(this);            
            InitializeComponent();

            this.designer = designer;
            // Registers this control on the designer so the designer can reach it.
            if (this.designer != null)
                this.designer.DesignerHtmlPreviewControl = this;
            this.Localize();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            // The browser is created in code and becomes the child of the container element from
            // the XAML.
            this.container.Child = this.webBrowser;
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.buttonStop.Content = StiLocalization.Get("PropertyMain", "Stop");
            this.buttonRefresh.Content = StiLocalization.Get("PropertyMain", "Refresh");
            this.checkBoxAutoRefresh.Content = StiLocalization.Get("PropertyMain", "AutoRefresh");
        }

        public void DoRefresh()
        {
            // On the UI thread the handler is called directly; otherwise Dispatcher.Invoke blocks
            // until it has run there. The lambda ignores the sender and args passed to Invoke.
            if (this.Dispatcher.CheckAccess())
            {
                this.buttonRefresh_Click(this, new RoutedEventArgs());
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((sender, args) =>
                {
                    this.buttonRefresh_Click(this, new RoutedEventArgs());
                }),
                this,
                new RoutedEventArgs());
            }
        }

        public void DoStop()
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.buttonStop_Click(this, new RoutedEventArgs());
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((sender, args) =>
                {
                    this.buttonStop_Click(this, new RoutedEventArgs());
                }),
                this,
                new RoutedEventArgs());
            }
        }
        #endregion

        #region Handlers
        private void buttonStop_Click(object sender, RoutedEventArgs e)
        {
            // Only raises the report's stop flag; the buttons are reset by the refresh handler's
            // finally block.
            this.designer.Report.IsStopped = true;
        }

        /// <summary>
        /// Returns a file path, not a URI, such as
        /// LocalApplicationData\Stimulsoft\HtmlPreview\&lt;new guid&gt;.html, creating the folder
        /// first if needed. Each call gives a new name.
        /// </summary>
        internal static string GetUrl()
        {
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            folderPath = System.IO.Path.Combine(folderPath, "Stimulsoft");
            folderPath = System.IO.Path.Combine(folderPath, "HtmlPreview");

            if (!System.IO.Directory.Exists(folderPath))
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }

            string fileName = Stimulsoft.Base.StiGuidUtils.NewGuid() + ".html";
            folderPath = System.IO.Path.Combine(folderPath, fileName);

            return folderPath;
        }

        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // When a preview already holds the lock, the click does nothing.
            if (!this.designer.LockReportPreview)
            {
                try
                {
                    this.buttonStop.IsEnabled = true;
                    this.buttonRefresh.IsEnabled = false;

                    this.textPreview.Text = StiLocalization.Get("FormDesigner", "CompilingReport");
                    // Pumps pending UI messages so the status text is painted before the compile
                    // blocks the thread.
                    StiWpfApplication.DoEvents();

                    this.designer.LockReportPreview = true;
                    this.designer.Report.ResetRenderedState();

                    this.designer.InvokeClearingCompilerResults();
                    this.designer.Report.Compile();

                    // Compiler errors are shown, but work goes on; rendering depends only on
                    // whether a compiled report exists.
                    if (this.designer.Report.CompilerResults.Errors.Count > 0)
                    {
                        this.designer.InvokeShowingCompilerResults(this.designer.Report.CompilerResults);
                    }

                    if (this.designer.Report.CompiledReport != null)
                    {
                        // The handler is attached to each newly compiled report so render progress
                        // appears in textPreview.
                        this.designer.Report.CompiledReport.Rendering += this.OnRendering;
                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(this.designer);
                        this.designer.Report.Render(false);

                        if (this.designer.Report.IsRendered)
                        {
                            string url = GetUrl();

                            // The designer deletes its previous preview file before storing the
                            // new path.
                            this.designer.DeleteHtmlReportFile();
                            this.designer.HtmlReportFile = url;

                            var settings = new StiHtmlExportSettings();
                            settings.ExportMode = StiOptions.Designer.PreviewHtmlExportMode;

                            // Exports the compiled report to the file whose path was just stored
                            // on the designer.
                            this.designer.Report.CompiledReport.ExportDocument(StiExportFormat.Html, url, settings);
                            this.webBrowser.Navigate(url);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and, unless HideMessages is set, shown with the name of
                    // the throwing method.
                    StiLogService.Write(typeof(StiWpfDesigner), ex);

                    if (!StiReport.HideMessages)
                    {
                        StiMessageBox.Show(StiWindowHelper.FindWindow(this),
                            "Method : [" + ex.TargetSite.Name + "]\n" + ex.Message, MessageBoxImage.Error);
                    }
                }
                finally
                {
                    // Always runs: disconnects the compiled dictionary, reconnects the designer's
                    // own, and drops the compiled report, so each refresh compiles again. The lock
                    // and buttons are reset even after an exception.
                    if (this.designer.Report.CompiledReport != null)
                    {
                        this.designer.Report.CompiledReport.Dictionary.Disconnect();
                    }
                    this.designer.Report.Dictionary.Connect(false);
                    this.designer.Report.CompiledReport = null;
                    this.textPreview.Text = "";

                    this.designer.LockReportPreview = false;
                    this.buttonStop.IsEnabled = false;
                    this.buttonRefresh.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Handler of rendering repostitory items event.
        /// </summary>
        private void OnRendering(object sender, EventArgs e)
        {
            // Uses the compiled report's status when one exists, and otherwise the designer's
            // report.
            var report = this.designer.Report.CompiledReport != null ?
                this.designer.Report.CompiledReport : this.designer.Report;

            this.textPreview.Text = report.StatusString;
            StiWpfApplication.DoEvents();
        }

        private void checkBoxAutoRefresh_Checked(object sender, RoutedEventArgs e)
        {
            // Loads the stored settings before changing one key, then saves them. A null IsChecked
            // is stored as false.
            StiSettings.Load();
            StiSettings.Set("StiDesigner", "AutoRefreshPreview", this.checkBoxAutoRefresh.IsChecked.GetValueOrDefault());
            StiSettings.Save();
        }
        #endregion
    }
}
