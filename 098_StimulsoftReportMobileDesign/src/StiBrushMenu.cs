/*
 * Builds a brush editor menu as a server-side table cell whose content is a nested table of
 * labelled editing rows: brush style, colors, blend, angle, focus, scale, hatch style and a
 * DrawHatch check box, followed by footer buttons. Every generated ID, and the ID of the wrapping
 * div, is built from the property name given to the constructor, so several menus can sit on one
 * page without clashing. ASP.NET calls CreateChildControls before rendering, and that builds the
 * controls. Render then wraps the cell's own output in a hidden div and table that client script
 * is expected to show.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Page = System.Web.UI.Page;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using System.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
	#region Class StiBrushMenu
	/// <summary>
	/// A table cell that holds every brush setting control for one property name and renders itself
	/// inside a hidden popup container.
	/// </summary>
	internal sealed class StiBrushMenu : TableCell
	{
		#region Fields
        /// <summary>
        /// Passed to every child control built in CreateControls; each control receives this
        /// reference when it is created.
        /// </summary>
        private StiMobileDesigner designer;
        #endregion

        #region Properties
        /// <summary>
        /// Changing this after the child controls exist does not reach them, because each one was
        /// handed the designer at construction.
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
        /// Prefix for every generated ID and part of the container div ID; the constructor sets it,
        /// and the value "Brush" and "WaterMarkTextBrush" switch the header text and the footer
        /// buttons.
        /// </summary>
        private string propertyName = string.Empty;

        /// <summary>
        /// Builds an outer table (header, settings grid, DrawHatch row, footer) and adds it to this
        /// cell, then attaches the mouse and touch handlers to the cell itself; string building
        /// here relies on propertyName already being set.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt"); 
            table.Style.Add("font-family", "Arial");

            TableRow rowHeader = new TableRow();
            table.Rows.Add(rowHeader);

            TableCell cellHeader = new TableCell();
            rowHeader.Cells.Add(cellHeader);
            // Only the exact value "Brush" gets the "Brush" caption; any other name, such as
            // "TextBrush" or "WaterMarkTextBrush", gets the "TextBrush" caption.
            cellHeader.Text = propertyName == "Brush" ? StiLocalization.Get("PropertyMain", "Brush") : StiLocalization.Get("PropertyMain", "TextBrush");
            cellHeader.CssClass = "StiMenuHeader";
            // The ID passed to the script is built as "Menu" + propertyName + "Button", the same
            // ID Render gives the wrapping div, so for propertyName "TextBrush" both are
            // "MenuTextBrushButton".
            cellHeader.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('Menu" + propertyName + "Button', event)");
            cellHeader.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            cellHeader.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            #region Space
            table.Controls.Add(new Space());
            #endregion

            TableRow rowContainer = new TableRow();
            table.Rows.Add(rowContainer);

            TableCell cellContainer = new TableCell();
            rowContainer.Cells.Add(cellContainer);

            // Inner two-column grid: each row pairs a label cell (StiMenuCellText) with a control
            // cell (StiMenuCellControl); it is placed into cellContainer only after all rows are
            // added.
            Table table1 = new Table();
            table1.CellPadding = 0;
            table1.CellSpacing = 0;

            #region Style
            TableRow row1 = new TableRow();
            table1.Rows.Add(row1);
            // Each settings row gets its own ID of the form "Cell" + propertyName + setting, for
            // example "CellBrushStyle", so each row can be found by ID on the page.
            row1.ID = "Cell" + this.propertyName + "Style";

            TableCell cell1 = new TableCell();
            row1.Cells.Add(cell1);
            cell1.Text = StiLocalization.Get("PropertyMain", "Brush") + ":";
            cell1.CssClass = "StiMenuCellText";

            TableCell cell2 = new TableCell();
            cell2.CssClass = "StiMenuCellControl";
            cell2.Style.Add("width", "250px");
            row1.Cells.Add(cell2);

            // Each entry holds the display text, the value string and an image file name; the
            // value strings run from "0" to "5", and the empty and solid entries share the same
            // image.
            string[,] items = new string[,] {
                    {StiLocalization.Get("Report", "StiEmptyBrush"), "0", "BrushSolid.png"},
                    {StiLocalization.Get("Report", "StiSolidBrush"), "1", "BrushSolid.png"},
                    {StiLocalization.Get("Report", "StiHatchBrush"), "2", "BrushHatch.png"},
                    {StiLocalization.Get("Report", "StiGradientBrush"), "3", "BrushGradient.png"},
                    {StiLocalization.Get("Report", "StiGlareBrush"), "4", "BrushGlare.png"},
                    {StiLocalization.Get("Report", "StiGlassBrush"), "5", "BrushGlass.png"}};

            // The "0" argument equals the value string of the first entry, the empty brush; the
            // control is 230 wide inside a 250px cell.
            StiDropDownList comboBoxStyle = new StiDropDownList(designer, this.propertyName + "Style", 230, 6, "0", items, true, 8);
            cell2.Controls.Add(comboBoxStyle);
            #endregion

            #region Color
            TableRow row2 = new TableRow();
            table1.Rows.Add(row2);
            row2.ID = "Cell" + this.propertyName + "Color";

            TableCell cell3 = new TableCell();
            row2.Cells.Add(cell3);
            cell3.Text = StiLocalization.Get("PropertyMain", "Color") + ":";
            cell3.CssClass = "StiMenuCellText";

            TableCell cell4 = new TableCell();
            row2.Cells.Add(cell4);
            cell4.CssClass = "StiMenuCellControl";
            cell4.Style.Add("width", "250px");

            // Color pickers in this menu each get a distinct small integer as their last argument
            // and a default color given as a string, here "transparent"; the start, end, fore and
            // back pickers below use comma-separated strings instead.
            StiColorDialog colorDialog = new StiColorDialog(designer, this.propertyName + "Color", 230, 7, "transparent", 7);
            cell4.Controls.Add(colorDialog);
            #endregion

            #region Blend
            TableRow row3 = new TableRow();
            table1.Rows.Add(row3);
            row3.ID = "Cell" + this.propertyName + "Blend";

            TableCell cell5 = new TableCell();
            row3.Cells.Add(cell5);
            cell5.Text = StiLocalization.Get("PropertyMain", "Blend") + ":";
            cell5.CssClass = "StiMenuCellText";

            // Blend, Angle, Focus and Scale are plain text boxes 70 wide; their cells set no
            // width, unlike the 250px cells that hold drop-downs and color pickers.
            StiTextBox txtBlend = new StiTextBox(designer, this.propertyName + "Blend", 70);

            TableCell cell6 = new TableCell();
            cell6.CssClass = "StiMenuCellControl";
            row3.Cells.Add(cell6);
            cell6.Controls.Add(txtBlend);
            #endregion

            #region StartColor
            TableRow row4 = new TableRow();
            table1.Rows.Add(row4);
            row4.ID = "Cell" + this.propertyName + "StartColor";

            TableCell cell7 = new TableCell();
            row4.Cells.Add(cell7);
            cell7.Text = StiLocalization.Get("PropertyMain", "StartColor") + ":";
            cell7.CssClass = "StiMenuCellText";

            TableCell cell8 = new TableCell();
            row4.Cells.Add(cell8);
            cell8.CssClass = "StiMenuCellControl";
            cell8.Style.Add("width", "250px");

            StiColorDialog colorDialog2 = new StiColorDialog(designer, this.propertyName + "StartColor", 230, 7, "255,255,255", 3);
            cell8.Controls.Add(colorDialog2);
            #endregion

            #region EndColor
            TableRow row5 = new TableRow();
            table1.Rows.Add(row5);
            row5.ID = "Cell" + this.propertyName + "EndColor";

            TableCell cell9 = new TableCell();
            row5.Cells.Add(cell9);
            cell9.Text = StiLocalization.Get("PropertyMain", "EndColor") + ":";
            cell9.CssClass = "StiMenuCellText";

            TableCell cell10 = new TableCell();
            row5.Cells.Add(cell10);
            cell10.CssClass = "StiMenuCellControl";
            cell10.Style.Add("width", "250px");

            StiColorDialog colorDialog3 = new StiColorDialog(designer, this.propertyName + "EndColor", 230, 7, "0,0,0", 2);
            cell10.Controls.Add(colorDialog3);
            #endregion

            #region Angle
            TableRow row6 = new TableRow();
            table1.Rows.Add(row6);
            row6.ID = "Cell" + this.propertyName + "Angle";

            TableCell cell11 = new TableCell();
            row6.Cells.Add(cell11);
            cell11.Text = StiLocalization.Get("PropertyMain", "Angle") + ":";
            cell11.CssClass = "StiMenuCellText";

            StiTextBox txtAngle = new StiTextBox(designer, this.propertyName + "Angle", 70);

            TableCell cell12 = new TableCell();
            cell12.CssClass = "StiMenuCellControl";
            row6.Cells.Add(cell12);
            cell12.Controls.Add(txtAngle);
            #endregion

            #region Focus
            TableRow row7 = new TableRow();
            table1.Rows.Add(row7);
            row7.ID = "Cell" + this.propertyName + "Focus";

            TableCell cell13 = new TableCell();
            row7.Cells.Add(cell13);
            cell13.Text = StiLocalization.Get("PropertyMain", "Focus") + ":";
            cell13.CssClass = "StiMenuCellText";

            StiTextBox txtFocus = new StiTextBox(designer, this.propertyName + "Focus", 70);

            TableCell cell14 = new TableCell();
            cell14.CssClass = "StiMenuCellControl";
            row7.Cells.Add(cell14);
            cell14.Controls.Add(txtFocus);
            #endregion

            #region Scale
            TableRow row8 = new TableRow();
            table1.Rows.Add(row8);
            row8.ID = "Cell" + this.propertyName + "Scale";

            TableCell cell15 = new TableCell();
            row8.Cells.Add(cell15);
            cell15.Text = StiLocalization.Get("PropertyMain", "Scale") + ":";
            cell15.CssClass = "StiMenuCellText";

            StiTextBox txtScale = new StiTextBox(designer, this.propertyName + "Scale", 70);

            TableCell cell16 = new TableCell();
            cell16.CssClass = "StiMenuCellControl";
            row8.Cells.Add(cell16);
            cell16.Controls.Add(txtScale);
            #endregion

            #region ForeColor
            TableRow row9 = new TableRow();
            table1.Rows.Add(row9);
            row9.ID = "Cell" + this.propertyName + "ForeColor";

            TableCell cell17 = new TableCell();
            row9.Cells.Add(cell17);
            cell17.Text = StiLocalization.Get("PropertyMain", "ForeColor") + ":";
            cell17.CssClass = "StiMenuCellText";

            TableCell cell18 = new TableCell();
            row9.Cells.Add(cell18);
            cell18.CssClass = "StiMenuCellControl";
            cell18.Style.Add("width", "250px");

            StiColorDialog colorDialog4 = new StiColorDialog(designer, this.propertyName + "ForeColor", 230, 7, "0,0,0", 6);
            cell18.Controls.Add(colorDialog4);
            #endregion

            #region BackColor
            TableRow row10 = new TableRow();
            table1.Rows.Add(row10);
            row10.ID = "Cell" + this.propertyName + "BackColor";

            TableCell cell19 = new TableCell();
            row10.Cells.Add(cell19);
            cell19.Text = StiLocalization.Get("PropertyMain", "BackColor") + ":";
            cell19.CssClass = "StiMenuCellText";

            TableCell cell20 = new TableCell();
            row10.Cells.Add(cell20);
            cell20.CssClass = "StiMenuCellControl"; 
            cell20.Style.Add("width", "250px");

            StiColorDialog colorDialog5 = new StiColorDialog(designer, this.propertyName + "BackColor", 230, 7, "255,255,255", 5);
            cell20.Controls.Add(colorDialog5);
            #endregion

            #region HatchStyle
            TableRow row11 = new TableRow();
            table1.Rows.Add(row11);
            row11.ID = "Cell" + this.propertyName + "HatchStyle";

            TableCell cell21 = new TableCell();
            row11.Cells.Add(cell21);
            cell21.Text = StiLocalization.Get("PropertyMain", "Style") + ":";
            cell21.CssClass = "StiMenuCellText";

            TableCell cell22 = new TableCell();
            cell22.CssClass = "StiMenuCellControl";
            cell22.Style.Add("width", "250px");
            row11.Cells.Add(cell22);

            // Entries are listed in alphabetical order of their localization keys, not in order of
            // their value strings, and they carry no image file name.
            string[,] items1 = new string[,] {
                    {StiLocalization.Get("PropertyHatchStyle", "BackwardDiagonal"), "3", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LargeGrid"), "4", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DarkDownwardDiagonal"), "20", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DarkHorizontal"), "29", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DarkUpwardDiagonal"), "21", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DarkVertical"), "28", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DashedDownwardDiagonal"), "30", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DashedHorizontal"), "32", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DashedUpwardDiagonal"), "31", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DashedVertical"), "33", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DiagonalBrick"), "38", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DiagonalCross"), "5", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Divot"), "42", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DottedDiamond"), "44", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "DottedGrid"), "43", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "ForwardDiagonal"), "2", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Horizontal"), "0", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "HorizontalBrick"), "39", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LargeCheckerBoard"), "50", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LargeConfetti"), "35", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LightDownwardDiagonal"), "18", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LightHorizontal"), "25", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LightUpwardDiagonal"), "19", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "LightVertical"), "24", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "NarrowHorizontal"), "27", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "NarrowVertical"), "26", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "OutlinedDiamond"), "51", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent05"), "6", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent10"), "7", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent20"), "8", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent25"), "9", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent30"), "10", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent40"), "11", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent50"), "12", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent60"), "13", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent70"), "14", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent75"), "15", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent80"), "16", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Percent90"), "17", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Plaid"), "41", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Shingle"), "45", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "SmallCheckerBoard"), "49", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "SmallConfetti"), "34", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "SmallGrid"), "48", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "SolidDiamond"), "52", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Sphere"), "47", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Trellis"), "46", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Vertical"), "1", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "Weave"), "40", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "WideDownwardDiagonal"), "22", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "WideUpwardDiagonal"), "23", ""},
                    {StiLocalization.Get("PropertyHatchStyle", "ZigZag"), "36", ""}};

            // The "3" argument equals the value string of the first entry, BackwardDiagonal.
            StiDropDownList comboBoxHatchStyle = new StiDropDownList(designer, this.propertyName + "HatchStyle", 230, 8, "3", items1, true, 4);
            cell22.Controls.Add(comboBoxHatchStyle);
            #endregion

            cellContainer.Controls.Add(table1);

            #region DrawHatch
            // This row is added to the outer table, not to the settings grid, so the check box
            // spans the full menu width below the grid.
            TableRow row12 = new TableRow();
            table.Rows.Add(row12);

            TableCell cell23 = new TableCell();
            row12.Cells.Add(cell23);
            // Unlike the grid rows, the ID here goes on the cell rather than the row, in the same
            // "Cell" + propertyName + name form.
            cell23.ID = "Cell" + this.propertyName + "DrawHatch";

            Table table2 = new Table();
            TableRow row13 = new TableRow();
            table2.Rows.Add(row13);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            StiCheck checkDrawHatch = new StiCheck(designer, this.propertyName + "DrawHatch", true);

            TableCell cell24 = new TableCell();
            cell24.CssClass = "StiMenuCellCheckBox";
            cell24.Controls.Add(checkDrawHatch);
            row13.Cells.Add(cell24);

            TableCell cell25 = new TableCell();
            cell25.Text = StiLocalization.Get("PropertyMain", "DrawHatch");
            cell25.CssClass = "StiMenuCellText";
            row13.Cells.Add(cell25);

            cell23.Controls.Add(table2);
            #endregion

            #region Space
            table.Controls.Add(new Space());
            #endregion

            #region Buttons
            TableRow row14 = new TableRow();
            table.Rows.Add(row14);

            TableCell cell26 = new TableCell();
            row14.Cells.Add(cell26);
            row14.CssClass = "StiMenuFooter";

            Table table3 = new Table();
            TableRow row15 = new TableRow();
            table3.Rows.Add(row15);
            table3.Style.Add("width", "100%");
            table3.CellPadding = 0;
            table3.CellSpacing = 0;

            // The watermark text brush menu gets a single Close button; every other property name
            // gets Submit and Cancel side by side.
            if (this.propertyName == "WaterMarkTextBrush")
            {
                TableCell cell = new TableCell();
                row15.Cells.Add(cell);
                StiButton btnClose = new StiButton(designer, this.propertyName + "CloseButton", string.Empty, StiLocalization.Get("Buttons", "Close"), 0);
                cell.Controls.Add(btnClose);
            }
            else
            {
                TableCell cell27 = new TableCell();
                row15.Cells.Add(cell27);

                StiButton btnApply = new StiButton(designer, this.propertyName + "ApplyButton", string.Empty, StiLocalization.Get("Buttons", "Submit"), 0);
                cell27.Controls.Add(btnApply);
                // Each of the two buttons takes half the footer width, with 2px of padding on the
                // inner side so a 4px gap separates them.
                cell27.Style.Add("width", "50%");
                cell27.Style.Add("padding", "0 2px 0 0");

                TableCell cell28 = new TableCell();
                row15.Cells.Add(cell28);

                // Ampersand characters are stripped from the localized Cancel text, so a caption
                // such as "&Cancel" becomes "Cancel".
                StiButton btnCancel = new StiButton(designer, this.propertyName + "CancelButton", string.Empty, StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
                cell28.Controls.Add(btnCancel);
                cell28.CssClass = "StiButtonsSeparator";
                cell28.Style.Add("width", "50%");
                cell28.Style.Add("padding", "0 0 0 2px");
            }

            cell26.Controls.Add(table3);
            #endregion

            this.Controls.Add(table);

            // These handlers sit on the whole menu cell, while the header cell carries its own
            // touch handlers added above.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// The base call comes first, then the whole control tree is built; ASP.NET invokes this
        /// before Render writes the children out.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The div starts hidden with display none, and its ID "Menu{propertyName}Button"
            // matches the one the header touch handlers pass to the script.
            writer.Write(string.Format("<div id=\"Menu{0}Button\" class=\"StiMenuParent\" style=\"display: none;\">", propertyName));

            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            // Writes this table cell with all built children as a td inside the wrapping StiMenu
            // table row.
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");

            writer.Write("</div>");
        }
		#endregion
		
        #region StiBrushMenu.Ctor
        /// <summary>
        /// Stores the designer and the property name; both are read later when CreateChildControls
        /// builds the controls, so they must be supplied here.
        /// </summary>
        public StiBrushMenu(StiMobileDesigner designer, string propertyName)
		{
            this.designer = designer;
            this.propertyName = propertyName;
		}
        #endregion
	}
	#endregion


}
