/*
 * Builds the hidden pop-up menu for a component's sort settings, and writes it inside a div with
 * id MenuSortDataButton. CreateChildControls triggers CreateControls, which uses the designer
 * passed to the constructor. The body has an Add Sort button, an empty fixed-size panel named
 * SortDataPanel, and a footer with Submit and Cancel buttons. Render wraps the cell's td in a
 * hidden div, table and row, and adds a triangle div after them.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Rendered as a td, so Render adds the table and tr that enclose it.
    /// </summary>
    internal sealed class StiSortDataMenu : TableCell
    {
        #region Fields
        private StiMobileDesigner designer;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Given to the buttons as they are built, so it must hold the right designer before child
        /// controls are created.
        /// </summary>
        public StiMobileDesigner Designer
        {
            get {return this.designer;}
            set { this.designer = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns a one-cell table holding a StiButton. The table uses class StiButtonsInnerMenu
        /// and separate border collapsing. This overload passes an empty string as the last button
        /// argument, where the footer buttons pass 0.
        /// </summary>
        private Table CreateButton(string buttonName, string caption)
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.CssClass = "StiButtonsInnerMenu";
            table.Style.Add("border-collapse", "separate");

            TableRow row0 = new TableRow();
            table.Rows.Add(row0);

            TableCell cell03 = new TableCell();
            row0.Cells.Add(cell03);
            StiButton SortButton = new StiButton(this.designer, buttonName, "", caption, "");
            cell03.Controls.Add(SortButton);

            return table;
        }

        /// <summary>
        /// Builds header, action, panel and footer rows in table0, then attaches it and the
        /// menu-level handlers to this cell. No Space control separates the header from the body
        /// here; padding on the body cells creates the gap instead.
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
            panel0Row0Cell.Text = StiLocalization.Get("PropertyMain", "Sort");
            panel0Row0Cell.CssClass = "StiMenuHeader";
            // The string MenuSortDataButton must stay equal to the id of the wrapper div written
            // in Render.
            panel0Row0Cell.Attributes.Add("ontouchstart", "StiTouchStartHeaderMenu('MenuSortDataButton', event)");
            panel0Row0Cell.Attributes.Add("ontouchmove", "StiTouchMoveHeaderMenu()");
            panel0Row0Cell.Attributes.Add("ontouchend", "StiTouchEndHeaderMenu()");

            TableRow panel0Row1 = new TableRow();
            table0.Rows.Add(panel0Row1);

            TableCell panel0Row1Cell = new TableCell();
            panel0Row1.Cells.Add(panel0Row1Cell);
            panel0Row1Cell.Style.Add("padding", "8px 4px 0px 5px");


            Table panel0Row11Table = new Table();
            panel0Row11Table.Style.Add("width", "100%");
            TableRow panel0Row11 = new TableRow();
            panel0Row11Table.Rows.Add(panel0Row11);
            panel0Row11Table.CellPadding = 0;
            panel0Row11Table.CellSpacing = 0;

            TableCell panel0Row11Cell0 = new TableCell();
            panel0Row11.Cells.Add(panel0Row11Cell0);

            // Every '&' is removed from the localized AddSort text before it becomes the caption.
            panel0Row11Cell0.Controls.Add(CreateButton("AddSortButton", StiLocalization.Get("FormBand", "AddSort").Replace("&", "")));
            panel0Row1Cell.Controls.Add(panel0Row11Table);


            TableRow panel0Row2 = new TableRow();
            table0.Rows.Add(panel0Row2);

            TableCell panel0Row2Cell = new TableCell();
            panel0Row2.Cells.Add(panel0Row2Cell);
            panel0Row2Cell.Style.Add("padding", "8px 4px 0px 4px");


            Table panel0Row12Table = new Table();
            TableRow panel0Row12 = new TableRow();
            panel0Row12Table.Rows.Add(panel0Row12);
            panel0Row12Table.CellPadding = 0;
            panel0Row12Table.CellSpacing = 0;

            TableCell panel0Row12Cell0 = new TableCell();
            panel0Row12.Cells.Add(panel0Row12Cell0);
            // The panel is created empty, with its NextFreeId attribute set to "0". Nothing here
            // adds rows to it. It is sized to a fixed 550 by 213 pixels.
            panel0Row12Cell0.ID = "SortDataPanel";
            panel0Row12Cell0.Style.Add("vertical-align", "top");
            panel0Row12Cell0.Attributes.Add("NextFreeId", "0");
            panel0Row12Cell0.Style.Add("width", "550px");
            panel0Row12Cell0.Style.Add("height", "213px");
            panel0Row12Cell0.CssClass = "StiSortPanel";

            panel0Row2Cell.Controls.Add(panel0Row12Table);

            table0.Controls.Add(new Space());
            TableRow panel0Row01 = new TableRow();
            table0.Rows.Add(panel0Row01);

            TableCell panel0Row01Cell = new TableCell();
            panel0Row01.Cells.Add(panel0Row01Cell);
            panel0Row01.CssClass = "StiMenuFooter";

            Table panel0Row011Table = new Table();
            TableRow panel0Row011 = new TableRow();
            panel0Row011Table.Style.Add("width", "100%");
            panel0Row011Table.Rows.Add(panel0Row011);
            panel0Row011Table.CellPadding = 0;
            panel0Row011Table.CellSpacing = 0;

            TableCell panel0Row011Cell0 = new TableCell();
            panel0Row011.Cells.Add(panel0Row011Cell0);
            StiButton okButton = new StiButton(this.designer, "SortDataApplyButton", "", StiLocalization.Get("Buttons", "Submit"), 0);
            panel0Row011Cell0.Controls.Add(okButton);
            panel0Row011Cell0.Style.Add("width", "50%");
            panel0Row011Cell0.Style.Add("padding", "0 2px 0 0");

            TableCell panel0Row011Cell2 = new TableCell();
            panel0Row011.Cells.Add(panel0Row011Cell2);
            // Like the AddSort caption, the Cancel text loses all '&' characters. The Submit
            // caption is used unchanged.
            StiButton cancelButton = new StiButton(this.designer, "SortDataCancelButton", "", StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), 0);
            panel0Row011Cell2.Controls.Add(cancelButton);
            panel0Row011Cell2.CssClass = "StiButtonsSeparator";
            panel0Row011Cell2.Style.Add("width", "50%");
            panel0Row011Cell2.Style.Add("padding", "0 0 0 2px");

            panel0Row01Cell.Controls.Add(panel0Row011Table);


            this.Controls.Add(table0);


            // These handlers are placed on the td itself, so they cover the whole menu body,
            // including the sort panel.
            this.Attributes.Add("onmousedown", "StiMouseDownMenu(this, event)");
            this.Attributes.Add("ontouchstart", "StiTouchStartMenu(this, event)");
            this.Attributes.Add("ontouchmove", "StiTouchMoveMenu(this, event)");
        }

        /// <summary>
        /// Invoked by ASP.NET before rendering. It calls the base method and then builds the menu
        /// controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The wrapper div starts with display:none, so the menu is not shown until its style
            // is changed on the client.
            writer.Write("<div id=\"MenuSortDataButton\" class=\"StiMenuParent\" style=\"display: none;\">");
            writer.Write("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" >");
            writer.Write("<tr>");
            // Renders this cell as a td inside the tr written just before it. The closing tags
            // follow.
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("<div class=\"StiMenuHeaderTriangle\"></div>");
            writer.Write("</div>");
        }
        #endregion Methods

        public StiSortDataMenu(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
    }
}
