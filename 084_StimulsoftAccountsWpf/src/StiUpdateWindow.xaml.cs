/*
 * Shows which product builds are newer than the running version and lets the user start installing
 * one. When the window loads, it fetches the build list, keeps only strictly newer versions, sorts
 * them newest date first and adds one product control per build. If a control raises its install
 * request, the window raises StartInstall and closes. Failures and an empty result replace the
 * list with a message. The window's saved size and position are restored in the constructor and
 * saved again when it closes.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Server.Objects;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Accounts.Wpf.Account;
using System.Windows.Interop;
using Stimulsoft.Accounts.Wpf.Helper;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;


namespace Stimulsoft.Accounts.Wpf
{
	public partial class StiUpdateWindow : StiWindow, Base.Server.IStiUpdateWindow, IStiAccountUpdate
	{
		public event EventHandler StartInstall;
		/// <summary>
		/// Raises StartInstall with null event args; nothing happens if no handler is attached.
		/// </summary>
		private void InvokeStartInstall()
		{
			if (this.StartInstall != null)
			{
				this.StartInstall.Invoke(this, null);
			}
		}

		/// <summary>
		/// Sets the native owner through WindowInteropHelper before showing, so the dialog stays
		/// modal to a Win32 window handle rather than a WPF Window.
		/// </summary>
		public new Nullable<bool> ShowDialog(IntPtr intPtr)
		{
			this.IntPtrOwner = intPtr;

			var helper = new WindowInteropHelper(this);
			helper.Owner = intPtr;

			return base.ShowDialog();
		}

		/// <summary>
		/// The interface's ShowDialog shows the window with no native owner set.
		/// </summary>
		Nullable<bool> Base.Server.IStiUpdateWindow.ShowDialog()
		{
			return base.ShowDialog();
		}

		public bool IsClosed { get; set; }

		public IntPtr IntPtrOwner { get; set; }

		public StiUpdateWindow()
		{
			// InitializeComponent must run first because Localize writes to named controls that it
			// creates.
			this.InitializeComponent();
			this.Localize();

			StiWindowHelper.LoadStateWindow(this);

			// The handler waits for SourceInitialized so the buttons are hidden only once the
			// window has its native source.
			this.SourceInitialized += (x, y) =>
			{
				this.HideMinimizeAndMaximizeButtons();
			};
		}

		/// <summary>
		/// Holds the full fetched list, before filtering, so CurrentBuild can still find the
		/// installed version.
		/// </summary>
		internal List<StiDeveloperBuild> AllBuilds { get; private set; }

		internal StiDeveloperBuild CurrentBuild
		{
			get
			{
				if (this.AllBuilds == null) return null;
				// Compares against ShortVersion, so a build listed without the trailing ".0" still
				// matches the running version.
				return this.AllBuilds.FirstOrDefault(v => v.Version == ShortVersion);
			}
		}

		public static string ShortVersion
		{
			get
			{
				// Strips one trailing ".0", so "1.2.0" gives "1.2" and "1.2.3" is returned
				// unchanged.
				if (!Base.StiVersion.VersionStr.EndsWith(".0")) return Base.StiVersion.VersionStr;
				return Base.StiVersion.VersionStr.Substring(0, Base.StiVersion.VersionStr.Length - 2);
			}
		}

		private void Localize()
		{
			this.Title = Base.Localization.StiLocalization.Get("Permissions", "SystemUpdate");
			// WPF marks access keys with "_", so the "&" marker in the localized text is
			// converted.
			this.buttonOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");

			string version = Base.StiVersion.VersionStr;
			if (version.EndsWith(".0")) version = version.Substring(0, version.Length - 2);

			this.textBlockWhatsNew.Text = string.Format(Base.Localization.StiLocalization.Get("Report", "WhatsNewInVersion"), version);
		}

		private void Build(StiDeveloperBuilds builds)
		{
			bool showInstallButton = true;

			// Only the first control gets an install button, and after sorting in This_Loaded that
			// is the build with the latest date. A dot separator follows every control, including
			// the last.
			builds.All.ForEach((b) =>
			{
				var builder = new StiUpdateProductControl(this, b, showInstallButton);
				builder.StartInstall += Control_StartInstall;
				showInstallButton = false;
				this.builds.Children.Add(builder);
				this.builds.Children.Add(new StiHorizontalDotSeparator());
			});
		}

		public void SetError(string message)
		{
			this.textMessage.Text = message;
			this.textMessage.Visibility = Visibility.Visible;
			this.builds.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Returns true only if the build's version is strictly newer, comparing major, then minor,
		/// then build. For example, 1.2.3 against 1.3.0 is newer on minor, while 1.2.3 against
		/// 1.2.3 is not. It returns false if either version fails to decode.
		/// </summary>
		private bool AllowBuild(StiDeveloperBuild developerBuild)
		{
			int versionCurrentBuildMajor;
			int versionCurrentBuildMinor;
			int versionCurrentBuildBuild;
			if (!Base.Helpers.StiBuildHelper.DecodeVersion(Base.StiVersion.VersionStr, out versionCurrentBuildMajor, out versionCurrentBuildMinor, out versionCurrentBuildBuild)) return false;

			int versionNextBuildMajor;
			int versionNextBuildMinor;
			int versionNextBuildBuild;
			if (!Base.Helpers.StiBuildHelper.DecodeVersion(developerBuild.Version, out versionNextBuildMajor, out versionNextBuildMinor, out versionNextBuildBuild)) return false;

			if (versionCurrentBuildMajor < versionNextBuildMajor) return true;
			if (versionCurrentBuildMajor == versionNextBuildMajor && versionCurrentBuildMinor < versionNextBuildMinor) return true;
			return versionCurrentBuildMajor == versionNextBuildMajor && versionCurrentBuildMinor == versionNextBuildMinor && versionCurrentBuildBuild < versionNextBuildBuild;
		}

		/// <summary>
		/// Raises the window's own StartInstall event first, then closes, so handlers run while the
		/// window is still open.
		/// </summary>
		private void Control_StartInstall(object sender, EventArgs e)
		{
			this.InvokeStartInstall();
			this.Close();
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape) this.Close();
		}

		private void This_OkClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The progress indicator is switched off in finally, so it stops whether the fetch
		/// succeeds or fails.
		/// </summary>
		private async void This_Loaded(object sender, RoutedEventArgs e)
		{
			this.progressControl.IsActive = true;
			try
			{
				StiDeveloperBuilds builds = await StiUserInfo.Connection.Developers.Builds.GetAsync();
				this.AllBuilds = builds.All;
			    if (builds == null || builds.All == null || builds.All.Count == 0 || !builds.All.Any(this.AllowBuild))
			    {
			        SetError(Base.Localization.StiLocalization.Get("Report", "NoNewVersions"));
			    }
			    else
			    {
			        // ToList creates new lists, so AllBuilds keeps referring to the unfiltered
			        // list.
			        builds.All = builds.All.Where(this.AllowBuild).ToList();
			        builds.All = builds.All.OrderByDescending(b => b.Date).ToList();

			        this.Build(builds);
			    }
                // The "what's new" block is shown only when the installed version appears in the
                // fetched list.
                this.textBlockWhatsNewParent.Visibility = this.CurrentBuild != null ? Visibility.Visible : Visibility.Collapsed;
			}
			catch (Exception ex)
			{
				this.SetError(ex.Message);
			}
			finally
			{
				this.progressControl.IsActive = false;
			}

            this.builds.Visibility = System.Windows.Visibility.Visible;
		}

		private void This_Closed(object sender, EventArgs e)
		{
			StiWindowHelper.SaveStateWindow(this);
			// IsClosed lets callers tell that the window has closed after the window state has
			// been saved.
			this.IsClosed = true;
		}
	    
		private void HyperlinkWhatsNew_Click(object sender, RoutedEventArgs e)
		{
            var window = new StiUpdateShowMoreWindow(this.CurrentBuild);
		    window.Owner = this;
			window.ShowDialog();
		}
	}
}

namespace Stimulsoft.Accounts.Wpf.Helper
{
	public static class StiAccountScaleImageHelper
	{
		/// <summary>
		/// Only the x2 scale changes the file name. The ref parameter lets the method configure the
		/// caller's Image in place.
		/// </summary>
		public static void SetImage(ref Image image, string path, int width, int height)
		{
			// Only the x2 scale uses the "_x2" image; every other scale loads the base file.
			var buttonScale16Name = Base.StiScale.Id == Base.SystemScaleID.x2 ? @"_x2" : string.Empty;
			string imageUri = "/Stimulsoft.Accounts.Wpf;component/Images/" + path + buttonScale16Name + ".png";

			image.Width = width;
			image.Height = height;
			image.Stretch = Stretch.Uniform;
			image.Source = new BitmapImage(new Uri(imageUri, UriKind.RelativeOrAbsolute));
			image.IsHitTestVisible = false;
		}

		/// <summary>
		/// The suffix comes from the clamped icon scale through ToIconName, unlike the overload
		/// above, which checks only for x2.
		/// </summary>
		public static void SetImage(string path, ref Image image, int width, int height)
		{
			var currentScale = Base.StiScale.IconId;
			// Scales above x200 reuse the x200 images.
			if (currentScale > Base.SystemScaleIconID.x200) currentScale = Base.SystemScaleIconID.x200;

			string imageUri = "/Stimulsoft.Accounts.Wpf;component/Images/" + path + Base.StiScaleUI.ToIconName(currentScale) + ".png";
			image.Width = width;
			image.Height = height;
			image.Stretch = Stretch.Uniform;
			image.Source = new BitmapImage(new Uri(imageUri, UriKind.RelativeOrAbsolute));
			image.IsHitTestVisible = false;
		}

		/// <summary>
		/// Builds the same resource URI as the second SetImage overload but returns a new
		/// non-hit-testable Image.
		/// </summary>
		public static Image GetImage(string path, int width, int height)
		{
			var currentScale = Base.StiScale.IconId;
			if (currentScale > Base.SystemScaleIconID.x200) currentScale = Base.SystemScaleIconID.x200;


			string imageUri = "/Stimulsoft.Accounts.Wpf;component/Images/" + path + Base.StiScaleUI.ToIconName(currentScale) + ".png";
			return new Image
			{
				Width = width,
				Height = height,
				Stretch = Stretch.Uniform,
				Source = new BitmapImage(new Uri(imageUri, UriKind.RelativeOrAbsolute)),
				IsHitTestVisible = false
			};
		}

		/// <summary>
		/// Returns only the bitmap at the clamped icon scale, leaving sizing to the caller.
		/// </summary>
		public static BitmapImage GetSuperBitmapImage(string path)
		{
			var currentScale = Base.StiScale.IconId;
			if (currentScale > Base.SystemScaleIconID.x200) currentScale = Base.SystemScaleIconID.x200;

			return new BitmapImage(new Uri(@"/Stimulsoft.Accounts.Wpf;component/Images/" + path +
			                               Base.StiScaleUI.ToIconName(currentScale) + @".png", UriKind.RelativeOrAbsolute));
		}
	}
}

namespace Stimulsoft.Accounts.Wpf
{
    public enum StiViewItemsMode
    {
        All,
        OnlyFolder,
        OnlyReports
    }
}
