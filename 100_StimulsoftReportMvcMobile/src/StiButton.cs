/*
 * Renders one viewer button as a single-row table: an optional image cell, an optional caption
 * cell, then a cell with a script that registers the button with the client object named by
 * options.jsObject. The six-argument constructor makes toolbar and menu buttons; the
 * three-argument one makes a parameters button that has only a caption. Which cells exist and
 * which CSS classes apply are chosen by comparing imageName, caption, tooltip and menuName with
 * the empty string. The markup is built in Render, so all fields are read at output time.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiButton : Table
    {
        #region Fields
        /// <summary>
        /// Set only by the three-argument constructor; it switches to a 100px width, 40px cell
        /// height and the parameters CSS class.
        /// </summary>
        private bool isParametersButton;
        private StiMvcMobileViewerOptions options;
        #endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();
            base.Render(writer);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.Attributes.Add("isParametersButton", isParametersButton.ToString());
            // Width rules: a parameters button is 100px, a button with no menu name is auto-sized
            // with a 2px margin, and a menu item fills its container at 100%.
            this.Style.Add("width", isParametersButton ? "100px" : (menuName == string.Empty ? "auto" : "100%"));
            if (menuName == string.Empty) this.Style.Add("margin", "2px");
            this.Style.Add("border-collapse", "separate");

            // Name and menu name are written into the markup as attributes; the tooltip attribute
            // is added only when one was given.
            this.Attributes.Add("buttonName", buttonName);
            this.Attributes.Add("menuName", menuName);
            if (tooltip != string.Empty) this.Attributes.Add("toolTipObject", tooltip);
            // The ID is the viewer ID plus buttonName, so two buttons with the same name in one
            // viewer would get the same ID.
            this.ID = options.ViewerID + buttonName;
            this.CssClass = isParametersButton ? "stiParametersButton" : "stiButton";
            this.Font.Name = options.ToolbarFontFamily;

            var mainRow = new TableRow();
            this.Rows.Add(mainRow);

            if (imageName != string.Empty)
            {
                var imageCell = new TableCell();
                imageCell.Style.Add("height", isParametersButton ? "40px" : "50px");
                mainRow.Cells.Add(imageCell);
                // Class choice, checked in order: a name starting with "Zoom" other than "Zoom"
                // itself (such as "Zoom100") is a zoom item, then any menu item, then a button
                // with or without a caption.
                var cssClassImage = (buttonName.StartsWith("Zoom") && (buttonName != "Zoom")) ?
                    "stiImageCellButtonZoomItem" :
                    menuName != string.Empty ? "stiImageCellButtonMenuItem" :
                        caption == string.Empty ? "stiImageCellButtonWithOutCaption" : "stiImageCellButtonWithCaption";
                imageCell.CssClass = cssClassImage;
                
                var imageContainer = new Panel();
                imageContainer.CssClass = cssClassImage;
                imageContainer.ID = ID + "ImageContainer";
                imageCell.Controls.Add(imageContainer);                

                var containerTable = new Table();
                containerTable.CellPadding = 0;
                containerTable.CellSpacing = 0;
                containerTable.Rows.Add(new TableRow());
                var containerCell = new TableCell();
                containerTable.Rows[0].Cells.Add(containerCell);
                imageContainer.Controls.Add(containerTable);

                containerTable.Style.Add("width", "100%");
                containerTable.Style.Add("height", "100%");
                containerTable.CellPadding = 0;
                containerTable.CellSpacing = 0;
                containerTable.BorderWidth = 0;
                containerCell.Style.Add("width", "100%");
                containerCell.Style.Add("height", "100%");
                containerCell.Style.Add("vertical-align", "middle");
                containerCell.Style.Add("border", "0px");
                containerCell.Style.Add("padding", "0px");
                // The image is centred when there is no caption or inside a menu; otherwise it is
                // right-aligned toward the caption cell.
                containerCell.Style.Add("text-align", caption == string.Empty || menuName != string.Empty ? "center" : "right");
                containerCell.ID = ID + "ImageContainerInner";

                var image = new Image();
                containerCell.Controls.Add(image);
                image.ID = ID + "Image";                
                image.Style.Add("margin", "1px 0 0 0");
                // Both the disabled and the normal image URLs are written as attributes, e.g.
                // imageName "Print" gives "Viewer.<theme>.PrintDisabled.png" and
                // "Viewer.<theme>.Print.png"; the shown image starts as the normal one.
                image.Attributes.Add("sourceDisabled", StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}." + imageName + "Disabled.png", options.Theme.ToString())));
                image.Attributes.Add("source", StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}." + imageName + ".png", options.Theme.ToString())));
                image.ImageUrl = StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}." + imageName + ".png", options.Theme.ToString()));        
            }

            if (caption != string.Empty)
            {                
                var captionCell = new TableCell();
                captionCell.Style.Add("height", isParametersButton ? "40px" : "50px");
                mainRow.Cells.Add(captionCell);
                captionCell.ID = ID + "Caption";
                captionCell.Style.Add("white-space", "nowrap");
                captionCell.Style.Add("border", "0px");
                // Same precedence as the image class: zoom item, then menu item, then with or
                // without an image.
                captionCell.CssClass = (buttonName.StartsWith("Zoom") && (buttonName != "Zoom")) ?
                    "stiCaptionCellButtonZoomItem" :
                    menuName != string.Empty ? "stiCaptionCellButtonMenuItem" :
                        (imageName != string.Empty ? "stiCaptionCellButtonWithImage" : "stiCaptionCellButtonWithOutImage");
                captionCell.Text = caption;
            }

            var cellJs = new TableCell();
            cellJs.Style.Add("border", "0px");
            cellJs.Style.Add("padding", "0px");
            mainRow.Cells.Add(cellJs);
            var js = new StiJavascript();
            // options.jsObject is put directly in front of "AddControl" with no separator added
            // here.
            js.Text = options.jsObject + "AddControl('" + ID + "', 'Button')";
            cellJs.Controls.Add(js);
        }
        #endregion

        #region Properties
        /// <summary>
        /// All default to empty, so the parameters constructor yields no image cell, no tooltip
        /// attribute and no menu name.
        /// </summary>
        private string buttonName = string.Empty;
        private string caption = string.Empty;
        private string tooltip = string.Empty;
        private string imageName = string.Empty;
        private string menuName = string.Empty;
        #endregion
        
        public StiButton(StiMvcMobileViewerOptions options, string buttonName, string imageName, string caption, string tooltip, string menuName)
        {
            this.options = options;
            this.buttonName = buttonName;
            this.caption = caption;
            this.imageName = imageName;
            this.tooltip = tooltip;
            this.menuName = menuName;
        }

        /// <summary>
        /// Parameters-panel button: caption only, no image, tooltip or menu.
        /// </summary>
        public StiButton(StiMvcMobileViewerOptions options, string buttonName, string caption)
        {
            this.options = options;
            this.buttonName = buttonName;
            this.caption = caption;
            this.isParametersButton = true;
        }
    }
}
