namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes MainWindow.axaml.cs of an Avalonia application whose viewer (named viewer in MainWindow.axaml) shows the report.
    /// </summary>
    public class StiAvaloniaCodeBuilder : StiWinFormsCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Avalonia";

        protected override string[] ProjectFiles => new[] { "App.axaml", "App.axaml.cs", "MainWindow.axaml", "Program.cs", "AvaloniaApp.csproj" };

        public override string ApplicationFolder => "AvaloniaApp";

        public override string CodeFileName => "MainWindow.axaml.cs";

        public override string NuGetId => "Stimulsoft.Reports.Avalonia";

        protected override string TargetFramework => "net8.0";
        #endregion

        #region Methods.Code
        protected override void AppendClass()
        {
            AppendCodeLine("namespace AvaloniaApp");
            AppendCodeLine("{");
            AppendCodeLine(1, "public partial class MainWindow : Avalonia.Controls.Window");
            AppendCodeLine(1, "{");
            AppendCodeLine(2, "public MainWindow()");
            AppendCodeLine(2, "{");
            AppendCodeLine(3, "InitializeComponent();");
            AppendCodeLine();
            AppendReportPrepare(3);
            AppendReportAction(3);
            AppendCodeLine(2, "}");
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, "viewer.Report = report;");
        }
        #endregion

        public StiAvaloniaCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
