/*
 * Builds the hidden bookmarks panel from three parts: a five-layer drop shadow, an empty inner
 * container, and a script line that registers the panel with the viewer's client object. The
 * constructor sets the ID and styles before it builds the children, because the container ID and
 * the script text are both made from the panel's ID.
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
	internal class StiBookmarksPanel : Panel
    {		
		private StiMvcViewerOptions options;

		protected override void CreateChildControls()
		{
			base.CreateChildControls();			

			#region Menu shadow
			// Layer i is inset i px from the top and left and reaches i px past the right and
			// bottom, so layer 4 runs from 4px inside to 4px outside, and the layers stack into an
			// offset shadow.
			for (int i = 0; i < 5; i++)
			{
				Panel Shadow = new Panel();
				Shadow.CssClass = "stiMenuShadow";
                this.Controls.Add(Shadow);
				Shadow.Style.Add("right", "-" + i.ToString() + "px");
				Shadow.Style.Add("bottom", "-" + i.ToString() + "px");
				Shadow.Style.Add("left", i.ToString() + "px");
				Shadow.Style.Add("top", i.ToString() + "px");
			}
			#endregion

			Panel Container = new Panel();
			Container.ID = this.ID + "Container";
			Container.CssClass = "stiBookmarksContainer";
			this.Controls.Add(Container);

			StiJavascript jsScript = new StiJavascript();
			jsScript.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'BookmarksPanel')";
			this.Controls.Add(jsScript);
		}

		public StiBookmarksPanel(StiMvcViewerOptions options)		
		{
			this.options = options;
			this.ID = options.ViewerID + "BookmarksPanel";
			this.CssClass = "stiBookmarksPanel";
			// The 38px margin leaves room under a visible toolbar; without the toolbar the panel
			// starts at the top.
			this.Style.Add("margin-top", options.ToolbarVisible ? "38px" : "0px");
			this.Style.Add("display", "none");
			this.CreateChildControls();
		}
	}
}
