/*
 * Lets the user pick one invoice template from report resources embedded in the assembly, and
 * shows a rendered first-page preview of the selected one. The constructor loads each resource
 * into a report, may copy dictionary items from the window's base report into it, and adds a radio
 * button that carries the report in its Tag. Checking a button renders that report on a worker
 * thread the first time, caches the image, and enables the window's Next button. OnNext then
 * copies the chosen report's data text components and header band into the window, so a template
 * must be selected before it is called.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Painters;
using Image = System.Drawing.Image;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSelectTemplateControl : UserControl
    {
        #region Fields
        private readonly StiInvoicesWizardWindow window;
        private readonly string[] resources;
        private StiReport currentReport;
        /// <summary>
        /// A null value means no preview has been rendered for that report yet.
        /// </summary>
        private Dictionary<StiReport, ImageSource> imagesCache = new Dictionary<StiReport, ImageSource>();
        /// <summary>
        /// Holds reports whose preview is being rendered, so checking the same button again does
        /// not start a second render.
        /// </summary>
        private List<StiReport> lockReports = new List<StiReport>();
        #endregion

        public StiSelectTemplateControl(StiInvoicesWizardWindow window, string[] resources)
        {
            this.InitializeComponent();

            this.window = window;
            this.resources = resources;

            foreach (string resource in this.resources)
            {
                var report = new StiReport();

                using (var stream = GetType().Assembly.GetManifestResourceStream(resource))
                {
                    report.Load(stream);
                    // Every report gets a null entry here, so OnButtonChecked can index the cache
                    // without checking for a missing key.
                    this.imagesCache.Add(report, null);
                }

                // Base report items are merged only when the window has a base report and new
                // reports use the None dictionary behavior; each kind of item then has its own
                // option.
                if (window.BaseReport != null && StiOptions.Designer.NewReport.DictionaryBehavior == StiNewReportDictionaryBehavior.None)
                {
                    if (StiOptions.Designer.NewReport.AllowRegisterDataStoreFromOldReportInNewReport)
                    {
                        report.Dictionary.DataStore.RegData(window.BaseReport.Dictionary.DataStore);
                    }

                    if (StiOptions.Designer.NewReport.AllowRegisterDatabasesFromOldReportInNewReport)
                    {
                        report.Dictionary.Databases.AddRange(window.BaseReport.Dictionary.Databases);
                    }

                    if (StiOptions.Designer.NewReport.AllowRegisterDataSourcesFromOldReportInNewReport)
                    {
                        report.Dictionary.DataSources.AddRange(window.BaseReport.Dictionary.DataSources);
                    }

                    if (StiOptions.Designer.NewReport.AllowRegisterRelationsFromOldReportInNewReport)
                    {
                        report.Dictionary.Relations.AddRange(window.BaseReport.Dictionary.Relations);
                    }

                    if (StiOptions.Designer.NewReport.AllowRegisterVariablesFromOldReportInNewReport)
                    {
                        foreach (StiVariable variable in window.BaseReport.Dictionary.Variables)
                        {
                            // A base variable replaces the template's variable only when the names
                            // match; base variables with new names are not added.
                            if (report.Dictionary.Variables.Contains(variable.Name))
                            {
                                report.Dictionary.Variables.Remove(variable.Name);
                                report.Dictionary.Variables.Add(variable);
                            }
                        }
                    }

                    if (StiOptions.Designer.NewReport.AllowRegisterResourcesFromOldReportInNewReport)
                    {
                        foreach (StiResource sresource in window.BaseReport.Dictionary.Resources)
                        {
                            // Resources follow the same rule as variables: only those whose names
                            // the template already has are replaced.
                            if (report.Dictionary.Resources.Contains(sresource.Name))
                            {
                                report.Dictionary.Resources.Remove(sresource.Name);
                                report.Dictionary.Resources.Add(sresource);
                            }
                        }
                    }

                    if (StiOptions.Designer.NewReport.AllowRegisterRestrictionsFromOldReportInNewReport)
                    {
                        report.Dictionary.Restrictions = window.BaseReport.Dictionary.Restrictions;
                    }
                }

                // The report travels in Tag, which is how OnButtonChecked finds out which template
                // was chosen.
                var radioButton = new PublishRadioButton()
                {
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    Tag = report,
                    Width = 120,
                    Height = 32,
                    Margin = new Thickness(0, 0, 4, 4),
                    Content = report.ReportName
                };
                radioButton.Checked += this.OnButtonChecked;

                this.panelReports.Children.Add(radioButton);
            }

            // With fewer than two templates there is nothing to choose from, so the buttons are
            // hidden; the preview still appears because OnLoaded checks the first button.
            if (resources.Length < 2)
            {
                this.panelReports.Visibility = Visibility.Collapsed;
            }

            this.Loaded += this.OnLoaded;
        }

        #region Methods
        public void OnNext()
        {
            // Data components are text components whose interaction tag contains "DATA". The first
            // one's parent is taken as the data band, so an empty list throws on the next line.
            this.window.BandComps = this.currentReport.Pages[0].GetComponentsList().Where(x => x is StiText && ((StiText)x).Interaction.Tag.Value.Contains("DATA")).ToList();
            this.window.DataBand = this.window.BandComps[0].Parent as StiDataBand;

            var headers = new StiDataBandV1Builder().GetHeaders(this.window.DataBand);

            this.window.HeaderComps.Clear();
            // The last header returned is used; with two headers that is index 1. The cast throws
            // if that item is not a header band.
            this.window.HeaderBand = (StiHeaderBand)headers[headers.Count - 1];
            foreach (StiComponent comp in this.window.HeaderBand.Components)
            {
                if (comp is StiText text)
                {
                    this.window.HeaderComps.Add(text);
                }
            }
            this.window.Report = this.currentReport;
        }

        private Task<Image> RenderReportAsync(StiReport report)
        {
            // Rendering runs on a thread-pool thread so the UI thread stays free while the
            // progress indicator is active.
            return Task.Run(() =>
            {
                return this.RenderReportTask(report);
            });
        }

        private Image RenderReportTask(StiReport report)
        {
            report.Render(false);

            // A report that renders no pages gets a blank page, so the painter always has a first
            // page to draw.
            if (report.RenderedPages.Count == 0)
            {
                report.RenderedPages.Add(new StiPage());
            }

            float zoom = 1f;
            return new StiPageWpfPainter().GetImage(report.RenderedPages[0], ref zoom, StiExportFormat.Pdf);
        }
        #endregion

        #region Event handlers
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing limits the automatic selection to the first load. Checking the first
            // button raises OnButtonChecked, which produces the initial preview, and this needs at
            // least one resource.
            this.Loaded -= OnLoaded;
            ((PublishRadioButton)this.panelReports.Children[0]).IsChecked = true;
        }

        private async void OnButtonChecked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var rb = (PublishRadioButton)sender;
            var report = (StiReport)rb.Tag;

            // The selection is recorded before any await, so when a render finishes it can be
            // compared with the latest choice.
            this.currentReport = report;
            this.imagePreview.Source = null;

            // Renders only when there is no cached image and no render for this report is already
            // running.
            if (this.imagesCache[report] == null && !this.lockReports.Contains(report))
            {
                this.lockReports.Add(report);
                this.progress.IsActive = true;

                // Awaiting a 3 ms delay returns control to the dispatcher before rendering starts.
                var result = Task.Delay(3);
                await result;

                var image = await this.RenderReportAsync(report);
                var imageSource = StiWpfControlsImageHelper.GetImageSource(image);
                image.Dispose();

                this.imagesCache[report] = imageSource;

                this.progress.IsActive = false;
                this.lockReports.Remove(report);

                // If another template was selected while this one rendered, the stale preview is
                // not shown, but its image stays cached for later.
                if (this.currentReport != report)
                {
                    return;
                }
            }

            // Next becomes available only once a preview is on screen.
            this.window.buttonNext.IsEnabled = true;
            this.imagePreview.Source = this.imagesCache[report];

            this.borderSample.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
