/*
 * Server-side ASP.NET WebForms controls for a mobile report designer: drop-down variants, a
 * checkbox, alignment button strips, spacer rows and two popup editor menus. The drop-down classes
 * only pass a fixed list kind ("Empty", "Fonts" or "Colors") and a read-only flag to
 * StiDropDownList. StiCheck and the alignment panels write their whole markup as literal HTML,
 * with element ids built from the designer's ClientID or a property name; the same ids reach
 * client-side handlers such as StiMouseDownHorAlignButton. The two menus build a child control
 * tree in CreateChildControls. Their Render then wraps that output in a hidden div whose id
 * ("Menu…Button") must match the id the header cell's touch handler passes to script. Most
 * controls keep a StiMobileDesigner for image URLs, client ids and child buttons.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{

	#region StiEmptyDropDownList
	/// <summary>
	/// Drop-down with the "Empty" list kind; unlike the font and color variants, the caller chooses
	/// whether it is read-only.
	/// </summary>
	internal class StiEmptyDropDownList : StiDropDownList
    {
        #region Methods
        /// <summary>
        /// Convenience overload that forwards with a zIndex of 0.
        /// </summary>
        public StiEmptyDropDownList(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, bool readOnly)
            : this(designer, id, width, countVisibleItems, defaultKey, readOnly, 0)
        {
        }

        public StiEmptyDropDownList(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, bool readOnly, int zIndex)
            : base(designer, id, width, countVisibleItems, defaultKey, "Empty", readOnly, zIndex)
        {
        }
        #endregion
    }
	#endregion

	#region StiFontDialog
	/// <summary>
	/// Drop-down with the "Fonts" list kind, always created read-only (true is passed to the base).
	/// </summary>
	internal class StiFontDialog : StiDropDownList
    {
        #region Methods
        public StiFontDialog(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, int zIndex)
            : base(designer, id, width, countVisibleItems, defaultKey, "Fonts", true, zIndex)
        {
        }
        #endregion
    }
	#endregion

	#region StiCheck
	/// <summary>
	/// Although it derives from Table, it renders only a single div: Render never calls
	/// base.Render, so no table markup or child controls are written.
	/// </summary>
	internal class StiCheck : Table
	{
		#region Fields
		/// <summary>
		/// Picks the div's CSS class at render time: true gives "IsChecked", false gives
		/// "NoChecked". The shown code sets it only in the constructor.
		/// </summary>
		private bool isChecked;
		private StiMobileDesigner designer;
		#endregion

		#region Properties
		public StiMobileDesigner Designer
		{
			set
			{
				designer = value;
			}
			get
			{
				return designer;
			}
		}
		#endregion

        #region Methods
		protected override void Render(HtmlTextWriter writer)
		{
			// The client handlers receive the div element itself, so the initial checked state
			// travels only through the class name.
			writer.Write(String.Format("<div id=\"{0}\" class=\"{1}\" ontouchstart=\"StiTouchStartCheckBox(this)\" onmousedown=\"StiMouseDownCheckBox(this)\"" +
				"style=\"width: 40px; height: 40px;\" ></div>", 
				this.id,
				this.isChecked ? "IsChecked" : "NoChecked"));
		}

        /// <summary>
        /// Holds the full client id (designer prefix plus the caller's id); the constructor
        /// replaces the empty initial value.
        /// </summary>
        private string id = string.Empty;
        #endregion

        /// <summary>
        /// designer must be non-null because its ClientID is read here; e.g. ClientID "Designer1"
        /// and id "Bold" give the element id "Designer1_Bold".
        /// </summary>
        public StiCheck(StiMobileDesigner designer, string id, bool isChecked)        
		{
			this.designer = designer;
			this.id = designer.ClientID + "_" + id;
			this.isChecked = isChecked;
		}
	}
	#endregion

	#region StiColorDialog
	/// <summary>
	/// Drop-down with the "Colors" list kind, created editable (false is passed as readOnly).
	/// </summary>
	internal class StiColorDialog : StiDropDownList
	{
        #region Methods
        public StiColorDialog(StiMobileDesigner designer, string id, int width, int countVisibleItems, string defaultKey, int zIndex)
            : base(designer, id, width, countVisibleItems, defaultKey, "Colors", false, zIndex)
        {
        }
        #endregion
	}
	#endregion
	
	#region StiTextMenu
	/// <summary>
	/// Popup editor for one string-valued property, chosen by propertyName. The header text, the
	/// extra Text-only buttons, the text area id, the footer buttons and the outer div id all
	/// derive from that name.
	/// </summary>
	internal sealed class StiTextMenu : TableCell
	{
		#region Fields
		private StiMobileDesigner designer;
		#endregion
        
        #region Properties
		public StiMobileDesigner Designer
		{
			set
			{
				designer = value;
			}
			get
			{
				return designer;
			}
		}
		#endregion

        #region Methods
		/// <summary>
		/// Wraps one icon-only StiButton (empty caption) in a one-cell table with the inner-menu
		/// style, so each button gets its own framed box.
		/// </summary>
		private Table CreateButton(string buttonName, string imageName, string toolTip)
		{
			Table table = new Table();
			table.CellPadding = 0;
			table.CellSpacing = 0;
			table.CssClass = "StiButtonsInnerMenu";
			table.Style.Add("border-collapse", "separate");

			TableRow tableRow = new TableRow();
			table.Rows.Add(tableRow);
			
			TableCell tabCell = new TableCell();
			tableRow.Cells.Add(tabCell);

			StiButton iconButon = new StiButton(designer, buttonName, imageName, "", toolTip);
			tabCell.Controls.Add(iconButon);
						
			return table;
		}

		private void CreateControls()
		{
			Table mainTable = new Table();
			mainTable.CellPadding = 0;
			mainTable.CellSpacing = 0;
			mainTable.Style.Add("font-size", "12pt");
			mainTable.Style.Add("font-family", "Arial");

			// Only the four listed property names get a localized header; any other name leaves
			// the header cell empty but still builds the rest of the menu.
			string header = string.Empty;
			switch (propertyName)
			{
				case "Text":
					header = StiLocalization.Get("PropertyMain", "Text");
					break;

				case "Code":
					header = StiLocalization.Get("PropertyMain", "Code");
					break;

				case "Checked":
					header = StiLocalization.Get("PropertyMain", "Checked");
					break;

				case "WaterMarkText":
					header = StiLocalization.Get("Toolbars", "ToolbarWatermarkText");
					break;
			}


			TableRow tabRow = new TableRow();
			mainTable.Rows.Add(tabRow);

			TableCell tabCell = new TableCell();
			tabRow.Cells.Add(tabCell);

			tabCell.Text = header;
			tabCell.CssClass = "StiMenuHeader";
			// The id passed to script, e.g. "MenuTextButton" for "Text", is the same one Render
			// gives the outer div, so header touch handling can find its menu.
			tabCell.Attributes.Add("ontouchstart", string.Format("StiTouchStartHeaderMenu('Menu{0}Button', event)", propertyName));
			tabCell.Attributes.Add("ontouchmove", string.Format("StiTouchMoveHeaderMenu()", propertyName));
			tabCell.Attributes.Add("ontouchend", string.Format("StiTouchEndHeaderMenu()", propertyName));

			#region Txet
			TableRow tabRow1 = new TableRow();
			mainTable.Rows.Add(tabRow1);			
			
            TableCell tabCell1 = new TableCell();
			tabRow1.Cells.Add(tabCell1);

			Table buttonsTable = new Table();
			buttonsTable.CellPadding = 0;
			buttonsTable.CellSpacing = 0;

			// Only the Text property gets the row with the data-column edit button, the clear
			// button and a horizontal separator above the text area.
			if (propertyName == "Text")
			{
				#region Buttons
				TableRow rowButton = new TableRow();
				buttonsTable.Rows.Add(rowButton);

				TableCell tabCellButton = new TableCell();
				rowButton.Controls.Add(tabCellButton);

				Table btnTable = new Table();
				TableRow btnRow = new TableRow();
				btnTable.Rows.Add(btnRow);

				btnTable.CellPadding = 0;
				btnTable.CellSpacing = 0;

				TableCell btnColSpace1 = new TableCell();
				TableCell btnCol1 = new TableCell();
				TableCell btnCol2 = new TableCell();
				
				btnRow.Controls.Add(btnColSpace1);
				btnRow.Controls.Add(btnCol1);
				btnColSpace1.Style.Add("padding", "7px");
				// Only the cell holding the edit button gets a fixed server ID; its sibling cell
				// holding the clear button does not.
				btnColSpace1.ID = "Cell_TextColumnEditButton";
				btnRow.Controls.Add(btnCol2);
				btnCol1.Style.Add("padding", "7px");

				btnColSpace1.Controls.Add(CreateButton("TextColumnEditButton", "Edit.png", StiLocalization.Get("PropertyMain", "DataColumn")));
				btnCol1.Controls.Add(CreateButton("TextClear", "Clear_Contents.png", StiLocalization.Get("MainMenu", "menuEditClearContents")));
				
				tabCellButton.Controls.Add(btnTable);
				
				Panel panel1 = new Panel();				
				panel1.CssClass = "StiMenuHorSeparator";
				tabCellButton.Controls.Add(panel1);

				#endregion
			}

			TableRow TableRow11 = new TableRow();
			buttonsTable.Rows.Add(TableRow11);

			TableCell tabCell11 = new TableCell();
			TableRow11.Controls.Add(tabCell11);
			tabCell11.Style.Add("padding", "7px 7px 0px 7px");

            // The text area's id comes from propertyName, so each property's menu has its own
            // editor element.
            StiTextArea text = new StiTextArea(designer, propertyName, 330, 260);
			tabCell11.Controls.Add(text);

            tabCell1.Controls.Add(buttonsTable);
			#endregion

            #region Footer

            // The spacer row goes in after the content row and before the footer row, so this call
            // order sets its position in the table.
            mainTable.Controls.Add(new Space());		

			TableRow TableRowFooter = new TableRow();
			mainTable.Rows.Add(TableRowFooter);
			TableCell TableCellFooter = new TableCell();
			TableRowFooter.Cells.Add(TableCellFooter);
			TableRowFooter.CssClass = "StiMenuFooter";

			Table FooterTable = new Table();
			TableRow FooterRow = new TableRow();
			FooterTable.Style.Add("width", "100%");
			FooterTable.Rows.Add(FooterRow);
			FooterTable.CellPadding = 0;
			FooterTable.CellSpacing = 0;
			// The watermark text menu gets a single full-width Close button; every other property
			// gets Submit and Cancel buttons splitting the row 50/50. Button ids append a suffix
			// to propertyName, e.g. "TextApplyButton" and "TextCancelButton".
			if (propertyName == "WaterMarkText")
			{
				TableCell footerCell1 = new TableCell();
				FooterRow.Cells.Add(footerCell1);

				StiButton applyButton = new StiButton(designer,
					propertyName + "CloseButton", "",
					StiLocalization.Get("Buttons", "Close"),
					0);

				footerCell1.Style.Add("width", "100%");
				footerCell1.Controls.Add(applyButton);
			}
			else
			{
				TableCell footerCell1 = new TableCell();
				FooterRow.Cells.Add(footerCell1);

				StiButton applyButton = new StiButton(designer,
					propertyName + "ApplyButton", "",
					StiLocalization.Get("Buttons", "Submit"),
					0);

				footerCell1.Controls.Add(applyButton);
				footerCell1.Style.Add("width", "50%");
				footerCell1.Style.Add("padding", "0 2px 0 0");

				TableCell footerCell2 = new TableCell();
				FooterRow.Cells.Add(footerCell2);

				StiButton cancelButton = new StiButton(designer,
					propertyName + "CancelButton", "",
					StiLocalization.Get("Buttons", "Cancel").Replace("&", ""),
					0);

				footerCell2.Controls.Add(cancelButton);
				footerCell2.CssClass = "StiButtonsSeparator";
				footerCell2.Style.Add("width", "50%");
				footerCell2.Style.Add("padding", "0 0 0 2px");
			}
			TableCellFooter.Controls.Add(FooterTable);
			#endregion

            this.Controls.Add(mainTable);

			// These mouse and touch handlers sit on the menu's own cell, so a press anywhere in
			// the menu reaches them, not only a press on the header.
			this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
			this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
			this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
		}

		/// <summary>
		/// ASP.NET calls this before rendering; the whole menu tree is built here rather than in
		/// the constructor.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			CreateControls();
        }

		protected override void Render(HtmlTextWriter writer)
		{
			// Uses the Write(format, arg) overload, so for "Code" the div id becomes
			// "MenuCodeButton". The div starts hidden, and base.Render writes this control as a
			// td, so the surrounding table and tr are written here to keep the markup well formed.
			writer.Write("<div id=\"Menu{0}Button\" class=\"StiMenuParent\" style=\"display: none;\">", propertyName);
			writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
			writer.Write("<tr>");
			base.Render(writer);
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
			writer.Write("</div>");
		}

        private string propertyName = string.Empty;
        #endregion

        public StiTextMenu(StiMobileDesigner designer, string propertyName)
		{
			this.designer = designer;
			this.propertyName = propertyName;
		}
	}
	#endregion
	
	#region StiAlignButtons
	/// <summary>
	/// Strip of three vertical-alignment buttons with ids propertyName + "Top", "Center" and
	/// "Bottom". Client handlers get the clicked table and propertyName, so one script function
	/// serves every property.
	/// </summary>
	internal sealed class VertAlignButtons : Panel
	{
		#region Fields
		private StiMobileDesigner designer;
		#endregion

		#region Properties
		public StiMobileDesigner Designer
		{
			set
			{
				designer = value;
			}
			get
			{
				return designer;
			}
		}
		#endregion

        #region Methods
        /// <summary>
        /// All markup is literal and base.Render is not called, so nothing added to Controls would
        /// appear; images come from designer.GetImageUrl, which needs a non-null designer.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<table cellpadding=\"0\" cellspacing=\"0\">");
			writer.Write("<tr>");
			writer.Write("<td class=\"AlignPanelCell\">");
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownVertAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartVertAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Top\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignTop.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("</td><td class=\"AlignPanelCell\">");
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownVertAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartVertAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Center\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignVertCenter.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("</td><td class=\"AlignPanelCell\">");
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownVertAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartVertAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Bottom\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignBottom.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("</td>");
			writer.Write("</tr>");
			writer.Write("</table>");
		}

		/// <summary>
		/// Adds nothing beyond the base behavior; the panel's content exists only in Render.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
		}

        private string propertyName = string.Empty;
        #endregion

        public VertAlignButtons(StiMobileDesigner designer, string propertyName)
		{
			this.designer = designer;
			this.propertyName = propertyName;
		}
	}

	/// <summary>
	/// Strip of horizontal-alignment buttons: Left, Center and Right, plus a fourth "Width" button
	/// whose visibility depends on countButtons.
	/// </summary>
	internal sealed class HorAlignButtons : Panel
	{
		#region Fields
		/// <summary>
		/// Only compared with 3 during rendering; it does not set how many buttons are written,
		/// since all four are always emitted.
		/// </summary>
		private int countButtons;
		private StiMobileDesigner designer;
		#endregion

		#region Properties
		public StiMobileDesigner Designer
		{
			set
			{
				designer = value;
			}
			get
			{
				return designer;
			}
		}
		#endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<table cellpadding=\"0\" cellspacing=\"0\">");
			writer.Write("<tr>");
			writer.Write("<td class=\"AlignPanelCell\">");
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownHorAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartHorAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Left\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignLeft.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("</td><td class=\"AlignPanelCell\">");
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownHorAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartHorAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Center\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignHorCenter.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("</td><td class=\"AlignPanelCell\">");
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownHorAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartHorAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Right\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignRight.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			// With countButtons 3 the Width cell gets style "display: none;" and stays in the
			// markup but hidden. Any other value gives the style ";", which leaves it visible.
			writer.Write(String.Format("</td><td class=\"AlignPanelCell\" style=\"{0};\">", this.countButtons == 3 ? "display: none" : ""));
            writer.Write("<table class=\"AlignButton\" onmousedown=\"StiMouseDownHorAlignButton(this, '" + propertyName + "')\" ontouchstart=\"StiTouchStartHorAlignButton(this, '" + propertyName + "')\" id=\"" + propertyName + "Width\">");
			writer.Write("<tr>");
			writer.Write("<td><div class=\"AlignButtonCell\" style=\"background: url(" + designer.GetImageUrl("AlignWidth.png") + ")\"></div></td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("</td>");
			writer.Write("</tr>");
			writer.Write("</table>");
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();
		}

        private string propertyName = string.Empty;
        #endregion

        public HorAlignButtons(StiMobileDesigner designer, string propertyName, int countButtons)
		{
			this.designer = designer;
			this.propertyName = propertyName;
			this.countButtons = countButtons;
		}
	}
	#endregion

	#region SeparatorMenu
	/// <summary>
	/// Table row holding one cell styled as a horizontal menu separator; the cell is created in
	/// CreateChildControls, not in a constructor.
	/// </summary>
	internal sealed class SeparatorMenu : TableRow
	{
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			TableCell cell = new TableCell();
			cell.CssClass = "StiMenuHorSeparator";
			this.Controls.Add(cell);
		}
	}
	#endregion
	
	#region Space
	/// <summary>
	/// Table row holding one spacer cell, used between a menu's header or content and its footer.
	/// </summary>
	internal sealed class Space : TableRow
	{
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			TableCell cell = new TableCell();
			cell.CssClass = "StiMenuHeaderFooterSpace";
			this.Controls.Add(cell);
		}
	}
	#endregion
	
	#region StiImageDataMenu
	/// <summary>
	/// Popup editor for an image's data column and image URL. The outer div and its buttons use
	/// fixed ids (MenuImageDataButton, ImageDataApplyButton, ImageDataCancelButton), not ids built
	/// from a property name.
	/// </summary>
	internal sealed class StiImageDataMenu : TableCell
	{
		#region Fields
		private StiMobileDesigner designer;
		#endregion

		#region Properties
		public StiMobileDesigner Designer
		{
			set
			{
				designer = value;
			}
			get
			{
				return designer;
			}
		}
		#endregion

        #region Methods
		/// <summary>
		/// Always builds the data-column edit button with the EditCondition icon and a localized
		/// DataColumn tooltip; only the button id varies.
		/// </summary>
		private Table CreateEditButton(string buttonName)
		{
			Table table = new Table();
			table.CellPadding = 0;
			table.CellSpacing = 0;
			table.CssClass = "StiButtonsInnerMenu";
			table.Style.Add("border-collapse", "separate");

			TableRow tableRow = new TableRow();
			table.Rows.Add(tableRow);

			TableCell tabCell = new TableCell();
			tableRow.Cells.Add(tabCell);

			StiButton iconButon = new StiButton(designer, buttonName, "EditCondition.png", "", StiLocalization.Get("PropertyMain", "DataColumn"));
			tabCell.Controls.Add(iconButon);

			return table;
		}

		private void CreateControls()
		{
			Table mainTable = new Table();
			mainTable.CellPadding = 0;
			mainTable.CellSpacing = 0;
			mainTable.Style.Add("font-size", "12pt");
			mainTable.Style.Add("font-family", "Arial");

			TableRow TableRow1 = new TableRow();
			mainTable.Rows.Add(TableRow1);

			TableCell TableCell1 = new TableCell();
			TableRow1.Cells.Add(TableCell1);
			TableCell1.Text = StiLocalization.Get("PropertyCategory", "ImageCategory");
			TableCell1.CssClass = "StiMenuHeader";
			// string.Format with no arguments returns the text unchanged. The id here must match
			// the one Render gives the outer div.
			TableCell1.Attributes.Add("ontouchstart", string.Format("StiTouchStartHeaderMenu('MenuImageDataButton', event)"));
			TableCell1.Attributes.Add("ontouchmove", string.Format("StiTouchMoveHeaderMenu()"));
			TableCell1.Attributes.Add("ontouchend", string.Format("StiTouchEndHeaderMenu()"));

            mainTable.Controls.Add(new Space());

            TableRow mainTableRow = new TableRow();
            mainTable.Rows.Add(mainTableRow);

            TableCell mainTableCell = new TableCell();
            mainTableRow.Cells.Add(mainTableCell);

            Table contentsTable = new Table();
            contentsTable.CellPadding = 0;
            contentsTable.CellSpacing = 0;

            TableRow contentsTableRow = new TableRow();
            contentsTable.Rows.Add(contentsTableRow);
			
			#region Data Column
			TableCell dataColumnTabCell = new TableCell();
			contentsTableRow.Cells.Add(dataColumnTabCell);
            dataColumnTabCell.Text = StiLocalization.Get("PropertyMain", "DataColumn") + ":";
            dataColumnTabCell.Style.Add("white-space", "nowrap");
            dataColumnTabCell.Style.Add("padding", "0 8px 0px 8px");
			#endregion

			#region Edit Panel
            // The editor cell holds a nested table so the data-column text box and its edit button
            // sit side by side in one column.
            TableCell editPanelTabCell = new TableCell();
			contentsTableRow.Cells.Add(editPanelTabCell);

			Table editPanelContainerTable = new Table();

			TableRow editPanelContainerRow = new TableRow();
			editPanelContainerTable.Rows.Add(editPanelContainerRow);
			editPanelContainerTable.CellPadding = 0;
			editPanelContainerTable.CellSpacing = 0;

			TableCell txtBoxTabCell = new TableCell();
			TableCell editTabCell = new TableCell();
			editPanelContainerRow.Controls.Add(txtBoxTabCell);
			editPanelContainerRow.Controls.Add(editTabCell);

			StiTextBox dataColTxtBox = new StiTextBox(designer, "ImageDataColumn", 260, true);

			txtBoxTabCell.Style.Add("padding", "0 8px 0px 0px");
			txtBoxTabCell.Controls.Add(dataColTxtBox);

			editTabCell.Style.Add("padding", "0 20px 0px 10px");
			editTabCell.Controls.Add(CreateEditButton("ImageDataColumnEditButton"));

            editPanelTabCell.Controls.Add(editPanelContainerTable);
			#endregion

            #region Image URL
            // Second row of the contents table: the label cell and control cell line up under the
            // data-column label and editor cells of the first row.
            TableRow imageUrlTableRow = new TableRow();
            contentsTable.Rows.Add(imageUrlTableRow);

            TableCell imageUrlTextTableCell = new TableCell();
            imageUrlTableRow.Controls.Add(imageUrlTextTableCell);
            imageUrlTextTableCell.Text = StiLocalization.Get("PropertyMain", "ImageURL") + ":";
            imageUrlTextTableCell.CssClass = "StiMenuCellText";

			StiTextBox imageUrlTextBox = new StiTextBox(designer, "ImageURLTextBox", 320);

            TableCell imageUrlControlTableCell = new TableCell();
            imageUrlControlTableCell.CssClass = "StiMenuCellControl";
            imageUrlTableRow.Cells.Add(imageUrlControlTableCell);

            imageUrlControlTableCell.Controls.Add(imageUrlTextBox);

            #endregion

            mainTableCell.Controls.Add(contentsTable);

			#region Footer
            // Spacer row added after the content row so it separates the content from the footer.
            mainTable.Controls.Add(new Space());		

			TableRow TableRowFooter = new TableRow();
			mainTable.Rows.Add(TableRowFooter);
			TableCell TableCellFooter = new TableCell();
			TableRowFooter.Cells.Add(TableCellFooter);
			TableRowFooter.CssClass = "StiMenuFooter";

			Table FooterTable = new Table();
			TableRow FooterRow = new TableRow();
			FooterTable.Style.Add("width", "100%");
			FooterTable.Rows.Add(FooterRow);
			FooterTable.CellPadding = 0;
			FooterTable.CellSpacing = 0;

			TableCell footerCell1 = new TableCell();
			FooterRow.Cells.Add(footerCell1);

			// Apply and Cancel each take half the footer width; Cancel's caption has '&' stripped,
			// as in the text menu.
			StiButton applyButton = new StiButton(designer,
				"ImageDataApplyButton", "",
				StiLocalization.Get("Buttons", "Submit"),
				0);

			footerCell1.Controls.Add(applyButton);
			footerCell1.Style.Add("width", "50%");
			footerCell1.Style.Add("padding", "0 2px 0 0");

			TableCell footerCell2 = new TableCell();
			FooterRow.Cells.Add(footerCell2);

			StiButton cancelButton = new StiButton(designer,
				"ImageDataCancelButton", "",
				StiLocalization.Get("Buttons", "Cancel").Replace("&", ""),
				0);

			footerCell2.Controls.Add(cancelButton);
			footerCell2.CssClass = "StiButtonsSeparator";
			footerCell2.Style.Add("width", "50%");
			footerCell2.Style.Add("padding", "0 0 0 2px");


			TableCellFooter.Controls.Add(FooterTable);
			#endregion
								
			this.Controls.Add(mainTable);

			// The handlers go on the menu cell itself, matching StiTextMenu, so one client routine
			// can handle both kinds of menu.
			this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
			this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
			this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			CreateControls();
		}

		/// <summary>
		/// Same wrapper as StiTextMenu's Render but with a fixed id; base.Render writes this cell,
		/// so the table and tr around it are written here.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"MenuImageDataButton\" class=\"StiMenuParent\" style=\"display: none;\">");
			writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
			writer.Write("<tr>");
			base.Render(writer);
			writer.Write("</tr>");
			writer.Write("</table>");
			writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
			writer.Write("</div>");
		}
        #endregion

        public StiImageDataMenu(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
	}
	#endregion
}
