using System.Web.Mvc;
using Stimulsoft.Report.Mvc;

namespace Mvc.Example
{
    /// <summary>
    /// The pages with the MVC viewers: Index (the viewer, Views/Viewer/Index.cshtml), whose GetReport gives the report and
    /// whose other requests (pages, exports, print, resources) go to ViewerEvent; IndexFx (the Flash viewer,
    /// Views/Viewer/IndexFx.cshtml) with GetReportFx and ViewerEventFx.
    /// </summary>
    public class ViewerController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult GetReport()
        {
            return StiMvcViewer.GetReportResult(OrdersReport.Create());
        }

        public ActionResult ViewerEvent()
        {
            return StiMvcViewer.ViewerEventResult();
        }

        public ActionResult IndexFx()
        {
            return View();
        }

        public ActionResult GetReportFx()
        {
            return StiMvcViewerFx.GetReportResult(OrdersReport.Create());
        }

        public ActionResult ViewerEventFx()
        {
            return StiMvcViewerFx.ViewerEventResult();
        }
    }
}
