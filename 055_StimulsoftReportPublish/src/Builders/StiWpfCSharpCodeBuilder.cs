namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes MainWindow.xaml.cs of a WPF application whose window shows, designs or exports the report when it loads.
    /// </summary>
    public class StiWpfCSharpCodeBuilder : StiWinFormsCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Wpf\\CSharp";

        protected override string[] ProjectFiles => new[] { "App.xaml", "App.xaml.cs", "MainWindow.xaml", "WpfApp.csproj", "WpfApp.sln" };

        public override string ApplicationFolder => "WpfApp";

        public override string CodeFileName => "MainWindow.xaml.cs";

        public override string NuGetId => "Stimulsoft.Reports.Wpf";
        #endregion

        #region Methods.Code
        protected override void AppendClass()
        {
            AppendCodeLine("namespace WpfApp");
            AppendCodeLine("{");
            AppendCodeLine(1, "public partial class MainWindow : System.Windows.Window");
            AppendCodeLine(1, "{");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }

        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine(tabs, "public MainWindow()");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "InitializeComponent();");
            AppendCodeLine();
            AppendReportPrepare(tabs + 1);
            AppendReportAction(tabs + 1);
            AppendCodeLine(tabs, "}");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, Options.ReportAction == StiReportActionType.Design ? "report.DesignWithWpf();" : "report.ShowWithWpf();");
        }
        #endregion

        public StiWpfCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
