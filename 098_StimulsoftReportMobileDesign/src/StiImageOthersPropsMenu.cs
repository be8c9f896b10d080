/*
 * Builds a hidden pop-up menu for extra image properties in the mobile designer: horizontal and
 * vertical alignment, a preserve-aspect-ratio check box and a stretch check box. The class is a
 * single table cell. When ASP.NET requests its child controls, it builds a localized header row,
 * an alignment block with two caption-and-buttons rows, spacers around a separator, one row per
 * check box, and a footer with Submit and Cancel buttons. Render wraps the cell in a div with
 * display: none. The header's touch handler is given that div's id. Each child receives the
 * designer reference as it is created, so that reference must be in place beforehand.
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
    /// A TableCell subclass, so base.Render produces one td that Render places inside a row of its
    /// own hand-written table.
    /// </summary>
    internal sealed class StiImageOthersPropsMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Designer passed to the alignment buttons, check boxes and footer buttons when they are
        /// built.
        /// </summary>
        private StiMobileDesigner designer;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this after the children exist does not update them, because each child got its
        /// own copy of the reference during CreateControls.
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
        /// Creates the full control tree and appends it to this cell; it runs from
        /// CreateChildControls, and running it twice would append a duplicate table.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            // Set on the outer table, so every nested table inherits these fonts unless a CSS
            // class overrides them.
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            #region Header
            TableRow headerRow = new TableRow();
            table.Rows.Add(headerRow);

            TableCell headerCell = new TableCell();
            headerRow.Cells.Add(headerCell);
            headerCell.Text = Msg.Get("PropertyCategory", "ImageAdditionalCategory");
            headerCell.CssClass = "StiMenuHeader";
            // 'MenuStiImageOthersPropsButton' must stay identical to the div id written in Render.
            headerCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuStiImageOthersPropsButton', event)");
            headerCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            headerCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");
            #endregion


            #region Alignment menu content
            // One outer row holds a nested two-row table, so both alignment rows share a single
            // caption column and control column.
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
            // Horizontal alignment buttons receive the designer, the name "StiImageHorAlign" and
            // the number 3; the text properties menu passes 4 here instead.
            horAlignmentControlCell.Controls.Add(new HorAlignButtons(this.designer, "StiImageHorAlign", 3));    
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
            // Vertical alignment buttons take only the designer and a name, with no extra number.
            vertAlignmentControlCell.Controls.Add(new VertAlignButtons(this.designer, "StiImageVertAlign"));
            #endregion

            alignmentHeaderCell.Controls.Add(alignmentTable);
            #endregion


            // Spacer, separator, spacer: the three are added in this order between the alignment
            // block and the check box rows, and they render in that order.
            table.Controls.Add(new Space());
            table.Controls.Add(new SeparatorMenu());
            table.Controls.Add(new Space());


            #region PreserveAspectRatio menu content
            // Each check box gets its own outer row and nested one-row table. The box cell is
            // added first and the caption second, so the box appears to the left of its text,
            // unlike the alignment rows, where the caption comes first.
            TableRow aspectRatioRow = new TableRow();
            table.Rows.Add(aspectRatioRow);

            TableCell aspectRatioCell = new TableCell();
            aspectRatioRow.Cells.Add(aspectRatioCell);


            Table aspectRatioTable = new Table();
            TableRow aspectRatioTableRow = new TableRow();
            aspectRatioTable.Rows.Add(aspectRatioTableRow);

            aspectRatioTable.CellPadding = 0;
            aspectRatioTable.CellSpacing = 0;


            // The check box is only created here; it joins the control tree when added to its cell
            // below.
            StiCheck aspectRatioControl = new StiCheck(this.designer, "StiImageRatio", false);
            TableCell aspectRatioControlCell = new TableCell();
            aspectRatioTableRow.Cells.Add(aspectRatioControlCell);

            aspectRatioControlCell.CssClass = "StiMenuCellCheckBox";
            aspectRatioControlCell.Controls.Add(aspectRatioControl);

            TableCell aspectRatioCaptionCell = new TableCell();
            aspectRatioTableRow.Cells.Add(aspectRatioCaptionCell);
            aspectRatioCaptionCell.Text = Msg.Get("PropertyMain", "AspectRatio");
            aspectRatioCaptionCell.CssClass = "StiMenuCellText";
    
            aspectRatioCell.Controls.Add(aspectRatioTable);
            #endregion


            #region Stretch menu content
            TableRow stretchRow = new TableRow();
            table.Rows.Add(stretchRow);

            TableCell stretchCell = new TableCell();
            stretchRow.Cells.Add(stretchCell);


            Table stretchTable = new Table();
            TableRow stretchTableRow = new TableRow();
            stretchTable.Rows.Add(stretchTableRow);

            stretchTable.CellPadding = 0;
            stretchTable.CellSpacing = 0;


            // Second check box, built the same way as the aspect-ratio one but named
            // "StiImageStretch".
            StiCheck stretchControl = new StiCheck(this.designer, "StiImageStretch", false);

            TableCell stretchControlCell = new TableCell();            
            stretchTableRow.Cells.Add(stretchControlCell);

            stretchControlCell.CssClass = "StiMenuCellCheckBox";
            stretchControlCell.Controls.Add(stretchControl);

            TableCell stretchCaptionCell = new TableCell();
            stretchTableRow.Cells.Add(stretchCaptionCell);
            stretchCaptionCell.Text = Msg.Get("PropertyMain", "ImageStretch");
            stretchCaptionCell.CssClass = "StiMenuCellText";                        

            stretchCell.Controls.Add(stretchTable);
            #endregion

            
            // Sits between the last check box row and the footer.
            table.Controls.Add(new Space());


            #region Footer
            TableRow footerRow = new TableRow();
            table.Rows.Add(footerRow);

            TableCell footerCell = new TableCell();
            footerRow.Cells.Add(footerCell);
            // The footer CSS class goes on the row, not on the cell inside it.
            footerRow.CssClass = "StiMenuFooter";

            Table footerTable = new Table();
            TableRow footerTableRow = new TableRow();
            // With a full-width footer table, the two 50% cells split it evenly. Their 2px inner
            // paddings add up to a 4px gap between Submit and Cancel.
            footerTable.Style.Add("width", "100%");
            footerTable.Rows.Add(footerTableRow);

            footerTable.CellPadding = 0;
            footerTable.CellSpacing = 0;

            TableCell footerCellApply = new TableCell();
            footerTableRow.Cells.Add(footerCellApply);

            StiButton applyButton = new StiButton(this.designer, "StiImageOthersPropsApplyButton", string.Empty, Msg.Get("Buttons", "Submit"));
            footerCellApply.Controls.Add(applyButton);
            footerCellApply.Style.Add("width", "50%");
            footerCellApply.Style.Add("padding", "0 2px 0 0");

            TableCell footerCellCancel = new TableCell();
            footerTableRow.Cells.Add(footerCellCancel);

            // Every ampersand is removed from the localized Cancel text, so "&Cancel" would show
            // as "Cancel".
            StiButton cancelButton = new StiButton(this.designer, "StiImageOthersPropsCancelButton", string.Empty, Msg.Get("Buttons", "Cancel").Replace("&", ""));
            footerCellCancel.Controls.Add(cancelButton);
            footerCellCancel.CssClass = "StiButtonsSeparator";
            footerCellCancel.Style.Add("width", "50%");
            footerCellCancel.Style.Add("padding", "0 0 0 2px");

            footerCell.Controls.Add(footerTable);
            #endregion

            // The table is the only child appended to this cell; the mouse and touch handlers are
            // attached to the cell, which renders as the menu's td.
            this.Controls.Add(table);
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        /// <summary>
        /// Called by ASP.NET when the child controls are first needed, typically before rendering;
        /// this is the only place the tree gets built.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            CreateControls();
        }
        /// <summary>
        /// Hand-writes the wrapper around the cell's output; each opening tag written here has its
        /// matching close further down.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // The menu starts hidden; only a change to its display style from client script makes
            // it visible.
            writer.Write("<div id=\"MenuStiImageOthersPropsButton\" class=\"StiMenuParent\" style=\"display: none;\">");
                writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
                    writer.Write("<tr>");
                    // Writes the td, its attributes and everything CreateControls added.
                    base.Render(writer);
                    writer.Write("</tr>");
                writer.Write("</table>");

                // Written after the menu table but still inside the wrapping div.
                writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }

        /// <summary>
        /// Stores the designer only; building is deferred to CreateChildControls.
        /// </summary>
        public StiImageOthersPropsMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
