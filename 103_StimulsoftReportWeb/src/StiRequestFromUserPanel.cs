/*
 * Builds the server-side ASP.NET control tree for a report's parameter panel and turns the string
 * that the panel posts back into typed report variable values. The constructor stores the viewer,
 * the variable list and the report, then calls UpdateControls. When the viewer shows the request
 * panel, UpdateControls runs CreateControlsVariables, which lays out one row per variable and adds
 * a hidden date picker, hidden drop-down menus and shadow tables to this panel's own Controls.
 * While the rows are built, AddStartValue and AddStartValuesItemsList collect JavaScript array
 * literals. These end up as attributes on the main panel and inside the Reset button's click
 * handler, so that button is created only after every row exists. ProcessParams splits a posted
 * string, and SetValueVariable converts each part by the Type recorded in typesVariables during
 * building.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Web
{
	#region StiRequestFromUserPanel
	internal sealed class StiRequestFromUserPanel : Panel
	{
		#region Fields
		Unit heightElement = new Unit(22);
		
		/// <summary>
		/// Font size of 12 pixels, shared by the labels, the date picker, the drop-down menu items
		/// and the null checkboxes.
		/// </summary>
		FontUnit fontSizeElement = new FontUnit(12, UnitType.Pixel);
		
		/// <summary>
		/// Two tables that receive the variable rows. UpdateControls replaces both with fresh
		/// tables before each build, and CreateMainPanel places the first one, or both, into the
		/// middle row of the panel frame.
		/// </summary>
		Table[] columns = new Table[2];

		/// <summary>
		/// Number of rows a column holds before CreateControlsVariables moves on to the second
		/// column. CreateMainPanel overwrites it when there are more than five variables, for
		/// example with 7 variables it becomes 4.
		/// </summary>
		int maxCountInColumn = 5;
		
		/// <summary>
		/// Variable names joined by "+*+*+", rebuilt by CreateArraysForJava and exposed as the
		/// panel's allVariablesNames attribute.
		/// </summary>
		string allVariablesNames = string.Empty;
		
		/// <summary>
		/// Comma-separated JavaScript entries of the form ['id', 'value', 'parsedDate'].
		/// CreateControlsVariables wraps them in brackets once all rows exist, and the result goes
		/// into the Reset handler and a panel attribute.
		/// </summary>
		string allStartValues = string.Empty;

		/// <summary>
		/// One ['name','kind'] entry for each list-typed variable that received a drop-down menu.
		/// It stays index-aligned with allListMenuStartValues because AddStartValuesItemsList
		/// appends to both in the same call.
		/// </summary>
		string allListMenuNames = string.Empty;
		
		/// <summary>
		/// The item arrays of those same list variables, in the same order as allListMenuNames, so
		/// entry i of each describes one variable.
		/// </summary>
		string allListMenuStartValues = string.Empty;
		
		/// <summary>
		/// JavaScript literal of three [normal, hover] image URL pairs, set by CreateArraysForJava
		/// before any menu or the Reset button is built, because both embed it in click handlers.
		/// </summary>
		string imagesForButtons = string.Empty;
		#endregion

		#region Methods.Create
		/// <summary>
		/// Creates a buttons in datePicker.
		/// </summary>
		/// <param name="imageName">Name of image.</param>
		private Table CreateButtonDatePicker(string imageName, string buttonType)
		{
			// Wraps a single image panel in a one-cell table so that callers can attach onClick to
			// the returned table. "Month" buttons are 22 by 22 pixels. Any other type, which the
			// header uses for the year arrows, is 22 by 11, so two of them stack in one 22-pixel
			// cell.
			Table tableButtonDatePicker = new Table();
			tableButtonDatePicker.CellPadding = 0;
			tableButtonDatePicker.CellSpacing = 0;

			TableRow tableButtonDatePickerRow0 = new TableRow();
			tableButtonDatePicker.Rows.Add(tableButtonDatePickerRow0);

			TableCell tableButtonDatePickerRow0Cell0 = new TableCell();
			tableButtonDatePickerRow0.Cells.Add(tableButtonDatePickerRow0Cell0);

			Panel button = new Panel();
			// The button type is passed to the client hover handler, so month and year buttons can
			// get different hover images.
			button.Attributes.Add("onMouseOver", "OverButtonDatePicker(this, '" + buttonType + "')");
			button.Attributes.Add("onMouseOut", "OutButtonDatePicker(this)");
			button.Width = Unit.Pixel(22);
			button.Height = buttonType == "Month"? Unit.Pixel(22) : Unit.Pixel(11);

			Image image = new Image();
			image.Width = Unit.Pixel(22);
			image.Height = buttonType == "Month"? Unit.Pixel(22) : Unit.Pixel(11);
			image.ImageUrl = viewer.GetImageUrl(imageName, true);
            button.Controls.Add(image);
			tableButtonDatePickerRow0Cell0.Controls.Add(button);

			return tableButtonDatePicker;
		}

		/// <summary>
		/// Creates a header in datePicker.
		/// </summary>
		private Table CreateHeaderDatePicker()
		{
			// Lays out five header cells in this order: previous-month button, month name, year,
			// stacked year up/down buttons, next-month button. The month and year cells stay empty
			// and carry IDs built from viewer.ClientID, so client script can find and fill them.
			Table datePickerHeader = new Table();
			datePickerHeader.CellPadding = 0;
			datePickerHeader.Style.Add("margin", "0 2px 0 2px");
			datePickerHeader.Font.Size = fontSizeElement;
			datePickerHeader.Font.Name = viewer.DropDownMenuFontFamily;
			datePickerHeader.Style.Add("table-layout", "fixed");

			TableRow datePickerHeaderRow0 = new TableRow();
			datePickerHeader.Rows.Add(datePickerHeaderRow0);

			TableCell datePickerHeaderRow0Cell0 = new TableCell();
			datePickerHeaderRow0.Cells.Add(datePickerHeaderRow0Cell0);
			datePickerHeaderRow0Cell0.Width = 22;
			datePickerHeaderRow0Cell0.Height = 26;

			Table buttonDatePickerPrevMonth = CreateButtonDatePicker("prevMonth.gif", "Month");
			// Each navigation button sends ChangeDatePicker a command string naming the pressed
			// button. The client tells the four buttons apart only by that string.
			buttonDatePickerPrevMonth.Attributes.Add("onClick", "ChangeDatePicker('" + viewer.ClientID + "', 'pressLeftButton')");
			datePickerHeaderRow0Cell0.Controls.Add(buttonDatePickerPrevMonth);

			TableCell datePickerHeaderRow0Cell1 = new TableCell();
			datePickerHeaderRow0.Cells.Add(datePickerHeaderRow0Cell1);
			datePickerHeaderRow0Cell1.Width = 60;
			// The month and year cell IDs must match what the client date picker script looks up.
			// Changing the suffixes here breaks the month and year display.
			datePickerHeaderRow0Cell1.ID = viewer.ClientID + "_monthDatePicker";
			datePickerHeaderRow0Cell1.Style.Add("text-align", "center");
			datePickerHeaderRow0Cell1.Style.Add("overflow", "hidden");


			TableCell datePickerHeaderRow0Cell2 = new TableCell();
			datePickerHeaderRow0.Cells.Add(datePickerHeaderRow0Cell2);
			datePickerHeaderRow0Cell2.Width = 32;
			datePickerHeaderRow0Cell2.ID = viewer.ClientID + "_yearDatePicker";
			datePickerHeaderRow0Cell2.Style.Add("text-align", "center");

			TableCell datePickerHeaderRow0Cell3 = new TableCell();
			datePickerHeaderRow0.Cells.Add(datePickerHeaderRow0Cell3);
			datePickerHeaderRow0Cell3.Width = 22;

			// The up and down year buttons go into the same cell. Each is 11 pixels high, so
			// together they fill the 22-pixel column.
			Table tableButtonsYears = CreateButtonDatePicker("nextYear.gif", "Year");
			tableButtonsYears.Attributes.Add("onClick", "ChangeDatePicker('" + viewer.ClientID + "', 'pressUpButton')");
			datePickerHeaderRow0Cell3.Controls.Add(tableButtonsYears);

			Table buttonDatePickerDownYear = CreateButtonDatePicker("prevYear.gif", "Year");
			buttonDatePickerDownYear.Attributes.Add("onClick", "ChangeDatePicker('" + viewer.ClientID + "', 'pressDownButton')");
			datePickerHeaderRow0Cell3.Controls.Add(buttonDatePickerDownYear);

			TableCell datePickerHeaderRow0Cell4 = new TableCell();
			datePickerHeaderRow0.Cells.Add(datePickerHeaderRow0Cell4);
			datePickerHeaderRow0Cell4.Width = 22;

			Table buttonDatePickerNextMonth = CreateButtonDatePicker("nextMonth.gif", "Month");
			buttonDatePickerNextMonth.Attributes.Add("onClick", "ChangeDatePicker('" + viewer.ClientID + "', 'pressRightButton')");
			datePickerHeaderRow0Cell4.Controls.Add(buttonDatePickerNextMonth);

			return datePickerHeader;
		}

		/// <summary>
		/// Creates a space in datePicker.
		/// </summary>
		private Table CreateCenterDatePicker()
		{
			// Builds a header row of seven weekday initials, then a fixed 6 by 7 grid of day cells
			// that the client fills for the month being shown.
			Table datePickerCenter = new Table();
			datePickerCenter.CellPadding = 0;
			datePickerCenter.Style.Add("margin", "3px");
			datePickerCenter.Font.Size = fontSizeElement;
			datePickerCenter.Font.Name = viewer.DropDownMenuFontFamily;
			datePickerCenter.Style.Add("table-layout", "fixed");

			TableRow datePickerCenterRow0 = new TableRow();
			datePickerCenter.Rows.Add(datePickerCenterRow0);

			// The weekday list starts on Monday, so column 0 is Monday and column 6 is Sunday.
			string[] namesColumns = new string[]
			{
				viewer.GetLocalization("A_WebViewer", "DayMonday"),
				viewer.GetLocalization("A_WebViewer", "DayTuesday"),
				viewer.GetLocalization("A_WebViewer", "DayWednesday"),
				viewer.GetLocalization("A_WebViewer", "DayThursday"),
				viewer.GetLocalization("A_WebViewer", "DayFriday"),
				viewer.GetLocalization("A_WebViewer", "DaySaturday"),
				viewer.GetLocalization("A_WebViewer", "DaySunday")
			};

			for (int colCounter = 0; colCounter < 7; colCounter++)
			{
				TableCell datePickerRow0Cell = new TableCell();
                datePickerCenterRow0.Cells.Add(datePickerRow0Cell);
				// Column 5 (Saturday) is drawn in blue and column 6 (Sunday) in red, which follows
				// from the Monday-first order above.
				if (colCounter == 5) datePickerRow0Cell.ForeColor = System.Drawing.Color.Blue;
				if (colCounter == 6) datePickerRow0Cell.ForeColor = System.Drawing.Color.Red;
				// Only the first character of each localized day name is shown. A localized name
				// that came back empty would throw IndexOutOfRangeException here.
				datePickerRow0Cell.Text = namesColumns[colCounter][0].ToString();
				datePickerRow0Cell.Style.Add("max-width", "22px");
				datePickerRow0Cell.Style.Add("overflow", "hidden");
				datePickerRow0Cell.Width = 22;
				datePickerRow0Cell.Style.Add("text-align", "center");
				datePickerRow0Cell.Font.Size = fontSizeElement;
				datePickerRow0Cell.Font.Name = viewer.DropDownMenuFontFamily;
				datePickerRow0Cell.Font.Bold = true;
			}

			// Runs rows 0 through 5 inclusive, six weeks of 42 cells, so any month fits whatever
			// weekday it starts on.
			for (int rowCounter = 0; rowCounter <= 5; rowCounter++)
			{
				TableRow datePickerRow = new TableRow();
				datePickerCenter.Rows.Add(datePickerRow);

				for (int colCounter = 0; colCounter < 7; colCounter++)
				{
					TableCell datePickerRowCell = new TableCell();
					datePickerRow.Cells.Add(datePickerRowCell);
					// Numbers the cells 0 to 41 in row-major order. For example, row 2, column 3
					// gives 2*7+3 = 17 and the ID suffix "_cellDay17", which client script uses to
					// address each day cell.
					int p = rowCounter * 7 + colCounter;
					datePickerRowCell.ID = viewer.ClientID + "_cellDay" + p.ToString();
					datePickerRowCell.Style.Add("text-align", "center");
					datePickerRowCell.Style.Add("max-width", "22px");
					datePickerRowCell.Font.Size = fontSizeElement;
					datePickerRowCell.Font.Name = viewer.DropDownMenuFontFamily;
					datePickerRowCell.Width = 22;
					datePickerRowCell.Height = 22;
					datePickerRowCell.Text = p.ToString();
					datePickerRow.Controls.Add(datePickerRowCell);
				}
			}

			return datePickerCenter;
		}
		/// <summary>
		/// Creates a datePicker.
		/// </summary>
		private Table CreateDatePicker()
		{
			// Builds the single shared date picker. It starts with display:none and carries the ID
			// ClientID + "_datePicker", so client code can show it next to whichever date button
			// was clicked.
			Table datePicker = new Table();

			datePicker.Font.Size = fontSizeElement;
			datePicker.Font.Name = viewer.DropDownMenuFontFamily;
			datePicker.CssClass = "datePicker";
			datePicker.Style.Add("display", "none");
			datePicker.ID = viewer.ClientID + "_datePicker";
			datePicker.CellPadding = 1;
			datePicker.CellSpacing = 0;

			// The twelve localized month names are joined with commas into one attribute, and the
			// client reads them by splitting on commas. A localized month name containing a comma
			// would therefore shift every later month.
			string months =
				viewer.GetLocalization("A_WebViewer", "MonthJanuary") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthFebruary") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthMarch") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthApril") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthMay") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthJune") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthJuly") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthAugust") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthSeptember") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthOctober") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthNovember") + "," +
				viewer.GetLocalization("A_WebViewer", "MonthDecember");
			datePicker.Attributes.Add("months", months);

			// The short-date and long-time patterns of the server's current culture are passed to
			// the client as "date,time". Under en-US that is "M/d/yyyy,h:mm:ss tt". This tells
			// client code how the values written by ToShortDateString and ToLongTimeString
			// elsewhere are laid out.
			System.Globalization.CultureInfo mCurCulture = System.Globalization.CultureInfo.CurrentCulture;
			string shortDatePattern = mCurCulture.DateTimeFormat.ShortDatePattern;
			string longTimePattern = mCurCulture.DateTimeFormat.LongTimePattern;
			datePicker.Attributes.Add("patterns", shortDatePattern + "," + longTimePattern);

            TableRow datePickerRow0 = new TableRow();
            datePicker.Rows.Add(datePickerRow0);

			TableCell datePickerRow0Cell0 = new TableCell();
            datePickerRow0.Cells.Add(datePickerRow0Cell0);

			// Create table with header and buttons "Prev" and "Next"
			Table headerDatePickerTable = new Table();
            headerDatePickerTable.CellSpacing = 0;
            headerDatePickerTable.CellPadding = 0;

            TableRow headerDatePickerTableRow0 = new TableRow();
            headerDatePickerTable.Rows.Add(headerDatePickerTableRow0);
			headerDatePickerTableRow0.CssClass = "headerDatePicker";

            TableCell headerDatePickerTableRow0Cell0 = new TableCell();
            headerDatePickerTableRow0.Cells.Add(headerDatePickerTableRow0Cell0);
			headerDatePickerTableRow0Cell0.Style.Add("margin", "2px");
            headerDatePickerTableRow0Cell0.Height = 25;

			Table headerDatePickerTableCell0 = CreateHeaderDatePicker();
			headerDatePickerTableRow0Cell0.Controls.Add(headerDatePickerTableCell0);

			// Create row with calendar space
            TableRow datePickerTableRow0 = new TableRow();
            headerDatePickerTable.Rows.Add(datePickerTableRow0);
			datePickerTableRow0.CssClass = "centerDatePicker";

            TableCell datePickerTableRow0Cell0 = new TableCell();
            datePickerTableRow0.Cells.Add(datePickerTableRow0Cell0);

			Table datePickerTableCell0 = CreateCenterDatePicker();

			datePickerTableRow0Cell0.Style.Add("text-align", "center");
			datePickerTableRow0Cell0.Controls.Add(datePickerTableCell0);

			datePickerRow0Cell0.Controls.Add(headerDatePickerTable);

			return datePicker;
		}

		/// <summary>
		/// Creates a text of using operation.
		/// </summary>
		private  TextBox CreateTextBoxFrom(StiVariable variable, int width)
		{
			// Builds the "from" box. CreateControlsVariables places it only for Range variables.
			// The text comes from the range's FromObject, and the box registers its start value so
			// that Reset can restore it.
			TextBox textBoxFrom = new TextBox();
			textBoxFrom.ID = viewer.ClientID + variable.Name + "_textBoxFrom";
			textBoxFrom.ReadOnly = !variable.DialogInfo.AllowUserValues;
			textBoxFrom.Text = string.Empty;
			string parseDateTypeArrayText = string.Empty;
			string textBoxFromText = string.Empty;
			object currentValue = null;
			textBoxFrom.Attributes.Add("onchange", "StiOnChangeTextBox(this)");
			// When the variable is initialized from a serialized value and a report is present,
			// the variable is switched to InitBy.Value with the report's current value. Value and
			// ValueObject then reflect the report. The previous ValueObject is saved in
			// currentValue and put back at the end.
			if (variable.InitBy == StiVariableInitBy.SerializeableValue && report != null)
			{
				currentValue = variable.ValueObject;
				variable.InitBy = StiVariableInitBy.Value;
				variable.ValueObject = report[variable.Name];
			}
			if (variable.Value != null && variable.ValueObject != null)
			{
				// The type is matched by name, so any type whose name contains "Range" (IntRange,
				// DateTimeRange and so on) must have a ValueObject castable to Range.
				if (variable.Type.ToString().IndexOf("Range") != -1)
				{
					textBoxFromText = ((Range)variable.ValueObject).FromObject.ToString();
				}
				// The CSS class and width are applied only when a value exists. A variable with a
				// null value gets a box without either.
				textBoxFrom.CssClass = "ParametersTextBoxes";
				textBoxFrom.Width = width;
				if (variable.Type == typeof(CharRange))
				{
					textBoxFrom.MaxLength = 1;
				}
				if (variable.Type == typeof(ByteRange))
				{
					// An empty "from" value of a ByteRange is shown as "0".
					textBoxFromText = ((Range)variable.ValueObject).FromObject.ToString() == string.Empty ? "0" : ((Range)variable.ValueObject).FromObject.ToString();
				}
				if (variable.Type == typeof(DateTimeRange))
				{
					// For DateTimeRange the parsed form "year_month_day_hour_minute_second" goes
					// to the ParseDateTime attribute. Date mode shows only the culture's short
					// date and Time mode only the long time. Any other mode keeps the
					// FromObject.ToString() text set above.
					parseDateTypeArrayText = ParseDateToString((DateTime)((Range)variable.ValueObject).FromObject);
					string dateTimeType = variable.DialogInfo.DateTimeType.ToString();
					if (dateTimeType == "Date")
					{
						DateTime date = (DateTime)((Range)variable.ValueObject).FromObject;
						date = date.Date;
						textBoxFromText = date.ToShortDateString();
					}
					if (dateTimeType == "Time")
					{
						DateTime time = (DateTime)((Range)variable.ValueObject).FromObject;
						textBoxFromText = time.ToLongTimeString();
					}
				}
			}
			textBoxFrom.Text = textBoxFromText;
			// Value_ records the initial text and ParseDateTime records the parsed date, both for
			// client script. AddStartValue then records the same pair for Reset.
			textBoxFrom.Attributes.Add("Value_", textBoxFromText);
			textBoxFrom.Attributes.Add("ParseDateTime", parseDateTypeArrayText);
			AddStartValue(textBoxFrom.ID, textBoxFromText, parseDateTypeArrayText);
			// The serialized initialization is restored only when the saved ValueObject was not
			// null. The variable then leaves this method as it came in.
			if (currentValue != null)
			{
				variable.InitBy = StiVariableInitBy.SerializeableValue;
				variable.ValueObject = currentValue;
			}
			return textBoxFrom;
		}

		/// <summary>
		/// Creates a text of using operation.
		/// </summary>
		private TextBox CreateTextBoxTo(StiVariable variable, int width)
		{
			// Builds the main value box, which every non-bool variable shows. For ranges it holds
			// the "to" end, for lists the joined items, and otherwise the single value.
			TextBox textBoxFrom = new TextBox();
			textBoxFrom.ID = viewer.ClientID + variable.Name + "_textBoxTo";
			textBoxFrom.ReadOnly = !variable.DialogInfo.AllowUserValues;
			// List types stay read-only even when user values are allowed. Their items are edited
			// inside the drop-down built by CreateDropDownMenu, and CreateControlsVariables writes
			// the joined list into this box.
			if (variable.Type.ToString().IndexOf("List") != -1 && variable.DialogInfo.AllowUserValues)
			{
				textBoxFrom.ReadOnly = true;
			}
			textBoxFrom.CssClass = "ParametersTextBoxes";
			textBoxFrom.Width = width;
			textBoxFrom.Text = string.Empty;
			textBoxFrom.Attributes.Add("onchange", "StiOnChangeTextBox(this)");
			string parseDateTypeArrayText = string.Empty;
			string textBoxFromText = string.Empty;
			object currentValue = null;
			// Same temporary switch to the report's current value as in CreateTextBoxFrom,
			// reversed at the end of the method.
			if (variable.InitBy == StiVariableInitBy.SerializeableValue && report != null)
			{
				currentValue = variable.ValueObject;
				variable.InitBy = StiVariableInitBy.Value;
				variable.ValueObject = report[variable.Name];
			}
			if (variable.Value != null && variable.ValueObject != null)
			{
				// Chooses the source of the text. Ranges use ToObject. Non-list variables use the
				// first DialogInfo key when keys exist, otherwise Value. Lists leave the text
				// empty here.
				if (variable.Type.ToString().IndexOf("Range") != -1)
				{
					textBoxFromText = ((Range)variable.ValueObject).ToObject.ToString();
				}
				else if (variable.Type.ToString().IndexOf("List") == -1)
				{
					if (null != variable.DialogInfo.Keys && variable.DialogInfo.Keys.Length > 0) 
						textBoxFromText = variable.DialogInfo.Keys[0].ToString();
					else 
					{
						textBoxFromText = variable.Value;
						textBoxFrom.Text = textBoxFromText;
					}
				}
				// Date-like types are reformatted by DateTimeType. DateAndTime uses the full
				// ToString, Date the short date of the date part, and Time the long time. The
				// parsed "year_month_day_..." form is recorded as well.
				if (variable.Type == typeof(DateTime) ||
					variable.Type == typeof(DateTime?) ||
					variable.Type == typeof(DateTimeRange))
				{
					string dateTimeType = variable.DialogInfo.DateTimeType.ToString();
					if (variable.Type == typeof(DateTimeRange))
					{
						parseDateTypeArrayText = ParseDateToString((DateTime)((Range)variable.ValueObject).ToObject);
						if (dateTimeType == "DateAndTime")
						{
							DateTime dateAndTime = (DateTime)((Range)variable.ValueObject).ToObject;
							textBoxFromText = dateAndTime.ToString();
						}
						if (dateTimeType == "Date")
						{
							DateTime date = (DateTime)((Range)variable.ValueObject).ToObject;
							date = date.Date;
							textBoxFromText = date.ToShortDateString();
						}
						if (dateTimeType == "Time")
						{
							DateTime time = (DateTime)((Range)variable.ValueObject).ToObject;
							textBoxFromText = time.ToLongTimeString();
						}
					}
					else
					{
						parseDateTypeArrayText = ParseDateToString((DateTime)variable.ValueObject);
						if (dateTimeType == "DateAndTime")
						{
							textBoxFromText = variable.ValueObject.ToString();
						}
						if (dateTimeType == "Date")
						{
							DateTime date = (DateTime)variable.ValueObject;
							date = date.Date;
							textBoxFromText = date.ToShortDateString();
						}
						if (dateTimeType == "Time")
						{
							DateTime time = (DateTime)variable.ValueObject;
							textBoxFromText = time.ToLongTimeString();
						}
					}
				}
				// Char types, single or range, get MaxLength 1, so the box accepts one character.
				if (variable.Type == typeof(char) ||
					variable.Type == typeof(char?) ||
					variable.Type == typeof(CharRange))
				{
					textBoxFrom.MaxLength = 1;
				}
				// For byte types an empty Value becomes "0". ByteRange then uses its ToObject,
				// with the same empty-to-"0" rule.
				if (variable.Type == typeof(byte) ||
					variable.Type == typeof(byte?) ||
					variable.Type == typeof(ByteRange))
				{
					textBoxFromText = variable.Value == string.Empty ? "0" : variable.Value;
					if (variable.Type.ToString().IndexOf("Range") != -1)
					{
						textBoxFromText = ((Range)variable.ValueObject).ToObject.ToString() == string.Empty ? "0" : ((Range)variable.ValueObject).ToObject.ToString();
					}
				}
				textBoxFrom.Text = textBoxFromText;
				// Applies to single-value variables with keys. A read-only box shows the first
				// item's label, or its key when the label is empty, and is marked WriteKey true
				// with that text as StartKey. An editable box is marked WriteKey false. For keys
				// ["1"] and values ["One"], a read-only box shows "One" while Value_ keeps "1".
				// Values must hold at least as many entries as Keys.
				if (variable.Type.ToString().IndexOf("List") == -1 &&
					variable.Type.ToString().IndexOf("Range") == -1 &&
					variable.DialogInfo.Keys != null &&
					variable.DialogInfo.Keys.Length > 0)
				{
					if (textBoxFrom.ReadOnly)
					{
						string valueItem = variable.DialogInfo.Values[0].ToString();
						textBoxFrom.Text = (valueItem != "") ? valueItem : variable.DialogInfo.Keys[0].ToString();
						textBoxFrom.Attributes.Add("WriteKey", "true");
						textBoxFrom.Attributes.Add("StartKey", textBoxFrom.Text);
					}
					else
					{
						textBoxFrom.Attributes.Add("WriteKey", "false");
					}
				}
			}
			textBoxFrom.Attributes.Add("Value_", textBoxFromText);
			textBoxFrom.Attributes.Add("ParseDateTime", parseDateTypeArrayText);
			// Lists skip registration here because their text is filled in later.
			// CreateControlsVariables registers them after setting the joined list text.
			if (variable.Type.ToString().IndexOf("List") == -1) AddStartValue(textBoxFrom.ID, textBoxFromText, parseDateTypeArrayText);
			if (currentValue != null)
			{
				variable.InitBy = StiVariableInitBy.SerializeableValue;
				variable.ValueObject = currentValue;
			}
			return textBoxFrom;
		}

		/// <summary>
		/// Creates a text field of bool variable.
		/// </summary>
		private CheckBox CreateCheckBoxBool(StiVariable variable)
		{
			// Uses the same temporary switch to the report's value before reading Value.
			object currentValue = null;
			if (variable.InitBy == StiVariableInitBy.SerializeableValue && report != null)
			{
				currentValue = variable.ValueObject;
				variable.InitBy = StiVariableInitBy.Value;
				variable.ValueObject = report[variable.Name];
			}
			CheckBox checkBoxFrom = new CheckBox();
			checkBoxFrom.ID = viewer.ClientID + variable.Name + "_checkBox";
			// The box is checked only when Value is exactly "true" in lower case. Any other
			// string, including "True", leaves it unchecked.
			checkBoxFrom.Checked = variable.Value == "true" ? true : false;
			if (!variable.DialogInfo.AllowUserValues)
			{
				checkBoxFrom.Enabled = false;
			}
			// The raw Value string is the start value that Reset restores, with no parsed date.
			AddStartValue(checkBoxFrom.ID, variable.Value, "");
			if (currentValue != null)
			{
				variable.InitBy = StiVariableInitBy.SerializeableValue;
				variable.ValueObject = currentValue;
			}
			return checkBoxFrom;
		}

		/// <summary>
		/// Creates a text of from item.
		/// </summary>
		private Label CreateLabelFrom(StiVariable variable)
		{
			Label labelFrom = new Label();
			labelFrom.Font.Size = fontSizeElement;
			labelFrom.Font.Name = viewer.DropDownMenuFontFamily;
			// The label gets an ID derived from the variable name. The "to" label below has none
			// and uses the localized word in lower case.
			labelFrom.Text = viewer.GetLocalization("PropertyMain", "From");
			labelFrom.ID = viewer.ClientID + variable.Name + "_lbTextBoxFrom";
			labelFrom.Style.Add("margin", "0 3px 0  0");
			return labelFrom;
		}

		/// <summary>
		/// Creates a text of to item.
		/// </summary>
		private Label CreateLabelTo()
		{
			Label labelTo = new Label();
			labelTo.Font.Name = viewer.DropDownMenuFontFamily;
			labelTo.Font.Size = fontSizeElement;
			labelTo.Text = viewer.GetLocalization("PropertyMain", "To").ToLower();
			labelTo.Style.Add("margin", "0 3px 0  0");
			return labelTo;
		}
		/// <summary>
		/// Creates a check box for setting Nullable.
		/// </summary>
		private CheckBox CreateCheckBoxNullValue(StiVariable variable)
		{
			// Only added for types whose name contains "Nullable". Clicking it calls SetNullable
			// on the client. On submit, a fifth field of "true" makes SetValueVariable store null
			// for the variable.
			CheckBox checkBoxNullValue = new CheckBox();
			checkBoxNullValue.ID = viewer.ClientID + variable.Name + "_checkBoxNullValue";
			checkBoxNullValue.Font.Size = fontSizeElement;
			checkBoxNullValue.Font.Name = viewer.DropDownMenuFontFamily;
			checkBoxNullValue.Text = "Null";
			checkBoxNullValue.Attributes.Add("onClick", "SetNullable('" + variable.Name + "', '" + viewer.ClientID + "')");
			return checkBoxNullValue;
		}

		/// <summary>
		/// Creates a table with buttons.
		/// </summary>
		private Table CreateButtonsPanel()
		{
			// Places Reset on the left and Submit on the right with a 10-pixel gap between them.
			// This must run after all rows are built, because CreateButtonReset embeds the
			// start-value arrays that the rows accumulate.
			Table buttonsPanelTable = new Table();
			buttonsPanelTable.Style.Add("cursor", "default");
			buttonsPanelTable.Style.Add("margin", "6px 0 0 0");
			buttonsPanelTable.Attributes.Add("align", "right");
			buttonsPanelTable.CellPadding = 0;
			buttonsPanelTable.CellSpacing = 0;

			TableRow buttonsPanelTableRow0 = new TableRow();
			buttonsPanelTable.Rows.Add(buttonsPanelTableRow0);

			TableCell buttonsPanelTableRow0Cell0 = new TableCell();
			TableCell spaceTableCell = new TableCell();
			spaceTableCell.Width = 10;
			TableCell buttonsPanelTableRow0Cell1 = new TableCell();
			buttonsPanelTableRow0.Cells.Add(buttonsPanelTableRow0Cell0);
			buttonsPanelTableRow0.Cells.Add(spaceTableCell);
			buttonsPanelTableRow0.Cells.Add(buttonsPanelTableRow0Cell1);

			Table buttonReset = CreateButtonReset();
			buttonsPanelTableRow0Cell0.Controls.Add(buttonReset);

			Table buttonSubmit = CreateButtonSubmit();
			buttonsPanelTableRow0Cell1.Controls.Add(buttonSubmit);

			return buttonsPanelTable;
		}

		/// <summary>
		/// Create command button.
		/// </summary>
		/// <param name="caption">Caption of command button.</param>
		public static Table CreateCommandButton(string caption)
		{
			// Draws a button as a three-cell table: left edge, caption and right edge, each with
			// its own CSS class. The client hover handlers swap the table's outCommandButton
			// class. The method is static, so callers outside this panel can use it without an
			// instance.
			Table imageTable = new Table();
			imageTable.CellPadding = 0;
			imageTable.CellSpacing = 0;
			imageTable.Attributes.Add("onMouseOver", "OverCommandButton(this)");
			imageTable.Attributes.Add("onMouseOut", "OutCommandButton(this)");

			TableRow imageTableRow0 = new TableRow();
			imageTable.Rows.Add(imageTableRow0);
			imageTable.CssClass = "outCommandButton";

			TableCell imageTableRow0Cell0 = new TableCell();
			imageTableRow0Cell0.Width = 3;
			imageTableRow0Cell0.CssClass = "left_half_button";
			imageTableRow0.Cells.Add(imageTableRow0Cell0);

			TableCell imageTableRow0Cell1 = new TableCell();
			imageTableRow0Cell1.CssClass = "middle_half_button";
			imageTableRow0Cell1.Attributes.Add("nowrap", "nowrap");
			imageTableRow0Cell1.Text = caption;
			imageTableRow0Cell1.Style.Add("padding", "0 5px 0 5px");
			imageTableRow0Cell1.Height = 24;
			imageTableRow0.Cells.Add(imageTableRow0Cell1);

			TableCell imageTableRow0Cell2 = new TableCell();
			imageTableRow0Cell2.Width = 3;
			imageTableRow0Cell2.CssClass = "right_half_button";
			imageTableRow0.Cells.Add(imageTableRow0Cell2);

			return imageTable;
		}

		/// <summary>
		/// Create image button.
		/// </summary>
		/// <param name="buttonName">Name of image button.</param>
		public static Table CreateImageButton(string buttonName)
		{
			// Draws a 22 by 22 image button as a middle cell between two 1-pixel cells. The middle
			// cell's class is "out" + buttonName, for example "outDropDownButton", and the client
			// hover handlers receive buttonName so they can switch to the matching hover class.
			Table imageTable = new Table();
			imageTable.CellPadding = 0;
			imageTable.CellSpacing = 0;

			TableRow imageTableRow0 = new TableRow();
			imageTable.Rows.Add(imageTableRow0);

			TableCell imageTableRow0Cell0 = new TableCell();
			imageTableRow0Cell0.Width = 1;
			imageTableRow0.Cells.Add(imageTableRow0Cell0);

			TableCell imageTableRow0Cell1 = new TableCell();
			imageTableRow0Cell1.Attributes.Add("onMouseOver", "OverImageButton(this, '" + buttonName + "')");
			imageTableRow0Cell1.Attributes.Add("onMouseOut", "OutImageButton(this, '" + buttonName + "')");
			imageTableRow0Cell1.CssClass = "out" + buttonName;
			imageTableRow0Cell1.Width = 22;
			imageTableRow0Cell1.Height = 22;
			imageTableRow0.Cells.Add(imageTableRow0Cell1);

			TableCell imageTableRow0Cell2 = new TableCell();
			imageTableRow0Cell2.Width = 1;
			imageTableRow0.Cells.Add(imageTableRow0Cell2);
			imageTable.Style.Add("table-layout", "fixed");
			return imageTable;
		}

		/// <summary>
		/// Creates a button "Submit".
		/// </summary>
		private Table CreateButtonSubmit()
		{
			Table submitButton = CreateCommandButton(viewer.GetLocalization("Buttons", "Submit"));
			// GetCallbackEventReference returns script that starts the viewer's ASP.NET client
			// callback with the JavaScript expression 'callbackParams' as its argument and
			// CallbackFunction as the result handler. The script contains single quotes, so it is
			// wrapped in double quotes inside the Submit call.
			string argument = viewer.Page.ClientScript.GetCallbackEventReference(
				viewer,
				"'callbackParams'",
				"CallbackFunction",
				"null");
			submitButton.Attributes.Add("onClick", "Submit('" + viewer.ClientID + "', \"" + argument + "\")");
			submitButton.ID = viewer.ClientID + "_ButtonSubmit";
			return submitButton;
		}

		/// <summary>
		/// Creates a button "Reset".
		/// </summary>
		private Table CreateButtonReset()
		{
			Table resetButton = CreateCommandButton(viewer.GetLocalization("Gui", "cust_pm_reset"));
			// All four JavaScript array literals are inlined into the handler as code, not as
			// strings. They must already be wrapped in brackets, which CreateControlsVariables
			// does just before building the buttons panel.
			resetButton.Attributes.Add("onClick", "Reset('" + viewer.ClientID + "', " + allStartValues + ", " + allListMenuNames + ", " + allListMenuStartValues + ", " + imagesForButtons + ")");
			resetButton.ID = viewer.ClientID + "_ButtonReset";
			return resetButton;
		}

		/// <summary>
		/// Creates a panel with cross, text field and delete button in list edit.
		/// </summary>
		private Table CreateItemInListEdit(StiVariable variable, int itemNumber, string[,] items, string typeVariable)
		{
			// Builds one editable row inside a list menu: an input filling the width, a spacer, an
			// optional button cell for Guid and date lists, and a remove icon. itemNumber is the
			// menu row index, and row 0 is "New item", so the data comes from items[itemNumber -
			// 1]. For example, menu row 3 shows items[2, 1].
			Table tableItemInListEdit = new Table();
			tableItemInListEdit.CellPadding = 0;
			tableItemInListEdit.CellSpacing = 0;
			tableItemInListEdit.Style.Add("width", "100%");
			tableItemInListEdit.Style.Add("table-layout", "fixed");
			tableItemInListEdit.Height = 26;
			
			TableRow tableItemInListEditRow0 = new TableRow();
			tableItemInListEdit.Rows.Add(tableItemInListEditRow0);

			TableCell tableItemInListEditRow0Cell0 = new TableCell();
			tableItemInListEditRow0.Cells.Add(tableItemInListEditRow0Cell0);
			tableItemInListEditRow0Cell0.Style.Add("width", "100%");

			TableCell tableItemInListEditRow0Cell1 = new TableCell();
			Panel tableItemInListEditRow0Cell1Space = new Panel();
			tableItemInListEditRow0Cell1Space.Width = 4;
			tableItemInListEditRow0Cell1.Controls.Add(tableItemInListEditRow0Cell1Space);
			tableItemInListEditRow0Cell1.Width = 4;
			tableItemInListEditRow0.Cells.Add(tableItemInListEditRow0Cell1);

			// Bool lists get a drop-down whose first option is the current value and whose second
			// is the opposite. Any value other than "True" gets "True" as its second option.
			if (typeVariable == "listEditBool")
			{
				tableItemInListEditRow0Cell1.Width = 2;
				DropDownList dropDownListOfBooleanVariable = new DropDownList();
				// The input's ID ends in "_textBoxItem" plus the row number, the same pattern as
				// the text box branch. Client code addresses an item by that number whatever
				// control type it is.
				dropDownListOfBooleanVariable.ID = viewer.ClientID + variable.Name + "_textBoxItem" + itemNumber.ToString();
				dropDownListOfBooleanVariable.Style.Add("width", "100%");
				dropDownListOfBooleanVariable.CssClass = "ParametersDropDownLists";

				dropDownListOfBooleanVariable.Items.Add(items[itemNumber - 1, 1]);
				if (items[itemNumber - 1, 1] == "True")
				{
					dropDownListOfBooleanVariable.Items.Add("False");
				}
				else
				{
					dropDownListOfBooleanVariable.Items.Add("True");
				}
				dropDownListOfBooleanVariable.Attributes.Add("onChange", "PrintResultStringListEdit('" + viewer.ClientID + "', '" + variable.Name + "')");

				tableItemInListEditRow0Cell0.Controls.Add(dropDownListOfBooleanVariable);
			}
			else
			{
				TextBox textBoxItem = new TextBox();
				textBoxItem.ID = viewer.ClientID + variable.Name + "_textBoxItem" + itemNumber.ToString();
				textBoxItem.Style.Add("width", "100%");
				textBoxItem.CssClass = "ParametersTextBoxes";
				if (typeVariable == "listEditChar")
				{
					textBoxItem.MaxLength = 1;
				}
				if (typeVariable == "listEditByte")
				{
					textBoxItem.Text = (items[itemNumber - 1, 1] == string.Empty) ? "0" : items[itemNumber - 1, 1];
				}
				textBoxItem.Text = items[itemNumber - 1, 1];
				// Column 3 holds the parsed date string, which CreateValuesArrays fills only for
				// date-like variables.
				textBoxItem.Attributes.Add("ParseDateTime", items[itemNumber - 1, 3]);
				textBoxItem.Attributes.Add("onKeyUp", "PrintResultStringListEdit('" + viewer.ClientID + "', '" + variable.Name + "')");
				tableItemInListEditRow0Cell0.Controls.Add(textBoxItem);
			}

			// Guid lists and DateTime lists in DateAndTime or Date mode get an extra 24-pixel cell
			// with a generator or calendar button. Time-only lists get none.
			if (typeVariable == "listEditGuid" || typeVariable == "listEditDateTime" || typeVariable == "listEditDateTime_Date")
			{
				TableCell tableItemInListEditRow0Cell2 = new TableCell();
				tableItemInListEditRow0Cell2.Width = 24;
				tableItemInListEditRow0.Cells.Add(tableItemInListEditRow0Cell2);

				tableItemInListEditRow0Cell1.Width = 3;
				if (typeVariable == "listEditGuid")
				{
					Table buttonGuid = CreateImageButton("GuidButton");
					buttonGuid.ID = viewer.ClientID + variable.Name + "_guidButton" + itemNumber.ToString();
					// The row number tells GenerateGuidNumber which item box to fill. Single Guid
					// variables pass -1 instead.
					buttonGuid.Attributes.Add("onClick", "GenerateGuidNumber('" + variable.Name + "', " + itemNumber + ", '" + viewer.ClientID + "')");
					tableItemInListEditRow0Cell2.Controls.Add(buttonGuid);
				}
				else
				{
					Table buttonDate = CreateImageButton("DateTimeButton");
					buttonDate.ID = viewer.ClientID + variable.Name + "_dateTimeButton" + itemNumber.ToString();
					string dateTime = variable.DialogInfo.DateTimeType.ToString();
					buttonDate.Attributes.Add("onClick", "DateTimeButtonClick(this, '"
						+ variable.Name + "', " + itemNumber + ",'" + dateTime + "', '" + viewer.ClientID + "')");
					tableItemInListEditRow0Cell2.Controls.Add(buttonDate);
				}
				TableCell tableItemInListEditRow0Cell3 = new TableCell();
				tableItemInListEditRow0Cell3.Width = 1;
				tableItemInListEditRow0.Cells.Add(tableItemInListEditRow0Cell3);
			}

			TableCell tableItemInListEditItemNumber4 = new TableCell();
			tableItemInListEditItemNumber4.Width = 22;

			Image imageTableItemInListEditRow0ItemNumber4 = new Image();
			imageTableItemInListEditRow0ItemNumber4.Width = 22;
			imageTableItemInListEditRow0ItemNumber4.Height = 22;
			imageTableItemInListEditRow0ItemNumber4.ImageUrl = viewer.GetImageUrl("removeItem.gif", true);
			imageTableItemInListEditRow0ItemNumber4.Attributes.Add("onMouseOver", "ImgSetSrc(this, '" + viewer.GetImageUrl("hoverRemoveItem.gif", true) + "')");
			imageTableItemInListEditRow0ItemNumber4.Attributes.Add("onMouseOut", "ImgSetSrc(this, '" + viewer.GetImageUrl("removeItem.gif", true) + "')");
			// The remove icon passes its row number to RemoveItem, and hovering swaps between the
			// normal and hover images by URL.
			imageTableItemInListEditRow0ItemNumber4.Attributes.Add("onClick", "RemoveItem('" + viewer.ClientID + "', '" + variable.Name + "', " + itemNumber + ")");

			tableItemInListEditItemNumber4.Controls.Add(imageTableItemInListEditRow0ItemNumber4);

			tableItemInListEditRow0.Cells.Add(tableItemInListEditItemNumber4);

			return tableItemInListEdit;
		}

		/// <summary>
		/// Creates a dropdown menu.
		/// </summary>
		private Table CreateDropDownMenu(StiVariable variable, string[,] items, int countItems, string typeVariable, string itemsInJavaFormat)
		{
			// Builds a hidden menu table whose inner panel scrolls beyond 400 pixels. Each row has
			// an ID ending in its index, so client script can show, hide and address rows.
			Table dropDownMenu = new Table();
			dropDownMenu.CssClass = "dropDownMenu";
			dropDownMenu.Style.Add("display", "none");
			dropDownMenu.Style.Add("table-layout", "fixed");
			dropDownMenu.ID = viewer.ClientID + variable.Name + "_dropDownMenu";
			dropDownMenu.CellPadding = 1;
			dropDownMenu.CellSpacing = 0;

			TableRow dropDownMenuRow0 = new TableRow();
			dropDownMenu.Rows.Add(dropDownMenuRow0);

			TableCell dropDownMenuRow0Cell0 = new TableCell();
			dropDownMenuRow0.Cells.Add(dropDownMenuRow0Cell0);
			
			Panel innerDropDownMenu = new Panel();
			innerDropDownMenu.Style.Add("overflow", "auto");
			innerDropDownMenu.Style.Add("max-height", "400px");
			dropDownMenuRow0Cell0.Controls.Add(innerDropDownMenu);

			Table spaceForMenuItem = SpaceForDropDownMenu();
			innerDropDownMenu.Controls.Add(spaceForMenuItem);
			

			Table innerDropDownMenuTable = new Table();
			innerDropDownMenuTable.Style.Add("width", "100%");
			innerDropDownMenuTable.ID = viewer.ClientID + variable.Name + "_innerDropDownMenu";
			innerDropDownMenuTable.CellSpacing = 0;
			innerDropDownMenuTable.CellPadding = 0;
            innerDropDownMenu.Controls.Add(innerDropDownMenuTable);

			// Adds control rows to the item count. A "list" menu gets one extra row for Close. An
			// editable list gets three: New item at row 0, Remove all at count-2 and Close at
			// count-1. For example, 4 items give 7 rows, with rows 1 to 4 holding the items.
			if (typeVariable == "list")
			{
				countItems++;
			}
			if (typeVariable.IndexOf("listEdit") != -1)
			{
				countItems += 3;
			}

			for (int itemForMenu = 0; itemForMenu < countItems; itemForMenu++)
			{
				// Stops once the index passes 1000, so a menu never has more than 1001 rows
				// however many items the variable has.
				if (itemForMenu > 1000) break;
				
				TableRow innerRow1 = new TableRow();
				innerDropDownMenuTable.Rows.Add(innerRow1);
                
				TableCell innerCell1 = new TableCell();
				innerRow1.Cells.Add(innerCell1);
				innerRow1.ID = viewer.ClientID + variable.Name + "_rowDropDownMenu" + itemForMenu.ToString();
                
				Table tableItemDropDownMenu = new Table();
				tableItemDropDownMenu.CellPadding = 0;
				tableItemDropDownMenu.CellSpacing = 0;
				tableItemDropDownMenu.Style.Add("table-layout", "fixed");
				tableItemDropDownMenu.Style.Add("width", "100%");
				tableItemDropDownMenu.Font.Name = viewer.DropDownMenuFontFamily;
				tableItemDropDownMenu.Font.Size = fontSizeElement;
				tableItemDropDownMenu.ID = viewer.ClientID + variable.Name + "_dropDownMenuItem" + itemForMenu.ToString();
				tableItemDropDownMenu.CssClass = "outDropDownMenuItem";
				tableItemDropDownMenu.Height = 22;
				// Hover handlers go on every row except the item rows of editable lists, since
				// those rows hold inputs.
				if (typeVariable.IndexOf("listEdit") == -1 || itemForMenu >= countItems - 2 || itemForMenu <= 0)
				{
					tableItemDropDownMenu.Attributes.Add("onMouseOver", "OverDropDownMenuItem(this)");
					tableItemDropDownMenu.Attributes.Add("onMouseOut", "OutDropDownMenuItem(this)");
				}
				// Plain single-value and range menus make each row clickable. The row passes its
				// index and the whole items array to ClickDropDownMenuItem, which picks the entry.
				if (typeVariable != "list" && typeVariable.IndexOf("listEdit") == -1)
				{
					tableItemDropDownMenu.Attributes.Add("onClick", "ClickDropDownMenuItem('" + viewer.ClientID + "', '" + itemForMenu.ToString() + "', " + itemsInJavaFormat + ", '" + variable.Name + "')");
				}

				TableRow rowTableItemDropDownMenu = new TableRow();
				tableItemDropDownMenu.Rows.Add(rowTableItemDropDownMenu);

				TableCell cellSpaceOfTableItemDropDownMenu = new TableCell();
				cellSpaceOfTableItemDropDownMenu.Width = 1;
				cellSpaceOfTableItemDropDownMenu.CssClass = "leftSpaceHalf";
				rowTableItemDropDownMenu.Cells.Add(cellSpaceOfTableItemDropDownMenu);
				
				TableCell leftStackOfTableItemDropDownMenu = new TableCell();
				leftStackOfTableItemDropDownMenu.CssClass = "leftHalf";
				leftStackOfTableItemDropDownMenu.Width = 3;
				rowTableItemDropDownMenu.Cells.Add(leftStackOfTableItemDropDownMenu);

				TableCell contentStackOfTableItemDropDownMenu = new TableCell();
				contentStackOfTableItemDropDownMenu.CssClass = "middleHalf";
				contentStackOfTableItemDropDownMenu.Font.Name = viewer.DropDownMenuFontFamily;
				contentStackOfTableItemDropDownMenu.Font.Size = fontSizeElement;
				contentStackOfTableItemDropDownMenu.Style.Add("white-space", "nowrap");
				contentStackOfTableItemDropDownMenu.Style.Add("width", "100%");
				contentStackOfTableItemDropDownMenu.Style.Add("overflow", "hidden");
				contentStackOfTableItemDropDownMenu.Style.Add("vertical-align", "middle");
				switch (typeVariable)
				{
					case "listEdit":
					case "listEditGuid":
					case "listEditBool":
					case "listEditChar":
					case "listEditByte":
					case "listEditDateTime":
					case "listEditDateTime_Date":
					case "listEditDateTime_Time":
						if (itemForMenu < countItems - 2 && itemForMenu > 0)
						{
							tableItemDropDownMenu.Height = 26;
							Table tableItemInListEdit = CreateItemInListEdit(variable, itemForMenu, items, typeVariable);
							contentStackOfTableItemDropDownMenu.Controls.Add(tableItemInListEdit);
						}
						if (itemForMenu == 0)
						{
							Table spaceForMenuNewItem = SpaceForDropDownMenu();
							innerCell1.Controls.Add(spaceForMenuNewItem);
							contentStackOfTableItemDropDownMenu.Text = viewer.GetLocalization("FormDictionaryDesigner", "NewItem");
							// Control rows get "isButton" appended to their ID, so client code can
							// tell them apart from item rows.
							innerRow1.ID = innerRow1.ID + "isButton";
							// New item passes the image URL pairs and the list kind, so client
							// code can build new rows matching those created by
							// CreateItemInListEdit.
							tableItemDropDownMenu.Attributes.Add("onClick", "CreateNewItem('" + viewer.ClientID + "', '" + variable.Name + "', " + imagesForButtons + ", '" + typeVariable + "', null)");
						}
						if (itemForMenu == countItems - 2)
						{
							contentStackOfTableItemDropDownMenu.Text = viewer.GetLocalization("Buttons", "RemoveAll");
							innerRow1.ID = innerRow1.ID + "isButton";
							tableItemDropDownMenu.Attributes.Add("onClick", "RemoveAllItems('" + viewer.ClientID + "', '" + variable.Name + "')");
						}
						if (itemForMenu == countItems - 1)
						{
							Table spaceForMenuClose = SpaceForDropDownMenu();
							Table separatorForDropDownMenu = SeparatorForDropDownMenu();
							innerCell1.Controls.Add(spaceForMenuClose);
							innerCell1.Controls.Add(separatorForDropDownMenu);
							contentStackOfTableItemDropDownMenu.Text = viewer.GetLocalization("Buttons", "Close");
							innerRow1.ID = innerRow1.ID + "isButton";
							tableItemDropDownMenu.Attributes.Add("onClick", "CloseDropDownMenu('" + viewer.ClientID + "', '" + variable.Name + "')");
						}
						break;
					case "list":
						// Every row but the last is an item with a checkbox that starts checked.
						// Clicking it calls CheckedItem with the full item array. The last row is
						// Close, preceded by a spacer and a separator.
						if (itemForMenu != countItems - 1)
						{
							CheckBox checkBoxItem = new CheckBox();
							checkBoxItem.Checked = true;
							checkBoxItem.ID = viewer.ClientID + variable.Name + "_checkBoxItem_" + itemForMenu.ToString();
							checkBoxItem.Attributes.Add("onClick", "CheckedItem('" + viewer.ClientID + "', '" + variable.Name + "', " + itemsInJavaFormat + ")");
							Table tableCheckBoxItem = new Table();
							tableCheckBoxItem.CellPadding = 0;
							tableCheckBoxItem.CellSpacing = 0;
							TableRow tableCheckBoxItemRow0 = new TableRow();
							tableCheckBoxItem.Rows.Add(tableCheckBoxItemRow0);
							TableCell tableCheckBoxItemRow0Cell0 = new TableCell();
							TableCell tableCheckBoxItemRow0Cell1 = new TableCell();
							tableCheckBoxItemRow0.Cells.Add(tableCheckBoxItemRow0Cell0);
							tableCheckBoxItemRow0.Cells.Add(tableCheckBoxItemRow0Cell1);
							tableCheckBoxItemRow0Cell0.Controls.Add(checkBoxItem);
							tableCheckBoxItemRow0Cell1.Font.Name = viewer.DropDownMenuFontFamily;
							tableCheckBoxItemRow0Cell1.Font.Size = fontSizeElement;
							// Shows the item's label, or its key when the label is empty, after a
							// leading space.
							tableCheckBoxItemRow0Cell1.Text = " " + ((items[itemForMenu, 0] != "") ? items[itemForMenu, 0] : items[itemForMenu, 1]);
							contentStackOfTableItemDropDownMenu.Controls.Add(tableCheckBoxItem);
						}
						else
						{
							Table spaceForMenuClose = SpaceForDropDownMenu();
							Table separatorForDropDownMenu = SeparatorForDropDownMenu();
							innerCell1.Controls.Add(spaceForMenuClose);
							innerCell1.Controls.Add(separatorForDropDownMenu);
							contentStackOfTableItemDropDownMenu.Style.Add("padding", "0 0 0 5px");
							contentStackOfTableItemDropDownMenu.Text = viewer.GetLocalization("Buttons", "Close");
							tableItemDropDownMenu.Attributes.Add("onClick", "CloseDropDownMenu('" + viewer.ClientID + "', '" + variable.Name + "')");
						}
						break;
					case "range":
						// Range items read "label [from - to]" and other single-value items "label
						// [key]". For example, label "Low" with keys 1 and 5 reads "Low [1 - 5]".
						contentStackOfTableItemDropDownMenu.Text = items[itemForMenu, 0] + " [" + items[itemForMenu, 1] + " - " + items[itemForMenu, 2] + "]";
						break;
					default:
						contentStackOfTableItemDropDownMenu.Text = items[itemForMenu, 0] + " [" + items[itemForMenu, 1] + "]";
						break;
				}
				rowTableItemDropDownMenu.Cells.Add(contentStackOfTableItemDropDownMenu);

				TableCell rightStackOfTableItemDropDownMenu = new TableCell();
				rightStackOfTableItemDropDownMenu.Width = 3;
				rightStackOfTableItemDropDownMenu.CssClass = "rightHalf";
				
				rowTableItemDropDownMenu.Cells.Add(rightStackOfTableItemDropDownMenu);

				TableCell cellSpace1OfTableItemDropDownMenu = new TableCell();
				cellSpace1OfTableItemDropDownMenu.Width = 1;
				cellSpace1OfTableItemDropDownMenu.CssClass = "rightSpaceHalf";
				rowTableItemDropDownMenu.Cells.Add(cellSpace1OfTableItemDropDownMenu);

				innerCell1.Controls.Add(tableItemDropDownMenu);
			}
			// A trailing 1-pixel spacer closes the scrollable area, matching the leading spacer
			// added before the rows.
			Table spaceForMenu = SpaceForDropDownMenu();
			innerDropDownMenu.Controls.Add(spaceForMenu);

			return dropDownMenu;
		}

		/// <summary>
		/// Creates a separator for dropdownmenu.
		/// </summary>
		private Table SeparatorForDropDownMenu()
		{
			// A full-width table with a 2-pixel cell and the separator class, placed above each
			// Close row.
			Table separatorTable = new Table();
			separatorTable.Style.Add("width", "100%");
			separatorTable.CssClass = "separator";
			separatorTable.CellPadding = 0;
			separatorTable.CellSpacing = 0;

			TableRow separatorTableRow0 = new TableRow();
			separatorTable.Rows.Add(separatorTableRow0);

			TableCell separatorTableRow0Cell0 = new TableCell();
			separatorTableRow0Cell0.Height = 2;

			separatorTableRow0.Cells.Add(separatorTableRow0Cell0);

			return separatorTable;
		}

		/// <summary>
		/// Creates a space for dropdownmenu.
		/// </summary>
		private Table SpaceForDropDownMenu()
		{
			// A full-width table with a 1-pixel cell and the spaceDropDownMenu class, used around
			// menu content and between control rows.
			Table spaceTable = new Table();
			spaceTable.Style.Add("width", "100%");
			spaceTable.CssClass = "spaceDropDownMenu";
			spaceTable.CellPadding = 0;
			spaceTable.CellSpacing = 0;

			TableRow spaceTableRow0 = new TableRow();
			spaceTable.Rows.Add(spaceTableRow0);

			TableCell spaceTableRow0Cell0 = new TableCell();
			spaceTableRow0Cell0.Height = 1;

			spaceTableRow0.Cells.Add(spaceTableRow0Cell0);

			return spaceTable;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Adding values to arraystart of page.
		/// </summary>
		/// <param name="id">New initial value of item page.</param>
		/// <param name="value">New value of string value.</param>
		private void AddStartValue(string id, string value, string parseDateToString)
		{
			// Appends one ['id', 'value', 'parsedDate'] entry, separated from earlier entries by a
			// comma. Each part goes through JavaScriptStringEncode, so quotes or backslashes in a
			// value cannot end the single-quoted string early.
			if (allStartValues != "") allStartValues += ", ";
			allStartValues += "['" + HttpUtility.JavaScriptStringEncode(id) + "', '" + HttpUtility.JavaScriptStringEncode(value) + "', '" + HttpUtility.JavaScriptStringEncode(parseDateToString) + "']";
		}

		/// <summary>
		/// Adding result of array with values of list to item of page.
		/// </summary>
		private void AddStartValuesItemsList(StiVariable variable, string itemsInJavaFormat, string typeVariable)
		{
			// Names and kinds are inserted without encoding. The item array appended to the second
			// list is already encoded by CreateValuesArrays. Both lists grow together, one entry
			// per call.
			if (allListMenuNames != "") allListMenuNames += ", ";
			allListMenuNames += "['" + variable.Name + "','" + typeVariable + "']";

			if (allListMenuStartValues != "") allListMenuStartValues += ", ";
			allListMenuStartValues += itemsInJavaFormat;
		}

		/// <summary>
		/// Creates an array of variable.
		/// </summary>
		private void CreateValuesArrays(StiVariable variable, out string[,] itemsInCSharpFormat, out string itemsInJavaFormat, out string listResultString)
		{
			//Parsing for value of parameter
			//itemsInCSharpFormat[x, 0] = visible items
			//itemsInCSharpFormat[x, 1] = "from" values items
			//itemsInCSharpFormat[x, 2] = "to" values items
			//itemsInCSharpFormat[x, 3] = "from" str values items
			//itemsInCSharpFormat[x, 4] = "to" str values items
			List<StiDialogInfoItem> dialogInfoItem = variable.DialogInfo.GetDialogInfoItems(variable.Type);
			// Date handling applies to any type whose name contains "DateTime", so DateTime?,
			// DateTimeRange and DateTimeList are all covered. The mode chosen here then reformats
			// each key.
			string dateTimeType = "";
			if (variable.Type.ToString().IndexOf("DateTime") != -1)
			{
				dateTimeType = variable.DialogInfo.DateTimeType.ToString();
			}
			itemsInCSharpFormat = new string[dialogInfoItem.Count, 5];
			itemsInJavaFormat = "[";
			listResultString = "";
			for (int x = 0; x < dialogInfoItem.Count; x++)
			{
				itemsInCSharpFormat[x, 0] = dialogInfoItem[x].Value;
				itemsInCSharpFormat[x, 1] = dialogInfoItem[x].KeyObject.ToString();
				// Time mode keeps only the long time string. Date mode keeps the short date of the
				// date part. DateAndTime keeps KeyObject.ToString() from the line above.
				if (dateTimeType == "Time")
				{
					itemsInCSharpFormat[x, 1] = ((DateTime)dialogInfoItem[x].KeyObject).ToLongTimeString();
				}
				if (dateTimeType == "Date")
				{
					DateTime date = (DateTime)dialogInfoItem[x].KeyObject;
					date = date.Date;
					itemsInCSharpFormat[x, 1] = date.ToShortDateString();
				}
				itemsInCSharpFormat[x, 2] = "";
				if (variable.Type.ToString().IndexOf("Range") != -1)
				{
					itemsInCSharpFormat[x, 2] = dialogInfoItem[x].KeyObjectTo.ToString();
					if (dateTimeType == "Time")
					{
						itemsInCSharpFormat[x, 2] = ((DateTime)dialogInfoItem[x].KeyObjectTo).ToLongTimeString();
					}
					if (dateTimeType == "Date")
					{
						DateTime date = (DateTime)dialogInfoItem[x].KeyObjectTo;
						date = date.Date;
						itemsInCSharpFormat[x, 2] = date.ToShortDateString();
					}
				}
				// Every JavaScript entry has five strings. The first three go through
				// StiEncodingHelper.Encode. The last two are the parsed from and to dates for date
				// types and empty otherwise. For non-range date types column 4 of the C# array
				// stays null.
				itemsInJavaFormat += "['" + StiEncodingHelper.Encode(itemsInCSharpFormat[x, 0]) + "','" + StiEncodingHelper.Encode(itemsInCSharpFormat[x, 1]) + "','" + StiEncodingHelper.Encode(itemsInCSharpFormat[x, 2]);
				if (dateTimeType != "")
				{
					itemsInJavaFormat += "','" + ParseDateToString((DateTime)dialogInfoItem[x].KeyObject);
					itemsInCSharpFormat[x, 3] = ParseDateToString((DateTime)dialogInfoItem[x].KeyObject);
					if (variable.Type.ToString().IndexOf("Range") != -1)
					{
						itemsInJavaFormat += "','" + ParseDateToString((DateTime)dialogInfoItem[x].KeyObjectTo);
						itemsInCSharpFormat[x, 4] = ParseDateToString((DateTime)dialogInfoItem[x].KeyObjectTo);
					}
					else
					{
						itemsInJavaFormat += "','";
					}
					itemsInJavaFormat += "']";
				}
				else
				{
					itemsInJavaFormat += "','','']";
				}
				// The result string joins item keys with "; " when user values are allowed.
				// Otherwise it uses labels, falling back to keys. Items ("Red","1") and ("","2")
				// give "1; 2" in the first case and "Red; 2" in the second.
				listResultString += variable.DialogInfo.AllowUserValues ? itemsInCSharpFormat[x, 1] : (itemsInCSharpFormat[x, 0] != "" ? itemsInCSharpFormat[x, 0] : itemsInCSharpFormat[x, 1]);
				if (x != dialogInfoItem.Count - 1)
				{
					itemsInJavaFormat += ",";
					listResultString += "; ";
				}
			}
			// With no items the JavaScript array is "[]" and the result string is empty.
			itemsInJavaFormat += "]";
		}

		private void CreateArraysForJava()
		{
			// Names are joined with "+*+*+", so variables A and B give "A+*+*+B". A single
			// variable gives just its name.
			allVariablesNames = "";
			int countVariable = 0;
			for (; countVariable < reportVariables.Count; countVariable++)
			{
				allVariablesNames += ((StiVariable)reportVariables[countVariable]).Name;
				if (countVariable != reportVariables.Count - 1) allVariablesNames += "+*+*+";
			}

			// Pairs are in the order remove, Guid, date-time, each as [normal, hover]. Client code
			// receives this array through the New item handler and the Reset handler.
			imagesForButtons =
				"[['" + viewer.GetImageUrl("removeItem.gif", true) + "','" + viewer.GetImageUrl("hoverRemoveItem.gif", true) +
				"'], ['" + viewer.GetImageUrl("guidButton.gif", true) + "','" + viewer.GetImageUrl("guidButtonHover.gif", true) +
				"'], ['" + viewer.GetImageUrl("dateTimeButton.gif", true) + "','" + viewer.GetImageUrl("dateTimeButtonHover.gif", true) + "']]";
		}
		#endregion

		#region Methods.Variables

		/// <summary>
		/// Processes the parameters received from the request panel.
		/// </summary>
		/// <param name="report">Report on which the parameters are overlaid.</param>
		/// <param name="parameters">Parameters to process.</param>
		public void ProcessParams(StiReport report, string parameters)
		{
			// Drops the first 12 characters before splitting, so a string shorter than that throws
			// ArgumentOutOfRangeException. Each "~!~" part describes one variable and is split on
			// "~#~" into fields. Field 0 is the name, 1 the bool value, 2 a range's from value, 3
			// the value or range end, and 4 "true" for null.
			parameters = parameters.Remove(0, 12);
			string[] parametersArray = parameters.Split(new string[] { "~!~" }, StringSplitOptions.None);
			foreach (string parametersItem in parametersArray)
			{
				string[] variableValues = parametersItem.Split(new string[] { "~#~" }, StringSplitOptions.None);
				SetValueVariable(variableValues, report);
			}
		}
		
		/// <summary>
		/// Set a new values variable in report from Panel.
		/// </summary>
		private void SetValueVariable(string[] variableValues, StiReport report)
		{
			// The type comes from typesVariables, filled while the panel was built. The name in
			// field 0 must have been registered there, and also exist in the report dictionary.
			Type typeVariable = (Type)typesVariables[variableValues[0]];
			StiVariable variable = report.Dictionary.Variables[variableValues[0]];
			// Nullable types are detected by type name. typeof(int?).ToString() is
			// "System.Nullable`1[System.Int32]", so only nullable types can be set to null, and
			// only when field 4 is "true".
			if (typeVariable.ToString().IndexOf("Nullable") != -1 && variableValues[4] == "true")
			{
				report[variableValues[0]] = null;
				return;
			}

		    System.Globalization.CultureInfo mCurCulture = System.Globalization.CultureInfo.CurrentCulture;
			// The current culture's decimal separator, substituted into floating and decimal input
			// below.
			string NFD = mCurCulture.NumberFormat.NumberDecimalSeparator;

			// The type checks are independent ifs on exact types, so at most one branch runs for a
			// variable.
			if (typeVariable == typeof(string))
			{
				report[variableValues[0]] = variableValues[3];
			}
			if (typeVariable == typeof(float) || typeVariable == typeof(float?))
			{
				float floatPeremennaya = 0;
				// Both a comma and a dot become the culture's decimal separator before parsing
				// with the current culture, e.g. "2.5" becomes "2,5" where the separator is a
				// comma. On failure TryParse resets the out argument to 0, so bad input stores
				// zero instead of throwing.
				float.TryParse(variableValues[3].Replace(",", NFD).Replace(".", NFD), out floatPeremennaya);
				report[variableValues[0]] = floatPeremennaya;
			}
			if (typeVariable == typeof(double) || typeVariable == typeof(double?))
			{
				double  doublePeremennaya = 0;
				double.TryParse(variableValues[3].Replace(",", NFD).Replace(".", NFD), out doublePeremennaya);
				report[variableValues[0]] = doublePeremennaya;
			}
			if (typeVariable == typeof(decimal) || typeVariable == typeof(decimal?))
			{
				decimal decimalPeremennaya = 0;
				decimal.TryParse(variableValues[3].Replace(",", NFD).Replace(".", NFD), out decimalPeremennaya);
				report[variableValues[0]] = decimalPeremennaya;
			}
			if (typeVariable == typeof(int) || typeVariable == typeof(int?))
			{
				int integerPeremennaya = 0;
				// Integer types are parsed with the current culture and no separator replacement.
				// TryParse sets the result to 0 on failure, so an empty or out-of-range entry such
				// as "300" for a byte stores 0.
				int.TryParse(variableValues[3], out integerPeremennaya);
				report[variableValues[0]] = integerPeremennaya;
			}
			if (typeVariable == typeof(uint) || typeVariable == typeof(uint?))
			{
				uint uintPeremennaya = 0;
				uint.TryParse(variableValues[3], out uintPeremennaya);
				report[variableValues[0]] = uintPeremennaya;
			}
			if (typeVariable == typeof(short) || typeVariable == typeof(short?))
			{
				short shortPeremennaya = 0;
				short.TryParse(variableValues[3], out shortPeremennaya);
				report[variableValues[0]] = shortPeremennaya;
			}
			if (typeVariable == typeof(ushort) || typeVariable == typeof(ushort?))
			{
				ushort ushortPeremennaya = 0;
				ushort.TryParse(variableValues[3], out ushortPeremennaya);
				report[variableValues[0]] = ushortPeremennaya;
			}
			if (typeVariable == typeof(long) || typeVariable == typeof(long?))
			{
				long longPeremennaya = 0;
				long.TryParse(variableValues[3], out longPeremennaya);
				report[variableValues[0]] = longPeremennaya;
			}
			if (typeVariable == typeof(ulong) || typeVariable == typeof(ulong?))
			{
				ulong ulongPeremennaya = 0;
				ulong.TryParse(variableValues[3], out ulongPeremennaya);
				report[variableValues[0]] = ulongPeremennaya;
			}
			if (typeVariable == typeof(byte) || typeVariable == typeof(byte?))
			{
				byte bytePeremennaya = 0;
				byte.TryParse(variableValues[3], out bytePeremennaya);
				report[variableValues[0]] = bytePeremennaya;
			}
			if (typeVariable == typeof(sbyte) || typeVariable == typeof(sbyte?))
			{
				sbyte sbytePeremennaya = 0;
				sbyte.TryParse(variableValues[3], out sbytePeremennaya);
				report[variableValues[0]] = sbytePeremennaya;
			}
			if (typeVariable == typeof(char) || typeVariable == typeof(char?))
			{
				char charPeremennaya = ' ';
				// char.TryParse accepts exactly one character and sets the result to '\0' on
				// failure, so "ab" or an empty field stores '\0' rather than the space it started
				// with.
				char.TryParse(variableValues[3], out charPeremennaya);
				report[variableValues[0]] = charPeremennaya;
			}
			if (typeVariable == typeof(bool) || typeVariable == typeof(bool?))
			{
				bool boolPeremennaya = false;
                // Bool values come from field 1, not field 3. bool.TryParse ignores case, and
                // anything else stores false.
                bool.TryParse(variableValues[1], out boolPeremennaya);
				report[variableValues[0]] = boolPeremennaya;
			}
			if (typeVariable == typeof(DateTime) || typeVariable == typeof(DateTime?))
			{
				DateTime dateTimePeremennaya;
				// An unparsable date stores DateTime.MinValue, because TryParse sets the out value
				// to its default on failure.
				DateTime.TryParse(variableValues[3], out dateTimePeremennaya);
				report[variableValues[0]] = dateTimePeremennaya;
			}
			if (typeVariable == typeof(TimeSpan) || typeVariable == typeof(TimeSpan?))
			{
				TimeSpan timeSpanPeremennaya = TimeSpan.Zero;
				TimeSpan.TryParse(variableValues[3], out timeSpanPeremennaya);
				report[variableValues[0]] = timeSpanPeremennaya;
			}
			if (typeVariable == typeof(Guid) || typeVariable == typeof(Guid?))
			{
				Guid guidPeremennaya;
				try
				{
					// The Guid constructor throws on null or badly formatted text. The catch turns
					// that into Guid.Empty.
					guidPeremennaya = new Guid(variableValues[3]);
				}
				catch
				{
					guidPeremennaya = Guid.Empty;
				}
				report[variableValues[0]] = guidPeremennaya;
			}

			if (typeVariable == typeof(StringRange))
			{
				// Range fields: field 2 is the from end and field 3 the to end. Each end is parsed
				// on its own with the same rules as the single types, so one bad end becomes 0
				// while the other keeps its value.
				report[variableValues[0]] = new StringRange(variableValues[2], variableValues[3]);
			}
			if (typeVariable == typeof(FloatRange))
			{
				float floatFromValue = 0;
				float floatToValue = 0;
				float.TryParse(variableValues[2].Replace(",", NFD).Replace(".", NFD), out floatFromValue);
				float.TryParse(variableValues[3].Replace(",", NFD).Replace(".", NFD), out floatToValue);
				report[variableValues[0]] = new FloatRange(floatFromValue, floatToValue);
			}
			if (typeVariable == typeof(DoubleRange))
			{
				double doubleFromValue = 0;
				double doubleToValue = 0;
				double.TryParse(variableValues[2].Replace(",", NFD).Replace(".", NFD), out doubleFromValue);
				double.TryParse(variableValues[3].Replace(",", NFD).Replace(".", NFD), out doubleToValue);
				report[variableValues[0]] = new DoubleRange(doubleFromValue, doubleToValue);
			}
			if (typeVariable == typeof(DecimalRange))
			{
				decimal decimalFromValue = 0;
				decimal decimalToValue = 0;
				decimal.TryParse(variableValues[2].Replace(",", NFD).Replace(".", NFD), out decimalFromValue);
				decimal.TryParse(variableValues[3].Replace(",", NFD).Replace(".", NFD), out decimalToValue);
				report[variableValues[0]] = new DecimalRange(decimalFromValue, decimalToValue);
			}
			if (typeVariable == typeof(IntRange))
			{
				int intFromValue = 0;
				int intToValue = 0;
				int.TryParse(variableValues[2], out intFromValue);
				int.TryParse(variableValues[3], out intToValue);
				report[variableValues[0]] = new IntRange(intFromValue, intToValue);
			}
			if (typeVariable == typeof(ShortRange))
			{
				short shortFromValue = 0;
				short shortToValue = 0;
				short.TryParse(variableValues[2], out shortFromValue);
				short.TryParse(variableValues[3], out shortToValue);
				report[variableValues[0]] = new ShortRange(shortFromValue, shortToValue);
			}
			if (typeVariable == typeof(LongRange))
			{
				long longFromValue = 0;
				long longToValue = 0;
				long.TryParse(variableValues[2], out longFromValue);
				long.TryParse(variableValues[3], out longToValue);
				report[variableValues[0]] = new LongRange(longFromValue, longToValue);
			}
			if (typeVariable == typeof(ByteRange))
			{
				byte byteFromValue = 0;
				byte byteToValue = 0;
				byte.TryParse(variableValues[2], out byteFromValue);
				byte.TryParse(variableValues[3], out byteToValue);
				report[variableValues[0]] = new ByteRange(byteFromValue, byteToValue);
			}
			if (typeVariable == typeof(CharRange))
			{
				char charFromValue = ' ';
				char charToValue = ' ';
				char.TryParse(variableValues[2], out charFromValue);
				char.TryParse(variableValues[3], out charToValue);
				report[variableValues[0]] = new CharRange(charFromValue, charToValue);
			}
			if (typeVariable == typeof(DateTimeRange))
			{
				DateTime dateTimeFromValue;
				DateTime.TryParse(variableValues[2], out dateTimeFromValue);
				DateTime dateTimeToValue;
				DateTime.TryParse(variableValues[3], out dateTimeToValue);
				report[variableValues[0]] = new DateTimeRange(dateTimeFromValue, dateTimeToValue);
			}
			if (typeVariable == typeof(TimeSpanRange))
			{
				TimeSpan timeSpanFromValue = TimeSpan.Zero;
				TimeSpan timeSpanToValue = TimeSpan.Zero;
				TimeSpan.TryParse(variableValues[2], out timeSpanFromValue);
				TimeSpan.TryParse(variableValues[3], out timeSpanToValue);
				report[variableValues[0]] = new TimeSpanRange(timeSpanFromValue, timeSpanToValue);
			}
			if (typeVariable == typeof(GuidRange))
			{
				Guid guidFromValue = Guid.Empty;
				Guid guidToValue = Guid.Empty;
				// Both ends are parsed in one try block. If only the "to" text is invalid, "from"
				// keeps its parsed value and "to" stays Empty. If "from" is invalid, both stay
				// Empty.
				try
				{
					guidFromValue = new Guid(variableValues[2]);
					guidToValue = new Guid(variableValues[3]);
				}
				catch
				{
				}
				report[variableValues[0]] = new GuidRange(guidFromValue, guidToValue);
			}
			if (typeVariable == typeof(StringList))
			{
				// List items are split on exactly "; ". The text "1; 2;3" yields "1" and "2;3",
				// and as an IntList the second item fails to parse and becomes 0. An empty field
				// yields one empty item.
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				StringList stringListValue = new StringList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					stringListValue.Add(stringsValue[counterItem]);
				}
				report[variableValues[0]] = stringListValue;
				// When the variable has no DialogInfo keys, the posted items become its keys. A
				// later build of the panel from this variable then finds keys and gives it a
				// drop-down with these items.
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = stringListValue.ToArray();
				}
			}
			if (typeVariable == typeof(FloatList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				FloatList floatListValue = new FloatList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					float floatValueItem = 0;
					float.TryParse(stringsValue[counterItem].Replace(",", NFD).Replace(".", NFD), out floatValueItem);
					floatListValue.Add(floatValueItem);
				}
				report[variableValues[0]] = floatListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					// Convert.ToString uses the current culture, so the keys stored for numeric
					// lists use the culture's decimal separator.
					variable.DialogInfo.Keys = floatListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(DoubleList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				DoubleList doubleListValue = new DoubleList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					double doubleValueItem = 0;
					double.TryParse(stringsValue[counterItem].Replace(",", NFD).Replace(".", NFD), out doubleValueItem);
					doubleListValue.Add(doubleValueItem);
				}
				report[variableValues[0]] = doubleListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = doubleListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(DecimalList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				DecimalList decimalListValue = new DecimalList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					decimal decimalValueItem = 0;
					decimal.TryParse(stringsValue[counterItem].Replace(",", NFD).Replace(".", NFD), out decimalValueItem);
					decimalListValue.Add(decimalValueItem);
				}
				report[variableValues[0]] = decimalListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = decimalListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(ByteList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				ByteList byteListValue = new ByteList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					byte byteValueItem = 0;
					byte.TryParse(stringsValue[counterItem], out byteValueItem);
					byteListValue.Add(byteValueItem);
				}
				report[variableValues[0]] = byteListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = byteListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(ShortList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				ShortList shortListValue = new ShortList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					short shortValueItem = 0;
					short.TryParse(stringsValue[counterItem], out shortValueItem);
					shortListValue.Add(shortValueItem);
				}
				report[variableValues[0]] = shortListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = shortListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(IntList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				IntList intListValue = new IntList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					int intValueItem = 0;
					int.TryParse(stringsValue[counterItem], out intValueItem);
					intListValue.Add(intValueItem);
				}
				report[variableValues[0]] = intListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = intListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(LongList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				LongList longListValue = new LongList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					long longValueItem = 0;
					long.TryParse(stringsValue[counterItem], out longValueItem);
					longListValue.Add(longValueItem);
				}
				report[variableValues[0]] = longListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = longListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(CharList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				CharList charListValue = new CharList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					char charValueItem = ' ';
					char.TryParse(stringsValue[counterItem], out charValueItem);
					charListValue.Add(charValueItem);
				}
				report[variableValues[0]] = charListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = charListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(DateTimeList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				DateTimeList dateTimeListValue = new DateTimeList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					DateTime dateTimeValueItem;
					DateTime.TryParse(stringsValue[counterItem], out dateTimeValueItem);
					dateTimeListValue.Add(dateTimeValueItem);
				}
				report[variableValues[0]] = dateTimeListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = dateTimeListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(TimeSpanList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				TimeSpanList timeSpanListValue = new TimeSpanList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					TimeSpan timeSpanValueItem;
					TimeSpan.TryParse(stringsValue[counterItem], out timeSpanValueItem);
					timeSpanListValue.Add(timeSpanValueItem);
				}
				report[variableValues[0]] = timeSpanListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = timeSpanListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(BoolList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				BoolList boolListValue = new BoolList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					bool boolValueItem;
					bool.TryParse(stringsValue[counterItem], out boolValueItem);
					boolListValue.Add(boolValueItem);
				}
				report[variableValues[0]] = boolListValue;
				if (variable.DialogInfo.Keys == null || variable.DialogInfo.Keys.Length == 0)
				{
					variable.DialogInfo.Keys = boolListValue.ToArray().Select(i => Convert.ToString(i)).ToArray();
				}
			}
			if (typeVariable == typeof(GuidList))
			{
				string[] stringsValue = variableValues[3].Split(new string[] { "; " }, StringSplitOptions.None);
				GuidList guidListValue = new GuidList();
				for (int counterItem = 0; counterItem < stringsValue.Length; counterItem++)
				{
					Guid guidValueItem;
					try
					{
						guidValueItem = new Guid(stringsValue[counterItem]);
					}
					catch
					{
						guidValueItem = Guid.Empty;
					}
					guidListValue.Add(guidValueItem);
				}
				// GuidList stores the parsed values but, unlike the other list types, does not
				// copy them into DialogInfo keys.
				report[variableValues[0]] = guidListValue;
			}
		}

		/// <summary>
		/// Returns the work variable of type.
		/// </summary>
		private string GetUserTypeVariable(StiVariable variable)
		{
			// Returns the kind string that drives menu layout and client behaviour. Plain types
			// give "". Range types give "range". Lists without user values give "list". Editable
			// lists give "listEdit", or a more specific variant for Guid, bool, char, byte and
			// DateTime lists. Later assignments override earlier ones, and DateTime lists are
			// further split by Date and Time mode.
			string typeVariable = "";
			string typeTime = "";
			if (variable.Type.ToString().IndexOf("Range") != -1)
			{
				typeVariable = "range";
			}
			if (variable.Type.ToString().IndexOf("List") != -1)
			{
				if (!variable.DialogInfo.AllowUserValues)
				{
					typeVariable = "list";
				}
				else
				{
					typeVariable = "listEdit";
					if (variable.Type == typeof(GuidList))
						typeVariable = "listEditGuid";
					if (variable.Type == typeof(BoolList))
						typeVariable = "listEditBool";
					if (variable.Type == typeof(CharList))
						typeVariable = "listEditChar";
					if (variable.Type == typeof(ByteList))
						typeVariable = "listEditByte";
					if (variable.Type == typeof(DateTimeList))
					{
						typeVariable = "listEditDateTime";
						typeTime = variable.DialogInfo.DateTimeType.ToString();
						if (typeTime == "Date")
							typeVariable = "listEditDateTime_Date";
						if (typeTime == "Time")
							typeVariable = "listEditDateTime_Time";
					}
				}
			}
			return typeVariable;
		}
		#endregion

		#region Methods.Panel
		/// <summary>
		/// Creates main panel.
		/// </summary>
		private void CreateMainPanel()
		{
			// Builds an absolutely positioned panel 3000 pixels wide that holds the framed
			// parameter table. The panel ID is based on the viewer's ClientID, like every other ID
			// here.
			panel = new Panel();
			panel.ID = viewer.ClientID + "_parametersPanel";
			panel.Style.Add("position", "absolute");
			panel.Style.Add("width", "3000px");

			int countColumns = 1;
			// More than maxCountInColumn (5) variables switch to two columns, with the per-column
			// limit set to half the count rounded up. Seven variables give 4, eight give 4, and
			// five stay in one column.
			if (reportVariables.Count > maxCountInColumn)
			{
				countColumns = 2;
				maxCountInColumn = (reportVariables.Count % 2 == 0)? reportVariables.Count / countColumns : (reportVariables.Count / countColumns) + 1;
			}

			Table tableParameters = new Table();
			tableParameters.ID = viewer.ClientID + "_parametersTable";
			tableParameters.Attributes.Add("minWidth", "");
			tableParameters.CellPadding = 0;
			tableParameters.CellSpacing = 0;

			tableParameters.BorderWidth = 0;


			// The frame is 3 rows by countColumns + 3 cells. The first and last cells of each row
			// are the frame edges, the middle row's interior cells get 5 pixels of padding, and
			// the columns go into middle-row cells starting at index 1.
			TableCell[,] tableParametersCells = new TableCell[3, countColumns + 3];

			for (int counterRow = 0; counterRow < 3; counterRow++)
			{
				TableRow tableParametersRow = new TableRow();
				tableParameters.Rows.Add(tableParametersRow);

				for (int counterCell = 0; counterCell < countColumns + 3; counterCell++)
				{
					tableParametersCells[counterRow, counterCell] = new TableCell();
					tableParametersCells[counterRow, counterCell].Style.Add("vertical-align", "top");
					if (counterRow ==1 && counterCell != 0 && counterCell != countColumns + 2)
					{
						tableParametersCells[counterRow, counterCell].Style.Add("padding", "5px");
					}
					tableParametersRow.Cells.Add(tableParametersCells[counterRow, counterCell]);
				}
			}


			tableParametersCells[0, 0].Width = 2;
			tableParametersCells[0, 0].Height = 2;
			tableParametersCells[2, countColumns + 2].Width = 2;
			tableParametersCells[2, countColumns + 2].Height = 2;


			// Office2003 gets a plain light-gray border and the toolbar colour. Other themes draw
			// the frame from background images chosen by row and column, with a gradient inside.
			if (viewer.Theme == DorlaRelViewerTheme.Office2003)
			{
				tableParameters.BorderWidth = 1;
				tableParameters.BorderColor = System.Drawing.Color.LightGray;
				tableParameters.BackColor = viewer.ToolBarBackColor;
			}
			else
			{
				string end;
				string start;
				GetBackGroundGradientColor(viewer.Theme, out start, out end);
				for (int row = 0; row < 3; row++)
				{
					for (int column = 0; column < countColumns + 3; column++)
					{
						if (column > 0 && column < countColumns + 2 && row > 0 && row < 2)
						{
							tableParametersCells[row, column].BorderWidth = 0;
							// Interior cells use "panel_background_{row}1.gif" stretched to fill
							// the cell, with gradient styles from the theme's start and end
							// colours on top.
							tableParametersCells[row, column].Style["background-image"] = viewer.GetImageUrl("panel_background_"
								+ row.ToString() + "1.gif", true, true);
							tableParametersCells[row, column].Style["background-position"] = "top left";
							tableParametersCells[row, column].Style["background-repeat"] = "no-repeat";
							tableParametersCells[row, column].Style["background-size"] = "100% 100%";
							tableParametersCells[row, column].Style["background"] = string.Format("-moz-linear-gradient(top, {1}, {0})", end, start);
							tableParametersCells[row, column].Style["background"] = string.Format("-webkit-gradient(linear, left top, left bottom,color-stop(0%,{1}), color-stop(100%,{0}));", end, start);
							tableParametersCells[row, column].Style["filter"] = string.Format("progid:DXImageTransform.Microsoft.Gradient(startColorStr='{1}', endColorStr='{0}', gradientType='0');", end, start);
						}
						else
						{
							// Edge images are named by row. For example, row 0 of the first column
							// uses "panel_background_00.gif" and row 2 of the last column uses
							// "panel_background_2last.gif". Middle-row edges repeat vertically,
							// and top and bottom edges do not repeat.
							if (column == countColumns + 2)
							{
								tableParametersCells[row, column].Style["background-image"] = viewer.GetImageUrl("panel_background_"
									+ row.ToString() + "last.gif", true, true);
								if (row == 1)
								{
									tableParametersCells[row, column].Style["background-repeat"] = "repeat-y";
								}
								else
								{
									tableParametersCells[row, column].Style["background-repeat"] = "no-repeat";
								}
							}
							if (column == 0)
							{
								tableParametersCells[row, column].Style["background-image"] = viewer.GetImageUrl("panel_background_"
									+ row.ToString() + column.ToString() + ".gif", true, true);
								if (row == 1)
								{
									tableParametersCells[row, column].Style["background-repeat"] = "repeat-y";
								}
								else
								{
									tableParametersCells[row, column].Style["background-repeat"] = "no-repeat";
								}
							}
							if (column > 0 && column < countColumns + 2)
							{
								tableParametersCells[row, column].Style["background-image"] = viewer.GetImageUrl("panel_background_"
									+ row.ToString() + "1.gif", true, true);
								tableParametersCells[row, column].Style["background-repeat"] = "repeat-x";
							}
						}
					}
				}
			}

			for (int counterColumn = 0; counterColumn < countColumns; counterColumn++)
			{
				// Places the one or two column tables into the middle row. They are still empty
				// here and receive rows later in CreateControlsVariables.
				tableParametersCells[1, counterColumn + 1].Controls.Add(columns[counterColumn]);
			}

			panel.Attributes.Add("onClick", "PanelParametersClick('" + viewer.ClientID + "')");
			panel.Attributes.Add("onScroll", "PanelParametersScroll('" + viewer.ClientID + "')");

			// Changing and visible property of panel
			if (viewer.Report != null && reportVariables.Count > 0 && viewer.RequestPanelVisible)
			{
				panel.Style.Add("display", "");
			}
			else
			{
				panel.Style.Add("display", "none");
			}

			// Builds the name list and image URL array here, before any row exists, because the
			// New item handlers and the Reset handler built later embed imagesForButtons.
			CreateArraysForJava();
			panel.Attributes.Add("allVariablesNames", allVariablesNames);
			panel.Controls.Add(tableParameters);

			if (viewer.RequestPanelVisible)
				Controls.Add(panel);
		}

		public static void GetBackGroundGradientColor(DorlaRelViewerTheme theme, out string startColor, out string endColor)
		{
			// Returns the theme's gradient start and end colours as CSS hex strings. A theme not
			// listed in the switch leaves both empty.
			startColor = string.Empty;
			endColor = string.Empty;

			switch (theme)
			{
				case DorlaRelViewerTheme.Office2003:
					{
						startColor = "#f0f0f0";
						endColor = "#f0f0f0";
						break;
					}

				case DorlaRelViewerTheme.Office2007Black:
					{
						startColor = "#e2e9ea";
						endColor = "#b5bcc6";
						break;
					}

				case DorlaRelViewerTheme.Office2007Blue:
					{
						startColor = "#e2f4fd";
						endColor = "#c9d9ed";
						break;
					}

				case DorlaRelViewerTheme.Office2007Silver:
					{
						startColor = "#f0f9fa";
						endColor = "#d5dbe7";
						break;
					}

				case DorlaRelViewerTheme.Office2010:
					{
						startColor = "#d8e4f2";
						endColor = "#eff6fd";
						break;
					}

				case DorlaRelViewerTheme.Windows7:
					{
						startColor = "#dee9f7";
						endColor = "#f9fcff";
						break;
					}

				case DorlaRelViewerTheme.WindowsXP:
					{
						startColor = "#efeee6";
						endColor = "#f1f2f0";
						break;
					}

                case DorlaRelViewerTheme.Office2013:
                    {
                        startColor = "#ffffff";
                        endColor = "#ffffff";
                        break;
                    }
            }
		}

		/// <summary>
		/// Creates a shadows.
		/// </summary>
		private void CreateShadow(string ID)
		{
			// Creates five hidden, absolutely positioned shadow tables with IDs ending 0 to 4.
			// With ID "shadowMenu" they end "shadowMenu0" through "shadowMenu4", which lets client
			// code place them under an open menu or the date picker.
			for (int counterTable = 0; counterTable < 5; counterTable++)
			{
				Table tableShadow = new Table();
				tableShadow.CellPadding = 0;
				tableShadow.CellSpacing = 0;
				tableShadow.BorderWidth = 0;
				tableShadow.ID = viewer.ClientID + ID + counterTable.ToString();
				tableShadow.CssClass = "shadowDropDownMenu";
				tableShadow.Style.Add("position", "absolute");
				tableShadow.Style.Add("display", "none");

				TableRow tableShadowRow0 = new TableRow();
				tableShadow.Rows.Add(tableShadowRow0);

				TableCell tableShadowRow0CellShading = new TableCell();
				tableShadowRow0.Cells.Add(tableShadowRow0CellShading);

				if (viewer.RequestPanelVisible)
				    Controls.Add(tableShadow);
			}
		}
		#endregion
		/// <summary>
		/// Creates a name of variable for text field.
		/// </summary>
		private Label PrintVariableName(StiVariable variable)
		{
			Label labelVariableName = new Label();
			labelVariableName.Font.Size = fontSizeElement;
			labelVariableName.Font.Name = viewer.DropDownMenuFontFamily;
			// The label ID is "lb" followed by the client ID and the variable name, unlike the
			// other controls, whose IDs start with the client ID.
			labelVariableName.ID = "lb" + viewer.ClientID + variable.Name;
			labelVariableName.Text = GetNameVariable(variable);
			// A non-empty description becomes a tooltip with the localized "Description" word in
			// front.
			if (variable.Description != null && variable.Description.Length > 0)
			{
				labelVariableName.ToolTip = string.Format("{0}: {1}", viewer.GetLocalization("PropertyMain", "Description"), variable.Description);
			}

			return labelVariableName;
		}

		/// <summary>
		/// Parsed a date and time in a required form.
		/// </summary>
		/// <param name="dateArray">Array of date and time.</param>
		/// <returns>New date and time string w/o delimeters.</returns>
		private string ParseDateToString(DateTime dateArray)
		{
			// Joins the components with underscores and no zero padding, so month 3 and day 7
			// appear as "3" and "7" and the string length varies. Client code receives this form
			// through ParseDateTime attributes and the start-value arrays.
			string year = dateArray.Year.ToString();
			string month = dateArray.Month.ToString();
			string day = dateArray.Day.ToString();
			string hour = dateArray.Hour.ToString();
			string minute = dateArray.Minute.ToString();
			string second = dateArray.Second.ToString();
			string parseDateTypeArrayText = year + "_"
				+ month + "_"
				+ day + "_"
				+ hour + "_"
				+ minute + "_"
				+ second;
			return parseDateTypeArrayText;
		}

		private string GetNameVariable(StiVariable variable)
		{
			// Shows the alias when it is non-empty and differs from the name, otherwise the name.
			if (variable.Name == variable.Alias)
				return variable.Name;
			if (!string.IsNullOrEmpty(variable.Alias))
				return variable.Alias;
			return variable.Name;
		}

		/// <summary>
		/// Return size of text boxes.
		/// </summary>
		private void GetSizeTextBoxes(StiVariable variable, out int widthTextBoxFrom, out int widthTextBoxTo)
		{
			// Range widths are 120 pixels by default, 160 for Guid and String ranges, 130 for
			// DateTime ranges and 50 for Char ranges. Other types whose name contains "Guid",
			// including GuidList, get 235, and everything else 180. Both boxes always get the same
			// width.
			if (variable.Type.ToString().IndexOf("Range") != -1)
			{
				widthTextBoxFrom = 120;
				widthTextBoxTo = 120;
				if (variable.Type == typeof(GuidRange) || variable.Type == typeof(StringRange))
				{
					widthTextBoxFrom = 160;
					widthTextBoxTo = 160;
				}
				if (variable.Type == typeof(DateTimeRange))
				{
					widthTextBoxFrom = 130;
					widthTextBoxTo = 130;
				}
				if (variable.Type == typeof(CharRange))
				{
					widthTextBoxFrom = 50;
					widthTextBoxTo = 50;
					return;
				}
				return;
			}

			if (variable.Type.ToString().IndexOf("Guid") != -1)
			{
				widthTextBoxFrom = 235;
				widthTextBoxTo = 235;
				return;
			}
			widthTextBoxFrom = 180;
			widthTextBoxTo = 180;
		}

		private void CreateControlsVariables()
		{
			// CreateMainPanel must come first: it fixes the column split in maxCountInColumn and
			// builds imagesForButtons, which the loop below relies on. The shadows, the date
			// picker and the menus are then added to this control's Controls in creation order.
			CreateMainPanel();
			int countOfPanel = 0;
			int countOfColumn = 0;

			//Shadow for datePicker.
			CreateShadow("shadowDatePicker");

			Table datePicker = CreateDatePicker();
			if (viewer.RequestPanelVisible)
				Controls.Add(datePicker);

			//Shadow for dropdownmenu.
			CreateShadow("shadowMenu");


			foreach (StiVariable variable in reportVariables)
			{
				// Records each variable's type for SetValueVariable. Hashtable.Add throws
				// ArgumentException if two variables share a name.
				typesVariables.Add(variable.Name, variable.Type);
				// Moves to the second column once maxCountInColumn rows are placed. With 7
				// variables and a limit of 4, variables 0 to 3 go to column 0 and 4 to 6 to column
				// 1. The count equals the limit only once, so the column index never goes past 1.
				if (countOfPanel == maxCountInColumn) countOfColumn++;

				string typeVariable = GetUserTypeVariable(variable);

				TableRow tableRow0 = new TableRow();

				TableCell commonCell = new TableCell();
				Label variableName = PrintVariableName(variable);
				commonCell.Controls.Add(variableName);

				TableCell tableCell0 = new TableCell();
				tableCell0.Width = 4;

				TableCell tableCell1 = new TableCell();

				Table controlsTable = new Table();
				controlsTable.CellPadding = 0;
				controlsTable.CellSpacing = 0;

				TableRow controlsTableRow0 = new TableRow();
				controlsTable.Rows.Add(controlsTableRow0);

				// The nine slots are: 0 label or bool checkbox, 1 from box, 2 second date button,
				// 3 "to" label, 4 main box, 5 Guid or first range date button, 6 drop-down button,
				// 7 single date button, 8 Null checkbox.
				TableCell[] controlsCells = new TableCell[9];
				for (int counterCell = 0; counterCell < 9; counterCell++)
				{
					controlsCells[counterCell] = new TableCell();
					controlsTableRow0.Cells.Add(controlsCells[counterCell]);
				}
				controlsCells[1].Style.Add("padding", "0 1px 0 0");
				controlsCells[2].Style.Add("padding", "0 2px 0 0");
				controlsCells[4].Style.Add("padding", "0 1px 0 0");
				tableCell1.Controls.Add(controlsTable);

				int widthTextBoxFrom;
				int widthTextBoxTo;
				GetSizeTextBoxes(variable, out widthTextBoxFrom, out widthTextBoxTo);

				TextBox textBoxFrom = CreateTextBoxFrom(variable, widthTextBoxFrom);
				TextBox textBoxTo = CreateTextBoxTo(variable, widthTextBoxTo);

                // Bool variables show only a checkbox. Ranges show from/to labels and both boxes.
                // All other types show just the main box in slot 4.
                if (variable.Type == typeof(bool) || variable.Type == typeof(bool?))
				{
					CheckBox checkbox = CreateCheckBoxBool(variable);

					controlsCells[0].Controls.Add(checkbox);
				}
				else
				{
					if (variable.Type.ToString().IndexOf("Range") != -1)
					{
						Label labelFrom = CreateLabelFrom(variable);
						Label labelTo = CreateLabelTo();

						controlsCells[0].Controls.Add(labelFrom);
						controlsCells[1].Controls.Add(textBoxFrom);
						controlsCells[3].Controls.Add(labelTo);
					}
					
					controlsCells[4].Controls.Add(textBoxTo);
				}

				// A drop-down is built when the variable has dialog keys. A plain "listEdit"
				// variable gets one even without keys, so the user can start adding items.
				if (variable.DialogInfo.Keys != null && variable.DialogInfo.Keys.Length > 0 || typeVariable == "listEdit")
				{
					string[,] itemsInCSharpFormat;
					string itemsInJavaFormat;
					string listResultString;
					CreateValuesArrays(variable, out itemsInCSharpFormat, out itemsInJavaFormat, out listResultString);
					if (variable.Type.ToString().IndexOf("List") != -1)
					{
						// List boxes show the joined items, keys or labels as CreateValuesArrays
						// chose.
						textBoxTo.Text = listResultString;
					}
					List<StiDialogInfoItem> diItems = variable.DialogInfo.GetDialogInfoItems(variable.Type);
					
					Table dropDownButton = CreateImageButton("DropDownButton");
					dropDownButton.ID = viewer.ClientID + variable.Name + "_dropDownButton";
					// ShowDropDownMenu receives the raw item count. CreateDropDownMenu adds its
					// own control rows on top of that same count.
					dropDownButton.Attributes.Add("onClick", "ShowDropDownMenu('" + viewer.ClientID + "','" + variable.Name + "', '" + diItems.Count + "')");

					controlsCells[6].Controls.Add(dropDownButton);

					Table dropDownMenu = CreateDropDownMenu(variable, itemsInCSharpFormat, diItems.Count, typeVariable,
						itemsInJavaFormat);
					if (viewer.RequestPanelVisible)
					    Controls.Add(dropDownMenu);

					if (variable.Type.ToString().IndexOf("List") != -1)
					{
						AddStartValuesItemsList(variable, itemsInJavaFormat, typeVariable);
					}
				}

				// A Guid generator button appears only when user values are allowed. Item index -1
				// tells the client to fill the main box.
				if (variable.Type == typeof(Guid) || variable.Type == typeof(Guid?))
				{
					if (variable.DialogInfo.AllowUserValues)
					{
						Table imageGuid = CreateImageButton("GuidButton");
						imageGuid.ID = viewer.ClientID + variable.Name + "_guidButton";
						imageGuid.Attributes.Add("onClick", "GenerateGuidNumber('"
							+ variable.Name + "', -1, '" + viewer.ClientID + "')");
						controlsCells[5].Controls.Add(imageGuid);
					}
				}

				if (variable.Type == typeof(DateTime) ||
					variable.Type == typeof(DateTime?) ||
					variable.Type == typeof(DateTimeRange))
				{
					string type = variable.DialogInfo.DateTimeType.ToString();
					// Calendar buttons appear only in Date or DateAndTime mode with user values
					// allowed. Ranges get two buttons: index -2 in slot 2 beside the from box and
					// -1 in slot 5 after the to box. Single dates get one in slot 7.
					if (type == "Date" || type == "DateAndTime")
					{
						if (variable.DialogInfo.AllowUserValues)
						{
							Table imageDateTime = CreateImageButton("DateTimeButton");
							imageDateTime.ID = viewer.ClientID + variable.Name + "_dateTimeButton";
							imageDateTime.Attributes.Add("onClick", "DateTimeButtonClick(this, '"
								+ variable.Name + "', -1,'" + type + "', '" + viewer.ClientID + "')");
							if (variable.Type == typeof(DateTimeRange))
							{
								Table imageDateTime1 = CreateImageButton("DateTimeButton");
								imageDateTime1.ID = viewer.ClientID + variable.Name + "_dateTimeButtonSecond";
								imageDateTime1.Attributes.Add("onClick", "DateTimeButtonClick(this, '"
									+ variable.Name + "', -2,'" + type + "', '" + viewer.ClientID + "')");
								controlsCells[2].Controls.Add(imageDateTime1);
								controlsCells[5].Controls.Add(imageDateTime);
							}
							else
							{
								controlsCells[7].Controls.Add(imageDateTime);
							}
						}
					}
				}

				// Nullable detection relies on the type name containing "Nullable", which covers
				// every T? type.
				if (variable.Type.ToString().IndexOf("Nullable") != -1)
				{
					CheckBox nullablePanel = CreateCheckBoxNullValue(variable);
					controlsCells[8].Controls.Add(nullablePanel);
				}

				tableRow0.Cells.Add(commonCell);
				tableRow0.Cells.Add(tableCell0);
				tableRow0.Cells.Add(tableCell1);

				columns[countOfColumn].Rows.Add(tableRow0);

				columns[countOfColumn].CellPadding = 2;
				countOfPanel++;

				if (variable.Type.ToString().IndexOf("List") != -1)
				{
					// Lists register their start value only here, after the box text holds the
					// joined items, so Reset restores the full list text.
					AddStartValue(textBoxTo.ID, textBoxTo.Text, "");
				}
			}

			// Wraps the accumulated entries into JavaScript array literals. With no entries each
			// becomes "[]". The buttons panel built below inlines these finished arrays.
			allStartValues = "[" + allStartValues + "]";
			allListMenuNames = "[" + allListMenuNames + "]";
			allListMenuStartValues = "[" + allListMenuStartValues + "]";

			// The last row holds the buttons in its third cell and is appended to the last column
			// used, so the buttons sit under the final variable.
			TableRow tableRow1 = new TableRow();
			
			TableCell tableCell2 = new TableCell();
			tableRow1.Cells.Add(tableCell2);

			TableCell tableCell3 = new TableCell();
			tableRow1.Cells.Add(tableCell3);

			TableCell tableCell4 = new TableCell();
			tableRow1.Cells.Add(tableCell4);


			Table commandBar = CreateButtonsPanel();
			commandBar.Style.Add("text-align", "right");
			tableCell4.Controls.Add(commandBar);

			columns[countOfColumn].Rows.Add(tableRow1);
		}

		private void UpdateControls()
		{
			// Both column tables are replaced and the type map is cleared, so each build starts
			// from empty layout and type state.
			for (int counter = 0; counter < 2; counter++)
			{
				Table table = new Table();

				columns[counter] = table;
			}

			typesVariables = new Hashtable();
			// Builds only when there are variables and the request panel is enabled. The panel
			// field is assigned only by CreateMainPanel, so the attribute writes stay inside this
			// branch.
			if (reportVariables != null && viewer.RequestPanelVisible)
			{
				CreateControlsVariables();
				panel.Attributes.Add("allStartValues", allStartValues);
				panel.Attributes.Add("allListMenuNames", allListMenuNames);
				panel.Attributes.Add("allListMenuStartValues", allListMenuStartValues);
				panel.Attributes.Add("imagesForButtons", imagesForButtons);
			}
		}

		#region Properties
		/// <summary>
		/// Gets or sets a viewer.
		/// </summary>
		public DorlaRelViewer Viewer
		{
			get
			{
				return viewer;
			}
			set
			{
                // Replacing the viewer does not rebuild anything. Controls created in the
                // constructor keep the IDs, images and text taken from the earlier viewer.
                viewer = value;
			}
		}

		/// <summary>
		/// Gets or sets the contorl is visible.
		/// </summary>
		public bool VisibleDialog
		{
			get
			{
				return visibleDialog;
			}
			set
			{
				visibleDialog = value;
			}
		}

		//Variables.
		private StiReport report;

		/// <summary>
		/// Maps variable name to Type. It is filled during building and read by SetValueVariable
		/// when parameters are posted back.
		/// </summary>
		internal Hashtable typesVariables;
		/// <summary>
		/// Holds StiVariable instances, cast on use, whose order sets the row order and the column
		/// split.
		/// </summary>
		internal ArrayList reportVariables;

		/// <summary>
		/// Root panel created by CreateMainPanel and added to Controls only when the request panel
		/// is visible.
		/// </summary>
		Panel panel;

		private DorlaRelViewer viewer;

		private bool visibleDialog;
		#endregion

		public StiRequestFromUserPanel(DorlaRelViewer viewer, ArrayList reportVariables, StiReport report)
		{
			// Everything is built immediately from these arguments. The viewer's ClientID, Page,
			// theme and RequestPanelVisible must already be set, and Page must be non-null, since
			// the Submit button asks it for a callback reference.
			this.reportVariables = reportVariables;
			this.viewer = viewer;
			this.report = report;
			UpdateControls();
		}
	}
	#endregion
}
