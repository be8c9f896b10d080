/*
 * Builds the hidden drop-down panel for editing page margins. It has a header, four labelled text
 * inputs named MarginLeft, MarginTop, MarginRight and MarginBottom, and Submit and Cancel buttons
 * with the ids MarginsApplyButton and MarginsCancelButton. Construction stores the designer, and
 * CreateChildControls builds the tree through CreateControls. Render wraps the result in a div
 * with the id MenuMarginsButton, which is also the string the header hands to
 * StiTouchStartHeaderMenu. The layout matches the columns menu except that there is no check-box
 * row.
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
	/// Renders as a td; Render supplies the enclosing table and tr.
	/// </summary>
	internal sealed class StiMarginsMenu : TableCell
	{
		#region Properties
		/// <summary>
		/// Read when the child controls are created, so assigning Designer later does not reach
		/// controls that already exist.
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
		/// Adds the header, a Space, the content row, a Space and the footer in that order, since
		/// each Add fixes render position. It then hooks mouse and touch handlers onto this cell.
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
			tcTitle.Text = StiLocalization.Get("PropertyMain", "Margins");
			tcTitle.CssClass = "StiMenuHeader";
			// 'MenuMarginsButton' has to stay equal to the div id written in Render.
			tcTitle.Attributes.Add("ontouchstart", string.Format("StiTouchStartHeaderMenu('MenuMarginsButton', event)"));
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

			// Each of the four rows pairs a localized label ending in a colon with a text input.
			// The label keys are Left, Top, Right and Bottom, while the input names carry a Margin
			// prefix, so a label key and its input name differ.
			var trContentLeft = new TableRow();
			contentTable.Rows.Add(trContentLeft);
			var tcContentLeft = new TableCell();
			trContentLeft.Controls.Add(tcContentLeft);
			tcContentLeft.Text = StiLocalization.Get("PropertyMain", "Left") + ":";
			tcContentLeft.CssClass = "StiMenuCellText";

			var textBoxLeft = new StiTextBox(designer, "MarginLeft", 90);
			var tcContentLeft2 = new TableCell();
			tcContentLeft2.CssClass = "StiMenuCellControl";
			trContentLeft.Cells.Add(tcContentLeft2);
			tcContentLeft2.Controls.Add(textBoxLeft);


			var trContentTop = new TableRow();
			contentTable.Rows.Add(trContentTop);
			var tcContentTop = new TableCell();
			trContentTop.Controls.Add(tcContentTop);
			tcContentTop.Text = StiLocalization.Get("PropertyMain", "Top") + ":";
			tcContentTop.CssClass = "StiMenuCellText";

			var textBoxTop = new StiTextBox(designer, "MarginTop", 90);
			var tcContentTop2 = new TableCell();
			tcContentTop2.CssClass = "StiMenuCellControl";
			trContentTop.Cells.Add(tcContentTop2);
			tcContentTop2.Controls.Add(textBoxTop);


			var trContentRight = new TableRow();
			contentTable.Rows.Add(trContentRight);
			var tcContentRight = new TableCell();
			trContentRight.Controls.Add(tcContentRight);
			tcContentRight.Text = StiLocalization.Get("PropertyMain", "Right") + ":";
			tcContentRight.CssClass = "StiMenuCellText";

			var textBoxRight = new StiTextBox(designer, "MarginRight", 90);
			var tcContentRight2 = new TableCell();
			tcContentRight2.CssClass = "StiMenuCellControl";
			trContentRight.Cells.Add(tcContentRight2);
			tcContentRight2.Controls.Add(textBoxRight);


			var trContentBottom = new TableRow();
			contentTable.Rows.Add(trContentBottom);
			var tcContentBottom = new TableCell();
			trContentBottom.Controls.Add(tcContentBottom);
			tcContentBottom.Text = StiLocalization.Get("PropertyMain", "Bottom") + ":";
			tcContentBottom.CssClass = "StiMenuCellText";

			var textBoxBottom = new StiTextBox(designer, "MarginBottom", 90);
			var tcContentBottom2 = new TableCell();
			tcContentBottom2.CssClass = "StiMenuCellControl";
			trContentBottom.Cells.Add(tcContentBottom2);
			tcContentBottom2.Controls.Add(textBoxBottom);

			#endregion

			// The content table is attached only once all four rows are in it, in the order Left,
			// Top, Right, Bottom.
			tcContent.Controls.Add(contentTable);
			
			mainTable.Controls.Add(new Space());

			
			var trFooter = new TableRow();
			mainTable.Rows.Add(trFooter);
			var tcFooter = new TableCell();
			trFooter.Cells.Add(tcFooter);
			// As in the columns menu, the footer class is set on the row.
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

			// The two buttons split the footer into halves, each with 2px padding toward the
			// other.
			var submitButton = new StiButton(designer, "MarginsApplyButton", "", StiLocalization.Get("Buttons", "Submit"), StiButton.ButtonTypes.Default);
			tcFooterButton1.Controls.Add(submitButton);
			tcFooterButton1.Style.Add("width", "50%");
			tcFooterButton1.Style.Add("padding", "0 2px 0 0");
			
			var tcFooterButton2 = new TableCell();
			trFooterButtons.Cells.Add(tcFooterButton2);

			// Removes '&' characters from the localized Cancel text before it is used as the
			// label.
			var cancelButton = new StiButton(designer, "MarginsCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), StiButton.ButtonTypes.Default);
			tcFooterButton2.Controls.Add(cancelButton);
			tcFooterButton2.CssClass = "StiButtonsSeparator";
			tcFooterButton2.Style.Add("width", "50%");
			tcFooterButton2.Style.Add("padding", "0 0 0 2px");

			tcFooter.Controls.Add(footerTable);
			#endregion

			#endregion
			
			this.Controls.Add(mainTable);

			// Mouse-down, touch-start and touch-move anywhere on the menu go to the named client
			// functions, each given the cell element and the event.
			this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
			this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
			this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
		}

		/// <summary>
		/// Run by ASP.NET before rendering; CreateControls comes after the base call.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			CreateControls();
		}

		/// <summary>
		/// The outer div starts with display: none. The cell's td is written inside a StiMenu table
		/// row, followed by an empty StiMenuHeaderTriangle div.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"MenuMarginsButton\" class=\"StiMenuParent\" style=\"display: none;\">");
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
		/// Keeps the designer reference; building is deferred to CreateChildControls.
		/// </summary>
		public StiMarginsMenu(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
		#endregion
	}
}
