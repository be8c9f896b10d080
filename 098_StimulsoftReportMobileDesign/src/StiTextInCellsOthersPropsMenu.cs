/*
 * Builds a hidden popup menu for additional text properties. It holds a horizontal-alignment
 * button group, WordWrap, HideZeros and ContinuousText checkboxes, and a Submit/Cancel footer.
 * Every control name here carries the StiTextInCells prefix. The localization keys for the labels
 * do not carry it. CreateChildControls runs CreateControls to fill the table. Render places this
 * cell inside a div with id MenuStiTextInCellsOthersPropsButton, hidden by default, and the
 * header's touch handler names the same id.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    #region StiTextInCellsOthersPropsMenu
    internal sealed class StiTextInCellsOthersPropsMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// The alignment buttons, checkboxes and footer buttons each receive this reference when
        /// CreateControls builds them.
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

            TableCell textAdditional = new TableCell();
            row0.Cells.Add(textAdditional);
            // The header comes from PropertyCategory/TextAdditionalCategory, while the item labels
            // below come from PropertyMain.
            textAdditional.Text = StiLocalization.Get("PropertyCategory", "TextAdditionalCategory");
            textAdditional.CssClass = "StiMenuHeader";
            // The id string must match the wrapper div id written in Render, or the header's touch
            // handling will refer to a different element.
            textAdditional.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuStiTextInCellsOthersPropsButton', event)");
            textAdditional.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            textAdditional.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            #region HorAlignment
            // No spacer is added before this row, so the alignment row sits directly under the
            // header.
            TableRow rowHor = new TableRow();
            table.Rows.Add(rowHor);
            TableCell cellHor = new TableCell();
            rowHor.Cells.Add(cellHor);

            Table tableHor = new Table();
            TableRow rowHor0 = new TableRow();
            tableHor.Rows.Add(rowHor0);
            tableHor.CellPadding = 0;
            tableHor.CellSpacing = 0;

            TableCell cellHor0 = new TableCell();
            rowHor0.Cells.Add(cellHor0);
            // A trailing colon is added because this label introduces a control beside it rather
            // than captioning a checkbox.
            cellHor0.Text = StiLocalization.Get("PropertyMain", "HorAlignment") + ":";
            cellHor0.CssClass = "StiMenuCellText";

            TableCell cellHor1 = new TableCell();
            cellHor1.CssClass = "StiMenuCellControl";
            rowHor0.Cells.Add(cellHor1);
            // The button group is named StiTextInCellsHorAlign and sits in a StiMenuCellControl
            // cell to the right of the label.
            cellHor1.Controls.Add(new HorAlignButtons(designer, "StiTextInCellsHorAlign", 4));

            cellHor.Controls.Add(tableHor);
            #endregion

            // Spacer, separator, spacer, in that call order, divide the alignment control from the
            // checkbox group.
            table.Controls.Add(new Space());
            table.Controls.Add(new SeparatorMenu());
            table.Controls.Add(new Space());

            #region WordWrap
            TableRow rowText = new TableRow();
            table.Rows.Add(rowText);
            TableCell cellText = new TableCell();
            rowText.Cells.Add(cellText);

            Table tableText = new Table();
            TableRow rowText0 = new TableRow();
            tableText.Rows.Add(rowText0);
            tableText.CellPadding = 0;
            tableText.CellSpacing = 0;

            // The checkbox option cells in this menu get no IDs. Each row pairs a prefixed check
            // name with an unprefixed label key, here StiTextInCellsWordWrap with WordWrap.
            StiCheck checkText = new StiCheck(designer, "StiTextInCellsWordWrap", false);
            TableCell cellText0 = new TableCell();
            cellText0.CssClass = "StiMenuCellCheckBox";
            cellText0.Controls.Add(checkText);
            rowText0.Cells.Add(cellText0);

            TableCell cellText1 = new TableCell();
            cellText1.CssClass = "StiMenuCellText";
            cellText1.Text = StiLocalization.Get("PropertyMain", "WordWrap");
            rowText0.Cells.Add(cellText1);

            cellText.Controls.Add(tableText);
            #endregion

            #region HideZeros
            TableRow rowText1 = new TableRow();
            table.Rows.Add(rowText1);
            TableCell cellHideZeros = new TableCell();
            rowText1.Cells.Add(cellHideZeros);

            Table tableText1 = new Table();
            TableRow rowText10 = new TableRow();
            tableText1.Rows.Add(rowText10);
            tableText1.CellPadding = 0;
            tableText1.CellSpacing = 0;

            // The same pairing applies here: check name StiTextInCellsHideZeros, localization key
            // HideZeros. Renaming one side does not update the other.
            StiCheck checkText1 = new StiCheck(designer, "StiTextInCellsHideZeros", false);
            TableCell cellText10 = new TableCell();
            cellText10.CssClass = "StiMenuCellCheckBox";
            cellText10.Controls.Add(checkText1);
            rowText10.Cells.Add(cellText10);

            TableCell cellText11 = new TableCell();
            cellText11.CssClass = "StiMenuCellText";
            cellText11.Text = StiLocalization.Get("PropertyMain", "HideZeros");
            rowText10.Cells.Add(cellText11);

            cellHideZeros.Controls.Add(tableText1);
            #endregion

            #region ContinuousText
            TableRow rowText3 = new TableRow();
            table.Rows.Add(rowText3);
            TableCell cellText3 = new TableCell();
            rowText3.Cells.Add(cellText3);

            Table tableText3 = new Table();
            TableRow rowText30 = new TableRow();
            tableText3.Rows.Add(rowText30);
            tableText3.CellPadding = 0;
            tableText3.CellSpacing = 0;

            // The ContinuousText row is the last option row; only a spacer follows it before the
            // footer.
            StiCheck checkText3 = new StiCheck(designer, "StiTextInCellsContinuousText", false);
            TableCell cellText30 = new TableCell();
            cellText30.CssClass = "StiMenuCellCheckBox";
            cellText30.Controls.Add(checkText3);
            rowText30.Cells.Add(cellText30);

            TableCell cellText31 = new TableCell();
            cellText31.CssClass = "StiMenuCellText";
            cellText31.Text = StiLocalization.Get("PropertyMain", "ContinuousText");
            rowText30.Cells.Add(cellText31);

            cellText3.Controls.Add(tableText3);
            #endregion

            table.Controls.Add(new Space());

            TableRow row5 = new TableRow();
            table.Rows.Add(row5);
            TableCell cell16 = new TableCell();
            row5.Cells.Add(cell16);
            // The footer class is set on the row. The inner table below spans 100%, so the two 50%
            // cells share the footer width.
            row5.CssClass = "StiMenuFooter";

            Table table2 = new Table();
            TableRow row17 = new TableRow();
            table2.Style["width"] = "100%";
            table2.Rows.Add(row17);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            TableCell cell18 = new TableCell();
            row17.Cells.Add(cell18);

            // The Submit and Cancel buttons are named after the whole menu
            // (StiTextInCellsOthersProps...), not after any single option.
            StiButton hideZerosButtonOk = new StiButton(designer, "StiTextInCellsOthersPropsApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            cell18.Controls.Add(hideZerosButtonOk);
            cell18.Style["width"] = "50%";
            cell18.Style["padding"] = "0 2px 0 0";

            TableCell cell19 = new TableCell();
            row17.Cells.Add(cell19);

            // The localized Cancel text has every '&' removed, for example "&Cancel" becomes
            // "Cancel".
            StiButton hideZerosButtonCancel = new StiButton(designer, "StiTextInCellsOthersPropsCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            cell19.Controls.Add(hideZerosButtonCancel);
            cell19.CssClass = "StiButtonsSeparator";
            cell19.Style["width"] = "50%";
            cell19.Style["padding"] = "0 0 0 2px";

            cell16.Controls.Add(table2);

            this.Controls.Add(table);

            // These handlers cover the entire menu cell and hand the cell and event to client
            // script.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Runs at most once per control while ChildControlsCreated is set; CreateControls appends
        /// a new table every time it is called.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();
        }

        /// <summary>
        /// Writes the hidden wrapper div, a StiMenu table and a tr, lets base.Render emit this cell
        /// as the td, and then closes the tags in reverse order after adding the triangle div.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuStiTextInCellsOthersPropsButton\" class=\"StiMenuParent\" style=\"display: none;\">");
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
        /// The designer must be supplied here, because CreateControls passes this field to every
        /// child control it builds.
        /// </summary>
        public StiTextInCellsOthersPropsMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
        #endregion
    }
    #endregion
}
