/*
 * Builds the pop-up menu for picking a data column as a server control tree, then writes it inside
 * its own wrapper markup. The constructor stores the designer. CreateControls runs from
 * CreateChildControls and hands that designer to every drop-down and button it creates. Render
 * then wraps this cell's markup in a hidden div with id MenuDataColumns, a table and a row. The
 * body has a data-source picker, ten relation pickers that start hidden, and a final column
 * picker, followed by Submit and Cancel buttons in a footer.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Derives from TableCell, so base.Render emits a td. Render supplies the surrounding table and
    /// tr so the markup stays valid.
    /// </summary>
    internal sealed class StiDataColumnsMenu : TableCell
    {
        #region Fields
        private StiMobileDesigner designer;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Each child control receives this value when it is created, so it must be set before
        /// CreateChildControls runs. Assigning it later does not reach controls that already exist.
        /// </summary>
        public StiMobileDesigner Designer
        {
            get {return this.designer;}
            set { this.designer = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Builds three rows in table0: a header, a body holding the picker table, and a footer
        /// with the two buttons. It then adds table0 to this cell and attaches mouse and touch
        /// handlers at menu level.
        /// </summary>
        private void CreateControls()
        {
            Table table0 = new Table();
            table0.CellPadding = 0;
            table0.CellSpacing = 0;
            table0.Style.Add("font-size", "12pt");
            table0.Style.Add("font-family", "Arial");

            TableRow panel0Row0 = new TableRow();
            table0.Rows.Add(panel0Row0);

            TableCell panel0Row0Cell = new TableCell();
            panel0Row0.Cells.Add(panel0Row0Cell);
            panel0Row0Cell.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            panel0Row0Cell.CssClass = "StiMenuHeader";
            // The id passed here must equal the div id written in Render, or header touch handling
            // targets a different element.
            panel0Row0Cell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuDataColumns', event)");
            panel0Row0Cell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            panel0Row0Cell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            table0.Controls.Add(new Space());
            TableRow panel0Row1 = new TableRow();
            table0.Rows.Add(panel0Row1);

            TableCell panel0Row1Cell = new TableCell();
            panel0Row1.Cells.Add(panel0Row1Cell);

            Table panel0Row11Table = new Table();
            panel0Row11Table.CellPadding = 0;
            panel0Row11Table.CellSpacing = 0;

            TableRow panel0Row02 = new TableRow();
            // Row 0 keeps its default display, so the data-source picker is visible as soon as the
            // menu itself is shown.
            panel0Row02.ID = "RowDataColumnsControl0";
            panel0Row11Table.Rows.Add(panel0Row02);

            TableCell panel0Row11Cell = new TableCell();
            panel0Row02.Cells.Add(panel0Row11Cell);
            panel0Row11Cell.Text = StiLocalization.Get("PropertyMain", "DataSource") + ":";
            panel0Row11Cell.CssClass = "StiMenuCellText";

            TableCell panel0Row11Cell1 = new TableCell();
            panel0Row11Cell1.CssClass = "StiMenuCellControl";
            panel0Row11Cell1.Style.Add("width", "240px");
            panel0Row02.Cells.Add(panel0Row11Cell1);
            StiEmptyDropDownList dataColumnsControl0 = new StiEmptyDropDownList(
                designer, "DataColumnsControl0", 220, 7, "[Not Assigned]", true, 13);
            panel0Row11Cell1.Controls.Add(dataColumnsControl0);

            // Creates rows 1 to 10, each rendered with display:none, with IDs and control names
            // that carry the loop index. The last constructor argument counts down as 12 - index:
            // index 1 gives 11 and index 10 gives 2. This fills the range between row 0's 13 and
            // the final picker's 1.
            for (int index = 1; index <= 10; index++)
            {
                TableRow rowCopy = new TableRow();
                rowCopy.ID = "RowDataColumnsControl" + index;
                rowCopy.Style.Add("display", "none");
                panel0Row11Table.Rows.Add(rowCopy);

                TableCell rowCopyCell = new TableCell();
                rowCopy.Cells.Add(rowCopyCell);
                // For index 3 the label is the localized DataRelation text, then " (", the
                // localized NestedLevel text, and then " 3):".
                rowCopyCell.Text = StiLocalization.Get("PropertyMain", "DataRelation") + " (" + StiLocalization.Get("PropertyMain", "NestedLevel") + " " + index + "):";
                rowCopyCell.CssClass = "StiMenuCellText";

                TableCell rowCopyCell1 = new TableCell();
                rowCopyCell1.CssClass = "StiMenuCellControl";
                rowCopyCell1.Style.Add("width", "240px");
                rowCopy.Cells.Add(rowCopyCell1);
                StiEmptyDropDownList copection = new StiEmptyDropDownList(
                    designer, "DataColumnsControl" + index, 220, 7, "[Not Assigned]", true, 12 - index);
                rowCopyCell1.Controls.Add(copection);
            }

            TableRow TableRowCopy = new TableRow();
            TableRowCopy.ID = "RowDataColumnsLastControl";
            panel0Row11Table.Rows.Add(TableRowCopy);

            TableCell TableRowCopyCell = new TableCell();
            TableRowCopy.Cells.Add(TableRowCopyCell);
            TableRowCopyCell.Text = StiLocalization.Get("PropertyMain", "DataColumn") + ":";
            TableRowCopyCell.CssClass = "StiMenuCellText";

            TableCell TableRowCopyCell1 = new TableCell();
            TableRowCopyCell1.CssClass = "StiMenuCellControl";
            TableRowCopyCell1.Style.Add("width", "240px");
            TableRowCopy.Cells.Add(TableRowCopyCell1);
            // The column picker comes after all the relation rows and is not hidden here.
            StiEmptyDropDownList copection1 = new StiEmptyDropDownList(
                designer, "DataColumnsLastControl", 220, 7, "[Not Assigned]", true, 1);
            TableRowCopyCell1.Controls.Add(copection1);

            panel0Row1Cell.Controls.Add(panel0Row11Table);

            table0.Controls.Add(new Space());
            TableRow panel0Row01 = new TableRow();
            table0.Rows.Add(panel0Row01);

            TableCell panel0Row01Cell = new TableCell();
            panel0Row01.Cells.Add(panel0Row01Cell);
            panel0Row01.CssClass = "StiMenuFooter";

            Table panel0Row011Table = new Table();
            TableRow panel0Row011 = new TableRow();
            panel0Row011Table.Style.Add("width", "100%");
            panel0Row011Table.Rows.Add(panel0Row011);
            panel0Row011Table.CellPadding = 0;
            panel0Row011Table.CellSpacing = 0;

            TableCell panel0Row011Cell0 = new TableCell();
            panel0Row011.Cells.Add(panel0Row011Cell0);
            StiButton okButton = new StiButton(this.designer, "DataColumnsApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            panel0Row011Cell0.Controls.Add(okButton);
            panel0Row011Cell0.Style.Add("width", "50%");
            panel0Row011Cell0.Style.Add("padding", "0 2px 0 0");

            TableCell panel0Row011Cell2 = new TableCell();
            panel0Row011.Cells.Add(panel0Row011Cell2);
            // Any '&' characters are removed from the localized Cancel caption before it becomes
            // button text. The Submit caption is used exactly as returned.
            StiButton cancelButton = new StiButton(this.designer, "DataColumnsCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            panel0Row011Cell2.Controls.Add(cancelButton);
            panel0Row011Cell2.CssClass = "StiButtonsSeparator";
            panel0Row011Cell2.Style.Add("width", "50%");
            panel0Row011Cell2.Style.Add("padding", "0 0 0 2px");

            panel0Row01Cell.Controls.Add(panel0Row011Table);


            this.Controls.Add(table0);


            // These handlers sit on this td, so a press anywhere inside the menu body reaches
            // them.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// ASP.NET calls this on demand before rendering. The base call runs first, and then the
        /// menu is built, using whatever Designer holds at that moment.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The wrapper starts with display:none and z-index 3. The menu stays invisible until
            // its style is changed on the client.
            writer.Write("<div id=\"MenuDataColumns\" class=\"StiMenuParent\" style=\"z-index: 3; display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            // Emits this cell as a td, with its attributes and child controls, between the tr tags
            // written around it.
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
		}
        #endregion Methods

        public StiDataColumnsMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
