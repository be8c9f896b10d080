/*
 * An Office 2013 style backstage panel for report-level commands: report options, the
 * globalization strings editor, the style designer and an issue checker. Every handler first
 * closes the ribbon's main tab control through the shared designer reference. Three handlers then
 * pass the command to StiActions. The check handler creates a checks viewer window for the
 * designer and returns focus to the designer when it closes. The constructor binds the named XAML
 * elements, and Localize fills the labels, leaving the check-issues labels untouched.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    public class StiMenuItem2013ReportUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared designer used by all four handlers. Nothing in this class assigns it, so it must
        /// be set before the first click.
        /// </summary>
        internal StiSLDesignerControl designer;
        internal System.Windows.Controls.TextBlock textBlockTitle;
        internal StiButton biOptions;
        internal System.Windows.Controls.TextBlock biOptionsTitleLabel;
        internal System.Windows.Controls.TextBlock biOptionsLabel;
        internal StiButton biCheckIssues;
        internal System.Windows.Controls.TextBlock biCheckIssuesTitleLabel;
        internal System.Windows.Controls.TextBlock biCheckIssuesLabel;
        internal StiButton biRunGlobalizationStringsEditor;
        internal System.Windows.Controls.TextBlock biRunGlobalizationStringsEditorTitleLabel;
        internal System.Windows.Controls.TextBlock biRunGlobalizationStringsEditorLabel;
        internal StiButton biRunStyleDesigner;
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
            StiActions.MainMenu.InvokeGlobalizationStringsEditor(designer);
        }

        private void biRunStyleDesigner_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            StiActions.Style.InvokeStyleDesigner(this.designer);
        }

        /// <summary>
        /// The menu is closed before the window is created, so the checks window is the visible
        /// surface.
        /// </summary>
        private void biCheckIssues_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.DesignerSLMenu.CloseRibbonMainTabControl();
            var checkIssues = new Stimulsoft.Report.SLDesign.Check.StiChecksViewerWindow(this.designer);
            // The handler is subscribed before Show, so the close is never missed. It returns
            // keyboard focus to the designer once the checks window is dismissed.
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

            // The title comes from the property-name section of the localization tables, while the
            // description comes from the designer help section.
            this.biRunGlobalizationStringsEditorTitleLabel.Text = StiLocalization.Get("PropertyMain", "GlobalizationStrings");
            this.biRunGlobalizationStringsEditorLabel.Text = StiLocalization.Get("HelpDesigner", "menuGlobalizationStrings");

            // Removes the "&" accelerator marker and the "..." ellipsis. For example, "&Style
            // Designer..." becomes "Style Designer".
            this.biRunStyleDesignerTitleLabel.Text = StiLocalization.Get("MainMenu", "menuToolsStyleDesigner").Replace("&", "").Replace("...", "");
            this.biRunStyleDesignerLabel.Text = StiLocalization.Get("HelpDesigner", "menuStyleDesigner");
        }

        /// <summary>
        /// Only binds the elements. Label texts stay empty until Localize is called.
        /// </summary>
        public StiMenuItem2013ReportUserControl()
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.SLDesign;component/Ribbon/Office2013/StiMenuItem2013R" +
                        "eportUserControl.xaml", System.UriKind.Relative));
            this.textBlockTitle = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTitle")));
            this.biOptions = ((StiButton)(this.FindName("biOptions")));
            this.biOptionsTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsTitleLabel")));
            this.biOptionsLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biOptionsLabel")));
            this.biCheckIssues = ((StiButton)(this.FindName("biCheckIssues")));
            this.biCheckIssuesTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biCheckIssuesTitleLabel")));
            this.biCheckIssuesLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biCheckIssuesLabel")));
            this.biRunGlobalizationStringsEditor = ((StiButton)(this.FindName("biRunGlobalizationStringsEditor")));
            this.biRunGlobalizationStringsEditorTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunGlobalizationStringsEditorTitleLabel")));
            this.biRunGlobalizationStringsEditorLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunGlobalizationStringsEditorLabel")));
            this.biRunStyleDesigner = ((StiButton)(this.FindName("biRunStyleDesigner")));
            this.biRunStyleDesignerTitleLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunStyleDesignerTitleLabel")));
            this.biRunStyleDesignerLabel = ((System.Windows.Controls.TextBlock)(this.FindName("biRunStyleDesignerLabel")));
        }
    }
}
