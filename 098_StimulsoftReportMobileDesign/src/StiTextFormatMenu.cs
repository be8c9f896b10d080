/*
 * Builds a hidden pop-up menu of text-format choices: a localized header and seven full-width
 * buttons, one per format service name, stacked vertically. Each button's ID and its mouse and
 * touch handlers use the constructor's propertyName and the service name, so client script can
 * tell which format was chosen for which property. Controls are built in CreateChildControls.
 * Render then wraps the cell in the same hidden container markup, with id "Menu" + propertyName +
 * "Button", that the header's touch handler refers to.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal sealed class StiTextFormatMenu : TableCell
    {
        #region Fields
        /// <summary>
        /// Stored for the designer reference but not read anywhere in this class's code.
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

        /// <summary>
        /// Prefix for button IDs and the container id, and passed as an argument to every client
        /// handler.
        /// </summary>
        private string propertyName = String.Empty;
        #endregion

        #region Methods        
        /// <summary>
        /// Returns a one-cell table that acts as a button. Its ID is propertyName + buttonName;
        /// with propertyName "TextFormat" and "StiDateFormatService" that gives
        /// "TextFormatStiDateFormatService". Press handlers get the element, the button name and
        /// the property name, while release handlers get only the property name.
        /// </summary>
        private Table CreateButton(string buttonName, string imageName, string caption)
        {
            Table button = new Table();
            button.CellPadding = 0;
            button.CellSpacing = 0;

            button.Attributes.Add("ontouchstart", "StiTouchStartTextFormatButton(this, '" + buttonName + "', '" + this.propertyName + "', event)");
            button.Attributes.Add("ontouchend", "StiTouchEndTextFormatButton('" + this.propertyName + "', event)");

            button.Attributes.Add("onmousedown", "StiMouseDownTextFormatButton(this, '" + buttonName + "', '" + this.propertyName + "', event)");
            button.Attributes.Add("onmouseup", "StiMouseUpTextFormatButton('" + this.propertyName + "', event)");

            button.ID = this.propertyName + buttonName;
            button.Style.Add("width", "100%");
            // Every button starts with the not-pressed border class.
            button.CssClass = "isNoPressedBorderButton";
            button.Style.Add("border-collapse", "separate");

            TableRow row = new TableRow();
            button.Rows.Add(row);

            TableCell cell = new TableCell();
            row.Cells.Add(cell);
            // A fixed 50px height and 20px side padding give each button a large touch target.
            cell.Style.Add("height", "50px");
            cell.Style.Add("padding", "0px 20px 0px 20px");
            cell.Text = caption;

            return button;
        }

        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("color", "#000000");
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            TableRow row = new TableRow();
            table.Rows.Add(row);

            TableCell cell = new TableCell();
            row.Cells.Add(cell);
            cell.Text = StiLocalization.Get("PropertyMain", "TextFormat");
            cell.CssClass = "StiMenuHeader";
            cell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('Menu" + this.propertyName + "Button', event)");
            cell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            cell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            // Each row holds a format service name, an empty second column and a localized
            // caption. Only the first and third columns reach visible text and IDs.
            string[,] buttons = new string[,]
            {
                { "StiGeneralFormatService", "", StiLocalization.Get("FormFormatEditor", "General") },
                { "StiNumberFormatService", "", StiLocalization.Get("FormFormatEditor", "Number") },
                { "StiCurrencyFormatService", "", StiLocalization.Get("FormFormatEditor", "Currency") },
                { "StiDateFormatService", "", StiLocalization.Get("FormFormatEditor", "Date") },
                { "StiTimeFormatService", "", StiLocalization.Get("FormFormatEditor", "Time") },
                { "StiPercentageFormatService", "", StiLocalization.Get("FormFormatEditor", "Percentage") },
                { "StiBooleanFormatService", "", StiLocalization.Get("FormFormatEditor", "Boolean") }
            };

            // Runs once for each of the seven rows in buttons, putting each button in its own row
            // with 2px padding so they stack in array order.
            for (int index = 0; index < 7; index++)
            {
                TableRow paddingRow = new TableRow();
                TableCell paddingCell = new TableCell();
                
                table.Rows.Add(paddingRow);
                paddingRow.Cells.Add(paddingCell);
                paddingCell.Style.Add("padding", "2px");
                paddingCell.Controls.Add(this.CreateButton(buttons[index, 0], buttons[index, 1], buttons[index, 2]));
            }

            this.Controls.Add(table);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The id here must equal the one passed by the header's ontouchstart handler.
            writer.Write("<div id=\"Menu" + this.propertyName + "Button\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion

        #region Constructors
        public StiTextFormatMenu(StiMobileDesigner designer, string propertyName)
        {
            this.designer = designer;
            this.propertyName = propertyName;
        }
        #endregion
    }
}
