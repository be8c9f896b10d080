/*
 * Shows a modal WPF window that lists the NuGet packages of the connectors returned by the given
 * connector's GetFamilyConnectors, with one package control per package. When the window loads,
 * each non-empty package id is looked up in turn and its icon URL is probed on a worker thread. A
 * control is then added to the packages panel with either that icon or a default image. The
 * progress indicator is switched off once the loop ends or an error has been shown. Window state
 * is loaded in the constructor and saved when the window closes.
 */
using Stimulsoft.Accounts.Wpf.Exceptions;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Newtonsoft.Json.Linq;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    public partial class StiNuGetDataPackagesWindow : StiWindow, IStiNuGetWindow
    {
        #region Properties

        public bool IsDownloaded { get; set; } = false;

        #endregion

        #region Fields

        private StiDataConnector connector;
        /// <summary>
        /// Filled on load from the given connector. If the family lookup returns null, nothing is
        /// listed and only the progress indicator is turned off.
        /// </summary>
        private StiDataConnector[] connectors;

        #endregion

        #region Methods

        public StiNuGetDataPackagesWindow(StiDataConnector connector) : base()
        {
            this.InitializeComponent();
            StiWindowHelper.LoadStateWindow(this);

            this.connector = connector;
            this.Localize();
        }

        /// <summary>
        /// Sets the native owner handle through WindowInteropHelper before showing, so the dialog
        /// is owned by a window identified only by its handle.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            var windowHelper = new System.Windows.Interop.WindowInteropHelper(this);
            windowHelper.Owner = intPtr;
            return base.ShowDialog();
        }

        bool? IStiNuGetWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        void IStiNuGetWindow.Close()
        {
            base.Close();
        }

        #endregion

        public void Localize()
        {
            this.Title = StiLocalization.Get("NuGet", "Title");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
        }

        private void CreatePackageItem(string id, StiNuGetPackageInfo package, BitmapImage bitmap)
        {
            var control = new StiNuGetPackageControl(this, id, package, bitmap, StiNuGetDonloderRepository.Adapters);
            this.packages.Children.Add(control);
        }

        /// <summary>
        /// Runs the blocking URL probe on the thread pool so the UI thread is not held while the
        /// icon is checked.
        /// </summary>
        private System.Threading.Tasks.Task<Uri> GetIconAsync(StiNuGetPackageInfo package)
        {
            return System.Threading.Tasks.Task.Run(() => 
            {
                return GetIconPrivate(package);
            });
        }

        /// <summary>
        /// Get url for package icon, if url is exist.
        /// </summary>
        /// <param name="package"></param>
        private Uri GetIconPrivate(StiNuGetPackageInfo package)
        {
            if (package.IconUrl != null)
            {
                // Check url avaliablity
                try
                {
                    // The icon is downloaded only to test that it can be reached. The bytes are
                    // discarded and the URL is returned, so the BitmapImage loads it again. A
                    // thrown exception and a null result both end in null.
                    var bytes = StiBytesFromURL.Load(package.IconUrl.ToString(), null, null);
                    if (bytes != null)
                        return package.IconUrl;
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// This is an async void handler, and each package lookup is awaited before the next one
        /// starts, so controls appear in connector and package order. Because a single try wraps
        /// the loop, the first exception is shown and the remaining packages are skipped, while
        /// controls already added stay.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            connectors = this.connector.GetFamilyConnectors();

            if (connectors != null)
            {
                try
                {
                    foreach (var connector in connectors)
                    {
                        if (connector.NuGetPackages != null)
                        {
                            foreach (var package in connector.NuGetPackages.Where(s => !string.IsNullOrEmpty(s)))
                            {
                                var packageInfo = await StiNuGetV3Helper.GetPackageInfoFromNuGet(package, connector.NuGetVersion);

                                if (packageInfo != null)
                                {
                                    var url = await GetIconAsync(packageInfo);

                                    // A null URL (no IconUrl, an unreachable icon or a probe
                                    // error) selects the bundled default NuGet image.
                                    var iconSource = url == null
                                        ? StiAccountImages.NuGet.Default().ToBitmapImage()
                                        : new BitmapImage(url);

                                    CreatePackageItem(package, packageInfo, iconSource);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, null, false);
                }
            }

            // Reached after the loop completes, and also after an exception inside the loop has
            // been shown.
            this.progressControl.IsActive = false;
        }

        private void This_OkClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from being processed further once the
                // window is closing.
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Pairs with LoadStateWindow in the constructor, so the state saved here is what the
            // next window instance restores.
            StiWindowHelper.SaveStateWindow(this);
        }
    }
}
