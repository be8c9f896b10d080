/*
 * Builds the New page of the ribbon application menu: a group label and, on first load, one large
 * fading-in button per report wizard. A blank-report wizard is always listed. The three built-in
 * wizards are added only when no custom wizard list is configured; otherwise each custom wizard
 * except dashboard ones gets a button. Built-in buttons carry a StiWizardService in their Tag and
 * custom ones an IStiWizardService. The two click handlers read that Tag back, close the menu,
 * wait briefly, then run the wizard against the menu's designer control.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.Generic;

using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Services;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Wizards;


namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    internal partial class StiRibbon22NewUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning menu; the click handlers use it for the designer control and for the application
        /// button that closes the menu.
        /// </summary>
        private StiCloudNativeRibbonMenu nativateRibbonMenu = null;
        #endregion

        #region Methods
        public StiRibbon22NewUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            this.InitializeComponent();

            this.nativateRibbonMenu = nativateRibbonMenu;
            this.Localize();
        }

        public void Localize()
        {
            this.groupLabel.Text = StiLocalization.Get("Wizards", "groupCreateNewReport");
        }

        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching first makes this run once, so a later Loaded event, such as after the
            // control is re-added to the visual tree, cannot add a second set of buttons.
            this.Loaded -= this.ThisLoaded;
            var wizards = StiWizardSettings.CurrentWizards;

            var services = new List<StiWizardService>()
            {
                new StiBlankReportWizardService(),
            };

            // Only a null list brings in the built-ins. A non-null list, even an empty one, leaves
            // just the blank wizard plus the custom entries below.
            if  (wizards == null)
            {
                services.Add(new StiStandardReportWizardService());
                services.Add(new StiMasterDetailReportWizardService());
                services.Add(new StiLabelReportWizardService());
            }

            // One position counter is shared by both loops and drives the staggered fade-in.
            var i = 0;
            foreach (var service in services)
            {
                // The content is not hit-testable, so a click on the icon or caption reaches the
                // button itself.
                var panel = new StackPanel()
                {
                    Margin = new Thickness(4),
                    IsHitTestVisible = false,
                };

                var text = new TextBlock()
                {
                    Text = service.ServiceName,
                    TextAlignment = TextAlignment.Center,
                    Margin = new Thickness(2, 8, 2, 4),
                };

                panel.Children.Add(service.GetIcon());
                panel.Children.Add(text);

                var button = new RibbonButton()
                {
                    Tag = service,
                    Width = 175,
                    Height = 245,
                    Content = panel,
                    Opacity = 0
                };
                button.Click += this.biWizardsReportClick;

                // Button i starts fading at 0.05 + 0.05·i seconds and takes 0.2 s. For example,
                // the fourth button (i = 3) starts at 0.2 s and is fully visible at 0.4 s; Opacity
                // = 0 above hides it until then.
                var animation = new DoubleAnimation()
                {
                    From = 0,
                    To = 1,
                    BeginTime = TimeSpan.FromSeconds(0.05 + 0.05 * i),
                    Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                    EasingFunction = new CircleEase()
                    {
                        EasingMode = EasingMode.EaseIn,
                    }
                };
                button.BeginAnimation(OpacityProperty, animation);

                this.wrapPanel.Children.Add(button);

                i++;
            }

            // Dashboard wizards are skipped, and i carries on from the first loop, so custom
            // buttons keep staggering after the blank one.
            if (wizards != null)
                foreach (var w in wizards.Where(wz => wz.ReportType != StiDesignerWizardReportType.Dashboard))
                {
                    var panelWz = new StackPanel()
                    {
                        Margin = new Thickness(4),
                        IsHitTestVisible = false,
                    };

                    var textWz = new TextBlock()
                    {
                        Text = w.ServiceName,
                        TextAlignment = TextAlignment.Center,
                        Margin = new Thickness(2, 8, 2, 4),
                    };

                    // This cast requires GetWpfImage to return a WPF Image.
                    panelWz.Children.Add((Image)w.GetWpfImage());
                    panelWz.Children.Add(textWz);

                    var buttonWz = new RibbonButton()
                    {
                        Tag = w,
                        Width = 175,
                        Height = 245,
                        Content = panelWz,
                        Opacity = 0
                    };
                    buttonWz.Click += OnWizardsReportClick;

                    var animationWz = new DoubleAnimation()
                    {
                        From = 0,
                        To = 1,
                        BeginTime = TimeSpan.FromSeconds(0.05 + 0.05 * i),
                        Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                        EasingFunction = new CircleEase()
                        {
                            EasingMode = EasingMode.EaseIn,
                        }
                    };
                    buttonWz.BeginAnimation(OpacityProperty, animationWz);

                    this.wrapPanel.Children.Add(buttonWz);

                    i++;
                }
        }

        private async void biWizardsReportClick(object sender, RoutedEventArgs e)
        {
            // Marking the click handled keeps handlers further up that ignore handled events from
            // reacting. The menu then closes, and the wizard opens 250 ms later.
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(250);

            // Only buttons built in the first loop use this handler, so their Tag is always a
            // StiWizardService.
            var wizard = (StiWizardService)((RibbonButton)sender).Tag;
            wizard.InvokeWizard(this.nativateRibbonMenu.DesignerControl);
        }

        private async void OnWizardsReportClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(250);

            var wizard = (IStiWizardService)((RibbonButton)sender).Tag;
            // Only a StiReport result replaces the designer's report; a null or any other return
            // leaves the current report in place.
            if (wizard.Run(nativateRibbonMenu.DesignerControl, nativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), nativateRibbonMenu.DesignerControl.Report) is StiReport report)
            {
                this.nativateRibbonMenu.DesignerControl.Report = report;
            }
        }
        #endregion
    }
}
