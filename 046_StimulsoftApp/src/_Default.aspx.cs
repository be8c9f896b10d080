/*
 * Builds the page's report on each load, including postbacks, since nothing checks IsPostBack. It
 * loads a template file, registers a new DemoData as the business object "Data", renders the
 * report and assigns it to the viewer control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;

namespace StimulsoftApp
{
    public partial class _Default : System.Web.UI.Page 
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Load existing Report.mrt
            string currentDir = System.Web.HttpContext.Current.Server.MapPath(string.Empty);
            StiReport report = new StiReport();
            // MapPath of an empty string gives the physical directory of the current request, and
            // the template path is appended to it with a backslash. For example, C:\site becomes
            // C:\site\Report\Report.mrt.
            report.Load(currentDir+"\\Report\\Report.mrt");

            // Register data and render report
            report.RegBusinessObject("Data", new DemoData());
            // Rendering comes after the data is registered so that the report is built from the
            // DemoData content.
            report.Render();

            DorlaRelViewer1.Report = report;
        }
    }
}
