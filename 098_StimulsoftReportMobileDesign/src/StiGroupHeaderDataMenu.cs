/*
 * Builds the server-side markup for a pop-up menu that edits a group header's data settings. It
 * offers a condition text box with an edit button, sort and summary-sort direction lists, a
 * summary expression box, a summary type list, and Submit and Cancel buttons. The control is
 * itself a table cell: CreateChildControls fills it with one outer table, and Render wraps that
 * cell in a hidden div, table and row so the output is complete HTML. The designer given at
 * construction is passed to each Sti control created in CreateControls. Event attributes name
 * client script functions that handle mouse and touch input on the menu.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Because this derives from TableCell, base.Render emits a td element, and Render supplies the
    /// enclosing div, table and tr around it.
    /// </summary>
    internal sealed class StiGroupHeaderDataMenu : TableCell
    {
        #region Properties
        /// <summary>
        /// Read when CreateControls runs and passed into each Sti control built there, so changing
        /// Designer after the child controls exist does not reach controls already created.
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

        #region Methods.Create Controls
        /// <summary>
        /// Wraps a single StiButton in a one-row, one-cell table with class StiButtonsInnerMenu.
        /// Only buttonName varies between calls; the image name and the localized DataColumn text
        /// are fixed.
        /// </summary>
        private Table CreateEditButton(string buttonName)
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.CssClass = "StiButtonsInnerMenu";
            table.Style.Add("border-collapse", "separate");

            TableRow row = new TableRow();
            table.Rows.Add(row);

            TableCell cell = new TableCell();
            row.Cells.Add(cell);

            StiButton button = new StiButton(designer, buttonName, "EditCondition.png", "", StiLocalization.Get("PropertyMain", "DataColumn"));
            cell.Controls.Add(button);

            return table;
        }

        /// <summary>
        /// Builds the menu as one outer table: a header row, a content row holding the condition
        /// table, a SeparatorMenu, a row with the sorting table, a Space, and a footer row with the
        /// two buttons. Controls render in the order they are added, so moving an Add call moves
        /// that part in the output.
        /// </summary>
        private void CreateControls()
        {
            Table table = new Table();		
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("font-size", "12pt");
            table.Style.Add("font-family", "Arial");

		    TableRow titleRow = new TableRow();
		    table.Rows.Add(titleRow);

            TableCell titleCell = new TableCell();
            titleRow.Cells.Add(titleCell) ;
            titleCell.Text = StiLocalization.Get("PropertyMain", "Data");
            titleCell.CssClass = "StiMenuHeader";
            // The id passed here matches the div id written in Render, which is how the header's
            // touch handlers refer to this menu's container.
            titleCell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuGroupHeaderDataButton', event)");
            titleCell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            titleCell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");		

		    TableRow contentRow = new TableRow();
		    table.Rows.Add(contentRow);
		
		    TableCell contentCell = new TableCell();
            contentRow.Cells.Add(contentCell);

            #region Condition

            Table conditionTable = new Table();
            TableRow conditionRow = new TableRow();
            conditionTable.Rows.Add(conditionRow);
            conditionTable.CellPadding = 0;
            conditionTable.CellSpacing = 0;

            TableCell conditionLabelCell = new TableCell();
            conditionRow.Controls.Add(conditionLabelCell);
            conditionLabelCell.Text = StiLocalization.Get("PropertyMain", "Condition") + ":";
            conditionLabelCell.Style.Add("white-space", "nowrap");
            conditionLabelCell.Style.Add("padding", "0 8px 0px 8px");

            StiTextBox conditionTextBox = new StiTextBox(designer, "GroupHeaderCondition", 270);

            TableCell textBoxCell = new TableCell();
            textBoxCell.Style.Add("padding", "0 8px 0px 0px");
            conditionRow.Cells.Add(textBoxCell);

            textBoxCell.Controls.Add(conditionTextBox);

            TableCell editButtonCell = new TableCell();
            conditionRow.Cells.Add(editButtonCell);
            editButtonCell.Style.Add("padding", "10px 10px 10px 10px");
            // The edit button takes a third cell to the right of the text box, padded 10px on
            // every side.
            editButtonCell.Controls.Add(CreateEditButton("ConditionEditButton"));

            contentCell.Controls.Add(conditionTable);

            #endregion

            // This is added to the table's control collection rather than as a row, so it renders
            // between the content row and the sort row, following the order of the Add calls.
            table.Controls.Add(new SeparatorMenu());

            #region Sort

            TableRow sortTableRow = new TableRow();
            table.Rows.Add(sortTableRow);

            TableCell sortTableRowCell = new TableCell();
            sortTableRow.Cells.Add(sortTableRowCell);


            #region Sorting

            Table sortingTable = new Table();		
            sortingTable.CellPadding = 0;
            sortingTable.CellSpacing = 0;

            TableRow sortDirectionRow = new TableRow();
            sortingTable.Rows.Add(sortDirectionRow);

            TableCell sortDirectionLabelCell = new TableCell();
            sortDirectionRow.Cells.Add(sortDirectionLabelCell);
            sortDirectionLabelCell.Text = StiLocalization.Get("PropertyMain", "SortDirection") + ":";
            sortDirectionLabelCell.CssClass = "StiMenuCellText";

            TableCell sortDirectionControlCell = new TableCell();
            sortDirectionControlCell.CssClass = "StiMenuCellControl";
            sortDirectionControlCell.Style.Add("width", "240px");
            sortDirectionRow.Cells.Add(sortDirectionControlCell);

            // Each row holds a localized label, a value string and an empty third field, with
            // values 0, 1 and 2 in the order Asc, Desc, None. The same array instance feeds both
            // direction lists below.
            string[,] items = new string[,]
			{
				{StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc"), "0", ""},
				{StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"), "1", ""},
				{StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"), "2", ""}		
			};
			
			StiDropDownList directionControl = new StiDropDownList(designer, "GroupHeaderSortDirection", 220, 3, "None", items, true, 3);
            sortDirectionControlCell.Controls.Add(directionControl);

            TableRow summarySortDirectionRow = new TableRow();
            sortingTable.Rows.Add(summarySortDirectionRow);

            TableCell summarySortDirectionLabelCell = new TableCell();
            summarySortDirectionRow.Cells.Add(summarySortDirectionLabelCell);
            summarySortDirectionLabelCell.Text = StiLocalization.Get("PropertyMain", "SummarySortDirection") + ":";
            summarySortDirectionLabelCell.CssClass = "StiMenuCellText";

            TableCell summarySortDirectionControlCell = new TableCell();
            summarySortDirectionControlCell.CssClass = "StiMenuCellControl";
            summarySortDirectionControlCell.Style.Add("width", "240px");
            summarySortDirectionRow.Cells.Add(summarySortDirectionControlCell);

            StiDropDownList summaryDirectionControl = new StiDropDownList(designer, "GroupHeaderSummarySortDirection", 220, 3, "None", items, true, 2);
            summarySortDirectionControlCell.Controls.Add(summaryDirectionControl);

            TableRow summaryExpressionRow = new TableRow();
            sortingTable.Rows.Add(summaryExpressionRow);

            TableCell summaryExpressionTextCell = new TableCell();
            summaryExpressionRow.Controls.Add(summaryExpressionTextCell) ;
            summaryExpressionTextCell.Text = StiLocalization.Get("PropertyMain", "SummaryExpression") + ":";
            summaryExpressionTextCell.CssClass = "StiMenuCellText";

            StiTextBox summaryExpression = new StiTextBox(designer, "GroupHeaderSummaryExpression", 220);

            TableCell summaryExpressionCell = new TableCell();
            summaryExpressionCell.CssClass = "StiMenuCellControl";
            summaryExpressionRow.Cells.Add(summaryExpressionCell);
            summaryExpressionCell.Controls.Add(summaryExpression);


            TableRow summaryTypeRow = new TableRow();
            sortingTable.Rows.Add(summaryTypeRow);

            TableCell summaryTypeLabelCell = new TableCell();
            summaryTypeRow.Cells.Add(summaryTypeLabelCell);
            summaryTypeLabelCell.Text = StiLocalization.Get("PropertyMain", "SummaryType") + ":";
            summaryTypeLabelCell.CssClass = "StiMenuCellText";

            TableCell summaryTypeControlCell = new TableCell();
            summaryTypeControlCell.CssClass = "StiMenuCellControl";
            summaryTypeControlCell.Style.Add("width", "240px");
            summaryTypeRow.Cells.Add(summaryTypeControlCell);

            // Builds one row per StiGroupSummaryType member by casting each index from 0 to
            // count-1 back to the enum, so the labels are enum names, not localized text. This
            // matches the members only when they are numbered from 0 without gaps. For example,
            // three members valued 0, 1, 2 give the rows (name0, "0", ""), (name1, "1", ""),
            // (name2, "2", "").
            int cItems = Enum.GetValues(typeof(StiGroupSummaryType)).Length;
            string[,] summaryTypes = new string[cItems, 3];
            for (int index = 0; index < cItems; index++)
            {
                summaryTypes[index, 0] = ((StiGroupSummaryType)index).ToString();
                summaryTypes[index, 1] = index.ToString();
                summaryTypes[index, 2] = "";
            }

            StiDropDownList summaryTypeControl = new StiDropDownList(designer, "GroupHeaderSummaryType", 220, 7, "Avg", summaryTypes, true, 1);
            summaryTypeControlCell.Controls.Add(summaryTypeControl);

            #endregion

            sortTableRowCell.Controls.Add(sortingTable);

            // Appended after the sort row, so it renders between the sorting section and the
            // footer.
            table.Controls.Add(new Space());

            #endregion

            #region Buttons
            TableRow buttonsRow = new TableRow();
            table.Rows.Add(buttonsRow);

            TableCell buttonsCell = new TableCell();
            buttonsRow.Cells.Add(buttonsCell);
            buttonsRow.CssClass = "StiMenuFooter";			

            Table buttonsTable = new Table() ;
            TableRow buttonsTableRow = new TableRow() ;
            buttonsTable.Style.Add("width", "100%");
            buttonsTable.Rows.Add(buttonsTableRow);
            buttonsTable.CellPadding = 0;
            buttonsTable.CellSpacing = 0;

            TableCell submitButtonCell = new TableCell();
            buttonsTableRow.Cells.Add(submitButtonCell);

            // Submit and Cancel share a full-width table split 50/50, with 2px padding on the
            // sides that face each other.
            StiButton button = new StiButton(designer, "GroupHeaderDataApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            submitButtonCell.Controls.Add(button);
            submitButtonCell.Style.Add("width", "50%");
            submitButtonCell.Style.Add("padding", "0 2px 0 0");

            TableCell cancelButtonCell = new TableCell();
            buttonsTableRow.Cells.Add(cancelButtonCell);
            // Any '&' in the localized Cancel text is removed, so a value such as "&Cancel" shows
            // as "Cancel". The Submit label is used as returned.
            button = new StiButton(designer, "GroupHeaderDataCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            cancelButtonCell.Controls.Add(button);
            cancelButtonCell.CssClass = "StiButtonsSeparator";
            cancelButtonCell.Style.Add("width", "50%");
            cancelButtonCell.Style.Add("padding", "0 0 0 2px");

            buttonsCell.Controls.Add(buttonsTable) ;

            #endregion

            // The outer table becomes this cell's only child. The handlers below go on the cell
            // itself and pass it as this to the client functions.
            this.Controls.Add(table);

            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// ASP.NET calls this when it first needs the child tree, so the controls are built on
        /// demand rather than in the constructor.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The container starts hidden with display:none and carries the id named by the header
            // touch handlers. base.Render then writes this cell as a td between the tr tags, and
            // the triangle div follows the table inside the same container.
            writer.Write("<div id=\"MenuGroupHeaderDataButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion
        /// <summary>
        /// Only stores the designer; no controls exist until CreateChildControls runs.
        /// </summary>
        public StiGroupHeaderDataMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
