/*
 * Builds a hidden pop-up menu, rendered by ASP.NET, in which the user picks a barcode type in the
 * mobile designer. The class is a table cell. When ASP.NET asks for its child controls, it builds
 * a nested table with a localized header, a caption next to a drop-down filled from a fixed list
 * of barcode type names, and a footer with Submit and Cancel buttons. Render wraps that cell in a
 * div that starts with display: none, and the header's touch handler is given the same id as that
 * div. The designer reference must be set before the children are built, because each child
 * receives it at that moment.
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
    /// Derives from TableCell, so base.Render emits a single td element, which Render places inside
    /// a row of its own hand-written table.
    /// </summary>
    internal sealed class StiBarCodeTypeMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Designer reference handed to each child control during CreateControls; it is read only
        /// at that time.
        /// </summary>
        private StiMobileDesigner designer;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning a new designer after CreateChildControls has run does not reach the children
        /// already built, which keep the reference they were given.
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
        /// Builds the whole control tree in one pass and appends it to this cell; it is called from
        /// CreateChildControls, and a second call would append a second table.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            // These font settings sit on the outer table, so the nested caption, drop-down and
            // button tables inherit them unless their CSS classes set their own.
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            #region Header
            TableRow headerRow = new TableRow();
            table.Rows.Add(headerRow);

            TableCell headerCell = new TableCell();
            headerRow.Cells.Add(headerCell);
            headerCell.Text = Msg.Get("PropertyMain", "BarCodeType");
            headerCell.CssClass = "StiMenuHeader";
            // The string 'MenuBarCodeTypeButton' is the id of the wrapping div written in Render;
            // change both together.
            headerCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuBarCodeTypeButton', event)");
            headerCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            headerCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");
            #endregion

            // Added after the header row and before the menu row, because the table's children
            // render in the order they are added.
            table.Controls.Add(new Space());

            #region Menu start cell
            TableRow menuRow = new TableRow();
            table.Rows.Add(menuRow);

            TableCell menuCell = new TableCell();
            menuRow.Cells.Add(menuCell);
            #endregion


            #region BarCodeType menu content
            // Inner one-row table keeps the caption cell and the drop-down cell side by side.
            Table menuTable = new Table();
            TableRow menuTableRow = new TableRow();
            menuTable.Rows.Add(menuTableRow);
            menuTable.CellPadding = 0;
            menuTable.CellSpacing = 0;

            TableCell captionCell = new TableCell();
            menuTableRow.Cells.Add(captionCell);
            captionCell.Text = Msg.Get("PropertyMain", "BarCodeType") + ":";
            captionCell.CssClass = "StiMenuCellText";

            TableCell controlCell = new TableCell();
            controlCell.Style.Add("width", "250px");
            controlCell.CssClass = "StiMenuCellControl";
            menuTableRow.Cells.Add(controlCell);

            // Rectangular array of 38 rows and 3 columns; in every row the first two strings are
            // identical and the third is empty. A new type must be added as a full three-string
            // row, since a string[,] initializer requires equal row lengths.
            string[,] barCodeTypes = new string[,]
            {
                {"Australia Post 4-state", "Australia Post 4-state", ""},
                {"Code11", "Code11", ""},
                {"Code128a", "Code128a", ""},
                {"Code128b", "Code128b", ""},
                {"Code128c", "Code128c", ""},
                {"Code128 Auto", "Code128 Auto", ""},
                {"Code39", "Code39", ""},
                {"Code39 Extended", "Code39 Extended", ""},
                {"Code93", "Code93", ""},                
                {"Code93 Extended", "Code93 Extended", ""},                
                {"Codabar", "Codabar", ""},
                {"DataMatrix", "DataMatrix", ""},                               
                {"EAN-128a", "EAN-128a", ""},
                {"EAN-128b", "EAN-128b", ""},
                {"EAN-128c", "EAN-128c", ""},
                {"EAN-128 Auto", "EAN-128 Auto", ""},
                {"EAN-13", "EAN-13", ""},
                {"EAN-8", "EAN-8", ""},
                {"FIM", "FIM", ""},
                {"ISBN-10", "ISBN-10", ""},                
                {"ISBN-13", "ISBN-13", ""},                
                {"ITF-14", "ITF-14", ""},
                {"JAN-13", "JAN-13", ""},
                {"JAN-8", "JAN-8", ""},
                {"Msi", "Msi", ""},
                {"Pdf417", "Pdf417", ""},                
                {"Pharmacode", "Pharmacode", ""},                
                {"Plessey", "Plessey", ""},                
                {"Postnet", "Postnet", ""},                
                {"QR Code", "QR Code", ""},
                {"Royal TPG Post KIX 4-State", "Royal TPG Post KIX 4-State", ""},
                {"Royal Mail 4-state", "Royal Mail 4-state", ""},
                {"UPC-A", "UPC-A", ""},
                {"UPC-E", "UPC-E", ""},
                {"UPC-Supp2", "UPC-Supp2", ""},
                {"UPC-Supp5", "UPC-Supp5", ""},
                {"2of5 Interleaved", "2of5 Interleaved", ""},
                {"2of5 Standard", "2of5 Standard", ""}

            };

            // The literal "EAN-13" has the same text as one row of the array above, so keep the
            // two in step if that row is renamed.
            StiDropDownList valueControl = new StiDropDownList(this.designer, "BarCodeType", 230, 8, "EAN-13", barCodeTypes, true, 3);
            controlCell.Controls.Add(valueControl);
            #endregion

            menuCell.Controls.Add(menuTable);


            #region Space
            // Separates the menu row from the footer row in the same ordered child list.
            table.Controls.Add(new Space());
            #endregion

            #region Footer
            TableRow footerRow = new TableRow();
            table.Rows.Add(footerRow);

            TableCell footerCell = new TableCell();
            footerRow.Cells.Add(footerCell);
            footerRow.CssClass = "StiMenuFooter";

            Table footerTable = new Table();
            TableRow footerTableRow = new TableRow();
            // Full width lets the two 50% cells split the footer evenly. The 2px right padding on
            // the first cell plus the 2px left padding on the second leaves a 4px gap between the
            // buttons.
            footerTable.Style.Add("width", "100%");
            footerTable.Rows.Add(footerTableRow);

            footerTable.CellPadding = 0;
            footerTable.CellSpacing = 0;

            TableCell footerCellApply = new TableCell();
            footerTableRow.Cells.Add(footerCellApply);
            StiButton applyButton = new StiButton(this.designer, "BarCodeTypeApplyButton", string.Empty, Msg.Get("Buttons", "Submit"));
            footerCellApply.Controls.Add(applyButton);
            footerCellApply.Style.Add("width", "50%");
            footerCellApply.Style.Add("padding", "0 2px 0 0");


            TableCell footerCellCancel = new TableCell();
            footerTableRow.Cells.Add(footerCellCancel);
            // Replace strips every ampersand from the localized text, so "&Cancel" would appear as
            // "Cancel"; the Submit text is used as it comes.
            StiButton cancelButton = new StiButton(this.designer, "BarCodeTypeCancelButton", string.Empty, Msg.Get("Buttons", "Cancel").Replace("&", ""));
            footerCellCancel.Controls.Add(cancelButton);
            footerCellCancel.CssClass = "StiButtonsSeparator";
            footerCellCancel.Style.Add("width", "50%");
            footerCellCancel.Style.Add("padding", "0 0 0 2px");


            footerCell.Controls.Add(footerTable);
            #endregion

            this.Controls.Add(table);
            // These handlers are attached to this cell, which base.Render writes as the td inside
            // the menu table, so presses anywhere in the menu reach them.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        /// <summary>
        /// ASP.NET calls this on demand, normally once before rendering, and that is when the
        /// menu's children come into existence.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            CreateControls();
        }
        /// <summary>
        /// Writes the wrapper markup by hand around the cell's own output; the opening and closing
        /// strings must stay balanced.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // display: none keeps the whole menu invisible until client script changes its style.
            writer.Write("<div id=\"MenuBarCodeTypeButton\" class=\"StiMenuParent\" style=\"display: none;\">");
                writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
                    writer.Write("<tr>");
                    // Emits the td with its mouse and touch attributes and the table built in
                    // CreateControls.
                    base.Render(writer);
                    writer.Write("</tr>");
                writer.Write("</table>");

                writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }

        /// <summary>
        /// Only stores the designer; no child controls exist until CreateChildControls runs.
        /// </summary>
        public StiBarCodeTypeMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
