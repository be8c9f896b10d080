/*
 * Shows one product as a WPF tile with its name, icon, license label and link buttons, and manages
 * downloading that product's library archive into a versioned folder under the user's Downloads
 * folder. The constructor derives the folder and zip paths from the product and version, and Build
 * then fills the visuals and checks whether the library folder already exists. The download button
 * moves through three states. A first click starts an asynchronous WebClient transfer to a
 * temporary zip, and a second click cancels it. On success the temporary zip is renamed, extracted
 * and deleted, and after that the button opens the folder. IsLibLoading and IsLibLoaded raise
 * StateLoadChanged on every change, and the hover handlers show or hide the link buttons.
 */
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Zip;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Diagnostics;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiGetStartedProductControl : UserControl, IStiLocalize
	{
		#region Events
		/// <summary>
		/// Raised with a null sender and null args whenever IsLibLoading or IsLibLoaded actually
		/// changes value.
		/// </summary>
		public event EventHandler StateLoadChanged;
		private void InvokeStateLoadChanged()
		{
			this.StateLoadChanged?.Invoke(null, null);
		}
		#endregion

		#region Properties
		internal ProductButton ButtonProduct
		{
			get
			{
				return this.buttonProduct;
			}
		}

		internal StiGetStartedProduct Product { get; }

		bool isLibLoading = false;
		/// <summary>
		/// True from the start of DownloadLib until the completion handler runs; assigning the
		/// current value again raises no event.
		/// </summary>
		internal bool IsLibLoading
		{
			get
			{
				return this.isLibLoading;
			}
			set
			{
				if (this.isLibLoading != value)
				{
					this.isLibLoading = value;
					InvokeStateLoadChanged();
				}
			}
		}

		bool isLibLoaded = false;
		/// <summary>
		/// Becomes true when the library folder already exists at build time or after a successful
		/// download; nothing in this control sets it back to false.
		/// </summary>
		internal bool IsLibLoaded
		{
			get
			{
				return this.isLibLoaded;
			}
			set
			{
				if (this.isLibLoaded != value)
				{
					this.isLibLoaded = value;
					InvokeStateLoadChanged();
				}
			}
		}
		#endregion

		#region Methods
		public void Localize()
		{
			this.buttonSamples.Content = StiLocalization.Get("MainMenu", "menuHelpSamples");

			this.buttonDownload.Content = StiLocalization.Get("NuGet", "Download");
		}

		/// <summary>
		/// pathFolderRoot is the shared versioned folder and pathFolderLibs is this product's
		/// extraction subfolder inside it.
		/// </summary>
		string pathFolderRoot;
		string pathFolderLibs;
		/// <summary>
		/// The two zip paths differ only by the "-download" suffix, e.g. name N and version V give
		/// "N-V.zip" and "N-V-download.zip", so an unfinished transfer never overwrites the
		/// finished archive.
		/// </summary>
		string pathFileZipLibsVersion;
		string pathTempFileZipLibsVersion;

		internal StiGetStartedProductControl(StiGetStartedProduct product)
		{
			this.InitializeComponent();
			this.Content = null;

			// Lets code that holds only the product button reach the control that owns it.
			this.buttonProduct.Tag = this;

			this.Localize();

			this.Product = product;
			this.buttonProduct.MouseEnter += new System.Windows.Input.MouseEventHandler(this.This_MouseEnter);
			this.buttonProduct.MouseLeave += new System.Windows.Input.MouseEventHandler(this.This_MouseLeave);

			// The paths must be set before Build, because CheckLibLoaded reads pathFolderLibs;
			// GetLibsVersionFolder also creates the root folder as a side effect.
			this.pathFolderRoot = GetLibsVersionFolder();
			this.pathFolderLibs = Path.Combine(this.pathFolderRoot, this.Product.GetProductName(false));
			this.pathFileZipLibsVersion = Path.Combine(this.pathFolderRoot, $"{this.Product.GetProductName(true)}-{StiGetStartedProduct.GetVersion()}.zip");
			this.pathTempFileZipLibsVersion = Path.Combine(this.pathFolderRoot, $"{this.Product.GetProductName(true)}-{StiGetStartedProduct.GetVersion()}-download.zip");

			this.Build();
		}

		public void Build()
		{
			this.textBlockName.Text = this.Product.GetProductName(false);

			this.iconPresenter.Content = this.GetProductImage(this.Product.Ident);

            // The two NuGet buttons are relabelled only when both URLs are present; otherwise they
            // keep their markup content.
            if (!string.IsNullOrEmpty(this.Product.UrlGetNuget1) && !string.IsNullOrEmpty(this.Product.UrlGetNuget2))
            {
                this.buttonNuget1.Content = "NuGet - .NET";
                this.buttonNuget2.Content = "NuGet - .NET Core";
            }

            this.SetTooltip();

            this.CheckLibLoaded();

			this.CheckLicense();
		}

		private void CheckLicense()
		{
			var licenseKey = StiLicenseKey.Get(StiLicense.Key);
			if (licenseKey == null)
				return;

			foreach (var licenseProduct in licenseKey.Products)
			{
				// Products match on the text of their identifiers, and a Web license also counts
				// for Blazor and a DbsWeb license for DbsBlazor.
				if (licenseProduct.Ident.ToString() == this.Product.Ident.ToString() || (licenseProduct.Ident == StiProductIdent.Web && this.Product.Ident == StiAccountProductIdent.Blazor) || (licenseProduct.Ident == StiProductIdent.DbsWeb && this.Product.Ident == StiAccountProductIdent.DbsBlazor))
				{
					// Only an unexpired matching product sets the label; the text is never cleared
					// here, so several matches simply set it again.
					if (licenseProduct.ExpirationDate > DateTime.Now)
				    {
                        this.textBlockLicense.Text = "License";
                    }
				}
			}
		}

		private void SetTooltip()
		{
			this.buttonSamples.ToolTip = StiLocalization.Get("MainMenu", "menuHelpSamples");
			this.buttonDownload.ToolTip = StiLocalization.Get("NuGet", "Download");

            var name = this.Product.GetProductName(false);

            // Each known product gets tooltips naming its target platforms; any other product
            // falls through to the last branch, which puts the plain name on the npm, Maven and
            // first NuGet buttons.
            if (this.Product.Ident == StiAccountProductIdent.DbsWeb || this.Product.Ident == StiAccountProductIdent.Web)
            {
                this.buttonNuget1.ToolTip = $"{name} - ASP.NET, ASP.NET MVC";
                this.buttonNuget2.ToolTip = $"{name} - .NET Core";
            }
            else if (this.Product.Ident == StiAccountProductIdent.Wpf)
            {
                this.buttonNuget1.ToolTip = $"{name} - WPF (Windows Presentation Foundation)";
            }
            else if (this.Product.Ident == StiAccountProductIdent.DbsJs)
            {
                this.buttonNpm.ToolTip = $"{name} - JavaScript";
            }
            else if (this.Product.Ident == StiAccountProductIdent.Js)
            {
                this.buttonNpm.ToolTip = $"{name} - JavaScript, Node.js";
            }
            else if (this.Product.Ident == StiAccountProductIdent.DbsWin)
            {
                this.buttonNuget1.ToolTip = $"{name} - WinForms, WPF";
            }
            else if (this.Product.Ident == StiAccountProductIdent.Net)
            {
                this.buttonNuget1.ToolTip = $"{name} - WinForms, ASP.NET";
            }
            else
            {
                this.buttonNpm.ToolTip = this.buttonMaven.ToolTip = this.buttonNuget1.ToolTip = name;
            }
        }

		private void CheckLibLoaded()
		{
			// Only the folder's existence is checked, so an existing folder counts as loaded
			// whatever it contains.
			if (Directory.Exists(this.pathFolderLibs))
			{
				this.IsLibLoaded = true;
				this.buttonDownload.Content = StiLocalization.Get("Buttons", "Open");
				this.buttonDownload.ToolTip = StiLocalization.Get("Buttons", "Open");
				this.buttonDownload.Visibility = System.Windows.Visibility.Visible;
			}
		}

		Image GetProductImage(StiAccountProductIdent ident)
		{
            var scaleImage = StiAccountImages.ProductsColor.GetByIdent(ident);
            var image = StiControlsWpfImages.ToImage(scaleImage);
            image.Margin = new System.Windows.Thickness(32, 12, 16, 12);
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            image.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            return image;
		}

		internal void DownloadLib()
		{
			// This resolves to pathFolderRoot, which is created again in case it was removed after
			// construction.
			var downloadDir = Path.GetDirectoryName(this.pathFileZipLibsVersion);
			if (!Directory.Exists(downloadDir))
				Directory.CreateDirectory(downloadDir);

			var url = this.Product.GetUrlLib();

			this.webClient = new WebClient();
			this.webClient.Proxy = StiProxy.GetProxy();
			this.webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
			this.webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;

			this.webClient.Headers.Add("Accept: text/html, application/xhtml+xml, */*");
			this.webClient.Headers.Add("User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)");

			// Data goes to the temporary path; when started on the UI thread, WebClient raises its
			// progress and completion events back on that thread, so the handlers can touch the
			// button directly.
			this.webClient.DownloadFileAsync(new Uri(url), this.pathTempFileZipLibsVersion);

			this.IsLibLoading = true;
			// Marks the interval before the first progress report, during which hovering shows
			// Cancel and leaving shows Waiting.
			this.isPreLibLoading = true;
			this.buttonDownload.Content = StiLocalization.Get("Buttons", "Waiting");
			this.buttonDownload.ToolTip = StiLocalization.Get("Buttons", "Waiting");
			this.buttonDownload.Visibility = System.Windows.Visibility.Visible;
			this.CheckStateButtonDownload();
		}

		WebClient webClient = null;

		internal void CancelDownloadLib()
		{
			// Cancelling makes WebClient raise DownloadFileCompleted with Cancelled set, and that
			// handler restores the Download label and deletes the temporary file.
			this.webClient.CancelAsync();
		}

		public static string GetLibsVersionFolder()
		{
			string downloadFolder = StiKnownFoldersHelper.GetDownloadsPath();
			// Gives a fixed subpath of the Downloads folder that ends in the version, so archives
			// for different versions never share a folder.
			string libsVersionFolder = Path.Combine(downloadFolder, "Stimulsoft", "Libs", StiGetStartedProduct.GetVersion());
			if (!Directory.Exists(libsVersionFolder))
				Directory.CreateDirectory(libsVersionFolder);

			return libsVersionFolder;
		}

		void UnZip(string pathFileZip)
		{
			if (File.Exists(pathFileZip))
			{
				// The trailing separator keeps the prefix check from accepting a sibling folder,
				// e.g. base "...\Web" would otherwise match "...\WebX\a.dll".
				var basePath = Path.GetFullPath(this.pathFolderLibs);
				if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
					basePath += Path.DirectorySeparatorChar;

				using (StiZipReader20 zipReader = new StiZipReader20(pathFileZip))
				{
					foreach (var entry in zipReader.Entries)
					{
						if (entry.IsFile)
						{
							// Entries whose resolved path leaves the base folder, such as names
							// containing "..", are skipped rather than extracted; directory
							// entries are not handled at all.
							var path = Path.GetFullPath(Path.Combine(basePath, entry.FullName));
							if (!path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
								continue;

							entry.ExtractToFile(path, true);
						}
					}
				}

				// The archive is removed once its entries are extracted, so only the extracted
				// folder stays on disk.
				File.Delete(pathFileZip);
			}
		}

		private void CheckStateButtonDownload()
		{
			// The alternate brush appears only while a download runs and the pointer is over the
			// button; in every other case the default brush is restored.
			if (this.IsLibLoading && this.buttonDownload.IsMouseOver)
			{
				this.buttonDownload.Background = new SolidColorBrush(Color.FromRgb(0xd7, 0x63, 0x4a));
			}
			else
			{
				this.buttonDownload.Background = new SolidColorBrush(Color.FromRgb(0x21, 0x85, 0xd0));
			}
		}

		private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// The first progress report ends the pre-loading phase, and the label becomes e.g.
			// "42% Cancel" with the access-key '&' stripped.
			this.isPreLibLoading = false;
			this.buttonDownload.Content = e.ProgressPercentage + "% " + StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
			this.buttonDownload.ToolTip = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
		}

		private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Both flags are cleared before any file work, so StateLoadChanged fires even if a
			// later step throws.
			IsLibLoading = false;
			this.isPreLibLoading = false;

			try
			{
				if (e.Cancelled || e.Error != null)
				{
					this.buttonDownload.Content = StiLocalization.Get("NuGet", "Download");
					this.buttonDownload.ToolTip = StiLocalization.Get("NuGet", "Download");

					File.Delete(this.pathTempFileZipLibsVersion);
				}
				else
				{
					// The old final zip is deleted first because File.Move fails when the target
					// exists; File.Delete does not throw for a missing file.
					File.Delete(this.pathFileZipLibsVersion);
					File.Move(this.pathTempFileZipLibsVersion, this.pathFileZipLibsVersion);

					IsLibLoaded = true;
					UnZip(this.pathFileZipLibsVersion);
					this.buttonDownload.Content = StiLocalization.Get("Buttons", "Open");
					this.buttonDownload.ToolTip = StiLocalization.Get("Buttons", "Open");
				}
			}
			catch
			{
			}
		}
		#endregion

		#region Handlers
		private void ButtonSamples_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				Process.Start(this.Product.UrlSamples);
			}
			catch
			{
			}
		}

		private void ButtonNuget_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				Process.Start(this.Product.UrlGetNuget1);
			}
			catch
			{
			}
		}

        private void ButtonExtraNuget_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Process.Start(this.Product.UrlGetNuget2);
            }
            catch
            {
            }
        }

        private void ButtonNpm_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				Process.Start(this.Product.UrlGetNpm);
			}
			catch
			{
			}
		}

		private void ButtonMaven_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				Process.Start(this.Product.UrlGetMaven);
			}
			catch
			{
			}
		}

		private void ButtonDownload_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				// One button covers all three states: when loaded it opens the folder, when idle
				// it starts a download, and while loading it cancels.
				if (this.IsLibLoaded)
				{
					// Builds the same path as pathFolderLibs.
					Process.Start(Path.Combine(this.pathFolderRoot, this.Product.GetProductName(false)));
				}
				else if (!IsLibLoading)
				{
					this.DownloadLib();
				}
				else
				{
					this.CancelDownloadLib();
				}
			}
			catch
			{
			}
		}

		bool isPreLibLoading = false;
		private void ButtonDownload_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (isPreLibLoading)
			{
				this.buttonDownload.Content = StiLocalization.Get("Buttons", "Waiting");
				this.buttonDownload.ToolTip = StiLocalization.Get("Buttons", "Waiting");
			}

			this.CheckStateButtonDownload();
		}

		private void ButtonDownload_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (isPreLibLoading)
			{
				this.buttonDownload.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
				this.buttonDownload.ToolTip = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
			}

			this.CheckStateButtonDownload();
		}
		#endregion

		private void This_MouseLeave(object sender, MouseEventArgs e)
		{
			// The download button stays visible while a download runs or after it finishes, so the
			// progress or Open label remains reachable; every link button is hidden.
			if (!this.IsLibLoading && !IsLibLoaded)
			{
				this.buttonDownload.Visibility = Visibility.Collapsed;
			}

			this.buttonNuget1.Visibility = Visibility.Collapsed;
            this.buttonNuget2.Visibility = Visibility.Collapsed;
            this.buttonNpm.Visibility = Visibility.Collapsed;
			this.buttonMaven.Visibility = Visibility.Collapsed;
			this.buttonSamples.Visibility = Visibility.Collapsed;
		}

		private void This_MouseEnter(object sender, MouseEventArgs e)
		{
			this.buttonDownload.Visibility = Visibility.Visible;

			// Each link button appears only when the product has a URL for it.
			if (!string.IsNullOrEmpty(Product.UrlGetNuget1))
			{
				this.buttonNuget1.Visibility = Visibility.Visible;
			}

			if (!string.IsNullOrEmpty(Product.UrlGetNuget2))
			{
				this.buttonNuget2.Visibility = Visibility.Visible;
			}

			if (!string.IsNullOrEmpty(Product.UrlGetNpm))
			{
				this.buttonNpm.Visibility = Visibility.Visible;
			}

			if (!string.IsNullOrEmpty(Product.UrlGetMaven))
			{
				this.buttonMaven.Visibility = Visibility.Visible;
			}

			if (!string.IsNullOrEmpty(Product.UrlSamples))
			{
				this.buttonSamples.Visibility = Visibility.Visible;
			}

		}
	}
}
