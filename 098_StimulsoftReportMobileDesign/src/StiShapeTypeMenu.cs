/*
 * Builds the server-side markup for a hidden pop-up menu that edits a shape: its shape type,
 * border pen style, border size and border color, with Submit and Cancel buttons. The control is a
 * table cell. Its content table is built lazily, when CreateChildControls calls CreateControls.
 * Render surrounds the cell's td with a hidden container div, a one-row table and a triangle div.
 * Each editor is created with the designer reference held at that moment and an identifier string.
 * The container id "MenuShapeTypeButton" is the same string the header's touch handler receives.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Report.MobileDesign
{
    #region StiShapeTypeMenu
    /// <summary>
    /// Derives from TableCell, so base.Render emits this cell as a td holding the built table.
    /// </summary>
    internal sealed class StiShapeTypeMenu : TableCell
    {        
        #region Properties
        /// <summary>
        /// The designer given to the constructor and passed to every editor in CreateControls. It
        /// must be in place before child controls are created.
        /// </summary>
        private StiMobileDesigner designer = null;
        /// <summary>
        /// Setting this after CreateChildControls has run leaves the editors already built with the
        /// reference their constructors received.
        /// </summary>
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion
             
        #region Methods
        /// <summary>
        /// Builds the outer table as a header row, a Space, one row holding a nested four-row
        /// editor table, another Space and a footer row. It then adds the table to this cell and
        /// wires the menu's pointer handlers.
        /// </summary>
        private void CreateControls()
        {
            #region Main
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            TableRow tableRow9 = new TableRow();
            table.Rows.Add(tableRow9);

            TableCell tableCell15 = new TableCell();
            tableRow9.Cells.Add(tableCell15);
            tableCell15.Text = StiLocalization.Get("PropertyCategory", "ShapeCategory");
            tableCell15.CssClass = "StiMenuHeader";
            // The header passes 'MenuShapeTypeButton' to the touch handler, the same id Render
            // writes on the hidden container div, so both must change together.
            tableCell15.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuShapeTypeButton', event)");
            tableCell15.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            tableCell15.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            table.Controls.Add(new Space());

            TableRow tableRow10 = new TableRow();
            table.Rows.Add(tableRow10);

            TableCell tableCell16 = new TableCell();
            tableRow10.Cells.Add(tableCell16);

            // All four editors share this one nested table, so their labels and 270px control
            // cells line up in a single grid.
            Table tableIn7 = new Table();
            tableIn7.CellPadding = 0;
            tableIn7.CellSpacing = 0;

            TableRow tableRow11 = new TableRow();
            tableIn7.Rows.Add(tableRow11);

            TableCell tableCell17 = new TableCell();
            tableRow11.Cells.Add(tableCell17);
            tableCell17.Text = StiLocalization.Get("PropertyMain", "ShapeType") + ":";
            tableCell17.CssClass = "StiMenuCellText";

            TableCell tableCell18 = new TableCell();
            tableCell18.CssClass = "StiMenuCellControl";
            tableCell18.Style.Add("width", "270px");
            tableRow11.Cells.Add(tableCell18);

            // Each of the 32 rows pairs a localized shape name with a type name string as its
            // value and an empty third field. Adding a shape means adding a row with both its
            // localization key and its type name.
            string[,] itemsShapeType = new string[,]{
                    {StiLocalization.Get("Shapes", "Arrow"),          "StiArrowShapeType",         ""},
                    {StiLocalization.Get("Shapes", "DiagonalDownLine"), "StiDiagonalDownLineShapeType", ""},
                    {StiLocalization.Get("Shapes", "DiagonalUpLine"), "StiDiagonalUpLineShapeType",   ""},
                    {StiLocalization.Get("Shapes", "HorizontalLine"), "StiHorizontalLineShapeType",   ""},
                    {StiLocalization.Get("Shapes", "LeftAndRightLine"), "StiLeftAndRightLineShapeType", ""},
                    {StiLocalization.Get("Shapes", "Oval"),           "StiOvalShapeType",          ""},
                    {StiLocalization.Get("Shapes", "Rectangle"),      "StiRectangleShapeType",     ""},
                    {StiLocalization.Get("Shapes", "RoundedRectangle"), "StiRoundedRectangleShapeType", ""},
                    {StiLocalization.Get("Shapes", "TopAndBottomLine"), "StiTopAndBottomLineShapeType", ""},
                    {StiLocalization.Get("Shapes", "Triangle"),       "StiTriangleShapeType",      ""},
                    {StiLocalization.Get("Shapes", "VerticalLine"),   "StiVerticalLineShapeType",  ""},
                    {StiLocalization.Get("Shapes", "ComplexArrow"),   "StiComplexArrowShapeType",  ""},
                    {StiLocalization.Get("Shapes", "BentArrow"),   "StiBentArrowShapeType",  ""},
                    {StiLocalization.Get("Shapes", "Chevron"),   "StiChevronShapeType",  ""},
                    {StiLocalization.Get("Shapes", "Division"), "StiDivisionShapeType",         ""},        
                	{StiLocalization.Get("Shapes", "Equal"),  "StiEqualShapeType",         ""},
                    {StiLocalization.Get("Shapes", "FlowchartCard"), "StiFlowchartCardShapeType",         ""},
                    {StiLocalization.Get("Shapes", "FlowchartCollate"), "StiFlowchartCollateShapeType",         ""},        
                	{StiLocalization.Get("Shapes", "FlowchartDecision"), "StiFlowchartDecisionShapeType",         ""},        
                    {StiLocalization.Get("Shapes", "FlowchartManualInput"), "StiFlowchartManualInputShapeType",         ""},        
                    {StiLocalization.Get("Shapes", "FlowchartOffPageConnector"), "StiFlowchartOffPageConnectorShapeType",         ""}, 
                    {StiLocalization.Get("Shapes", "FlowchartPreparation"), "StiFlowchartPreparationShapeType",         ""}, 
                    {StiLocalization.Get("Shapes", "FlowchartSort"),  "StiFlowchartSortShapeType",  ""}, 
                    {StiLocalization.Get("Shapes", "Frame"),  "StiFrameShapeType",  ""}, 
                	{StiLocalization.Get("Shapes", "Minus"),  "StiMinusShapeType",  ""}, 
                	{StiLocalization.Get("Shapes", "Multiply"),  "StiMultiplyShapeType",  ""}, 
                    {StiLocalization.Get("Shapes", "Parallelogram"),   "StiParallelogramShapeType",  ""},       
                	{StiLocalization.Get("Shapes", "Plus"),  "StiPlusShapeType",  ""}, 
                	{StiLocalization.Get("Shapes", "RegularPentagon"),  "StiRegularPentagonShapeType",  ""}, 
                    {StiLocalization.Get("Shapes", "Trapezoid"), "StiTrapezoidShapeType",  ""},
                    {StiLocalization.Get("Shapes", "SnipSameSideCornerRectangle"), "StiSnipSameSideCornerRectangleShapeType", ""},
                    {StiLocalization.Get("Shapes", "SnipDiagonalSideCornerRectangle"), "StiSnipDiagonalSideCornerRectangleShapeType", ""}
                };
            
            tableCell18.Controls.Add(new StiDropDownList(designer, "ShapeType", 250, 8, "Rectangle",
                itemsShapeType, true, 3));

            TableRow tableRow12 = new TableRow();
            tableIn7.Rows.Add(tableRow12);

            TableCell tableCell19 = new TableCell();
            tableRow12.Cells.Add(tableCell19);
            tableCell19.Text = StiLocalization.Get("PropertyMain", "Style") + ":";
            tableCell19.CssClass = "StiMenuCellText";

            TableCell tableCell20 = new TableCell();
            tableCell20.CssClass = "StiMenuCellControl";
            tableCell20.Style.Add("width", "270px");
            tableRow12.Cells.Add(tableCell20);

            // Unlike the shape list, each pen style row carries an image file name in its third
            // field, next to a value from "0" to "6". The default "0" is the Solid row.
            string[,] itemsShapeBorderStyle = new string[,]{
                    {StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"),  "0", "Solid.png"},
                	{StiLocalization.Get("PropertyEnum", "StiPenStyleDash"), "1", "Dash.png"},
                    {StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot"), "2", "DashDot.png"},
                    {StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot"), "3", "DashDotDot.png"},   
                	{StiLocalization.Get("PropertyEnum", "StiPenStyleDot"), "4", "Dot.png"},
                	{StiLocalization.Get("PropertyEnum", "StiPenStyleDouble"), "5", "Double.png"},
                	{StiLocalization.Get("PropertyEnum", "StiPenStyleNone"), "6", "None.png"}
                };

            tableCell20.Controls.Add(new StiDropDownList(designer, "ShapeBorderStyle", 250, 7, "0",
                itemsShapeBorderStyle, true, 2));

            TableRow tableRow13 = new TableRow();
            tableIn7.Rows.Add(tableRow13);

            TableCell tableCell21 = new TableCell();
            tableRow13.Cells.Add(tableCell21);
            tableCell21.Text = StiLocalization.Get("PropertyMain", "Size") + ":";
            tableCell21.CssClass = "StiMenuCellText";

            // Border size is entered as text. This method sets no range or format on the value.
            StiTextBox textBoxSize = new StiTextBox(designer, "ShapeBorderSize", 100);

            TableCell tableCell22 = new TableCell();
            tableCell22.CssClass = "StiMenuCellControl";
            tableRow13.Cells.Add(tableCell22);
            tableCell22.Controls.Add(textBoxSize);

            TableRow tableRow14 = new TableRow();
            tableIn7.Rows.Add(tableRow14);

            TableCell tableCell23 = new TableCell();
            tableRow14.Cells.Add(tableCell23);
            tableCell23.Text = StiLocalization.Get("PropertyMain", "Color") + ":";
            tableCell23.CssClass = "StiMenuCellText";

            TableCell tableCell24 = new TableCell();
            tableRow14.Cells.Add(tableCell24);
            tableCell24.CssClass = "StiMenuCellControl";
            tableCell24.Style.Add("width", "270px");
            // The border color editor starts from the string "transparent", not from a
            // comma-separated color.
            tableCell24.Controls.Add(new StiColorDialog(designer, "ShapeBorderColor", 250, 7, "transparent", 1));

            tableCell16.Controls.Add(tableIn7);
            #endregion

            // Separates the editor row from the footer through its place in the table's child
            // sequence.
            table.Controls.Add(new Space());

            #region Footer
            TableRow tableRow15 = new TableRow();
            table.Rows.Add(tableRow15);

            TableCell tableCell25 = new TableCell();
            tableRow15.Cells.Add(tableCell25);
            // The StiMenuFooter class is set on the footer row, not on its cell, so rules for that
            // class apply at row level.
            tableRow15.CssClass = "StiMenuFooter";

            // The button table spans the full width with two 50% cells. Their inner paddings of
            // 2px each leave a 4px gap between Submit and Cancel.
            Table tableLowButtons = new Table();
            
            TableRow tableRow = new TableRow();
            tableLowButtons.Style.Add("width", "100%");
            tableLowButtons.Rows.Add(tableRow);
            tableLowButtons.CellPadding = 0;
            tableLowButtons.CellSpacing = 0;

            TableCell tableSubmitCell = new TableCell();
            tableRow.Cells.Add(tableSubmitCell);
            StiButton buttonSubmit = new StiButton(designer, "ShapeTypeApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            tableSubmitCell.Controls.Add(buttonSubmit);
            tableSubmitCell.Style.Add("width", "50%");
            tableSubmitCell.Style.Add("padding", "0 2px 0 0");

            TableCell tableCell26 = new TableCell();
            tableRow.Cells.Add(tableCell26);
            // Any '&' characters are removed from the localized Cancel caption. The Submit caption
            // is used as returned.
            StiButton buttonCancel = new StiButton(designer, "ShapeTypeCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            tableCell26.Controls.Add(buttonCancel);
            tableCell26.CssClass = "StiButtonsSeparator";
            tableCell26.Style.Add("width", "50%");
            tableCell26.Style.Add("padding", "0 0 0 2px");

            tableCell25.Controls.Add(tableLowButtons); 
            #endregion       

            this.Controls.Add(table);

            // Mouse-down, touch start and touch move anywhere on the menu go to the client menu
            // functions with this element and the event.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The base call runs first. CreateControls then adds the content table, so nothing is
        /// built until ASP.NET asks for child controls.
        /// </summary>
        protected override void CreateChildControls()
        {      
            base.CreateChildControls();
            CreateControls();
        }

        /// <summary>
        /// base.Render writes this cell's td, so it is wrapped in a one-row table. All of this sits
        /// within a container div that starts hidden with display: none.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuShapeTypeButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            // The triangle div follows the menu table inside the same container.
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion

        /// <summary>
        /// Stores the designer only. The content is built later, by CreateChildControls.
        /// </summary>
        public StiShapeTypeMenu(StiMobileDesigner designer) : base()
        {
            this.designer = designer;
        }
    }
    #endregion
}
