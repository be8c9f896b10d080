using Microsoft.AspNetCore.Mvc;
using Stimulsoft.Report.Mvc;

// The Flash viewer is marked obsolete (kept for its callers); this host answers its requests.
#pragma warning disable CS0618

namespace NetCore.Example.Controllers
{
    /// <summary>Answers the Flash viewer's requests: the report's snapshot (kept in the cache), then its events (export, print).</summary>
    public class ViewerFxController : Controller
    {
        public IActionResult GetReport() => StiNetCoreViewerFx.GetReportResult(this, SampleReport.Create());

        public IActionResult ViewerEvent() => StiNetCoreViewerFx.ViewerEventResult(this);
    }
}
