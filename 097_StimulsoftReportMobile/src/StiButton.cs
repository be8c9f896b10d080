using System;
#if MVC
using System.ComponentModel.DataAnnotations;
#endif
using System.Drawing;
using System.Web;
#if !MONO
using System.Web.Script.Serialization;
#endif
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Mobile
{
    internal class StiButton: Table
    {
        #region Properties
        private bool isParametersButton;
        private StiMobileViewer viewer;
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CellPadding = 0;
            this.CellSpacing = 0;            
            this.Attributes.Add("isParametersButton", isParametersButton.ToString());
            this.Style.Add("width", isParametersButton ? "100px" : menuName == "" ? "auto" : "100%");
            if (menuName == "") this.Style.Add("margin", "2px");
            this.Style.Add("border-collapse", "separate");
            this.Attributes.Add("buttonName", buttonName);
            this.Attributes.Add("menuName", menuName);
            if (tooltip != "") this.Attributes.Add("title", tooltip);
            this.ID = buttonName;
            this.CssClass = isParametersButton ? "stiParametersButton" : "stiButton";
            this.Font.Name = viewer.ToolbarFontFamily;
            this.Style.Add("font-size", "12pt");

            var mainRow = new TableRow();
            this.Rows.Add(mainRow);

            if (imageName != "")
            {
                var imageCell = new TableCell();      
                imageCell.Style.Add("height", isParametersButton ? "40px" : "50px");
   
                mainRow.Cells.Add(imageCell);
                string cssClassImageCell = buttonName.StartsWith("Zoom") && buttonName != "Zoom" ? "stiImageCellButtonZoomItem" : 
                    menuName != "" ? "stiImageCellButtonMenuItem" :
                    caption == "" ? "stiImageCellButtonWithOutCaption" : "stiImageCellButtonWithCaption";
                imageCell.CssClass = cssClassImageCell;

                var innerImageContainer = new Panel();
                innerImageContainer.CssClass = cssClassImageCell;
                innerImageContainer.ID = buttonName + "ImageContainer";
                imageCell.Controls.Add(innerImageContainer);

                var innerTable = new Table();
                innerTable.CellPadding = 0;
                innerTable.CellSpacing = 0;
                innerTable.Rows.Add(new TableRow());
                var innerImageCell = new TableCell();                
                innerTable.Rows[0].Cells.Add(innerImageCell);
                
                innerImageContainer.Controls.Add(innerTable);

                innerTable.Style.Add("width", "100%");
                innerTable.Style.Add("height", "100%");
                innerTable.CellPadding = 0;
                innerTable.CellSpacing = 0;
                innerTable.BorderWidth = 0;

                innerImageCell.Style.Add("width", "100%");
                innerImageCell.Style.Add("height", "100%");
                innerImageCell.Style.Add("vertical-align", "middle");
                innerImageCell.Style.Add("border", "0px");
                innerImageCell.Style.Add("padding", "0px");
                innerImageCell.Style.Add("text-align", caption == "" || menuName != "" ? "center" : "right");
                innerImageCell.ID = this.buttonName + "ImageContainerInner";

                var image = new System.Web.UI.WebControls.Image();
                innerImageCell.Controls.Add(image);
                image.ID = buttonName + "Image";
                image.Style.Add("margin", "1px 0 0 0");
                image.Attributes.Add("sourceDisabled", viewer.GetImageUrl(imageName + "Disabled.png", false));
                image.Attributes.Add("source", viewer.GetImageUrl(imageName + ".png", false));
                image.ImageUrl = viewer.GetImageUrl(imageName + ".png", false);
            }
            
            if (caption != "")
            {
                var textCell = new TableCell();
                textCell.Style.Add("height", isParametersButton ? "40px" : "50px");
                mainRow.Cells.Add(textCell);
                
                textCell.ID = buttonName + "Caption";
                textCell.Style.Add("white-space", "nowrap");
                textCell.Style.Add("border", "0px");
                textCell.CssClass = buttonName.StartsWith("Zoom") && buttonName != "Zoom" ? "stiCaptionCellButtonZoomItem" : 
                    menuName != "" ? "stiCaptionCellButtonMenuItem" :
                    imageName != "" ? "stiCaptionCellButtonWithImage" : "stiCaptionCellButtonWithOutImage";
                textCell.Text = caption;
            }

            var paddingCell = new TableCell();
            paddingCell.Style.Add("border", "0px");
            paddingCell.Style.Add("padding", "0px");
            mainRow.Cells.Add(paddingCell);
        }
        #endregion
  
        #region Constructor
        public StiButton(StiMobileViewer viewer, string buttonName, string imageName, string caption, string tooltip, string menuName)
        {
            this.viewer = viewer;
            this.buttonName = buttonName;
            this.caption = caption;
            this.imageName = imageName;
            this.tooltip = tooltip;
            this.menuName = menuName;
        }
        public StiButton(StiMobileViewer viewer, string buttonName, string caption)
        {
            this.viewer = viewer;
            this.buttonName = buttonName;
            this.caption = caption;
            this.isParametersButton = true;
        }
        #endregion

        #region Property
        string buttonName = string.Empty;
        string caption = string.Empty;
        string tooltip = string.Empty;
        string imageName = string.Empty;
        string menuName = string.Empty;
        #endregion
    }
}
