using System;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Stimulsoft.Report.NetCore;
using Engine = Stimulsoft.Report;

namespace NetCore.Example.Controllers
{
    /// <summary>Answers the designer's requests: open the template, save it to the application's folder, preview it.</summary>
    public class DesignerController : Controller
    {
        private static string SavedPath => Path.Combine(AppContext.BaseDirectory, "Saved.mrt");

        public IActionResult Index() => View();

        public IActionResult GetReport()
        {
            var template = System.IO.File.Exists(SavedPath) ? SavedPath : SampleReport.Create().SaveToString();
            return StiNetCoreDesigner.GetReportResult(this, template, "Orders.mrt");
        }

        public IActionResult SaveReport()
        {
            var report = new Engine.StiReport();
            report.LoadFromString(StiNetCoreDesigner.GetReportString(this));
            report.Save(SavedPath);
            return StiNetCoreDesigner.SaveReportResult(this);
        }

        public IActionResult PreviewReport()
        {
            var report = SampleReport.Create();
            report.LoadFromString(StiNetCoreDesigner.GetReportString(this));
            report.Render(false);
            return StiNetCoreDesigner.GetReportResult(this, report.SaveDocumentToString());
        }

        public IActionResult DesignerEvent() => StiNetCoreDesigner.DesignerEventResult(this);
    }
}
