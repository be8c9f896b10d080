/*
 * An Office 2013 style backstage panel for page commands: page options and delete page. Each
 * handler closes the ribbon's main tab control through the shared designer reference, then calls
 * StiActions.MainMenu with that designer, so the designer must be assigned before any click. The
 * constructor loads the XAML and binds the buttons and labels. Localize sets the texts, including
 * the delete label held in biPageDelete2010Label.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    public class StiMenuItem2013PageUserControl : System.Windows.Controls.UserControl
    {
        internal StiSLDesignerControl designer;
        internal System.Windows.Controls.TextBlock textBlockTitle;
        internal StiButton biOptions;
        internal System.Windows.Controls.TextBlock biOptionsTitleLabel;
        internal System.Windows.Controls.TextBlock biOptionsLabel;
        internal StiButton biPageDelete;
        internal System.Windows.Controls.TextBlock biPageDelete2010Label;
        private bool _contentLoaded;

        public void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Components", "StiPage");
            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuPageOptions");
            this.biPageDelete2010Label.Text = StiLocalization.Get("MainMenu", "menuFilePageDelete");
        }

        /// <summary>
        /// Closes the menu, then opens page setup for the designer.
        /// </summary>
        private void biOptions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokePageSetup(this.designer);
        }

        /// <summary>
        /// Closes the menu first, then asks the designer's actions to delete a page.
        /// </summary>
        private void biPageDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokePageDelete(this.designer);
        }

        public StiMenuItem2013PageUserControl()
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2013/StiMenuItem2013P" +
                        "ageUserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biOptions = ((StiButton)(this.FindName("biOptions")));
            this.biOptionsTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsTitleLabel")));
            this.biOptionsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsLabel")));
            this.biPageDelete = ((StiButton)(this.FindName("biPageDelete")));
            this.biPageDelete2010Label = ((System.Windows.Controls.TextBlock)(this.FindName("biPageDelete2010Label")));
        }
    }
}
