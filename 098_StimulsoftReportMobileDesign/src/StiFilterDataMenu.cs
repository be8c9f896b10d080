/*
 * Builds the server-side markup for a mobile designer's data-filter menu. The menu has a header, a
 * row with add and remove buttons, a hidden filter-engine toggle and a filter-on check box, a
 * panel of ten pre-built hidden filter editors, and a Submit/Cancel footer. CreateChildControls
 * runs CreateControls, which calls CreateSingleFilter once for each filter number from 0 to 9, and
 * that method assembles each editor from the smaller Create* helpers. Every helper reads the
 * shared designer reference, so the constructor must set it before child controls are created.
 * Render then wraps the cell's own td output in a hidden div and menu table, and the header's
 * touch handlers refer to that div's id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Report.MobileDesign;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Derives from table cell so that Render can place the cell's own td output inside the tr it
    /// writes around it; all menu content is added as child controls of this cell.
    /// </summary>
    internal sealed class StiFilterDataMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Shared by every Create* helper: it is passed into each Sti control constructor, and its
        /// ClientID is concatenated into client handler strings.
        /// </summary>
        private StiMobileDesigner designer;
        /// <summary>
        /// Replacing the designer after child controls exist does not change the controls already
        /// built. Those controls were given the earlier reference, and its ClientID was
        /// concatenated into their handler strings at creation time.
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
        /// Builds the square 52px edit button shown beside a filter's column text box. The inner
        /// table carries the filter number both in its ID (filter 4 gives FilterColumnEditButton4)
        /// and in a FilterNumber attribute. Its touch and mouse handlers receive the designer's
        /// ClientID, so designer must not be null here or reading ClientID throws. The single cell
        /// has no text, and its look comes from the FilterColumnEditButton CSS class.
        /// </summary>
        private Panel CreateFilterColumnEditButton(int filterNumber)
		{
            Panel panel = new Panel();
            panel.Style.Add("width", "52px");
            panel.Style.Add("height", "52px");
            panel.CssClass = "StiButtonsInnerMenu";

            Table buttonPanel = new Table();
            buttonPanel.CellPadding = 0;
            buttonPanel.CellSpacing = 0;
            buttonPanel.Style.Add("border-collapse", "separate");
            buttonPanel.CssClass = "isNoPressedButton";
            buttonPanel.ID = "FilterColumnEditButton" + filterNumber;
            buttonPanel.Attributes.Add("FilterNumber", filterNumber.ToString());
            buttonPanel.Attributes.Add("title", StiLocalization.Get("PropertyMain", "DataColumn"));
            buttonPanel.Attributes.Add("ontouchstart", "StiTouchStartButton(this, '" + designer.ClientID + "', event)");
            buttonPanel.Attributes.Add("ontouchend", "StiTouchEndButton(this, '" + designer.ClientID + "', event)");
            buttonPanel.Attributes.Add("onmouseup", "StiMouseUpButton(this, '" + designer.ClientID + "', event)");
            buttonPanel.Attributes.Add("onmousedown", "StiMouseDownButton(this, '" + designer.ClientID + "', event)");
            buttonPanel.Attributes.Add("onmouseover", "StiMouseOverButton(this)");
            buttonPanel.Attributes.Add("onmouseout", "StiMouseOutButton(this)");

            TableRow buttonRow = new TableRow();
            buttonPanel.Rows.Add(buttonRow);

            TableCell buttonCell = new TableCell();
            buttonRow.Cells.Add(buttonCell);
            buttonCell.CssClass = "FilterColumnEditButton";

            panel.Controls.Add(buttonPanel);

            return panel;
		}

        /// <summary>
        /// Wraps one StiButton in a single-cell table that stretches to 100% of its parent cell.
        /// buttonName, caption and width are handed straight to the StiButton constructor, together
        /// with the designer and an empty third argument.
        /// </summary>
        private Table CreateButton(string buttonName, string caption, int width)
        {
            Table panel = new Table();
            panel.CellPadding = 0;
            panel.CellSpacing = 0;
            panel.Style.Add("width", "100%");
            panel.CssClass = "StiButtonsInnerMenu";
            panel.Style.Add("border-collapse", "separate");

            TableRow trl = new TableRow();
            panel.Rows.Add(trl);

            TableCell tdl = new TableCell();
            trl.Cells.Add(tdl);

            StiButton button = new StiButton(designer, buttonName, "", caption, width);
            tdl.Controls.Add(button);

            return panel; 
        }

        /// <summary>
        /// Builds the Field is block: a centered localized label above a drop-down whose ID is
        /// FilterItem plus the filter number. The outer table's ID is CellFilterItem plus the
        /// number, so the first filter gets CellFilterItem0 and FilterItem0.
        /// </summary>
        private Table CreateFieldIs(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterItem" + filterNumber;

            TableRow tr = new TableRow();
            tbl.Rows.Add(tr);

            TableCell td1 = new TableCell();
            tr.Cells.Add(td1);
            td1.Style.Add("text-align", "center");
            td1.Style.Add("padding", "5px");
            td1.Text = StiLocalization.Get("PropertyMain", "FieldIs");

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "0px 0px 0px 10px");
            td2.Style.Add("height", "50px");
            td2.Style.Add("width", "160px");
            td2.Style.Add("vertical-align", "top");

            // Each row holds a localized caption, a value string and an empty third entry. The 2
            // passed to StiDropDownList after the width equals the number of rows here, and the
            // default Value matches the first row's value string.
            string[,] optionsTypes = new string[2, 3] 
            {
                { StiLocalization.Get("PropertyEnum", "StiFilterItemValue"), "Value", "" },
                { StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"), "Expression", "" }
            };
            StiDropDownList CmbCondition = new StiDropDownList(designer, "FilterItem" + filterNumber, 150, 2, "Value", optionsTypes, true);
            // Tags the drop-down with its filter number, so the index of the filter it belongs to
            // travels with the element.
            CmbCondition.Attributes.Add("FilterNumber", filterNumber.ToString());
            td2.Controls.Add(CmbCondition);

            return tbl;
        }

        /// <summary>
        /// Builds the Data type block the same way as CreateFieldIs, but with five options, a 170px
        /// list in a 180px cell, and String, the first row, as the default.
        /// </summary>
        private Table CreateDataType(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterDataType" + filterNumber;

            TableRow tr = new TableRow();
            tbl.Rows.Add(tr);

            TableCell td1 = new TableCell();
            tr.Cells.Add(td1);
            td1.Style.Add("text-align", "center");
            td1.Style.Add("padding", "5px");
            td1.Text = StiLocalization.Get("PropertyMain", "DataType");

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "0px 0px 0px 20px");
            td2.Style.Add("height", "50px");
            td2.Style.Add("width", "180px");
            td2.Style.Add("vertical-align", "top");

            // Five rows, matching the 5 passed to the drop-down; the value strings are String,
            // Numeric, DateTime, Boolean and Expression.
            string[,] optionsTypes = new string[5, 3] 
            {
                { StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), "String", "" },
                { StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"), "Numeric", "" },
                { StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"), "DateTime", "" },
                { StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"), "Boolean", "" },
                { StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"), "Expression", "" }
            };
            StiDropDownList CmbCondition = new StiDropDownList(designer, "FilterDataType" + filterNumber, 170, 5, "String", optionsTypes, true);
            CmbCondition.Attributes.Add("FilterNumber", filterNumber.ToString());

            td2.Controls.Add(CmbCondition);

            return tbl;
        }

        /// <summary>
        /// Builds the Column block as one row of two cells. The left cell holds a nested table with
        /// a centered label over a 250px text box named FilterColumnPath plus the number. The right
        /// cell holds the edit button from CreateFilterColumnEditButton for the same number.
        /// </summary>
        private Table CreateColumn(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterColumnPath" + filterNumber;

            TableRow tr = new TableRow();
            tbl.Rows.Add(tr);

            TableCell td1 = new TableCell();
            tr.Cells.Add(td1);

            Table tbl1 = new Table();
            tbl1.CellPadding = 0;
            tbl1.CellSpacing = 0;
            TableRow tr1 = new TableRow();
            tbl1.Rows.Add(tr1);
            TableCell td11 = new TableCell();
            tr1.Cells.Add(td11);
            td11.Style.Add("text-align", "center");
            td11.Style.Add("padding", "5px");
            td11.Text = StiLocalization.Get("PropertyMain", "Column");

            TableRow tr2 = new TableRow();
            tbl1.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "0px 0px 0px 10px");
            td2.Style.Add("height", "50px");
            td2.Style.Add("width", "260px");
            td2.Style.Add("vertical-align", "top");

            StiTextBox TxtValue = new StiTextBox(designer, "FilterColumnPath" + filterNumber, 250, true);

            td2.Controls.Add(TxtValue);

            td1.Controls.Add(tbl1);


            TableCell td3 = new TableCell();
            tr.Cells.Add(td3);
            // The 20px top padding pushes the button down past the label line, so it sits level
            // with the text box instead of with the caption.
            td3.Style.Add("padding", "20px 10px 0px 0px");

            td3.Controls.Add(CreateFilterColumnEditButton(filterNumber));


            return tbl;
        }

        /// <summary>
        /// Builds the condition block: an StiEmptyDropDownList named FilterCondition plus the
        /// number, given equal to as its initial value and no option array, unlike the other lists
        /// here. The surrounding table starts with display:none and stays invisible until that
        /// style is changed.
        /// </summary>
        private Table CreateCondition(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterCondition" + filterNumber;
            tbl.Style.Add("display", "none");

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "5px 0px 10px 10px");
            td2.Style.Add("height", "60px");
            td2.Style.Add("width", "210px");
            td2.Style.Add("vertical-align", "top");

            StiEmptyDropDownList CmbCondition = new StiEmptyDropDownList(designer, "FilterCondition" + filterNumber, 200, 2, "equal to", true);
            CmbCondition.Attributes.Add("FilterNumber", filterNumber.ToString());

            td2.Controls.Add(CmbCondition);

            

            return tbl;
        }

        /// <summary>
        /// Builds the hidden first value block: one 180px text box whose name is FilterValue1 with
        /// the number appended, so filter 3 gives FilterValue13. With numbers limited to 0 to 9,
        /// these names stay distinct from the second value's names, such as FilterValue23.
        /// </summary>
        private Table CreateValue1(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterValue1" + filterNumber;
            tbl.Style.Add("display", "none");

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "5px 0px 10px 10px");
            td2.Style.Add("height", "60px");
            td2.Style.Add("vertical-align", "top");

            StiTextBox TxtValue = new StiTextBox(designer, "FilterValue1" + filterNumber, 180); 
            td2.Controls.Add(TxtValue);


            return tbl;
        }

        /// <summary>
        /// Builds the hidden second value block: the localized And text in a cell before a second
        /// 180px text box, named FilterValue2 plus the number.
        /// </summary>
        private Table CreateValue2(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterValue2" + filterNumber;
            tbl.Style.Add("display", "none");

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "8px");
            td2.Text = StiLocalization.Get("PropertyEnum", "StiFilterModeAnd");

            TableCell td3 = new TableCell();
            tr2.Cells.Add(td3);
            td3.Style.Add("padding", "5px 5px 10px 0px");
            td3.Style.Add("height", "60px");
            td3.Style.Add("vertical-align", "top");

            StiTextBox TxtValue = new StiTextBox(designer, "FilterValue2" + filterNumber, 180);
            td3.Controls.Add(TxtValue);


            return tbl;
        }

        /// <summary>
        /// Builds the expression block: a 600px text box in a 700px cell, named
        /// FilterValueExpression plus the number. Unlike the condition, value and boolean blocks,
        /// this table is not given display:none, so within a shown filter it is visible from the
        /// start.
        /// </summary>
        private Table CreateValueExpression(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterValueExpression" + filterNumber;

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "5px 5px 10px 10px");
            td2.Style.Add("height", "50px");
            td2.Style.Add("width", "700px");
            td2.Style.Add("vertical-align", "top");

            StiTextBox TxtValue = new StiTextBox(designer, "FilterValueExpression" + filterNumber, 600);
            td2.Controls.Add(TxtValue);

            return tbl;
        }

        /// <summary>
        /// Builds the hidden boolean block: a drop-down named FilterValueBool plus the number, with
        /// true and false options and false as the default. Unlike the other lists, it gets no
        /// FilterNumber attribute.
        /// </summary>
        private Table CreateValueBool(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.ID = "CellFilterValueBool" + filterNumber;
            tbl.Style.Add("display", "none");

            TableRow tr2 = new TableRow();
            tbl.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Style.Add("padding", "5px 15px 10px 10px");
            td2.Style.Add("height", "50px");
            td2.Style.Add("width", "200px");
            td2.Style.Add("vertical-align", "top");

            string[,] optionsValuesBool = new string[2, 3] 
            {
                { StiLocalization.Get("FormFormatEditor", "nameTrue"), "true", "" },
                { StiLocalization.Get("FormFormatEditor", "nameFalse"), "false", "" }
            };
            StiDropDownList CmbValueBool = new StiDropDownList(designer, "FilterValueBool" + filterNumber, 150, 2, "false", optionsValuesBool, true);
            td2.Controls.Add(CmbValueBool);


            return tbl;
        }

        /// <summary>
        /// Assembles one complete filter editor for the given number. The editor starts hidden with
        /// display:none and is tagged with the ID Filter plus the number and a FilterNumber
        /// attribute. Its touch-start and mouse-down handlers pass the table itself to client
        /// functions. The first row nests Field is, Data type and Column side by side in an
        /// 85px-high table. The second row nests condition, first value, second value, boolean
        /// value and expression, in that order. Every inner ID takes the same suffix, so each
        /// number must be used only once per menu.
        /// </summary>
        private Table CreateSingleFilter(int filterNumber)
        {
            Table tbl = new Table();
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.Style.Add("margin", "5px 0px 5px 0px");
            tbl.Style.Add("display", "none");
            tbl.Style.Add("width", "100%");
            tbl.CssClass = "StiFilter";
            tbl.Attributes.Add("FilterNumber", filterNumber.ToString());
            tbl.Attributes.Add("ontouchstart", "StiSetSelectedFilter(this)");
            tbl.Attributes.Add("onmousedown", "StiMouseDownFilter(this)");
            tbl.ID = "Filter" + filterNumber;

            TableRow tr1 = new TableRow();
            tbl.Rows.Add(tr1);

            TableCell td1 = new TableCell();
            tr1.Cells.Add(td1);

            Table tbl1 = new Table();
            tbl1.CellPadding = 0;
            tbl1.CellSpacing = 0;
            tbl1.Style.Add("height", "85px");
            TableRow tr2 = new TableRow();
            tbl1.Rows.Add(tr2);

            TableCell td2 = new TableCell();
            tr2.Cells.Add(td2);
            td2.Controls.Add(CreateFieldIs(filterNumber));

            TableCell td21 = new TableCell();
            tr2.Cells.Add(td21);
            td21.Controls.Add(CreateDataType(filterNumber));
            
            TableCell td22 = new TableCell();
            tr2.Cells.Add(td22);
            td22.Controls.Add(CreateColumn(filterNumber));

            td1.Controls.Add(tbl1);


            TableRow tr3 = new TableRow();
            tbl.Rows.Add(tr3);

            TableCell td3 = new TableCell();
            tr3.Cells.Add(td3);

            Table tbl2 = new Table();
            tbl2.CellPadding = 0;
            tbl2.CellSpacing = 0;
            TableRow tr4 = new TableRow();
            tbl2.Rows.Add(tr4);

            TableCell td4 = new TableCell();
            tr4.Cells.Add(td4);
            td4.Controls.Add(CreateCondition(filterNumber));

            TableCell td5 = new TableCell();
            tr4.Cells.Add(td5);
            td5.Controls.Add(CreateValue1(filterNumber));

            TableCell td6 = new TableCell();
            tr4.Cells.Add(td6);
            td6.Controls.Add(CreateValue2(filterNumber));

            TableCell td10 = new TableCell();
            tr4.Cells.Add(td10);
            td10.Controls.Add(CreateValueBool(filterNumber));

            TableCell td7 = new TableCell();
            tr4.Cells.Add(td7);
            td7.Controls.Add(CreateValueExpression(filterNumber));

            td3.Controls.Add(tbl2);

            return tbl;
        }

        /// <summary>
        /// Builds the whole menu as one table: a localized header, the buttons panel, the panel of
        /// filter editors and the Submit/Cancel footer. It then adds that table to this cell and
        /// attaches the menu's own mouse and touch handlers to the cell.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

            TableRow trl = new TableRow();
            table.Rows.Add(trl);

            TableCell tdl = new TableCell();
            trl.Cells.Add(tdl);
            tdl.Text = StiLocalization.Get("PropertyMain", "Filter");
            tdl.CssClass = "StiMenuHeader";
            // The header's touch handler names MenuFilterDataButton, the id of the wrapper div
            // written in Render, so the two strings must change together.
            tdl.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuFilterDataButton', event)");
            tdl.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            tdl.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            #region Panel for buttons

            TableRow tr3 = new TableRow();
            table.Rows.Add(tr3);

            TableCell td3 = new TableCell();
            tr3.Cells.Add(td3);

            Table buttonsPanel = new Table();
            buttonsPanel.Style.Add("width", "100%");
            TableRow buttonsPanelRow1 = new TableRow();
            buttonsPanel.Rows.Add(buttonsPanelRow1);

            buttonsPanel.CellPadding = 0;
            buttonsPanel.CellSpacing = 0;


            TableCell td22 = new TableCell();
            buttonsPanelRow1.Cells.Add(td22);
            td22.Style.Add("padding", "5px");
            td22.Style.Add("width", "150px");
            // Every & character is removed from the localized caption before use. The same is done
            // for the Remove and Cancel captions, but not for Submit.
            td22.Controls.Add(CreateButton("AddFilterButton", StiLocalization.Get("FormBand", "AddFilter").Replace("&", ""), 150));


            TableCell td23 = new TableCell();
            buttonsPanelRow1.Cells.Add(td23);
            td23.Style.Add("padding", "3px");
            td23.Style.Add("width", "150px");
            td23.Controls.Add(CreateButton("RemoveFilterButton", StiLocalization.Get("FormBand", "RemoveFilter").Replace("&", ""), 150));


            // The filter-engine toggle starts hidden. Its label and FilterMode button are filled
            // into the cells ttl and ttr further down, after the wrapper has already been placed
            // in td20.
            Table CellFilterMode = new Table();
            CellFilterMode.ID = "CellFilterMode";
            CellFilterMode.Style.Add("display", "none");
            TableRow rcb = new TableRow();
            TableCell ttl = new TableCell();
            TableCell ttr = new TableCell();
            CellFilterMode.Rows.Add(rcb);
            rcb.Cells.Add(ttl);
            rcb.Cells.Add(ttr);

            TableCell td20 = new TableCell();
            buttonsPanelRow1.Cells.Add(td20);
            td20.Style.Add("padding", "4px");
            td20.Controls.Add(CellFilterMode);


            ttl.Style.Add("padding", "4px");
            ttl.Text = StiLocalization.Get("PropertyMain", "FilterEngine") + ":";
            ttl.Style.Add("white-space", "nowrap");

            Table FilterMode = new Table();
            FilterMode.CssClass = "StiButtonsInnerMenu";
            FilterMode.Style.Add("width", "100px");
            FilterMode.Style.Add("height", "52px");
            FilterMode.Style.Add("text-align", "center");
            FilterMode.ID = "FilterMode";
            // The State attribute starts at And and the visible text is the localized And, so the
            // attribute and the shown caption agree at start.
            FilterMode.Attributes.Add("State", "And");
            FilterMode.Attributes.Add("ontouchstart", "StiTouchStartFilterButton(event, this)");
            FilterMode.Attributes.Add("ontouchend", "StiTouchEndFilterButton(event, this)");
            FilterMode.Attributes.Add("onmouseup", "StiMouseUpFilterButton(event, this)");
            FilterMode.Attributes.Add("onmouseover", "StiMouseOverButton(this)");
            FilterMode.Attributes.Add("onmouseout", "StiMouseOutButton(this)");
            TableRow r00 = new TableRow();
            FilterMode.Rows.Add(r00);
            TableCell t00 = new TableCell();
            r00.Cells.Add(t00);
            t00.Text = StiLocalization.Get("PropertyEnum", "StiFilterModeAnd");

            ttr.Controls.Add(FilterMode);


            TableCell td29 = new TableCell();
            buttonsPanelRow1.Cells.Add(td29);
            td29.Style.Add("padding", "4px 15px 4px 10px");

            Table filterOn = new Table();
            TableRow tr4 = new TableRow();
            filterOn.Rows.Add(tr4);

            TableCell t4 = new TableCell();
            tr4.Cells.Add(t4);

            TableCell t41 = new TableCell();
            tr4.Cells.Add(t41);

            // Check box named FilterOn, passed true as its last argument; its label sits in a
            // separate cell to its right.
            StiCheck CheckFilterOn = new StiCheck(designer, "FilterOn", true);
            t4.Controls.Add(CheckFilterOn);

            t41.Text = StiLocalization.Get("PropertyMain", "FilterOn");
            t41.Style.Add("white-space", "nowrap");
            t41.Style.Add("padding", "0px 2px 0px 4px");

            td29.Controls.Add(filterOn);


            TableCell td30 = new TableCell();
            buttonsPanelRow1.Cells.Add(td30);
            // This empty 100% cell takes up the remaining row width, so the cells before it keep
            // their set widths and stay to the left.
            td30.Style.Add("width", "100%");

            #endregion

            td3.Controls.Add(buttonsPanel);


            TableRow tr5 = new TableRow();
            table.Rows.Add(tr5);

            TableCell td31 = new TableCell();
            tr5.Cells.Add(td31);
            td31.Style.Add("padding", "0px 4px 0px 4px");

            Table filtersTbl = new Table();
            TableRow filtersTblRow = new TableRow();
            filtersTbl.Rows.Add(filtersTblRow);
            filtersTbl.Style.Add("width", "100%");
            filtersTbl.Style.Add("height", "200px");
            filtersTbl.CellPadding = 0;
            filtersTbl.CellSpacing = 0;

            TableCell tdPanel = new TableCell();
            filtersTblRow.Cells.Add(tdPanel);
            // All ten filter editors go into this one cell, FilterDataPanel, one after another.
            // Each editor starts hidden.
            tdPanel.ID = "FilterDataPanel";
            tdPanel.Style.Add("vertical-align", "top");
            tdPanel.Style.Add("padding", "0px 5px 0px 5px");
            tdPanel.CssClass = "StiFilterPanel";

            td31.Controls.Add(filtersTbl);


            // Creates filters 0 to 9 inclusive, ten in all. The count is fixed here, so the menu
            // never holds more than ten editors, and every ID suffix is a single digit.
            for (int index = 0; index <= 9; index++)
            {
                tdPanel.Controls.Add(CreateSingleFilter(index));
            }



            table.Controls.Add(new Space());

            #region Panel of Buttons OK, Cancel
            TableRow tr20 = new TableRow();
            table.Rows.Add(tr20);

            TableCell td24 = new TableCell();
            tr20.Cells.Add(td24);
            // The footer class is set on the row, while the buttons go into its single cell
            // through a nested full-width table.
            tr20.CssClass = "StiMenuFooter";

            Table footerButtons = new Table();
            TableRow tr21 = new TableRow();
            footerButtons.Style.Add("width", "100%");
            footerButtons.Rows.Add(tr21);
            footerButtons.CellPadding = 0;
            footerButtons.CellSpacing = 0;

            TableCell td26 = new TableCell();
            tr21.Cells.Add(td26);

            // Width 0 is passed for both footer buttons; each sits in a 50% cell with 2px padding
            // toward the middle.
            StiButton btnOK = new StiButton(designer, "FilterDataApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            td26.Controls.Add(btnOK);
            td26.Style.Add("width", "50%");
            td26.Style.Add("padding", "0 2px 0 0");

            TableCell td25 = new TableCell();
            tr21.Cells.Add(td25);

            StiButton btnCancel = new StiButton(designer, "FilterDataCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            td25.Controls.Add(btnCancel);
            td25.CssClass = "StiButtonsSeparator";
            td25.Style.Add("width", "50%");
            td25.Style.Add("padding", "0 0 0 2px");

            td24.Controls.Add(footerButtons);

            #endregion

            // The built table is added to this cell after base.CreateChildControls has already
            // run.
            this.Controls.Add(table);

            // These handlers sit on the cell itself and receive the cell and the event, so they
            // see presses anywhere inside the menu.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// Runs the base behavior first, then builds the menu. The designer must already be set
        /// when ASP.NET calls this.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();			
        }
		
		/// <summary>
		/// Writes a hidden div with id MenuFilterDataButton containing a StiMenu table and one tr.
		/// The base class then renders this cell as the td inside that row, and the method closes
		/// the tags and adds the header triangle div. The wrapper starts with display:none, so the
		/// menu is not visible until that style is changed.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
            writer.Write("<div id=\"MenuFilterDataButton\" class=\"StiMenuParent\" style=\"display: none;\">");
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
		/// <summary>
		/// The only constructor, so every instance starts with a designer reference. A null
		/// designer would make child control creation throw where ClientID is read.
		/// </summary>
		public StiFilterDataMenu(StiMobileDesigner designer)
		{
            this.designer = designer;
		}
        #endregion
    }
}
