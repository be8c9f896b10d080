/*
 * An Office 2013 style backstage "Open" panel with three buttons: open a report file, open a
 * report from the online document service, and open a page. Each handler closes the ribbon's main
 * tab control through the shared designer reference and then starts the matching
 * StiActions.MainMenu command. The constructor binds the named elements from XAML, and Localize
 * fills the button labels.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    public class StiMenuItem2013OpenUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set from outside after construction. All three handlers need it to be non-null.
        /// </summary>
        internal StiSLDesignerControl designer;
        internal System.Windows.Controls.TextBlock textBlockTitle;
        internal StiButton biReportOpen;
        internal System.Windows.Controls.TextBlock biReportOpenLabel;
        internal StiButton biReportOpenFromGoogleDocs;
        internal System.Windows.Controls.TextBlock biReportOpenFromGoogleDocsLabel;
        internal StiButton biPageOpen;
        internal System.Windows.Controls.TextBlock biPageOpenLabel;
        private bool _contentLoaded;

        /// <summary>
        /// Closes the menu before the open dialog appears, so the menu is not left over the dialog.
        /// </summary>
        private void biOpenReport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeReportOpen(designer);
        }

        private void biPageOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokePageOpen(this.designer);
        }

        private void biReportOpenFromGoogleDocs_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeReportOpenFromGoogleDocs(this.designer);
        }

        public void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Buttons", "Open");
            // Only the trailing "..." is removed here. For example, "Open from ...Docs..." would
            // lose every "..." occurrence, not just the last.
            this.biReportOpenFromGoogleDocsLabel.Text = StiLocalization.Get("MainMenu", "menuFileReportOpenFromGoogleDocs").Replace("...", "");
            this.biPageOpenLabel.Text = StiLocalization.Get("MainMenu", "menuFilePageOpen").Replace("...", "");
            // The report label also drops the "&" accelerator marker. For example, "&Open
            // Report..." becomes "Open Report".
            this.biReportOpenLabel.Text = StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", "").Replace("...", "");
        }

        public StiMenuItem2013OpenUserControl()
        {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2013/StiMenuItem2013O" +
                        "penUserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biReportOpen = ((StiButton)(this.FindName("biReportOpen")));
            this.biReportOpenLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biReportOpenLabel")));
            this.biReportOpenFromGoogleDocs = ((StiButton)(this.FindName("biReportOpenFromGoogleDocs")));
            this.biReportOpenFromGoogleDocsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biReportOpenFromGoogleDocsLabel")));
            this.biPageOpen = ((StiButton)(this.FindName("biPageOpen")));
            this.biPageOpenLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biPageOpenLabel")));
        }
    }
}
