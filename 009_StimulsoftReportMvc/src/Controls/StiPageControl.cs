/*
 * Renders the page indicator as a one-row table that reads "Page [box] of [count]". The localized
 * words are padded with non-breaking spaces. The 40px right-aligned text box starts at "1" and the
 * count cell starts at "?". The children are built at render time, and their IDs extend the
 * control's own ID, giving "<ViewerID>PageControlText" and "<ViewerID>PageControlCountLabel".
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Design;

using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Mvc.Controls
{
    [ToolboxItem(false)]
	internal class StiPageControl : Table
    {
        protected StiMvcViewerOptions options;

        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();
            base.Render(writer);
        }
        
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

            // nowrap keeps the four cells on one line, and the font and color come from the
            // toolbar options.
            Style[HtmlTextWriterStyle.WhiteSpace] = "nowrap";
            Style[HtmlTextWriterStyle.FontFamily] = options.ToolbarFontFamily;
            Style[HtmlTextWriterStyle.FontSize] = "12px";
            Style[HtmlTextWriterStyle.Color] = StiMvcHelper.GetHtmlColor(options.ToolbarFontColor);

            CssClass = "stiPageControl";

            TableRow Row = new TableRow();
            Rows.Add(Row);

            TableCell CellPage = new TableCell();
            Row.Cells.Add(CellPage);
            CellPage.Text = "&nbsp;" + StiLocalization.Get("A_WebViewer", "Page") + "&nbsp;";

            TableCell CellNumberPage = new TableCell();
            Row.Cells.Add(CellNumberPage);            

            TextBox TextPage = new TextBox();
            TextPage.ID = this.ID + "Text";
            TextPage.Style[HtmlTextWriterStyle.Padding] = "2px";
            TextPage.Style[HtmlTextWriterStyle.Margin] = "0px";
            // These styles and attributes make the box's text selectable. Setting cancelBubble
            // stops the selectstart event from reaching handlers on ancestor elements.
            TextPage.Style["-moz-user-select"] = "text";
            TextPage.Style["-khtml-user-select"] = "text";
            TextPage.Style["-webkit-user-select"] = "text";
            TextPage.Attributes["unselectable"] = "off";
            TextPage.Attributes["onselectstart"] = "event.cancelBubble = true;";
            TextPage.Width = Unit.Pixel(40);
            TextPage.Font.Name = options.ToolbarFontFamily;
            TextPage.Font.Size = new FontUnit(12, UnitType.Pixel);
            TextPage.Style[HtmlTextWriterStyle.TextAlign] = "right";
            TextPage.Text = "1";
            CellNumberPage.Controls.Add(TextPage);

            TableCell CellPageOf = new TableCell();
            Row.Cells.Add(CellPageOf);
            CellPageOf.Text = "&nbsp;" + StiLocalization.Get("A_WebViewer", "PageOf") + "&nbsp;";

            TableCell CellCountPage = new TableCell();
            CellCountPage.ID = this.ID + "CountLabel";
            Row.Cells.Add(CellCountPage);
            // The server markup always carries "?" here; nothing in this control sets the real
            // total.
            CellCountPage.Text = "?";            
		}
		
		/// <summary>
		/// The ID is fixed in the constructor because CreateChildControls derives both child IDs
		/// from it.
		/// </summary>
		public StiPageControl(StiMvcViewerOptions options)
		{
			this.options = options;
			this.ID = options.ViewerID + "PageControl";
		}
    }
}
