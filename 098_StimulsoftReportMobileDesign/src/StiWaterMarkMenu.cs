/*
 * Builds the hidden watermark pop-up of the mobile designer. It holds text settings (angle, aspect
 * ratio, right-to-left, enabled, the text, font and text brush buttons, show behind), image
 * settings (show behind, alignment, multiple factor, transparency, stretch, tiling), and submit
 * and cancel buttons. CreateChildControls runs CreateControls, which adds one row per group to an
 * outer table, each with its own nested table of label and control cells; CreateButton wraps the
 * three wide buttons. Render encloses the cell in a hidden div with id MenuWaterMarkButton, the id
 * the header's touch script names.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal sealed class StiWaterMarkMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Designer passed to every text box, check box, button and the drop-down list; it is read
        /// only while CreateControls builds them.
        /// </summary>
        private StiMobileDesigner designer;
        /// <summary>
        /// Setting a new designer after the child tree exists leaves the already-built controls
        /// holding the previous one.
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

        #region Methods.CreateButton
        /// <summary>
        /// Wraps a single StiButton in a one-cell table styled StiButtonsInnerMenu. width is passed
        /// straight through to StiButton, and all three callers pass 190.
        /// </summary>
        private Table CreateButton(string buttonName, string caption, int width)
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            
            table.CssClass = "StiButtonsInnerMenu";
            // separate keeps per-cell borders instead of merging them, so the StiButtonsInnerMenu
            // styling draws around the button cell on its own.
            table.Style.Add("border-collapse", "separate");

            var rowButton = new TableRow();
            table.Rows.Add(rowButton);

            var cellButton = new TableCell();
            rowButton.Cells.Add(cellButton);

            var button = new StiButton(designer, buttonName, "", caption, width);
            cellButton.Controls.Add(button);

            return table;
        }
        #endregion

        #region Methods.CreateControls        
        /// <summary>
        /// Adds rows to the outer table in this order: header, parameter row, the three wide
        /// buttons, show-text-behind check, separator, show-image-behind check, image alignment,
        /// multiple factor with transparency, stretch with tiling, spacer and footer. Rows render
        /// in the order they are added, so moving an Add call moves that group on screen.
        /// </summary>
        private void CreateControls()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            var tableRow = new TableRow();
            table.Rows.Add(tableRow);

            var tableCell = new TableCell();
            tableRow.Cells.Add(tableCell);
            tableCell.Text = StiLocalization.Get("PropertyMain", "Watermark");
            tableCell.CssClass = "StiMenuHeader";
            // The header's touch handler names 'MenuWaterMarkButton', the id Render writes on the
            // wrapping div, so both strings must stay equal.
            tableCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuWaterMarkButton', event)");
            tableCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            tableCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            var tableRowParameters = new TableRow();
            table.Rows.Add(tableRowParameters);

            var tableCellParameters = new TableCell();
            tableRowParameters.Cells.Add(tableCellParameters);

            // Single-row table: angle label and its text box, then three check boxes, each
            // followed by a separate text cell that holds its label.
            var table1 = new Table();
            var tableRow1 = new TableRow();
            table1.Rows.Add(tableRow1);
            table1.CellPadding = 0;
            table1.CellSpacing = 0;

            var tableCell1 = new TableCell();
            tableRow1.Cells.Add(tableCell1);
            tableCell1.Text = StiLocalization.Get("PropertyMain", "Angle") + ":";
            tableCell1.CssClass = "StiMenuCellText";

            // Angle text box, with 60 as its third argument.
            var textBox = new StiTextBox(designer, "WaterMarkAngle", 60);
            var tableCell2 = new TableCell();
            tableCell2.CssClass = "StiMenuCellControl";
            tableRow1.Cells.Add(tableCell2);
            tableCell2.Controls.Add(textBox);

            // All check boxes in this menu are created with false as their third argument; the
            // label is a sibling cell, not part of the StiCheck.
            var checkBox = new StiCheck(designer, "WaterMarkRatio", false);            
            var tableCell3 = new TableCell();
            tableCell3.CssClass = "StiMenuCellCheckBox";
            tableCell3.Controls.Add(checkBox);
            tableRow1.Cells.Add(tableCell3);

            var tableCell4 = new TableCell();
            tableCell4.CssClass = "StiMenuCellText";
            tableCell4.Text = StiLocalization.Get("PropertyMain", "AspectRatio");
            tableRow1.Cells.Add(tableCell4);

            var checkBox1 = new StiCheck(designer, "WaterMarkRightToLeft", false);
            var tableCell5 = new TableCell();
            tableCell5.CssClass = "StiMenuCellCheckBox";
            tableCell5.Controls.Add(checkBox1);
            tableRow1.Cells.Add(tableCell5);

            var tableCell6 = new TableCell();
            tableCell6.CssClass = "StiMenuCellText";
            tableCell6.Text = StiLocalization.Get("PropertyMain", "RightToLeft");
            tableRow1.Cells.Add(tableCell6);

            var checkBox2 = new StiCheck(designer, "WaterMarkEnabled", false);
            var tableCell7 = new TableCell();
            tableCell7.CssClass = "StiMenuCellCheckBox";
            tableCell7.Controls.Add(checkBox2);
            tableRow1.Cells.Add(tableCell7);

            var tableCell8 = new TableCell();
            tableCell8.CssClass = "StiMenuCellText";
            tableCell8.Text = StiLocalization.Get("PropertyMain", "Enabled");
            tableRow1.Cells.Add(tableCell8);

            tableCellParameters.Controls.Add(table1);

            var tableRow2 = new TableRow();
            table.Rows.Add(tableRow2);

            var tableCell9 = new TableCell();
            tableRow2.Cells.Add(tableCell9);
            // A 5px top padding separates the button strip from the parameter row. Each button
            // cell adds 4px on both sides, so adjacent buttons end up 8px apart and the outer ones
            // 4px from the edge.
            tableCell9.Style.Add("padding", "5px 4px 0px 4px");

            var table2 = new Table();
            var tableRow3 = new TableRow();
            table2.Rows.Add(tableRow3);
            table2.CellPadding = 0;
            table2.CellSpacing = 0;

            var tableCell10 = new TableCell();
            tableRow3.Cells.Add(tableCell10);
            tableCell10.Style.Add("padding", "0 4px 0px 4px");
            // Text button with a localized caption. Its name, like those of the font and brush
            // buttons, is the key the designer receives for it.
            tableCell10.Controls.Add(CreateButton("WaterMarkTextButton", StiLocalization.Get("PropertyMain", "Text"), 190));
                        
            var tableCell11 = new TableCell();
            tableRow3.Cells.Add(tableCell11);
            tableCell11.Style.Add("padding", "0 4px 0px 4px");
            tableCell11.Controls.Add(CreateButton("WaterMarkFontButton", StiLocalization.Get("PropertyMain", "Font"), 190));

            var tableCell12 = new TableCell();
            tableRow3.Cells.Add(tableCell12);
            tableCell12.Style.Add("padding", "0 4px 0px 4px");
            tableCell12.Controls.Add(CreateButton("WaterMarkTextBrushButton", StiLocalization.Get("PropertyMain", "TextBrush"), 190));

            tableCell9.Controls.Add(table2);

            var tableRow4 = new TableRow();
            table.Rows.Add(tableRow4);

            var tableCell13 = new TableCell();
            tableRow4.Cells.Add(tableCell13);
            tableCell13.Style.Add("padding", "5px 0px 0px 0px");

            var table3 = new Table();
            var tableRow5 = new TableRow();
            table3.Rows.Add(tableRow5);
            table3.CellPadding = 0;
            table3.CellSpacing = 0;

            // Show-text-behind check sits in its own row, just above the separator that divides
            // text options from image options.
            var checkBox3 = new StiCheck(designer, "WaterMarkTextBehind", false);
            var tableCell14 = new TableCell();
            tableCell14.CssClass = "StiMenuCellCheckBox";
            tableCell14.Controls.Add(checkBox3);
            tableRow5.Cells.Add(tableCell14);

            var tableCell15 = new TableCell();
            tableCell15.CssClass = "StiMenuCellText";
            // This caption comes from the HelpDesigner group rather than PropertyMain, unlike most
            // labels here.
            tableCell15.Text = StiLocalization.Get("HelpDesigner", "ShowBehind");
            tableRow5.Cells.Add(tableCell15);

            tableCell13.Controls.Add(table3);

            // The separator is added to the outer table between the text options above it and the
            // image options below it.
            table.Controls.Add(new SeparatorMenu());

            var tableRow6 = new TableRow();
            table.Rows.Add(tableRow6);

            var tableCell16 = new TableCell();
            tableRow6.Cells.Add(tableCell16);

            var table4 = new Table();
            var tableRow7 = new TableRow();
            table4.Rows.Add(tableRow7);
            table4.CellPadding = 0;
            table4.CellSpacing = 0;

            var checkBox4 = new StiCheck(designer, "WaterMarkImageBehind", false);
            var tableCell17 = new TableCell();
            tableCell17.CssClass = "StiMenuCellCheckBox";
            tableCell17.Controls.Add(checkBox4);
            tableRow7.Cells.Add(tableCell17);

            var tableCell18 = new TableCell();
            tableCell18.CssClass = "StiMenuCellText";
            tableCell18.Text = StiLocalization.Get("HelpDesigner", "ShowImageBehind");
            tableRow7.Cells.Add(tableCell18);

            tableCell16.Controls.Add(table4);
            
            var tableRow9 = new TableRow();
            table.Rows.Add(tableRow9);

            var tableCell20 = new TableCell();
            tableRow9.Cells.Add(tableCell20);

            var table6 = new Table();
            var tableRow10 = new TableRow();
            table6.Rows.Add(tableRow10);
            table6.CellPadding = 0;
            table6.CellSpacing = 0;

            var tableCell21 = new TableCell();
            tableRow10.Cells.Add(tableCell21);
            tableCell21.Text = StiLocalization.Get("PropertyMain", "ImageAlignment") + ":";
            tableCell21.CssClass = "StiMenuCellText";

            var tableCell22 = new TableCell();
            tableCell22.CssClass = "StiMenuCellControl";
            // The alignment cell is fixed at 260px so the drop-down has a constant slot next to
            // its label.
            tableCell22.Style.Add("width", "260px");
            tableRow10.Cells.Add(tableCell22);

            // Each row holds a localized caption, an alignment key and an empty third column. The
            // nine entries run top, middle, bottom, each left, center, right, so MiddleCenter is
            // the fifth entry.
            var items = new string[,]
            {
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"), "TopLeft", ""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"),"TopCenter",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"),"TopRight",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"),"MiddleLeft",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"),"MiddleCenter",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"),"MiddleRight",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"),"BottomLeft",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"),"BottomCenter",""},
                {StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"),"BottomRight",""}
            };
            // Drop-down named WaterMarkImageAlign that receives the nine-row items table; the
            // remaining numeric, string and boolean arguments are passed as fixed values.
            var comboBox = new StiDropDownList(designer, "WaterMarkImageAlign", 250, 6, "Left", items, true, 3);
            tableCell22.Controls.Add(comboBox);

            tableCell20.Controls.Add(table6);
            
            var tableRow12 = new TableRow();
            table.Rows.Add(tableRow12);

            var tableCell24 = new TableCell();
            tableRow12.Cells.Add(tableCell24);

            var table8 = new Table();
            var tableRow13 = new TableRow();
            table8.Rows.Add(tableRow13);
            table8.CellPadding = 0;
            table8.CellSpacing = 0;

            var tableCell25 = new TableCell();
            tableRow13.Cells.Add(tableCell25);
            tableCell25.Text = StiLocalization.Get("PropertyMain", "ImageMultipleFactor") + ":";
            tableCell25.CssClass = "StiMenuCellText";

            // Multiple factor and transparency share one row, each a label cell followed by a text
            // box with 70 as its third argument.
            var textBox2 = new StiTextBox(designer, "WaterMarkMultipleFactor", 70);
            var tableCell26 = new TableCell();
            tableCell26.CssClass = "StiMenuCellControl";
            tableRow13.Cells.Add(tableCell26);
            tableCell26.Controls.Add(textBox2);

            var tableCell27 = new TableCell();
            tableRow13.Cells.Add(tableCell27);
            tableCell27.Text = StiLocalization.Get("PropertyMain", "ImageTransparency") + ":";
            tableCell27.CssClass = "StiMenuCellText";

            var textBox3 = new StiTextBox(designer, "WaterMarkTransparency", 70);
            var tableCell28 = new TableCell();
            tableCell28.CssClass = "StiMenuCellControl";
            tableRow13.Cells.Add(tableCell28);
            tableCell28.Controls.Add(textBox3);

            tableCell24.Controls.Add(table8);
            
            var tableRow15 = new TableRow();
            table.Rows.Add(tableRow15);

            var tableCell31 = new TableCell();
            tableRow15.Cells.Add(tableCell31);

            var table10 = new Table();
            var tableRow16 = new TableRow();
            table10.Rows.Add(tableRow16);
            table10.CellPadding = 0;
            table10.CellSpacing = 0;

            // Stretch and tiling check boxes share one row, each followed by its own label cell.
            var checkBox5 = new StiCheck(designer, "WaterMarkStretch", false);
            var tableCell32 = new TableCell();
            tableCell32.CssClass = "StiMenuCellCheckBox";
            tableCell32.Controls.Add(checkBox5);
            tableRow16.Cells.Add(tableCell32);

            var tableCell33 = new TableCell();
            tableCell33.CssClass = "StiMenuCellText";
            tableCell33.Text = StiLocalization.Get("PropertyMain", "ImageStretch");
            tableRow16.Cells.Add(tableCell33);

            var checkBox6 = new StiCheck(designer, "WaterMarkTiling", false);
            var tableCell34 = new TableCell();
            tableCell34.CssClass = "StiMenuCellCheckBox";
            tableCell34.Controls.Add(checkBox6);
            tableRow16.Cells.Add(tableCell34);

            var tableCell35 = new TableCell();
            tableCell35.CssClass = "StiMenuCellText";
            tableCell35.Text = StiLocalization.Get("PropertyMain", "ImageTiling");
            tableRow16.Cells.Add(tableCell35);

            tableCell31.Controls.Add(table10);

            // Spacer row between the last image option and the footer.
            table.Controls.Add(new Space());

            var tableRow17 = new TableRow();
            table.Rows.Add(tableRow17);

            var tableCell36 = new TableCell();
            tableRow17.Cells.Add(tableCell36);
            // Footer row class; the footer table inside spans the full width so the two buttons
            // can split it.
            tableRow17.CssClass = "StiMenuFooter";

            var table11 = new Table();            
            var tableRow18 = new TableRow();
            table11.Style.Add("width", "100%");
            table11.Rows.Add(tableRow18);
            table11.CellPadding = 0;
            table11.CellSpacing = 0;

            var tableCell37 = new TableCell();
            tableRow18.Cells.Add(tableCell37);

            // Submit button; its 0 last argument is the slot CreateButton fills with 190 for the
            // wide buttons.
            var applyButton = new StiButton(designer, "WaterMarkApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            tableCell37.Controls.Add(applyButton);

            // The apply cell takes 50% of the footer with 2px right padding; with the cancel
            // cell's 2px left padding, this leaves a 4px gap between the buttons.
            tableCell37.Style.Add("width", "50%");
            tableCell37.Style.Add("padding", "0 2px 0 0");

            var tableCell38 = new TableCell();
            tableRow18.Cells.Add(tableCell38);
            
            // Replace removes every ampersand from the localized caption, so a string such as
            // "&Cancel" is shown as "Cancel".
            var cancelButton = new StiButton(designer, "WaterMarkCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            tableCell38.Controls.Add(cancelButton);

            tableCell38.CssClass = "StiButtonsSeparator";
            tableCell38.Style.Add("width", "50%");
            tableCell38.Style.Add("padding", "0 0 0 2px");

            tableCell36.Controls.Add(table11);
                        
            this.Controls.Add(table);
            

            // These handlers go on the cell that hosts the whole menu and receive that element and
            // the event, so a press anywhere in the menu reaches the same script.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// ASP.NET calls this when the child tree is first needed, normally before rendering; the
        /// base call runs first, then CreateControls adds the whole menu.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        /// <summary>
        /// Emits the menu with display: none inside a div and a one-row StiMenu table. base.Render
        /// writes this cell as the td holding the built tree, and the triangle div sits in the same
        /// wrapper, so showing the div shows both.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuWaterMarkButton\" class=\"StiMenuParent\" style=\"display: none;\">");

            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");

            writer.Write("</div>");
        }
        #endregion

        #region Constsructor
        /// <summary>
        /// Only stores the designer; no controls exist until CreateChildControls runs.
        /// </summary>
        public StiWaterMarkMenu(StiMobileDesigner designer)
		{            
            this.designer = designer;
		}
       #endregion
	}
}
