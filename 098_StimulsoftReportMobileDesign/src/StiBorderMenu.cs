/*
 * Builds the server-side markup for a pop-up border editor in the mobile report designer. The
 * editor has a header, six border-side buttons, size, style and color fields, a drop-shadow
 * section and Submit/Cancel buttons. The control is itself a table cell: CreateChildControls calls
 * CreateControls to fill it, and Render then wraps the cell's output in a hidden div that client
 * script can find by id. Every child id and every inline script call embeds propertyName, so
 * several instances can share a page only if their property names differ. The designer reference
 * supplies image URLs and is handed to every child control, so it must be set before the children
 * are built.
 */
using System;
using System.Resources;
using System.Web.Caching;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Data;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// A TableCell subclass, so base.Render emits a single td element; Render supplies the
    /// surrounding div, table and tr.
    /// </summary>
    internal sealed class StiBorderMenu : TableCell
    {
        #region Properties

        /// <summary>
        /// Replaces the reference that CreateButton and the child constructors read; controls
        /// already built by CreateChildControls keep the designer they were given.
        /// </summary>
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
        /// <summary>
        /// Builds one 50x50 pixel clickable panel holding a 50x50 image. The panel id is
        /// buttonName, and both handlers receive propertyName and buttonName inside single-quoted
        /// script strings. Neither value may contain a single quote.
        /// </summary>
        private Panel CreateButton(string buttonName, string imageName)
        {
            Panel cellButton = new Panel();

            cellButton.Width = Unit.Pixel(50);
            cellButton.Height = Unit.Pixel(50);
            cellButton.CssClass = "isNoPressedBorderButton";
            cellButton.ID = buttonName;
            // Registering both touch and mouse handlers lets the same button work on touch screens
            // and with a mouse. For example, propertyName "Border" and buttonName "BorderLeft"
            // give StiMouseDownBorderButton(this, 'Border', 'BorderLeft').
            cellButton.Attributes.Add("ontouchstart", "StiTouchStartBorderButton(this, '" + this.propertyName + "', '" + buttonName + "')");
            cellButton.Attributes.Add("onmousedown", "StiMouseDownBorderButton(this, '" + this.propertyName + "', '" + buttonName + "')");
            Image image = new Image();
            image.Width = Unit.Pixel(50);
            image.Height = Unit.Pixel(50);
            // The image URL comes from the designer, so a null designer throws
            // NullReferenceException here.
            image.ImageUrl = this.designer.GetImageUrl(imageName);
            cellButton.Controls.Add(image);

            return cellButton;
        }

        /// <summary>
        /// Fills the cell with one outer table and adds its rows top to bottom in this order:
        /// caption, side buttons, size/style/color block, drop-shadow checkbox, shadow size/color
        /// block, then the Submit/Cancel footer. Separators and a spacer are inserted between
        /// groups in the order they are added.
        /// </summary>
        private void CreateControls()
        {
            Table tableMain = new Table();
            tableMain.CellPadding = 0;
            tableMain.CellSpacing = 0;
            tableMain.Style.Add("font-size", "12pt");
            tableMain.Style.Add("font-family", "Arial");

            TableRow rowCaption = new TableRow();
            tableMain.Rows.Add(rowCaption);

            TableCell cellCaption = new TableCell();
            rowCaption.Cells.Add(cellCaption);
            cellCaption.Text = StiLocalization.Get("PropertyMain", "Borders");
            cellCaption.CssClass = "StiMenuHeader";
            // The id passed here, "Menu" + propertyName + "Button", is the id Render gives the
            // wrapping div, so the two strings must stay in step.
            cellCaption.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('Menu" + this.propertyName + "Button', event)");
            cellCaption.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            cellCaption.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            TableRow rowButtons = new TableRow();
            tableMain.Rows.Add(rowButtons);

            TableCell cellButtons = new TableCell();
            rowButtons.Cells.Add(cellButtons);
            cellButtons.Style.Add("padding", "2px");
            

            Table tableButtons = new Table();
            TableRow rowButtons1 = new TableRow();
            tableButtons.Rows.Add(rowButtons1);
            tableButtons.CellPadding = 0;
            tableButtons.CellSpacing = 0;

            TableCell buttonCellAll = new TableCell();
            rowButtons1.Cells.Add(buttonCellAll);
            // Button ids are propertyName plus a side name, for example "BorderAll", "BorderNone"
            // and "BorderLeft" when propertyName is "Border".
            buttonCellAll.Controls.Add(CreateButton(this.propertyName + "All", "BorderAll.png"));
            buttonCellAll.Style.Add("padding", "2px");

            TableCell buttonCellNone = new TableCell();
            rowButtons1.Cells.Add(buttonCellNone);
            buttonCellNone.Controls.Add(CreateButton(this.propertyName + "None", "BorderNone.png"));
            // The extra 20px right padding on None sets the All/None pair apart from the four
            // single-side buttons that follow.
            buttonCellNone.Style.Add("padding", "2px 20px 2px 2px");

            TableCell buttonCellLeft = new TableCell();
            rowButtons1.Cells.Add(buttonCellLeft);
            buttonCellLeft.Controls.Add(CreateButton(this.propertyName + "Left", "BorderLeft.png"));
            buttonCellLeft.Style.Add("padding", "2px");

            TableCell buttonCellTop = new TableCell();
            rowButtons1.Cells.Add(buttonCellTop);
            buttonCellTop.Controls.Add(CreateButton(this.propertyName + "Top", "BorderTop.png"));
            buttonCellTop.Style.Add("padding", "2px");

            TableCell buttonCellRight = new TableCell();
            rowButtons1.Cells.Add(buttonCellRight);
            buttonCellRight.Controls.Add(CreateButton(this.propertyName + "Right", "BorderRight.png"));
            buttonCellRight.Style.Add("padding", "2px");

            TableCell buttonCellBottom = new TableCell();
            rowButtons1.Cells.Add(buttonCellBottom);
            buttonCellBottom.Controls.Add(CreateButton(this.propertyName + "Bottom", "BorderBottom.png"));
            buttonCellBottom.Style.Add("padding", "2px");

            cellButtons.Controls.Add(tableButtons);

            // Added to the outer table's control collection after the buttons row, so it renders
            // between that row and the center block.
            tableMain.Controls.Add(new SeparatorMenu());

            //CENTER

            TableRow rowCenter = new TableRow();
            tableMain.Rows.Add(rowCenter);

            TableCell cellCenter = new TableCell();
            rowCenter.Cells.Add(cellCenter);

            Table tableCenter = new Table();
            tableCenter.CellPadding = 0;
            tableCenter.CellSpacing = 0;

            TableRow rowSize = new TableRow();
            tableCenter.Rows.Add(rowSize);

            TableCell cellSize = new TableCell();
            rowSize.Cells.Add(cellSize);
            cellSize.Text = StiLocalization.Get("PropertyMain", "Size") + ":";
            cellSize.CssClass = "StiMenuCellText";

            // The text box id is propertyName + "Size", for example "BorderSize".
            StiTextBox textSize = new StiTextBox(this.designer, propertyName + "Size", 70);
            TableCell cellSizeControl = new TableCell();
            cellSizeControl.CssClass = "StiMenuCellControl";
            rowSize.Cells.Add(cellSizeControl);
            cellSizeControl.Controls.Add(textSize);

            TableRow rowStyle = new TableRow();
            tableCenter.Rows.Add(rowStyle);

            TableCell cellStyle = new TableCell();
            rowStyle.Cells.Add(cellStyle);
            cellStyle.Text = StiLocalization.Get("PropertyMain", "Style") + ":";
            cellStyle.CssClass = "StiMenuCellText";

            TableCell cellStyleControl = new TableCell();
            cellStyleControl.CssClass = "StiMenuCellControl";
            cellStyleControl.Style.Add("width", "240px");
            rowStyle.Cells.Add(cellStyleControl);

            // Each row holds a localized label, a value string and an image file name. The values
            // "0" to "6" follow row order, from Solid down to None.
            string[,] values = new string[7, 3] {
                { StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"), "0", "Solid.png" },
                { StiLocalization.Get("PropertyEnum", "StiPenStyleDash"), "1", "Dash.png" },
                { StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot"), "2", "DashDot.png" },
                { StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot"), "3", "DashDotDot.png" },
                { StiLocalization.Get("PropertyEnum", "StiPenStyleDot"), "4", "Dot.png" },
                { StiLocalization.Get("PropertyEnum", "StiPenStyleDouble"), "5", "Double.png" },
                { StiLocalization.Get("PropertyEnum", "StiPenStyleNone"), "6", "None.png" }
            };

            // The "0" passed here matches the value of the Solid row in the table above.
            StiDropDownList styleControl = new StiDropDownList(this.designer, propertyName + "Style", 230, 7, "0", values, true, 3);
            cellStyleControl.Controls.Add(styleControl);

            TableRow rowColor = new TableRow();
            tableCenter.Rows.Add(rowColor);

            TableCell cellColor = new TableCell();
            rowColor.Cells.Add(cellColor);
            cellColor.Text = StiLocalization.Get("PropertyMain", "Color") + ":";
            cellColor.CssClass = "StiMenuCellText";

            TableCell cellColorControl = new TableCell();
            rowColor.Cells.Add(cellColorControl);
            cellColorControl.CssClass = "StiMenuCellControl";
            cellColorControl.Style.Add("width", "240px");

            // Starts with "transparent"; the shadow color dialog below is built the same way apart
            // from its id and last argument.
            StiColorDialog colorControl = new StiColorDialog(this.designer, propertyName + "Color", 230, 7, "transparent", 2);
            cellColorControl.Controls.Add(colorControl);

            cellCenter.Controls.Add(tableCenter);
            // The 8px bottom padding spaces the center block from the separator added next.
            cellCenter.Style.Add("padding", "0 0 8px 0");

            tableMain.Controls.Add(new SeparatorMenu());

            TableRow rowDropShapow = new TableRow();
            tableMain.Rows.Add(rowDropShapow);

            TableCell cellDropShapow = new TableCell();
            rowDropShapow.Cells.Add(cellDropShapow);

            Table tableDropShapow = new Table();
            TableRow rowDropShapowCheck = new TableRow();
            tableDropShapow.Rows.Add(rowDropShapowCheck);
            tableDropShapow.CellPadding = 0;
            tableDropShapow.CellSpacing = 0;

            // Its id is propertyName + "DropShadow", next to the other ids built from
            // propertyName.
            StiCheck checkDropShapow = new StiCheck(this.designer, this.propertyName + "DropShadow", false);
            
            TableCell cellCheckDropShapow = new TableCell();
            cellCheckDropShapow.CssClass = "StiMenuCellCheckBox";
            cellCheckDropShapow.Controls.Add(checkDropShapow);
            rowDropShapowCheck.Cells.Add(cellCheckDropShapow);

            TableCell cellCheckDropShapowText = new TableCell();
            cellCheckDropShapowText.CssClass = "StiMenuCellText";
            cellCheckDropShapowText.Text = StiLocalization.Get("PropertyMain", "DropShadow");
            rowDropShapowCheck.Cells.Add(cellCheckDropShapowText);

            cellDropShapow.Controls.Add(tableDropShapow);

            // The shadow size and color fields sit in their own row under the checkbox row, not
            // inside it.
            TableRow rowDropShapowMain = new TableRow();
            tableMain.Rows.Add(rowDropShapowMain);

            TableCell cellDropShapowMain = new TableCell();
            rowDropShapowMain.Cells.Add(cellDropShapowMain);
            
            Table tableDropShapowMain = new Table();
            tableDropShapowMain.CellPadding = 0;
            tableDropShapowMain.CellSpacing = 0;

            TableRow rowShadowSize = new TableRow();
            tableDropShapowMain.Rows.Add(rowShadowSize);

            TableCell cellShadowSize = new TableCell();
            rowShadowSize.Cells.Add(cellShadowSize);
            cellShadowSize.Text = StiLocalization.Get("PropertyMain", "ShadowSize") + ":";
            cellShadowSize.CssClass = "StiMenuCellText";

            StiTextBox shadowSize = new StiTextBox(this.designer, propertyName + "ShadowSize", 70);
            TableCell cellShadowSizeControl = new TableCell();
            cellShadowSizeControl.CssClass = "StiMenuCellControl";
            rowShadowSize.Cells.Add(cellShadowSizeControl);
            cellShadowSizeControl.Controls.Add(shadowSize);

            TableRow rowShadowColor = new TableRow();
            tableDropShapowMain.Rows.Add(rowShadowColor);

            TableCell cellShadowColor = new TableCell();
            rowShadowColor.Cells.Add(cellShadowColor);
            cellShadowColor.Text = StiLocalization.Get("PropertyMain", "ShadowColor") + ":";
            cellShadowColor.CssClass = "StiMenuCellText";

            TableCell cellShadowColorControl = new TableCell();
            rowShadowColor.Cells.Add(cellShadowColorControl);
            cellShadowColorControl.CssClass = "StiMenuCellControl";
            cellShadowColorControl.Style.Add("width", "240px");

            StiColorDialog shadowColorControl = new StiColorDialog(this.designer, propertyName + "ShadowColor", 230, 7, "transparent", 1);            
            cellShadowColorControl.Controls.Add(shadowColorControl);

            cellDropShapowMain.Controls.Add(tableDropShapowMain);

            // Adds a spacer after the shadow block, before the footer row.
            tableMain.Controls.Add(new Space());
            TableRow rowButtonsDownPanel = new TableRow();
            tableMain.Rows.Add(rowButtonsDownPanel);
            TableCell cellButtonsDownPanel = new TableCell();
            rowButtonsDownPanel.Cells.Add(cellButtonsDownPanel);
            // The footer styling is applied to the row, not to the cell inside it.
            rowButtonsDownPanel.CssClass = "StiMenuFooter";

            Table tableApplyCancel = new Table();
            TableRow rowTableApplyCancel = new TableRow();
            // The full width of this table, split 50%/50% below, makes the two buttons share the
            // footer width equally.
            tableApplyCancel.Style.Add("width", "100%");
            tableApplyCancel.Rows.Add(rowTableApplyCancel);
            tableApplyCancel.CellPadding = 0;
            tableApplyCancel.CellSpacing = 0;

            TableCell cellApply = new TableCell();
            rowTableApplyCancel.Cells.Add(cellApply);
            // The id is propertyName + "ApplyButton", and the caption is the localized "Submit"
            // text used unchanged.
            StiButton applyButton = new StiButton(designer, propertyName + "ApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            cellApply.Controls.Add(applyButton);
            cellApply.Style.Add("width", "50%");
            cellApply.Style.Add("padding", "0 2px 0 0");

            TableCell cellCancel = new TableCell();
            rowTableApplyCancel.Cells.Add(cellCancel);
            // Every '&' is removed from the localized Cancel text before it becomes the caption;
            // the Submit caption is not filtered this way.
            StiButton cancelButton = new StiButton(designer, propertyName + "CancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            cellCancel.Controls.Add(cancelButton);
            cellCancel.CssClass = "StiButtonsSeparator";
            cellCancel.Style.Add("width", "50%");
            cellCancel.Style.Add("padding", "0 0 0 2px");

            cellButtonsDownPanel.Controls.Add(tableApplyCancel);

            // The outer table is the only child added directly to this cell.
            this.Controls.Add(tableMain);

            // These handlers sit on the whole cell and receive the browser event object, unlike
            // the button handlers, which receive names.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region override

        /// <summary>
        /// ASP.NET calls this when it first needs the child controls, at the latest before
        /// rendering. The base call runs first, and then the whole tree is built, so designer and
        /// propertyName must already be set.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        /// <summary>
        /// Writes a hidden wrapper (display: none) around the cell's own td output. Wrapping it in
        /// a table and tr keeps the td inside valid table markup, and the triangle div after the
        /// table is a sibling of that table within the wrapper.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            #region menu
            // This id is the one the header's touch handler names. For example, propertyName
            // "Border" gives "MenuBorderButton".
            writer.Write("<div id=\"Menu" + this.propertyName + "Button\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// The prefix for every child id and for the wrapper id. It starts as empty and is set only
        /// through the constructor.
        /// </summary>
        private string propertyName = string.Empty;
        private StiMobileDesigner designer;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores both arguments without checking them. A null propertyName behaves like an empty
        /// prefix in the string concatenations, because C# concatenation turns null into an empty
        /// string.
        /// </summary>
        public StiBorderMenu(StiMobileDesigner designer, string propertyName)
        {
            this.designer = designer;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
