/*
 * Builds the server-side markup for a hidden pop-up menu that edits further bar code settings:
 * horizontal and vertical alignment, fore and back colors, rotation angle, auto scale and label
 * text visibility, with Submit and Cancel buttons. The control is a table cell. Its content table
 * is built lazily, when CreateChildControls calls CreateControls. Render then wraps the cell's own
 * output in a hidden container div, a one-row table and a trailing triangle div. Each child editor
 * is created with the designer reference held at that moment and an identifier string. The
 * container id is the same string the header passes to the client touch handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Report.MobileDesign
{
    #region StiBarCodeOthersPropsMenu
    /// <summary>
    /// Derives from TableCell, so base.Render emits this cell as a td that holds the built table.
    /// </summary>
    internal sealed class StiBarCodeOthersPropsMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Holds the designer given to the constructor. CreateControls passes this value to each
        /// child editor, so it must be in place before child controls are created.
        /// </summary>
        private StiMobileDesigner designer = null;
        /// <summary>
        /// Replacing the designer after CreateChildControls has run does not reach the editors
        /// already built, because their constructors were called with the earlier value.
        /// </summary>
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
        /// Builds one outer table with a header row, a row holding the alignment editors, spacing
        /// around a separator, a row of color and angle editors, one row per check box, more
        /// spacing and a footer row of buttons. It then attaches that table to this cell and wires
        /// the menu's pointer handlers.
        /// </summary>
        private void CreateControls()
        {
            #region Main
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            TableRow tableRow1 = new TableRow();
            table.Rows.Add(tableRow1);

            TableCell tableCell5 = new TableCell();
            tableCell5.Text = StiLocalization.Get("PropertyCategory", "BarCodeAdditionalCategory");
            tableCell5.CssClass = "StiMenuHeader";
            // The header's touchstart passes 'MenuStiBarCodeOthersPropsButton', which is the id
            // Render writes on the container div, so changing one requires changing the other.
            tableCell5.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuStiBarCodeOthersPropsButton', event)");
            tableCell5.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            tableCell5.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            tableRow1.Cells.Add(tableCell5);

            TableRow tableRow2 = new TableRow();
            table.Rows.Add(tableRow2);

            TableCell tableCell6 = new TableCell();
            tableRow2.Cells.Add(tableCell6);

            // The alignment editors get their own nested table, so their label and control columns
            // are sized apart from the color and angle rows below.
            Table tableIn = new Table();
            tableIn.CellPadding = 0;
            tableIn.CellSpacing = 0;

            TableRow tableRow3 = new TableRow();
            tableIn.Rows.Add(tableRow3);

            TableCell tableCell7 = new TableCell();
            tableRow3.Cells.Add(tableCell7);
            tableCell7.Text = StiLocalization.Get("PropertyMain", "HorAlignment") + ":";
            tableCell7.CssClass = "StiMenuCellText";

            TableCell tableCell8 = new TableCell();
            tableCell8.CssClass = "StiMenuCellControl";
            tableRow3.Cells.Add(tableCell8);
            tableCell8.Controls.Add(new HorAlignButtons(designer, "StiBarCodeHorAlign", 3));

            TableRow tableRow4 = new TableRow();
            tableIn.Rows.Add(tableRow4);

            TableCell tableCell9 = new TableCell();
            tableRow4.Cells.Add(tableCell9);
            tableCell9.Text = StiLocalization.Get("PropertyMain", "VertAlignment") + ":";
            tableCell9.CssClass = "StiMenuCellText";

            TableCell tableCell10 = new TableCell();
            tableCell10.CssClass = "StiMenuCellControl";
            tableRow4.Cells.Add(tableCell10);
            tableCell10.Controls.Add(new VertAlignButtons(designer, "StiBarCodeVertAlign"));

            tableCell6.Controls.Add(tableIn);

            // Space, the separator and Space are added to the table's child collection between
            // rows, so they render at that position relative to the rows added before and after.
            table.Controls.Add(new Space());
            table.Controls.Add(new SeparatorMenu());
            table.Controls.Add(new Space());

            TableRow tableRow5 = new TableRow();
            table.Rows.Add(tableRow5);

            TableCell tableCell11 = new TableCell();
            tableRow5.Cells.Add(tableCell11);

            Table tableIn2 = new Table();
            tableIn2.CellPadding = 0;
            tableIn2.CellSpacing = 0;

            TableRow tableRow6 = new TableRow();
            tableIn2.Rows.Add(tableRow6);

            TableCell tableCell12 = new TableCell();
            tableRow6.Cells.Add(tableCell12);
            tableCell12.Text = StiLocalization.Get("PropertyMain", "ForeColor") + ":";
            tableCell12.CssClass = "StiMenuCellText";

            TableCell tableCell13 = new TableCell();
            tableRow6.Cells.Add(tableCell13);
            tableCell13.CssClass = "StiMenuCellControl";
            tableCell13.Style.Add("width", "240px");

            // The default colors are passed as comma-separated strings: "0,0,0" here and
            // "255,255,255" for the back color.
            StiColorDialog dialogForeColor = new StiColorDialog(designer, "StiBarCodeForeColor", 230, 7, "0,0,0", 4);
            tableCell13.Controls.Add(dialogForeColor);

            TableRow tableRow7 = new TableRow();
            tableIn2.Rows.Add(tableRow7);

            TableCell tableCell14 = new TableCell();
            tableRow7.Cells.Add(tableCell14);
            tableCell14.Style.Add("white-space", "nowrap");
            tableCell14.Text = StiLocalization.Get("PropertyMain", "BackColor") + ":";
            tableCell14.CssClass = "StiMenuCellText";

            TableCell tableCell15 = new TableCell();
            tableRow7.Cells.Add(tableCell15);
            tableCell15.CssClass = "StiMenuCellControl";
            tableCell15.Style.Add("width", "240px");

            StiColorDialog dialogBackColor = new StiColorDialog(designer, "StiBarCodeBackColor", 230, 7, "255,255,255", 3);
            tableCell15.Controls.Add(dialogBackColor);

            TableRow tableRow8 = new TableRow();
            tableIn2.Rows.Add(tableRow8);

            TableCell tableCell17 = new TableCell();
            tableRow8.Cells.Add(tableCell17);
            tableCell17.Text = StiLocalization.Get("PropertyMain", "Angle") + ":";
            tableCell17.CssClass = "StiMenuCellText";

            TableCell tableCell18 = new TableCell();
            tableCell18.CssClass = "StiMenuCellControl";
            tableCell18.Style.Add("width", "230px");
            tableRow8.Cells.Add(tableCell18);

            // Each row holds a localized label, the value string for that choice and an empty
            // third field. The values are the four right-angle rotations 0, 90, 180 and 270.
            string[,] itemsAngle = new string[,]{
                {StiLocalization.Get("PropertyEnum", "StiAngleAngle0"), "0", ""},
                {StiLocalization.Get("PropertyEnum", "StiAngleAngle90"), "90", ""},
                {StiLocalization.Get("PropertyEnum", "StiAngleAngle180"), "180", ""},
                {StiLocalization.Get("PropertyEnum", "StiAngleAngle270"), "270", ""}
            };

            // The default "0" equals the value column of the first row.
            tableCell18.Controls.Add(new StiDropDownList(designer, "StiBarCodeAngle", 230, 4, "0",
                itemsAngle, true, 2));

            tableCell11.Controls.Add(tableIn2);

            TableRow tableRow9 = new TableRow();
            table.Rows.Add(tableRow9);

            TableCell tableCell19 = new TableCell();
            tableRow9.Cells.Add(tableCell19);

            Table tableIn3 = new Table();
            TableRow tableRow10 = new TableRow();
            tableIn3.Rows.Add(tableRow10);
            tableIn3.CellPadding = 0;
            tableIn3.CellSpacing = 0;

            // Both check boxes start unchecked because false is passed. Each one sits in its own
            // one-row nested table, with the box cell before its label cell.
            StiCheck checkAutoScale = new StiCheck(designer, "StiBarCodeAutoScale", false);
            TableCell tableCell20 = new TableCell();
            tableCell20.CssClass = "StiMenuCellCheckBox";
            tableCell20.Controls.Add(checkAutoScale);
            tableRow10.Cells.Add(tableCell20);
            TableCell tableCell21 = new TableCell();
            tableCell21.Text = StiLocalization.Get("PropertyMain", "AutoScale");
            tableCell21.CssClass = "StiMenuCellText";
            tableRow10.Cells.Add(tableCell21);
            tableCell19.Controls.Add(tableIn3);

            TableRow tableRow11 = new TableRow();
            table.Rows.Add(tableRow11);

            TableCell tableCell22 = new TableCell();
            tableRow11.Cells.Add(tableCell22);

            Table tableIn4 = new Table();
            TableRow tableRow12 = new TableRow();
            tableIn4.Rows.Add(tableRow12);
            tableIn4.CellPadding = 0;
            tableIn4.CellSpacing = 0;

            StiCheck checkShowLabelText = new StiCheck(designer, "StiBarCodeShowLabelText", false);
            TableCell tableCell23 = new TableCell();
            tableCell23.CssClass = "StiMenuCellCheckBox";
            tableCell23.Controls.Add(checkShowLabelText);
            tableRow12.Cells.Add(tableCell23);
            TableCell tableCell24 = new TableCell();
            tableCell24.CssClass = "StiMenuCellText";
            tableCell24.Text = StiLocalization.Get("PropertyMain", "ShowLabelText");
            tableRow12.Cells.Add(tableCell24);
            tableCell22.Controls.Add(tableIn4);

            // This last Space separates the check box rows from the footer.
            table.Controls.Add(new Space());

            //Footer
            TableRow tableRow = new TableRow();
            // The footer row is added last, so it renders at the bottom of the menu.
            table.Rows.Add(tableRow);

            TableCell tableCellFoot = new TableCell();
            tableRow.Cells.Add(tableCellFoot);
            tableCellFoot.CssClass = "StiMenuFooter";

            // The button table spans the full width with two 50% cells. Their inner paddings of
            // 2px each leave a 4px gap between Submit and Cancel.
            Table tableLowButtons = new Table();

            TableRow tableRow13 = new TableRow();
            tableLowButtons.Style.Add("width", "100%");
            tableLowButtons.Rows.Add(tableRow13);
            tableLowButtons.CellPadding = 0;
            tableLowButtons.CellSpacing = 0;

            TableCell tableSubmitCell = new TableCell();
            tableRow13.Cells.Add(tableSubmitCell);
            StiButton buttonSubmit = new StiButton(designer, "StiBarCodeOthersPropsApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            tableSubmitCell.Controls.Add(buttonSubmit);
            tableSubmitCell.Style.Add("width", "50%");
            tableSubmitCell.Style.Add("padding", "0 2px 0 0");

            TableCell tableCell = new TableCell();
            tableRow13.Cells.Add(tableCell);
            // Any '&' characters are removed from the localized Cancel text before it becomes the
            // caption. The Submit text is used as returned.
            StiButton buttonCancel = new StiButton(designer, "StiBarCodeOthersPropsCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            tableCell.Controls.Add(buttonCancel);
            tableCell.CssClass = "StiButtonsSeparator";
            tableCell.Style.Add("width", "50%");
            tableCell.Style.Add("padding", "0 0 0 2px");

            tableCellFoot.Controls.Add(tableLowButtons);

            this.Controls.Add(table);

            // Mouse-down, touch start and touch move anywhere on the menu call the client menu
            // functions with this element and the event.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
            #endregion
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The base call runs first. CreateControls then adds the content table, so the menu is
        /// built only once ASP.NET asks for child controls, not in the constructor.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();
        }

        /// <summary>
        /// base.Render writes this cell's td element, so the raw strings put it inside a table and
        /// row. All of this sits in a container div that starts with display: none.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"MenuStiBarCodeOthersPropsButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            // The triangle div follows the menu table inside the same hidden container.
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion

        /// <summary>
        /// Only stores the designer. No child controls exist until CreateChildControls runs.
        /// </summary>
        public StiBarCodeOthersPropsMenu(StiMobileDesigner designer)
            : base()
        {
            this.designer = designer;
        }
    }
    #endregion
}
