/*
 * Defines the Parameters button with a localized caption, the "Parameters" image and a help
 * tooltip. Caption visibility comes from the toolbar-caption option, and the Parameters action
 * gives the ID "<ViewerID>ButtonParameters".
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
	internal class StiParametersButton : StiToolButton
    {
        public StiParametersButton(StiMvcViewerOptions options)
            : base(options, StiLocalization.Get("FormViewer", "Parameters"), "Parameters",
            StiLocalization.Get("HelpViewer", "Parameters") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
			{
				this.Action=StiToolbarAction.Parameters;
			}
    }
}
