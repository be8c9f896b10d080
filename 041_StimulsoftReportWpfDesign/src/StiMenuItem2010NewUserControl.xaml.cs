/*
 * Builds the designer's "New" page in the application menu. It offers a blank report, report
 * wizards, report templates, opening an existing report, and adding a page or form. The
 * constructor localizes the captions, then fills two galleries with one button for each registered
 * wizard service and each template name. Each gallery button keeps in Tag what its click handler
 * needs: the wizard service itself, or the template name. Every action first unchecks the
 * designer's application button, then hands the work to the designer's main-menu actions or menu
 * service.
 */
#region ### Using directives ###
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Wizards;
using RibbonButton = Stimulsoft.Report.Wpf.ControlsV2.RibbonButton;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiMenuItem2010NewUserControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiMenuItem2010NewUserControl : UserControl
    {
        /// <summary>
        /// The designer this page acts on; every click handler and Localize read it.
        /// </summary>
        StiWpfDesignerControl designer = null;

        /// <summary>
        /// Chains to the main constructor with a null designer.
        /// </summary>
        public StiMenuItem2010NewUserControl() :
            this(null)
        {

        }

        public StiMenuItem2010NewUserControl(StiWpfDesignerControl designer)
        {            
            // InitializeComponent must run first because the named elements used below only exist
            // after it.
            InitializeComponent();
            this.designer = designer;

            // Captions are set before the galleries are built, and the galleries are built before
            // the enable checks that count their children.
            this.Localize();
            this.BuildWizards();
            this.BuildTemplates();

            // Adding a page or form needs an open report, so these two buttons stay disabled while
            // the designer has none.
            this.biPageNew.IsEnabled = designer.Report != null;
            this.biFormNew.IsEnabled = designer.Report != null;
        }

        private void Localize()
        {
            // Every localized string has each "&" and "..." removed, so menu-style markers don't
            // show in these headers and labels.
            this.textBlockTitle.Text = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", "").Replace("...", "");
            this.groupCreateNewReport.Header = StiLocalization.Get("Wizards", "groupCreateNewReport").Replace("&", "").Replace("...", "");
            this.groupWizards.Header = StiLocalization.Get("Wizards", "groupWizards").Replace("&", "").Replace("...", "");
            this.groupCreateNewPageOrForm.Header = StiLocalization.Get("Wizards", "groupCreateNewPageOrForm").Replace("&", "").Replace("...", "");
            this.groupTemplates.Header = StiLocalization.Get("Wizards", "groupTemplates").Replace("&", "").Replace("...", "");

            // Button labels go through the designer's TextToTextBlock helper rather than a direct
            // Text assignment.
            designer.TextToTextBlock(this.biBlankReportLabel, StiLocalization.Get("Wizards", "BlankReport").Replace("&", "").Replace("...", ""));
            designer.TextToTextBlock(this.biReportWizardLabel, StiLocalization.Get("Wizards", "UsingReportWizard").Replace("&", "").Replace("...", ""));
            designer.TextToTextBlock(this.biTemplatesLabel, StiLocalization.Get("Wizards", "FromReportTemplate").Replace("&", "").Replace("...", ""));
            designer.TextToTextBlock(this.biReportOpenLabel, StiLocalization.Get("Wizards", "OpenExistingReport").Replace("&", "").Replace("...", ""));
            designer.TextToTextBlock(this.biPageNewLabel, StiLocalization.Get("MainMenu", "menuFilePageNew").Replace("&", "").Replace("...", ""));
            designer.TextToTextBlock(this.biFormNewLabel, StiLocalization.Get("MainMenu", "menuFileFormNew").Replace("&", "").Replace("...", ""));
        }

        private void BuildWizards()
        {
            BitmapImage imgWizardGallery = null;


            // Each registered StiWpfWizardService becomes one gallery button.
            StiServiceContainer wizards = StiConfig.Services.GetServices(typeof(StiWpfWizardService));
            // The icon is created only when at least one wizard exists, and that one BitmapImage
            // is shared by all the wizard buttons.
            if (wizards.Count > 0)
                imgWizardGallery = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/Ribbon/Wizards/BigReportWizard.png", UriKind.RelativeOrAbsolute));

            foreach (StiWpfWizardService wizard in wizards)
            {
                var rb = new RibbonButton();
                // Storing the service instance lets biWizardsReport_Click run the right wizard
                // without a lookup.
                rb.Tag = wizard;
                rb.MinWidth = 80;
                rb.Height = 80;
                rb.Margin = new Thickness(0, 4, 0, 4);

                var rbSP = new StackPanel();

                var image = new Image();
                image.Stretch = Stretch.None;
                image.Source = imgWizardGallery;

                var grid = new Grid();
                grid.Margin = new Thickness(3d);
                grid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                grid.Children.Add(image);

                var label = new TextBlock();
                label.Text = wizard.ServiceName;
                label.TextAlignment = System.Windows.TextAlignment.Center;
                label.Margin = new Thickness(2d);

                rbSP.Children.Add(grid);
                rbSP.Children.Add(label);

                rb.Content = rbSP;
                // All wizard buttons share one handler and tell themselves apart only by Tag.
                rb.Click += new RoutedEventHandler(biWizardsReport_Click);

                this.wizardsPanel.Children.Add(rb);
            }

            // With no wizard services the panel stays empty, so the "Using Report Wizard" button
            // is disabled. For example, zero services give a count of 0 and the result is false.
            this.biReportWizard.IsEnabled = this.wizardsPanel.Children.Count > 0;
        }

        private void BuildTemplates()
        {
            BitmapImage imgTemplateGallery = null;

            // Templates come from every registered templates service. Each service can list
            // several report names, and each name gets its own button.
            StiServiceContainer templates = StiConfig.Services.GetServices(typeof(StiWpfReportTemplatesService));
            if (templates.Count > 0)
                imgTemplateGallery = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/Ribbon/Wizards/BigReport.png", UriKind.RelativeOrAbsolute));

            foreach (StiWpfReportTemplatesService templatesService in templates)
            {
                string[] reportsNames = templatesService.GetReportsNames();
                // A service that returns null names adds nothing, and the loop moves on to the
                // next service.
                if (reportsNames == null)
                    continue;

                foreach (string reportName in reportsNames)
                {
                    var rb = new RibbonButton();
                    // The template name goes in Tag because the click handler looks the template
                    // up by it. The visible label shows the template name.
                    rb.Tag = reportName;
                    rb.MinWidth = 80;
                    rb.Height = 80;
                    rb.Margin = new Thickness(0, 4, 0, 4);

                    var rbSP = new StackPanel();

                    var image = new Image();
                    image.Stretch = Stretch.None;
                    image.Source = imgTemplateGallery;

                    var grid = new Grid();
                    grid.Margin = new Thickness(3d);
                    grid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    grid.Children.Add(image);

                    var label = new TextBlock();
                    label.Text = reportName;
                    label.TextAlignment = System.Windows.TextAlignment.Center;
                    label.Margin = new Thickness(2d);

                    rbSP.Children.Add(grid);
                    rbSP.Children.Add(label);

                    rb.Content = rbSP;
                    rb.Click += new RoutedEventHandler(biTemplate_Click);

                    this.templatesPanel.Children.Add(rb);
                }
            }

            // Enabled only if at least one name came back across all services. Services that
            // returned null or empty arrays add no buttons.
            this.biTemplates.IsEnabled = this.templatesPanel.Children.Count > 0;
        }

        private void biBlankReport_Click(object sender, RoutedEventArgs e)
        {
            // Each action handler unchecks the designer's application button before it runs its
            // action.
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportNewBlank(designer);
        }

        private void biReportWizard_Click(object sender, RoutedEventArgs e)
        {
            // The wizard and template galleries share one area. Choosing one shows it and
            // collapses the other.
            this.groupWizards.Visibility = Visibility.Visible;
            this.groupTemplates.Visibility = Visibility.Collapsed;
        }

        private void biTemplates_Click(object sender, RoutedEventArgs e)
        {
            this.groupWizards.Visibility = Visibility.Collapsed;
            this.groupTemplates.Visibility = Visibility.Visible;
        }

        private void biPageNew_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokePageNew(designer);
        }

        private void biFormNew_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeFormNew(designer);
        }

        private void biReportOpen_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportOpen(designer);
        }

        private void biTemplate_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;

            // The template name stored in Tag by BuildTemplates is looked up through the service
            // returned by StiWpfReportTemplatesService.GetService.
            var tag = (sender as RibbonButton).Tag as string;
            var templatesService = StiWpfReportTemplatesService.GetService();
            // If no templates service is found, the click does nothing beyond unchecking the
            // application button.
            if (templatesService != null)
            {
                StiReport template = templatesService.GetReportTemplate(tag);

                // A found template is registered as the new report through the designer's
                // main-menu service. A null template shows a message box instead, and both null
                // checks below end the click without any message.
                if (template != null)
                {
                    if (this.designer != null)
                    {
                        var designMenuService = StiWpfMainMenuService.GetService(this.designer);
                        if (designMenuService != null)
                        {
                            designMenuService.RegNewReport(template);                            
                        }
                    }
                }
                else MessageBox.Show("Can't load this report template");
            }
        }

        private void biWizardsReport_Click(object sender, RoutedEventArgs e)
        {            
            // InvokeCreatedReportInDesigner in the finally block fires even when the creating
            // event cancels or the wizard throws. Each Creating notification is therefore paired
            // with a Created one.
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            try
            {
                // A true result from the global creating event cancels the wizard. Only the
                // Created event in the finally block still runs.
                bool cancel = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer);
                if (!cancel)
                {                    
                    var wizardService = (sender as RibbonButton).Tag as StiWpfWizardService;

                    // The current report is not closed; if there is none, an empty one is created (without IsModified = true)
                    bool needClearReport = false;
                    // The wizard builds on the designer's current report. If there is none, a
                    // placeholder report tied to this designer is set as the current one, and
                    // needClearReport remembers this.
                    StiReport currentReport = this.designer.Report;
                    if (currentReport == null)
                    {
                        needClearReport = true;
                        currentReport = new StiReport();
					    currentReport.Designer = designer;
                        this.designer.Report = currentReport;
                    }

                    // A non-null result from the wizard is registered as the new report. A null
                    // result means the wizard produced nothing.
                    var report = wizardService.CreateReport(currentReport);
                    if (report != null)
                    {
                        var designMenuService = StiWpfMainMenuService.GetService(this.designer);
                        if (designMenuService != null)
                            designMenuService.RegNewReport(report);
                    }
                    else
                    {
                        // Cleanup only happens when this handler made the placeholder. A report
                        // that was already open is left untouched.
                        if (needClearReport)
                        {
                            // The placeholder is marked unmodified before InvokeClose, so the
                            // close treats it as an unchanged report.
                            designer.Report.IsModified = false;
                            StiActions.MainMenu.InvokeClose(designer);
                        }
                    }
                }
            }
            finally
            {
                StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
            }
        }
    }
}
