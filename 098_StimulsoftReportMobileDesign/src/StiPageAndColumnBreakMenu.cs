/*
 * Builds the server-side markup for a pop-up menu of page and column break options. The menu shows
 * five check boxes (NewPageBefore, NewPageAfter, NewColumnBefore, NewColumnAfter and SkipFirst),
 * each paired with a localized label, followed by Submit and Cancel buttons. The control is a
 * table cell: CreateChildControls fills it with one outer table, and Render wraps it in a hidden
 * div with id MenuPageAndColumnBreakButton. The designer passed to the constructor goes to each
 * Sti control made in CreateControls. Mouse and touch attributes name client script functions that
 * act on the menu.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// As a TableCell its own output is a td element, which Render places inside the wrapper row.
    /// </summary>
    internal sealed class StiPageAndColumnBreakMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Read when CreateControls runs and handed to each StiCheck and StiButton; setting
        /// Designer later does not update controls already built.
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
        #endregion

        #region Methods.Create Controls
        /// <summary>
        /// Lays out the outer table as a header row, a Space, five check box rows, another Space
        /// and a footer. Every check box row follows one pattern: a row whose single cell holds a
        /// nested one-row table with a StiMenuCellCheckBox cell and a StiMenuCellText label cell. A
        /// new option following that pattern belongs before the second Space.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();		
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

		    TableRow titleRow = new TableRow();
		    table.Rows.Add(titleRow);

            TableCell titleCell = new TableCell();
            titleRow.Cells.Add(titleCell) ;
            titleCell.Text = StiLocalization.Get("PropertyCategory", "PageColumnBreakCategory");
            titleCell.CssClass = "StiMenuHeader";
            // The menu id given here matches the div id in Render, which lets the header touch
            // handlers address this menu.
            titleCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuPageAndColumnBreakButton', event)");
            titleCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            titleCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");		

            

            
            // Added straight to the control collection after the title row, so it renders between
            // the header and the first check box row.
            table.Controls.Add(new Space());


            TableRow tableRow = new TableRow();
            table.Rows.Add(tableRow);

            TableCell tableRowCell = new TableCell();
            tableRow.Cells.Add(tableRowCell);

            #region NewPageBefore/NewPageAfter

            #region NewPageBefore

            // NewPageBefore has no row variable of its own; its nested table goes into
            // tableRowCell of the row added just above.
            Table table1 = new Table();
            TableRow tableRow1 = new TableRow();
            table1.Rows.Add(tableRow1);
            table1.CellPadding = 0;
            table1.CellSpacing = 0;

            // All five check boxes take their option name as the id and the same false argument,
            // so they differ only by name and label.
            StiCheck newPageBeforeCheck = new StiCheck(designer, "NewPageBefore", false);

            TableCell cell1 = new TableCell();
            cell1.CssClass = "StiMenuCellCheckBox";
            cell1.Controls.Add(newPageBeforeCheck);
            tableRow1.Cells.Add(cell1);

            TableCell cell2 = new TableCell();
            cell2.CssClass = "StiMenuCellText";
            cell2.Text = StiLocalization.Get("PropertyMain", "NewPageBefore");
            tableRow1.Cells.Add(cell2);

            tableRowCell.Controls.Add(table1);

            #endregion

            #region NewPageAfter

            // Each later option adds its own row to the outer table, so the options stack in the
            // order NewPageBefore, NewPageAfter, NewColumnBefore, NewColumnAfter, SkipFirst.
            TableRow newPageAfterRow = new TableRow();
            table.Rows.Add(newPageAfterRow);

            TableCell newPageAfterRowCell = new TableCell();
            newPageAfterRow.Cells.Add(newPageAfterRowCell);

            Table table2 = new Table();
            TableRow tableRow2 = new TableRow();
            table2.Rows.Add(tableRow2);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            StiCheck newPageAfterCheck = new StiCheck(designer, "NewPageAfter", false);

            TableCell cell3 = new TableCell();
            cell3.CssClass = "StiMenuCellCheckBox";
            cell3.Controls.Add(newPageAfterCheck);
            tableRow2.Cells.Add(cell3);

            TableCell cell4 = new TableCell();
            cell4.CssClass = "StiMenuCellText";
            cell4.Text = StiLocalization.Get("PropertyMain", "NewPageAfter");
            tableRow2.Cells.Add(cell4);

            newPageAfterRowCell.Controls.Add(table2);

            #endregion

            #endregion


            #region NewColumnBefore/NewColumnAfter

            #region NewColumnBefore

            TableRow newColumnBeforeRow = new TableRow();
            table.Rows.Add(newColumnBeforeRow);

            TableCell newColumnBeforeRowCell = new TableCell();
            newColumnBeforeRow.Cells.Add(newColumnBeforeRowCell);

            Table table3 = new Table();
            TableRow tableRow3 = new TableRow();
            table3.Rows.Add(tableRow3);
            table3.CellPadding = 0;
            table3.CellSpacing = 0;

            StiCheck newColumnBeforeCheck = new StiCheck(designer, "NewColumnBefore", false);

            TableCell cell5 = new TableCell();
            cell5.CssClass = "StiMenuCellCheckBox";
            cell5.Controls.Add(newColumnBeforeCheck);
            tableRow3.Cells.Add(cell5);

            TableCell cell6 = new TableCell();
            cell6.CssClass = "StiMenuCellText";
            cell6.Text = StiLocalization.Get("PropertyMain", "NewColumnBefore");
            tableRow3.Cells.Add(cell6);


            newColumnBeforeRowCell.Controls.Add(table3);

            #endregion

            #region NewColumnAfter

            TableRow newColumnAfterRow = new TableRow();
            table.Rows.Add(newColumnAfterRow);

            TableCell newColumnAfterRowCell = new TableCell();
            newColumnAfterRow.Cells.Add(newColumnAfterRowCell);

            Table table4 = new Table();
            TableRow tableRow4 = new TableRow();
            table4.Rows.Add(tableRow4);
            table4.CellPadding = 0;
            table4.CellSpacing = 0;

            StiCheck newColumnAfterCheck = new StiCheck(designer, "NewColumnAfter", false);

            TableCell cell7 = new TableCell();
            cell7.CssClass = "StiMenuCellCheckBox";
            cell7.Controls.Add(newColumnAfterCheck);
            tableRow4.Cells.Add(cell7);

            TableCell cell8 = new TableCell();
            cell8.CssClass = "StiMenuCellText";
            cell8.Text = StiLocalization.Get("PropertyMain", "NewColumnAfter");
            tableRow4.Cells.Add(cell8);


            newColumnAfterRowCell.Controls.Add(table4);

            #endregion

            #endregion


            #region SkipFirst

            // SkipFirst repeats the same pattern and sits last, directly above the second Space.
            TableRow skipFirstRow = new TableRow();
            table.Rows.Add(skipFirstRow);

            TableCell skipFirstRowCell = new TableCell();
            skipFirstRow.Cells.Add(skipFirstRowCell);

            Table table5 = new Table();
            TableRow tableRow5 = new TableRow();
            table5.Rows.Add(tableRow5);
            table5.CellPadding = 0;
            table5.CellSpacing = 0;


            StiCheck skipFirstCheck = new StiCheck(designer, "SkipFirst", false);

            TableCell cell9 = new TableCell();
            cell9.CssClass = "StiMenuCellCheckBox";
            cell9.Controls.Add(skipFirstCheck);
            tableRow5.Cells.Add(cell9);

            TableCell cell10 = new TableCell();
            cell10.CssClass = "StiMenuCellText";
            cell10.Text = StiLocalization.Get("PropertyMain", "SkipFirst");
            tableRow5.Cells.Add(cell10);


            skipFirstRowCell.Controls.Add(table5);

            #endregion

            #region Buttons
            // This second Space separates the last option from the footer row.
            table.Controls.Add(new Space());


            TableRow buttonsRow = new TableRow();
            table.Rows.Add(buttonsRow);
			
            TableCell buttonsCell = new TableCell();
            buttonsRow.Cells.Add(buttonsCell);
            buttonsRow.CssClass = "StiMenuFooter";			

            

            Table buttonsTable = new Table() ;
            TableRow buttonsTableRow = new TableRow() ;
            buttonsTable.Style.Add("width", "100%");
            buttonsTable.Rows.Add(buttonsTableRow);
            buttonsTable.CellPadding = 0;
            buttonsTable.CellSpacing = 0;

            TableCell submitButtonCell = new TableCell();
            buttonsTableRow.Cells.Add(submitButtonCell);

            // Both buttons sit in a full-width table split 50/50, with 2px padding on the sides
            // that face each other.
            StiButton button = new StiButton(designer, "PageAndColumnBreakApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            submitButtonCell.Controls.Add(button);
            submitButtonCell.Style.Add("width", "50%");
            submitButtonCell.Style.Add("padding", "0 2px 0 0");

            TableCell cancelButtonCell = new TableCell();
            buttonsTableRow.Cells.Add(cancelButtonCell);
            // Any '&' in the localized Cancel text is removed, so "&Cancel" would show as
            // "Cancel".
            button = new StiButton(designer, "PageAndColumnBreakCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            cancelButtonCell.Controls.Add(button);
            cancelButtonCell.CssClass = "StiButtonsSeparator";
            cancelButtonCell.Style.Add("width", "50%");
            cancelButtonCell.Style.Add("padding", "0 0 0 2px");

            buttonsCell.Controls.Add(buttonsTable) ;

            #endregion

            // The outer table is the cell's only child. The handlers below go on the cell itself,
            // passing it as this to the client functions.
            this.Controls.Add(table);

            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// ASP.NET calls this when it first needs the child tree, so the menu is built on demand
        /// rather than in the constructor.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The container starts hidden and carries the id named in the header touch handlers.
            // base.Render writes this cell as a td between the tr tags, and the triangle div
            // closes out the container.
            writer.Write("<div id=\"MenuPageAndColumnBreakButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion

        /// <summary>
        /// Only stores the designer; no child controls are built until CreateChildControls runs.
        /// </summary>
        public StiPageAndColumnBreakMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }		
    }
}
