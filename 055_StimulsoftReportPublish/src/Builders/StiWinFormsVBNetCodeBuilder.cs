using System.Linq;

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Program.vb of a WinForms application that shows, designs or exports the report.
    /// </summary>
    public class StiWinFormsVBNetCodeBuilder : StiVBNetCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "WinForms\\VBNet";

        protected override string[] ProjectFiles => new[] { "WinFormsApp.vbproj", "WinFormsApp.sln" };

        protected override string[] ProjectReferences
        {
            get
            {
                var references = new[] { "System.Data", "System.Windows.Forms", "Stimulsoft.Report", "Stimulsoft.Report.Dictionary" };
                return Options.ReportAction == StiReportActionType.Export ? references.Concat(new[] { "Stimulsoft.Report.Export" }).ToArray() : references;
            }
        }

        public override string ApplicationFolder => "WinFormsApp";

        public override string CodeFileName => "Program.vb";

        public override string NuGetId => "Stimulsoft.Reports.Net";

        protected override string TargetFramework => "net472";
        #endregion

        #region Methods.Code
        protected override void AppendClass()
        {
            AppendCodeLine("Module Program");
            AppendConstructor(1);
            AppendCodeLine("End Module");
        }

        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine(tabs, "<STAThread>");
            AppendCodeLine(tabs, "Sub Main()");
            AppendCodeLine(tabs + 1, "Application.EnableVisualStyles()");
            AppendCodeLine();
            AppendReportPrepare(tabs + 1);
            AppendReportAction(tabs + 1);
            AppendCodeLine(tabs, "End Sub");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, Options.ReportAction == StiReportActionType.Design ? "report.Design()" : "report.ShowDialog()");
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "report.Render(False)");
            AppendCodeLine(tabs, "report.ExportDocument(StiExportFormat.{0}, {1})", Options.ExportFormat, ToVBString(GetExportFileName()));
        }
        #endregion

        public StiWinFormsVBNetCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
