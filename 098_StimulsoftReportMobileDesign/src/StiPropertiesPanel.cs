/*
 * Builds the designer's property button strip: one table row of 31 localized buttons, split into
 * groups by 7 separator cells, placed inside this table cell. The constructor only stores the
 * designer. The controls are built when ASP.NET calls CreateChildControls, which runs the base
 * step and then CreateControls, so every button receives the designer reference held at that
 * moment. Each button sits in its own cell whose ID is "Cell" followed by the button's name
 * string. Render then wraps the cell's own output in an outer table and row that start hidden.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Stimulsoft.Report.MobileDesign
{
	/// <summary>
	/// Because this derives from TableCell, base.Render emits a td element, which is why Render
	/// supplies the surrounding table and tr itself.
	/// </summary>
	internal sealed class StiPropertiesPanel : TableCell
	{

		#region Fields
		/// <summary>
		/// Passed to every StiButton built in CreateControls; it is read when the controls are
		/// built, not when rendering.
		/// </summary>
		private StiMobileDesigner designer;
		#endregion

		#region Properties
		/// <summary>
		/// Replacing the designer after child controls exist changes only this field; buttons
		/// already built keep the reference they were given.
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

		#region Methods
		/// <summary>
		/// Returns a new Panel on each call, which renders as a div with the StiToolBarSeparator
		/// class. A fresh instance is needed because an ASP.NET control added to a second Controls
		/// collection is removed from its first parent, so one shared separator would end up in
		/// only the last cell.
		/// </summary>
		private Panel Separator()
		{
			Panel panel = new Panel();
			panel.CssClass = "StiToolBarSeparator";

			return panel;
		}

        /// <summary>
        /// Builds the whole strip in a fixed order. Cells appear left to right in the order they
        /// are added to the single row, so moving a region moves that button on screen. Button
        /// cells get 1px padding and separator cells 4px, which gives the wider gaps between
        /// groups.
        /// </summary>
        private void CreateControls()
        {
            // The table holds exactly one row, so every button and separator becomes a cell side
            // by side in it.
            Table tableMain = new Table();

            TableRow rowPropertiesPanel = new TableRow();
            rowPropertiesPanel.ID = "RowPropertiesPanel";

            tableMain.Rows.Add(rowPropertiesPanel);
            // Zero padding and spacing leave the per-cell padding styles as the only space between
            // buttons.
            tableMain.CellPadding = 0;
            tableMain.CellSpacing = 0;

            #region Button PageSizeButton
            // Each button gets the designer, a name string, an image file name, an empty fourth
            // argument and a string from StiLocalization.Get with a table name and a key. Here the
            // key is PaperSize, although the name says PageSize.
            StiButton buttonPageSizeButton = new StiButton(this.designer, "PageSizeButton", "PageSize.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "PaperSize"));

            // This pattern repeats for every button: a new TableCell whose ID is "Cell" plus the
            // button's name string, with 1px padding, added to the row before the button is placed
            // in it.
            TableCell cellPageSizeButton = new TableCell();
            cellPageSizeButton.ID = "CellPageSizeButton";
            cellPageSizeButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellPageSizeButton);

            cellPageSizeButton.Controls.Add(buttonPageSizeButton);
            #endregion

            #region Button WaterMarkButton
            // The PropertyMain table supplies the text for this button and for the rest of the
            // first group.
            StiButton buttonWaterMarkButton = new StiButton(this.designer, "WaterMarkButton", "Watermark.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Watermark"));

            TableCell cellWaterMarkButton = new TableCell();
            cellWaterMarkButton.ID = "CellWaterMarkButton";
            cellWaterMarkButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellWaterMarkButton);

            cellWaterMarkButton.Controls.Add(buttonWaterMarkButton);
            #endregion

            #region Button MarginsButton
            // Margins follows the same pattern, with the same word used for name, image and key.
            StiButton buttonMarginsButton = new StiButton(this.designer, "MarginsButton", "Margins.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Margins"));

            TableCell cellMarginsButton = new TableCell();
            cellMarginsButton.ID = "CellMarginsButton";
            cellMarginsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellMarginsButton);

            cellMarginsButton.Controls.Add(buttonMarginsButton);
            #endregion

            #region Button GroupHeaderDataButton
            // GroupHeaderDataButton and the following DataButton share the Data.png image and the
            // Data text, so only their name strings and cell IDs tell them apart.
            StiButton buttonGroupHeaderDataButton = new StiButton(this.designer, "GroupHeaderDataButton", "Data.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Data"));

            TableCell cellGroupHeaderDataButton = new TableCell();
            cellGroupHeaderDataButton.ID = "CellGroupHeaderDataButton";
            cellGroupHeaderDataButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellGroupHeaderDataButton);

            cellGroupHeaderDataButton.Controls.Add(buttonGroupHeaderDataButton);
            #endregion

            #region Button DataButton
            StiButton buttonDataButton = new StiButton(this.designer, "DataButton", "Data.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Data"));

            TableCell cellDataButton = new TableCell();
            cellDataButton.ID = "CellDataButton";
            cellDataButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellDataButton);

            cellDataButton.Controls.Add(buttonDataButton);
            #endregion

            #region Button FilterDataButton
            // The Filter and Sort keys are shorter than the FilterData and SortData names and
            // image files, so searching by name will not find the localization keys.
            StiButton buttonFilterDataButton = new StiButton(this.designer, "FilterDataButton", "FilterData.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Filter"));

            TableCell cellFilterDataButton = new TableCell();
            cellFilterDataButton.ID = "CellFilterDataButton";
            cellFilterDataButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellFilterDataButton);

            cellFilterDataButton.Controls.Add(buttonFilterDataButton);
            #endregion

            #region Button SortDataButton
            StiButton buttonSortDataButton = new StiButton(this.designer, "SortDataButton", "SortData.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Sort"));

            TableCell cellSortDataButton = new TableCell();
            cellSortDataButton.ID = "CellSortDataButton";
            cellSortDataButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellSortDataButton);

            cellSortDataButton.Controls.Add(buttonSortDataButton);
            #endregion

            // Separator cells carry 4px padding instead of 1px and hold no button. This one closes
            // the first group of seven buttons, PageSize through SortData.
            TableCell cellSeparatorData = new TableCell();
            cellSeparatorData.ID = "CellSeparatorData";
            cellSeparatorData.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorData);
            cellSeparatorData.Controls.Add(Separator());

            #region Button PageAndColumnBreakButton
            // From here some texts come from the PropertyCategory table rather than PropertyMain;
            // this button uses the key PageColumnBreakCategory.
            StiButton buttonPageAndColumnBreakButton = new StiButton(this.designer, "PageAndColumnBreakButton", "PageAndColumnBreak.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "PageColumnBreakCategory"));

            TableCell cellPageAndColumnBreakButton = new TableCell();
            cellPageAndColumnBreakButton.ID = "CellPageAndColumnBreakButton";
            cellPageAndColumnBreakButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellPageAndColumnBreakButton);

            cellPageAndColumnBreakButton.Controls.Add(buttonPageAndColumnBreakButton);
            #endregion

            #region Button SubReportPageButton
            // SubReportCategory is also read from the PropertyCategory table.
            StiButton buttonSubReportPageButton = new StiButton(this.designer, "SubReportPageButton", "SubReportPage.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "SubReportCategory"));

            TableCell cellSubReportPageButton = new TableCell();
            cellSubReportPageButton.ID = "CellSubReportPageButton";
            cellSubReportPageButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellSubReportPageButton);

            cellSubReportPageButton.Controls.Add(buttonSubReportPageButton);
            #endregion

            #region Button CheckedButton
            // CheckedButton uses Text.png, the same image as TextButton further on, with the
            // Checked key.
            StiButton buttonCheckedButton = new StiButton(this.designer, "CheckedButton", "Text.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Checked"));

            TableCell cellCheckedButton = new TableCell();
            cellCheckedButton.ID = "CellCheckedButton";
            cellCheckedButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellCheckedButton);

            cellCheckedButton.Controls.Add(buttonCheckedButton);
            #endregion

            // Closes the three-button group from PageAndColumnBreak to Checked.
            TableCell cellSeparatorChecked = new TableCell();
            cellSeparatorChecked.ID = "CellSeparatorChecked";
            cellSeparatorChecked.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorChecked);
            cellSeparatorChecked.Controls.Add(Separator());

            #region Button CheckTypeButton
            // Settings.png is shared by five buttons: this one, ZipCodeType,
            // StiBarCodeOthersProps, StiImageOthersProps and StiTextInCellsOthersProps. They
            // differ only in name and text key.
            StiButton buttonCheckTypeButton = new StiButton(this.designer, "CheckTypeButton", "Settings.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "CheckStyle"));

            TableCell cellCheckTypeButton = new TableCell();
            cellCheckTypeButton.ID = "CellCheckTypeButton";
            cellCheckTypeButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellCheckTypeButton);

            cellCheckTypeButton.Controls.Add(buttonCheckTypeButton);
            #endregion

            #region Button ContainerButton
            // Container, Columns and the next two buttons continue the group without separators.
            StiButton buttonContainerButton = new StiButton(this.designer, "ContainerButton", "Container.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Container"));

            TableCell cellContainerButton = new TableCell();
            cellContainerButton.ID = "CellContainerButton";
            cellContainerButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellContainerButton);

            cellContainerButton.Controls.Add(buttonContainerButton);
            #endregion

            #region Button ColumnsButton
            StiButton buttonColumnsButton = new StiButton(this.designer, "ColumnsButton", "Columns.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Columns"));

            TableCell cellColumnsButton = new TableCell();
            cellColumnsButton.ID = "CellColumnsButton";
            cellColumnsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellColumnsButton);

            cellColumnsButton.Controls.Add(buttonColumnsButton);
            #endregion

            #region Button ShapeTypeButton
            // ShapeCategory is a PropertyCategory key, while the name and image say ShapeType.
            StiButton buttonShapeTypeButton = new StiButton(this.designer, "ShapeTypeButton", "ShapeType.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "ShapeCategory"));

            TableCell cellShapeTypeButton = new TableCell();
            cellShapeTypeButton.ID = "CellShapeTypeButton";
            cellShapeTypeButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellShapeTypeButton);

            cellShapeTypeButton.Controls.Add(buttonShapeTypeButton);
            #endregion

            #region Button CodeButton
            // Code is the last button of the five-button group that starts at CheckType.
            StiButton buttonCodeButton = new StiButton(this.designer, "CodeButton", "Code.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Code"));

            TableCell cellCodeButton = new TableCell();
            cellCodeButton.ID = "CellCodeButton";
            cellCodeButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellCodeButton);

            cellCodeButton.Controls.Add(buttonCodeButton);
            #endregion

            // Closes the group CheckType, Container, Columns, ShapeType and Code.
            TableCell cellSeparatorCode = new TableCell();
            cellSeparatorCode.ID = "CellSeparatorCode";
            cellSeparatorCode.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorCode);
            cellSeparatorCode.Controls.Add(Separator());

            #region Button ZipCodeTypeButton
            // Starts the longest group: nine buttons from ZipCodeType to TextFormat, with no
            // separator between the barcode, image and text buttons.
            StiButton buttonZipCodeTypeButton = new StiButton(this.designer, "ZipCodeTypeButton", "Settings.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "ZipCodeCategory"));

            TableCell cellZipCodeTypeButton = new TableCell();
            cellZipCodeTypeButton.ID = "CellZipCodeTypeButton";
            cellZipCodeTypeButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellZipCodeTypeButton);

            cellZipCodeTypeButton.Controls.Add(buttonZipCodeTypeButton);
            #endregion

            #region Button BarCodeTypeButton
            // BarCodeType is a PropertyMain key, while the additional barcode button that follows
            // takes its text from the PropertyCategory table.
            StiButton buttonBarCodeTypeButton = new StiButton(this.designer, "BarCodeTypeButton", "BarCodeType.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "BarCodeType"));

            TableCell cellBarCodeTypeButton = new TableCell();
            cellBarCodeTypeButton.ID = "CellBarCodeTypeButton";
            cellBarCodeTypeButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellBarCodeTypeButton);

            cellBarCodeTypeButton.Controls.Add(buttonBarCodeTypeButton);
            #endregion

            #region Button StiBarCodeOthersPropsButton
            StiButton buttonStiBarCodeOthersPropsButton = new StiButton(this.designer, "StiBarCodeOthersPropsButton", "Settings.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "BarCodeAdditionalCategory"));

            TableCell cellStiBarCodeOthersPropsButton = new TableCell();
            cellStiBarCodeOthersPropsButton.ID = "CellStiBarCodeOthersPropsButton";
            cellStiBarCodeOthersPropsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellStiBarCodeOthersPropsButton);

            cellStiBarCodeOthersPropsButton.Controls.Add(buttonStiBarCodeOthersPropsButton);
            #endregion

            #region Button ImageDataButton
            // ImageData takes its text from the ImageCategory key, and the next button from
            // ImageAdditionalCategory.
            StiButton buttonImageDataButton = new StiButton(this.designer, "ImageDataButton", "ImageData.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "ImageCategory"));

            TableCell cellImageDataButton = new TableCell();
            cellImageDataButton.ID = "CellImageDataButton";
            cellImageDataButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellImageDataButton);

            cellImageDataButton.Controls.Add(buttonImageDataButton);
            #endregion

            #region Button StiImageOthersPropsButton
            StiButton buttonStiImageOthersPropsButton = new StiButton(this.designer, "StiImageOthersPropsButton", "Settings.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "ImageAdditionalCategory"));

            TableCell cellStiImageOthersPropsButton = new TableCell();
            cellStiImageOthersPropsButton.ID = "CellStiImageOthersPropsButton";
            cellStiImageOthersPropsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellStiImageOthersPropsButton);

            cellStiImageOthersPropsButton.Controls.Add(buttonStiImageOthersPropsButton);
            #endregion

            #region Button TextButton
            StiButton buttonTextButton = new StiButton(this.designer, "TextButton", "Text.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Text"));

            TableCell cellTextButton = new TableCell();
            cellTextButton.ID = "CellTextButton";
            cellTextButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellTextButton);

            cellTextButton.Controls.Add(buttonTextButton);
            #endregion

            #region Button TextBrushButton
            // TextBrush has its own image and key, distinct from BrushButton, which comes later
            // after a separator.
            StiButton buttonTextBrushButton = new StiButton(this.designer, "TextBrushButton", "TextBrush.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "TextBrush"));

            TableCell cellTextBrushButton = new TableCell();
            cellTextBrushButton.ID = "CellTextBrushButton";
            cellTextBrushButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellTextBrushButton);

            cellTextBrushButton.Controls.Add(buttonTextBrushButton);
            #endregion

            #region Button FontButton
            StiButton buttonFontButton = new StiButton(this.designer, "FontButton", "Font.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Font"));

            TableCell cellFontButton = new TableCell();
            cellFontButton.ID = "CellFontButton";
            cellFontButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellFontButton);

            cellFontButton.Controls.Add(buttonFontButton);
            #endregion

            #region Button TextFormatButton
            StiButton buttonTextFormatButton = new StiButton(this.designer, "TextFormatButton", "TextFormat.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "TextFormat"));

            TableCell cellTextFormatButton = new TableCell();
            cellTextFormatButton.ID = "CellTextFormatButton";
            cellTextFormatButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellTextFormatButton);

            cellTextFormatButton.Controls.Add(buttonTextFormatButton);
            #endregion

            // Closes the nine-button group that ends with TextFormat.
            TableCell cellSeparatorText = new TableCell();
            cellSeparatorText.ID = "CellSeparatorText";
            cellSeparatorText.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorText);
            cellSeparatorText.Controls.Add(Separator());

            #region Button StiTextOthersPropsButton
            // This button uses TextSettings.png rather than Settings.png. It shares the
            // TextAdditionalCategory text with the next button, so both show the same localized
            // string.
            StiButton buttonStiTextOthersPropsButton = new StiButton(this.designer, "StiTextOthersPropsButton", "TextSettings.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "TextAdditionalCategory"));

            TableCell cellStiTextOthersPropsButton = new TableCell();
            cellStiTextOthersPropsButton.ID = "CellStiTextOthersPropsButton";
            cellStiTextOthersPropsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellStiTextOthersPropsButton);

            cellStiTextOthersPropsButton.Controls.Add(buttonStiTextOthersPropsButton);
            #endregion

            #region Button StiTextInCellsOthersPropsButton
            // Apart from its Settings.png image, only the name string and cell ID separate this
            // button from the previous one.
            StiButton buttonStiTextInCellsOthersPropsButton = new StiButton(this.designer, "StiTextInCellsOthersPropsButton", "Settings.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "TextAdditionalCategory"));

            TableCell cellStiTextInCellsOthersPropsButton = new TableCell();
            cellStiTextInCellsOthersPropsButton.ID = "CellStiTextInCellsOthersPropsButton";
            cellStiTextInCellsOthersPropsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellStiTextInCellsOthersPropsButton);

            cellStiTextInCellsOthersPropsButton.Controls.Add(buttonStiTextInCellsOthersPropsButton);

            // The separator before BrushButton is built inside this region, so editing or removing
            // the region also changes the gap that follows the two additional text buttons.
            TableCell cellSeparatorBrush = new TableCell();
            cellSeparatorBrush.ID = "CellSeparatorBrush";
            cellSeparatorBrush.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorBrush);
            cellSeparatorBrush.Controls.Add(Separator());
            #endregion

            #region Button BrushButton
            // Brush and Borders form a two-button group followed by its own separator.
            StiButton buttonBrushButton = new StiButton(this.designer, "BrushButton", "Brush.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Brush"));

            TableCell cellBrushButton = new TableCell();
            cellBrushButton.ID = "CellBrushButton";
            cellBrushButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellBrushButton);

            cellBrushButton.Controls.Add(buttonBrushButton);
            #endregion

            #region Button BorderButton
            // The key Borders is plural, while the name and image file are singular.
            StiButton buttonBorderButton = new StiButton(this.designer, "BorderButton", "Border.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "Borders"));

            TableCell cellBorderButton = new TableCell();
            cellBorderButton.ID = "CellBorderButton";
            cellBorderButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellBorderButton);

            cellBorderButton.Controls.Add(buttonBorderButton);
            #endregion

            // Separates Brush and Border from ComponentStyle, which stands alone between two
            // separators.
            TableCell cellSeparatorBorder = new TableCell();
            cellSeparatorBorder.ID = "CellSeparatorBorder";
            cellSeparatorBorder.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorBorder);
            cellSeparatorBorder.Controls.Add(Separator());

            #region Button ComponentStyleButton
            StiButton buttonComponentStyleButton = new StiButton(this.designer, "ComponentStyleButton", "ComponentStyle.png", "", Base.Localization.StiLocalization.Get("PropertyMain", "ComponentStyle"));

            TableCell cellComponentStyleButton = new TableCell();
            cellComponentStyleButton.ID = "CellComponentStyleButton";
            cellComponentStyleButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellComponentStyleButton);

            cellComponentStyleButton.Controls.Add(buttonComponentStyleButton);
            #endregion

            // Last separator: only PositionsButton and BehaviorButton follow, both with
            // PropertyCategory keys.
            TableCell cellSeparatorStyle = new TableCell();
            cellSeparatorStyle.ID = "CellSeparatorStyle";
            cellSeparatorStyle.Style["padding"] = "4px";
            rowPropertiesPanel.Cells.Add(cellSeparatorStyle);
            cellSeparatorStyle.Controls.Add(Separator());

            #region Button PositionsButton
            StiButton buttonPositionsButton = new StiButton(this.designer, "PositionsButton", "Position.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "PositionCategory"));

            TableCell cellPositionsButton = new TableCell();
            cellPositionsButton.ID = "CellPositionsButton";
            cellPositionsButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellPositionsButton);

            cellPositionsButton.Controls.Add(buttonPositionsButton);
            #endregion

            #region Button BehaviorButton
            // Behavior is the final cell added, so it is the rightmost item in the strip.
            StiButton buttonBehaviorButton = new StiButton(this.designer, "BehaviorButton", "Behavior.png", "", Base.Localization.StiLocalization.Get("PropertyCategory", "BehaviorCategory"));

            TableCell cellBehaviorButton = new TableCell();
            cellBehaviorButton.ID = "CellBehaviorButton";
            cellBehaviorButton.Style["padding"] = "1px";
            rowPropertiesPanel.Cells.Add(cellBehaviorButton);

            cellBehaviorButton.Controls.Add(buttonBehaviorButton);
            #endregion

            // Adding the table to this cell's Controls is what makes base.Render in Render write
            // it inside the cell's td.
            this.Controls.Add(tableMain);
        }


        /// <summary>
        /// The base call runs first and the strip is added afterwards. Nothing is cleared, so each
        /// time this runs another complete table is appended.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CreateControls();
        }

        /// <summary>
        /// Writes the outer table and row around the cell, because base.Render of a TableCell only
        /// produces the td element and its contents.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {            
            // The panel starts with display none, a transparent background and full width, so it
            // stays invisible until its style changes on the client. The id PropertiesPanel is
            // literal markup, not an ASP.NET control ID.
            writer.Write("<table cellpadding=\"0\" cellspacing=\"0\" id=\"PropertiesPanel\" width=\"100%\" style=\"background: transparent; display: none;\">");				
            writer.Write("<tr>");

            // Produces the td with its attributes and the child table built in CreateControls,
            // inside the tr written above; the closing tags below mirror this nesting in reverse.
            base.Render(writer);

            writer.Write("</tr>");
            writer.Write("</table>");
        }
		#endregion

		/// <summary>
		/// Only stores the designer. Building waits for CreateChildControls, so the Designer
		/// property can still swap the designer before any button exists.
		/// </summary>
		public StiPropertiesPanel(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
	}
}
