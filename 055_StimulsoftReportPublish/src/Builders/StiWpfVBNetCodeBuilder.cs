namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes MainWindow.xaml.vb of a WPF application whose window shows, designs or exports the report when it opens.
    /// </summary>
    public class StiWpfVBNetCodeBuilder : StiWinFormsVBNetCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Wpf\\VBNet";

        protected override string[] ProjectFiles => new[] { "Application.xaml", "MainWindow.xaml", "WpfApp.vbproj", "WpfApp.sln" };

        public override string ApplicationFolder => "WpfApp";

        public override string CodeFileName => "MainWindow.xaml.vb";

        public override string NuGetId => "Stimulsoft.Reports.Wpf";
        #endregion

        #region Methods.Code
        protected override void AppendClass()
        {
            AppendCodeLine("Class MainWindow");
            AppendConstructor(1);
            AppendCodeLine("End Class");
        }

        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine(tabs, "Public Sub New()");
            AppendCodeLine(tabs + 1, "InitializeComponent()");
            AppendCodeLine();
            AppendReportPrepare(tabs + 1);
            AppendReportAction(tabs + 1);
            AppendCodeLine(tabs, "End Sub");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, Options.ReportAction == StiReportActionType.Design ? "report.DesignWithWpf()" : "report.ShowWithWpf()");
        }
        #endregion

        public StiWpfVBNetCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
