using System.CodeDom.Compiler;
using System.Data;
using System.Linq;
using Microsoft.CSharp;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class CodeGeneratorTests
    {
        [Fact]
        public void ReportWithTextDataBandAndEventCompilesAndRendersThroughTheGeneratedCode()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("x", 10m);
            orders.Rows.Add("y", 20m);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            report.Dictionary.Variables.Add(new StiVariable("", "Factor", "Factor", typeof(int), "5", false));

            var page = report.Pages[0];
            page.Name = "Page1";
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { Name = "DataBand1", DataSourceName = "Orders" };
            var text = new StiText(new RectangleD(0, 0, 5, 1), "{Orders.Name}") { Name = "Text1", Brush = new StiSolidBrush(System.Drawing.Color.Red) };
            // The script reads the data source's column and the variable as members of the report class.
            text.BeforePrintEvent.Script = "((StiText)sender).Text.Value = Orders.Name + \" \" + (Orders.Amount * Factor);";
            dataBand.Components.Add(text);
            page.Components.Add(dataBand);
            var detail = new StiDataBand(new RectangleD(0, 2, 10, 1)) { Name = "DataBand2", MasterComponent = dataBand };
            page.Components.Add(detail);

            string code;
            using (var provider = new CSharpCodeProvider())
                code = new StiCodeDomSerializator().Serialize(report, provider);
            Assert.Contains("public Stimulsoft.Report.Components.StiText Text1;", code);
            Assert.Contains("this.Text1.BeforePrint += new System.EventHandler(this.Text1_BeforePrint);", code);

            report.Compile();
            Assert.False(report.CompilerResults.Errors.HasErrors,
                string.Join("\n", report.CompilerResults.Errors.Cast<CompilerError>().Select(e => e.ToString())));

            // The compiled report holds the template as the generated code built it.
            var compiled = report.CompiledReport;
            var compiledText = (StiText)compiled.GetComponentByName("Text1");
            Assert.Equal("{Orders.Name}", compiledText.Text.Value);
            Assert.Equal(System.Drawing.Color.Red, ((StiSolidBrush)compiledText.Brush).Color);
            Assert.Same(compiled.GetComponentByName("DataBand1"), ((StiDataBand)compiled.GetComponentByName("DataBand2")).MasterComponent);
            Assert.Equal(new[] { "Name", "Amount" }, compiled.Dictionary.DataSources["Orders"].Columns.Cast<StiDataColumn>().Select(c => c.Name));

            report.Render(false);

            var texts = report.RenderedPages[0].GetComponents().OfType<StiText>().Select(t => t.Text.Value).ToList();
            Assert.Equal(new[] { "x 50", "y 100" }, texts);
        }

        /// <summary>
        /// The generated code sets the array properties of the template (a data band's Sort): the compiled report's
        /// band renders its rows in the sort's order.
        /// </summary>
        [Fact]
        public void CompiledReportKeepsTheSortOfItsDataBand()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Amount", typeof(int));
            foreach (var amount in new[] { 5, 30, 12 })
                orders.Rows.Add(amount);

            var report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            var dataBand = new StiDataBand(new RectangleD(0, 0, 10, 1)) { Name = "DataBand1", DataSourceName = "Orders", Sort = new[] { "DESC", "Amount" } };
            dataBand.Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "{Orders.Amount}") { Name = "Text1" });
            report.Pages[0].Components.Add(dataBand);

            report.Compile();
            report.Render(false);

            Assert.Equal(new[] { "DESC", "Amount" }, ((StiDataBand)report.CompiledReport.GetComponentByName("DataBand1")).Sort);
            Assert.Equal(new[] { "30", "12", "5" }, report.RenderedPages[0].GetComponents().OfType<StiText>().Select(t => t.Text.Value));
        }

        [Fact]
        public void RenamedReportClassSavesAsSourceAndRunsAsStandaloneProgram()
        {
            var report = new StiReport { ReportName = "Orders" };
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "Hello") { Name = "Text1" });
            report.ScriptNew();

            // The designer renames the class of the script when the report's name changes.
            var keyword = report.Language.GetProvider().CreateGenerator().GetClassKeyword();
            report.Script = Stimulsoft.Base.StiLexer.ReplaceWithPrefix(report.Script, keyword, "Orders", "Invoice");
            report.Script = Stimulsoft.Base.StiLexer.ReplaceWithPrefix(report.Script, "public", "Orders", "Invoice");
            report.ReportName = "Invoice";

            var dir = System.AppDomain.CurrentDomain.BaseDirectory;
            var source = System.IO.Path.Combine(dir, "Invoice." + report.Language.GetProvider().FileExtension);
            var program = System.IO.Path.Combine(dir, "Invoice.exe");
            var document = System.IO.Path.Combine(dir, "Invoice.mdc");
            try
            {
                report.SaveReportSourceCode(source);
                var code = System.IO.File.ReadAllText(source);
                Assert.Contains("public class Invoice : Stimulsoft.Report.StiReport", code);
                Assert.Contains("public Stimulsoft.Report.Components.StiText Text1;", code);

                // The program renders the report into the document named by its argument.
                report.CompileStandaloneReport(program, StiStandaloneReportType.CommandLine);
                Assert.False(report.CompilerResults.Errors.HasErrors,
                    string.Join("\n", report.CompilerResults.Errors.Cast<CompilerError>().Select(e => e.ToString())));

                using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", $"\"{program}\" \"{document}\"") { UseShellExecute = false }))
                    Assert.True(process.WaitForExit(120000) && process.ExitCode == 0);

                var rendered = new StiReport();
                rendered.LoadDocument(document);
                Assert.Contains("Hello", rendered.RenderedPages[0].GetComponents().OfType<StiText>().Select(x => x.Text.Value));
            }
            finally
            {
                System.IO.File.Delete(source);
                System.IO.File.Delete(program);
                System.IO.File.Delete(document);
            }
        }
    }
}
