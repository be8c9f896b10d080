namespace Stimulsoft.Report.WpfDesign
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public class StiMenuItem2013InfoUserControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault groupInfoLabel;
        
        internal System.Windows.Controls.Grid gridReportOptions;

        internal System.Windows.Controls.Image reportOptionsImage;
        
        internal System.Windows.Controls.TextBlock textBlockButtonReportOptions;
        
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault textBlockReportOptionsTitle;
        
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault textBlockReportOptions;
        
        internal System.Windows.Controls.Grid gridProtectDocument;

        internal System.Windows.Controls.Image encryptImage;
        
        internal System.Windows.Controls.TextBlock textBlockButtonProtectDocument;
        
        internal System.Windows.Controls.TextBlock textBlockProtectDocumentTitle;
        
        internal System.Windows.Controls.TextBlock textBlockProtectDocument;
        
        internal System.Windows.Controls.Grid gridCheckIssues;

        internal System.Windows.Controls.Image checkForIssuesImage;
        
        internal System.Windows.Controls.TextBlock textBlockButtonCheckIssues;
        
        internal System.Windows.Controls.TextBlock textBlockCheckIssuesTitle;
        
        internal System.Windows.Controls.TextBlock textBlockCheckIssues;

        private StiWpfDesignerControl designer;

        private bool _contentLoaded;
        
        public StiMenuItem2013InfoUserControl()
        {
            this.InitializeComponent();
        }

        public StiMenuItem2013InfoUserControl(StiWpfDesignerControl designer) 
        {
            this.InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) 
                return;
            
            this.designer = designer;

            this.Localize();

            this.gridCheckIssues.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuCheckForIssues ?
                System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            this.DoScaling();

            this.RefreshState();
        }

        private void DoScaling()
        {
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Actions.ReportOptions(Base.StiImageSize.Double),
                this.reportOptionsImage, Base.StiScaleImageMode.Scale, false);

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Actions.ProtectReport(Base.StiImageSize.Double),
                this.encryptImage, Base.StiScaleImageMode.Scale, false);

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Actions.CheckForIssues(Base.StiImageSize.Double), 
                this.checkForIssuesImage, Base.StiScaleImageMode.Scale, false);
        }

        public void Localize()
        {
            this.groupInfoLabel.Text = Base.Localization.StiLocalization.Get("ReportInfo", "Info");

            this.textBlockButtonReportOptions.Text = Base.Localization.StiLocalization.Get("ReportInfo", "ReportOptions");
            this.textBlockButtonProtectDocument.Text = Base.Localization.StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.textBlockButtonCheckIssues.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuCheckIssues");

            this.textBlockReportOptionsTitle.Text = Base.Localization.StiLocalization.Get("ReportInfo", "ReportOptions");
            this.textBlockReportOptions.Text = Base.Localization.StiLocalization.Get("ReportInfo", "ReportOptionsAdditionalDescription");

            this.textBlockProtectDocumentTitle.Text = Base.Localization.StiLocalization.Get("ReportInfo", "EncryptWithPasswordDescription");
            this.textBlockProtectDocument.Text = Base.Localization.StiLocalization.Get("ReportInfo", "EncryptWithPasswordAdditionalDescription");

            this.textBlockCheckIssuesTitle.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuCheckIssues");
            this.textBlockCheckIssues.Text = Base.Localization.StiLocalization.Get("ReportInfo", "CheckIssuesAdditionalDescription");
        }
        
        public void RefreshState()
        {
            this.gridCheckIssues.IsEnabled = StiActions.MainMenu.States.GetReportSaveEnabled(this.designer);
            this.gridProtectDocument.IsEnabled = !this.designer.ReportFileName.EndsWith(".mrx");
            this.gridReportOptions.IsEnabled = StiActions.MainMenu.States.GetReportSetupEnabled(this.designer);
        }
        
        private void ButtonReportOptions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;

            StiActions.MainMenu.InvokeReportSetup(this.designer);
        }
        
        private void ButtonProtectDocument_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;

            var win = new Report.Wpf.StiSavePasswordWindow { Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this.designer) };
            if (win.ShowDialog() == true)
            {
                this.gridProtectDocument.IsEnabled = false;
                this.designer.ReportFileName = System.IO.Path.ChangeExtension(this.designer.ReportFileName, ".mrx");
                this.designer.ReportKey = win.Password;

                this.designer.RefreshRibbonReportFile();
            }
        }
        
        private void ButtonCheckIssues_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            
            Check.StiReportChecker.RunReportChecker(this.designer.Report);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.13.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Stimulsoft.Report.WpfDesign;component/ribbon/stimenuitem2013infousercontrol.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "10.0.13.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.groupInfoLabel = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 2:
                    this.gridReportOptions = ((System.Windows.Controls.Grid)(target));
                    return;
                case 3:
                    ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonReportOptions_Click);
                    return;
                case 4:
                    this.reportOptionsImage = ((System.Windows.Controls.Image)(target));
                    return;
                case 5:
                    this.textBlockButtonReportOptions = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 6:
                    this.textBlockReportOptionsTitle = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 7:
                    this.textBlockReportOptions = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 8:
                    this.gridProtectDocument = ((System.Windows.Controls.Grid)(target));
                    return;
                case 9:
                    ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonProtectDocument_Click);
                    return;
                case 10:
                    this.encryptImage = ((System.Windows.Controls.Image)(target));
                    return;
                case 11:
                    this.textBlockButtonProtectDocument = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 12:
                    this.textBlockProtectDocumentTitle = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 13:
                    this.textBlockProtectDocument = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 14:
                    this.gridCheckIssues = ((System.Windows.Controls.Grid)(target));
                    return;
                case 15:
                    ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonCheckIssues_Click);
                    return;
                case 16:
                    this.checkForIssuesImage = ((System.Windows.Controls.Image)(target));
                    return;
                case 17:
                    this.textBlockButtonCheckIssues = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 18:
                    this.textBlockCheckIssuesTitle = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 19:
                    this.textBlockCheckIssues = ((System.Windows.Controls.TextBlock)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
