/*
 * A WPF control that shows one developer build and lets the user download and run its installer.
 * The constructor binds the build, sets the button text from whether the installer already exists,
 * and shows the logo and license notices. The click handler does one of three things. While a
 * download is running it cancels it. If the installer file is already in the Downloads folder it
 * raises StartInstall and starts it. Otherwise it starts a WebClient download whose completion
 * callback starts the installer or deletes the partial file. The isAppLoading and isPreLibLoading
 * flags are shared by the click, mouse and progress handlers to decide the button's text and
 * color.
 */
using Stimulsoft.Accounts.Wpf.Account;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiUpdateProductControl : UserControl
	{
		#region Fields
		/// <summary>
		/// A new client is created for each download in the click handler, and CancelDownloadApp
		/// cancels it.
		/// </summary>
		WebClient downloadClient;
		IStiAccountUpdate accountUpdate;
		StiDeveloperBuild build;
		/// <summary>
		/// True from the start of a download until the first progress event or completion; while
		/// true, the mouse handlers show "Waiting" or "Cancel" on the button.
		/// </summary>
		bool isPreLibLoading;
		/// <summary>
		/// True from the start of a download until the completion callback; while true, a click
		/// cancels instead of starting again.
		/// </summary>
		bool isAppLoading;
		#endregion

		#region Methods
		void InvokeStartInstall()
		{
			this.StartInstall?.Invoke(this, null);
		}

		void Localize()
		{
			this.CheckStateButtonText();
			this.textShowMore.Text = StiLocalization.Get("Buttons", "ShowMore");
		}

		/// <summary>
		/// Shows "Install" when the installer file for this build has already been downloaded,
		/// otherwise "Download and Install".
		/// </summary>
		void CheckStateButtonText()
		{
			var filePath = this.GetExePath();

			this.buttonDownloadAndInstall.Content = File.Exists(filePath)
				? StiLocalization.Get("Buttons", "Install")
				: StiLocalization.Get("NuGet", "DownloadAndInstall");
		}

		/// <summary>
		/// False maps to Hidden rather than Collapsed, so the hidden text keeps its layout space.
		/// </summary>
		Visibility To(bool value)
		{
			if (!value)
				return Visibility.Hidden;
			return Visibility.Visible;
		}

		/// <summary>
		/// With build version V and app file name A this gives
		/// Downloads\Stimulsoft\Install\V\A-V.exe; the download target and the launch path both
		/// come from here.
		/// </summary>
		public string GetExePath()
		{
			return Path.Combine(
				Path.Combine(StiKnownFoldersHelper.GetDownloadsPath(),
					"Stimulsoft",
					"Install",
					build.Version),
				StiStimulsoftApps.StimulsoftCurrentAppFile + "-" + this.build.Version + ".exe");
		}

		/// <summary>
		/// Red while the pointer is over the button during a download, to mark a click as cancel;
		/// blue otherwise.
		/// </summary>
		void CheckBackgroundButtonInstall()
		{
			if (isAppLoading && buttonDownloadAndInstall.IsMouseOver)
				buttonDownloadAndInstall.Background = new SolidColorBrush(Color.FromRgb(215, 99, 74));
			else
				buttonDownloadAndInstall.Background =
					new SolidColorBrush(Color.FromRgb(33, 133, 208));
		}

		internal void CancelDownloadApp()
        {
			downloadClient.CancelAsync();
        }

		/// <summary>
		/// Called after a failed, canceled or unused download, so a partial file is never offered
		/// as "Install".
		/// </summary>
		void DeleteDownloadAppExe()
        {
			var exeFilePath = GetExePath();
			if (File.Exists(exeFilePath))
				File.Delete(exeFilePath);

			buttonDownloadAndInstall.Content = StiLocalization.Get("NuGet", "DownloadAndInstall");
		}
		#endregion

		#region StiUpdateProductControl
		internal StiUpdateProductControl(IStiAccountUpdate accountUpdate, StiDeveloperBuild build, bool showInstallButton)
		{
			this.InitializeComponent();
			this.accountUpdate = accountUpdate;
			this.build = build;
			this.DataContext = build;

			this.Localize();
			// Exactly one of the two logos is visible: the plain one at 1x scale, the _x2 one at
			// any other scale.
			this.imageLogo.Visibility = StiScale.Id == SystemScaleID.x1 ? Visibility.Visible : Visibility.Collapsed;
			this.imageLogo_x2.Visibility = StiScale.Id != SystemScaleID.x1 ? Visibility.Visible : Visibility.Collapsed;
			this.buttonDownloadAndInstall.Visibility = showInstallButton ? Visibility.Visible : Visibility.Collapsed;

			#region Check State License
			var isTrial = StiLicenseKeyValidator.IsTrial(StiLicense.LicenseKey);
			// The variable holds the negation of the validator result, so both notices below
			// appear only when the key is not valid on any platform, and the renewal notice
			// additionally requires a non-trial key.
			var isValidOnAnyPlatform = !StiLicenseKeyValidator.IsValidOnAnyPlatform(StiLicense.LicenseKey);

			this.textRenewal.Visibility = To(isValidOnAnyPlatform && !isTrial);
			this.textTrial.Visibility = To(isValidOnAnyPlatform);
			#endregion

			this.textAppName.Text = StiStimulsoftApps.StimulsoftCurrentAppName;
		}

		#endregion

		#region Handlers
		private void HyperlinkShowMore_Click(object sender, RoutedEventArgs e)
		{
			var window = new StiUpdateShowMoreWindow(this.build);
			StiWindowHelper.SetOwner(window, this.accountUpdate.IntPtrOwner);
			window.ShowDialog();
		}

		private void ButtonDownloadAndInstall_MouseLeave(object sender, MouseEventArgs e)
		{
			// Restores "Waiting" when the pointer leaves before the first progress event replaces
			// the text.
			if (isPreLibLoading)
				buttonDownloadAndInstall.Content = StiLocalization.Get("Buttons", "Waiting");

			this.CheckBackgroundButtonInstall();
		}

		private void ButtonDownloadAndInstall_MouseMove(object sender, MouseEventArgs e)
		{
			if (isPreLibLoading)
				buttonDownloadAndInstall.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

			this.CheckBackgroundButtonInstall();
		}

		async void ButtonDownloadAndInstall_Click(object clickSender, RoutedEventArgs clickArgs)
		{
			// Marked handled so the click does not bubble further.
			clickArgs.Handled = true;

			try
			{
				if (isAppLoading)
				{
					this.CancelDownloadApp();
				}
				else
				{
					var filePath = this.GetExePath();
					if (File.Exists(filePath))
					{
						this.InvokeStartInstall();
						Process.Start(filePath);
						return;
					}

					isAppLoading = true;
					// Both flags are set before the client exists; the completion callback clears
					// them on success, error and cancel alike.
					isPreLibLoading = true;

					downloadClient = new WebClient();
					downloadClient.Proxy = StiProxy.GetProxy();
					// Asks for gzip-encoded content.
					downloadClient.Headers[HttpRequestHeader.AcceptEncoding] = "gzip";
					downloadClient.DownloadProgressChanged += DownloadClient_DownloadProgressChanged;
					downloadClient.DownloadFileCompleted += (sender, e) =>
					{
						isAppLoading = false;
						isPreLibLoading = false;

						// A web error other than a cancel deletes the partial file and reports the
						// inner exception's message when there is one.
						if (e.Error is WebException && (e.Error as WebException).Status != WebExceptionStatus.RequestCanceled)
						{
							this.DeleteDownloadAppExe();
							this.accountUpdate.SetError(e.Error.InnerException != null ? e.Error.InnerException.Message : e.Error.Message);
						}
						else
						{
							if (e.Cancelled)
								this.DeleteDownloadAppExe();
							else
							{
								try
								{
									// The installer is launched only while the account window is
									// still open; otherwise the downloaded file is removed.
									if (accountUpdate != null && !accountUpdate.IsClosed)
									{
										var path = this.GetExePath();
										if (File.Exists(path))
										{
											buttonDownloadAndInstall.Content = StiLocalization.Get("Buttons", "Install");
											this.InvokeStartInstall();
											Process.Start(path);
										}
									}
									else
										this.DeleteDownloadAppExe();
								}
								catch
								{
								}
							}
						}
					};

					var directory = Path.GetDirectoryName(filePath);
					if (!Directory.Exists(directory))
						Directory.CreateDirectory(directory);

					// The URL is lowercased and any "stimulsoft-ultimate" or "stimulsoft-reports"
					// part is replaced by the current app's file name, so a link to the Reports
					// package fetches the current app's installer instead.
					var fileUrl = this.build.Url.ToLowerInvariant();
					var search = "Stimulsoft-Ultimate".ToLowerInvariant();
					if (fileUrl.Contains(search))
						fileUrl = fileUrl.Replace(search, StiStimulsoftApps.StimulsoftCurrentAppFile.ToLowerInvariant());

					search = "Stimulsoft-Reports".ToLowerInvariant();
					if (fileUrl.Contains(search))
						fileUrl = fileUrl.Replace(search, StiStimulsoftApps.StimulsoftCurrentAppFile.ToLowerInvariant());

					await downloadClient.DownloadFileTaskAsync(new Uri(fileUrl), filePath);
				}
			}
			catch (Exception ex)
			{
				// A canceled request that surfaces as a WebException with status RequestCanceled
				// is expected after CancelDownloadApp and is not reported.
				if (ex is WebException && (ex as WebException).Status == WebExceptionStatus.RequestCanceled) 
					return;

				this.accountUpdate.SetError(ex.Message);
			}
		}

		private void DownloadClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
		{
			// The first progress event ends the "Waiting" phase, so the mouse handlers stop
			// overwriting the percentage text.
			this.isPreLibLoading = false;
			// For example, 42 percent gives "42% Cancel"; the & access-key marker is removed from
			// the localized word.
			buttonDownloadAndInstall.Content = e.ProgressPercentage.ToString() + "% " + StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

			if (buttonDownloadAndInstall.IsMouseOver)
				buttonDownloadAndInstall.Background = new SolidColorBrush(Color.FromRgb(215, 99, 74));
		}
		/// <summary>
		/// Raised just before the installer process starts, with null event args.
		/// </summary>
		public event EventHandler StartInstall; 
		#endregion
	}
}
