/*
 * Base class for the viewer's drop-down menus. It builds a hidden outer panel that holds a
 * bordered, absolutely positioned inner panel with a layered shadow and a one-column table of
 * entries. Subclasses supply MenuName and Items, and construction reads both through virtual
 * dispatch. It then registers the inner panel with the client script object as a 'Menu'.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Resources;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Mvc.Controls;

namespace Stimulsoft.Report.Mvc
{
    internal class StiMenu : Panel
    {
        protected StiMvcViewerOptions options;

        public virtual string MenuName
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual ArrayList Items
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Maps each theme to its border color; any theme not listed falls back to the default
        /// gray.
        /// </summary>
        public static string GetBorderColor(StiMvcViewerOptions options)
        {
            if (options.Theme == StiTheme.Default) return "#bbbbb9";
            else if (options.Theme == StiTheme.Office2003) return "#a0a0a0";
            else if (options.Theme == StiTheme.Office2007Black) return "#868686";
            else if (options.Theme == StiTheme.Office2007Blue) return "#868686";
            else if (options.Theme == StiTheme.Office2007Silver) return "#868686";
            else if (options.Theme == StiTheme.Office2010) return "#a7abb0";
            else if (options.Theme == StiTheme.Windows7) return "#979797";
            else if (options.Theme == StiTheme.WindowsXP) return "#aca899";
            else if (options.Theme == StiTheme.Office2013) return "#c6c6c6";
            return "#bbbbb9";
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Panel mainPanel = new Panel();
            mainPanel.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            mainPanel.Style.Add(HtmlTextWriterStyle.Border, "1px solid " + GetBorderColor(options));
            mainPanel.ID = options.ViewerID + this.MenuName;
            mainPanel.Attributes.Add("menuName", this.MenuName);

            //Добавляем тень меню
            for (int index = 0; index < 6; index++)
            {
                // Six layers are each inset by their index on the left and top and pushed out by
                // it on the right and bottom. Index 2 gives left 2px, top 2px, right -2px, bottom
                // -2px, so the layers stack toward the lower right.
                Panel panelShadow = new Panel();
                panelShadow.CssClass = "stiMenuShadow";
                mainPanel.Controls.Add(panelShadow);
                panelShadow.Style.Add(HtmlTextWriterStyle.Right, "-" + index.ToString() + "px");
                panelShadow.Style.Add(HtmlTextWriterStyle.Bottom, "-" + index.ToString() + "px");
                panelShadow.Style.Add(HtmlTextWriterStyle.Left, index.ToString() + "px");
                panelShadow.Style.Add(HtmlTextWriterStyle.Top, index.ToString() + "px");
            }


            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.CssClass = "stiMenu";
            table.Style.Add(HtmlTextWriterStyle.Position, "relative");
            table.Style.Add(HtmlTextWriterStyle.Border, "0px");
            table.Style.Add(HtmlTextWriterStyle.Padding, "0px");

            // Items must be overridden, because the base returns null and Count would then throw.
            // It is read again on each access here.
            for (int index = 0; index < this.Items.Count; index++)
            {
                TableRow row = new TableRow();
                table.Rows.Add(row);

                TableCell cell = new TableCell();
                row.Cells.Add(cell);
                cell.CssClass = "stiMenuCell";
                // A spacer goes above the first entry and after every entry, so three entries give
                // four spacers.
                if (index == 0) cell.Controls.Add(new StiMenuSpace());
                // Anything that is not a StiMenuItem is cast to StiMenuSeparator, so any other
                // type throws InvalidCastException.
                if (this.Items[index] is StiMenuItem) cell.Controls.Add((StiMenuItem)this.Items[index]);
                else cell.Controls.Add((StiMenuSeparator)this.Items[index]);
                cell.Controls.Add(new StiMenuSpace());
            }
            mainPanel.Controls.Add(table);

            this.Controls.Add(mainPanel);

            // Menus named "SaveDataMenu" or "SaveImagesMenu" stack at z-index 5; all others stack
            // at 3.
            this.Style.Add(HtmlTextWriterStyle.ZIndex, (this.MenuName == "SaveDataMenu" || this.MenuName == "SaveImagesMenu") ? "5" : "3");

            StiJavascript script = new StiJavascript();
            // The options.jsObject prefix is joined directly to the AddControl call, and the inner
            // panel's ID is passed rather than this outer panel's.
            script.Text = options.jsObject + "AddControl('" + mainPanel.ID + "', 'Menu')";
            this.Controls.Add(script);
        }

        /// <summary>
        /// Options must be set before CreateChildControls runs, because building the children reads
        /// them. The menu starts with display set to none.
        /// </summary>
        public StiMenu(StiMvcViewerOptions options)
        {
            this.options = options;
            this.CssClass = "stiMenuParent";
            this.Style.Add(HtmlTextWriterStyle.Display, "none");
            CreateChildControls();
        }
    }
}
