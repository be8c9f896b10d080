/*
 * Renders an empty HTML textarea of a fixed pixel size. Its element id joins the designer's client
 * id, an underscore, the given id and the suffix TextArea.
 */
#region Using
using System.Web.UI.WebControls;
using Stimulsoft.Report;
using System.Web.UI;
#endregion

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// It overrides Render without calling the base, so none of the Table's own markup is written,
    /// only the textarea.
    /// </summary>
    internal class StiTextArea : Table
    {
        #region Properties
        private int width = 0;
        private int height = 0;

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
            // The id is built at render time, so setting Designer after construction changes the
            // emitted id. For id Notes on a designer with client id D1, the element id is
            // D1_NotesTextArea.
            writer.Write(string.Format("<textarea id=\"{0}TextArea\" class=\"TextArea\" style=\"height: {2}px; width: {1}px\" >", 
                this.designer.ClientID + "_" + this.id, this.width, this.height));
            writer.Write("</textarea>");
        }
        #endregion

        #region Var
        string id = string.Empty;
        #endregion

        public StiTextArea(StiMobileDesigner designer, string id, int width, int height)
        {
            this.designer = designer;
            this.id = id;
            this.width = width;
            this.height = height;
        }
    }
}
