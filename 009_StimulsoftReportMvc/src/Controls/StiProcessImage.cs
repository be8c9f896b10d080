/*
 * Renders the hidden loading indicator: a panel holding the themed Loading.gif image. A script
 * line placed before the image registers the panel with the viewer's client object under the kind
 * 'ProcessImage'. The constructor sets the ID and class before building the children, so the
 * script text contains the final ID.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;

using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Mvc.Controls
{
    [ToolboxItem(false)]
	internal class StiProcessImage : Panel
    {
        private StiMvcViewerOptions options;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Image image = new Image();
            image.ImageUrl = StiMvcHelper.GetWebResourceUrl("Images.Loading.gif", options.Theme);

            StiJavascript jsScript = new StiJavascript();
            jsScript.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'ProcessImage')";

            this.Controls.Add(jsScript);
            this.Controls.Add(image);

            this.Style.Add("display", "none");
        }

        public StiProcessImage(StiMvcViewerOptions options)
        {
            this.options = options;
            this.ID = options.ViewerID + "ProcessImage";
            this.CssClass = "stiProcessImage";
            this.CreateChildControls();
        }
    }
}
