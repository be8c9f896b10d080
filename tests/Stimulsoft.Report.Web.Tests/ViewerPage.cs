using System;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// A web form with the web viewer, as an application puts it on a page: the report is given on the first request.
    /// </summary>
    public class ViewerPage : Page
    {
        private DorlaRelViewer viewer;

        protected override void OnInit(EventArgs e)
        {
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            viewer = new DorlaRelViewer { ID = "viewer" };
            form.Controls.Add(viewer);
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack && !IsCallback)
            {
                var report = OrdersReport();
                // A number requested from the user too, shown in the title.
                report.Dictionary.Variables.Add(new StiVariable("", "Rate", "Rate", "", typeof(double), "1", false, StiVariableInitBy.Value, true));
                ((StiText)report.GetComponentByName("Title")).Text = "Orders of {Customer} at {Rate}";
                viewer.Report = report;
            }
        }

        /// <summary>
        /// A report in hundredths of an inch: a title, a data band with a row per order, a page a row; a variable
        /// Customer (requested from the user) shown in the title.
        /// </summary>
        public static StiReport OrdersReport()
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Name", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add("Smith", 10m);
            orders.Rows.Add("Jones", 20m);
            orders.Rows.Add("Brown", 30m);

            var report = new StiReport();
            report.ReportName = "Orders";
            report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();
            report.Dictionary.Variables.Add(new StiVariable("", "Customer", "Customer", "", typeof(string), "Nobody", false, StiVariableInitBy.Value, true));
            var page = report.Pages[0];

            var title = new StiReportTitleBand(new RectangleD(0, 0, 400, 20));
            title.Components.Add(new StiText(new RectangleD(0, 0, 400, 20), "Orders of {Customer}") { Name = "Title" });
            page.Components.Add(title);

            var dataBand = new StiDataBand(new RectangleD(0, 0, 400, 20)) { DataSourceName = "Orders", NewPageAfter = true };
            dataBand.Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "{Orders.Name}") { Name = "TextName" });
            dataBand.Components.Add(new StiText(new RectangleD(200, 0, 200, 20), "{Orders.Amount}") { Name = "TextAmount" });
            page.Components.Add(dataBand);
            return report;
        }
    }
}
