/*
 * Renders a hidden overlay div in place of normal panel markup, named after the viewer's client ID
 * and sized to match the toolbar.
 */
#region Using directives

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;

#endregion

namespace Stimulsoft.Report.Mobile
{
    internal class StiDisabledToolBarPanel : Panel
    {
        private StiMobileViewer viewer;

        protected override void Render(HtmlTextWriter writer)
        {
            // The height is 80px when the viewer shows its toolbar and 0px otherwise; display none
            // keeps it invisible until its style is changed on the client.
            writer.Write("<div id=\"" + viewer.ClientID + "DisabledToolBarPanel\"  class=\"StiDisabledPanelMobileViewer\" style=\"" +
                "display: none; height: " + (viewer.ShowToolBar ? "80px" : "0px") + "\" ></div>");
        }


        #region Methods
        public StiDisabledToolBarPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
