/*
 * Builds a hidden popup menu for choosing a component style. It holds a header, one row with a
 * localized label and a drop-down named ComponentStyleName, and a footer with Submit and Cancel
 * buttons. CreateChildControls runs CreateControls to assemble the table. Render then wraps the
 * cell in a div with id MenuComponentStyleButton that starts with display: none. The header's
 * touch handler passes the same id, so both literals must match. Nothing in this class puts items
 * into the drop-down.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    #region StiComponentStyleMenu
    internal sealed class StiComponentStyleMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Handed to the drop-down and both buttons when CreateControls runs. Changing it
        /// afterwards does not reach those controls.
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
            set
            {
                this.designer = value;
            }
        }
        #endregion

        #region Methods
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style["font-size"] = "12pt";
            table.Style["font-family"] = "Arial";

            TableRow row0 = new TableRow();
            table.Rows.Add(row0);

            TableCell style = new TableCell();
            row0.Cells.Add(style);
            // The header and the field label read the same PropertyMain/ComponentStyle key. The
            // label copy adds a trailing colon.
            style.Text = StiLocalization.Get("PropertyMain", "ComponentStyle");
            style.CssClass = "StiMenuHeader";
            // This id must equal the one written by Render for the wrapper div.
            style.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuComponentStyleButton', event)");
            style.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            style.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");
            // A spacer placed by call order between the header row and the style row. A second one
            // at the end of the region separates the style row from the footer.
            table.Controls.Add(new Space());

            #region Component Style
            TableRow rowText = new TableRow();
            table.Rows.Add(rowText);
            TableCell cellText = new TableCell();
            rowText.Cells.Add(cellText);

            Table tableText = new Table();
            TableRow row3 = new TableRow();
            tableText.Rows.Add(row3);
            tableText.CellPadding = 0;
            tableText.CellSpacing = 0;

            TableCell cell12 = new TableCell();
            row3.Cells.Add(cell12);
            cell12.Text = StiLocalization.Get("PropertyMain", "ComponentStyle") + ":";
            cell12.CssClass = "StiMenuCellText";

            TableCell cell13 = new TableCell();
            cell13.CssClass = "StiMenuCellControl";
            // The fixed 200px width keeps the drop-down column the same size whatever length the
            // localized label has.
            cell13.Style["width"] = "200px";
            row3.Cells.Add(cell13);

            StiEmptyDropDownList comboBoxItems = new StiEmptyDropDownList(designer, "ComponentStyleName", 180, 0, "", true, 1);
            cell13.Controls.Add(comboBoxItems);

            cellText.Controls.Add(tableText);
            #endregion
            table.Controls.Add(new Space());

            TableRow row5 = new TableRow();
            table.Rows.Add(row5);
            TableCell cell16 = new TableCell();
            row5.Cells.Add(cell16);
            // The footer class sits on the row; the two inner cells split the width 50/50 with 2px
            // padding on their facing sides.
            row5.CssClass = "StiMenuFooter";

            Table table2 = new Table();
            TableRow row6 = new TableRow();
            table2.Style["width"] = "100%";
            table2.Rows.Add(row6);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            TableCell cell17 = new TableCell();
            row6.Cells.Add(cell17);

            StiButton styleButtonOk = new StiButton(designer, "ComponentStyleApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            cell17.Controls.Add(styleButtonOk);
            cell17.Style["width"] = "50%";
            cell17.Style["padding"] = "0 2px 0 0";

            TableCell cellCancelButton = new TableCell();
            row6.Cells.Add(cellCancelButton);

            // The ampersand is stripped from the localized Cancel text only, not from Submit.
            StiButton styleButtonCancel = new StiButton(designer, "ComponentStyleCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            cellCancelButton.Controls.Add(styleButtonCancel);
            cellCancelButton.CssClass = "StiButtonsSeparator";
            cellCancelButton.Style["width"] = "50%";
            cellCancelButton.Style["padding"] = "0 0 0 2px";

            cell16.Controls.Add(table2);

            this.Controls.Add(table);

            // These handlers are attached to the whole menu cell and receive the cell itself.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Builds the menu once per control, under the framework's ChildControlsCreated flag;
        /// CreateControls appends a new table on every call.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();
        }

        /// <summary>
        /// base.Render emits this cell as a td, which lands inside the tr written just before it.
        /// The triangle div follows the table inside the outer div.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuComponentStyleButton\" class=\"StiMenuParent\" style=\"display: none;\">");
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
        public StiComponentStyleMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
        #endregion
    }
    #endregion
}
