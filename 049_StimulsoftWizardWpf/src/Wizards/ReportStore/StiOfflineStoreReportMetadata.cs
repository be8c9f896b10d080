/*
 * Describes one report-store entry that ships inside this assembly. It supplies a display name, a
 * type, a thumbnail and the report itself, which is either loaded from an embedded manifest
 * resource or produced by an attached wizard service. Thumbnails load lazily: reading Image queues
 * the item with StiStoreReportThumbnailLoader, which later calls GetThumbnailBitmapImageAsync and
 * then UpdateImage, whose change notifications refresh bindings. GetReportAsync uses Actions to
 * decide whether to show StiStoreReportInfoWindow, run the wizard or return the embedded report.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Wizard.Wpf.Images;
using Stimulsoft.Report;
using System.Collections.Generic;
using System.Windows.Threading;
using Stimulsoft.Base.Theme;
using Stimulsoft.Wizard.Wpf.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    public class StiOfflineStoreReportMetadata : StiStoreReportMetadata, IStiStoreReportMetadata
    {
        #region IStiStoreReportInfo
        private string name;
        /// <summary>
        /// Falls back from an explicitly set name to the wizard service's name and then to Key, so
        /// assigning null or an empty string turns the fallback back on.
        /// </summary>
        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(this.name))
                    return this.name;

                if (this.WizardService != null)
                    return this.WizardService.ServiceName;

                return this.Key;
            }
            set
            {
                this.name = value;
            }
        }

        public string Key { get; set; }

        public string Creator { get; set; } = "Stimulsoft";

        public List<string> Tags { get; set; }

        /// <summary>
        /// The wizard service's type wins over the stored one. Without a service the stored value
        /// is returned, and assigning null stores the enum's default value.
        /// </summary>
        public StiDesignerWizardReportType? ReportType
        {
            get
            {
                if (this.WizardService != null)
                    return this.WizardService.ReportType;

                return this.reportType;
            }
            set
            {
                this.reportType = value.GetValueOrDefault();
            }
        }
        private StiDesignerWizardReportType reportType;

        public IStiWizardService WizardService { get; set; }

        public StiOfflineStoreReportMetadata(string key)
        {
            this.Key = key;
        }
        #endregion

        #region IStiStoreReportMetadata
        public string ReportResource { get; set; }

        /// <summary>
        /// Each read builds a new StiReport and loads it when ReportResource names a manifest
        /// resource in this assembly. With no resource name the result is an empty report, never
        /// null.
        /// </summary>
        public StiReport Report
        {
            get
            {
                var report = new StiReport();
                if (!string.IsNullOrEmpty(this.ReportResource))
                {
                    using (var stream = this.GetType().Assembly.GetManifestResourceStream(this.ReportResource))
                    {
                        report.Load(stream);
                    }
                }
                return report;
            }
        }

        public StiStoreReportActions Actions { get; set; }

        /// <summary>
        /// Returns the cached thumbnail, which stays null until loading finishes. A read that finds
        /// null queues this item with the loader, and UpdateImage later stores the result and
        /// notifies bindings.
        /// </summary>
        public BitmapImage Image
        {
            get
            {
                if (this.image == null)
                    StiStoreReportThumbnailLoader.Run(this);

                return this.image;
            }
        }
        private BitmapImage image;

        /// <summary>
        /// Each read wraps the current thumbnail, possibly null, in a new Image control.
        /// </summary>
        public Image Icon => new Image()
        {
            Source = this.Image
        };

        public bool IsImageLoaded => this.image != null;

        /// <summary>
        /// Prefers the wizard service, whose result is cast with as, so a non-StiReport result
        /// gives null. Without a service the embedded report is returned.
        /// </summary>
        public StiReport Run(object designer, object owner, object baseReport)
        {
            if (this.WizardService != null)
                return this.WizardService.Run(designer, owner, baseReport) as StiReport;

            return this.Report;
        }
        #endregion

        #region StiOfflineStoreReportMetadata.Methods
        /// <summary>
        /// The picture is looked up by Key and the size depends on ReportType. ReportDesign or
        /// ReportDocument gives 144 wide by 203 high, and any other value, including null, gives
        /// 259 wide by 144 high.
        /// </summary>
        public Image GetImage()
        {
            const int W_WIZARD_REPORT = 259;
            const int W_VIEW_DATA = 144;
            const int H_WIZARD_REPORT = 203;
            const int H_VIEW_DATA = 144;

            var icon = new Image
            {
                Stretch = Stretch.UniformToFill,
                Source = StiWizardWpfImages.Wizards.GetByName(this.Key),
                Width = this.ReportType == StiDesignerWizardReportType.ReportDesign || this.ReportType == StiDesignerWizardReportType.ReportDocument ? W_VIEW_DATA : W_WIZARD_REPORT,
                Height = this.ReportType == StiDesignerWizardReportType.ReportDesign || this.ReportType == StiDesignerWizardReportType.ReportDocument ? H_WIZARD_REPORT : H_VIEW_DATA
            };
            return icon;
        }

        /// <summary>
        /// Uses the report's own icon bytes when present, otherwise the picture registered under
        /// Key. OnLoad caching decodes the whole stream inside EndInit, so the image stays usable
        /// after the MemoryStream is disposed. The work runs synchronously, and Task.Run only wraps
        /// the finished value.
        /// </summary>
        public Task<BitmapImage> GetThumbnailBitmapImageAsync()
        {
            if (this.Report.ReportIcon != null)
            {
                using (var imageStream = new MemoryStream(this.Report.ReportIcon))
                {
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = imageStream;
                    bitmapImage.EndInit();

                    return Task.Run(() => bitmapImage);
                }
            }

            var bitmap = StiWizardWpfImages.Wizards.GetByName(this.Key);
            return Task.Run(() => bitmap);
        }

        /// <summary>
        /// All work runs synchronously on the dispatcher thread through Invoke, because it creates
        /// windows and reports; the returned task only wraps the result. The result stays null when
        /// the dialog is cancelled, when the wizard yields no StiReport, or when Actions holds any
        /// other value.
        /// </summary>
        public Task<StiReport> GetReportAsync(Dispatcher dispatcher, object designer, IntPtr intPtr, Base.IStiReport baseReport)
        {
            StiReport report = null;

            dispatcher.Invoke(() =>
            {
                switch (this.Actions)
                {
                    case StiStoreReportActions.All:
                        {
                            var wnd = new StiStoreReportInfoWindow(this, designer, intPtr, baseReport);
                            StiWindowOwnerHelper.Set(wnd, intPtr);

                            if (wnd.ShowDialog() == true)
                                report = wnd.Report;

                            break;
                        }
                    case StiStoreReportActions.Run:
                        {
                            if (this.WizardService?.Run(designer, intPtr, baseReport) is StiReport wizardReport)
                                report = wizardReport;

                            break;
                        }
                    case StiStoreReportActions.Download:
                        {
                            report = this.Report;
                            // Flagged as modified, just as the info window's Report setter does
                            // for the reports it returns.
                            report.IsModified = true;

                            break;
                        }
                }
            });

            return Task.Run(() => report);
        }

        /// <summary>
        /// Icon is built from Image, so both property names are raised after the new bitmap is
        /// stored.
        /// </summary>
        public void UpdateImage(BitmapImage bitmapImage)
        {
            this.image = bitmapImage;
            this.OnPropertyChanged("Image");
            this.OnPropertyChanged("Icon");
        }
        #endregion
    }
}
