/*
 * Two WPF user controls for the ribbon application menu of a report designer, both holding the
 * ribbon menu passed to their constructors and reaching the designer control through it. The Info
 * control offers report options, encryption with a password and an issue check, and each handler
 * first unchecks the menu's application button before acting on the designer. The New control
 * fills its wrap panel with wizard buttons on first load and fades them in one after another. Each
 * wizard button carries its wizard in Tag, and its click handler unchecks the application button,
 * pauses briefly, then runs that wizard.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Check;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Interaction logic for StiNativeMenuItem2013InfoUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiNativeMenuItem2013InfoUserControl
    {
        #region Fields
        /// <summary>
        /// Stays null with the parameterless constructor or in design mode, because the other
        /// constructor returns before assigning it.
        /// </summary>
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Events

        private void ButtonReportOptions_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.MainMenu.InvokeReportSetup(nativateRibbonMenu.DesignerControl);
        }

        private void ButtonProtectDocument_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            // The password dialog is owned by the window that hosts the designer control, and
            // nothing changes unless it returns true.
            var savePasswordWindow = new StiSavePasswordWindow { Owner = StiWindowHelper.FindWindow(nativateRibbonMenu.DesignerControl) };
            if (savePasswordWindow.ShowDialog() == true)
            {
                // Disabled at once, matching what RefreshState derives from the new .mrx file
                // name.
                gridProtectDocument.IsEnabled = false;
                var designerControl = nativateRibbonMenu.DesignerControl;
                // ChangeExtension swaps the extension, e.g. "Sales.mrt" becomes "Sales.mrx", and
                // appends it when the name has none; RefreshState later keys on this ending.
                designerControl.ReportFileName = Path.ChangeExtension(nativateRibbonMenu.DesignerControl.ReportFileName, ".mrx");
                // The file name and key are both set before RefreshReportFile is called.
                designerControl.ReportKey = savePasswordWindow.Password;
                designerControl.RefreshReportFile();
            }
        }

        private void ButtonCheckIssues_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            // Hands the checker the current designer control after unchecking the application
            // button.
            StiCloudReportChecker.RunReportChecker(nativateRibbonMenu.DesignerControl);
        }
        #endregion

        /// <summary>
        /// Creates a new StiNativeMenuItem2013InfoUserControl class form.
        /// </summary>
        public StiNativeMenuItem2013InfoUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs a menu with a designer control. The handlers and RefreshState read
        /// nativateRibbonMenu.DesignerControl without checking it.
        /// </summary>
        public StiNativeMenuItem2013InfoUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            this.InitializeComponent();

            // In design mode the field, texts, images and visibility are all left untouched, and
            // RefreshState is not reached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.nativateRibbonMenu = nativateRibbonMenu;
            this.Localize();

            StiDesignerWpfImages.InitImage(imageReportOptions, StiDesignerWpfImages.Actions.ReportOptions(), false);
            StiDesignerWpfImages.InitImage(imageProtectDocument, StiDesignerWpfImages.Actions.Encrypt(), false);
            StiDesignerWpfImages.InitImage(imageCheckIssues, StiDesignerWpfImages.Actions.CheckForIssues(), false);

            // Read only here, so changing the option later does not show or hide the check group
            // of an existing control.
            this.gridCheckIssues.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuCheckForIssues
                ? Visibility.Visible : Visibility.Collapsed;

            // Must come after the field is assigned, since RefreshState reads the designer's file
            // name through it.
            this.RefreshState();
        }

        /// <summary>
        /// Localize form.
        /// </summary>
        public void Localize()
        {
            this.groupInfo.Header = StiLocalization.Get("ReportInfo", "Info");
            this.textBlockButtonReportOptions.Text = StiLocalization.Get("ReportInfo", "ReportOptions");
            this.textBlockButtonProtectDocument.Text = StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.textBlockButtonCheckIssues.Text = StiLocalization.Get("MainMenu", "menuCheckIssues");

            this.textBlockReportOptionsTitle.Text = StiLocalization.Get("ReportInfo", "ReportOptions");
            this.textBlockReportOptions.Text = StiLocalization.Get("ReportInfo", "ReportOptionsAdditionalDescription");
            this.textBlockProtectDocumentTitle.Text = StiLocalization.Get("ReportInfo", "EncryptWithPasswordDescription");
            this.textBlockProtectDocument.Text = StiLocalization.Get("ReportInfo", "EncryptWithPasswordAdditionalDescription");
            this.textBlockCheckIssuesTitle.Text = StiLocalization.Get("MainMenu", "menuCheckIssues");
            this.textBlockCheckIssues.Text = StiLocalization.Get("ReportInfo", "CheckIssuesAdditionalDescription");
        }

        /// <summary>
        /// Update form state.
        /// </summary>
        public void RefreshState()
        {
            // EndsWith with one string argument is case-sensitive, so "Report.MRX" leaves the
            // protect group enabled while "Report.mrx" disables it.
            this.gridProtectDocument.IsEnabled = !nativateRibbonMenu.DesignerControl.ReportFileName.EndsWith(".mrx");
        }
    }

    /// <summary>
    /// Interaction logic for StiNativeMenuItem2013NewUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    internal partial class StiNativeMenuItem2013NewUserControl
    {
        #region Fields
        /// <summary>
        /// Set by the constructor and used by both click handlers to close the menu and reach the
        /// designer.
        /// </summary>
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods.Events.New.ClickOnce
        private async void biWizardsReportClick(object sender, RoutedEventArgs e)
        {
            // Marks the click handled, then unchecks the application button and waits 250 ms
            // before the wizard is invoked.
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await System.Threading.Tasks.Task.Delay(250);

            // Tag holds the built-in wizard service placed there by ThisLoaded.
            Services.StiWizardService wizardService = (Services.StiWizardService)((RibbonButton)sender).Tag;
            wizardService.InvokeWizard(nativateRibbonMenu.DesignerControl);
        }

        /// <summary>
        /// Handles buttons for configured library wizards rather than built-in ones.
        /// </summary>
        private async void OnWizardsReportClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await System.Threading.Tasks.Task.Delay(250);

            var wizardService = (Stimulsoft.Base.Wizards.IStiWizardService)((RibbonButton)sender).Tag;
            // Run gets the designer, its root window and the current report; the as-cast yields
            // null for a non-StiReport or null result.
            var report = wizardService.Run(
                this.nativateRibbonMenu.DesignerControl,
                this.nativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(),
                this.nativateRibbonMenu.DesignerControl.Report) as StiReport;

            // The designer's report is replaced only when the wizard produced a StiReport;
            // otherwise the current report stays.
            if (report != null)
            {
                this.nativateRibbonMenu.DesignerControl.Report = report;
            }
        }
        #endregion

        /// <summary>
        /// Localize form.
        /// </summary>
        public void Localize()
        {
            this.groupCreateNewReport.Header = StiLocalization.Get("Wizards", "groupCreateNewReport");
        }

        /// <summary>
        /// Initialization of controls.
        /// </summary>
        public StiNativeMenuItem2013NewUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            this.InitializeComponent();

            this.nativateRibbonMenu = nativateRibbonMenu;
            this.Localize();
        }

        /// <summary>
        /// Unsubscribes first so the buttons are built once even if Loaded fires again when the
        /// control re-enters the visual tree.
        /// </summary>
        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= ThisLoaded;

            var wizardServices = Stimulsoft.Base.Wizards.StiWizardSettings.CurrentWizards;
            // The built-in blank report wizard always comes first.
            var standardServices = new System.Collections.Generic.List<Services.StiWizardService>
            {
                new Services.StiBlankReportWizardService()
            };

            // The three other built-in wizards appear only when no wizard list is configured;
            // otherwise the configured wizards follow the blank one.
            if (wizardServices == null)
            {
                standardServices.Add(new Services.StiStandardReportWizardService());
                standardServices.Add(new Services.StiMasterDetailReportWizardService());
                standardServices.Add(new Services.StiLabelReportWizardService());
            }

            #region Add Buttons
            // Counts buttons across both loops, so the staggered fade-in continues from the
            // built-in buttons into the configured ones.
            int number = 0;
            foreach (Services.StiWizardService wizardService in standardServices)
            {
                // The content ignores hit testing so clicks over the icon or text land on the
                // button itself.
                var container = new StackPanel { Margin = new Thickness(4), IsHitTestVisible = false };
                var textBlock = new TextBlock
                {
                    Text = wizardService.ServiceName,
                    TextAlignment = TextAlignment.Center,
                    Margin = new Thickness(2, 8, 2, 4)
                };
                container.Children.Add(wizardService.GetIcon());
                container.Children.Add(textBlock);

                // Starts fully transparent, so each button stays hidden until its animation
                // begins.
                var wizardReportButton = new RibbonButton
                {
                    Tag = wizardService,
                    Width = 175,
                    Height = 245,
                    Opacity = 0,
                    Content = container
                };
                wizardReportButton.Click += this.biWizardsReportClick;

                // BeginTime is 0.05 + 0.05 × number seconds; the fourth button (number 3) starts
                // at 0.2 s and reaches full opacity at 0.4 s.
                var animationOpacity = new DoubleAnimation
                {
                    From = 0,
                    To = 1,
                    EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn },
                    BeginTime = TimeSpan.FromSeconds(0.05 + 0.05 * number),
                    Duration = new Duration(TimeSpan.FromSeconds(0.2))
                };
                wizardReportButton.BeginAnimation(UIElement.OpacityProperty, animationOpacity);

                this.wrapPanel.Children.Add(wizardReportButton);
                number++;
            }

            // Configured wizards get their own loop and click handler, since they are run through
            // a different service interface.
            if (wizardServices != null)
            {
                foreach (var designerWizard in wizardServices)
                {
                    // Blank report wizards from the configured list are skipped, because the
                    // built-in blank wizard is already shown.
                    if (designerWizard.ReportType != Stimulsoft.Base.Wizards.StiDesignerWizardReportType.BlankReport)
                    {
                        var container = new StackPanel { Margin = new Thickness(4), IsHitTestVisible = false };
                        var textBlock = new TextBlock
                        {
                            Text = designerWizard.ServiceName,
                            TextAlignment = TextAlignment.Center,
                            Margin = new Thickness(2, 8, 2, 4)
                        };
                        // The cast expects GetWpfImage to return a WPF Image.
                        container.Children.Add((Image)designerWizard.GetWpfImage());
                        container.Children.Add(textBlock);

                        var wizardReportButton = new RibbonButton
                        {
                            Tag = designerWizard,
                            Width = 175,
                            Height = 245,
                            Opacity = 0,
                            Content = container
                        };
                        wizardReportButton.Click += this.OnWizardsReportClick;

                        var animationOpacity = new DoubleAnimation
                        {
                            From = 0,
                            To = 1,
                            EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn },
                            BeginTime = TimeSpan.FromSeconds(0.05 + 0.05 * number),
                            Duration = new Duration(TimeSpan.FromSeconds(0.2))
                        };
                        wizardReportButton.BeginAnimation(UIElement.OpacityProperty, animationOpacity);

                        this.wrapPanel.Children.Add(wizardReportButton);
                        // Increments only for added buttons, so skipped blank wizards leave no gap
                        // in the animation timing.
                        number++;
                    }
                }
            }
            #endregion
        }
    }
}
