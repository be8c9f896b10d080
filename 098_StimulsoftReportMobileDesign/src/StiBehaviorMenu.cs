/*
 * Builds the server-side markup for a hidden popup menu with six checkboxes for component behavior
 * flags: CanGrow, CanShrink, CanBreak, GrowToHeight, AutoWidth and Enabled. The constructor stores
 * the designer. ASP.NET then calls CreateChildControls, which runs CreateControls to assemble one
 * Table: a header row, one checkbox row per flag, and a footer with Submit and Cancel buttons.
 * Render wraps this cell in a div with id MenuBehaviorButton that starts with display: none, so
 * the menu stays invisible until client script shows it. The header's touch handler passes that
 * same id string, so the two literals must stay identical.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    #region StiBehaviorMenu

    /// <summary>
    /// Derives from TableCell, so base.Render emits a td element; Render writes the surrounding
    /// div, table and tr that give that td a valid place in the markup.
    /// </summary>
    internal sealed class StiBehaviorMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Every StiCheck and StiButton built in CreateControls receives this reference at
        /// construction time.
        /// </summary>
        private StiMobileDesigner designer;
        #endregion

        #region Properties
        public StiMobileDesigner Designer
        {
            get
            {
                return this.designer;
            }
            // Reassigning after CreateControls has run changes this field but not the reference
            // already passed to the child controls.
            set
            {
                this.designer = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Every option row follows one pattern: an outer row holds a cell with an ID, and that
        /// cell holds a one-row inner table with a checkbox cell and a localized label cell. To add
        /// a flag, copy a block and change its cell ID, check name and label key. Its position in
        /// the menu follows the order of the Rows.Add calls.
        /// </summary>
        private void CreateControls()
        {
            #region Table

            // Zero padding and spacing here and on each inner table leave all gaps to the CSS
            // classes; the font is set inline on the outer table only.
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style["font-size"] = "12pt";
            table.Style["font-family"] = "Arial";

            TableRow row0 = new TableRow();
            table.Rows.Add(row0);

            TableCell behavior = new TableCell();
            row0.Cells.Add(behavior);
            // The header text comes from the PropertyCategory section, while every option label
            // below comes from PropertyMain.
            behavior.Text = StiLocalization.Get("PropertyCategory", "BehaviorCategory");
            behavior.CssClass = "StiMenuHeader";
            // 'MenuBehaviorButton' must equal the id of the div written in Render. These header
            // handlers are separate from the mouse and touch handlers attached to the whole menu
            // at the end of this method.
            behavior.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuBehaviorButton', event)");
            behavior.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            behavior.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            // The spacer goes into the table's control collection, which also holds the rows, so
            // it lands between the header and the CanGrow row purely by call order.
            table.Controls.Add(new Space());

            TableRow row1 = new TableRow();
            table.Rows.Add(row1);
            TableCell cell1 = new TableCell();
            row1.Cells.Add(cell1);
            // Each option cell gets a fixed ID (CellCanGrow through CellEnabled), so each row can
            // be addressed individually. The header and footer cells have no ID.
            cell1.ID = "CellCanGrow";

            Table table1 = new Table();
            TableRow row2 = new TableRow();
            table1.Rows.Add(row2);
            table1.CellPadding = 0;
            table1.CellSpacing = 0;

            // The literal "CanGrow" names the check and also serves as the label's localization
            // key a few lines below; a rename must change both.
            StiCheck check1 = new StiCheck(designer, "CanGrow", false);
            TableCell cell2 = new TableCell();
            cell2.CssClass = "StiMenuCellCheckBox";
            cell2.Controls.Add(check1);
            row2.Cells.Add(cell2);

            TableCell cell3 = new TableCell();
            cell3.CssClass = "StiMenuCellText";
            cell3.Text = StiLocalization.Get("PropertyMain", "CanGrow");
            row2.Cells.Add(cell3);

            // The inner table can be attached after its cells are filled, because nothing is
            // written out until Render runs.
            cell1.Controls.Add(table1);

            TableRow row3 = new TableRow();
            table.Rows.Add(row3);
            TableCell cell4 = new TableCell();
            row3.Cells.Add(cell4);
            cell4.ID = "CellCanShrink";

            Table table2 = new Table();
            TableRow row4 = new TableRow();
            table2.Rows.Add(row4);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            StiCheck check2 = new StiCheck(designer, "CanShrink", false);
            TableCell cell5 = new TableCell();
            cell5.CssClass = "StiMenuCellCheckBox";
            cell5.Controls.Add(check2);
            row4.Cells.Add(cell5);

            TableCell cell6 = new TableCell();
            cell6.CssClass = "StiMenuCellText";
            cell6.Text = StiLocalization.Get("PropertyMain", "CanShrink");
            row4.Cells.Add(cell6);

            cell4.Controls.Add(table2);

            TableRow row101 = new TableRow();
            table.Rows.Add(row101);
            TableCell cell101 = new TableCell();
            row101.Cells.Add(cell101);
            cell101.ID = "CellCanBreak";

            Table table101 = new Table();
            TableRow row102 = new TableRow();
            table101.Rows.Add(row102);
            table101.CellPadding = 0;
            table101.CellSpacing = 0;

            StiCheck check101 = new StiCheck(designer, "CanBreak", false);
            TableCell cell102 = new TableCell();
            cell102.CssClass = "StiMenuCellCheckBox";
            cell102.Controls.Add(check101);
            row102.Cells.Add(cell102);

            TableCell cell103 = new TableCell();
            cell103.CssClass = "StiMenuCellText";
            cell103.Text = StiLocalization.Get("PropertyMain", "CanBreak");
            row102.Cells.Add(cell103);

            cell101.Controls.Add(table101);

            #region GrowToHeight
            // GrowToHeight, AutoWidth and Enabled repeat the row pattern above. Only the cell ID,
            // check name and localization key differ, and these three names match one another.
            TableRow rowBand = new TableRow();
            table.Rows.Add(rowBand);
            TableCell cellBand = new TableCell();
            rowBand.Cells.Add(cellBand);
            cellBand.ID = "CellGrowToHeight";

            Table tableBand = new Table();
            TableRow rowBand0 = new TableRow();
            tableBand.Rows.Add(rowBand0);
            tableBand.CellPadding = 0;
            tableBand.CellSpacing = 0;

            StiCheck checkBand = new StiCheck(designer, "GrowToHeight", false);
            TableCell cellBand0 = new TableCell();
            cellBand0.CssClass = "StiMenuCellCheckBox";
            cellBand0.Controls.Add(checkBand);
            rowBand0.Cells.Add(cellBand0);

            TableCell cellBand1 = new TableCell();
            cellBand1.CssClass = "StiMenuCellText";
            cellBand1.Text = StiLocalization.Get("PropertyMain", "GrowToHeight");
            rowBand0.Cells.Add(cellBand1);

            cellBand.Controls.Add(tableBand);
            #endregion

            #region AutoWidth
            TableRow rowText5 = new TableRow();
            table.Rows.Add(rowText5);
            TableCell cellText5 = new TableCell();
            rowText5.Cells.Add(cellText5);
            cellText5.ID = "CellAutoWidth";

            Table tableText5 = new Table();
            TableRow rowText50 = new TableRow();
            tableText5.Rows.Add(rowText50);
            tableText5.CellPadding = 0;
            tableText5.CellSpacing = 0;

            StiCheck checkText5 = new StiCheck(designer, "AutoWidth", false);
            TableCell cellText50 = new TableCell();
            cellText50.CssClass = "StiMenuCellCheckBox";
            cellText50.Controls.Add(checkText5);
            rowText50.Cells.Add(cellText50);

            TableCell cellText51 = new TableCell();
            cellText51.CssClass = "StiMenuCellText";
            cellText51.Text = StiLocalization.Get("PropertyMain", "AutoWidth");
            rowText50.Cells.Add(cellText51);

            cellText5.Controls.Add(tableText5);
            #endregion

            #region Enabled
            TableRow rowEnabled = new TableRow();
            table.Rows.Add(rowEnabled);
            TableCell cellEnabled = new TableCell();
            rowEnabled.Cells.Add(cellEnabled);
            cellEnabled.ID = "CellEnabled";

            Table tableEnabled = new Table();
            TableRow rowEnabled0 = new TableRow();
            tableEnabled.Rows.Add(rowEnabled0);
            tableEnabled.CellPadding = 0;
            tableEnabled.CellSpacing = 0;

            StiCheck checkEnabled = new StiCheck(designer, "Enabled", false);
            TableCell cellEnabled0 = new TableCell();
            cellEnabled0.CssClass = "StiMenuCellCheckBox";
            cellEnabled0.Controls.Add(checkEnabled);
            rowEnabled0.Cells.Add(cellEnabled0);

            TableCell cellEnabled1 = new TableCell();
            cellEnabled1.CssClass = "StiMenuCellText";
            cellEnabled1.Text = StiLocalization.Get("PropertyMain", "Enabled");
            rowEnabled0.Cells.Add(cellEnabled1);

            cellEnabled.Controls.Add(tableEnabled);
            #endregion

            // The second spacer separates the last option row, Enabled, from the footer.
            table.Controls.Add(new Space());

            TableRow row5 = new TableRow();
            table.Rows.Add(row5);
            TableCell cell16 = new TableCell();
            row5.Cells.Add(cell16);
            // The footer class is set on the row itself, whereas option rows carry their classes
            // on inner cells.
            row5.CssClass = "StiMenuFooter";

            Table table3 = new Table();
            TableRow row17 = new TableRow();
            // The inner table spans the full footer width, so the two 50% cells split it evenly.
            // Their 2px paddings face each other and leave a 4px gap between the buttons.
            table3.Style["width"] = "100%";
            table3.Rows.Add(row17);
            table3.CellPadding = 0;
            table3.CellSpacing = 0;

            TableCell cell18 = new TableCell();
            row17.Cells.Add(cell18);

            // The Submit label is used exactly as localized. The Cancel label below has every '&'
            // removed, so a localized "&Cancel" is shown as "Cancel".
            StiButton behaviorButtonOk = new StiButton(designer, "BehaviorApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            cell18.Controls.Add(behaviorButtonOk);
            cell18.Style["width"] = "50%";
            cell18.Style["padding"] = "0 2px 0 0";

            TableCell cell19 = new TableCell();
            row17.Cells.Add(cell19);

            StiButton behaviorButtonCancel = new StiButton(designer, "BehaviorCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            cell19.Controls.Add(behaviorButtonCancel);
            // Of the two footer cells, only the Cancel cell carries the StiButtonsSeparator class.
            cell19.CssClass = "StiButtonsSeparator";
            cell19.Style["width"] = "50%";
            cell19.Style["padding"] = "0 0 0 2px";

            cell16.Controls.Add(table3);

            this.Controls.Add(table);
            #endregion

            // These handlers sit on the whole menu cell and pass the cell itself plus the event to
            // client script.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// The framework's ChildControlsCreated flag stops this override from running twice for one
        /// control. CreateControls has no guard of its own and would append a second table on every
        /// extra call.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();
        }

        /// <summary>
        /// The output nests in this order: hidden div, table.StiMenu, tr, this cell's td from
        /// base.Render, the closing tr and table, then a StiMenuHeaderTriangle div still inside the
        /// outer div. The closing writes must mirror the opening ones.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuBehaviorButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr>");
            writer.Write("</table>");

            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");

            writer.Write("</div>");
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The designer has to be supplied here because CreateControls reads the field when the
        /// framework builds the children. A null value is passed unchanged to every child control
        /// constructor.
        /// </summary>
        public StiBehaviorMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
        #endregion
    }
    #endregion
}
