/*
 * Builds the hidden drop-down panel for page setup. It has a header, a paper-size drop-down filled
 * from the System.Drawing.Printing.PaperKind enum, page width and height text inputs, a
 * Portrait/Landscape drop-down, and Submit and Cancel buttons. GetPaperSizeItems turns the enum
 * into the three-column string table that the paper-size list takes. As in the other menus, the
 * constructor stores the designer and CreateChildControls builds the tree. Render wraps the tree
 * in a div whose id, MenuPageSizeButton, matches the string the header passes to the touch
 * handler.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MobileDesign
{
	/// <summary>
	/// Renders as a td inside the table and tr that Render writes around it.
	/// </summary>
	internal sealed class StiPageSizeMenu : TableCell
	{
		#region Properties
		/// <summary>
		/// Passed to the drop-downs, text inputs and buttons as they are built. Changing it
		/// afterwards does not rebuild them.
		/// </summary>
		private StiMobileDesigner designer;
		public StiMobileDesigner Designer
		{
			get
			{
				return designer;
			}
			set
			{
				designer = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns one row per named PaperKind value as {name, numeric value, empty string}, in
		/// ascending numeric order. Casting an int to the enum and calling ToString gives the
		/// member name when one is defined and the digits otherwise, so the comparison with
		/// index.ToString() keeps only named values. For example, index 0 yields {"Custom", "0",
		/// ""}. The array is sized by Enum.GetValues, and any rows the loop does not fill stay
		/// null.
		/// </summary>
		private string[,] GetPaperSizeItems()
		{
			int length = Enum.GetValues(typeof(System.Drawing.Printing.PaperKind)).Length;
			int itemIndex = 0;
			string[,] items = new string[length, 3];
			string paperKind = string.Empty;

			// Only indices 0 through 118 are tried, so a named value outside that range would not
			// be listed.
			for (int index = 0; index < 119; index++)
			{
				paperKind = ((System.Drawing.Printing.PaperKind)index).ToString();
				if (paperKind != index.ToString())
				{
					items[itemIndex, 0] = paperKind;
					items[itemIndex, 1] = index.ToString();
					// The third column is left empty, the same shape the orientation rows use.
					items[itemIndex, 2] = string.Empty;
					itemIndex++;
				}
			}
			
			return items;
		}

		private void CreateControls()
		{
			#region Create Layout
			var mainTable = new Table();
			mainTable.CellPadding = 0;
			mainTable.CellSpacing = 0;
			mainTable.Style.Add("font-size", "12pt");
			mainTable.Style.Add("font-family", "Arial");

			
			var trTitle = new TableRow();
			mainTable.Rows.Add(trTitle);
			var tcTitle = new TableCell();
			trTitle.Cells.Add(tcTitle);
			// The title comes from the PropertyCategory table, while the field labels below use
			// PropertyMain.
			tcTitle.Text = StiLocalization.Get("PropertyCategory", "PageCategory");
			tcTitle.CssClass = "StiMenuHeader";
			// 'MenuPageSizeButton' must match the div id written in Render.
			tcTitle.Attributes.Add("ontouchstart", string.Format("StiTouchStartHeaderMenu('MenuPageSizeButton', event)"));
			tcTitle.Attributes.Add("ontouchmove", string.Format("StiTouchMoveHeaderMenu()"));
			tcTitle.Attributes.Add("ontouchend", string.Format("StiTouchEndHeaderMenu()"));

			mainTable.Controls.Add(new Space());

			
			var trContent = new TableRow();
			mainTable.Rows.Add(trContent);
			var tcContent = new TableCell();
			trContent.Cells.Add(tcContent);

			#region Content
			var contentTable = new Table();
			contentTable.CellPadding = 0;
			contentTable.CellSpacing = 0;

			var trContentPaperSize = new TableRow();
			contentTable.Rows.Add(trContentPaperSize);
			var tcContentPaperSize = new TableCell();
			trContentPaperSize.Cells.Add(tcContentPaperSize);
			tcContentPaperSize.Text = StiLocalization.Get("PropertyMain", "PaperSize") + ":";
			tcContentPaperSize.CssClass = "StiMenuCellText";

			var tcContentPaperSize2 = new TableCell();
			tcContentPaperSize2.CssClass = "StiMenuCellControl";
			tcContentPaperSize2.Style.Add("width", "250px");
			trContentPaperSize.Cells.Add(tcContentPaperSize2);
			// The paper list is recomputed from the enum each time CreateControls runs.
			string[,] itemsPaperSize = GetPaperSizeItems();
			// The "0" argument equals the value column of the Custom row produced for index 0. The
			// orientation list's "Portrait" argument likewise equals its first row's value.
			var comboBoxPaperSize = new StiDropDownList(designer, "PaperSize", 230, 7, "0", itemsPaperSize, true, StiDropDownList.DropDownListType.ZDropDownListGray);
			tcContentPaperSize2.Controls.Add(comboBoxPaperSize);
			
			var trContentWidth = new TableRow();
			contentTable.Rows.Add(trContentWidth);
			var tcContentWidth = new TableCell();
			trContentWidth.Controls.Add(tcContentWidth);
			tcContentWidth.Text = StiLocalization.Get("PropertyMain", "PageWidth") + ":";
			tcContentWidth.CssClass = "StiMenuCellText";

			StiTextBox textBoxWidth = new StiTextBox(designer, "PageWidth", 100);
			var tcContentWidth2 = new TableCell();
			tcContentWidth2.CssClass = "StiMenuCellControl";
			trContentWidth.Cells.Add(tcContentWidth2);
			tcContentWidth2.Controls.Add(textBoxWidth);


			var trContentHeight = new TableRow();
			contentTable.Rows.Add(trContentHeight);
			var tcContentHeight = new TableCell();
			trContentHeight.Controls.Add(tcContentHeight);
			tcContentHeight.Text = StiLocalization.Get("PropertyMain", "PageHeight") + ":";
			tcContentHeight.CssClass = "StiMenuCellText";

			StiTextBox textBoxHeight = new StiTextBox(designer, "PageHeight", 100);
			var tcContentHeight2 = new TableCell();
			tcContentHeight2.CssClass = "StiMenuCellControl";
			trContentHeight.Cells.Add(tcContentHeight2);
			tcContentHeight2.Controls.Add(textBoxHeight);


			var trContentOrientation = new TableRow();
			contentTable.Rows.Add(trContentOrientation);
			var tcContentOrientation = new TableCell();
			trContentOrientation.Cells.Add(tcContentOrientation);
			tcContentOrientation.Text = StiLocalization.Get("PropertyMain", "Orientation") + ":";
			tcContentOrientation.CssClass = "StiMenuCellText";
			
			var tcContentOrientation2 = new TableCell();
			tcContentOrientation2.CssClass = "StiMenuCellControl";
			tcContentOrientation2.Style.Add("width", "190px");
			trContentOrientation.Cells.Add(tcContentOrientation2);
			// Column 0 holds localized text and column 1 a fixed string, Portrait or Landscape, so
			// the value column does not vary with the UI language.
			string[,] itemsOrientation = new string[,] {
				{StiLocalization.Get("FormPageSetup", "PageOrientationPortrait"), "Portrait", ""}, 
				{StiLocalization.Get("FormPageSetup", "PageOrientationLandscape"), "Landscape", ""}};
			// This uses DropDownListType.ZDropDownList, whereas the paper-size list uses
			// ZDropDownListGray.
			var comboBoxOrientation = new StiDropDownList(designer, "Orientation", 170, 2, "Portrait", itemsOrientation, true, StiDropDownList.DropDownListType.ZDropDownList);
			tcContentOrientation2.Controls.Add(comboBoxOrientation);

			#endregion

			tcContent.Controls.Add(contentTable);
			
			mainTable.Controls.Add(new Space());

			
			var trFooter = new TableRow();
			mainTable.Rows.Add(trFooter);
			var tcFooter = new TableCell();
			trFooter.Cells.Add(tcFooter);
			// Here the footer class is set on the cell, whereas the columns and margins menus set
			// it on the row.
			tcFooter.CssClass = "StiMenuFooter";

			#region Footer
			var footerTable = new Table();
			var trFooterButtons = new TableRow();
			footerTable.Style.Add("width", "100%");
			footerTable.Rows.Add(trFooterButtons);
			footerTable.CellPadding = 0;
			footerTable.CellSpacing = 0;

			var tcFooterButton1 = new TableCell();
			trFooterButtons.Cells.Add(tcFooterButton1);

			// Button ids PageSizeApplyButton and PageSizeCancelButton follow the same naming
			// pattern as the other menus; each sits in a 50% cell.
			var submitButton = new StiButton(designer, "PageSizeApplyButton", "", StiLocalization.Get("Buttons", "Submit"), StiButton.ButtonTypes.Default);
			tcFooterButton1.Controls.Add(submitButton);
			tcFooterButton1.Style.Add("width", "50%");
			tcFooterButton1.Style.Add("padding", "0 2px 0 0");
			
			var tcFooterButton2 = new TableCell();
			trFooterButtons.Cells.Add(tcFooterButton2);

			// '&' characters are stripped from the localized Cancel text.
			var cancelButton = new StiButton(designer, "PageSizeCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), StiButton.ButtonTypes.Default);
			tcFooterButton2.Controls.Add(cancelButton);
			tcFooterButton2.CssClass = "StiButtonsSeparator";
			tcFooterButton2.Style.Add("width", "50%");
			tcFooterButton2.Style.Add("padding", "0 0 0 2px");

			tcFooter.Controls.Add(footerTable);
			#endregion

			#endregion
			
			this.Controls.Add(mainTable);

			// The whole menu cell forwards mouse-down, touch-start and touch-move to client
			// functions, passing the element and the event.
			this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
			this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
			this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
		}

		/// <summary>
		/// Invoked by ASP.NET before rendering; the base call runs first, then the menu is built.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			CreateControls();
		}

		/// <summary>
		/// Writes the hidden StiMenuParent div and a StiMenu table row, renders the cell inside,
		/// then adds the StiMenuHeaderTriangle div before closing the outer div.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"MenuPageSizeButton\" class=\"StiMenuParent\" style=\"display: none;\">");
			writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
			writer.Write("<tr>");
			base.Render(writer);
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
			writer.Write("</div>");	
		}
		#endregion

		#region Ctor
		/// <summary>
		/// Only the designer reference is saved here.
		/// </summary>
		public StiPageSizeMenu(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
		#endregion
	}
}
