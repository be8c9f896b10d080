/*
 * Adds the designer's status bar row to the footer panel: a unit selector, an optional
 * report-checker button, the selected component's name, the current tool's location text, and a
 * progress area for cloud saving and loading. Init must run first, since it creates every control
 * the other members touch and subscribes to the designer's RefreshStatusBar and
 * ShowingReportCheckerResults events. On refresh, the controls are enabled or cleared depending on
 * whether a report is loaded. Picking a unit replaces the report's unit and refreshes the
 * designer. The checker button toggles a popup that runs the report checks, and after checker
 * results a balloon appears over that button when messages exist.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

using Primitives = System.Windows.Controls.Primitives;
using Units = Stimulsoft.Report.Units;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Localization;
using ObtaFen.Check;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using ObtaFen.Tools;
using Stimulsoft.Report.Design;
using ObtaFen.Services;
#endregion			

namespace ObtaFen.Toolbars
{
	public sealed class StiCloudStatusBarService : StiCloudToolbarService
	{
		#region Fields
		private StatusBarButtonV2 buttonUnits;
		private TextBlock textBlockUnit;
		/// <summary>
		/// Stays null when the ShowReportChecker status bar option is off, so the code here that
		/// enables it or adds it to the row checks for null first.
		/// </summary>
		internal StatusBarButtonV2 sbpReportChecker;
		private TextBlock textBlockCheckReport;
		private TextBlock labelLocation;
		internal TextBlock labelComponentName;
		private TextBlock labelReportSaving;
		private StackPanel panelCloudProgress;
		/// <summary>
		/// Created once in Init and reused; each click on the checker button replaces its content
		/// with a fresh check control.
		/// </summary>
		internal Primitives.Popup popupReportChecker;
		private DispatcherTimer timerPopup;

		/// <summary>
		/// Set for 200 ms after the checker popup closes. While it is set, clicks on the checker
		/// button are ignored, so a click on the button that itself closed the popup (StaysOpen is
		/// false) does not reopen it at once.
		/// </summary>
		private bool LockPopup;
		#endregion

		#region Methods

		public override void Localize()
		{
			base.Localize();

			// The unit label shows the current page's unit; it is skipped until Init has created
			// the label and a report exists.
			if (textBlockUnit != null && Report != null)
				textBlockUnit.Text = Report.GetCurrentPage().Unit.ToString();

			if (textBlockCheckReport != null)
				textBlockCheckReport.Text = StiLocalization.Get("MainMenu", "menuCheckIssues");
		}

		public override void Init(StiDesignerControl designer)
		{
			base.Init(designer);

			buttonUnits = new StatusBarButtonV2();
			buttonUnits.Click += buttonUnitClick;

			textBlockUnit = new TextBlock
			{
				Margin = new Thickness(4, 0, 4, 0),
				Foreground = Brushes.White,
				VerticalAlignment = VerticalAlignment.Center,
			};

			var unitButtonContent = new StackPanel
			{
				Orientation = Orientation.Horizontal,
				IsHitTestVisible = false
			};

			// Draws an upward triangle 6 wide and 3 high after the unit name; the unit menu opens
			// above the button.
			var triangleButton = new Path()
			{
				Data = System.Windows.Media.Geometry.Parse("M0,3 L6,3 L3,0 L0,3z"),
				Fill = Brushes.White,
				Width = 6,
				Height = 3,
				Margin = new Thickness(0, 2, 4, 2)
			};

			unitButtonContent.Children.Add(textBlockUnit);
			unitButtonContent.Children.Add(triangleButton);

			buttonUnits.Content = unitButtonContent;

			// The checker button and its caption exist only when this option is on; otherwise
			// sbpReportChecker and textBlockCheckReport stay null.
			if (StiOptions.Designer.Toolbars.StatusBar.ShowReportChecker)
			{
				sbpReportChecker = new StatusBarButtonV2();
				sbpReportChecker.Click += OnSbpReportChecker_Click;
				sbpReportChecker.Name = "sbpReportChecker";
				sbpReportChecker.Margin = new Thickness(2);
				
				var spBackButton = new StackPanel
				{
					Orientation = Orientation.Horizontal,
				};

				// A right-pointing triangle 6 wide and 12 high, placed before the checker caption.
				var triangleButtonChecker = new Path()
				{
					Data = System.Windows.Media.Geometry.Parse("M0,0 L6,6 L0,12 L0,0"),
					Fill = Brushes.White,
					Width = 6,
					Height = 12,
					Margin = new Thickness(2)
				};

				spBackButton.Children.Add(triangleButtonChecker);

				textBlockCheckReport = new TextBlock
				{
					Margin = new Thickness(2, 0, 2, 0),
					VerticalAlignment = VerticalAlignment.Center,
					Text = StiLocalization.Get("MainMenu", "menuCheckIssues")
				};

				spBackButton.Children.Add(textBlockCheckReport);

				sbpReportChecker.Content = spBackButton;

				sbpReportChecker.SetValue(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
				sbpReportChecker.SetValue(Control.VerticalContentAlignmentProperty, VerticalAlignment.Stretch);
			}

			// The popup and its lock timer are created whatever the option, so the close handler
			// and click handler can rely on both.
			popupReportChecker = new System.Windows.Controls.Primitives.Popup();

			popupReportChecker.Closed += popupReportChecker_Closed;

			timerPopup = new DispatcherTimer
			{
				Interval = TimeSpan.FromMilliseconds(200)
			};
			timerPopup.Tick += timerPopup_Tick;


			this.labelLocation = new TextBlock
			{
				IsHitTestVisible = false,
				Margin = new Thickness(10, 0, 10, 0),
				Foreground = Brushes.White,
				VerticalAlignment = VerticalAlignment.Center,
				HorizontalAlignment = HorizontalAlignment.Center,
				MinWidth = 130,
				MaxWidth = 250,
			};
			this.labelComponentName = new TextBlock
			{
				IsHitTestVisible = false,
				Margin = new Thickness(3, 0, 3, 0),
				Foreground = Brushes.White,
				VerticalAlignment = VerticalAlignment.Center,
				TextAlignment = TextAlignment.Center,
				MinWidth = 100,
				MaxWidth = 200
			};

			this.labelReportSaving = new TextBlock
			{
				IsHitTestVisible = false,
				Margin = new Thickness(10, 0, 10, 0),
				Foreground = Brushes.White,
				VerticalAlignment = VerticalAlignment.Center,
				HorizontalAlignment = HorizontalAlignment.Center,
			};

			// Progress handlers are attached only when an account is present at Init. The start
			// events set the caption and show panelCloudProgress, and the completed events hide
			// it. The save events also set Designer.IsCloudSaving to true and back to false.
			if (StiAccountSettings.CurrentAccount != null)
			{
				StiAccountSettings.CurrentAccount.Actions.SaveReportStart += (a, b) =>
				{
					Designer.IsCloudSaving = true;

					if (labelReportSaving != null)
						labelReportSaving.Text = StiLocalization.Get("DesignerFx", "SavingReport");

					panelCloudProgress.Visibility = Visibility.Visible;
				};

				StiAccountSettings.CurrentAccount.Actions.SaveReportCompleted += (a, b) =>
				{
					Designer.IsCloudSaving = false;

					if (labelReportSaving != null)
						labelReportSaving.Text = StiLocalization.Get("DesignerFx", "SavingReport");

					panelCloudProgress.Visibility = Visibility.Collapsed;
				};

				StiAccountSettings.CurrentAccount.Actions.OpenReportStart += (a, b) =>
				{
					if (labelReportSaving != null)
						labelReportSaving.Text = StiLocalization.Get("DesignerFx", "LoadingReport");

					panelCloudProgress.Visibility = Visibility.Visible;
				};

				StiAccountSettings.CurrentAccount.Actions.OpenReportCompleted += (a, b) =>
				{
					if (labelReportSaving != null)
						labelReportSaving.Text = StiLocalization.Get("DesignerFx", "LoadingReport");

					panelCloudProgress.Visibility = Visibility.Collapsed;
				};
			}

			// Starts collapsed and holds a separator, labelReportSaving and a spinning progress
			// control; only the account handlers above change its visibility.
			panelCloudProgress = new StackPanel
			{
				Orientation = Orientation.Horizontal,
				Visibility = Visibility.Collapsed,
			};

			var pc = new ProgressWhiteControl
			{
				IsActive = true
			};

			panelCloudProgress.Children.Add(GetSeparetor());
			panelCloudProgress.Children.Add(labelReportSaving);
			panelCloudProgress.Children.Add(pc);

			// The order of children fixes the left-to-right layout: units, separator, checker (if
			// any), separator, component name, separator, location, then the progress panel.
			var overrideContainers = new StackPanel
			{
				Margin = new Thickness(10, 0, 0, 0),
				HorizontalAlignment = HorizontalAlignment.Left,
				Orientation = Orientation.Horizontal,
			};

			overrideContainers.Children.Add(buttonUnits);
			overrideContainers.Children.Add(GetSeparetor());
			if (sbpReportChecker != null)
				overrideContainers.Children.Add(sbpReportChecker);
			overrideContainers.Children.Add(GetSeparetor());
			overrideContainers.Children.Add(labelComponentName);
			overrideContainers.Children.Add(GetSeparetor());
			overrideContainers.Children.Add(labelLocation);
			overrideContainers.Children.Add(panelCloudProgress);

			this.Designer.panelFooter.Children.Add(overrideContainers);

			// From here on, the designer's refresh and checker-result events drive the status bar
			// through the handlers below.
			designer.RefreshStatusBar += OnRefreshStatusBar;
			designer.ShowingReportCheckerResults += designerShowingReportCheckerResults;
		}

		/// <summary>
		/// A fresh separator is made per call because a WPF element can have only one parent. The
		/// 2-wide rectangle has a dashed white stroke (2 on, 2 off) and is clipped to x 1 to 2, so
		/// only a one-pixel dashed column 35 high shows.
		/// </summary>
		private Rectangle GetSeparetor()
		{
			Rectangle separator = new Rectangle
			{
				Width = 2,
				Height = 35,
				Stroke = Brushes.White,
				IsHitTestVisible = false,
				StrokeDashArray = new DoubleCollection(new List<double> { 2.0, 2.0 }),
				Opacity = 0.6,
				Margin = new Thickness(2, 0, 3, 0),
				Clip = new RectangleGeometry
				{
					Rect = new Rect(1, 0, 1, 35)
				}
			};

			return separator;
		}

		public override void Dispose()
		{
			base.Dispose();

			this.labelLocation = null;
			this.buttonUnits = null;
		}

		/// <summary>
		/// Starting the lock here, rather than in the click handler, covers every way the popup can
		/// close.
		/// </summary>
		private void popupReportChecker_Closed(object sender, EventArgs e)
		{
			LockPopup = true;
			timerPopup.Start();
		}

		private void timerPopup_Tick(object sender, EventArgs e)
		{
			timerPopup.Stop();
			LockPopup = false;
		}

		private async void OnSbpReportChecker_Click(object sender, RoutedEventArgs e)
		{
			if (LockPopup) return;

			// A click while the popup is open closes it, which makes the button a toggle.
			if (popupReportChecker.IsOpen)
			{
				popupReportChecker.IsOpen = false;
				return;
			}

			popupReportChecker.Placement = Primitives.PlacementMode.Top;
			popupReportChecker.PlacementTarget = Designer.panelFooter;
			popupReportChecker.VerticalOffset = -2;
			popupReportChecker.HorizontalOffset = 2;
			popupReportChecker.Height = 450;
			popupReportChecker.AllowsTransparency = true;
			popupReportChecker.PopupAnimation = Primitives.PopupAnimation.Slide;

			// The popup width is 80% of the root window's width, capped at 800. A 900-wide window
			// gives 720; a 1200-wide one gives 960, which is cut to 800.
			double width = Designer.Parameters.GetRootWindow().ActualWidth * 0.8;
			width = Math.Min(width, 800);

			var border = new Border
			{
				MaxWidth = width,
				Background = Brushes.White,
				BorderBrush = Brushes.Gray,
				BorderThickness = new Thickness(1)
			};

			StiCheckStatusControl checkControl = new StiCheckStatusControl();
			border.Child = checkControl;

			popupReportChecker.Child = border;

			// BuildChecksAsync starts on the dispatcher after 0.1 s, while this handler awaits 300
			// ms before opening the popup. The check control is already attached, so results
			// appear in it whenever they finish. The timer stops on its first tick, so the checks
			// run once per click.
			DispatcherTimer checkTimer = new DispatcherTimer
			{
				Interval = TimeSpan.FromSeconds(0.1)
			};

			checkTimer.Tick += async delegate
			{
				checkTimer.Stop();
				await checkControl.BuildChecksAsync(this.Designer.Report);
			};

			checkTimer.Start();

			await System.Threading.Tasks.Task.Delay(300);

			// With StaysOpen false, a click outside closes the popup and raises Closed, which sets
			// the lock.
			popupReportChecker.StaysOpen = false;
			popupReportChecker.IsOpen = true;
		}

		/// <summary>
		/// The menu is rebuilt on each click, and each item's check mark comes from testing the
		/// report's current unit type, so it reflects changes made elsewhere. It opens above the
		/// units button.
		/// </summary>
		private void buttonUnitClick(object sender, RoutedEventArgs e)
		{
			var contextMenu = new StiContextMenu();

			buttonUnits.Foreground = Brushes.Black;

			var tbMenuCentimeters = new StiMenuItem
			{
				IsChecked = Designer.Report.Unit is Units.StiCentimetersUnit,
				Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters")
			};
			tbMenuCentimeters.Click += tbCentimetersClick;

			var tbMenuHundredthsOfInch = new StiMenuItem
			{
				IsChecked = Designer.Report.Unit is Units.StiHundredthsOfInchUnit,
				Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch")
			};
			tbMenuHundredthsOfInch.Click += tbHundredthsOfInchClick;

			var tbMenuInches = new StiMenuItem
			{
				IsChecked = Designer.Report.Unit is Units.StiInchesUnit,
				Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches")
			};
			tbMenuInches.Click += tbInchesClick;

			var tbMenuMillimeters = new StiMenuItem
			{
				IsChecked = Designer.Report.Unit is Units.StiMillimetersUnit,
				Header = StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters")
			};
			tbMenuMillimeters.Click += tbMillimetersClick;

			contextMenu.Items.Add(tbMenuCentimeters);
			contextMenu.Items.Add(tbMenuHundredthsOfInch);
			contextMenu.Items.Add(tbMenuInches);
			contextMenu.Items.Add(tbMenuMillimeters);

			contextMenu.Placement = Primitives.PlacementMode.Top;
			contextMenu.PlacementTarget = buttonUnits;
			contextMenu.IsOpen = true;
			contextMenu.StaysOpen = false;
		}

		/// <summary>
		/// Each unit handler replaces the report's unit with a new instance, redraws the designer,
		/// then raises the selected-objects-changed notification so listeners reread the selection.
		/// </summary>
		private void tbCentimetersClick(object sender, RoutedEventArgs e)
		{
			Designer.Report.Unit = new Units.StiCentimetersUnit();
			Designer.Refresh();
			Designer.InvokeSelectedObjectsChanged();
		}

		private void tbHundredthsOfInchClick(object sender, RoutedEventArgs e)
		{
			Designer.Report.Unit = new Units.StiHundredthsOfInchUnit();
			Designer.Refresh();
			Designer.InvokeSelectedObjectsChanged();
		}

		private void tbInchesClick(object sender, RoutedEventArgs e)
		{
			Designer.Report.Unit = new Units.StiInchesUnit();
			Designer.Refresh();
			Designer.InvokeSelectedObjectsChanged();
		}

		private void tbMillimetersClick(object sender, RoutedEventArgs e)
		{
			Designer.Report.Unit = new Units.StiMillimetersUnit();
			Designer.Refresh();
			Designer.InvokeSelectedObjectsChanged();
		}

		/// <summary>
		/// With no report, the location and unit texts are cleared and both buttons are disabled.
		/// Otherwise the buttons are re-enabled, the unit text is reloaded from the current page,
		/// and the location text comes from the current tool's status information.
		/// </summary>
		private void OnRefreshStatusBar(object sender, EventArgs e)
		{
			if (Designer.Report == null)
			{
				labelLocation.Text = string.Empty;
				textBlockUnit.Text = string.Empty;
				buttonUnits.IsEnabled = false;
				if (sbpReportChecker != null)
					sbpReportChecker.IsEnabled = false;

				return;
			}
			else
			{
				buttonUnits.IsEnabled = true;
				textBlockUnit.Text = Report.GetCurrentPage().Unit.ToString();
				if (sbpReportChecker != null)
					sbpReportChecker.IsEnabled = true;

				// Add location and sizes info
				labelLocation.Text = Designer.CurrentTool.GetStatusBarInformation();
			}
		}

		/// <summary>
		/// The balloon appears only when the last check produced messages; it is anchored to
		/// sbpReportChecker, which is null when the report checker option is off.
		/// </summary>
		/// <summary>
		/// After the checker or the viewer's rendering messages changed the results: this status bar shows no counts,
		/// it shows the checker's balloon over its button when there are messages.
		/// </summary>
		internal void UpdateCheckHelperButton()
		{
			// Reuses the results handler with empty arguments; that handler ignores its sender and
			// arguments.
			designerShowingReportCheckerResults(this, EventArgs.Empty);
		}

		private void designerShowingReportCheckerResults(object sender, EventArgs e)
		{
			if (!Designer.CheckHelper.IsMessagesPresent)
				return;

			// The balloon receives the check helper, the report and the root window, and is
			// anchored to the checker button held by the designer's StatusBarService.
			var bubble = new StiChecksBalloonUserControl(Designer.CheckHelper, Designer.Report, Designer.Parameters.GetRootWindow());
			bubble.Show(Designer.StatusBarService.sbpReportChecker);
		}
		#endregion
	}
}
