/*
 * Lets a user start work in the WPF report designer in one of four ways: a blank report, a wizard,
 * a template, or opening an existing report. The constructor sets localized text and images, then
 * fills the wizard and template panels with one button per entry, each tagged with the object it
 * launches. The four large choice buttons act as a radio group: each click handler checks its own
 * button, unchecks the others and shows only its own panel. Double-clicks, the OK button and the
 * per-item buttons then run the chosen action through the designer's menu services, ending with
 * Close or DialogResult = true.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
	[ToolboxItem(false)]
	public partial class StiNewWindow : StiWindow
	{
		#region Properties
		public StiReport CreatedReport => createdReport;

		public StiReport MasterReport => masterReport;
		#endregion

		#region Methods
		/// <summary>
		/// Strips "&amp;" access-key markers and trailing "..." so the strings read as plain
		/// labels; the big-button captions go through the designer's TextToTextBlock and stay unset
		/// when designer is null.
		/// </summary>
		private void Localize()
		{
			Title = StiLocalization.Get("Wizards", "title");
			btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

			groupCreateNewReportLabel.Text = StiLocalization.Get("Wizards", "groupCreateNewReport").Replace("&", "").Replace("...", "");
			groupWizardsLabel.Text = StiLocalization.Get("Wizards", "groupWizards").Replace("&", "").Replace("...", "");
			groupTemplatesLabel.Text = StiLocalization.Get("Wizards", "groupTemplates").Replace("&", "").Replace("...", "");

			designer?.TextToTextBlock(biBlankReportLabel, StiLocalization.Get("Wizards", "BlankReport").Replace("&", "").Replace("...", ""));
			designer?.TextToTextBlock(biReportWizardLabel, StiLocalization.Get("Wizards", "UsingReportWizard").Replace("&", "").Replace("...", ""));
			designer?.TextToTextBlock(biTemplatesLabel, StiLocalization.Get("Wizards", "FromReportTemplate").Replace("&", "").Replace("...", ""));
			designer?.TextToTextBlock(biReportOpenLabel, StiLocalization.Get("Wizards", "OpenExistingReport").Replace("&", "").Replace("...", ""));
		}

		/// <summary>
		/// Fills wizardsPanel from two sources. Enabled StiWpfDesignerOptions.Wizards entries are
		/// wired to biWizardsReport_Click, and StiWizardSettings.CurrentWizards entries to
		/// OnWizardsReportClick; each Tag keeps the service so biReportWizard_DoubleClick can pick
		/// the matching handler.
		/// </summary>
		private void BuildWizards()
		{
			var services = StiWpfDesignerOptions.Wizards.Where(s => s.ServiceEnabled);
			foreach (var service in services)
			{
				var button = new StiButton3
				{
					Tag = service,
					MinWidth = 80,
					Height = 80,
					Margin = new Thickness(0, 4, 0, 4)
				};
				var grid = new Grid
				{
					Margin = new Thickness(3),
					VerticalAlignment = VerticalAlignment.Top,
					HorizontalAlignment = HorizontalAlignment.Center
				};
				grid.Children.Add(StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.BigReportWizard()));
				var tb = new TextBlock { Text = service.ServiceName, TextAlignment = TextAlignment.Center, Margin = new Thickness(2) };
				var panel = new StackPanel();
				panel.Children.Add(grid);
				panel.Children.Add(tb);
				button.Content = panel;
				button.Click += biWizardsReport_Click;
				wizardsPanel.Children.Add(button);
			}

			// CurrentWizards may be null, in which case only the designer-option wizards are
			// listed.
			var wizards = StiWizardSettings.CurrentWizards;
			if (wizards != null)
			{
				foreach (var wizard in wizards)
				{
					var button = new StiButton3
					{
						Tag = wizard,
						MinWidth = 80,
						Height = 80,
						Margin = new Thickness(0, 4, 0, 4)
					};
					var grid = new Grid
					{
						Margin = new Thickness(3),
						VerticalAlignment = VerticalAlignment.Top,
						HorizontalAlignment = HorizontalAlignment.Center
					};
					grid.Children.Add(StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.BigReportWizard()));
					var tb = new TextBlock { Text = wizard.ServiceName, TextAlignment = TextAlignment.Center, Margin = new Thickness(2) };
					var panel = new StackPanel();
					panel.Children.Add(grid);
					panel.Children.Add(tb);
					button.Content = panel;
					button.Click += OnWizardsReportClick;
					wizardsPanel.Children.Add(button);
				}
			}

			// Zero enabled option wizards plus a null CurrentWizards gives a Count of 0, which
			// disables the wizard choice.
			biReportWizard.IsEnabled = wizardsPanel.Children.Count > 0;
		}

		/// <summary>
		/// Adds one button per report name of every template service; the Tag is only the name
		/// string, which biTemplate_Click looks up again.
		/// </summary>
		private void BuildTemplates()
		{
			var services1 = StiWpfDesignerOptions.ReportTemplates;
			foreach (var service in services1)
			{
				var reportNames = service.GetReportsNames();
				// A service that returns null names adds no buttons.
				if (reportNames != null)
				{
					foreach (var reportName in reportNames)
					{
						var button = new StiButton3
						{
							Tag = reportName,
							MinWidth = 80,
							Height = 80
						};
						var grid = new Grid
						{
							Margin = new Thickness(3),
							VerticalAlignment = VerticalAlignment.Top,
							HorizontalAlignment = HorizontalAlignment.Center
						};
						grid.Children.Add(StiControlsWpfImages.ToImage(StiDesignerWpfImages.Wizards.BigReport()));
						var tb = new TextBlock { Text = reportName, TextAlignment = TextAlignment.Center, Margin = new Thickness(2) };
						var panel = new StackPanel();
						panel.Children.Add(grid);
						panel.Children.Add(tb);
						button.Content = panel;
						button.Click += biTemplate_Click;
						templatesPanel.Children.Add(button);
					}
				}
			}

			biTemplates.IsEnabled = templatesPanel.Children.Count > 0;
		}

		/// <summary>
		/// Loads the big choice images into the image controls declared in the window's markup.
		/// </summary>
		private void DoScaling()
		{
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.Wizards.BigReportBlank(), imageBigReportBlank);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.Wizards.BigReportWizard(), imageBigReportWizard);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.Wizards.BigReportTemplate(), imageBigReportTemplate);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.Wizards.BigReportOpen(), iamgeBigReportOpen);
			StiControlsWpfImages.InitImage(StiDesignerWpfImages.Wizards.BigReportBlank(), imageBigReportBlank);
		}

		private void biBlankReport_Click(object sender, RoutedEventArgs e)
		{
			groupWizards.Visibility = Visibility.Collapsed;
			groupTemplates.Visibility = Visibility.Collapsed;
			// If this click left the button unchecked, it is checked again, so clicking the
			// current choice never clears the selection.
			if (biBlankReport.IsChecked == false)
			{
				biBlankReport.IsChecked = true;
			}
			biReportWizard.IsChecked = false;
			biTemplates.IsChecked = false;
			biReportOpen.IsChecked = false;
		}

		/// <summary>
		/// Also called with null arguments from buttonOk_Click; the arguments are not read.
		/// </summary>
		private void biBlankReport_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			StiActions.MainMenu.InvokeReportNewBlank(designer);
			Close();
		}

		private void biReportWizard_Click(object sender, RoutedEventArgs e)
		{
			// Only the wizard choice shows a side panel listing the wizard buttons.
			groupWizards.Visibility = Visibility.Visible;
			groupTemplates.Visibility = Visibility.Collapsed;
			biBlankReport.IsChecked = false;
			if (biReportWizard.IsChecked == false)
			{
				biReportWizard.IsChecked = true;
			}
			biTemplates.IsChecked = false;
			biReportOpen.IsChecked = false;
		}

		private void biTemplates_Click(object sender, RoutedEventArgs e)
		{
			groupWizards.Visibility = Visibility.Collapsed;
			// Only the template choice shows the template buttons.
			groupTemplates.Visibility = Visibility.Visible;
			biBlankReport.IsChecked = false;
			biReportWizard.IsChecked = false;
			if (biTemplates.IsChecked == false)
			{
				biTemplates.IsChecked = true;
			}
			biReportOpen.IsChecked = false;
		}

		private void biReportOpen_Click(object sender, RoutedEventArgs e)
		{
			groupWizards.Visibility = Visibility.Collapsed;
			groupTemplates.Visibility = Visibility.Collapsed;
			biBlankReport.IsChecked = false;
			biReportWizard.IsChecked = false;
			biTemplates.IsChecked = false;
			if (biReportOpen.IsChecked == false)
			{
				biReportOpen.IsChecked = true;
			}
		}

		private void biReportOpen_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			StiActions.MainMenu.InvokeReportOpen(designer);
			Close();
		}

		/// <summary>
		/// Looks up the report named by the button's Tag and registers it as the new report in the
		/// designer's main menu. A null service does nothing; a null report shows a message and
		/// leaves the window open.
		/// </summary>
		private void biTemplate_Click(object sender, RoutedEventArgs e)
		{
			var name = ((StiButton3)sender).Tag as string;
			var service = StiWpfReportTemplatesService.GetService();
			if (service != null)
			{
				var report = service.GetReportTemplate(name);
				if (report != null)
				{
					// With no designer the report is not registered, yet DialogResult is still set
					// to true.
					if (designer != null)
					{
						var menu = StiWpfMainMenuService.GetService(designer);
						if (menu != null) menu.RegNewReport(report);
					}

					DialogResult = true;
				}
				else
				{
					StiMessageBox.Show("Can't load this report template");
				}
			}
		}

		/// <summary>
		/// Runs a StiWpfWizardService wizard. A true result from the creating event skips the
		/// wizard, and the finally block raises the created event in every case, including that
		/// skip and any exception.
		/// </summary>
		private void biWizardsReport_Click(object sender, RoutedEventArgs e)
		{
			designer.ribbonApplicationButton2010.IsChecked = false;

			try
			{
				var isReportCreating = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer);
				if (!isReportCreating)
				{
					var service = (sender as StiButton3).Tag as StiWpfWizardService;
					var flag = false;
					// The wizard needs a report to work on; when none is open, a new one bound to
					// the designer is installed and flag records that.
					var report = designer.Report;
					if (report == null)
					{
						flag = true;
						report = new StiReport { Designer = designer };
						designer.Report = report;
					}

					var create = service.CreateReport(report);
					// A result is registered and ends the dialog with DialogResult true only when
					// the main menu service is found.
					if (create != null)
					{
						var menu = StiWpfMainMenuService.GetService(designer);
						if (menu != null)
						{
							menu.RegNewReport(create);
							DialogResult = true;
						}
					}
					else if (flag)
					{
						// The wizard produced nothing, so the report created above just for it is
						// marked unmodified and closed.
						designer.Report.IsModified = false;
						StiActions.MainMenu.InvokeClose(designer);
					}
				}
			}
			finally
			{
				StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
			}
		}

		/// <summary>
		/// Same flow as biWizardsReport_Click for IStiWizardService entries, which take the
		/// designer, its host window and the report through Run.
		/// </summary>
		private void OnWizardsReportClick(object sender, RoutedEventArgs e)
		{
			designer.ribbonApplicationButton2010.IsChecked = false;

			try
			{
				var isReportCreating = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer);
				if (!isReportCreating)
				{
					var service = (IStiWizardService)((StiButton3)sender).Tag;
					var flag = false;
					StiReport report = designer.Report;
					if (report == null)
					{
						flag = true;
						report = new StiReport { Designer = designer };
						designer.Report = report;
					}

					var window = StiWindowHelper.FindWindow(designer);
					// designer.Report here is the same report chosen above. A result that is not a
					// StiReport becomes null and takes the null path.
					var create = service.Run(designer, window, designer.Report) as StiReport;
					if (create != null)
					{
						var menu = StiWpfMainMenuService.GetService(designer);
						if (menu != null)
						{
							menu.RegNewReport(create);
							DialogResult = true;
						}
					}
					else if (flag)
					{
						designer.Report.IsModified = false;
						StiActions.MainMenu.InvokeClose(designer);
					}
				}
			}
			finally
			{
				StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
			}
		}

		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			// The branches are checked in order; when none of the first three choices is checked,
			// the open-report action runs.
			if (biBlankReport.IsChecked == true)
				biBlankReport_MouseDoubleClick(null, null);

			else if (biReportWizard.IsChecked == true)
				biReportWizard_DoubleClick();

			else if (biTemplates.IsChecked == true)
				biTemplates_DoubleClick();

			else
				biReportOpen_MouseDoubleClick(null, null);
		}

		/// <summary>
		/// Acts on the first wizard button only; an empty panel just closes the window.
		/// </summary>
		private void biReportWizard_DoubleClick()
		{
			if (wizardsPanel.Children.Count == 0)
			{
				Close();
				return;
			}

			// The button itself is passed as sender, so the handler reads its Tag just as on a
			// real click.
			var first = wizardsPanel.Children[0] as FrameworkElement;
			// The Tag's type selects the handler, matching how BuildWizards wired that button.
			if (first?.Tag is StiWpfWizardService)
				biWizardsReport_Click(first, null);
			else
				OnWizardsReportClick(first, null);
		}

		/// <summary>
		/// Applies the first template in the panel; an empty panel just closes the window.
		/// </summary>
		private void biTemplates_DoubleClick()
		{
			if (templatesPanel.Children.Count == 0)
			{
				Close();
				return;
			}

			biTemplate_Click(templatesPanel.Children[0], null);
		}
		#endregion

		/// <summary>
		/// This overload leaves designer null. The wizard handlers dereference designer
		/// without a null check, so those paths need the designer overload.
		/// </summary>
		public StiNewWindow(StiReport masterReport) : this(null, masterReport) { }

		public StiNewWindow(StiWpfDesignerControl designer) : this(designer, null) { }

		/// <summary>
		/// In the visual designer only the component is initialized. At run time the fields are set
		/// before Localize and BuildWizards, which read designer.
		/// </summary>
		private StiNewWindow(StiWpfDesignerControl designer, StiReport masterReport)
		{
			InitializeComponent();
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.designer = designer;
			this.masterReport = masterReport;

			Localize();
			DoScaling();
			BuildWizards();
			BuildTemplates();
		}

		/// <summary>
		/// Null when the window is built through the master-report overload.
		/// </summary>
		private StiWpfDesignerControl designer;
		private StiReport createdReport;
		private StiReport masterReport;
	}
}
