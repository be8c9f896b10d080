/*
 * Provides the base toolbar button that each *Button class here extends. The constructors only
 * store settings and the ID. The markup is built at render time as a one-row table: a 3px left
 * cap, an optional 16px icon, an optional caption, an optional drop-down arrow and a 3px right
 * cap. A script line then registers the button with the client object named by options.jsObject.
 * Attributes such as buttonName, formButton, toolTipObject and the icon's source URLs carry the
 * button's state into the page. Derived constructors set Action in their own bodies, after the
 * base has stored the options.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;

namespace Stimulsoft.Report.Mvc.Controls
{
    [ToolboxItem(false)]
	internal class StiToolButton : Panel
    {
        #region DefaultMethods
        /// <summary>
        /// Builds the children just before the markup is written, so properties set after
        /// construction, such as Action, are reflected in the output.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();
            base.Render(writer);
        }

                
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Table MainTable = new Table();
            this.Controls.Add(MainTable);
            if (this.isFormButton)
            {
                CssClass = "stiFormButton";
            }
            this.Style.Add("cursor", "default");
            // buttonName comes from Name, which is the action name when an action is set and the
            // image name otherwise. formButton is written as "True" or "False".
            this.Attributes["buttonName"] = this.Name;
            this.Attributes["formButton"] = this.isFormButton.ToString();
            // An empty tooltip writes no attribute at all.
            if (this.ToolTipObject != "")this.Attributes.Add("toolTipObject", this.ToolTipObject);
            MainTable.ID = this.ID + "Table";
            MainTable.CellPadding = 0;
            MainTable.CellSpacing = 0;
            MainTable.Height = Unit.Pixel(24);
            MainTable.BorderWidth = Unit.Pixel(0);
            MainTable.Style[HtmlTextWriterStyle.Cursor] = "default";
            TableRow Row = new TableRow();
            MainTable.Rows.Add(Row);            

            TableCell LeftCellHalfButton = new TableCell();
            LeftCellHalfButton.BorderWidth = Unit.Pixel(0);
            LeftCellHalfButton.Style[HtmlTextWriterStyle.Padding] = "0px";
            Row.Cells.Add(LeftCellHalfButton);
            
            Panel LeftHalfButton = new Panel();
            LeftHalfButton.Width = Unit.Pixel(3);
            LeftHalfButton.CssClass = "stiLeftHalfButton";
            LeftCellHalfButton.Controls.Add(LeftHalfButton);            


            #region Image
            TableCell ImageCell = new TableCell();
            ImageCell.CssClass = "stiMiddleHalfButton";
            ImageCell.Style[HtmlTextWriterStyle.FontSize] = "0";
            Row.Cells.Add(ImageCell);
            // Buttons with an empty image name never get an icon, and neither do form buttons. The
            // icon cell itself is always added, even when it stays empty.
            if (imageName != string.Empty && !this.isFormButton)
            {
                Image Image = new Image();
                Image.ID = this.ID + "Image";
                Image.Width = Unit.Pixel(16);
                Image.Height = Unit.Pixel(16);
                Image.Attributes["name"] = this.ImageName;
                // The icon gets 3px of padding on each side when a caption follows it and 2px when
                // it stands alone.
                if (ShowCaption)
                {
                    Image.Style.Add("padding","0px 3px 0px 3px");
                }
                else
                {
                    Image.Style.Add("padding","0px 2px 0px 2px");
                }
                // Both the enabled and the disabled URL are stored on the element; image name
                // "Save" gives "Images.Save.gif" and "Images.SaveDisabled.gif" under the theme.
                // The visible source starts as the enabled one.
                Image.Attributes["sourceDisabled"] = StiMvcHelper.GetWebResourceUrl("Images." + this.ImageName + "Disabled.gif", options.Theme);
                Image.Attributes["source"] = StiMvcHelper.GetWebResourceUrl("Images." + this.ImageName + ".gif", options.Theme);
                Image.ImageUrl = Image.Attributes["source"];
                ImageCell.Controls.Add(Image);
            }
            #endregion

            #region Text button
            if (ShowCaption)
            {
                TableCell Cell = new TableCell();
                Cell.ID = this.ID + "Caption";
                Cell.CssClass = "stiMiddleHalfButton";
                Cell.Style[HtmlTextWriterStyle.WhiteSpace] = "nowrap";
                Cell.Style[HtmlTextWriterStyle.FontFamily] = options.ToolbarFontFamily;
                Cell.Style[HtmlTextWriterStyle.Color] = StiMvcHelper.GetHtmlColor(options.ToolbarFontColor);
                // Form buttons get a centered caption cell of the pixel width passed to their
                // constructor; the width field is read only here.
                if (this.isFormButton)
                {
                    Cell.Style["width"] = width.ToString() + "px";
                    Cell.Style["text-align"] = "center";
                }
                Row.Cells.Add(Cell);

                Literal LCaption = new Literal();
                // Spaces become non-breaking spaces and one more is appended, so "Save Report"
                // renders as "Save&nbsp;Report&nbsp;" on one line.
                LCaption.Text = Caption.Replace(" ", "&nbsp;") + "&nbsp;";
                Cell.Controls.Add(LCaption);
            }
            #endregion

            // Whether the arrow is drawn depends on the image name, not the action. Save,
            // SendEmail, ViewMode and Zoom always get it; Print gets it only when
            // MenuPrintDestination is DorlaRelPrintDestination.PDF.
            if (this.imageName == "Save" || this.imageName == "SendEmail" || (this.imageName == "Print" && options.MenuPrintDestination == DorlaRelPrintDestination.PDF) || 
                this.imageName == "ViewMode" || this.imageName == "Zoom")
            {
                TableCell Cell = new TableCell();
                Cell.Style[HtmlTextWriterStyle.FontSize] = "0";
                Cell.CssClass = "stiMiddleHalfButton";

                Image Image = new Image();
                Image.Style.Add("padding", "0px 2px 0px 2px");
                Image.ImageUrl = StiMvcHelper.GetWebResourceUrl("Images.ToolButtonArrow.gif", options.Theme);

                Cell.Controls.Add(Image);
                Row.Cells.Add(Cell);
            }

            TableCell RightCellHalfButton = new TableCell();
            RightCellHalfButton.BorderWidth = Unit.Pixel(0);
            RightCellHalfButton.Style[HtmlTextWriterStyle.Padding] = "0px";            
            Row.Cells.Add(RightCellHalfButton);
            
            Panel RightHalfButton = new Panel();
            RightHalfButton.Width = Unit.Pixel(3);
            RightHalfButton.CssClass = "stiRightHalfButton";
            RightCellHalfButton.Controls.Add(RightHalfButton);
                        

            StiJavascript jsScript = new StiJavascript();
            // The jsObject prefix is joined directly to AddControl, with no separator added here.
            jsScript.Text = options.jsObject + "AddControl('" + this.ID + "', 'Button')";
            this.Controls.Add(jsScript);
        }
        #endregion

        private string imageName = string.Empty;
        private string caption = string.Empty;
        private bool showCaption = true;
        private string toolTipObject = string.Empty;
        protected StiMvcViewerOptions options;

        /// <summary>
        /// Returns the image name when Action equals None and the action's name otherwise. Under
        /// right-to-left layout the First Page button therefore reports "FirstPage" even though its
        /// image is "LastPage".
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Action == StiToolbarAction.None) return this.imageName; 
                else return this.action.ToString();
            }
        }

        #region Action
        private StiToolbarAction action;
        public StiToolbarAction Action
        {
            get
            {
                return this.action;
            }
            set
            {
                this.action = value;

                // Rewrites the ID to "<ViewerID>Button" plus the action name, replacing the ID
                // built from the image name. options must already be assigned, or this line
                // throws.
                this.ID = options.ViewerID + "Button" + this.action.ToString();
            }
        }
        #endregion

        #region ImageName
        public string ImageName
        {
            get
            {
                return this.imageName;
            }
            set
            {
                this.imageName = value;
            }
        }
        #endregion
        #region Caption
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }
        #endregion

        #region ShowCaption

        public bool ShowCaption
        {
            get
            {
                return this.showCaption;
            }
            set
            {
                this.showCaption = value;
            }
        }

        #endregion

        #region ToolTipObject

        public string ToolTipObject
        {
            get
            {
                return this.toolTipObject;
            }
            set
            {
                this.toolTipObject = value;
            }
        }

        #endregion

        /// <summary>
        /// Set only by the width constructor. It suppresses the icon, adds the stiFormButton class
        /// and fixes the caption width.
        /// </summary>
        private bool isFormButton;
        
        private int width;
        /// <summary>
        /// Builds a form button. The chained call passes buttonName as the image name and forces
        /// the caption on. The ID is then set again from buttonName, and width becomes the caption
        /// cell's pixel width.
        /// </summary>
        public StiToolButton(StiMvcViewerOptions options, string buttonName, string caption, int width, string toolTip) :
            this(options, caption, buttonName, true, toolTip)
        {
            this.isFormButton = true;
            this.ID = options.ViewerID + "Button" + buttonName;
            this.width = width;
        }

        /// <summary>
        /// Takes caption visibility from options.ToolbarButtonCaptions. The page-navigation,
        /// Bookmarks and Parameters buttons use this form; the menu-style buttons pass
        /// options.ToolbarMenuCaptions instead.
        /// </summary>
        public StiToolButton(StiMvcViewerOptions options, string caption, string imageName, string toolTip)
            : this(options, caption, imageName, options.ToolbarButtonCaptions, toolTip)
        {
        }

        /// <summary>
        /// Core constructor: it stores everything the render step reads and sets the ID from the
        /// image name, for example "&lt;ViewerID&gt;ButtonZoom". It also adds 1px of padding on the
        /// left.
        /// </summary>
        public StiToolButton(StiMvcViewerOptions options, string caption, string imageName, bool showCaption, string toolTip)
        {
            this.options = options;
            this.Caption = caption;
            this.ImageName = imageName;
            this.ToolTipObject = toolTip;
            this.ShowCaption = showCaption;
            this.ID = options.ViewerID + "Button" + imageName;
            this.Style.Add(HtmlTextWriterStyle.Padding, "0px 0px 0px 1px");           
        }
    }
}
