/*
 * Builds the hidden, absolutely positioned date picker popup: a header with previous/next month
 * buttons, a month cell, a year cell and stacked next/previous year buttons, then a row of
 * one-letter weekday names, then an empty inner container. The twelve localized month names travel
 * in a comma-joined "monthes" attribute. Every inner ID is derived from the picker's ID, which
 * CreateChildControls sets before it calls HeaderDatePicker, so the helpers depend on that order.
 * Render rebuilds the children just before output. Scripts register the picker and its four header
 * buttons with the viewer's client object.
 */
using Stimulsoft.Base.Localization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiDatePicker : Panel
    {
        #region Fields
        /// <summary>
        /// Supplies viewer ID, theme and the client object name; set only by the constructor.
        /// </summary>
        private StiMvcMobileViewerOptions options;
        #endregion

        #region Methods
        /// <summary>
        /// Makes a 50px-wide div holding a themed image named after imageName; a "Month" button is
        /// 50px tall and any other type 25px, so the two year buttons together take the height of
        /// one month button.
        /// </summary>
        private Panel ButtonDatePicker(string imageName, string buttonType)
        {
            var button = new Panel()
            {
                CssClass = "stiButton"
            };
            button.Attributes.Add("buttonName", imageName);

            // Hover class swapping is skipped when the client reports a touch device.
            button.Attributes.Add("onMouseOver", "if (!this.jsObject.options.isTouchDevice) {this.className='stiOverButton'}");
            button.Attributes.Add("onMouseOut", "if (!this.jsObject.options.isTouchDevice) {this.className='stiButton'}");

            button.Width = Unit.Pixel(50);
            button.Height = buttonType == "Month" ? Unit.Pixel(50) : Unit.Pixel(25);

            var image = new Image();
            image.Width = Unit.Pixel(50);
            image.Height = buttonType == "Month" ? Unit.Pixel(50) : Unit.Pixel(25);
            image.ImageUrl = StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}." + imageName + ".png", options.Theme.ToString()));
            button.Controls.Add(image);

            return button;
        }

        /// <summary>
        /// Cells from left to right: previous month, month name, year, year buttons (next above
        /// previous), next month.
        /// </summary>
        private Table HeaderDatePicker()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CssClass = "stiHeaderDatePicker";

            var row = new TableRow();
            table.Rows.Add(row);

            var cellPrevMonth = new TableCell();
            row.Cells.Add(cellPrevMonth);
            cellPrevMonth.Style.Add("padding", "1px");
            var btnPrevMonth = ButtonDatePicker("PrevMonth", "Month");
            // Derived from the picker's ID, which must already be set when this runs.
            btnPrevMonth.ID = ID + "PrevMonthButton";
            cellPrevMonth.Controls.Add(btnPrevMonth);

            var cellMonth = new TableCell();
            row.Cells.Add(cellMonth);
            var monthCell = new Panel();
            // The month name box is fixed at 90px and clips longer names instead of growing.
            monthCell.Width = 90;
            monthCell.Font.Bold = true;
            monthCell.Style.Add("overflow", "hidden");
            monthCell.Style.Add("text-align", "center");
            monthCell.ID = ID + "MonthCell";
            cellMonth.Controls.Add(monthCell);
            cellMonth.Style.Add("vertical-align", "middle");

            var cellYear = new TableCell();
            row.Cells.Add(cellYear);
            cellYear.Font.Bold = true;
            cellYear.Width = 32;
            cellYear.ID = ID + "YearCell";
            cellYear.Style.Add("text-align", "center");
            cellYear.Style.Add("padding", "0 3px 0 3px");

            var cellYearButtons = new TableCell();
            cellYearButtons.Style.Add("padding", "1px");
            row.Cells.Add(cellYearButtons);
            var nextYearButton = ButtonDatePicker("NextYear", "Year");
            nextYearButton.ID = ID + "NextYearButton";
            cellYearButtons.Controls.Add(nextYearButton);
            var prevYearButton = ButtonDatePicker("PrevYear", "Year");
            prevYearButton.ID = ID + "PrevYearButton";
            cellYearButtons.Controls.Add(prevYearButton);

            var cellNextMonth = new TableCell();
            cellNextMonth.Style.Add("padding", "1px");
            row.Cells.Add(cellNextMonth);
            var nextMonthButton = ButtonDatePicker("NextMonth", "Month");
            nextMonthButton.ID = ID + "NextMonthButton";
            cellNextMonth.Controls.Add(nextMonthButton);

            // All four header buttons are registered as buttons; their scripts are placed in the
            // last cell.
            foreach (var buttonId in new string[] { btnPrevMonth.ID, nextMonthButton.ID, nextYearButton.ID, prevYearButton.ID })
            {
                var js = new StiJavascript();
                js.Text = options.jsObject + "AddControl('" + buttonId + "', 'Button')";
                cellNextMonth.Controls.Add(js);
            }
            return table;
        }

        /// <summary>
        /// One row of seven 40px cells, Monday first, each showing only the first character of the
        /// localized day name; index 5 (Saturday) is blue and index 6 (Sunday) red.
        /// </summary>
        private Table CenterDatePicker()
        {
            var table = new Table();
            table.CellPadding = 0;

            var row = new TableRow();
            table.Rows.Add(row);

            var weekDays = new string[] {
                    StiLocalization.Get("A_WebViewer", "DayMonday"),
                    StiLocalization.Get("A_WebViewer", "DayTuesday"),
                    StiLocalization.Get("A_WebViewer", "DayWednesday"),
                    StiLocalization.Get("A_WebViewer", "DayThursday"),
                    StiLocalization.Get("A_WebViewer", "DayFriday"),
                    StiLocalization.Get("A_WebViewer", "DaySaturday"),
                    StiLocalization.Get("A_WebViewer", "DaySunday"),
                };

            for (int index = 0; index < 7; index++)
            {
                var cell = new TableCell();
                row.Cells.Add(cell);

                if (index == 5) cell.ForeColor = System.Drawing.Color.Blue;
                if (index == 6) cell.ForeColor = System.Drawing.Color.Red;

                // An empty localized day name would make the [0] index throw
                // IndexOutOfRangeException.
                cell.Text = weekDays[index][0].ToString();
                cell.Style.Add("max-width", "40px");
                cell.Style.Add("overflow", "hidden");
                cell.Width = 40;
                cell.Style.Add("text-align", "center");
                cell.Style.Add("font-size", "12pt");
                cell.Style.Add("font-family", "Arial");
                cell.Font.Bold = true;
            }

            return table;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();
            base.Render(writer);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Style.Add("position", "absolute");
            CssClass = "stiDatePicker";
            Style.Add("display", "none");           

            // Set before the helpers below, which build their own IDs from it.
            ID = options.ViewerID + "DatePicker";

            // January through December joined with commas and no escaping, so the attribute splits
            // back into exactly twelve entries only if no localized name contains a comma.
            var monthes = StiLocalization.Get("A_WebViewer", "MonthJanuary") + ","+
                StiLocalization.Get("A_WebViewer", "MonthFebruary") + ","+
                StiLocalization.Get("A_WebViewer", "MonthMarch") + ","+
                StiLocalization.Get("A_WebViewer", "MonthApril") + ","+
                StiLocalization.Get("A_WebViewer", "MonthMay") + ","+
                StiLocalization.Get("A_WebViewer", "MonthJune") + ","+
                StiLocalization.Get("A_WebViewer", "MonthJuly") + ","+
                StiLocalization.Get("A_WebViewer", "MonthAugust") + ","+
                StiLocalization.Get("A_WebViewer", "MonthSeptember") + ","+
                StiLocalization.Get("A_WebViewer", "MonthOctober") + ","+
                StiLocalization.Get("A_WebViewer", "MonthNovember") + ","+
                StiLocalization.Get("A_WebViewer", "MonthDecember");

            Attributes.Add("monthes", monthes);

            var mainTable = new Table();
            mainTable.CellPadding = 1;
            mainTable.CellSpacing = 0;
            
            mainTable.Style.Add("border", "0px");
            mainTable.Style.Add("position", "relative");            

            var mainTableRow = new TableRow();
            mainTable.Rows.Add(mainTableRow);

            var mainTableCell = new TableCell();
            mainTableRow.Cells.Add(mainTableCell);

            var innerTable = new Table();
            innerTable.CellSpacing = 0;
            innerTable.CellPadding = 0;

            var headerRow = new TableRow();
            innerTable.Rows.Add(headerRow);
            var headerCell = new TableCell();
            headerRow.Cells.Add(headerCell);
            headerCell.Controls.Add(HeaderDatePicker());

            var dayNamesRow = new TableRow();
            innerTable.Rows.Add(dayNamesRow);
            var dayNamesCell = new TableCell();
            dayNamesRow.Cells.Add(dayNamesCell);
            dayNamesCell.Style.Add("text-align", "center");
            dayNamesCell.Style.Add("padding", "4px");
            dayNamesCell.Controls.Add(CenterDatePicker());

            var tableRow = new TableRow();
            innerTable.Rows.Add(tableRow);
            tableRow.CssClass = "stiCenterDatePicker";
            var tableCell = new TableCell();
            tableRow.Cells.Add(tableCell);
            tableCell.Style.Add("padding", "0 6px 6px 6px");
            // Left empty here; it is reachable by the ID ending in "InnerContainer".
            tableCell.ID = ID + "InnerContainer";

            mainTableCell.Controls.Add(innerTable);
            Controls.Add(mainTable);

            var js = new StiJavascript();
            js.Text = "js" + options.ViewerID + ".AddControl('" + ID + "', 'DatePicker')";
            Controls.Add(js);
        }
        #endregion

        /// <summary>
        /// Only stores the options; the ID and markup are set up during CreateChildControls.
        /// </summary>
        public StiDatePicker(StiMvcMobileViewerOptions options)
        {
            this.options = options;
        }
    }
}
