using System.Collections;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Stimulsoft.Report.NetCore;
using Engine = Stimulsoft.Report;

namespace NetCore.Example.Controllers
{
    /// <summary>Answers the viewer's requests: the rendered report, exports done by the engine, interactions, resources.</summary>
    public class ViewerController : Controller
    {
        public IActionResult Index() => View();

        public IActionResult GetReport()
        {
            var report = SampleReport.Create();
            report.Render(false);
            return StiNetCoreViewer.GetReportResult(this, report.SaveDocumentToString());
        }

        public IActionResult ViewerEvent() => StiNetCoreViewer.ViewerEventResult(this);

        public IActionResult ExportReport()
        {
            var requestParams = StiNetCoreViewer.GetRequestParams(this);
            var report = SampleReport.Create();
            report.Render(false);
            var stream = new MemoryStream();
            report.ExportDocument((Engine.StiExportFormat)(int)requestParams.Export.Format, stream);
            return StiNetCoreViewer.ExportReportResponseResult(this, stream.ToArray());
        }

        public IActionResult Interaction()
        {
            var interaction = StiNetCoreViewer.GetInteractionParams(this);
            if (interaction.Variables == null) return StiNetCoreViewer.InteractionResult(this, interaction);

            var report = SampleReport.Create();
            foreach (DictionaryEntry value in interaction.Variables)
                report.Dictionary.Variables[(string)value.Key].Value = value.Value?.ToString();
            report.Render(false);
            return StiNetCoreViewer.GetReportResult(this, report.SaveDocumentToString(), interaction.Variables);
        }
    }
}
