/*
 * Renders an empty, hidden panel with the ID "<ViewerID>DisabledPanel" and the class
 * stiDisabledPanel. It has no children; the constructor calls CreateChildControls only to apply
 * the display:none style.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;


namespace Stimulsoft.Report.Mvc.Controls
{
    [ToolboxItem(false)]
	internal class StiDisabledPanel : Panel
    {
        private StiMvcViewerOptions options;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.Style.Add("display", "none");
		}
		
		public StiDisabledPanel(StiMvcViewerOptions options)
		{
			this.options = options;
			this.ID = options.ViewerID + "DisabledPanel";
			this.CssClass = "stiDisabledPanel";
			this.CreateChildControls();
		}
    }
}
