using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// Asks the user to accept the licence of a NuGet package before it is downloaded: the package's title, authors and licence
    /// link. "I Accept" closes the dialog with true, "I Decline" (or closing it) with false.
    /// </summary>
    public class StiNuGetLicenceWindow : Window
    {
        #region Methods
        private void ButtonAccept_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void ButtonDecline_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            StiProcess.Start(e.Uri.ToString());
            e.Handled = true;
        }
        #endregion

        public StiNuGetLicenceWindow(StiNuGetPackageInfo package)
        {
            this.Title = StiLocalization.Get("NuGet", "LicenceFormTitle");
            this.Width = 460;
            this.SizeToContent = SizeToContent.Height;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;

            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = StiLocalization.Get("NuGet", "LicenceFormDesc"), TextWrapping = TextWrapping.Wrap });

            if (!string.IsNullOrEmpty(package.Title))
                panel.Children.Add(new TextBlock { FontWeight = FontWeights.SemiBold, Text = package.Title, Margin = new Thickness(0, 8, 0, 0) });

            panel.Children.Add(new TextBlock { Text = StiLocalization.Get("NuGet", "Author") + ": " + package.Authors, Margin = new Thickness(0, 4, 0, 4) });

            if (package.LicenseUrl != null)
            {
                var link = new Hyperlink(new Run(package.LicenseUrl.ToString())) { NavigateUri = package.LicenseUrl };
                link.RequestNavigate += Hyperlink_RequestNavigate;
                panel.Children.Add(new TextBlock(link) { TextWrapping = TextWrapping.Wrap });
            }

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            var buttonAccept = new Button { Content = StiLocalization.Get("NuGet", "IAccept"), MinWidth = 80, IsDefault = true };
            var buttonDecline = new Button { Content = StiLocalization.Get("NuGet", "IDecline"), MinWidth = 80, IsCancel = true, Margin = new Thickness(8, 0, 0, 0) };
            buttonAccept.Click += ButtonAccept_Click;
            buttonDecline.Click += ButtonDecline_Click;
            buttons.Children.Add(buttonAccept);
            buttons.Children.Add(buttonDecline);
            panel.Children.Add(buttons);

            this.Content = panel;
        }
    }
}
