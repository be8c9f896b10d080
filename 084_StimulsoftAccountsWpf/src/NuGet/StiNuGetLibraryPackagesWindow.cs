using Stimulsoft.Accounts.Wpf.Exceptions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// The window that the downloader opens for a library that a feature needs (the math and Excel libraries, the WebP
    /// decoder), as the SVG window does for the SVG library: it names the package and version; Download reads the package's
    /// details from NuGet, asks for its licence and downloads it into the libraries' folder, then closes as downloaded.
    /// </summary>
    public class StiNuGetLibraryPackagesWindow : Window, IStiNuGetWindow
    {
        #region Fields
        private string packageId;
        private string packageVersion;
        private Button buttonDownload;
        #endregion

        #region Properties
        public bool IsDownloaded { get; set; }
        #endregion

        #region Methods
        public bool? ShowDialog(IntPtr intPtr)
        {
            new System.Windows.Interop.WindowInteropHelper(this).Owner = intPtr;
            return this.ShowDialog();
        }

        private async void ButtonDownload_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var info = await StiNuGetV3Helper.GetPackageInfoFromNuGet(packageId, packageVersion);
            if (info == null)
            {
                Close();
                return;
            }

            if (new StiNuGetLicenceWindow(info) { Owner = this }.ShowDialog() != true)
                return;

            buttonDownload.IsEnabled = false;
            var exception = await StiNuGetDownloader.SaveFileAsync(packageId, info.Version, StiNuGetDonloderRepository.Libs);
            if (exception == null)
            {
                IsDownloaded = true;
                Close();
            }
            else
            {
                buttonDownload.IsEnabled = true;
                StiWpfExceptionProvider.Show(exception, this, false);
            }
        }
        #endregion

        public StiNuGetLibraryPackagesWindow(string packageId, string packageVersion)
        {
            this.packageId = packageId;
            this.packageVersion = packageVersion;

            this.Title = "NuGet";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { FontWeight = FontWeights.Bold, Text = StiLocalization.Get("Notices", "Warning") });
            panel.Children.Add(new TextBlock
            {
                Text = string.Format(StiLocalization.Get("Notices", "NotificationPackageRequiredToDisplay"), packageId + " " + packageVersion),
                TextWrapping = TextWrapping.Wrap, MaxWidth = 360, Margin = new Thickness(0, 6, 0, 0)
            });

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            buttonDownload = new Button { Content = StiLocalization.Get("NuGet", "Download"), MinWidth = 80, IsDefault = true };
            buttonDownload.Click += ButtonDownload_Click;
            buttons.Children.Add(buttonDownload);
            buttons.Children.Add(new Button { Content = StiLocalization.Get("Wizards", "ButtonCancel"), MinWidth = 80, IsCancel = true, Margin = new Thickness(6, 0, 0, 0) });
            panel.Children.Add(buttons);

            this.Content = panel;
        }
    }
}
