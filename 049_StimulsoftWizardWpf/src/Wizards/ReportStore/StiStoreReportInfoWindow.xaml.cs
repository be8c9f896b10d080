/*
 * Modal dialog that shows one store report's name, creator, optional description and a preview,
 * and lets the user open the embedded report or run its wizard. Either choice assigns Report,
 * which marks the report modified and raises ReportCreated. It then sets DialogResult, so
 * ShowDialog returns true to the caller that reads Report. On Loaded, Build fills the texts and
 * the preview, and CheckState shows only the buttons that Actions allows. The preview uses the
 * report's stored image when it has one; otherwise the first page is drawn on a thread-pool
 * thread, with dashboards drawn as thumbnails and the layout widened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Wizard.Wpf.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    [DesignTimeVisible(false)]
    public partial class StiStoreReportInfoWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Constructor
        /// <summary>
        /// ReportMetadata must be set before Localization runs, because the window title is read
        /// from its Name.
        /// </summary>
        public StiStoreReportInfoWindow(StiOfflineStoreReportMetadata reportMetadata, object designer, IntPtr intPtr, Base.IStiReport baseReport)
        {
            this.InitializeComponent();

            StiUXTheme.IsWinFormsMode = true;

            this.baseReport = baseReport;
            this.ReportMetadata = reportMetadata;
            this.IntPtr = intPtr;
            this.designer = designer;

            this.Localization();
        }
        #endregion

        #region Properties
        public IntPtr IntPtr { get; set; }

        public StiOfflineStoreReportMetadata ReportMetadata { get; set; }

        private Base.IStiReport baseReport;

        private object designer;

        private StiReport report;
        /// <summary>
        /// The setter needs a non-null value. It marks the report modified and raises ReportCreated
        /// with the report as sender and null arguments.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
                this.report.IsModified = true;

                this.InvokeReportCreated();
            }
        }
        #endregion

        #region Handles
        public event EventHandler ReportCreated;
        private void InvokeReportCreated()
        {
            this.ReportCreated?.Invoke(this.Report, null);
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal window and makes ShowDialog return true. Each read
        /// of ReportMetadata.Report loads a fresh copy.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            this.Report = this.ReportMetadata.Report;
            this.DialogResult = true;
        }

        /// <summary>
        /// If there is no wizard service, or the wizard returns no StiReport, nothing is assigned
        /// and the dialog stays open.
        /// </summary>
        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            if (this.ReportMetadata.WizardService != null)
            {
                var report = this.ReportMetadata.WizardService.Run(this.designer, this.IntPtr, this.baseReport) as StiReport;

                if (report != null)
                {
                    this.Report = report;
                    this.DialogResult = true;
                }
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Build();
            this.CheckState();
        }
        #endregion

        #region Methods
        private void Localization()
        {
            this.buttonCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel");
            this.buttonOpen.Content = StiLocalization.Get("Buttons", "Open");
            this.buttonRun.Content = StiLocalization.Get("Wizards", "RunWizard");
            this.Title = this.ReportMetadata.Name;
        }

        /// <summary>
        /// Runs from Loaded. Any exception is swallowed and leaves the preview hidden. The finally
        /// block turns the progress indicator off in every case, including the early return for a
        /// stored image.
        /// </summary>
        private async void Build()
        {
            this.progress.IsActive = true;
            // Awaiting hands control back to the dispatcher, so the active progress indicator can
            // be drawn before the synchronous loading below runs.
            await Task.Delay(3);
            try
            {
                this.textBlockName.Text = this.ReportMetadata.Name;
                this.textBlockCreaterValue.Text = this.ReportMetadata.Creator;

                // Each read of ReportMetadata.Report loads a new instance, so these checks and the
                // rendering below each work on their own copy.
                if (this.ReportMetadata.Report != null && !string.IsNullOrEmpty(this.ReportMetadata.Report.ReportDescription))
                {
                    this.textBlockDescriptionValue.Text = this.ReportMetadata.Report.ReportDescription;
                    this.textBlockDescriptionValue.Visibility = Visibility.Visible;
                }

                if (this.ReportMetadata.Report != null)
                {
                    if (this.ReportMetadata.Report.ReportImage != null)
                    {
                        using (var imageStream = new MemoryStream())
                        {
                            // The stored image is written as PNG and the stream is rewound so
                            // decoding starts at its first byte. OnLoad caching finishes decoding
                            // inside EndInit, before the using block disposes the stream.
                            this.ReportMetadata.Report.ReportImage.ConvertAndSave(imageStream, ImageFormat.Png);
                            imageStream.Flush();
                            imageStream.Position = 0;

                            var bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.StreamSource = imageStream;
                            bitmapImage.EndInit();
                            this.imagePreview.Source = bitmapImage;

                            this.borderSample.Visibility = Visibility.Visible;

                            return;
                        }
                    }

                    // The returned System.Drawing image is converted to a WPF source and then
                    // disposed. A null result from a failed dashboard render ends in an exception,
                    // which the catch absorbs.
                    var report = await this.RenderImageAsync(this.ReportMetadata.Report);

                    this.imagePreview.Source = StiWpfControlsImageHelper.GetImageSource(report);
                    report.Dispose();
                    report = null;

                    this.borderSample.Visibility = Visibility.Visible;
                }
            }
            catch
            {
            }
            finally
            {
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Any Actions value other than the three handled here leaves both buttons as the XAML
        /// defines them.
        /// </summary>
        private void CheckState()
        {
            switch (this.ReportMetadata.Actions)
            {
                case StiStoreReportActions.All:
                    this.buttonRun.Visibility = Visibility.Visible;
                    this.buttonOpen.Visibility = Visibility.Visible;
                    return;

                case StiStoreReportActions.Run:
                    this.buttonRun.Visibility = Visibility.Visible;
                    this.buttonOpen.Visibility = Visibility.Collapsed;
                    return;

                case StiStoreReportActions.Download:
                    this.buttonRun.Visibility = Visibility.Collapsed;
                    this.buttonOpen.Visibility = Visibility.Visible;
                    return;
            }
        }

        /// <summary>
        /// Makes the preview, the progress indicator and the info text span both columns, and moves
        /// the text to row 0, column 0, so a dashboard preview gets the full width.
        /// </summary>
        private void ChangeStateInfoDashboard()
        {
            System.Windows.Controls.Grid.SetColumnSpan(this.borderSample, 2);
            System.Windows.Controls.Grid.SetColumnSpan(this.progress, 2);
            System.Windows.Controls.Grid.SetColumnSpan(this.stackPanelInfoText, 2);
            System.Windows.Controls.Grid.SetRow(this.stackPanelInfoText, 0);
            System.Windows.Controls.Grid.SetColumn(this.stackPanelInfoText, 0);
        }

        /// <summary>
        /// Only the first page is inspected, so the report needs at least one page, and a dashboard
        /// is recognised by its type's full name. The layout change runs on the calling UI thread
        /// before the background task starts.
        /// </summary>
        private Task<Image> RenderImageAsync(StiReport report)
        {
            StiPage page = report.Pages[0];
            if (page.GetType().FullName.Equals("Stimulsoft.Dashboard.Components.StiDashboard"))
            {
                this.ChangeStateInfoDashboard();

                return Task.Run(() => StiStoreReportInfoWindow.GeImageDashboard(page, StiScaleUI.I(800)));
            }

            return Task.Run(() => this.GeImageReport(report));
        }

        /// <summary>
        /// The requested width is doubled whenever StiScaleUI.Id is not x1, so a width of 800
        /// passed in becomes 1600. The page is registered with the thumbnail helper only while
        /// GetThumbnail runs, and the finally block removes it even when drawing fails and null is
        /// returned.
        /// </summary>
        private static Image GeImageDashboard(StiPage page, double pageWidth)
        {
            try
            {
                StiDbsThumbnaiModelHelper.Add(page);
                double width = pageWidth;
                if (StiScaleUI.Id != SystemScaleID.x1) width *= 2;

                return page.GetThumbnail((int)width, false);
            }
            catch
            {
                return null;
            }
            finally
            {
                StiDbsThumbnaiModelHelper.Remove(page);
            }
        }

        /// <summary>
        /// If rendering yields no pages, an empty page is added so that index 0 always exists.
        /// dpiScale starts at 1 and is passed by reference to the painter.
        /// </summary>
        private Image GeImageReport(StiReport report)
        {
            report.Render(false);
            if (report.RenderedPages.Count == 0)
                report.RenderedPages.Add(new StiPage());

            float dpiScale = 1;
            return new Stimulsoft.Report.Painters.StiPageWpfPainter().
                GetImage(report.RenderedPages[0], ref dpiScale, StiExportFormat.Pdf);
        }
        #endregion
    }
}
