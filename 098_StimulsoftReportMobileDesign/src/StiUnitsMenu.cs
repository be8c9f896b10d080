/*
 * Builds the hidden list from which the mobile designer picks a report unit: centimeters,
 * hundredths of an inch, inches or millimeters. CreateChildControls runs CreateControls, which
 * stacks one CreateButton table per unit in a single-column table. Render wraps the result in a
 * table with id MenuUnitsButton that starts hidden and absolutely positioned. On release, each
 * button hands its unit code to client script.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal sealed class StiUnitsMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Designer passed in at construction; nothing in this menu's build reads it.
        /// </summary>
        private StiMobileDesigner designer;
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
        /// Builds a one-cell table that acts as a button in the browser. Press handlers receive the
        /// element itself, while release handlers receive buttonName inside single quotes, for
        /// example StiMouseUpUnitsButton('cm'). buttonName is also the element ID, so it has to
        /// stay a short, quote-free code.
        /// </summary>
        private Table CreateButton(string buttonName, string caption)
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;

            
            table.Attributes.Add("ontouchstart", "StiTouchStartUnitsButton(this)");
            table.Attributes.Add("ontouchend", "StiTouchEndUnitsButton('" + buttonName + "')");

            table.Attributes.Add("onmousedown", "StiMouseDownUnitsButton(this)");
            table.Attributes.Add("onmouseup", "StiMouseUpUnitsButton('" + buttonName + "')");

            table.Attributes.Add("onmouseover", "StiMouseOverButton(this)");
            table.Attributes.Add("onmouseout", "StiMouseOutButton(this)");

            table.ID = buttonName;
            table.Style.Add("width", "100%");
            
            
            // Every unit button starts in the not-pressed style class.
            table.CssClass = "isNoPressedButton";
            table.Style.Add("border-collapse", "separate");

            var rowButton = new TableRow();
            table.Rows.Add(rowButton);

            var cellButton = new TableCell();
            rowButton.Cells.Add(cellButton);
            // Each unit row is 50px high, with a little more padding on the right than on the left
            // of the caption.
            cellButton.Style.Add("height", "50px");
            cellButton.Style.Add("padding", "0px 10px 0px 6px");
            cellButton.Text = caption;

            return table;
        }
        #endregion

        #region Methods.CreateControls        
        private void CreateControls()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");


            // Each row pairs a unit code, used as the button ID and as the handler argument, with
            // its localized caption.
            var items = new string[,] 
            {
                { "cm", StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters") },
                { "hi", StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch") },
                { "in", StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches") },
                { "mm", StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters") }
            };
                
            // The bound is fixed at 4 to match the four rows of items; a fifth row added to the
            // array would get no button.
            for (int index = 0; index < 4; index++)
            {
                var itemRow = new TableRow();
                var itemCell = new TableCell();
                table.Rows.Add(itemRow);
                itemRow.Cells.Add(itemCell);
                itemCell.Style.Add("padding", "2px");
                itemCell.Style.Add("white-space", "nowrap");
                // nowrap keeps a long localized caption on one line.
                itemCell.Controls.Add(this.CreateButton(items[index, 0], items[index, 1]));
            }

            this.Controls.Add(table);
        }
        #endregion

        #region Methods.override
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        /// <summary>
        /// Unlike the position and watermark menus, this one has no wrapping div or header
        /// triangle. The hidden table itself carries the id, and base.Render emits this cell as its
        /// td.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" id=\"MenuUnitsButton\" style=\"display: none; position: absolute;\">");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
        }
        #endregion

        #region Constsructor
        /// <summary>
        /// Only stores the designer; the unit buttons are built later in CreateChildControls.
        /// </summary>
        public StiUnitsMenu(StiMobileDesigner designer)
		{            
            this.designer = designer;
		}
       #endregion
	}
}
