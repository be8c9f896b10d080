/*
 * Builds the hidden pop-up in which the mobile designer shows and edits a component's left, top,
 * width and height. ASP.NET calls CreateChildControls, which runs CreateControls to assemble a
 * nested table tree. That tree holds a header row, a labelled text box for each of the four
 * values, and a footer with submit and cancel buttons. Render then wraps the cell's own markup in
 * a hidden div whose id matches the one the header's touch script passes, so client code can find
 * and show the menu. The designer given to the constructor is handed to every text box and button
 * while the tree is built.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal sealed class StiPositionsMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Designer context passed to every child control created in CreateControls; it is read
        /// only at the moment those controls are constructed.
        /// </summary>
        private StiMobileDesigner designer;
        /// <summary>
        /// Replacing the designer after the child tree exists does not reach the text boxes and
        /// buttons already made, because each received the old value when it was created.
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

        #region Methods.CreateControls        
        /// <summary>
        /// Builds the menu tree. The outer table gets, in order, the header row, a Space, the row
        /// holding the four position fields, another Space and the footer row, and the finished
        /// table is then added to this cell.
        /// </summary>
        private void CreateControls()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            var tableRow = new TableRow();
            table.Rows.Add(tableRow);

            var tableCell = new TableCell();
            tableRow.Cells.Add(tableCell);
            // Header caption comes from the localized position category text, so its wording
            // depends on the active localization.
            tableCell.Text = StiLocalization.Get("PropertyCategory", "PositionCategory");
            tableCell.CssClass = "StiMenuHeader";
            // The header's touch handler names 'MenuPositionsButton', the id Render writes on the
            // wrapping div, so the two strings must be changed together.
            tableCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuPositionsButton', event)");
            tableCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            tableCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            table.Controls.Add(new Space());

            var tableRow1 = new TableRow();
            table.Rows.Add(tableRow1);

            var tableCell1 = new TableCell();
            tableRow1.Cells.Add(tableCell1);

            // Inner table that lines up a label column and an input column, one row per dimension.
            var table1 = new Table();
            table1.CellPadding = 0;
            table1.CellSpacing = 0;

            var tableRow2 = new TableRow();
            table1.Rows.Add(tableRow2);
            // The ID is placed on the row rather than on the text box, so a lookup by this id
            // reaches the label cell and the input together.
            tableRow2.ID = "CellComponentLeft";

            var tableCell3 = new TableCell();
            tableRow2.Controls.Add(tableCell3);
            tableCell3.Text = StiLocalization.Get("PropertyMain", "Left") + ":";
            tableCell3.CssClass = "StiMenuCellText";

            // Each text box gets the designer, a name that equals its row id without the Cell
            // prefix (row CellComponentLeft, box ComponentLeft), and 80 as its third argument, the
            // same for all four.
            var textBox = new StiTextBox(designer, "ComponentLeft", 80);
            var tableCell4 = new TableCell();
            tableCell4.CssClass = "StiMenuCellControl";
            tableRow2.Cells.Add(tableCell4);
            tableCell4.Controls.Add(textBox);

            var tableRow3 = new TableRow();
            table1.Rows.Add(tableRow3);
            tableRow3.ID = "CellComponentTop";

            var tableCell5 = new TableCell();
            tableRow3.Controls.Add(tableCell5);
            tableCell5.Text = StiLocalization.Get("PropertyMain", "Top") + ":";
            tableCell5.CssClass = "StiMenuCellText";

            var textBox1 = new StiTextBox(designer, "ComponentTop", 80);
            var tableCell6 = new TableCell();
            tableCell6.CssClass = "StiMenuCellControl";
            tableRow3.Cells.Add(tableCell6);
            tableCell6.Controls.Add(textBox1);

            var tableRow4 = new TableRow();
            table1.Rows.Add(tableRow4);
            tableRow4.ID = "CellComponentWidth";

            var tableCell7 = new TableCell();
            tableRow4.Controls.Add(tableCell7);
            tableCell7.Text = StiLocalization.Get("PropertyMain", "Width") + ":";
            tableCell7.CssClass = "StiMenuCellText";

            var textBox2 = new StiTextBox(designer, "ComponentWidth", 80);
            var tableCell8 = new TableCell();
            tableCell8.CssClass = "StiMenuCellControl";
            tableRow4.Cells.Add(tableCell8);
            tableCell8.Controls.Add(textBox2);

            var tableRow5 = new TableRow();
            table1.Rows.Add(tableRow5);
            tableRow5.ID = "CellComponentHeight";

            var tableCell9 = new TableCell();
            tableRow5.Controls.Add(tableCell9);
            tableCell9.Text = StiLocalization.Get("PropertyMain", "Height") + ":";
            tableCell9.CssClass = "StiMenuCellText";

            var textBox3 = new StiTextBox(designer, "ComponentHeight", 80);
            var tableCell10 = new TableCell();
            tableCell10.CssClass = "StiMenuCellControl";
            tableRow5.Cells.Add(tableCell10);
            tableCell10.Controls.Add(textBox3);

            // The inner field table is attached to the middle row of the outer table only after
            // all four of its rows are filled.
            tableCell1.Controls.Add(table1);
            
            table.Controls.Add(new Space());

            var tableRow6 = new TableRow();
            table.Rows.Add(tableRow6);

            var tableCell11 = new TableCell();
            tableRow6.Cells.Add(tableCell11);
            tableRow6.CssClass = "StiMenuFooter";

            // The footer table spans the full width so the apply and cancel cells can each take
            // half of it.
            var table2 = new Table();            
            var tableRow7 = new TableRow();
            table2.Style.Add("width", "100%");
            table2.Rows.Add(tableRow7);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            var tableCell12 = new TableCell();
            tableRow7.Cells.Add(tableCell12);
            // Submit button with a localized caption; the designer is passed through as for the
            // text boxes.
            var applyButton = new StiButton(designer, "PositionsApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            tableCell12.Controls.Add(applyButton);
            tableCell12.Style.Add("padding", "0 2px 0 0");

            var tableCell13 = new TableCell();
            tableRow7.Cells.Add(tableCell13);

            // The apply cell takes 50% of the footer with 2px right padding; with the cancel
            // cell's 2px left padding, this leaves a 4px gap between the two buttons.
            tableCell12.Style.Add("width", "50%");
            tableCell12.Style.Add("padding", "0 2px 0 0");

            var tableCell14 = new TableCell();
            tableRow7.Cells.Add(tableCell14);
            // Replace removes every ampersand from the localized caption, so a string such as
            // "&Cancel" is shown as "Cancel".
            var cancelButton = new StiButton(designer, "PositionsCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            tableCell14.Controls.Add(cancelButton);

            tableCell14.Controls.Add(cancelButton);
            tableCell14.CssClass = "StiButtonsSeparator";
            tableCell14.Style.Add("width", "50%");
            tableCell14.Style.Add("padding", "0 0 0 2px");

            tableCell11.Controls.Add(table2);
                        
            this.Controls.Add(table);

            // These handlers go on the cell that hosts the whole menu and receive that element and
            // the event, so a press anywhere inside the menu reaches the same script.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// ASP.NET calls this when the child tree is first needed, normally before rendering; the
        /// base call runs first, then CreateControls adds the menu.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        /// <summary>
        /// Emits the menu with display: none inside a div and a one-row StiMenu table. base.Render
        /// writes this cell as the td holding the built tree. The triangle div follows the table
        /// inside the same wrapper, so showing the div shows both.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuPositionsButton\" class=\"StiMenuParent\" style=\"display: none;\">");

            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");

            writer.Write("</div>");
        }
        #endregion

        #region Constsructor
        /// <summary>
        /// Only stores the designer; no controls are built until CreateChildControls runs.
        /// </summary>
        public StiPositionsMenu(StiMobileDesigner designer)
		{            
            this.designer = designer;
		}
       #endregion
	}
}
