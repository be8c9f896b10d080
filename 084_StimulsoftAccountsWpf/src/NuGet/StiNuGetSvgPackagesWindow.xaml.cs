/*
 * Shows a modal notice that an SVG package is needed and, on Download, installs that package so
 * the caller can check the result. The constructor stores the package id and version, and the
 * download handler later uses them for the metadata lookup and the download. The handler runs four
 * steps in order: it fetches the metadata, shows a licence window, downloads into the libs
 * repository and records success in IsDownloaded. The caller shows the dialog through
 * ShowDialog(IntPtr) or IStiNuGetWindow, then reads IsDownloaded after it closes.
 */
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Windows;
using System.Windows.Input;
using WpfControls = Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// Interaction logic for StiNugetSvgPackagesWindow.xaml
    /// </summary>
    public partial class StiNuGetSvgPackagesWindow : WpfControls.StiWindow, IStiNuGetWindow
    {

        #region Fields

        /// <summary>
        /// Package id passed to both the NuGet metadata lookup and the downloader.
        /// </summary>
        private string packageId;

        /// <summary>
        /// Version text that the lookup compares exactly against each published version's string
        /// form.
        /// </summary>
        private string packageVersion;
        #endregion

        #region Properties
        /// <summary>
        /// Becomes true only when SaveFileAsync returns no exception, so it stays false after
        /// Cancel, Escape, a failed lookup or a declined licence.
        /// </summary>
        public bool IsDownloaded { get; set; }
        #endregion


        #region Methods
        public StiNuGetSvgPackagesWindow(string packageId, string packageVersion)
        {
            // Must run before Localize and DoScaling, because both of them use elements declared
            // in the XAML.
            InitializeComponent();
            this.packageId = packageId;
            this.packageVersion = packageVersion;
            Localize();
            DoScaling();
        }

        /// <summary>
        /// Makes a native window handle the owner, so the dialog stays on top of a host window that
        /// is not WPF.
        /// </summary>
        public bool? ShowDialog(System.IntPtr intPtr)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            helper.Owner = intPtr;

            return this.ShowDialog();
        }

        public void Localize()
        {
            this.Title = "NuGet";
            this.textBlockTitle.Text = StiLocalization.Get("Notices", "Warning");
            // The localized format gets the package name plus the assembly version reported by
            // StiSvgHelper.
            this.textBlockMessage.Text = string.Format(StiLocalization.Get("Notices", "NotificationPackageRequiredToDisplay"), "Stimulsoft.Svg " + StiSvgHelper.AssemblyVersion);
            this.hyperlinkDeveloperInformation.Content = StiLocalization.Get("Notices", "DeveloperInformation");
            this.buttonDownload.Content = StiLocalization.Get("NuGet", "Download");
            this.buttonCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiAccountImages.NuGet.Default(), this.imageLogo, StiScaleImageMode.UsingDpiX);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private async void ButtonDownload_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // A null result means no published version matched or the lookup threw (the helper has
            // already shown the message), so the window closes with IsDownloaded still false.
            StiNuGetPackageInfo? nugetPackageInfo = await StiNuGetV3Helper.GetPackageInfoFromNuGet(this.packageId, this.packageVersion);
            if (nugetPackageInfo == null)
            {
                Close();
                return;
            }


            var windowLicence = new StiNuGetLicenceWindow(nugetPackageInfo)
            {
                Owner = this
            };

            // Declining the licence returns without closing, so the user can try again or cancel.
            if (windowLicence.ShowDialog() == false)
            {
                return;
            }

            // Disabling the button while awaiting keeps a second click from starting a parallel
            // download.
            this.buttonDownload.IsEnabled = false;
            this.progressControl.IsActive = true;

            // Downloads the version text taken from the metadata, not the caller's string.
            Exception? nugetPackageException = await StiNuGetDownloader.SaveFileAsync(this.packageId, nugetPackageInfo.Version, StiNuGetDonloderRepository.Libs);

            if (nugetPackageException == null)
            {
                this.progressControl.IsActive = false;
                StiSvgHelper.TryToLoadAssembly = false;
                this.IsDownloaded = true;
                this.Close();
            }
            else
            {
                this.progressControl.IsActive = false;
                // Re-enabled on failure so that the download can be retried from the same window.
                this.buttonDownload.IsEnabled = true;
                Exceptions.StiWpfExceptionProvider.Show(nugetPackageException, this, false);
            }
            // Runs after both success and failure, but not after the early returns above.
            StiSvgHelper.InvokeSvgLoaded();
        }
        private void ButtonCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonDeveloperInformation_Click(object sender, RoutedEventArgs e)
        {
            var locale = Helper.StiLocaleHelper.GetCurrentLocalization();
            StiProcess.Start($"https://www.vendor.example/{locale}/downloads/additional-packages");
        }

        private void This_Closed(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion


        #region IStiNuGetWindow

        /// <summary>
        /// Explicit interface members forward to the window's own ShowDialog and Close.
        /// </summary>
        bool? IStiNuGetWindow.ShowDialog()
        {
            return this.ShowDialog();
        }

        void IStiNuGetWindow.Close()
        {
            this.Close();
        }

        #endregion
    }
}
