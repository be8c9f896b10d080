/*
 * Shows a dialog listing the NuGet packages of a data connector and its family, with each
 * package's icon. The constructor restores the saved window layout and localizes the captions. On
 * load, the window asks NuGet for each package's info one at a time, checks its icon off the UI
 * thread, and adds a package control to the panel. The progress indicator is switched off once the
 * listing ends, and the window layout is saved when the dialog closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiNuGetPackagesWindow : Stimulsoft.Accounts.Wpf.ControlsV2.StiWindow, IStiNuGetWindow
    {
        #region IStiNuGetWindow

        /// <summary>
        /// Shows the dialog modally with no native owner, unlike the overload that takes a window
        /// handle.
        /// </summary>
        bool? IStiNuGetWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        #endregion

        #region Fields
        private StiDataConnector connector;

        private StiDataConnector[] connectors;
        #endregion

        #region Properties

        public bool IsDownloaded { get; set; }

        #endregion

        #region Methods
        public StiNuGetPackagesWindow(StiDataConnector connector)
        {
            this.InitializeComponent();
            StiWindowHelper.LoadStateWindow(this);
            this.connector = connector;

            this.Localize();
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            // Setting a native owner handle makes a non-WPF window own this dialog, so it stays on
            // top of that window.
            var wih = new System.Windows.Interop.WindowInteropHelper(this);
            wih.Owner = intPtr;
            return base.ShowDialog();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("NuGet", "Title");
            // Removes the '&' access-key marker from the localized button text.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
        }

        private void CreatePackageItem(string id, StiNuGetPackageInfo package, BitmapImage bitmap)
        {
            StiNuGetPackageControl packageControl = new StiNuGetPackageControl(this, id, package, bitmap);
            this.packages.Children.Add(packageControl);
        }

        private System.Threading.Tasks.Task<Uri> GetIconAsync(StiNuGetPackageInfo package)
        {
            // Runs the icon check on the thread pool so the network request does not block the UI
            // thread.
            return System.Threading.Tasks.Task.Run(() => this.GetIconPrivate(package));
        }

        /// <summary>
        /// Downloads the icon only to check that it can be reached. If IconUrl is null, the load
        /// returns null or it throws, the method returns the packed default image.
        /// </summary>
        private Uri GetIconPrivate(StiNuGetPackageInfo package)
        {
            if (package.IconUrl != null)
            {
                try
                {
                    byte[] data = StiBytesFromURL.Load(package.IconUrl.ToString(), null);

                    if (data != null)
                        return package.IconUrl;
                }
                catch
                {
                }
            }

            return new Uri("/Stimulsoft.Accounts.Wpf;component/Images/NuGet/Default.png", UriKind.RelativeOrAbsolute);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Packages are awaited one by one, so they appear in order. Each await resumes on the UI
        /// thread, which adding to the packages panel requires.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.connectors = this.connector.GetFamilyConnectors();

            if (this.connectors != null)
            {
                // One try block covers both loops. The first exception stops the rest of the
                // listing and shows the error, while items already added remain.
                try
                {
                    foreach (StiDataConnector connector in this.connectors)
                    {
                        if (connector.NuGetPackages == null)
                            continue;

                        foreach (var package in connector.NuGetPackages.Where(s => !string.IsNullOrEmpty(s)))
                        {
                            StiNuGetPackageInfo packageInfo = await StiNuGetV3Helper.GetPackageInfoFromNuGet(package, connector.NuGetVersion);

                            if (packageInfo == null)
                                continue;

                            Uri url = await this.GetIconAsync(packageInfo);

                            // WPF loads the image from the checked remote URL or from the default
                            // resource.
                            BitmapImage bitmap = new BitmapImage(url);

                            this.CreatePackageItem(package, packageInfo, bitmap);
                        }
                    }
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, null, false);
                }
            }
            // Runs after success, after an error, and when there are no connectors, so the
            // indicator always stops.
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
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Pairs with LoadStateWindow in the constructor to keep the window layout between
            // openings.
            StiWindowHelper.SaveStateWindow(this);
        }
        #endregion
    }
}
