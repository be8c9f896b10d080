using System.Linq;

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Program.cs of a WinForms application that shows, designs or exports the report.
    /// </summary>
    public class StiWinFormsCSharpCodeBuilder : StiCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "WinForms\\CSharp";

        protected override string[] ProjectFiles => new[] { "WinFormsApp.csproj", "WinFormsApp.sln" };

        protected override string[] ProjectReferences
        {
            get
            {
                var references = new[] { "System", "System.Data", "System.Windows.Forms", "Stimulsoft.Report", "Stimulsoft.Report.Dictionary" };
                return Options.ReportAction == StiReportActionType.Export ? references.Concat(new[] { "Stimulsoft.Report.Export" }).ToArray() : references;
            }
        }

        public override string ApplicationFolder => "WinFormsApp";

        public override string CodeFileName => "Program.cs";

        public override string NuGetId => "Stimulsoft.Reports.Net";

        protected override string TargetFramework => "net472";
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendClass()
        {
            AppendCodeLine("namespace WinFormsApp");
            AppendCodeLine("{");
            AppendCodeLine(1, "static class Program");
            AppendCodeLine(1, "{");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }

        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine(tabs, "[STAThread]");
            AppendCodeLine(tabs, "static void Main()");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "Application.EnableVisualStyles();");
            AppendCodeLine();
            AppendReportPrepare(tabs + 1);
            AppendReportAction(tabs + 1);
            AppendCodeLine(tabs, "}");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, Options.ReportAction == StiReportActionType.Design ? "report.Design();" : "report.ShowDialog();");
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "report.Render(false);");
            AppendCodeLine(tabs, "report.ExportDocument(StiExportFormat.{0}, {1});", Options.ExportFormat, ToCSharpString(GetExportFileName()));
        }
        #endregion

        public StiWinFormsCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
