/*
 * Renders a hidden drop-down menu as a Panel whose entries come from the Items list that a
 * subclass supplies, one entry per table row. The panel holds a three-row table: a header cell, a
 * header separator cell and a body cell. The body cell holds a scrolling items panel and a scroll
 * bar with its button, and a header triangle panel follows the table. Every generated ID is
 * prefixed with MenuName, so a subclass must override both MenuName and Items before ASP.NET
 * builds the children.
 */
#region Using
using System.Collections;
using System.Security.Permissions;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report.Mobile
{
    /// <summary>
    /// The menus in these files derive from it and pass the stored viewer into every StiButton they
    /// build.
    /// </summary>
    internal class StiMenu : Panel
    {
        /// <summary>
        /// Set once by the constructor and read by the subclasses when they build their items.
        /// </summary>
        protected StiMobileViewer viewer;

        public virtual string MenuName
        {
            get
            {
                // Each subclass in these files returns a fixed name such as "PrintMenu", which
                // becomes the panel ID and the prefix of every child ID.
                return "";
            }
        }

        public virtual ArrayList Items
        {
            get
            {
                // Null in the base, so CreateChildControls would throw at Items.Count unless a
                // subclass overrides this.
                return null;
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CssClass = "stiMenuParent";
            // The menu is rendered hidden, and its name is repeated in a menuName attribute beside
            // the ID.
            this.Style.Add("display", "none");
            this.ID = this.MenuName;
            this.Attributes.Add("menuName", this.MenuName);

            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.CssClass = "stiMenu";
            table.Style.Add("border-collapse", "separate");
            this.Controls.Add(table);

            TableRow row1 = new TableRow();
            table.Rows.Add(row1);
            TableCell cell1 = new TableCell();
            row1.Cells.Add(cell1);
            cell1.CssClass = "stiMenuHeader";

            TableRow row2 = new TableRow();
            table.Rows.Add(row2);
            TableCell cell2 = new TableCell();
            row2.Cells.Add(cell2);
            cell2.CssClass = "stiSeparatorMenuHeader";

            TableRow row3 = new TableRow();
            table.Rows.Add(row3);
            TableCell cell3 = new TableCell();
            row3.Cells.Add(cell3);
            cell3.Style.Add("border", "0px");
            cell3.Style.Add("padding", "0px");
            cell3.Style.Add("vertical-align", "top");

            Panel panel = new Panel();
            // IDs derive from MenuName, e.g. "ZoomMenu" gives "ZoomMenuItemsPanel", which keeps
            // each menu's parts distinct when several menus with different names share a page.
            panel.ID = this.MenuName + "ItemsPanel";
            Table table2 = new Table();
            panel.Controls.Add(table2);
            // Vertical overflow scrolls inside the panel, while horizontal overflow is clipped.
            panel.Style.Add("overflow-y", "auto");
            panel.Style.Add("overflow-x", "hidden");
            panel.Style.Add("width", "auto");

            // Only the save menu gets a height cap, because its list can hold one button per
            // enabled export format plus separators.
            if (this.MenuName == "SaveMenu") panel.Style.Add("max-height", "350px"); 

            cell3.Controls.Add(panel);
            cell3.Style.Add("position", "relative");

            table2.CellPadding = 0;
            table2.ID = this.MenuName + "ItemsTable";
            table2.CellSpacing = 0;
            table2.Style.Add("border", "0px");

            // Items is read again for Count and for each index, and the overrides build a new list
            // on every read, so the loop relies on each read giving the same count and order; the
            // controls added come from different list instances.
            for (int index = 0; index < this.Items.Count; index++)
            {
                TableRow row = new TableRow();
                table2.Rows.Add(row);
                TableCell cell = new TableCell();
                row.Cells.Add(cell);
                cell.Style.Add("border", "0px");
                cell.Style.Add("padding", "1px");
                // Anything that is not a StiButton is cast to StiMenuSeparator, so any other item
                // type throws InvalidCastException here.
                if (this.Items[index] is StiButton)
                    cell.Controls.Add((StiButton)this.Items[index]);
                else cell.Controls.Add((StiMenuSeparator)this.Items[index]);
            }

            // The scroll bar shares the body cell with the items panel, and that cell is made
            // position: relative just above.
            Panel scrollBar = new Panel();
            cell3.Controls.Add(scrollBar);
            scrollBar.CssClass = "stiScrollBar";
            scrollBar.ID = this.MenuName + "ScrollBar";

            Panel scrollBarButton = new Panel();
            scrollBar.Controls.Add(scrollBarButton);
            scrollBarButton.CssClass = "stiScrollButton";
            scrollBarButton.ID = this.MenuName + "ScrollBarButton";

            // It is added after the table, so it renders as the last child of the menu panel.
            Panel panelHeaderTriangle = new Panel();
            panelHeaderTriangle.ID = this.MenuName + "HeaderTriangle";
            panelHeaderTriangle.CssClass = "stiMenuHeaderTriangle";
            this.Controls.Add(panelHeaderTriangle);
        }

        /// <summary>
        /// Only stores the viewer; the children are built later, when ASP.NET calls
        /// CreateChildControls.
        /// </summary>
        public StiMenu(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
    }
}
