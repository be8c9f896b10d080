/*
 * Renders one text input wrapped in a sized div, in place of the table markup of its base class.
 * Its change and key-press handlers call viewer client functions with the viewer's client ID.
 */
#region Using directives

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;

#endregion

namespace Stimulsoft.Report.Mobile
{
    internal class StiTextBox : System.Web.UI.WebControls.Table
    {
        #region Fields
        private string id = string.Empty;
        private int width = 100;
        private StiMobileViewer viewer;
        #endregion

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(string.Format("<div class=\"TextBoxesParentMobileViewer\" style=\"width: {0}px;\">", this.width));

            // The input is 6px narrower than its wrapper, so a width of 100 gives a 94px input.
            // Its id is the viewer client ID followed by the given id, and returning false on
            // Enter (keyCode 13) cancels that key.
            writer.Write(string.Format("<input onchange=\"StiOnChangeTextBoxMobileViewer(this, '{2}');\" " +
            "onkeypress=\"StiOnKeyPressTextBoxMobileViewer(this, '{2}', event); if (event.keyCode == 13) return false;\"" +
            "id=\"{0}\" type=\"text\" class=\"TextBoxesMobileViewer\" style=\"width: {1}px\">",
                this.viewer.ClientID + this.id, width - 6, viewer.ClientID));

            writer.Write("</div>");
        }

        #region Methods
        public StiTextBox(StiMobileViewer viewer, string id, int width)
        {
            this.viewer = viewer;
            this.id = id;
            this.width = width;
        }
        #endregion
    }
}
