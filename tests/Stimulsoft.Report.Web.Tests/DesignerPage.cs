using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// A web form with the web designer, as an application puts it on a page: the designer asks for the template to
    /// edit (GetReport) and the application stores the template that it saves (SaveReport) in its cache.
    /// </summary>
    public class DesignerPage : Page
    {
        protected override void OnInit(EventArgs e)
        {
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            var designer = new DorlaRelDesigner { ID = "designer" };
            // The template is compiled for the preview: its class (the report's name) differs from its data source's name.
            designer.GetReport += (sender, args) =>
            {
                args.Report = ViewerPage.OrdersReport();
                args.Report.ReportName = "OrdersList";
            };
            // The application stores the saved template; its answer (the error code) goes back with the template.
            designer.SaveReport += (sender, args) =>
            {
                Cache["SavedTemplate"] = args.Report.SaveToString();
                args.ErrorCode = 0;
            };
            designer.SaveReportAs += (sender, args) => args.ErrorString = "Saved as " + args.Report.ReportName;
            designer.PreviewReport += (sender, args) => args.Report.RegData("Orders", ViewerPage.OrdersReport().DataStore["Orders"].Data);
            form.Controls.Add(designer);
            base.OnInit(e);
        }
    }

    /// <summary>
    /// A web form with the Flash designer, whose client asks the page for the columns of its data (RetrieveColumns).
    /// </summary>
    public class DesignerFxPage : Page
    {
        protected override void OnInit(EventArgs e)
        {
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            form.Controls.Add(new DorlaRelDesignerFx { ID = "designerFx" });
            base.OnInit(e);
        }
    }
}
