/*
 * Builds a hidden pop-up font menu for the mobile report designer: a header, a name picker, a size
 * list, four style checkboxes and a footer with buttons. Every child control's ID is the
 * constructor's propertyName plus a fixed suffix (Name, Size, Bold, Italic, UnderLine, Strikeout,
 * and the button names). The same prefix makes the wrapper id "Menu" + propertyName + "Button" in
 * Render. The header's touch handler passes that id, so the two stay in step. Controls are built
 * in CreateChildControls, and Render then wraps the cell's own output in the menu container
 * markup.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal sealed class StiFontMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Read only while CreateControls runs and handed to every child control. Set it through
        /// the constructor or Designer before child controls are created, or the children get the
        /// old value.
        /// </summary>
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

        /// <summary>
        /// Prefix for every generated ID and client-side element id. "WaterMarkFont" also switches
        /// the footer to a single close button.
        /// </summary>
        private string propertyName = String.Empty;        
        #endregion

        #region Methods
        /// <summary>
        /// Builds the whole menu as one outer table of single-cell rows: header, name and size,
        /// Bold, Italic, Underline, Strikeout, then footer. Finally it adds the table to this cell
        /// and attaches the menu-level mouse and touch handlers.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;            
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            TableRow headerRow = new TableRow();
            table.Rows.Add(headerRow);

            TableCell headerCell = new TableCell();
            headerRow.Cells.Add(headerCell);
            headerCell.Text = StiLocalization.Get("PropertyMain", "Font");
            headerCell.CssClass = "StiMenuHeader";
            // The id string passed here must equal the container id written in Render. For
            // propertyName "TextFont" both are "MenuTextFontButton".
            headerCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('Menu" + propertyName + "Button', event)");
            headerCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            headerCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            // A Space control is placed before the next row, apart from the header and footer
            // rows.
            table.Controls.Add(new Space());

            TableRow row = new TableRow();
            table.Rows.Add(row);

            TableCell cell = new TableCell();
            row.Cells.Add(cell);

            // The name and size pickers share one inner table with two rows, each a label cell
            // plus a control cell, so the labels line up in one column.
            Table cellTable = new Table();
            cellTable.CellPadding = 0;
            cellTable.CellSpacing = 0;
            TableRow cellRow = new TableRow();
            cellTable.Rows.Add(cellRow);
            TableCell cellCell = new TableCell();
            cellRow.Cells.Add(cellCell);

            cellCell.Text = StiLocalization.Get("PropertyMain", "Name") + ":";
            cellCell.CssClass = "StiMenuCellText";

            TableCell cell2 = new TableCell();
            cellRow.Cells.Add(cell2);

            // The name picker gets ID propertyName + "Name" and an initial value of "Arial",
            // matching the menu's own font-family.
            StiFontDialog fontNameDialog = new StiFontDialog(designer, this.propertyName + "Name", 240, 7, "Arial", 6);
            cell2.Controls.Add(fontNameDialog);
            cell2.CssClass = "StiMenuCellControl";
            cell2.Style.Add("width", "260px");

            TableRow cellRow2 = new TableRow();
            cellTable.Rows.Add(cellRow2);
            TableCell cellCell2 = new TableCell();
            cellRow2.Controls.Add(cellCell2);
            cellCell2.Text = StiLocalization.Get("PropertyMain", "Size") + ":";
            cellCell2.CssClass = "StiMenuCellText";

            TableCell cell3 = new TableCell();
            cell3.CssClass = "StiMenuCellControl";
            cell3.Style.Add("width", "140px");
            cellRow2.Cells.Add(cell3);
            // 19 size rows of three strings each. The first two columns hold the same number and
            // the third is empty, so the list shows and submits the same value.
            string[,] sizes = new string[,]
            {
                {"5", "5", ""}, {"6", "6", ""}, {"7", "7", ""}, {"8", "8", ""}, {"9", "9", ""}, 
                {"10", "10", ""}, {"11", "11", ""}, {"12", "12", ""}, {"14", "14", ""}, {"16", "16", ""},
                {"18", "18", ""}, {"20", "20", ""}, {"22", "22", ""}, {"24", "24", ""}, {"26", "26", ""}, 
                {"28", "28", ""}, {"36", "36", ""}, {"48", "48", ""}, {"72", "72", ""}
            };
            // The initial size "8" is one of the rows in sizes, so the first value shown is in the
            // list.
            StiDropDownList fontSizeDialog = new StiDropDownList(designer, this.propertyName + "Size", 120, 6, "8", sizes, false, 5);
            cell3.Controls.Add(fontSizeDialog);


            cell.Controls.Add(cellTable);

            TableRow row2 = new TableRow();
            table.Rows.Add(row2);

            TableCell cell2_ = new TableCell();
            row2.Cells.Add(cell2_);

            Table cellTable2 = new Table();
            TableRow cellRow_1 = new TableRow();
            cellTable2.Rows.Add(cellRow_1);
            cellTable2.CellPadding = 0;
            cellTable2.CellSpacing = 0;

            // Bold, Italic, Underline and Strikeout each get their own row and inner table: a
            // checkbox cell, then a localized label. All four start unchecked.
            StiCheck fontBold = new StiCheck(designer, this.propertyName + "Bold", false);
            TableCell cellCell_1 = new TableCell();
            cellCell_1.CssClass = "StiMenuCellCheckBox";
            cellCell_1.Controls.Add(fontBold);
            cellRow_1.Cells.Add(cellCell_1);

            TableCell cellCell_2 = new TableCell();
            cellCell_2.Text = StiLocalization.Get("PropertyMain", "Bold");
            cellCell_2.CssClass = "StiMenuCellText";
            cellRow_1.Cells.Add(cellCell_2);

            cell2_.Controls.Add(cellTable2);

            TableRow row_2 = new TableRow();
            table.Rows.Add(row_2);

            TableCell cell_2_ = new TableCell();
            row_2.Cells.Add(cell_2_);

            Table cellTable_2 = new Table();
            TableRow cellRow_2 = new TableRow();
            cellTable_2.Rows.Add(cellRow_2);
            cellTable_2.CellPadding = 0;
            cellTable_2.CellSpacing = 0;

            StiCheck fontItalic = new StiCheck(designer, this.propertyName + "Italic", false);
            TableCell cellCell_3 = new TableCell();
            cellCell_3.CssClass = "StiMenuCellCheckBox";
            cellCell_3.Controls.Add(fontItalic);
            cellRow_2.Cells.Add(cellCell_3);

            TableCell cellCell_4 = new TableCell();
            cellCell_4.Text = StiLocalization.Get("PropertyMain", "Italic");
            cellCell_4.CssClass = "StiMenuCellText";
            cellRow_2.Cells.Add(cellCell_4);

            cell_2_.Controls.Add(cellTable_2);

            TableRow row_3 = new TableRow();
            table.Rows.Add(row_3);

            TableCell cell_3_ = new TableCell();
            row_3.Cells.Add(cell_3_);

            Table cellTable_3 = new Table();
            TableRow cellRow_3 = new TableRow();
            cellTable_3.Rows.Add(cellRow_3);
            cellTable_3.CellPadding = 0;
            cellTable_3.CellSpacing = 0;

            // The suffix is "UnderLine" with a capital L. Client code that looks up this ID must
            // use the same casing.
            StiCheck fontUnderline = new StiCheck(designer, this.propertyName + "UnderLine", false);
            TableCell cellCell_5 = new TableCell();
            cellCell_5.CssClass = "StiMenuCellCheckBox";
            cellCell_5.Controls.Add(fontUnderline);
            cellRow_3.Cells.Add(cellCell_5);

            TableCell cellCell_6 = new TableCell();
            cellCell_6.Text = StiLocalization.Get("PropertyMain", "Underline");
            cellCell_6.CssClass = "StiMenuCellText";
            cellRow_3.Cells.Add(cellCell_6);

            cell_3_.Controls.Add(cellTable_3);

            TableRow row_4 = new TableRow();            
            table.Rows.Add(row_4);

            TableCell cell_4_ = new TableCell();
            row_4.Cells.Add(cell_4_);

            Table cellTable_4 = new Table();
            TableRow cellRow_4 = new TableRow();
            cellTable_4.Rows.Add(cellRow_4);
            cellTable_4.CellPadding = 0;
            cellTable_4.CellSpacing = 0;

            StiCheck fontStrikeout = new StiCheck(designer, this.propertyName + "Strikeout", false);
            TableCell cellCell_7 = new TableCell();
            cellCell_7.CssClass = "StiMenuCellCheckBox";
            cellCell_7.Controls.Add(fontStrikeout);
            cellRow_4.Cells.Add(cellCell_7);

            TableCell cellCell_8 = new TableCell();
            cellCell_8.Text = StiLocalization.Get("PropertyMain", "FontStrikeout");
            cellCell_8.CssClass = "StiMenuCellText";
            cellRow_4.Cells.Add(cellCell_8);
            
            cell_4_.Controls.Add(cellTable_4);

            // A second Space comes before the footer, matching the one before the first control
            // row.
            table.Controls.Add(new Space());
            
            TableRow rowFooter = new TableRow();
            table.Rows.Add(rowFooter);

            TableCell cellFooter = new TableCell();
            rowFooter.Cells.Add(cellFooter);

            rowFooter.CssClass = "StiMenuFooter";

            // The footer's inner table is set to 100% width, so the 50% cells below split it
            // evenly.
            Table tableFooter = new Table();
            TableRow rowFooter_1 = new TableRow();
            tableFooter.Style.Add("width", "100%");
            tableFooter.Rows.Add(rowFooter_1);
            tableFooter.CellPadding = 0;
            tableFooter.CellSpacing = 0;
            cellFooter.Controls.Add(tableFooter);

            // An exact, case-sensitive match. Only "WaterMarkFont" gets the single Close button;
            // any other value gets Submit and Cancel side by side.
            if (propertyName == "WaterMarkFont")
            {
                TableCell cellFooter_1 = new TableCell();
                rowFooter_1.Cells.Add(cellFooter_1);

                StiButton closeButton = new StiButton(this.designer, this.propertyName + "CloseButton", "", StiLocalization.Get("Buttons", "Close"), 0);
                cellFooter_1.Controls.Add(closeButton);
            }
            else
            {
                TableCell cellFooter_1 = new TableCell();
                rowFooter_1.Cells.Add(cellFooter_1);

                StiButton addButton = new StiButton(this.designer, this.propertyName + "ApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
                cellFooter_1.Controls.Add(addButton);
                cellFooter_1.Style.Add("width", "50%");
                cellFooter_1.Style.Add("padding", "0 2px 0 0");

                TableCell cellFooter_2 = new TableCell();
                rowFooter_1.Cells.Add(cellFooter_2);

                // "&" is stripped from the localized Cancel text, so any accelerator marker in
                // that string does not show on the button.
                StiButton cancelButton = new StiButton(this.designer, this.propertyName + "CancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
                cellFooter_2.Controls.Add(cancelButton);
                cellFooter_2.CssClass = "StiButtonsSeparator";
                cellFooter_2.Style.Add("width", "50%");
                cellFooter_2.Style.Add("padding", "0 0 0 2px");
            }
            

            this.Controls.Add(table);

            // These handlers sit on the cell itself, so they cover the whole menu body, not just
            // the header.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// ASP.NET calls this when child controls are first needed. The base call runs first, and
        /// the menu is then built once per control instance.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CreateControls();
        }

        /// <summary>
        /// A TableCell renders as a td. The cell is wrapped in its own table and tr inside a div
        /// that starts with display: none, so the menu is hidden until client script shows it. The
        /// triangle div comes after the table.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"Menu" + this.propertyName + "Button\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the arguments. No child control exists until CreateChildControls runs.
        /// </summary>
        public StiFontMenu(StiMobileDesigner designer, string propertyName)
        {
            this.designer = designer;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
