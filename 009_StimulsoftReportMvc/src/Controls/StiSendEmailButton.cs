/*
 * Defines the Send Email button. "..." is stripped from the localized caption, so "Send Email..."
 * becomes "Send Email". It sets no action, and its "SendEmail" image name earns a drop-down arrow
 * in the base button.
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
	internal class StiSendEmailButton : StiToolButton
    {
        public StiSendEmailButton(StiMvcViewerOptions options) : base(
            options,
            StiLocalization.Get("FormViewer", "SendEMail").Replace("...", string.Empty),
            "SendEmail",
            options.ToolbarMenuCaptions,
            StiLocalization.Get("HelpViewer", "SendEMail") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm")
        {
        }
    }
}
