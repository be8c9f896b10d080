/*
 * A ribbon backstage panel for designer-wide commands: designer options, the FAQ page, the product
 * home page, and a logo image that opens a fixed web site in a new browser window. The constructor
 * calls InitializeComponent, which loads the XAML layout and binds the named text blocks to
 * fields, and then fills the version label. Each button handler first closes the ribbon's main tab
 * control through the shared designer reference, then passes the command to StiActions.MainMenu.
 * Localize fills the caption and description labels from the localization tables, and running it
 * again refreshes them.
 */
namespace Stimulsoft.Report.SLDesign
{
    public sealed class StiMenuItem2010DesignerUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Designer that owns the ribbon. The constructor does not set it, so it must be assigned
        /// before any click handler runs, or the handlers throw a NullReferenceException.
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
        internal System.Windows.Controls.TextBlock lbNet;
        private bool _contentLoaded;
        /// <summary>
        /// Closes the backstage menu before starting the action, so the page or dialog that opens
        /// is not covered by the menu.
        /// </summary>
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
        /// Opens the web site in a new browser window ("_blank") when the logo image is clicked.
        /// Any exception is shown to the user instead of escaping the mouse event.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                System.Uri uri = null;

                // RelativeOrAbsolute accepts any well-formed string. If parsing fails, the method
                // returns without navigating.
                if (!System.Uri.TryCreate("http://www.stimulsoft.com", System.UriKind.RelativeOrAbsolute, out uri)) return;
                // There is no host page window to navigate from, so the method does nothing.
                if (System.Windows.Browser.HtmlPage.Window == null) return;

                System.Windows.Browser.HtmlPage.Window.Navigate(uri, "_blank");
            }
            catch (System.Exception ex)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(ex);
            }
        }
        /// <summary>
        /// Reads every label from section/key pairs in the localization tables.
        /// </summary>
        public void Localize()
        {
            // Strips the accelerator marker and the trailing ellipsis that the menu text carries.
            // For example, "&Tools..." becomes "Tools".
            this.textBlockTitle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuTools").Replace("&", string.Empty).Replace("...", string.Empty);

            this.biOptionsTitleLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "menuDesignerOptions");
            this.biFAQPageTitleLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpFAQPage");
            this.biFAQPageLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "menuFAQPage");
            this.biProductHomePageTitleLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelpProductHomePage");
            this.biProductHomePageLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "menuHomePage");
        }
        /// <summary>
        /// InitializeComponent has to run first, because lbVersion stays null until FindName binds
        /// it.
        /// </summary>
        public StiMenuItem2010DesignerUserControl()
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2010/StiMenuItem2010Desi" +
                        "gnerUserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biOptionsTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsTitleLabel")));
            this.biOptionsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsLabel")));
            this.biFAQPageTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biFAQPageTitleLabel")));
            this.biFAQPageLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biFAQPageLabel")));
            this.biProductHomePageTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biProductHomePageTitleLabel")));
            this.biProductHomePageLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biProductHomePageLabel")));
            this.lbVersion = ((System.Windows.Controls.TextBlock)(this.FindName("lbVersion")));
            this.lbNet = ((System.Windows.Controls.TextBlock)(this.FindName("lbNet")));
        }
    }
}
