/*
 * Defines the Last Page button. Under right-to-left layout it takes the "FirstPage" image, while
 * its action keeps the ID "<ViewerID>ButtonLastPage" and the buttonName attribute as LastPage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Mvc.Controls
{
    [ToolboxItem(false)]
	internal class StiLastPageButton : StiToolButton
    {
        public StiLastPageButton(StiMvcViewerOptions options)
            : base(options, StiLocalization.Get("A_WebViewer", "LastPage"), options.RightToLeft ? "FirstPage" : "LastPage",
            StiLocalization.Get("HelpViewer", "PageLast") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
		{
			this.Action = StiToolbarAction.LastPage;
		}
    }
}
