/*
 * Fills the ribbon menu's help group: the constructor keeps the menu, sets localized labels, and
 * loads large, unscaled button images. Each of the seven click handlers follows the same order. It
 * marks the routed event handled, unchecks the menu's application button, waits briefly, and then
 * opens its target through the help provider or StiProcess.Start. Nothing runs past
 * InitializeComponent in design mode, so the menu reference is set only at run time.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ObtaFen.Ribbon
{
	[DesignTimeVisible(false)]
	public partial class StiRibbonHelpControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Menu that owns this group; every click handler unchecks its application button, so it
        /// must be set before any click.
        /// </summary>
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods
        public void Localize()
        {
            this.groupLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Help");
            this.buttonHelpDocumentationLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpDocumentation");
            // Every '&' is stripped from this text, as a TextBlock would show it as a literal
            // character.
            this.buttonHelpSupportLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpSupport").Replace("&", "");
            this.buttonHelpVideosLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpVideos");
            this.buttonHelpSamplesLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpSamples");
            this.buttonHelpForumLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpForum");
            this.buttonHelpDemosLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpDemos");
            this.buttonHelpTrainingCoursesLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpTrainingCourses");
        }

        /// <summary>
        /// Loads each button's large icon into its Image element with no scaling; each of the seven
        /// calls pairs one icon with one button.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.Documentation(StiImageSize.Large), this.buttonHelpDocumentationImage, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.Support(StiImageSize.Large), this.buttonHelpSupportImage, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.Videos(StiImageSize.Large), this.buttonHelpVideosImage, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.Samples(StiImageSize.Large), this.buttonHelpSamplesImage, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.Forum(StiImageSize.Large), this.buttonHelpForumImage, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.Demos(StiImageSize.Large), this.buttonHelpDemosImage, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon.TrainingCourses(StiImageSize.Large), this.buttonHelpTrainingCoursesImage, StiScaleImageMode.None);
        }
        #endregion

        public StiRibbonHelpControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();

            // In design mode the field stays null and no text or images are loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.nativateRibbonMenu = nativateRibbonMenu;
            Localize();
            DoScaling();
        }

        /// <summary>
        /// Opens the introduction topic through the help provider rather than a fixed address.
        /// </summary>
        private async void ButtonHelpDocumentation_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed Click as handled so it does not bubble on to parent elements.
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            // The await lets the UI thread process the unchecked application button before help
            // opens; this handler waits 50 ms, and the others wait 20 ms.
            await Task.Delay(50);
            Stimulsoft.Report.Help.StiHelpProvider.ShowHelpInBrowser(Stimulsoft.Report.Help.StiHelpProvider.Introduction);
        }

        private async void buttonHelpSupport_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await Task.Delay(20);
            // Like the other link handlers, it passes a fixed address to StiProcess.Start after
            // the short delay.
            StiProcess.Start("https://www.vendor.example/en/support");
        }

        private async void buttonHelpVideos_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await Task.Delay(20);
            StiProcess.Start("https://www.youtube.com/user/VendorVideos");
        }

        private async void buttonHelpSamples_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await Task.Delay(20);
            StiProcess.Start("https://www.vendor.example/en/samples");
        }

        private async void buttonHelpForum_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await Task.Delay(20);
            var cultureName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // The forum address depends on the UI language's two-letter code. A culture such as
            // uk-UA yields uk and takes the first address, while en-US yields en and takes the
            // second.
            if (cultureName == "ru" || cultureName == "be" || cultureName == "uk" || cultureName == "kz")
                StiProcess.Start("https://forumru.vendor.example/");
            else
                StiProcess.Start("https://forum.vendor.example/");
        }

        private async void buttonHelpDemos_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await Task.Delay(20);
            StiProcess.Start("https://demo.vendor.example/");
        }

        private async void buttonHelpTrainingCourses_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            await Task.Delay(20);
            StiProcess.Start("https://www.vendor.example/en/training-courses");
        }
    }
}
