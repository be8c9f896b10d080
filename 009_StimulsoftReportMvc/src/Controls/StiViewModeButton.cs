/*
 * Defines the View Mode button, which starts with the localized one-page text as its caption. It
 * writes both mode labels into OnePage and WholeReport attributes so the page carries both
 * captions. Its image name gives it a drop-down arrow, and since it sets no action its ID is
 * "<ViewerID>ButtonViewMode".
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
    internal class StiViewModeButton : StiToolButton
    {
        public StiViewModeButton(StiMvcViewerOptions options)
            : base(options, StiLocalization.Get("A_WebViewer", "OnePage"), "ViewMode", options.ToolbarMenuCaptions,
                StiLocalization.Get("FormViewer", "ViewMode") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
        {
            this.Attributes["OnePage"] = StiLocalization.Get("A_WebViewer", "OnePage");
            this.Attributes["WholeReport"] = StiLocalization.Get("A_WebViewer", "WholeReport");            
        }
    }
}
