/*
 * Builds the "create new report" panel of the WPF report designer's application menu. It shows a
 * fixed blank-report button, one tile per enabled built-in WPF wizard, and one tile per
 * non-dashboard wizard from the current wizard settings, all fading in one after another. The
 * constructor stores the designer, sets the blank-report image, builds the tiles and then applies
 * the localized labels. Each tile keeps its wizard object in Tag, and the click handlers read it
 * back from there. A handler unchecks the designer's application button, makes an empty report if
 * the designer has none, runs the wizard and registers any resulting report through the main menu
 * service, with global creating and created events raised around this work.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.WpfDesign.Wizards;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiMenuItem2013NewUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiMenuItem2013NewUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Assigned only when the constructor gets past the design-mode check. The click handlers
        /// dereference it without checking.
        /// </summary>
        private StiWpfDesignerControl designer;
        #endregion

        #region Methods
        public StiMenuItem2013NewUserControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();

            // Inside a visual designer the control stops after loading its XAML, so no tiles are
            // built and the designer field stays null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designer = designer;
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Wizards.BlankReport(), this.blankReportImage, StiScaleImageMode.None, false);

            BuildWizards();
            // Tile captions come straight from each service's ServiceName, so this only sets the
            // two static labels.
            Localize();
        }

        public void Localize()
        {
            this.biBlankReportLabel.Text = StiLocalization.Get("Wizards", "BlankReport");
            this.groupCreateNewReportLabel.Text = StiLocalization.Get("Wizards", "groupCreateNewReport");
        }

        private void BuildWizards()
        {
            // Stays null unless at least one standard wizard is enabled. A service matching none
            // of the five type checks below reuses the previous tile's image, or the blank-report
            // image if it is the first tile.
            BitmapImage image = null;
            var wizards = StiWizardSettings.CurrentWizards;
            // This is a deferred LINQ query, so it is enumerated twice: once by Any and again by
            // the foreach loop.
            var standardWizards = StiWpfDesignerOptions.Wizards.Where(s => s.ServiceEnabled);

            if (standardWizards.Any())
                image = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Wizards.BlankReport());

            // The blank-report button fades in over 0.2 s after a 0.05 s delay. Each later tile
            // starts 0.05 s after the one before it.
            var animation = new DoubleAnimation
            {
                BeginTime = TimeSpan.FromSeconds(0.05),
                Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                From = 0,
                To = 1,
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn }
            };
            this.buttonBlankReport.BeginAnimation(OpacityProperty, animation);

            // This counter is shared by both loops, so the stagger continues across them. The
            // first standard tile starts at 0.1 s and the second at 0.15 s. With three standard
            // tiles, the first settings wizard tile starts at 0.25 s.
            int number = 1;
            foreach (var service in standardWizards)
            {
                if (service is StiWpfStandardWizardService)
                    image = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Wizards.StandardReport());

                else if (service is StiWpfMasterDetailWizardService)
                    image = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Wizards.MasterDetailReport());

                else if (service is StiWpfLabelWizardService)
                    image = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Wizards.LabelReport());

                else if (service is StiWpfChartWizardService)
                    image = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Wizards.ChartReport());

                else if (service is StiWpfCrossTabWizardService)
                    image = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Wizards.CrossTabReport());

                var button = new StiButton2();
                button.Tag = service;
                button.Width = 175;
                button.Height = 245;
                // Starts fully transparent, so the tile stays hidden until its delayed fade-in
                // begins.
                button.Opacity = 0;

                // The image and label ignore hit testing, so mouse input anywhere on the tile goes
                // to the button itself.
                var panel = new StackPanel { Margin = new Thickness(4), IsHitTestVisible = false };
                var wizardsReportImage = new Image { Stretch = Stretch.UniformToFill, Width = 144, Height = 203, Source = image };
                var wizardsReportLabel = new TextBlock { Text = service.ServiceName, TextAlignment = TextAlignment.Center, Margin = new Thickness(2, 8, 2, 4) };
                panel.Children.Add(wizardsReportImage);
                panel.Children.Add(wizardsReportLabel);
                button.Content = panel;
                // Built-in services go to biWizardsReport_Click, while wizards from the settings
                // go to OnWizardsReportClick, because the two kinds are run through different
                // APIs.
                button.Click += biWizardsReport_Click;

                var animation2 = new DoubleAnimation
                {
                    BeginTime = TimeSpan.FromSeconds(0.05 + (0.05 * number)),
                    Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                    From = 0,
                    To = 1,
                    EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn }
                };
                button.BeginAnimation(OpacityProperty, animation2);

                this.wrapPanel.Children.Add(button);

                number++;
            }

            if (wizards != null)
            {
                foreach (var wizard in wizards)
                {
                    // Dashboard wizards are left out of this report-only panel.
                    if (wizard.ReportType != StiDesignerWizardReportType.Dashboard)
                    {
                        var wizardsReportLabel = new TextBlock { Text = wizard.ServiceName, TextAlignment = TextAlignment.Center, Margin = new Thickness(2, 8, 2, 4) };

                        var panel = new StackPanel { Margin = new Thickness(4), IsHitTestVisible = false };
                        panel.Children.Add(wizard.GetWpfImage() as Image);
                        panel.Children.Add(wizardsReportLabel);

                        var button = new StiButton2();
                        button.Tag = wizard;
                        button.Width = 175;
                        button.Height = 245;
                        button.Opacity = 0;
                        button.Content = panel;
                        button.Click += OnWizardsReportClick;

                        var animation2 = new DoubleAnimation
                        {
                            BeginTime = TimeSpan.FromSeconds(0.05 + (0.05 * number)),
                            Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                            From = 0,
                            To = 1,
                            EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn }
                        };

                        button.BeginAnimation(OpacityProperty, animation2);

                        this.wrapPanel.Children.Add(button);

                        number++;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the designer's report with an empty one directly, without raising the global
        /// creating or created events.
        /// </summary>
        private void biBlankReportClick(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            this.designer.Report = new StiReport();
        }

        private void biWizardsReport_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;

            try
            {
                // A true result from the global creating event cancels the wizard. The finally
                // block still raises the created event.
                var result = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(this.designer);
                if (result)
                    return;

                var service = (sender as StiButton2).Tag as StiWpfWizardService;

                // Records whether this handler made the report itself, so that a cancelled wizard
                // can discard that placeholder.
                var isNewReport = false;
                var report = this.designer.Report;
                if (report == null)
                {
                    isNewReport = true;
                    report = new StiReport();
                    report.Designer = this.designer;
                    designer.Report = report;
                }

                // The wizard receives the designer's current report. A null return is treated as
                // cancellation.
                var wizardReport = service.CreateReport(report);

                if (wizardReport != null)
                {
                    var service2 = StiWpfMainMenuService.GetService(this.designer);
                    if (service2 != null)
                    {
                        // Registration goes through the main menu service; if that service is not
                        // found, the wizard's report is not registered.
                        service2.RegNewReport(wizardReport);
                    }
                }
                else
                {
                    // Only a placeholder report made here is marked unmodified and closed. A
                    // report that was already open stays as it is.
                    if (isNewReport)
                    {
                        this.designer.Report.IsModified = false;
                        StiActions.MainMenu.InvokeClose(this.designer);
                    }
                }
            }
            finally
            {
                StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(this.designer);
            }
        }

        private void OnWizardsReportClick(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            try
            {
                var result = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(this.designer);

                if (result)
                    return;

                // A direct cast, so the Tag must hold an IStiWizardService; that is what
                // BuildWizards stores for these tiles.
                var wizard = (IStiWizardService)((StiButton2)sender).Tag;

                var isNewReport = false;
                var report = this.designer.Report;
                if (report == null)
                {
                    isNewReport = true;
                    report = new StiReport();
                    report.Designer = this.designer;
                    this.designer.Report = report;
                }

                // The window that contains the designer becomes the owner of the wizard's dialog.
                var owner = StiWindowHelper.FindWindow(this.designer);
                var result2 = wizard.Run(this.designer, owner, this.designer.Report);
                // The run counts as successful only when it returns an StiReport. Any other result
                // takes the cancellation path.
                if (result2 is StiReport wizardReport)
                {
                    var service = StiWpfMainMenuService.GetService(this.designer);
                    if (service != null)
                    {
                        // Unlike the built-in wizard path, the designer's current report is
                        // cleared before the new one is registered.
                        this.designer.Report = null;
                        service.RegNewReport(wizardReport);
                    }
                }
                else
                {
                    if (isNewReport)
                    {
                        this.designer.Report.IsModified = false;
                        StiActions.MainMenu.InvokeClose(this.designer);
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the early return and any
                // exception, so the created event always follows the creating event.
                StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(this.designer);
            }
        }
        #endregion
    }
}
