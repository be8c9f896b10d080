/*
 * Defines the First Page button. With right-to-left layout the image name swaps to "LastPage",
 * while the action, and through it the ID and the buttonName attribute, stays FirstPage.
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
	internal class StiFirstPageButton : StiToolButton
    {
		public StiFirstPageButton(StiMvcViewerOptions options) : 
            base(options, StiLocalization.Get("A_WebViewer", "FirstPage"), 
                options.RightToLeft ? "LastPage": "FirstPage", StiLocalization.Get("HelpViewer", "PageFirst") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
		{
			this.Action = StiToolbarAction.FirstPage;
		}
    }
}
