/*
 * Defines the Next Page button. With right-to-left layout it shows the "PrevPage" image instead,
 * while its action, its ID "<ViewerID>ButtonNextPage" and its buttonName attribute stay NextPage.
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
	internal class StiNextPageButton : StiToolButton
    {
		public StiNextPageButton(StiMvcViewerOptions options) : 
            base(options, StiLocalization.Get("A_WebViewer", "NextPage"), 
                 options.RightToLeft ? "PrevPage": "NextPage", StiLocalization.Get("HelpViewer", "PageNext") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
		{
			this.Action=StiToolbarAction.NextPage;
		}
    }
}
