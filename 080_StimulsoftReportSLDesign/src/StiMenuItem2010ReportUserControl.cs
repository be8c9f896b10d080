/*
 * A ribbon backstage panel for report-level commands: report options, the globalization strings
 * editor, the style designer and an issue checker. The options, globalization and style handlers
 * close the ribbon's main tab control through the shared designer reference and then start the
 * matching StiActions command. The check handler instead creates a checks viewer window bound to
 * the designer and returns focus to the designer when that window closes. Localize sets the title
 * and button texts. The check-issues labels are bound by InitializeComponent, but Localize does
 * not set them.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    public class StiMenuItem2010ReportUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared designer reference, used by every handler. It must be assigned after construction
        /// and before any click.
        /// </summary>
        internal StiSLDesignerControl designer;
        internal System.Windows.Controls.TextBlock textBlockTitle;
        internal RibbonButton biOptions;
        internal System.Windows.Controls.TextBlock biOptionsTitleLabel;
        internal System.Windows.Controls.TextBlock biOptionsLabel;
        internal RibbonButton biCheckIssues;
        internal System.Windows.Controls.TextBlock biCheckIssuesTitleLabel;
        internal System.Windows.Controls.TextBlock biCheckIssuesLabel;
        internal RibbonButton biRunGlobalizationStringsEditor;
        internal System.Windows.Controls.TextBlock biRunGlobalizationStringsEditorTitleLabel;
        internal System.Windows.Controls.TextBlock biRunGlobalizationStringsEditorLabel;
        internal RibbonButton biRunStyleDesigner;
        internal System.Windows.Controls.TextBlock biRunStyleDesignerTitleLabel;
        internal System.Windows.Controls.TextBlock biRunStyleDesignerLabel;
        private bool _contentLoaded;

        private void biOptions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeReportSetup(this.designer);
        }

        private void biRunGlobalizationStringsEditor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.MainMenu.InvokeGlobalizationStringsEditor(this.designer);
        }

        private void biRunStyleDesigner_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.Style.InvokeStyleDesigner(this.designer);
        }

        /// <summary>
        /// This handler does not close the ribbon menu. It creates the checks window for the
        /// current designer.
        /// </summary>
        private void biCheckIssues_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var checkIssues = new Stimulsoft.Report.SLDesign.Check.StiChecksViewerWindow(this.designer);
            // The handler is attached before Show, so the close is always observed. When the
            // window closes, keyboard focus goes back to the designer.
            checkIssues.Closed += (param0, param1) =>
            {
                this.designer.ResetFocus();
            };
            checkIssues.Show();
        }

        public void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Components", "StiReport");

            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuReportOptions");

            this.biRunGlobalizationStringsEditorTitleLabel.Text = StiLocalization.Get("PropertyMain", "GlobalizationStrings");
            this.biRunGlobalizationStringsEditorLabel.Text = StiLocalization.Get("HelpDesigner", "menuGlobalizationStrings");

            // Removes the "&" accelerator marker and the "..." ellipsis. For example, "&Style
            // Designer..." becomes "Style Designer".
            this.biRunStyleDesignerTitleLabel.Text = StiLocalization.Get("MainMenu", "menuToolsStyleDesigner").Replace("&", "").Replace("...", "");
            this.biRunStyleDesignerLabel.Text = StiLocalization.Get("HelpDesigner", "menuStyleDesigner");
        }

        /// <summary>
        /// Loads the XAML and binds the named buttons and labels. Labels stay empty until Localize
        /// is called.
        /// </summary>
        public StiMenuItem2010ReportUserControl()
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2010/StiMenuItem2010Repo" +
                        "rtUserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biOptions = ((RibbonButton)(this.FindName("biOptions")));
            this.biOptionsTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsTitleLabel")));
            this.biOptionsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsLabel")));
            this.biCheckIssues = ((RibbonButton)(this.FindName("biCheckIssues")));
            this.biCheckIssuesTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biCheckIssuesTitleLabel")));
            this.biCheckIssuesLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biCheckIssuesLabel")));
            this.biRunGlobalizationStringsEditor = ((RibbonButton)(this.FindName("biRunGlobalizationStringsEditor")));
            this.biRunGlobalizationStringsEditorTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunGlobalizationStringsEditorTitleLabel")));
            this.biRunGlobalizationStringsEditorLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunGlobalizationStringsEditorLabel")));
            this.biRunStyleDesigner = ((RibbonButton)(this.FindName("biRunStyleDesigner")));
            this.biRunStyleDesignerTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunStyleDesignerTitleLabel")));
            this.biRunStyleDesignerLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunStyleDesignerLabel")));
        }
    }
}
