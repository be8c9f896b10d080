using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Plays the print document as PrintDocument.Print does with a print controller, each page drawn on a
        /// bitmap of A4 at a hundredth of an inch a pixel (Mono refuses PrintDocument.Print without a printer).
        /// </summary>
        private class BitmapPrintProvider : StiPrintProvider
        {
            public readonly List<Bitmap> Pages = new List<Bitmap>();

            private static void Raise(PrintDocument document, string method, object args)
            {
                typeof(PrintDocument).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new[] { args });
            }

            protected override void Print(PrintDocument document)
            {
                Raise(document, "OnBeginPrint", new PrintEventArgs());
                bool more;
                do
                {
                    var settings = (PageSettings)document.DefaultPageSettings.Clone();
                    Raise(document, "OnQueryPageSettings", new QueryPageSettingsEventArgs(settings));

                    var bmp = new Bitmap(827, 1169);
                    using (var g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        var e = new PrintPageEventArgs(g, Rectangle.Empty, new Rectangle(0, 0, bmp.Width, bmp.Height), settings);
                        Raise(document, "OnPrintPage", e);
                        more = e.HasMorePages;
                    }
                    Pages.Add(bmp);
                }
                while (more);
                Raise(document, "OnEndPrint", new PrintEventArgs());
            }
        }

        private static int CountDark(Bitmap bmp, Rectangle rect)
        {
            int count = 0;
            for (int y = rect.Top; y < rect.Bottom; y++)
                for (int x = rect.Left; x < rect.Right; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) count++;
            return count;
        }

        private static StiText BigText(string name, double top, string text)
        {
            return new StiText(new RectangleD(0, top, 15, 3), text)
            {
                Name = name,
                Font = new Font("Arial", 40, FontStyle.Bold),
                TextBrush = new StiSolidBrush(Color.Black)
            };
        }

        private static string RenderedText(StiPage page, string name)
        {
            foreach (StiComponent comp in page.Components)
            {
                if (comp is StiText text && comp.Name == name) return text.Text.Value;
            }
            return null;
        }

        [Fact]
        public void PrintingDrawsEachRenderedPageOnItsOwnPrintedPage()
        {
            // Two pages, the text near the top of the first and near the bottom of the second (cm, A4).
            var report = new StiReport();
            report.PrinterSettings.ShowDialog = false;
            report.Pages[0].Components.Add(BigText("TextTop", 1, "Top"));
            var page2 = new StiPage(report);
            report.Pages.Add(page2);
            page2.Components.Add(BigText("TextBottom", 22, "Bottom"));

            var provider = new BitmapPrintProvider();
            provider.Print(report, false);

            Assert.True(report.IsRendered);
            Assert.Equal(report.RenderedPages.Count, provider.Pages.Count);
            Assert.Equal(2, provider.Pages.Count);

            // 1 cm margin + 1 cm = ~79 px down; 1 cm margin + 22 cm = ~906 px down.
            var top = new Rectangle(40, 70, 500, 130);
            var bottom = new Rectangle(40, 900, 500, 130);
            Assert.True(CountDark(provider.Pages[0], top) > 300, "page 1 text is not printed");
            Assert.Equal(0, CountDark(provider.Pages[0], bottom));
            Assert.True(CountDark(provider.Pages[1], bottom) > 300, "page 2 text is not printed");
            Assert.Equal(0, CountDark(provider.Pages[1], top));
            Assert.False(report.IsPrinting);
        }

        private const string ScriptWithGreeting = @"using System;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Reports
{
    public class Report : Stimulsoft.Report.StiReport
    {
        public Report()
        {
            this.InitializeComponent();
            this.Text1.Text = new StiExpression(""Compiled "" + Greeting(2));
        }

        public string Greeting(int times)
        {
            return string.Concat(System.Linq.Enumerable.Repeat(""hello"", times));
        }

        #region StiReport Designer generated code - do not modify
        #endregion StiReport Designer generated code - do not modify
    }
}
";

        [Fact]
        public void CompiledScriptRunsAndItsReportRenders()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(BigText("Text1", 1, "Template"));
            var text2 = BigText("Text2", 5, "Second");
            text2.BeforePrintEvent.Script = "((StiText)sender).Text = new StiExpression(\"Before print\");";
            report.Pages[0].Components.Add(text2);
            report.Script = ScriptWithGreeting;

            report.Compile();

            Assert.False(report.CompilerResults.Errors.HasErrors,
                string.Join("\n", report.CompilerResults.Errors.Cast<CompilerError>().Select(e => e.ToString())));
            Assert.True(report.IsCompiled);
            Assert.False(report.CompiledReport.NeedsCompiling);

            report.Render(false);

            Assert.True(report.IsRendered);
            Assert.Equal("Compiled hellohello", RenderedText(report.RenderedPages[0], "Text1"));
            // The script of an event runs as the handler of the event in the compiled report: its text is rendered.
            Assert.Equal("Before print", RenderedText(report.RenderedPages[0], "Text2"));

            // The template itself is left as it was.
            Assert.Equal("Template", ((StiText)report.GetComponentByName("Text1")).Text.Value);
        }

        [Fact]
        public void ScriptErrorIsReportedInCompilerResults()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(BigText("Text1", 1, "Template"));
            report.Script = ScriptWithGreeting.Replace("return string.Concat", "int wrong = \"text\"; return string.Concat");

            report.Compile();

            // The error points at the line of the script where it stands.
            var line = report.Script.Split('\n').ToList().FindIndex(l => l.Contains("int wrong")) + 1;
            var error = Assert.Single(report.CompilerResults.Errors.Cast<CompilerError>(), e => !e.IsWarning);
            Assert.Equal("CS0029", error.ErrorNumber);
            Assert.Equal(line, error.Line);
            Assert.False(report.IsCompiled);

            // The report then renders from its template.
            report.Render(false);
            Assert.Equal("Template", RenderedText(report.RenderedPages[0], "Text1"));
        }

        [Fact]
        public void ReportCompiledToFileIsLoadedFromTheAssemblyAndRenders()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(BigText("Text1", 1, "Template"));
            report.Script = ScriptWithGreeting;
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), report.GetReportAssemblyCacheName());

            try
            {
                report.Compile(path);
                Assert.True(System.IO.File.Exists(path));

                var loaded = StiReport.GetReportFromAssembly(path, false);
                loaded.Render(false);
                Assert.Equal("Compiled hellohello", RenderedText(loaded.RenderedPages[0], "Text1"));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void ShowWithoutTheViewerAssemblyThrowsAndRendersNothing()
        {
            var report = new StiReport();

            var ex = Assert.Throws<System.Exception>(() => report.Show());
            Assert.Contains("Stimulsoft.Report.Win", ex.Message);
            Assert.False(report.IsRendered);
        }
    }
}
