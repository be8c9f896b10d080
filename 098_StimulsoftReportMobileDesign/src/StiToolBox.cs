/*
 * Builds the designer's vertical tool box as a table cell that holds a one-column table with one
 * control per row. The rows are a hide button, a separator, the Bands, CrossBands and Components
 * buttons, another separator and a report-units button. Each tool button is image-only with a
 * localized tooltip. Render wraps the cell in a hidden 60px-wide table whose first row is an empty
 * header cell.
 */
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal class StiToolBox : TableCell
    {
        #region Fields
        /// <summary>
        /// Passed to every button so that their client handlers receive its ClientID.
        /// </summary>
        private StiMobileDesigner designer;
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new Panel on each call because a control can have only one parent. It is used
        /// for both separators.
        /// </summary>
        private Panel Separator()
        {
            Panel panel = new Panel();
            panel.CssClass = "StiToolBoxSeparator";
            return panel;
        }

        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;

            #region Cell1
            // No tooltip, so this button renders without a title attribute.
            StiButton bHide = new StiButton(designer, "HideToolBoxButton", "HideToolBoxButton.png", "", "");
            TableRow row1 = new TableRow();
            TableCell cell1 = new TableCell();
            table.Rows.Add(row1);
            row1.Cells.Add(cell1);

            cell1.Style.Add("padding", "2px 2px 0px 2px");

            cell1.Controls.Add(bHide);
            cell1.CssClass = "ToolBoxChild";
            #endregion

            #region Cell2
            TableRow row2 = new TableRow();
            TableCell cell2 = new TableCell();
            table.Rows.Add(row2);
            row2.Cells.Add(cell2);
            cell2.Controls.Add(Separator());
            // Centering keeps the separator in the middle of the narrow column.
            cell2.Style.Add("text-align", "center");
            #endregion

            #region Cell3
            // The second argument becomes the button table's id, for example "Bands", and its
            // image id, "Bands_Image".
            StiButton bCrBands = new StiButton(designer, "Bands", "Bands.png", "", StiLocalization.Get("Report", "Bands"));
            TableRow row3 = new TableRow();
            TableCell cell3 = new TableCell();
            table.Rows.Add(row3);
            row3.Cells.Add(cell3);
            cell3.Style.Add("padding", "0px 2px 0px 2px");
            cell3.Controls.Add(bCrBands);
            #endregion

            #region Cell4
            StiButton bBands = new StiButton(designer, "CrossBands", "CrossBands.png", "", StiLocalization.Get("Report", "CrossBands"));
            TableRow row4 = new TableRow();
            TableCell cell4 = new TableCell();
            table.Rows.Add(row4);
            row4.Cells.Add(cell4);
            cell4.Style.Add("padding", "2px 2px 0px 2px");
            cell4.Controls.Add(bBands);
            #endregion

            #region Cell5
            StiButton bComp = new StiButton(designer, "Components", "Components.png", "", StiLocalization.Get("Report", "Components"));
            TableRow row5 = new TableRow();
            TableCell cell5 = new TableCell();
            table.Rows.Add(row5);
            row5.Cells.Add(cell5);
            cell5.Style.Add("padding", "2px 2px 0px 2px");
            cell5.Controls.Add(bComp);
            #endregion

            #region Cell6
            TableRow row6 = new TableRow();
            TableCell cell6 = new TableCell();
            table.Rows.Add(row6);
            row6.Cells.Add(cell6);
            cell6.Controls.Add(Separator());
            cell6.Style.Add("text-align", "center");
            #endregion

            #region Cell7
            // Icon-only like the other tools, with the localized report-unit text as its tooltip.
            StiButton bUnits = new StiButton(designer, "UnitsButton", "Units.png", "", StiLocalization.Get("PropertyMain", "ReportUnit"));
            TableRow row7 = new TableRow();
            TableCell cell7 = new TableCell();
            table.Rows.Add(row7);
            row7.Cells.Add(cell7);
            cell7.Style.Add("padding", "0px 2px 0px 2px");
            cell7.Controls.Add(bUnits);
            #endregion

            // Top alignment keeps the column of buttons at the top of the wrapper row, however
            // tall that row is.
            this.Style.Add("vertical-align", "top");
            this.CssClass = "StiToolBox";
            this.Controls.Add(table);
        }

        protected override void CreateChildControls()
        {
            // The base method runs first, and the tool table is then appended to Controls.
            base.CreateChildControls();

            this.CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The wrapper starts hidden, has id "ToolBox" and is 60px wide. Both touchstart and
            // mouseup call StiTouchStartPanel.
            writer.Write("<table ontouchstart=\"StiTouchStartPanel(this, event)\" onmouseup=\"StiTouchStartPanel(this, event)\" cellpadding=\"0\" cellspacing=\"0\" id=\"ToolBox\" style=\"display: none; width: 60px;\">");
            writer.Write("<tr><td class=\"StiToolBoxHeader\">");
            writer.Write("</td></tr>");
            writer.Write("<tr>");
            // base.Render writes this cell as a td, which fills the second row.
            base.Render(writer);
            writer.Write("</tr></table>");
        }
        #endregion

        #region Constructors
        public StiToolBox(StiMobileDesigner designer)
        {
            // Only stores the designer; the controls are built later in CreateChildControls.
            this.designer = designer;
        }
        #endregion
    }
}
