/*
 * Renders a hidden loading image for the viewer in place of normal panel markup, so only the img
 * tag reaches the page.
 */
#region Using directives

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;

#endregion

namespace Stimulsoft.Report.Mobile
{
    internal class StiLoadingPanel : Panel
    {
        #region Fields
        private StiMobileViewer viewer;
        #endregion

        protected override void Render(HtmlTextWriter writer)
        {
            // The id joins the viewer's client ID with LoadingPanel, so client ID V1 gives
            // V1LoadingPanel; the image URL comes from the viewer and is joined into the format
            // string.
            writer.Write(string.Format("<img id=\"{0}LoadingPanel\"  src=\"" + viewer.GetImageUrl("Loading.gif", false) +
                "\" class=\"LoadingPanel\" style=\"top: 0px; display: none;\" ></img>", viewer.ClientID));
        }

        #region Methods
        public StiLoadingPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
