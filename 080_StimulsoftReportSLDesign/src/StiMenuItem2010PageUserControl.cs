/*
 * A ribbon backstage panel for page commands with one button, which closes the ribbon's main tab
 * control and opens page setup for the designer's current page. The constructor loads the XAML and
 * binds the named elements, and Localize then fills the panel title and the button texts from the
 * localization tables.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    public class StiMenuItem2010PageUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The constructor does not assign this field. It must be set before biOptions_Click runs.
        /// </summary>
        internal StiSLDesignerControl designer;
        internal System.Windows.Controls.TextBlock textBlockTitle;
        internal RibbonButton biOptions;
        internal System.Windows.Controls.TextBlock biOptionsTitleLabel;
        internal System.Windows.Controls.TextBlock biOptionsLabel;
        private bool _contentLoaded;

        /// <summary>
        /// Closes the menu first, so the page setup dialog opens over the designer surface rather
        /// than the menu.
        /// </summary>
        private void biOptions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokePageSetup(this.designer);
        }

        public void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Components", "StiPage");

            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuPageOptions");
        }

        public StiMenuItem2010PageUserControl()
        {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2010/StiMenuItem2010Page" +
                        "UserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biOptions = ((RibbonButton)(this.FindName("biOptions")));
            this.biOptionsTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsTitleLabel")));
            this.biOptionsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsLabel")));
        }
    }
}
