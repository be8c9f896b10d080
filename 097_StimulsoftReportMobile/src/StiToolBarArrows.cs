/*
 * Renders left and right arrow images for the toolbar, both hidden at first and placed 1px from
 * their sides, with ids built from the viewer's client ID.
 */
#region Using directives

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;

#endregion

namespace Stimulsoft.Report.Mobile
{
    internal class StiToolBarArrows : Panel
    {
        #region Fields
        private StiMobileViewer viewer;
        #endregion

        protected override void Render(HtmlTextWriter writer)
        {
            // A client ID of V1 gives the ids V1ArrowLeft and V1ArrowRight. The viewer resolves
            // each image URL, which is then joined into the format string.
            writer.Write(string.Format("<img class=\"StiToolBarArrowMobileViewer\" id=\"{0}ArrowLeft\" style=\"left: 1px; display: none;\" " +
                "src=\"" + viewer.GetImageUrl("ArrowLeft.png", false) + "\">" +
                "<img class=\"StiToolBarArrowMobileViewer\" id=\"{0}ArrowRight\" style=\"right: 1px; display: none;\" " +
                "src=\"" + viewer.GetImageUrl("ArrowRight.png", false) +
                "\">", viewer.ClientID));
        }

        #region Methods
        public StiToolBarArrows(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
