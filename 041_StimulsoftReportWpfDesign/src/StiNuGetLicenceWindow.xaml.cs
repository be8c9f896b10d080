/*
 * Shows licence details for one or more NuGet package entries and asks the user to accept or
 * decline them. Each constructor builds the XAML tree and fills the localized labels. It then
 * appends one panel per container to panelLicense, so InitializeComponent has to run before
 * AddLicenseInfo. Accept sets DialogResult to true. Decline and Escape just close the window, so
 * ShowDialog returns false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;

using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Логика взаимодействия для StiNuGetLicenceWindow.xaml
	/// </summary>
	public partial class StiNuGetLicenceWindow : StiWindow
	{
		/// <summary>
		/// Pairs one package with a wider package list, which is searched for a licence URL when
		/// the package has none.
		/// </summary>
		public class infoContainer
		{
		    public List<Base.StiNuGetPackageInfo> Packages;

		    public Base.StiNuGetPackageInfo Pack;
		}

        public StiNuGetLicenceWindow(infoContainer contianer)
		{
			this.InitializeComponent();

			this.Localize();
            this.AddLicenseInfo(contianer);
		}

        public StiNuGetLicenceWindow(List<infoContainer> contianers)
        {
            this.InitializeComponent();

            this.Localize();

            foreach (infoContainer info in contianers)
            {
                this.AddLicenseInfo(info);
            }
        }

		private void Localize()
		{
			this.Title = StiLocalization.Get("NuGet", "LicenceFormTitle");

			labelTitle.Text = StiLocalization.Get("NuGet", "LicenceFormTitle");
			labelDesc.Text = StiLocalization.Get("NuGet", "LicenceFormDesc");
		    labelDesc1.Text = StiLocalization.Get("NuGet", "LicenceFormDesc1");

            buttonIAccept.Content = StiLocalization.Get("NuGet", "IAccept");
			buttonIDecline.Content = StiLocalization.Get("NuGet", "IDecline");
		}

        /// <summary>
        /// Uses Pack's own URL first, then the first entry in Packages that has one, and otherwise
        /// returns null. For example, Pack with no URL and Packages [A(no URL), B(url)] returns B's
        /// url. Packages is only read when Pack has no URL.
        /// </summary>
        private Uri GetLicenseUrl(infoContainer contianer)
        {
            if (contianer.Pack.LicenseUrl != null)
                return contianer.Pack.LicenseUrl;

            //Trying to find in all packages
            var info = contianer.Packages.FirstOrDefault(x => x.LicenseUrl != null);

            if (info != null)
                return info.LicenseUrl;

            return null;
        }

		/// <summary>
		/// Builds one block: an optional bold title, an author line and, when a URL is found, a
		/// wrapping clickable link. The 8-unit top margin separates consecutive packages.
		/// </summary>
		private void AddLicenseInfo(infoContainer contianer)
		{
			StackPanel sp = new StackPanel { Margin = new Thickness(0, 8, 0, 0) };

            if(!string.IsNullOrEmpty(contianer.Pack.Title))
		    {
                TextBlock title = new TextBlock { FontWeight = FontWeights.SemiBold, Text = contianer.Pack.Title };
                sp.Children.Add(title);
		    }

		    // With hit testing off, the author line takes no mouse input.
		    TextBlock packNameLabel = new TextBlock { Text = StiLocalization.Get("NuGet", "Author") + ": " + contianer.Pack.Authors, Margin = new Thickness(0, 4, 0, 4), IsHitTestVisible = false };
			sp.Children.Add(packNameLabel);

		    Uri url = GetLicenseUrl(contianer);

		    if (url != null)
		    {
			    Hyperlink link = new Hyperlink
                {
				    NavigateUri = url,
				    FontFamily = new FontFamily("Arial"),
				    FontSize = 12
			    };
            
			    link.Inlines.Add(new Run(url.ToString()));
			    link.Click += HyperlinkClick;

			    TextBlock urlPlace = new TextBlock
                {
				    TextWrapping = TextWrapping.Wrap,
				    FontFamily = new FontFamily("Arial"),
				    FontSize = 12
			    };
			    urlPlace.Inlines.Add(link);

			    sp.Children.Add(urlPlace);
		    }
			panelLicense.Children.Add(sp);
		}

		/// <summary>
		/// A Hyperlink outside a navigation host does not navigate on its own, so the click
		/// launches the URL through the shell. Any launch failure is swallowed and the dialog stays
		/// open.
		/// </summary>
		private void HyperlinkClick(object sender, RoutedEventArgs e)
		{
			var hyperlink = (Hyperlink)sender;
			if (hyperlink.NavigateUri != null)
			{
                try
                {
                    var process = System.Diagnostics.Process.Start(hyperlink.NavigateUri.ToString());
                }
                catch { }

			}
		}

		/// <summary>
		/// Escape behaves like Decline, and marking the event handled stops further routing.
		/// </summary>
		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;

				Close();
			}
		}

		/// <summary>
		/// Setting DialogResult on a modal window closes it and makes ShowDialog return true.
		/// </summary>
		private void buttonIAccept_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.DialogResult = true;
		}

		private void buttonIDecline_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.Close();
		}
	}
}
