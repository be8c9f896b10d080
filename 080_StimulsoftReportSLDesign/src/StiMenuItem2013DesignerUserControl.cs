/*
 * An Office 2013 style backstage panel for designer-wide commands: options, the FAQ page, the
 * product home page, and a logo image that opens a fixed web site. Every handler, the logo click
 * included, first closes the ribbon's main tab control through the shared designer reference and
 * then acts. The constructor loads the XAML through InitializeComponent and then writes the
 * version label, which is only available once the elements are bound. Localize sets the title,
 * caption and description labels from the localization tables.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using System;

namespace Stimulsoft.Report.SLDesign
{
    public class StiMenuItem2013DesignerUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Must be assigned before any handler runs. Every handler dereferences it without a null
        /// check.
        /// </summary>
        internal StiSLDesignerControl designer;
        internal System.Windows.Controls.TextBlock textBlockTitle;
        internal System.Windows.Controls.TextBlock biOptionsTitleLabel;
        internal System.Windows.Controls.TextBlock biOptionsLabel;
        internal System.Windows.Controls.TextBlock biFAQPageTitleLabel;
        internal System.Windows.Controls.TextBlock biFAQPageLabel;
        internal System.Windows.Controls.TextBlock biProductHomePageTitleLabel;
        internal System.Windows.Controls.TextBlock biProductHomePageLabel;
        internal System.Windows.Controls.TextBlock lbVersion;
        private bool _contentLoaded;

        private void biProductHomePage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeProductHomePage();
        }

        private void biFAQPage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeFAQPage();
        }

        private void biOptions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeOptions(this.designer);
        }

        /// <summary>
        /// The menu is closed outside the try block, so an exception there is not routed to the
        /// exception dialog.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            try
            {
                Uri uri = null;

                // If the string cannot be parsed into a Uri, the method returns without
                // navigating.
                if (!Uri.TryCreate("http://www.stimulsoft.com", UriKind.RelativeOrAbsolute, out uri)) return;
                // With no host page window there is nothing to navigate, so the click is ignored.
                if (System.Windows.Browser.HtmlPage.Window == null) return;

                // The "_blank" target opens the site in a new browser window, leaving the
                // application page in place.
                System.Windows.Browser.HtmlPage.Window.Navigate(uri, "_blank");
            }
            catch (Exception ex)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(ex);
            }
        }
        public void Localize()
        {
            // The "&" accelerator marker and the "..." ellipsis are removed. For example,
            // "&Tools..." becomes "Tools".
            this.textBlockTitle.Text = StiLocalization.Get("MainMenu", "menuTools").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuDesignerOptions");
            this.biFAQPageTitleLabel.Text = StiLocalization.Get("MainMenu", "menuHelpFAQPage");
            this.biFAQPageLabel.Text = StiLocalization.Get("HelpDesigner", "menuFAQPage");
            this.biProductHomePageTitleLabel.Text = StiLocalization.Get("MainMenu", "menuHelpProductHomePage");
            this.biProductHomePageLabel.Text = StiLocalization.Get("HelpDesigner", "menuHomePage");
        }
        /// <summary>
        /// InitializeComponent must come first, because lbVersion is null until FindName binds it.
        /// </summary>
        public StiMenuItem2013DesignerUserControl()
        {
            this.InitializeComponent();
            this.lbVersion.Text = string.Format("Version {0} from {1}", "2013.1.1501", "14 December 2012");
		}
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2013/StiMenuItem2013D" +
                        "esignerUserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biOptionsTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsTitleLabel")));
            this.biOptionsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsLabel")));
            this.biFAQPageTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biFAQPageTitleLabel")));
            this.biFAQPageLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biFAQPageLabel")));
            this.biProductHomePageTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biProductHomePageTitleLabel")));
            this.biProductHomePageLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biProductHomePageLabel")));
            this.lbVersion = ((System.Windows.Controls.TextBlock)(this.FindName("lbVersion")));
        }
    }
}
