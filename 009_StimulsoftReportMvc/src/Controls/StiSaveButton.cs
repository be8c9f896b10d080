/*
 * Defines the Save button, whose caption follows the menu-caption option. It sets no action, so
 * its ID comes from the "Save" image name, and the base always adds a drop-down arrow for that
 * name.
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
	internal class StiSaveButton : StiToolButton
    {
        public StiSaveButton(StiMvcViewerOptions options)
            : base(options, StiLocalization.Get("A_WebViewer", "SaveReport"), "Save", options.ToolbarMenuCaptions,
                StiLocalization.Get("HelpViewer", "Save") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
        {
        }
    }
}
