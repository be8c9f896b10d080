/*
 * Builds the report parameters panel, which starts hidden: an outer panel holding a padded inner
 * container and a right-aligned row with Submit and Reset buttons, followed by a script line that
 * registers the panel with the client viewer object. Localized words the client needs (Remove all,
 * New item, Close) are placed on the panel as attributes. The constructor calls
 * CreateChildControls directly. CreateChildControls sets the panel's ID before it calls
 * InnerContent and MainButtons, because both build their child IDs from this.ID.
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
	internal class StiParametersPanel : Panel
	{
		protected StiMvcMobileViewerOptions options;

		/// <summary>
		/// The container is empty on the server. Its ID, panel ID plus "Container", lets it be
		/// located later.
		/// </summary>
		private Panel InnerContent()
		{
			Panel panelInnerContent = new Panel();
			panelInnerContent.CssClass = "stiInnerContainerParametersPanel";
			panelInnerContent.ID = this.ID + "Container";

			// The drop shadow is applied only when the toolbar shadow option is on and the theme
			// is not Office2013.
			if (options.ToolbarShadowVisible && (options.Theme != StiTheme.Office2013))
			{
                panelInnerContent.Style.Add("-moz-box-shadow", "0px 0px 4px rgba(0,0,0,0.5)");
				panelInnerContent.Style.Add("-webkit-box-shadow", "0px 0px 5px rgba(0,0,0,0.6)");
				panelInnerContent.Style.Add("box-shadow", "0 0 5px rgba(0,0,0,0.6)");
			}

			return panelInnerContent;
		}

		/// <summary>
		/// Three cells in one row: Submit, a 10px spacer, then Reset, with the table aligned right
		/// and given vertical margins.
		/// </summary>
		private Table MainButtons()
		{
			Table tableMainButtons = new Table();
            tableMainButtons.CellPadding = 0;
            tableMainButtons.CellSpacing = 0;
			tableMainButtons.BorderWidth = 0;
			tableMainButtons.Attributes.Add("align", "right");
            tableMainButtons.Style.Add("margin", "5px 0 10px 0");
			tableMainButtons.ID = this.ID + "MainButtons";
			TableRow rowMainButtons = new TableRow();
			tableMainButtons.Rows.Add(rowMainButtons);

			TableCell cellSubmit = new TableCell();
			cellSubmit.Style.Add("padding", "0px");
			TableCell cellMiddle = new TableCell();
			cellMiddle.Style.Add("padding", "0px");
			cellMiddle.Style.Add("width", "10px");
			TableCell cellReset = new TableCell();
			cellReset.Style.Add("padding", "0px");

			rowMainButtons.Cells.Add(cellSubmit);
			rowMainButtons.Cells.Add(cellMiddle);
			rowMainButtons.Cells.Add(cellReset);

			cellSubmit.Controls.Add(new StiButton(options, "Submit", StiLocalization.Get("Buttons", "Submit")));
			cellReset.Controls.Add(new StiButton(options, "Reset", StiLocalization.Get("Gui", "cust_pm_reset")));

			return tableMainButtons;
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this.CssClass = "stiParametersPanel";
			// Set before InnerContent and MainButtons run, since they derive "…Container" and
			// "…MainButtons" from this ID.
			this.ID = options.ViewerID + "ParametersPanel";
			// Starts hidden, so nothing is visible until the display style changes.
			this.Style.Add("display", "none");

			this.Font.Name = options.ToolbarFontFamily;
			// The configured toolbar font color is passed through StiMvcHelper.GetHtmlColor so
			// that it can be written as a CSS color.
			this.Style[HtmlTextWriterStyle.Color] = StiMvcHelper.GetHtmlColor(options.ToolbarFontColor);

			// These attributes carry localized words for the client-side script, which builds the
			// parameter editors in the browser.
			this.Attributes.Add("Word_RemoveAll", StiLocalization.Get("Buttons", "RemoveAll"));
			this.Attributes.Add("Word_NewItem", StiLocalization.Get("FormDictionaryDesigner", "NewItem"));
			this.Attributes.Add("Word_Close", StiLocalization.Get("Buttons", "Close"));

			Panel panelContent = new Panel();
			this.Controls.Add(panelContent);
			// With the shadow on, padding on the sides and bottom leaves room for the shadow;
			// without it, the padding is only 5px at the top.
			panelContent.Style.Add("padding", options.ToolbarShadowVisible ? "0 5px 5px 5px" : "5px 0 0 0");

			#region InnerContent
			panelContent.Controls.Add(InnerContent());
			#endregion

			#region MainButtons
			// The button table is added to the panel itself, after the padded content panel, not
			// inside it.
			this.Controls.Add(MainButtons());
			#endregion

			#region executeScript
			StiJavascript javaScript = new StiJavascript();
            javaScript.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'ParametersPanel')";
			this.Controls.Add(javaScript);
			#endregion
		}

		public StiParametersPanel(StiMvcMobileViewerOptions options)
		{
			this.options = options;
			CreateChildControls();
		}
	}
}
