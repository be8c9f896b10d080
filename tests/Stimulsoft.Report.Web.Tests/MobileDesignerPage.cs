using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Stimulsoft.Report.MobileDesign;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// A web form with the mobile designer: it opens the orders template and saves the template it is sent.
    /// </summary>
    public class MobileDesignerPage : Page
    {
        protected override void OnInit(EventArgs e)
        {
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            var designer = new StiMobileDesigner { ID = "mobiledesigner" };
            designer.GetReport += (sender, args) => args.Report = ViewerPage.OrdersReport();
            designer.SaveReport += (sender, args) => Cache["SavedMobileTemplate"] = args.Report.SaveToString();
            form.Controls.Add(designer);
            base.OnInit(e);
        }
    }
}
