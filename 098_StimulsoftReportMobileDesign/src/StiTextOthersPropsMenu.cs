/*
 * Builds a hidden pop-up menu for further text properties in the mobile designer: horizontal and
 * vertical alignment, a rotation angle text box and a word-wrap check box. The class is one table
 * cell. When ASP.NET asks for its children, it builds a header row with localized text, a two-row
 * alignment block, spacers around a separator, an angle row, a word-wrap row and a footer with
 * Submit and Cancel buttons. Render places the cell inside a div that starts with display: none;
 * the header's touch handler receives that div's id. The designer reference is passed to each
 * child at creation time, so it must be set first.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Msg = Stimulsoft.Base.Localization.StiLocalization;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Inherits TableCell, so base.Render yields one td, which Render nests inside a row of its own
    /// table markup.
    /// </summary>
    internal sealed class StiTextOthersPropsMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Designer reference given to every child control as CreateControls builds it.
        /// </summary>
        private StiMobileDesigner designer;
        #endregion

        #region Properties
        /// <summary>
        /// Changing this after child creation has no effect on existing children, since each one
        /// received the reference during CreateControls.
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
        /// Builds and appends the complete tree in a single pass; it is invoked from
        /// CreateChildControls, and invoking it again would add a second table.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            // Declared on the outer table so nested tables inherit the font unless a CSS class
            // overrides it.
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            #region Header
            TableRow headerRow = new TableRow();
            table.Rows.Add(headerRow);

            TableCell headerCell = new TableCell();
            headerRow.Cells.Add(headerCell);
            headerCell.Text = Msg.Get("PropertyCategory", "TextAdditionalCategory");
            headerCell.CssClass = "StiMenuHeader";
            // 'MenuStiTextOthersPropsButton' is the same id that Render writes on the wrapping
            // div; rename both together.
            headerCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuStiTextOthersPropsButton', event)");
            headerCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            headerCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");
            #endregion


            #region Alignment menu content
            // A single outer row wraps a nested two-row table, so the horizontal and vertical
            // alignment rows line up in shared columns.
            TableRow alignmentHeaderRow = new TableRow();
            table.Rows.Add(alignmentHeaderRow);

            TableCell alignmentHeaderCell = new TableCell();
            alignmentHeaderRow.Cells.Add(alignmentHeaderCell);

            Table alignmentTable = new Table();
            alignmentTable.CellPadding = 0;
            alignmentTable.CellSpacing = 0;

            #region HorAlignment
            TableRow horAlignmentTableRow = new TableRow();
            alignmentTable.Rows.Add(horAlignmentTableRow);

            TableCell horAlignmentCaptionCell = new TableCell();
            horAlignmentTableRow.Cells.Add(horAlignmentCaptionCell);
            horAlignmentCaptionCell.Text = Msg.Get("PropertyMain", "HorAlignment") + ":";
            horAlignmentCaptionCell.CssClass = "StiMenuCellText";

            TableCell horAlignmentControlCell = new TableCell();
            horAlignmentControlCell.CssClass = "StiMenuCellControl";
            horAlignmentTableRow.Cells.Add(horAlignmentControlCell);
            // Receives the designer, the name "StiTextHorAlign" and the number 4, where the image
            // properties menu passes 3.
            horAlignmentControlCell.Controls.Add(new HorAlignButtons(this.designer, "StiTextHorAlign", 4));
            #endregion

            #region VertAlignment
            TableRow vertAlignmentTableRow = new TableRow();
            alignmentTable.Rows.Add(vertAlignmentTableRow);

            TableCell vertAlignmentCaptionCell = new TableCell();
            vertAlignmentTableRow.Cells.Add(vertAlignmentCaptionCell);
            vertAlignmentCaptionCell.Text = Msg.Get("PropertyMain", "VertAlignment") + ":";
            vertAlignmentCaptionCell.CssClass = "StiMenuCellText";

            TableCell vertAlignmentControlCell = new TableCell();
            vertAlignmentControlCell.CssClass = "StiMenuCellControl";
            vertAlignmentTableRow.Cells.Add(vertAlignmentControlCell);
            // Vertical alignment buttons take just the designer and a name.
            vertAlignmentControlCell.Controls.Add(new VertAlignButtons(this.designer, "StiTextVertAlign"));
            #endregion

            alignmentHeaderCell.Controls.Add(alignmentTable);
            #endregion


            // Spacer, separator and spacer render in this order between the alignment block and
            // the angle row.
            table.Controls.Add(new Space());
            table.Controls.Add(new SeparatorMenu());
            table.Controls.Add(new Space());

                                                
            #region Angle menu content
            // The angle row places the caption first and the text box second, the same order as
            // the alignment rows.
            TableRow angleRow = new TableRow();
            table.Rows.Add(angleRow);

            TableCell angleCell = new TableCell();
            angleRow.Cells.Add(angleCell);

            Table angleTable = new Table();
            TableRow angleTableRow = new TableRow();
            angleTable.Rows.Add(angleTableRow);

            angleTable.CellPadding = 0;
            angleTable.CellSpacing = 0;

            TableCell angleCaptionCell = new TableCell();
            // Cells and Controls of a TableRow share one child list, so this caption cell still
            // comes before the text box cell added below.
            angleTableRow.Controls.Add(angleCaptionCell);
            angleCaptionCell.Text = Msg.Get("PropertyMain", "Angle") + ":";
            angleCaptionCell.CssClass = "StiMenuCellText";

            // Text box named "StiTextAngle"; it receives the designer and the value 100.
            StiTextBox angleControl = new StiTextBox(this.designer, "StiTextAngle", 100);
            TableCell angleControlCell = new TableCell();
            angleControlCell.CssClass = "StiMenuCellControl";
            angleTableRow.Cells.Add(angleControlCell);
            angleControlCell.Controls.Add(angleControl);

            angleCell.Controls.Add(angleTable);
            #endregion


            #region WordWrap menu content
            // The word-wrap row reverses the order: check box cell first, caption second, so the
            // box appears to the left of its text.
            TableRow wordWrapRow = new TableRow();
            table.Rows.Add(wordWrapRow);

            TableCell wordWrapCell = new TableCell();
            wordWrapRow.Cells.Add(wordWrapCell);
            

            Table wordWrapTable = new Table();
            TableRow wordWrapTableRow = new TableRow();
            wordWrapTable.Rows.Add(wordWrapTableRow);
            
            wordWrapTable.CellPadding = 0;
            wordWrapTable.CellSpacing = 0;
            

            StiCheck wordWrapControl = new StiCheck(this.designer, "StiTextWordWrap", false);

            // Properties are set before the cell is added to the row; the rendered result is the
            // same either way.
            TableCell wordWrapControlCell = new TableCell();
            wordWrapControlCell.CssClass = "StiMenuCellCheckBox";            
            wordWrapControlCell.Controls.Add(wordWrapControl);
            wordWrapTableRow.Cells.Add(wordWrapControlCell);

            TableCell wordWrapCaptionCell = new TableCell();
            wordWrapCaptionCell.CssClass = "StiMenuCellText";            
            wordWrapCaptionCell.Text = Msg.Get("PropertyMain", "WordWrap");
            wordWrapTableRow.Cells.Add(wordWrapCaptionCell);

            wordWrapCell.Controls.Add(wordWrapTable);
            #endregion

            // Separates the word-wrap row from the footer.
            table.Controls.Add(new Space());


            #region Footer
            TableRow footerRow = new TableRow();
            table.Rows.Add(footerRow);

            TableCell footerCell = new TableCell();
            footerRow.Cells.Add(footerCell);
            // The footer CSS class is applied to the row rather than to its cell.
            footerRow.CssClass = "StiMenuFooter";

            Table footerTable = new Table();
            TableRow footerTableRow = new TableRow();
            // The full-width footer table lets the two 50% cells share the width evenly, and their
            // 2px inner paddings leave a 4px gap between the buttons.
            footerTable.Style.Add("width", "100%");
            footerTable.Rows.Add(footerTableRow);

            footerTable.CellPadding = 0;
            footerTable.CellSpacing = 0;

            TableCell footerCellApply = new TableCell();
            footerTableRow.Cells.Add(footerCellApply);

            StiButton applyButton = new StiButton(this.designer, "StiTextOthersPropsApplyButton", string.Empty, Msg.Get("Buttons", "Submit"));
            footerCellApply.Controls.Add(applyButton);
            footerCellApply.Style.Add("width", "50%");
            footerCellApply.Style.Add("padding", "0 2px 0 0");

            TableCell footerCellCancel = new TableCell();
            footerTableRow.Cells.Add(footerCellCancel);

            // Replace drops each ampersand from the localized Cancel text, for example turning
            // "&Cancel" into "Cancel".
            StiButton cancelButton = new StiButton(this.designer, "StiTextOthersPropsCancelButton", string.Empty, Msg.Get("Buttons", "Cancel").Replace("&", ""));
            footerCellCancel.Controls.Add(cancelButton);
            footerCellCancel.CssClass = "StiButtonsSeparator";
            footerCellCancel.Style.Add("width", "50%");
            footerCellCancel.Style.Add("padding", "0 0 0 2px");

            footerCell.Controls.Add(footerTable);
            #endregion

            // Appends the finished table, then attaches mouse and touch handlers to this cell,
            // which renders as the td wrapping the whole menu.
            this.Controls.Add(table);
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        /// <summary>
        /// ASP.NET runs this when the children are first needed, usually before rendering; the
        /// menu's tree is built only here.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            CreateControls();
        }
        /// <summary>
        /// Writes wrapper markup by hand around base.Render; the strings must stay paired so the
        /// div and table close correctly.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // The menu is hidden from the start and shows only once client script changes its
            // display style.
            writer.Write("<div id=\"MenuStiTextOthersPropsButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            // Outputs the td, its handlers and the table assembled in CreateControls.
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");

            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }

        /// <summary>
        /// Keeps the designer for later; no controls are built until CreateChildControls.
        /// </summary>
        public StiTextOthersPropsMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
