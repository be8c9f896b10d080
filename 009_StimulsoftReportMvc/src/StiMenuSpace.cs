/*
 * Defines two fixed filler tables used inside menus: StiMenuSpace goes around entries, and
 * StiMenuSeparator divides groups of entries. Each is built once in its constructor as a single
 * row of cells holding styled panels. A 100% width cell in each row takes the space the other
 * cells leave.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.Mvc
{
    internal class StiMenuSpace : Table
    {
        private string itemName = string.Empty;
        private string menuName = string.Empty;
        private string imageName = string.Empty;
        private string caption = string.Empty;
        /// <summary>
        /// Builds one row of four cells. Only the last cell is set to 100% width, so the horizontal
        /// line panel fills whatever width the table gets.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // Full width lets the spacer stretch across the menu's single column.
            this.Style.Add("width", "100%");

            this.CellPadding = 0;
            this.CellSpacing = 0;

            TableRow row = new TableRow();
            this.Rows.Add(row);
            TableCell cell1 = new TableCell();
            row.Cells.Add(cell1);

            Panel panelSpaceLeft = new Panel();
            panelSpaceLeft.CssClass = "stiSpaceLeft";
            cell1.Controls.Add(panelSpaceLeft);

            TableCell cell2 = new TableCell();
            row.Cells.Add(cell2);

            Panel panelSpaceIcon = new Panel();
            panelSpaceIcon.CssClass = "stiSpaceIcon";
            cell2.Controls.Add(panelSpaceIcon);

            TableCell cell3 = new TableCell();
            row.Cells.Add(cell3);

            Panel panelSpaceLine = new Panel();
            cell3.Controls.Add(panelSpaceLine);
            panelSpaceLine.CssClass = "stiSpaceLine";

            TableCell cell4 = new TableCell();
            row.Cells.Add(cell4);
            cell4.Style.Add("width", "100%");

            Panel panelSpaceHorLine = new Panel();
            cell4.Controls.Add(panelSpaceHorLine);
            panelSpaceHorLine.CssClass = "stiSpaceHorLine";
        }

        /// <summary>
        /// It is built during construction, so each instance is complete as soon as StiMenu adds it
        /// to a cell.
        /// </summary>
        public StiMenuSpace()
        {
            this.CssClass = "stiMenuSpace";
            CreateChildControls();
        }
    }

    /// <summary>
    /// A divider row built like StiMenuSpace but with six cells: left, icon, line, a left gap, the
    /// stretching horizontal line and a right gap.
    /// </summary>
    internal class StiMenuSeparator : Table
    {
        private string itemName = string.Empty;
        private string menuName = string.Empty;
        private string imageName = string.Empty;
        private string caption = string.Empty;
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // Full width, as in StiMenuSpace, so the divider spans the menu column.
            this.Style.Add("width", "100%");

            this.CellPadding = 0;
            this.CellSpacing = 0;

            TableRow row = new TableRow();
            this.Rows.Add(row);
            TableCell cell1 = new TableCell();
            row.Cells.Add(cell1);

            Panel panelSeparatorLeft = new Panel();
            panelSeparatorLeft.CssClass = "stiSeparatorLeft";
            cell1.Controls.Add(panelSeparatorLeft);

            TableCell cell2 = new TableCell();
            row.Cells.Add(cell2);

            Panel panelSeparatorIcon = new Panel();
            panelSeparatorIcon.CssClass = "stiSeparatorIcon";
            cell2.Controls.Add(panelSeparatorIcon);

            TableCell cell3 = new TableCell();
            row.Cells.Add(cell3);

            Panel panelSeparatorLine = new Panel();
            cell3.Controls.Add(panelSeparatorLine);
            panelSeparatorLine.CssClass = "stiSeparatorLine";

            TableCell cell4 = new TableCell();
            row.Cells.Add(cell4);

            Panel panelSeparatorLeftSpace = new Panel();
            cell4.Controls.Add(panelSeparatorLeftSpace);
            panelSeparatorLeftSpace.CssClass = "stiSeparatorLeftSpace";

            TableCell cell5 = new TableCell();
            row.Cells.Add(cell5);
            // The fifth cell takes the remaining width, so the divider line spans the space
            // between the fixed gaps on either side.
            cell5.Style.Add("width", "100%");

            Panel panelSeparatorHorLine = new Panel();
            cell5.Controls.Add(panelSeparatorHorLine);
            panelSeparatorHorLine.CssClass = "stiSeparatorHorLine";

            TableCell cell6 = new TableCell();
            row.Cells.Add(cell6);

            Panel panelSeparatorRightSpace = new Panel();
            cell6.Controls.Add(panelSeparatorRightSpace);
            panelSeparatorRightSpace.CssClass = "stiSeparatorRightSpace";
        }

        /// <summary>
        /// StiMenu adds one of these for each Items entry that is not a StiMenuItem.
        /// </summary>
        public StiMenuSeparator()
        {
            this.CssClass = "stiMenuSeparator";
            CreateChildControls();
        }
    }
}
