/*
 * Defines the Previous Page button. With right-to-left layout it takes the "NextPage" image, while
 * its action keeps the ID "<ViewerID>ButtonPrevPage" and the buttonName attribute as PrevPage.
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
	internal class StiPrevPageButton : StiToolButton
    {
        public StiPrevPageButton(StiMvcViewerOptions options)
            : base(options, StiLocalization.Get("A_WebViewer", "PreviousPage"), options.RightToLeft ? "NextPage" : "PrevPage",
                   StiLocalization.Get("HelpViewer", "PagePrevious") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
		{
			this.Action=StiToolbarAction.PrevPage;
		}
    }
}
