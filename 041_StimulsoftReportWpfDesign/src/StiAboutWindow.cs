#pragma warning disable 1591

using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiAboutWindow : StiWindow
    {
        #region Methods

        /// <summary>
        /// White-label mode needs both a license key and a product name that is not blank or
        /// whitespace; the constructor, This_Loaded and Hyperlink_Click each evaluate it again.
        /// </summary>
        private bool IsShowWhiteLabel()
        {
            return (StiLicense.LicenseKey != null) && !string.IsNullOrWhiteSpace(StiLicense.LicenseKey.ProductName);
        }

        /// <summary>
        /// Appends to whatever the info label already holds with a comma separator, so the user
        /// name and a warning stack as "X, warning"; an empty label gets the text alone, and every
        /// call recolours the whole label.
        /// </summary>
        private void SetWarningText(string text)
        {
            this.labelInfo.Text = string.IsNullOrEmpty(this.labelInfo.Text) ? text : this.labelInfo.Text + ", " + text;
            this.labelInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 184, 64, 1));
        }

        string GetFrameworkVersion()
        {
            // The null-conditionals yield null when there is no entry assembly or no
            // TargetFramework attribute, which falls through to the plain ".NET" result.
            var framework = Assembly.GetEntryAssembly()?.GetCustomAttribute<TargetFrameworkAttribute>()?.FrameworkName;

            // The index must be above zero, so "=v" has to follow some name text. Everything after
            // "=v" becomes the version. A core-app name whose version starts with "3" gets ".NET
            // Core " before it, and any other name gets just ".NET ".
            if (!string.IsNullOrEmpty(framework) && framework.IndexOf("=v") > 0)
            {
                var version = framework.Substring(framework.IndexOf("=v") + 2);
                return ".NET" + (framework.StartsWith(".NETCoreApp") && version.StartsWith("3") ? " Core" : "") + " " + version;
            }
            else
            {
                return ".NET";
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooks itself so the labels are filled and the background check started only once,
            // even if the window is loaded again.
            this.Loaded -= this.This_Loaded;
            bool isShowWhiteLabel = IsShowWhiteLabel();

            if (isShowWhiteLabel)
            {
                this.labelAbout.Text = StiLicense.LicenseKey.ProductName;
                // A null or empty logo leaves imageAbout as the XAML set it, since the constructor
                // skips the default image in white-label mode.
                if (StiLicense.LicenseKey.ProductLogo != null && StiLicense.LicenseKey.ProductLogo.Length > 0)
                {
                    try
                    {
                        using (var memoryStream = new MemoryStream(StiLicense.LicenseKey.ProductLogo))
                        {
                            var logoImage = new BitmapImage();
                            logoImage.BeginInit();
                            logoImage.StreamSource = memoryStream;
                            // OnLoad caching decodes the whole stream during EndInit, so the
                            // bitmap stays usable after the using block disposes the memory
                            // stream; any decoding error is swallowed and leaves the image
                            // unchanged.
                            logoImage.CacheOption = BitmapCacheOption.OnLoad;
                            logoImage.EndInit();

                            this.imageAbout.Source = logoImage;
                        }
                    }
                    catch { }
                }

                if (!string.IsNullOrWhiteSpace(StiLicense.LicenseKey.ProductUrl))
                {
                    this.linkLabelStimulsoft.Content = StiLicense.LicenseKey.ProductUrl;
                    this.linkLabelStimulsoft.Visibility = Visibility.Visible;
                }
                else
                {
                    this.linkLabelStimulsoft.Visibility = Visibility.Collapsed;
                }

                if (!string.IsNullOrEmpty(StiLicense.LicenseKey.ProductDescription))
                {
                    this.labelProductDescription.Text = StiLicense.LicenseKey.ProductDescription;
                    this.labelProductDescription.Visibility = Visibility.Visible;
                }
                else
                {
                    this.labelProductDescription.Visibility = Visibility.Collapsed;
                }

                // Hiding the info label here means no user name, trial or expiry text is ever seen
                // in white-label mode.
                this.labelVersion.Visibility = Visibility.Collapsed;
                this.labelCopyright.Visibility = Visibility.Collapsed;
                this.labelRights.Visibility = Visibility.Collapsed;
                this.labelInfo.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Starts with the user name, or null when there is no account or user, so a later
                // SetWarningText sees empty text and adds no leading comma.
                this.labelInfo.Text = StiAccountSettings.CurrentAccount?.User?.UserName;

                #region Trial version
                var isTrial = StiLicenseKeyValidator.IsTrial(StiLicense.LicenseKey);
                if (isTrial)
                    SetWarningText(StiLocalizationExt.Get("Publish", "TrialVersion"));
                #endregion

                #region Expired text
                // Runs only for a signed-in, non-trial account, so at most one of the trial and
                // expiry warnings is added.
                if (StiAccountSettings.CurrentAccount != null && !isTrial)
                {
                    using (var bw = new BackgroundWorker())
                    {
                        string textExpired = null;

                        // Runs on a worker thread: it asks first for products already expired and,
                        // only if that gives nothing, calls again with 30, passing the text out
                        // through the captured local.
                        bw.DoWork += (a, b) =>
                        {
                            textExpired = StiAccountSettings.CurrentAccount.AccountChecker.ProductsExpired();
                            if (string.IsNullOrEmpty(textExpired))
                                textExpired = StiAccountSettings.CurrentAccount.AccountChecker.ProductsExpired(30);
                        };

                        // The completed handler runs on the thread that started the worker, here
                        // the UI thread, so updating the label is allowed.
                        bw.RunWorkerCompleted += (a, b) =>
                        {
                            if (!string.IsNullOrEmpty(textExpired))
                                SetWarningText(textExpired);
                        };

                        bw.RunWorkerAsync();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// A left click anywhere on the window closes it; marking it handled keeps the click from
        /// reaching other handlers.
        /// </summary>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            bool isShowWhiteLabel = IsShowWhiteLabel();
            // The licensed URL is opened only in white-label mode and only when it is not blank;
            // every other case opens the fixed site.
            if (isShowWhiteLabel && !string.IsNullOrWhiteSpace(StiLicense.LicenseKey.ProductUrl))
                StiProcess.Start(StiLicense.LicenseKey.ProductUrl);
            else
                StiProcess.Start("https://www.stimulsoft.com");
        }

        public StiAboutWindow()
        {
            // Sets a one-pixel bitmap built from the inline bytes as the window icon before the
            // XAML content loads.
            this.Icon = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[] { 0, 0, 0, 0 }, 4);
            InitializeComponent();
            bool isShowWhiteLabel = IsShowWhiteLabel();

            if (!isShowWhiteLabel)
            {
                // The end year is taken from the clock when the window is constructed.
                this.labelCopyright.Text = string.Format("Copyright 2003-{0} Stimulsoft", DateTime.Now.Year);

                var assembly = Assembly.GetAssembly(typeof(StiReport));
                var version = assembly.GetName().Version;
                this.labelVersion.Text = string.Format("Version: {0}.{1}.{2}{3} from {4:D}, WPF v1, {5}",
                    version.Major, version.Minor, version.Build, version.Revision > 0 ? "." + version.Revision.ToString() : string.Empty, StiVersion.Created.ToString("dd.MM.yyyy"), GetFrameworkVersion());

                StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.About(), this.imageAbout, StiScaleImageMode.Default, false);
            }

            // The license-dependent setup waits for Loaded and runs there.
            this.Loaded += this.This_Loaded;
        }
    }
}
