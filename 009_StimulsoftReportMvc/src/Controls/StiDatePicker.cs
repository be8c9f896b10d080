/*
 * Renders the calendar drop-down as a hidden, absolutely positioned panel with a five-layer shadow
 * and a bordered table of three rows. The first row holds the month and year navigation buttons,
 * whose clicks call methods on a datePicker object in the browser. The second row shows one-letter
 * weekday headings, and the third is an empty cell with a known ID. The localized month names
 * travel as one comma-separated attribute, and a script line registers the picker with the
 * viewer's client object. The constructor builds nothing: the children are created each time the
 * control renders.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;

using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Mvc.Controls
{
    [ToolboxItem(false)]
	internal class StiDatePicker : Panel
    {
        /// <summary>
        /// Supplies the viewer ID, theme, fonts and border color. Every builder method reads it, so
        /// the constructor must receive a non-null value before rendering.
        /// </summary>
        private StiMvcViewerOptions options;

        #region DefaultMethods
        /// <summary>
        /// Builds the children just before the base writes the markup, so the ID, styles and
        /// children all exist only from render time on.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();
            base.Render(writer);
        }


        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.Style.Add("position", "absolute");
            this.CssClass = "stiDatePicker";
            this.Style.Add("display", "none");
            // The ID must be set before any child is built, because each child ID and the
            // registration script append to it. For a viewer ID "V1" this gives "V1DatePicker" and
            // then "V1DatePickerPrevMonthButton".
            this.ID = options.ViewerID + "DatePicker";

            // Joins the twelve localized names in calendar order, January first, with commas and
            // no spaces between them.
            string monthes = StiLocalization.Get("A_WebViewer", "MonthJanuary") + "," +
                StiLocalization.Get("A_WebViewer", "MonthFebruary") + "," +
                StiLocalization.Get("A_WebViewer", "MonthMarch") + "," +
                StiLocalization.Get("A_WebViewer", "MonthApril") + "," +
                StiLocalization.Get("A_WebViewer", "MonthMay") + "," +
                StiLocalization.Get("A_WebViewer", "MonthJune") + "," +
                StiLocalization.Get("A_WebViewer", "MonthJuly") + "," +
                StiLocalization.Get("A_WebViewer", "MonthAugust") + "," +
                StiLocalization.Get("A_WebViewer", "MonthSeptember") + "," +
                StiLocalization.Get("A_WebViewer", "MonthOctober") + "," +
                StiLocalization.Get("A_WebViewer", "MonthNovember") + "," +
                StiLocalization.Get("A_WebViewer", "MonthDecember");

            this.Attributes.Add("monthes", monthes);

            #region Menu shadow
            // Same shadow as the other drop-downs: layer i is inset i px at the top and left and
            // extends i px past the right and bottom edges.
            for (int index = 0; index < 5; index++)
            {
                Panel Shadow = new Panel();
                Shadow.CssClass = "stiMenuShadow";
                this.Controls.Add(Shadow);
                Shadow.Style.Add("right", "-" + index.ToString() + "px");
                Shadow.Style.Add("bottom", "-" + index.ToString() + "px");
                Shadow.Style.Add("left", index.ToString() + "px");
                Shadow.Style.Add("top", index.ToString() + "px");
            }
            #endregion

            #region Internal table
            // The outer one-cell table carries the 1px border in the menu border color. The inner
            // table placed in its cell stacks the header, weekday and day rows.
            Table MainTable = new Table();
            MainTable.CellPadding = 1;
            MainTable.CellSpacing = 0;
            MainTable.Style.Add("border", "1px solid " + StiMenu.GetBorderColor(options));
            MainTable.CssClass = "stiDatePickerInnerTable";
            TableRow MainRow = new TableRow();
            MainTable.Rows.Add(MainRow);
            TableCell MainCell = new TableCell();
            MainRow.Cells.Add(MainCell);

            Table InternalTable = new Table();
            InternalTable.CellSpacing = 0;
            InternalTable.CellPadding = 0;
            TableRow Row = new TableRow();
            InternalTable.Rows.Add(Row);

            #region HeaderDatePicker
            // First row: the navigation strip built by HeaderDatePicker, in a cell 25px high.
            Row.CssClass = "stiHeaderDatePicker";
            TableCell HeaderCell = new TableCell();
            Row.Cells.Add(HeaderCell);
            HeaderCell.Style.Add("margin", "2px");
            HeaderCell.Style.Add("height", "25px");
            HeaderCell.Controls.Add(HeaderDatePicker());
            #endregion

            #region CenterDatePickerHeader
            // Second row: the centered weekday headings from CenterDatePicker.
            Row = new TableRow();
            InternalTable.Rows.Add(Row);
            Row.CssClass = "stiCenterDatePicker";
            TableCell CenterCellHeader = new TableCell();
            Row.Cells.Add(CenterCellHeader);
            CenterCellHeader.Style.Add("text-align", "center");
            CenterCellHeader.Controls.Add(CenterDatePicker());
            #endregion

            #region CenterDatePicker
            // Third row: left empty on the server. It is the only row cell with an ID (the picker
            // ID plus "InnerContainer"), so it can be located by that ID.
            Row = new TableRow();
            InternalTable.Rows.Add(Row);
            Row.CssClass = "stiCenterDatePicker";
            TableCell CenterCell = new TableCell();
            Row.Cells.Add(CenterCell);
            CenterCell.Style.Add("padding", "4px");
            CenterCell.ID = this.ID + "InnerContainer";
            #endregion

            MainCell.Controls.Add(InternalTable);

            this.Controls.Add(MainTable);
            #endregion            

            // The client object name is "js" plus the viewer ID, so viewer "V1" emits
            // jsV1.AddControl('V1DatePicker', 'DatePicker').
            StiJavascript jsScript = new StiJavascript();
            jsScript.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'DatePicker')";
            this.Controls.Add(jsScript);
        }
        #endregion

        #region HeaderDatePicker
        /// <summary>
        /// Builds one navigation button as a panel wrapping a themed image. buttonType decides the
        /// size: "Month" gives 22x22 and any other value gives 22x11. It also decides the hover
        /// class, for example "stiOverYearButton", and mouse-out clears the class again.
        /// </summary>
        private Panel ButtonDatePicker(string imageName, string buttonType)
        {
            Panel ButtonCell = new Panel();
            ButtonCell.Attributes.Add("onMouseOver", "this.className='stiOver" + buttonType + "Button'");
            ButtonCell.Attributes.Add("onMouseOut", "this.className=null");
            ButtonCell.Width = Unit.Pixel(22);
            ButtonCell.Height = (buttonType == "Month") ? Unit.Pixel(22) : Unit.Pixel(11);

            Image buttonImage = new Image();
            buttonImage.Style.Add("vertical-align", "top");
            buttonImage.Width = Unit.Pixel(22);
            buttonImage.Height = (buttonType == "Month") ? Unit.Pixel(22) : Unit.Pixel(11);
            // The image name is appended to the "Themes.{0}." pattern, and the theme fills the
            // placeholder; for theme T and "PrevMonth.gif" the resource is
            // "Themes.T.PrevMonth.gif".
            buttonImage.ImageUrl = StiMvcHelper.GetWebResourceUrl(string.Format("Themes.{0}." + imageName, options.Theme));

            ButtonCell.Controls.Add(buttonImage);
            return ButtonCell;
        }

        /// <summary>
        /// Lays out one row of five cells, left to right: previous month, month label, year label,
        /// the stacked year buttons, and next month. Each button and label gets an ID derived from
        /// the picker ID. Each click calls a method on the element's datePicker property, so that
        /// property must exist in the browser by the time of the click.
        /// </summary>
        private Table HeaderDatePicker()
        {
            Table Buttons = new Table();
            Buttons.CellPadding = 0;
            Buttons.Style.Add("margin", "0 2px 0 2px");
            Buttons.Style.Add("table-layout", "fixed");

            TableRow RowButtons = new TableRow();
            Buttons.Rows.Add(RowButtons);

            #region Prev month button
            TableCell PrevMonthCell = new TableCell();
            RowButtons.Cells.Add(PrevMonthCell);
            PrevMonthCell.Width = 22;
            PrevMonthCell.Height = 26;

            Panel PrevMonthButton = ButtonDatePicker("PrevMonth.gif", "Month");
            PrevMonthButton.ID = this.ID + "PrevMonthButton";
            PrevMonthButton.Attributes.Add("onClick", "this.datePicker.prevMonth();");

            PrevMonthCell.Controls.Add(PrevMonthButton);                        
            #endregion

            #region Month cell
            TableCell MonthCell = new TableCell();
            RowButtons.Cells.Add(MonthCell);

            // The month label is fixed at 60px and clips overflow, so a long localized month name
            // is cut off instead of widening the strip.
            Panel MonthLabel = new Panel();
            MonthLabel.Width = 60;
            MonthLabel.Style.Add("overflow", "hidden");
            MonthLabel.Style.Add("text-align", "center");
            MonthLabel.ID = this.ID + "MonthCell";

            MonthCell.Controls.Add(MonthLabel);
            MonthCell.Style.Add("vertical-align", "middle");

            #endregion

            #region Year cell
            TableCell YearCell = new TableCell();
            RowButtons.Cells.Add(YearCell);
            YearCell.Width = 32;
            // No year text is set on the server; only the derived ID marks this cell.
            YearCell.ID = this.ID + "YearCell";
            YearCell.Style.Add("text-align", "center");
            #endregion

            #region Next year button
            // Both 11px-high year buttons share one 22px-wide cell, next year above previous year,
            // so together they match the 22px height of a month button.
            TableCell NextYearCell = new TableCell();
            RowButtons.Cells.Add(NextYearCell);
            NextYearCell.Width = 22;

            Panel NextYearButton = ButtonDatePicker("NextYear.gif", "Year");
            NextYearButton.ID = this.ID + "NextYearButton";
            NextYearButton.Attributes.Add("onClick", "this.datePicker.nextYear();");
            NextYearCell.Controls.Add(NextYearButton);

            Panel PrevYearButton = ButtonDatePicker("PrevYear.gif", "Year");
            PrevYearButton.ID = this.ID + "PrevYearButton";
            PrevYearButton.Attributes.Add("onClick", "this.datePicker.prevYear();");
            NextYearCell.Controls.Add(PrevYearButton);
            #endregion

            #region Next month button
            TableCell NextMonthCell = new TableCell();
            RowButtons.Cells.Add(NextMonthCell);
            NextMonthCell.Width = 22;

            Panel NextMonthButton = ButtonDatePicker("NextMonth.gif", "Month");
            NextMonthButton.ID = this.ID + "NextMonthButton";
            NextMonthButton.Attributes.Add("onClick", "this.datePicker.nextMonth();");

            NextMonthCell.Controls.Add(NextMonthButton);
            #endregion

            return Buttons;
        }
        #endregion

        #region CenterDatePicker
        /// <summary>
        /// Builds the weekday heading row in Monday-first order, showing one bold 12px character
        /// per day in the toolbar font.
        /// </summary>
        private Table CenterDatePicker()
        {
            Table Weeks = new Table();
            Weeks.CellPadding = 0;
            Weeks.Style.Add("margin", "3px");
            Weeks.Style.Add("table-layout", "fixed");

            TableRow RowWeeks = new TableRow();
            Weeks.Rows.Add(RowWeeks);

            string[] dates = new string[] {
                    StiLocalization.Get("A_WebViewer", "DayMonday"),
                    StiLocalization.Get("A_WebViewer", "DayTuesday"),
                    StiLocalization.Get("A_WebViewer", "DayWednesday"),
                    StiLocalization.Get("A_WebViewer", "DayThursday"),
                    StiLocalization.Get("A_WebViewer", "DayFriday"),
                    StiLocalization.Get("A_WebViewer", "DaySaturday"),
                    StiLocalization.Get("A_WebViewer", "DaySunday")};

            for (int i = 0; i < 7; i++)
            {
                TableCell CellWeeks = new TableCell();
                RowWeeks.Cells.Add(CellWeeks);
                // In this Monday-first array, index 5 is Saturday (blue) and index 6 is Sunday
                // (red).
                if (i == 5)
                {
                    CellWeeks.ForeColor = System.Drawing.Color.Blue;
                }
                if (i == 6)
                {
                    CellWeeks.ForeColor = System.Drawing.Color.Red;
                }
                // Keeps only the first character of the localized name; an empty localized name
                // would make this index throw.
                CellWeeks.Text = dates[i][0].ToString();
                // Each column is held at 22px, the same as a navigation button, and anything wider
                // is clipped.
                CellWeeks.Style.Add("max-width", "22px");
                CellWeeks.Style.Add("overflow", "hidden");
                CellWeeks.Width = 22;
                CellWeeks.Style.Add("text-align", "center");
                CellWeeks.Font.Size = new FontUnit(12, UnitType.Pixel);
                CellWeeks.Font.Name = options.ToolbarFontFamily;
                CellWeeks.Font.Bold = true;
            }

            return Weeks;
        }
        #endregion

        /// <summary>
        /// Only stores the options. The ID stays unset until CreateChildControls runs at render
        /// time.
        /// </summary>
        public StiDatePicker(StiMvcViewerOptions options)
        {
            this.options = options;
        }
    }
}
