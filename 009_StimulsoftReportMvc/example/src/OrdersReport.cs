using System.Data;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Mvc.Example
{
    /// <summary>
    /// The example's report, made by the engine: a title and a list of orders, a page of 20 rows.
    /// </summary>
    public static class OrdersReport
    {
        public static StiReport Create()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            for (var i = 1; i <= 60; i++) orders.Rows.Add("Order " + i, i * 10m);

            var report = new StiReport();
            // The report is compiled: its class may not have the name of its data source.
            report.ReportName = "OrdersReport";
            report.ReportAlias = "Orders";
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();

            var page = report.Pages[0];
            var title = new StiReportTitleBand(new RectangleD(0, 0, 10, 1));
            title.Components.Add(new StiText(new RectangleD(0, 0, 10, 1), "Orders of the MVC example"));
            page.Components.Add(title);
            var data = new StiDataBand(new RectangleD(0, 0, 10, 1)) { DataSourceName = "Orders"};
            data.Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "{Orders.Name}"));
            data.Components.Add(new StiText(new RectangleD(5, 0, 5, 1), "{Orders.Amount}"));
            page.Components.Add(data);
            return report;
        }
    }
}
