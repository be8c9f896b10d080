using Stimulsoft.Accounts.Wpf.Exceptions;
using Stimulsoft.Accounts.Wpf.NuGet;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// One package of a package window: its icon, title, version, authors, downloads and description, with a button that
    /// downloads it (with its dependencies) into the repository folder. A package not of the "Stimulsoft.Data" family asks for
    /// its licence first; a finished download marks the window as downloaded.
    /// </summary>
    public class StiNuGetPackageControl : UserControl
    {
        #region Fields
        private IStiNuGetWindow window;
        private string id;
        private StiNuGetPackageInfo package;
        private StiNuGetDonloderRepository repository;
        private Button buttonDownload;
        #endregion

        #region Methods
        private async void ButtonDownload_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var owner = window as Window;
            if (!id.StartsWith("Stimulsoft.Data"))
            {
                var licence = new StiNuGetLicenceWindow(package) { Owner = owner };
                if (licence.ShowDialog() != true)
                    return;
            }

            buttonDownload.IsEnabled = false;
            try
            {
                await Task.Run(() => StiNuGetV3Helper.DownloadFullPackageFromNuGet(id, package.Version, repository));
                window.IsDownloaded = true;
            }
            catch (Exception ex)
            {
                buttonDownload.IsEnabled = true;
                StiWpfExceptionProvider.Show(ex, owner, false);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            StiProcess.Start(e.Uri.ToString());
            e.Handled = true;
        }
        #endregion

        public StiNuGetPackageControl(IStiNuGetWindow window, string id, StiNuGetPackageInfo package, BitmapImage bitmap,
            StiNuGetDonloderRepository repository = StiNuGetDonloderRepository.Adapters)
        {
            this.window = window;
            this.id = id;
            this.package = package;
            this.repository = repository;

            var grid = new Grid { Margin = new Thickness(0, 0, 0, 12) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var image = new Image { Source = bitmap, Width = 32, Height = 32, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(0, 0, 8, 0) };
            grid.Children.Add(image);

            var info = new StackPanel();
            info.Children.Add(new TextBlock { FontWeight = FontWeights.SemiBold, Text = $"{(string.IsNullOrEmpty(package.Title) ? id : package.Title)} {package.Version}" });
            info.Children.Add(new TextBlock { Text = StiLocalization.Get("NuGet", "Author") + ": " + package.Authors });
            info.Children.Add(new TextBlock { Text = $"{package.DownloadCount:N0}" });
            if (!string.IsNullOrEmpty(package.Description))
                info.Children.Add(new TextBlock { Text = package.Description, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 4, 0, 0) });
            if (package.ProjectUrl != null)
            {
                var link = new Hyperlink(new Run(package.ProjectUrl.ToString())) { NavigateUri = package.ProjectUrl };
                link.RequestNavigate += Hyperlink_RequestNavigate;
                info.Children.Add(new TextBlock(link));
            }
            Grid.SetColumn(info, 1);
            grid.Children.Add(info);

            buttonDownload = new Button { Content = StiLocalization.Get("NuGet", "Download"), MinWidth = 80, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(8, 0, 0, 0) };
            buttonDownload.Click += ButtonDownload_Click;
            Grid.SetColumn(buttonDownload, 2);
            grid.Children.Add(buttonDownload);

            this.Content = grid;
        }
    }
}
