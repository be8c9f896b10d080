/*
 * Draws a designer button as a one-row HTML table instead of the markup an ImageButton would
 * normally emit. The row has an image cell when an image name is set and a caption cell when a
 * caption is set. Each cell's alignment and padding depend on whether the other cell is present.
 * Every touch and mouse handler receives the element and the designer's ClientID, so client script
 * can tell which designer the press belongs to. A width of zero makes the table fill its
 * container.
 */
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Stimulsoft.Report.Web;

namespace Stimulsoft.Report.MobileDesign
{
    internal class StiButton : ImageButton
    {
        #region Protected methods
        /// <summary>
        /// Base Render is not called, so only the markup written here reaches the page. The table's
        /// id is buttonName.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // For example, a width of 120 gives "width: 120px" and a width of 0 gives "width:
            // 100%". The title attribute is written only when tooltip is non-empty.
            writer.Write(string.Format(
                "<table style=\"border-collapse: separate; height: 50px; width: {2};\" cellpadding=\"0\" cellspacing=\"0\"" + 
                "class=\"isNoPressedButton\"" + 
                "id=\"{0}\" {3} ontouchstart=\"StiTouchStartButton(this, '{1}', event)\" ontouchend=\"StiTouchEndButton(this, '{1}', event)\" " +
                " onmouseover=\"StiMouseOverButton(this)\" " + 
                "onmouseout=\"StiMouseOutButton(this)\" "  +
                " onmouseup=\"StiMouseUpButton(this, '{1}', event)\" " + 
                "onmousedown=\"StiMouseDownButton(this, '{1}', event)\" >",
                this.buttonName,
                designer.ClientID,
                width != 0 ? width.ToString() + "px" : "100%",
                this.tooltip != "" ? " title=\"" + this.tooltip + "\" " : ""));

            writer.Write("<tr>");

            if (this.imageName != "")
            {
                // An image on its own is centered in a 50px cell. An image with a caption is
                // right-aligned in a 37px cell so that it sits against the text.
                writer.Write(string.Format(
                    "<td class=\"StiCellButton\" style=\"vertical-align: middle; " + 
                    (this.caption == "" ? "text-align: center; width: 50px" : "text-align: right; width: 37px") + 
                    "; height: 50px;\">"));

                // The image id is buttonName plus "_Image", for example "AboutButton_Image".
                writer.Write(string.Format("<img class=\"StiCellButton\" id=\"{0}_Image\"", this.buttonName));
                writer.Write(" src=\"" + this.designer.GetImageUrl(this.imageName) + "\"/>");
                writer.Write("</td>");
            }

            if (caption != "")
            {
                // With an image, the caption is left-aligned with 5px of left padding. Without
                // one, it is centered with 20px of padding on each side.
                writer.Write(string.Format(
                    "<td class=\"StiCellButton\" height=\"50px\" nowrap style=\"font-family: Arial; font-size: 16px; text-align: {0}; vertical-align: middle;" + 
                    (imageName != "" ? "padding: 0 15px 0 5px;" : "padding: 0 20px 0 20px;") + "\">",
                    this.imageName == "" ? "center" : "left"));
                writer.Write(caption);
                writer.Write("</td>");
            }

            writer.Write("</tr>");

            writer.Write("</table>");           
        }
        #endregion

        #region Fields
        /// <summary>
        /// Width in pixels; 0 means full width.
        /// </summary>
        private int width;
        private StiMobileDesigner designer;
        private string buttonName = string.Empty;
        private string caption = string.Empty;
        private string tooltip = string.Empty;
        private string imageName = string.Empty;
        #endregion

        #region Constructors
        public StiButton(StiMobileDesigner designer, string buttonName, string imageName, string caption, string tooltip)
        {
            this.designer = designer;
            this.buttonName = buttonName;
            this.caption = caption;
            this.imageName = imageName;
            this.tooltip = tooltip;
        }

        /// <summary>
        /// This overload leaves the tooltip empty, so no title attribute is written.
        /// </summary>
        /// <summary>
        /// The kinds of buttons that the menus name (one look here).
        /// </summary>
        public enum ButtonTypes
        {
            Default
        }

        public StiButton(StiMobileDesigner designer, string buttonName, string imageName, string caption)
            : this(designer, buttonName, imageName, caption, string.Empty)
        {
        }

        public StiButton(StiMobileDesigner designer, string buttonName, string imageName, string caption, ButtonTypes buttonType)
            : this(designer, buttonName, imageName, caption, string.Empty)
        {
        }

        /// <summary>
        /// Sets width but not tooltip, so tooltip keeps its empty initializer and no title
        /// attribute is written.
        /// </summary>
        public StiButton(StiMobileDesigner designer, string buttonName, string imageName, string caption, int width)
        {
            this.designer = designer;
            this.buttonName = buttonName;
            this.caption = caption;
            this.imageName = imageName;
            this.width = width;
        }
        #endregion
    }
}
