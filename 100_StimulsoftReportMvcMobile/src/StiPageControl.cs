/*
 * Builds the toolbar's page indicator as a single no-wrap row: a localized "Page" label, a text
 * box showing "1", a localized "of" label, and a count cell showing "?". The constructor sets only
 * the options and the ID; the rows are built in Render. The child IDs come from this.ID, so the ID
 * has to be set before the tree is built. The text box and the count cell get fixed IDs so other
 * code can find them later.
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
	internal class StiPageControl : Table
	{
		protected StiMvcMobileViewerOptions options;

		/// <summary>
		/// The children are built here, just before output, and not in the constructor.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			CreateChildControls();
			base.Render(writer);
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// Together with the &nbsp; padding in the labels, nowrap keeps the label, box and
			// count on one line.
			this.Style[HtmlTextWriterStyle.WhiteSpace] = "nowrap";
			this.Style[HtmlTextWriterStyle.FontSize] = "12pt";
            this.CellPadding = 0;
            this.CellSpacing = 0;

			this.CssClass = "stiPageControl";

			#region MainLayout

			#region Row1
			TableRow row1 = new TableRow();
			Rows.Add(row1);

			TableCell cellCurrentPageLabel = new TableCell();
			row1.Cells.Add(cellCurrentPageLabel);
			// &nbsp; padding stops the label from touching the text box, and the nowrap style
			// keeps the row on one line.
			cellCurrentPageLabel.Text = "&nbsp;" + StiLocalization.Get("A_WebViewer", "Page") + "&nbsp;";

			TableCell cellCurrentPageText = new TableCell();
			row1.Cells.Add(cellCurrentPageText);

			Panel panelTextBoxParent = new Panel();
			// The 70px wrapper is slightly wider than the 65px text box inside it.
			panelTextBoxParent.Style.Add("width", "70px");
			panelTextBoxParent.CssClass = "stiTextBoxParent";

            TextBox textBoxCurrentPage = new TextBox();
            // If ViewerID is "v1", the control's ID is "v1PageControl" and this box becomes
            // "v1PageControlText".
            textBoxCurrentPage.ID = this.ID + "Text";
            textBoxCurrentPage.CssClass = "stiTextBox";
            textBoxCurrentPage.Font.Name = options.ToolbarFontFamily;
            textBoxCurrentPage.Style.Add("width", "65px");
            textBoxCurrentPage.Style.Add("height", "38px");
            textBoxCurrentPage.Style["text-align"] = "right";
            // The box starts on page 1 before any page data is present.
            textBoxCurrentPage.Text = "1";
            panelTextBoxParent.Controls.Add(textBoxCurrentPage);

			cellCurrentPageText.Controls.Add(panelTextBoxParent);

			TableCell cellPageOfLabel = new TableCell();
			row1.Cells.Add(cellPageOfLabel);
			cellPageOfLabel.Text = "&nbsp;" + StiLocalization.Get("A_WebViewer", "PageOf") + "&nbsp;";

			TableCell cellCountLabel = new TableCell();
			// Gets a stable ID such as "v1PageControlCountLabel" so its "?" can be replaced with
			// the real page count.
			cellCountLabel.ID = this.ID + "CountLabel";
			row1.Cells.Add(cellCountLabel);
			cellCountLabel.Text = "?";
			#endregion

			#endregion
		}

		public StiPageControl(StiMvcMobileViewerOptions options)
		{
			this.options = options;
			this.ID = options.ViewerID + "PageControl";
		}
	}
}
