/*
 * Defines the Print button. It sets no action, so its ID stays "<ViewerID>ButtonPrint", built from
 * the image name. The base draws a drop-down arrow only when MenuPrintDestination equals
 * DorlaRelPrintDestination.PDF.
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
	internal class StiPrintButton : StiToolButton
    {
        public StiPrintButton(StiMvcViewerOptions options)
            : base(options, StiLocalization.Get("A_WebViewer", "PrintReport"), "Print",
                options.ToolbarMenuCaptions,
                StiLocalization.Get("HelpViewer", "Print") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
        {
        }
    }
}
