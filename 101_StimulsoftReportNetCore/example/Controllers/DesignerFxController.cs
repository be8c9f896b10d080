using Microsoft.AspNetCore.Mvc;
using Stimulsoft.Report.Mvc;

// The Flash designer is marked obsolete (kept for its callers); this host answers its requests.
#pragma warning disable CS0618

namespace NetCore.Example.Controllers
{
    /// <summary>Answers the Flash designer's requests: the template to open, then its events (resources, preview, export).</summary>
    public class DesignerFxController : Controller
    {
        public IActionResult GetReport() => StiNetCoreDesignerFx.GetReportResult(this, SampleReport.Create());

        public IActionResult DesignerEvent() => StiNetCoreDesignerFx.DesignerEventResult(this);
    }
}
