using System.Web.Mvc;
using Stimulsoft.Report.Mvc;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// The controller of a page with the MVC viewer, as an application writes it: GetReport gives the report, the
    /// viewer's other requests go to ViewerEvent.
    /// </summary>
    public class MvcViewerController : Controller
    {
        public ActionResult GetReport()
        {
            // The report is compiled: its class may not have the name of its data source (Orders).
            var report = ViewerPage.OrdersReport();
            report.ReportName = "OrdersReport";
            report.ReportAlias = "Orders";
            return StiMvcViewer.GetReportResult(report);
        }

        public ActionResult ViewerEvent()
        {
            return StiMvcViewer.ViewerEventResult();
        }
    }
}
