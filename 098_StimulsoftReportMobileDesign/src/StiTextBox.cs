/*
 * Renders a single-line HTML text input inside a div of the given pixel width. The input is six
 * pixels narrower than the div, calls the client-side StiChangeTextBox handler on change, and can
 * be marked readonly.
 */
#region Using
using System.Web.UI.WebControls;
using Stimulsoft.Report;
using System.Web.UI;
#endregion

namespace Stimulsoft.Report.MobileDesign
{
    internal class StiTextBox : Table
    {
        #region Properties
        private int width = 100;
        /// <summary>
        /// Only the four-argument constructor sets this; otherwise the input is editable.
        /// </summary>
        private bool readOnly = false;

        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return this.designer;
            }
            set
            {
                this.designer = value;
            }
        }
        #endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(string.Format("<div class=\"TextBoxesParent\" style=\"width: {0}px;\">", this.width));

            // For width 100 the div is 100px and the input 94px; a width below 6 gives a negative
            // input width.
            writer.Write(string.Format("<input onchange=\"StiChangeTextBox(this)\"id=\"{0}\" type=\"text\" class=\"TextBoxes\" {2} style=\"width: {1}px\">", this.id, this.width - 6, 
                this.readOnly ? "readonly=\"true\"" : ""));
            writer.Write("</div>");
        }
        #endregion

        #region Var
        string id = string.Empty;
        #endregion

        public StiTextBox(StiMobileDesigner designer, string id, int width)
        {
            this.designer = designer;
            // Unlike StiTextArea, the designer's client id is prefixed here once, so later changes
            // to Designer don't alter the rendered id.
            this.id = designer.ClientID + "_" + id;
            this.width = width;
        }

        public StiTextBox(StiMobileDesigner designer, string id, int width, bool readOnly)
        {
            this.designer = designer;
            this.id = designer.ClientID + "_" + id;
            this.width = width;
            this.readOnly = readOnly;
        }
    }
}
