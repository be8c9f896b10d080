/*
 * Builds a drop-down panel for editing a report's column settings in the mobile designer. The
 * panel has a header, three labelled text inputs named Columns, ColumnWidth and ColumnGaps, a
 * RightToLeft check box, and Submit and Cancel buttons. The constructor only stores the designer.
 * ASP.NET builds the control tree by calling CreateChildControls, which hands off to
 * CreateControls. Render then wraps the cell's markup in a hidden div whose id, MenuColumnsButton,
 * is the same string the header passes to the client touch handler, so the two must change
 * together. No values are read or written here; inputs and buttons are only created and named.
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
	/// The whole menu lives in one table cell. Because it is a TableCell, its own markup is a td,
	/// so Render has to write the enclosing table and tr around it.
	/// </summary>
	internal sealed class StiColumnsMenu : TableCell
	{
		#region Properties
		/// <summary>
		/// Handed to every child control in CreateControls. Assigning Designer after
		/// CreateChildControls has run does not rebuild those children.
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
		/// Assembles the menu as nested tables: a header row, a content row holding a three-row
		/// label/input grid, a second content row with the check box, and a footer row with two
		/// equal-width buttons. It then attaches client mouse and touch handlers to this cell. The
		/// order of the Add calls is the render order.
		/// </summary>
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
			tcTitle.Text = StiLocalization.Get("PropertyMain", "Columns");
			tcTitle.CssClass = "StiMenuHeader";
			// The header starts a client touch sequence with MenuColumnsButton, the id Render
			// writes on the outer div. string.Format with no placeholders and no arguments returns
			// the text unchanged.
			tcTitle.Attributes.Add("ontouchstart", string.Format("StiTouchStartHeaderMenu('MenuColumnsButton', event)"));
			tcTitle.Attributes.Add("ontouchmove", string.Format("StiTouchMoveHeaderMenu()"));
			tcTitle.Attributes.Add("ontouchend", string.Format("StiTouchEndHeaderMenu()"));

			// This is added straight to the table's Controls, so the Space control renders between
			// the header row and the next row added. Moving this line moves where it appears.
			mainTable.Controls.Add(new Space());

			
			var trContent = new TableRow();
			mainTable.Rows.Add(trContent);
			var tcContent = new TableCell();
			trContent.Cells.Add(tcContent);

			#region Content
			var contentTable = new Table();
			contentTable.CellPadding = 0;
			contentTable.CellSpacing = 0;

			var trContentColumns = new TableRow();
			contentTable.Rows.Add(trContentColumns);
			var tcContentColumns = new TableCell();
			// The label cell goes in through the row's Controls and the input cell through Cells.
			// Both append to the same row, so the label renders first.
			trContentColumns.Controls.Add(tcContentColumns);
			tcContentColumns.Text = StiLocalization.Get("PropertyMain", "Columns") + ":";
			tcContentColumns.CssClass = "StiMenuCellText";

			var textBoxColumns = new StiTextBox(designer, "Columns", 60);
			var tcContentColumns2 = new TableCell();
			tcContentColumns2.CssClass = "StiMenuCellControl";
			trContentColumns.Cells.Add(tcContentColumns2);
			tcContentColumns2.Controls.Add(textBoxColumns);


			var trContentColumnWidth = new TableRow();
			contentTable.Rows.Add(trContentColumnWidth);
			var tcContentColumnWidth = new TableCell();
			trContentColumnWidth.Controls.Add(tcContentColumnWidth);
			tcContentColumnWidth.Text = StiLocalization.Get("PropertyMain", "ColumnWidth") + ":";
			tcContentColumnWidth.CssClass = "StiMenuCellText";

			var textBoxColumnWidth = new StiTextBox(designer, "ColumnWidth", 60);
			var tcContentColumnWidth2 = new TableCell();
			tcContentColumnWidth2.CssClass = "StiMenuCellControl";
			trContentColumnWidth.Cells.Add(tcContentColumnWidth2);
			tcContentColumnWidth2.Controls.Add(textBoxColumnWidth);


			var trContentColumnGaps = new TableRow();
			contentTable.Rows.Add(trContentColumnGaps);
			var tcContentColumnGaps = new TableCell();
			trContentColumnGaps.Controls.Add(tcContentColumnGaps);
			tcContentColumnGaps.Text = StiLocalization.Get("PropertyMain", "ColumnGaps") + ":";
			tcContentColumnGaps.CssClass = "StiMenuCellText";

			var textBoxColumnGaps = new StiTextBox(designer, "ColumnGaps", 60);
			var tcContentColumnGaps2 = new TableCell();
			tcContentColumnGaps2.CssClass = "StiMenuCellControl";
			trContentColumnGaps.Cells.Add(tcContentColumnGaps2);
			tcContentColumnGaps2.Controls.Add(textBoxColumnGaps);

			tcContent.Controls.Add(contentTable);


			// A separate row and table keep the check box and its localized label side by side in
			// two cells, below the three-row input grid.
			var trContent2 = new TableRow();
			mainTable.Rows.Add(trContent2);
			var tcContent2 = new TableCell();
			trContent2.Cells.Add(tcContent2);

			var contentTable2 = new Table();
			var trContentProperties = new TableRow();
			contentTable2.Rows.Add(trContentProperties);
			contentTable2.CellPadding = 0;
			contentTable2.CellSpacing = 0;
			
			var checkBoxRightToLeft = new StiCheck(designer, "RightToLeft", false);
			var tcContentProperties = new TableCell();
			tcContentProperties.CssClass = "StiMenuCellCheckBox";
			tcContentProperties.Controls.Add(checkBoxRightToLeft);
			trContentProperties.Cells.Add(tcContentProperties);

			var tcContentProperties2 = new TableCell();
			tcContentProperties2.Text = StiLocalization.Get("PropertyMain", "RightToLeft");
			tcContentProperties2.CssClass = "StiMenuCellText";
			trContentProperties.Cells.Add(tcContentProperties2);
			
			tcContent2.Controls.Add(contentTable2);

			#endregion
			
			// By insertion order, this second Space falls after both content rows and before the
			// footer row.
			mainTable.Controls.Add(new Space());

			
			var trFooter = new TableRow();
			mainTable.Rows.Add(trFooter);
			var tcFooter = new TableCell();
			trFooter.Cells.Add(tcFooter);
			// In this menu the footer class goes on the row, not on the cell.
			trFooter.CssClass = "StiMenuFooter";

			#region Footer
			var footerTable = new Table();
			var trFooterButtons = new TableRow();
			footerTable.Style.Add("width", "100%");
			footerTable.Rows.Add(trFooterButtons);
			footerTable.CellPadding = 0;
			footerTable.CellSpacing = 0;

			var tcFooterButton1 = new TableCell();
			trFooterButtons.Cells.Add(tcFooterButton1);

			// Submit and Cancel each sit in a 50% cell with 2px padding on the side facing the
			// other, which leaves 4px between them. Only Cancel's cell carries the separator
			// class.
			var submitButton = new StiButton(designer, "ColumnsApplyButton", "", StiLocalization.Get("Buttons", "Submit"), StiButton.ButtonTypes.Default);
			tcFooterButton1.Controls.Add(submitButton);
			tcFooterButton1.Style.Add("width", "50%");
			tcFooterButton1.Style.Add("padding", "0 2px 0 0");
			
			var tcFooterButton2 = new TableCell();
			trFooterButtons.Cells.Add(tcFooterButton2);

			// Any '&' characters are removed from the localized Cancel text before it becomes the
			// label. The Submit text is used as returned.
			var cancelButton = new StiButton(designer, "ColumnsCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), StiButton.ButtonTypes.Default);
			tcFooterButton2.Controls.Add(cancelButton);
			tcFooterButton2.CssClass = "StiButtonsSeparator";
			tcFooterButton2.Style.Add("width", "50%");
			tcFooterButton2.Style.Add("padding", "0 0 0 2px");

			tcFooter.Controls.Add(footerTable);
			#endregion

			#endregion
			
			this.Controls.Add(mainTable);

			// These handlers sit on the whole menu cell, not just the header. They pass the cell
			// element and the event to client functions that the page must define under exactly
			// these names.
			this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
			this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
			this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
		}

		/// <summary>
		/// ASP.NET reaches this through EnsureChildControls, which runs it once per control
		/// instance. CreateControls runs after the base call.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			CreateControls();
		}

		/// <summary>
		/// Writes a div with display: none, then a StiMenu table with an open tr, and renders this
		/// cell's td inside it. It then closes the tags and appends an empty StiMenuHeaderTriangle
		/// div after the table.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"MenuColumnsButton\" class=\"StiMenuParent\" style=\"display: none;\">");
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
		/// Stores the designer only; no children exist until CreateChildControls runs.
		/// </summary>
		public StiColumnsMenu(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
		#endregion
	}
}
