/*
 * Defines the Design toolbar button, whose caption shows only when menu captions are enabled. It
 * passes an empty tooltip, so the base writes no toolTipObject attribute, and the Design action
 * sets its ID.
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
	internal class StiDesignButton : StiToolButton
    {
		public StiDesignButton(StiMvcViewerOptions options) : 
            base(options, StiLocalization.Get("Buttons", "Design"), "Design", options.ToolbarMenuCaptions, "")
		{
			this.Action = StiToolbarAction.Design;
		}
    }
}
