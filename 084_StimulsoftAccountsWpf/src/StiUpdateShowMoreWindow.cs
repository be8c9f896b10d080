/*
 * A dialog that shows one build's version, date and description and, once loaded, its list of
 * changes. Window position and size are restored in the constructor and saved when the window
 * closes. On Loaded the changes are fetched on a background thread while a progress indicator
 * spins. They are then split into new features, enhancements and fixed bugs and rendered as
 * bulleted paragraphs in a FlowDocument. An empty list or a failure shows a single message
 * instead.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf
{
	public partial class StiUpdateShowMoreWindow : StiWindow
	{
		#region Fields
		private StiDeveloperBuild build;
		private List<StiDeveloperBuildModification> modifications;
		#endregion

		#region Properties
		public bool SetUp { get; set; }
		#endregion

		#region Methods
		private void Localize()
		{
			// The localized format string receives the build version as its {0} argument.
			this.Title = string.Format(StiLocalization.Get("Report", "WhatsNewInVersion"), build.Version);

			// The & access-key marker is swapped for WPF's _ marker.
			buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
		}
		#endregion

		#region StiUpdateShowMoreWindow
		internal StiUpdateShowMoreWindow(StiDeveloperBuild build)
		{
			InitializeComponent();
			StiWindowHelper.LoadStateWindow(this);

			this.build = build;

			this.Localize();
			
			textBlockVersion.Text = this.build.Version;
			// The month name follows the current culture, for example "05 March 2021".
			textBlockDate.Text = this.build.Date.ToString("dd MMMM yyyy");
			textBlockDescription.Text = this.build.Description;
			textBlockAppName.Text = StiStimulsoftApps.StimulsoftCurrentAppName;
		}
		#endregion

		#region Handlers

		void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape) Close();
		}

		void This_OkClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		async void This_Loaded(object sender, RoutedEventArgs e)
		{
			// The finally block hides the spinner whether loading succeeds or throws.
			progressControl.IsActive = true;

			try
			{
				// The fetch runs on a thread-pool thread; the code after the await runs back on
				// the UI thread and can touch controls.
				this.modifications = await this.RetrieveModificationsAsync(this.build.Version);

				if (modifications.Count == 0)
				{
					textMessage.Text = StiLocalization.Get("Report", "NoFixes");
					textMessage.Visibility = Visibility.Visible;
				}
				else
				{
					ShowModifications();

					textModifications.Visibility = Visibility.Visible;
					panelTitle.Visibility = Visibility.Visible;
					separator2.Visibility = Visibility.Visible;
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one from the background fetch, is shown as text in the
				// window instead of escaping the async void handler.
				textMessage.Text = ex.Message;
				textMessage.Visibility = Visibility.Visible;
			}
			finally
			{
				progressControl.IsActive = false;
			}
		}

		private void This_Closed(object sender, EventArgs e)
		{
			StiWindowHelper.SaveStateWindow(this);
		}
		#endregion

		#region NewModificationsWindow

		/// <summary>
		/// Sections appear in the fixed order Add, Upd, Fix, and a type with no entries gets no
		/// heading. Entries of any other type are not shown.
		/// </summary>
		private void ShowModifications()
		{
			if (modifications == null) 
				return;

			var messages = modifications.ToList();
			var listAdd = messages.Where(m => m.Type == StiDeveloperBuildModificationType.Add).ToList();
			var listUpd = messages.Where(m => m.Type == StiDeveloperBuildModificationType.Upd).ToList();
			var listFix = messages.Where(m => m.Type == StiDeveloperBuildModificationType.Fix).ToList();

			var document = new FlowDocument();

			if (listAdd.Any())
				document.Blocks.Add(BuildModifications(listAdd, StiLocalization.Get("Report", "NewFeatures"), true, false, false));

			if (listUpd.Any())
				document.Blocks.Add(BuildModifications(listUpd, StiLocalization.Get("Report", "Enhancements"), false, true, false));

			if (listFix.Any())
				document.Blocks.Add(BuildModifications(listFix, StiLocalization.Get("Report", "FixedBugs"), false, false, true));

			this.textModifications.Document = document;
		}

		/// <summary>
		/// Wraps the synchronous RetrieveModifications in Task.Run so the UI thread stays
		/// responsive.
		/// </summary>
		private async Task<List<StiDeveloperBuildModification>> RetrieveModificationsAsync(string version)
		{
			return await Task.Run(() => 
			{
				return this.RetrieveModifications(version);
			});
		}

		/// <summary>
		/// The three flags only choose the bullet image; if several were true, fix would override
		/// upd, which would override add. The callers pass exactly one.
		/// </summary>
		private Paragraph BuildModifications(List<StiDeveloperBuildModification> list, string header, bool isAdd, bool isUpd, bool isFix)
		{
			var text = new Paragraph { FontSize = 12 };

			text.Inlines.Add(new Bold(new Run(header) { FontSize = 14 }));

			text.Inlines.Add(new LineBreak());

			list.ForEach(m =>
			{
				var imageName = "add";
				if (isUpd) imageName = "upd";
				if (isFix) imageName = "fix";

				// The bullet is a thin 3×22 colored strip placed before each entry.
				var decorator = new BulletDecorator
				{
					Bullet =
						new Image
						{
							Width = 3,
							Height = 22,
							Source = new BitmapImage(
								new Uri("pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Update/Images/" + imageName + ".png",
									UriKind.RelativeOrAbsolute))
						},
					Margin = new Thickness(1, 1, 4, 1)
				};

				// The replacement does not overlap, so "Done.." becomes "Done." but "Done..."
				// becomes "Done..".
				var msg = m.Description.Replace("..", ".");

				text.Inlines.Add(decorator);

				text.Inlines.Add(new Run(msg) { BaselineAlignment = BaselineAlignment.Center });

				text.Inlines.Add(new LineBreak());
			});

			return text;
		}

		/// <summary>
		/// At any scale other than 1x the _x2 image is used and stretched uniformly. For example,
		/// "add" becomes .../Update/Images/add_x2.png.
		/// </summary>
		public static Image SetScaleBitmapImage(string imagePath, double width, double height)
		{
			var mode = Stretch.None;

			if (StiScale.Id != SystemScaleID.x1)
			{
				imagePath += "_x2";
				mode = Stretch.Uniform;
			}

			imagePath = "pack://application:,,,/Stimulsoft.Accounts.Wpf;component/Update/Images/" + imagePath + ".png";

			return new Image
			{
				Margin = new Thickness(4),
				Height = height,
				Stretch = mode,
				Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute)),
				IsHitTestVisible = false
			};
		}

		/// <summary>
		/// Re-renders every modification; the document is rebuilt from the full list each time.
		/// </summary>
		private void ApplyFilter()
		{
			this.ShowModifications();
		}
		#endregion
	}
}
