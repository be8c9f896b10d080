using System;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Helper;

namespace ObtaFen
{
    public partial class StiAboutWindow : StiWindow
    {
        #region Methods
        /// <summary>
        /// Appends text to whatever the info label already shows, separated by ", ", and switches
        /// the label to a fixed warning color. For example, a user name followed by the trial text
        /// yields "name, trial text", and an expiry message that arrives later is appended after
        /// that.
        /// </summary>
        private void SetWarningText(string text)
        {
            this.labelInfo.Text = string.IsNullOrEmpty(this.labelInfo.Text)
                ? text
                : this.labelInfo.Text + ", " + text;

            this.labelInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 0xB8, 0x40, 0x01));
        }

        /// <summary>
        /// Builds the runtime label from the entry assembly's TargetFrameworkAttribute. It returns
        /// ".NET" alone when there is no entry assembly, no attribute, or no "=v" after the first
        /// character.
        /// </summary>
        private string GetFrameworkVersion()
        {
            var targetFrameworkAttribute = Assembly.GetEntryAssembly()?.GetCustomAttribute<TargetFrameworkAttribute>();
            var framework = targetFrameworkAttribute?.FrameworkName;
            if (!string.IsNullOrEmpty(framework) && framework.IndexOf("=v") > 0)
            {
                // Everything after "=v" is the version. ".NETCoreApp,Version=v3.1" gives ".NET
                // Core 3.1", ".NETCoreApp,Version=v8.0" gives ".NET 8.0" and
                // ".NETFramework,Version=v4.8" gives ".NET 4.8", because " Core" is added only for
                // CoreApp versions starting with 3.
                var version = framework.Substring(framework.IndexOf("=v") + 2);
                return $".NET{(framework.StartsWith(".NETCoreApp") && version.StartsWith("3") ? " Core" : string.Empty)} {version}";
            }
            return ".NET";
        }

        /// <summary>
        /// White-label mode is on only when a license key exists and its product name is not blank;
        /// both the Loaded handler and the link click decide through this.
        /// </summary>
        private bool IsShowWhiteLabel()
        {
            return StiLicense.LicenseKey != null && !string.IsNullOrWhiteSpace(StiLicense.LicenseKey.ProductName);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so the layout below is built only once, even if Loaded is raised
            // again.
            this.Loaded -= this.This_Loaded;

            var isShowWhiteLabel = this.IsShowWhiteLabel();
            if (isShowWhiteLabel)
            {
                this.labelAbout.Text = StiLicense.LicenseKey.ProductName;

                if (StiLicense.LicenseKey.ProductLogo != null && StiLicense.LicenseKey.ProductLogo.Length > 0)
                {
                    try
                    {
                        using (var stream = new MemoryStream(StiLicense.LicenseKey.ProductLogo))
                        {
                            var imageSource = new BitmapImage();
                            imageSource.BeginInit();
                            imageSource.StreamSource = stream;
                            // OnLoad makes the bitmap read the whole stream during EndInit, so the
                            // using block can dispose the stream right afterwards. A logo that
                            // cannot be decoded throws here and is swallowed, which leaves the
                            // image the constructor set.
                            imageSource.CacheOption = BitmapCacheOption.OnLoad;
                            imageSource.EndInit();

                            this.imageAbout.Source = imageSource;
                        }
                    }
                    catch
                    {
                    }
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

                this.labelVersion.Visibility = Visibility.Collapsed;
                this.labelCopyright.Visibility = Visibility.Collapsed;
                this.labelInfo.Visibility = Visibility.Collapsed;
                this.labelRights.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Starts the info label with the signed-in user name, or null without an account;
                // later warnings are appended to it.
                this.labelInfo.Text = StiAccountSettings.CurrentAccount?.User?.UserName;

                var licenseIsTrial = StiLicenseKeyValidator.IsTrial(StiLicense.LicenseKey);
                if (licenseIsTrial)
                    this.SetWarningText(StiLocalizationExt.Get("Publish", "TrialVersion"));

                // The expiry check runs only for a signed-in, non-trial license, and it runs on a
                // worker thread so the dialog is not blocked.
                if (StiAccountSettings.CurrentAccount != null && !licenseIsTrial)
                {
                    using (var worker = new System.ComponentModel.BackgroundWorker())
                    {
                        // Shared by DoWork and RunWorkerCompleted through the closure; it is
                        // written on the worker thread and read only after the work has finished.
                        string textExpired = null;

                        worker.DoWork += (s, e) =>
                        {
                            // First asks for products already expired; only if that returns
                            // nothing is the call repeated with the argument 30. Whichever
                            // non-empty text comes back becomes the warning.
                            textExpired = StiAccountSettings.CurrentAccount.AccountChecker.ProductsExpired();

                            if (string.IsNullOrEmpty(textExpired))
                                textExpired = StiAccountSettings.CurrentAccount.AccountChecker.ProductsExpired(30);
                        };

                        // The completion handler runs on the thread that started the worker, here
                        // the UI thread, so it can update the label directly.
                        worker.RunWorkerCompleted += (s, e) =>
                        {
                            if (!string.IsNullOrEmpty(textExpired))
                                this.SetWarningText(textExpired);
                        };

                        worker.RunWorkerAsync();
                    }
                }
            }
        }

        private void This_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes the dialog and is marked handled so the key press goes no further.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The link opens the license's product URL only in white-label mode with a non-blank
            // URL; in every other case it opens the vendor's fixed web page.
            var isShowWhiteLabel = this.IsShowWhiteLabel();

            if (isShowWhiteLabel && !string.IsNullOrWhiteSpace(StiLicense.LicenseKey.ProductUrl))
            {
                StiProcess.Start(StiLicense.LicenseKey.ProductUrl);
            }
            else
            {
                StiProcess.Start("https://www.reportvendor.example");
            }
        }
        #endregion

        public StiAboutWindow()
        {
            // Sets the window icon to a 1×1 Bgra32 bitmap built from a zeroed four-byte buffer,
            // which is one transparent pixel, before the XAML is loaded.
            this.Icon = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4);

            this.InitializeComponent();
            this.labelCopyright.Text = $"Copyright 2003-{DateTime.Now.Year} Stimulsoft";

            // The version shown belongs to the assembly that defines StiReport, not to the entry
            // application.
            var asm = Assembly.GetAssembly(typeof(StiReport));

            this.labelVersion.Text = string.Format(
                "Version: {0}.{1}.{2}{3} from {4:D}, WPF v2, {5}",
                asm.GetName().Version.Major,
                asm.GetName().Version.Minor,
                asm.GetName().Version.Build,
                asm.GetName().Version.Revision > 0 ? "." + asm.GetName().Version.Revision : string.Empty,
                StiVersion.Created.ToString("dd.MM.yyyy"),
                this.GetFrameworkVersion());

            // Sets the default about image; in white-label mode the Loaded handler may replace it
            // with the license logo.
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.About(), this.imageAbout);
            this.Loaded += this.This_Loaded;
        }
    }
}
