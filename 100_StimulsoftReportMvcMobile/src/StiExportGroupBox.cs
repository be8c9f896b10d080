/*
 * Builds a framed, full-width table used as a titled group in the export settings: a caption row,
 * then a row holding a thin 2px strip. The constructor stores the settings and calls
 * CreateChildControls straight away, and the table's ID is registered with the client viewer
 * script. AddCell is public, so callers can append more rows below the strip once the group has
 * been built.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Report;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiExportGroupBox : Table
    {
        protected StiMvcMobileViewerOptions options;
        private string caption = string.Empty;
        private string groupBoxName = string.Empty;

        /// <summary>
        /// Appends an empty cell in a new row of its own.
        /// </summary>
        public TableCell AddCell()
        {
            return AddCell(null);
        }

        /// <summary>
        /// Each call adds a new row with exactly one cell, so the cells stack vertically in call
        /// order. A null control leaves the cell empty; either way the cell is returned so the
        /// caller can style it or fill it.
        /// </summary>
        public TableCell AddCell(WebControl control)
        {
            TableRow row = new TableRow();
            this.Rows.Add(row);

            TableCell cell = new TableCell();
            row.Cells.Add(cell);
            if (control != null) cell.Controls.Add(control);

            return cell;
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // No suffix is added here, so the table's ID is ViewerID plus groupBoxName, and the
            // same ID is passed to the client script below.
            this.ID = this.options.ViewerID + this.groupBoxName;
            this.Style.Add("margin", "0 0 7px 0");
            this.Attributes.Add("groupBoxName", this.groupBoxName);
            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.BorderWidth = 1;
            this.BorderColor = System.Drawing.Color.LightGray;
            this.Font.Name = "Arial";
            this.Font.Size = new FontUnit(12, UnitType.Pixel);
            this.Style.Add("width", "100%");

            TableCell cell1 = AddCell();
            cell1.Text = this.caption;
            cell1.Style.Add("padding", "6px");
            cell1.Style.Add("text-align", "left");

            // A 2px-high strip that fills the row's width and repeats its background horizontally;
            // no background image is set on it here.
            Panel repeater = new Panel();
            repeater.Style.Add("background-repeat", "repeat-x");
            repeater.Style.Add("height", "2px");
            repeater.Style.Add("width", "100%");
            TableCell cell2 = AddCell();
            cell2.Style.Add("padding", "0 6px 0 6px");
            cell2.Controls.Add(repeater);

            // The script sits in the strip's cell, after the caption row.
            StiJavascript javaScript = new StiJavascript();
            javaScript.Text = this.options.jsObject + "AddControl('" + this.ID + "', 'ExportGroupBox')";
            cell2.Controls.Add(javaScript);
        }

        #region StiExportGroupBox
        public StiExportGroupBox(StiMvcMobileViewerOptions options, string groupBoxName, string caption)
        {
            this.options = options;
            this.caption = caption;
            this.groupBoxName = groupBoxName;
            CreateChildControls();
        }
        #endregion
    }
}
