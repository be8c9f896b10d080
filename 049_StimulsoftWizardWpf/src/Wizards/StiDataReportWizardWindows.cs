/*
 * Builds the first wizard step for a new report: the user picks a blank standard report or, in
 * WinForms mode only, a blank dashboard, and can attach data through an embedded data source panel
 * or a demo data set. The constructor creates ResultReport before Build, so the panel and all
 * handlers share that one report object. The tile toggle buttons keep a single choice checked. OK,
 * a tile double-click, a data-source double-click and the demo data button all end in
 * ButtonOk_Click, which turns the report into a dashboard when that tile is checked and sets
 * DialogResult.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiDataReportWizardWindows : StiWindow
    {
        #region Fields
        /// <summary>
        /// Designer object that is passed through to the data source panel; this class only stores
        /// it.
        /// </summary>
        private object designer;

        private StiToggleButton4 buttonReport;

        /// <summary>
        /// Stays null unless StiUXTheme.IsWinFormsMode was true during Build, so every use checks
        /// it for null first.
        /// </summary>
        private StiToggleButton4 buttonDashbord;

        /// <summary>
        /// Re-entrancy guard for ButtonBlank_Checked, because its own IsChecked assignments raise
        /// Checked again.
        /// </summary>
        private bool lockChecked = false;

        private StiDataSourcePanel dataSourcePanel;
        #endregion

        #region Properties
        /// <summary>
        /// The report this wizard edits: created in the constructor, filled by the data panel and
        /// the demo data, and marked modified by ButtonOk_Click.
        /// </summary>
        public StiReport ResultReport { get; internal set; }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the embedded JSON demo database into a byte array sized to the resource stream's
        /// length; the dashboard branch of the demo data button uses it.
        /// </summary>
        public byte[] GetDemoDataResource()
        {
            var resourceName = "Stimulsoft.Wizard.Wpf.Reports.DemoDbs.json";

            using (var stream = typeof(StiDataReportWizardWindows).Assembly.GetManifestResourceStream(resourceName))
            {
                var res = new byte[stream.Length];
                stream.Read(res, 0, (int)stream.Length);
                return res;
            }
        }

        /// <summary>
        /// Same reading pattern as GetDemoDataResource, for the XML demo data that is paired with
        /// GetDemoXSDResource on the report path.
        /// </summary>
        public byte[] GetDemoXMLResource()
        {
            var resourceName = "Stimulsoft.Wizard.Wpf.Reports.Demo.xml";

            using (var stream = typeof(StiDataReportWizardWindows).Assembly.GetManifestResourceStream(resourceName))
            {
                var res = new byte[stream.Length];
                stream.Read(res, 0, (int)stream.Length);
                return res;
            }
        }

        /// <summary>
        /// Reads the XSD schema that describes the XML demo data.
        /// </summary>
        public byte[] GetDemoXSDResource()
        {
            var resourceName = "Stimulsoft.Wizard.Wpf.Reports.Demo.xsd";

            using (var stream = typeof(StiDataReportWizardWindows).Assembly.GetManifestResourceStream(resourceName))
            {
                var res = new byte[stream.Length];
                stream.Read(res, 0, (int)stream.Length);
                return res;
            }
        }

        private void Localization()
        {
            // Removes any ampersand characters from the localized OK text before showing it.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel");
            this.buttonDemoData.Content = StiLocalization.Get("Wizards", "UseDemoData");
            this.Title = StiLocalization.Get("Wizards", "GetData");
        }

        private void Build()
        {
            #region buttonReport
            // The report tile starts checked, so a standard report is the default choice.
            this.buttonReport = this.GetButton(StiLocalization.Get("Components", "StiReport"), StiLocalization.Get("Wizards", "groupCreateNewReport"), StiDesignerWizardReportType.Standard, true);
            // Double-clicking a tile confirms the wizard the same way OK does.
            this.buttonReport.MouseDoubleClick += new MouseButtonEventHandler(this.ButtonOk_Click);
            // GetButton creates tiles with Opacity 0, so this fade-in is what makes them visible.
            this.AddAnimation(this.buttonReport, 0);
            (this.wrapPanelBlank as Panel).Children.Add(this.buttonReport);
            #endregion

            #region buttonDashbord
            // The dashboard tile exists only in WinForms mode; otherwise buttonDashbord stays null
            // and OK produces a standard report.
            if (StiUXTheme.IsWinFormsMode)
            {
                this.buttonDashbord = this.GetButton(StiLocalization.Get("Components", "StiDashboard"), StiLocalization.Get("Wizards", "groupCreateNewDashboard"), StiDesignerWizardReportType.Dashboard, false);
                this.buttonDashbord.MouseDoubleClick += new MouseButtonEventHandler(this.ButtonOk_Click);
                this.AddAnimation(this.buttonDashbord, 0);
                (this.wrapPanelBlank as Panel).Children.Add(buttonDashbord);
            }
            #endregion

            // The panel works on ResultReport directly, so data sources it adds become part of the
            // result; ResultReport must be set before Build runs.
            this.dataSourcePanel = new StiDataSourcePanel(this, this.designer) { Report = ResultReport };
            this.dataSourcePanel.TreeViewDataSourcesDoubleClick += new EventHandler(this.DataSourcePanel_TreeViewDataSourcesDoubleClick);
            // Fully transparent brush (alpha 0), so the window background shows through the panel.
            this.dataSourcePanel.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            presenterData.Content = dataSourcePanel;
            this.dataSourcePanel.Build();
        }

        /// <summary>
        /// Sizes the image by type: Standard gives a 72 by 100 portrait, and any other type gives a
        /// 130 by 72 landscape.
        /// </summary>
        public Image GetImage(BitmapImage bi, StiDesignerWizardReportType mode)
        {
            return new Image
            {
                Stretch = Stretch.UniformToFill,
                Width = mode == StiDesignerWizardReportType.Standard ? 72 : 130,
                Height = mode == StiDesignerWizardReportType.Standard ? 100 : 72,
                Source = bi
            };
        }

        /// <summary>
        /// Returns the button, which includes the appropriate Image, name and tooltip
        /// </summary>
        /// <param name="name">Text button</param>
        /// <param name="toolTip">TextToolTip</param>
        /// <param name="reportType">Report type. the report. \Dashboard</param>
        /// <param name="isChecked">Button checked</param>
        private StiToggleButton4 GetButton(string name, string toolTip, StiDesignerWizardReportType reportType, bool isChecked)
        {
            // Hit testing is off on the content, so clicks reach the toggle button itself.
            var panel = new StackPanel
            {
                Margin = new Thickness(4),
                IsHitTestVisible = false,
            };
            var textBlock = new TextBlock
            {
                Text = name,
                TextAlignment = TextAlignment.Center,
                Margin = new Thickness(2, 8, 2, 4),
                Tag = reportType
            };
            // Blank page placeholder: 72 by 100 for any type except Dashboard, which gets 130 by
            // 72.
            var border = new Border
            {
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(2),
                BorderBrush = new SolidColorBrush(Color.FromRgb(170, 170, 170)),
                Background = new SolidColorBrush(Colors.White),
                Width = reportType != StiDesignerWizardReportType.Dashboard ? 72 : 130,
                Height = reportType != StiDesignerWizardReportType.Dashboard ? 100 : 72
            };
            panel.Children.Add(border);
            panel.Children.Add(textBlock);

            // The report type is kept in Tag, and tiles start invisible until AddAnimation fades
            // them in. Standard tiles are 87 by 140; others are 145 by 110.
            var button = new StiToggleButton4
            {
                Tag = reportType,
                Opacity = 0,
                Margin = new Thickness(6, 0, 6, 0),
                Content = panel,
                VerticalAlignment = VerticalAlignment.Bottom,
                IsChecked = isChecked,
                ToolTip = toolTip,
                Width = reportType == StiDesignerWizardReportType.Standard ? 87 : 145,
                Height = reportType == StiDesignerWizardReportType.Standard ? 140 : 110,
            };
            // Only Checked is handled; ButtonBlank_Checked uses it to keep a single tile checked.
            button.Checked += new RoutedEventHandler(this.ButtonBlank_Checked);
            
            return button;
        }

        /// <summary>
        /// Fades a tile's opacity from 0 to 1 over 0.2 seconds, after a delay of 0.05 seconds plus
        /// 0.05 per index. For example, index 0 starts at 0.05 s and index 2 at 0.15 s. Build
        /// passes 0 for both tiles.
        /// </summary>
        private void AddAnimation(StiToggleButton4 button, int index)
        {
            var animation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                EasingFunction = new CircleEase()
                {
                    EasingMode = EasingMode.EaseIn
                },
                BeginTime = TimeSpan.FromSeconds(.05 + .05 * index),
                Duration = new Duration(TimeSpan.FromSeconds(.2)),
            };

            button.BeginAnimation(Button.OpacityProperty, animation);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Makes the sender the only checked tile: every child of wrapPanelBlank is unchecked, then
        /// the sender is checked again. The lockChecked flag stops the nested Checked events raised
        /// by these assignments from running this logic again.
        /// </summary>
        private void ButtonBlank_Checked(object sender, RoutedEventArgs e)
        {
            if (this.lockChecked)
                return;

            this.lockChecked = true;

            this.buttonReport.IsChecked = !this.buttonReport.IsChecked;

            if (this.buttonDashbord != null)
                this.buttonDashbord.IsChecked = !this.buttonDashbord.IsChecked;

            // The cast assumes every child of wrapPanelBlank is a StiToggleButton4, and Build adds
            // only those.
            foreach (StiToggleButton4 button in this.wrapPanelBlank.Children)
                button.IsChecked = false;

            (sender as StiToggleButton4).IsChecked = true;

            this.lockChecked = false;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Also called with null arguments from the demo data button and the data-source
        /// double-click, so it must not use sender or e.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            #region dashboard
            if (this.buttonDashbord != null)
            {
                // Converting to a dashboard removes the report's existing pages and replaces them
                // with a single dashboard page in interpretation mode.
                if (this.buttonDashbord.IsChecked.GetValueOrDefault())
                {
                    ResultReport.CalculationMode = StiCalculationMode.Interpretation;
                    (ResultReport.Pages as CollectionBase).Clear();
                    ResultReport.IndexName = 1;

                    // The dashboard assembly is loaded on demand, before the page is created.
                    if (!StiDashboardAssembly.IsAssemblyLoaded)
                        StiDashboardAssembly.LoadAssembly();

                    var dashboard = StiDashboardCreator.CreateDashboard(ResultReport) as StiPage;
                    if (dashboard == null)
                    {
                        // Fallback that creates the dashboard page by type name; if this also
                        // yields nothing, the exception below reports the missing dashboard
                        // assembly.
                        dashboard = StiActivator.CreateObject("Stimulsoft.Dashboard.Components.StiDashboard") as StiPage;
                    }
                    if (dashboard == null)
                        throw new StiDashboardAssemblyIsNotFoundException();

                    // Gives the page a name that is unique within ResultReport, based on the name
                    // generated for the dashboard.
                    dashboard.Name = StiNameCreation.CreateName(ResultReport, StiNameCreation.GenerateName(dashboard));

                    ResultReport.Pages.Add(dashboard);
                }
            }
            #endregion

            this.ResultReport.IsModified = true;

            // Setting DialogResult closes a window shown with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// Async void event handler. The dashboard branch awaits data source creation; then both
        /// branches rebuild the panel and confirm the wizard.
        /// </summary>
        private async void ButtonDemoData_Click(object sender, RoutedEventArgs e)
        {
            // The dashboard tile gets the JSON demo database; any other choice gets the XML demo
            // data with its XSD schema.
            if (this.buttonDashbord != null && this.buttonDashbord.IsChecked.GetValueOrDefault())
            {
                var resource = new StiResource
                {
                    Name = @"StimulsoftDemo",
                    Type = StiResourceType.Json,
                    Content = this.GetDemoDataResource()
                };
                ResultReport.Dictionary.Resources.Add(resource);
                var file = resource.CreateFileDatabase();
                // If no file database can be made from the resource, the handler stops here: the
                // resource stays in the dictionary and the wizard stays open.
                if (file == null)
                    return;

                // The connection name is the resource name with spaces removed, made unique within
                // the report.
                var name = StiNameCreation.CreateConnectionName(ResultReport, resource.Name.Replace(" ", string.Empty));

                file.Name = name;
                file.Alias = name;
                ResultReport.Dictionary.Databases.Add(file);
                await file.CreateDataSourcesAsync(ResultReport.Dictionary);
            }
            else
            {
                var xmlResource = new StiResource
                {
                    Name = "StimulsoftDemoXML",
                    Type = StiResourceType.Xml,
                    Content = this.GetDemoXMLResource()
                };
                ResultReport.Dictionary.Resources.Add(xmlResource);

                var xsdResource = new StiResource
                {
                    Name = "StimulsoftDemoXSD",
                    Type = StiResourceType.Xsd,
                    Content = this.GetDemoXSDResource()
                };
                ResultReport.Dictionary.Resources.Add(xsdResource);

                var xmlDatabase = new StiXmlDatabase("Demo", @"resource://StimulsoftDemoXSD", @"resource://StimulsoftDemoXML");
                ResultReport.Dictionary.Databases.Add(xmlDatabase);
                xmlDatabase.CreateDataSources(ResultReport.Dictionary);
            }

            // Rebuilds the panel so it lists the data sources just added before the wizard
            // confirms.
            this.dataSourcePanel.Build();
            this.ButtonOk_Click(null, null);
        }

        private void DataSourcePanel_TreeViewDataSourcesDoubleClick(object sender, EventArgs e)
        {
            this.ButtonOk_Click(null, null);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        public StiDataReportWizardWindows(object designer)
        {
            this.InitializeComponent();
            this.designer = designer;
            this.ResultReport = StiReport.CreateNewReport();
            this.Localization();
            this.Build();
        }
    }
}
