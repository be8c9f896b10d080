/*
 * Renders a hidden panel that holds a theme-specific loading GIF and registers itself with the
 * client viewer script under the 'ProcessImage' kind. The ID and CSS class are set in the
 * constructor before CreateChildControls runs, so the script already has the final ID.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Report;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiProcessImage : Panel
	{
		private StiMvcMobileViewerOptions options;

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
            // The resource name is built from the theme, in the form "Viewer.{Theme}.Loading.gif".
            image.ImageUrl = StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}.Loading.gif", options.Theme.ToString()));

			StiJavascript javaScript = new StiJavascript();
            javaScript.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'ProcessImage')";
			this.Controls.Add(javaScript);

			this.Controls.Add(image);
			// Hidden by default.
			this.Style.Add("display", "none");
		}

		public StiProcessImage(StiMvcMobileViewerOptions options)
		{
			this.options = options;
			this.ID = options.ViewerID + "ProcessImage";
			this.CssClass = "stiProcessImage";
			CreateChildControls();
		}
	}
}
