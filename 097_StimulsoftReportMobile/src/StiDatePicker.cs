#if MVC
using System.ComponentModel.DataAnnotations;
#endif
using System.Drawing;
using System.Web;
#if !MONO
using System.Web.Script.Serialization;
#endif
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Mobile
{
    internal class StiDatePicker : Panel
    {
        #region Properties
        private StiMobileViewer viewer;
        #endregion

        #region Methods.Controls
        private Panel ButtonDatePicker(string imageName, string buttonType)
        {
            var button = new Panel();
            button.CssClass = "stiButton";
            button.Attributes.Add("buttonName", imageName);
            button.Attributes.Add("onMouseOver", "if (!this.jsObject.options.isTouchDevice) {this.className='stiOverButton'}");
            button.Attributes.Add("onMouseOut", "if (!this.jsObject.options.isTouchDevice) {this.className='stiButton'}");
            button.Width = Unit.Pixel(50);
            button.Height = buttonType == "Month" ? Unit.Pixel(50) : Unit.Pixel(25);

            var image = new System.Web.UI.WebControls.Image();
            image.Width = Unit.Pixel(50);
            image.Height = buttonType == "Month" ? Unit.Pixel(50) : Unit.Pixel(25);
            image.ImageUrl = viewer.GetImageUrl(imageName + ".png", false);
            button.Controls.Add(image);

            return button;
        }

        private Table HeaderDatePicker()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.CssClass = "stiHeaderDatePicker";
            var row = new TableRow();
            table.Rows.Add(row);

            var cell1 = new TableCell();
            row.Cells.Add(cell1);
            cell1.Style.Add("padding", "2px 0px 0px 2px");
            cell1.Style.Add("vertical-align", "top");
            var buttonPrevMonth = ButtonDatePicker("PrevMonth", "Month");
            buttonPrevMonth.ID = "DatePickerPrevMonthButton";
            cell1.Controls.Add(buttonPrevMonth);

            var cell2 = new TableCell();
            row.Cells.Add(cell2);
            var divMonth = new Panel();
            divMonth.Width = 90;
            divMonth.Font.Bold = true;
            divMonth.Style.Add("overflow", "hidden");
            divMonth.Style.Add("text-align", "center");
            divMonth.ID = "DatePickerMonthCell";
            cell2.Controls.Add(divMonth);
            cell2.Style.Add("vertical-align", "middle");

            var cell3 = new TableCell();
            row.Cells.Add(cell3);
            cell3.Font.Bold = true;
            cell3.Width = 32;
            cell3.ID = "DatePickerYearCell";
            cell3.Style.Add("text-align", "center");
            cell3.Style.Add("padding", "0 3px 0 3px");

            var cell4 = new TableCell();
            cell4.Style.Add("padding", "1px 1px 2px 1px");
            cell4.Style.Add("vertical-align", "top");
            row.Cells.Add(cell4);
            var buttonNextYear = ButtonDatePicker("NextYear", "Year");
            buttonNextYear.ID = "DatePickerNextYearButton";
            cell4.Controls.Add(buttonNextYear);
            var buttonPrevYear = ButtonDatePicker("PrevYear", "Year");
            buttonPrevYear.ID = "DatePickerPrevYearButton";
            cell4.Controls.Add(buttonPrevYear);

            var cell5 = new TableCell();
            cell5.Style.Add("padding", "2px 2px 0px 0px");
            cell5.Style.Add("vertical-align", "top");
            row.Cells.Add(cell5);
            var buttonNextMonth = ButtonDatePicker("NextMonth", "Month");
            buttonNextMonth.ID = "DatePickerNextMonthButton";
            cell5.Controls.Add(buttonNextMonth);

            return table;
        }

        private Table CenterDatePicker()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            var row = new TableRow();
            table.Rows.Add(row);

            string[] days = new string[]
			{
				StiLocalization.Get("A_WebViewer", "DayMonday"), 
				StiLocalization.Get("A_WebViewer", "DayTuesday"), 
				StiLocalization.Get("A_WebViewer", "DayWednesday"), 
				StiLocalization.Get("A_WebViewer", "DayThursday"), 
				StiLocalization.Get("A_WebViewer", "DayFriday"), 
				StiLocalization.Get("A_WebViewer", "DaySaturday"), 
				StiLocalization.Get("A_WebViewer", "DaySunday")
			};

            for (int index = 0; index < 7; index++)
            {
                var cell = new TableCell();
                row.Cells.Add(cell);
                if (index == 5) cell.ForeColor = Color.Blue;
                if (index == 6) cell.ForeColor = Color.Red;
                cell.Text = days[index][0].ToString();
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
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.Style.Add("position", "absolute");
            this.CssClass = "stiDatePicker";
            this.Style.Add("display", "none");
            this.ID = "DatePicker";
            string monthes =
                StiLocalization.Get("A_WebViewer", "MonthJanuary") + "," +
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

            //main table
            var table = new Table();
            table.CellPadding = 1;
            table.CellSpacing = 0;
            table.Style.Add("border", "0px");
            table.Style.Add("position", "relative");
            var mainRow = new TableRow();
            table.Rows.Add(mainRow);
            var mainCell = new TableCell();
            mainRow.Cells.Add(mainCell);

            var innerTable = new Table();
            innerTable.CellSpacing = 0;
            innerTable.CellPadding = 0;

            var innerRow = new TableRow();
            innerTable.Rows.Add(innerRow);
            var innerCell = new TableCell();
            innerRow.Cells.Add(innerCell);
            innerCell.Controls.Add(HeaderDatePicker());

            //row 2
            var secondRow = new TableRow();
            innerTable.Rows.Add(secondRow);
            secondRow.CssClass = "stiCenterDatePicker";
            var secondRowCell = new TableCell();
            secondRow.Cells.Add(secondRowCell);
            secondRowCell.Style.Add("text-align", "center");
            secondRowCell.Style.Add("padding", "4px 0px 4px 6px");
            secondRowCell.Controls.Add(CenterDatePicker());

            //row 3
            var thirdRow = new TableRow();
            innerTable.Rows.Add(thirdRow);
            thirdRow.CssClass = "stiCenterDatePicker";
            var thirdRowCell = new TableCell();
            thirdRow.Cells.Add(thirdRowCell);
            thirdRowCell.Style.Add("padding", "0 6px 6px 6px");
            thirdRowCell.ID = "DatePickerInnerContainer";

            mainCell.Controls.Add(innerTable);

            this.Controls.Add(table);
        }
        #endregion

        #region Constructor
        public StiDatePicker(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
