/*
 * Defines the Zoom button with the fixed caption "100%", menu-caption visibility and a localized
 * help tooltip. Its "Zoom" image name gives it a drop-down arrow and the ID
 * "<ViewerID>ButtonZoom".
 */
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
	internal class StiZoomButton : StiToolButton
    {
        public StiZoomButton(StiMvcViewerOptions options)
            : base(options, "100%", "Zoom", options.ToolbarMenuCaptions,
                StiLocalization.Get("FormViewer", "Zoom") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
        {
        }
    }
}
