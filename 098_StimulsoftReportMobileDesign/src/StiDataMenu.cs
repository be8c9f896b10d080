/*
 * Builds the hidden pop-up menu that edits a component's data binding, and writes it inside its
 * own wrapper div with id MenuDataButton. The constructor stores the designer. CreateControls runs
 * from CreateChildControls and passes that designer to each picker, text box and button it
 * creates. The body lists, in order, a data source, a data relation, a master component, a record
 * count and a filter engine, followed by Submit and Cancel buttons. Render places the cell's td
 * inside a table row and adds a triangle div after the table.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// A TableCell subclass whose own rendering is wrapped by Render, so the emitted td always sits
    /// inside a tr.
    /// </summary>
    internal sealed class StiDataMenu : TableCell
    {
        #region Fields
        private StiMobileDesigner designer;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Read when child controls are built, so a value assigned after CreateChildControls has
        /// run is not passed to them.
        /// </summary>
        public StiMobileDesigner Designer
        {
            get {return this.designer;}
            set { this.designer = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Wraps a single StiButton in a one-cell table with a 1px gray border and returns the
        /// table. The caller is responsible for placing it. The width argument goes straight to the
        /// button.
        /// </summary>
        private Table CreateButton(string buttonName, string caption, int width)
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("border", "1px solid gray");

            TableRow row0 = new TableRow();
            table.Rows.Add(row0);

            TableCell cell03 = new TableCell();
            row0.Cells.Add(cell03);
            StiButton SortButton = new StiButton(this.designer, buttonName, "", caption, width);
            cell03.Controls.Add(SortButton);

            return table;
        }

        /// <summary>
        /// Builds the header, body and footer rows of table0, then adds table0 to this cell and
        /// registers menu-level mouse and touch handlers. Every child gets the designer field as it
        /// is at this moment.
        /// </summary>
        private void CreateControls()
        {
            Table table0 = new Table();
            table0.CellPadding = 0;
            table0.CellSpacing = 0;
            table0.Style.Add("font-size", "12pt");
            table0.Style.Add("font-family", "Arial");

            TableRow panel0Row0 = new TableRow();
            table0.Rows.Add(panel0Row0);

			TableCell panel0Row0Cell = new TableCell();
            panel0Row0.Cells.Add(panel0Row0Cell);
            panel0Row0Cell.Text = StiLocalization.Get("PropertyMain", "Data");
            panel0Row0Cell.CssClass = "StiMenuHeader";
            // MenuDataButton must match the div id written in Render for the header touch handlers
            // to target this menu.
            panel0Row0Cell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuDataButton', event)");
            panel0Row0Cell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            panel0Row0Cell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            table0.Controls.Add(new Space());
            TableRow panel0Row1 = new TableRow();
            table0.Rows.Add(panel0Row1);

            TableCell panel0Row1Cell = new TableCell();
            panel0Row1.Cells.Add(panel0Row1Cell);


            // One row per property, each with a text label cell and a control cell. Only the
            // master component, count and filter engine rows get IDs, so only those three rows can
            // be located by ID.
            Table panel0Row11Table = new Table();
            panel0Row11Table.CellPadding = 0;
            panel0Row11Table.CellSpacing = 0;
            TableRow panelRow11 = new TableRow();
            panel0Row11Table.Rows.Add(panelRow11);

            TableCell panel0Row11Cell = new TableCell();
            panelRow11.Cells.Add(panel0Row11Cell);
            panel0Row11Cell.Text = StiLocalization.Get("PropertyMain", "DataSource") + ":";
            panel0Row11Cell.CssClass = "StiMenuCellText";

            TableCell panel0Row11Cell1 = new TableCell();
            panel0Row11Cell1.CssClass = "StiMenuCellControl";
            panel0Row11Cell1.Style.Add("width", "240px");
            panelRow11.Cells.Add(panel0Row11Cell1);
            // The data-source and data-relation pickers share the same width, placeholder text and
            // flag. They differ only in their names and last arguments, 5 and 3.
            StiEmptyDropDownList dataSource = new StiEmptyDropDownList(
                designer, "DataSource", 220, 7, "[Not Assigned]", true, 5);
            panel0Row11Cell1.Controls.Add(dataSource);

            TableRow panelRow21 = new TableRow();
            panel0Row11Table.Rows.Add(panelRow21);

            TableCell panel0Row21Cell = new TableCell();
            panelRow21.Cells.Add(panel0Row21Cell);
            panel0Row21Cell.Text = StiLocalization.Get("PropertyMain", "DataRelation") + ":";
            panel0Row21Cell.CssClass = "StiMenuCellText";

            TableCell panel0Row21Cell1 = new TableCell();
            panel0Row21Cell1.CssClass = "StiMenuCellControl";
            panel0Row21Cell1.Style.Add("width", "240px");
            panelRow21.Cells.Add(panel0Row21Cell1);
            StiEmptyDropDownList dataRelation = new StiEmptyDropDownList(
                designer, "DataRelation", 220, 7, "[Not Assigned]", true, 3);
            panel0Row21Cell1.Controls.Add(dataRelation);


            TableRow panelRow31 = new TableRow();
            panelRow31.ID = "RowMasterComponent";
            panel0Row11Table.Rows.Add(panelRow31);

            TableCell panel0Row31Cell = new TableCell();
            panelRow31.Cells.Add(panel0Row31Cell);
            panel0Row31Cell.Text = StiLocalization.Get("PropertyMain", "MasterComponent") + ":";
            panel0Row31Cell.CssClass = "StiMenuCellText";

            TableCell panel0Row31Cell1 = new TableCell();
            panel0Row31Cell1.CssClass = "StiMenuCellControl";
            panel0Row31Cell1.Style.Add("width", "240px");
            panelRow31.Cells.Add(panel0Row31Cell1);
            StiEmptyDropDownList masterComponent = new StiEmptyDropDownList(
                designer, "MasterComponent", 220, 7, "[Not Assigned]", true, 2);
            panel0Row31Cell1.Controls.Add(masterComponent);


            // Unlike the other rows, the count row's control cell gets no fixed width, and it
            // holds a text box rather than a drop-down.
            TableRow panelRow41 = new TableRow();
            panelRow41.ID = "RowCountData";
            panel0Row11Table.Rows.Add(panelRow41);

            TableCell panel0Row41Cell = new TableCell();
            // TableRow's Cells collection and its Controls collection hold the same children, so
            // this adds the cell just as Cells.Add does.
            panelRow41.Controls.Add(panel0Row41Cell);
            panel0Row41Cell.Text = StiLocalization.Get("PropertyMain", "CountData") + ":";
            panel0Row41Cell.CssClass = "StiMenuCellText";

            StiTextBox countData = new StiTextBox(designer, "CountData", 70);

            TableCell panel0Row41Cell1 = new TableCell();
            panel0Row41Cell1.CssClass = "StiMenuCellControl";
            panelRow41.Cells.Add(panel0Row41Cell1);
            panel0Row41Cell1.Controls.Add(countData);


            TableRow panelRow51 = new TableRow();
            panelRow51.ID = "RowFilterEngine";
            panel0Row11Table.Rows.Add(panelRow51);

            TableCell panel0Row51Cell = new TableCell();
            panelRow51.Cells.Add(panel0Row51Cell);
            panel0Row51Cell.Text = StiLocalization.Get("PropertyMain", "FilterEngine") + ":";
            panel0Row51Cell.CssClass = "StiMenuCellText";

            TableCell panel0Row51Cell1 = new TableCell();
            panel0Row51Cell1.CssClass = "StiMenuCellControl";
            panel0Row51Cell1.Style.Add("width", "210px");
            panelRow51.Cells.Add(panel0Row51Cell1);

            // Each row pairs a localized caption with a fixed key, followed by an empty third
            // entry. The key, not the caption, stays the same across languages.
            string[,] copectionDesignViews = new string[2, 3]
			{
				{StiLocalization.Get("PropertyEnum", "StiFilterEngineReportEngine"), "ReportEngine", ""},
				{StiLocalization.Get("PropertyEnum", "StiFilterEngineSQLQuery"), "SQLQuery", ""}
			};
            // The "ReportEngine" string passed here is the same key as in the array's first row.
            // It uses the fixed key rather than the localized caption.
            StiDropDownList filterEngine = new StiDropDownList(designer, "FilterEngine", 200, 2, "ReportEngine", copectionDesignViews, true, 1);
            panel0Row51Cell1.Controls.Add(filterEngine);


            panel0Row1Cell.Controls.Add(panel0Row11Table);


            table0.Controls.Add(new Space());
            TableRow panel0Row01 = new TableRow();
            table0.Rows.Add(panel0Row01);

            TableCell panel0Row01Cell = new TableCell();
            panel0Row01.Cells.Add(panel0Row01Cell);
            // The footer class is set on the row, not the cell, unlike the header, where the class
            // goes on the cell.
            panel0Row01.CssClass = "StiMenuFooter";

            Table panel0Row011Table = new Table();
            TableRow panel0Row011 = new TableRow();
            panel0Row011Table.Style.Add("width", "100%");
            panel0Row011Table.Rows.Add(panel0Row011);
            panel0Row011Table.CellPadding = 0;
            panel0Row011Table.CellSpacing = 0;

            TableCell panel0Row011Cell0 = new TableCell();
            panel0Row011.Cells.Add(panel0Row011Cell0);
            StiButton okButton = new StiButton(this.designer, "DataApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            panel0Row011Cell0.Controls.Add(okButton);
            panel0Row011Cell0.Style.Add("width", "50%");
            panel0Row011Cell0.Style.Add("padding", "0 2px 0 0");

            TableCell panel0Row011Cell2 = new TableCell();
            panel0Row011.Cells.Add(panel0Row011Cell2);
            // Strips every '&' from the localized Cancel text, so the button shows the caption
            // without those characters.
            StiButton cancelButton = new StiButton(this.designer, "DataCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            panel0Row011Cell2.Controls.Add(cancelButton);
            panel0Row011Cell2.CssClass = "StiButtonsSeparator";
            panel0Row011Cell2.Style.Add("width", "50%");
            panel0Row011Cell2.Style.Add("padding", "0 0 0 2px");

            panel0Row01Cell.Controls.Add(panel0Row011Table);


            this.Controls.Add(table0);


            // Attached to this td so that mouse and touch presses anywhere in the menu reach the
            // shared menu handlers.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// Runs on demand before rendering. The base implementation is called first, and then the
        /// menu controls are added.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Unlike the data-columns menu, this wrapper sets no z-index, only display:none, so it
            // starts hidden.
            writer.Write("<div id=\"MenuDataButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            // Writes this cell's own td with all its child controls between the tr tags above and
            // below.
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion Methods

        public StiDataMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
