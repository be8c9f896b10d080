/*
 * Defines the Bookmarks toolbar button. It hands the base button a localized caption, the
 * "Bookmarks" image name and a tooltip made of localized help text and a help-page path, joined by
 * a semicolon.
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
	internal class StiBookmarksButton : StiToolButton
    {
		public StiBookmarksButton(StiMvcViewerOptions options) : 
            base(options, StiLocalization.Get("FormViewer", "Bookmarks"), "Bookmarks", StiLocalization.Get("HelpViewer", "Bookmarks") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
		{
			// Assigning the action also resets the ID, here to the viewer ID plus
			// "ButtonBookmarks".
			this.Action = StiToolbarAction.Bookmarks;
		}
    }
}
