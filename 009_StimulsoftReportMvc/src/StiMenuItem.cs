/*
 * Renders one menu entry as a single-row table of cells, each holding a styled panel: spacing, the
 * icon, a dividing line, the caption, a submenu marker and more spacing. The entry carries
 * itemName and menuName attributes and registers itself with the client script object as a
 * 'MenuItem'. Everything is built in the constructor from its arguments.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Mvc.Controls;

namespace Stimulsoft.Report.Mvc
{
    internal class StiMenuItem : Panel
    {
        private string itemName = string.Empty;
        private string menuName = string.Empty;
        private string imageName = string.Empty;
        private string caption = string.Empty;
        private StiMvcViewerOptions options;
        private bool haveSubMenu;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("width", "100%");

            //Добавляем строку
            TableRow row = new TableRow();
            table.Rows.Add(row);

            //left space
            TableCell leftSpaceCell = new TableCell();
            row.Cells.Add(leftSpaceCell);
            //Добавляем ровное пространствj
            Panel leftSpacePanel = new Panel();
            leftSpaceCell.Controls.Add(leftSpacePanel);
            leftSpacePanel.CssClass = "stiLeftSpace";

            //left
            TableCell cellLeft = new TableCell();
            row.Cells.Add(cellLeft);
            //Добавляем ровное пространствj
            Panel panelLeft = new Panel();
            panelLeft.CssClass = "stiLeft";
            cellLeft.Controls.Add(panelLeft);

            //icon
            TableCell cellIcon = new TableCell();
            row.Cells.Add(cellIcon);
            cellIcon.CssClass = "stiIcon";
            //Панель иконки
            Panel iconPanel = new Panel();
            iconPanel.CssClass = "stiIcon";
            cellIcon.Controls.Add(iconPanel);
            //Иконка
            if (imageName != string.Empty)
            {
                Image icon = new Image();
                // The image ID comes from the item's ID, so item "SavePdf" in a viewer with ID v
                // gives "vSavePdf" and the image "vSavePdfImage".
                icon.ID = this.ID + "Image";

                // Percentage entries of the zoom menu, meaning every ZoomMenu item except
                // ZoomOnePage and ZoomPageWidth, start with the icon hidden and moved 1px left and
                // 2px up.
                if (this.menuName == "ZoomMenu" && this.itemName != "ZoomOnePage" && this.itemName != "ZoomPageWidth")
                {
                    icon.Style.Add(HtmlTextWriterStyle.Position, "relative");
                    icon.Style.Add(HtmlTextWriterStyle.Left, "-1px");
                    icon.Style.Add(HtmlTextWriterStyle.Top, "-2px");
                    icon.Style.Add(HtmlTextWriterStyle.Display, "none");
                }

                // The same test picks the resource path. Percentage entries load
                // "Themes.<theme>.<image>" with the theme formatted into the name; all others load
                // "Images.<image>" and pass the theme as a separate argument.
                icon.ImageUrl = this.menuName == "ZoomMenu" && this.itemName != "ZoomOnePage" && this.itemName != "ZoomPageWidth" ?
                    StiMvcHelper.GetWebResourceUrl(string.Format("Themes.{0}." + imageName, this.options.Theme)) :
                    StiMvcHelper.GetWebResourceUrl("Images." + imageName, this.options.Theme);

                iconPanel.Controls.Add(icon);
            }

            //line
            TableCell cellSeparatorLine = new TableCell();
            row.Cells.Add(cellSeparatorLine);
            //Добавляем ровное пространствj
            Panel panelLine = new Panel();
            cellSeparatorLine.Controls.Add(panelLine);
            panelLine.CssClass = "stiLine";

            //text
            TableCell cellText = new TableCell();
            row.Cells.Add(cellText);
            cellText.CssClass = "stiText";
            // The caption is the cell's text, set in the toolbar font family, and nowrap keeps it
            // on one line.
            cellText.Text = caption;
            cellText.Style[HtmlTextWriterStyle.FontFamily] = options.ToolbarFontFamily;
            cellText.Style[HtmlTextWriterStyle.WhiteSpace] = "nowrap";

            //symbol
            TableCell symbolLine = new TableCell();
            row.Cells.Add(symbolLine);
            //Добавляем ровное пространствj
            Panel symbolLinePanel = new Panel();
            symbolLine.Controls.Add(symbolLinePanel);
            // Only the class differs between entries with and without a submenu, and every caller
            // shown passes false.
            symbolLinePanel.CssClass = this.haveSubMenu ? "stiHaveSubMenuSymbol" : "stiHaveNotSubMenuSymbol";

            //right
            TableCell cellRight = new TableCell();
            row.Cells.Add(cellRight);
            //Добавляем ровное пространствj
            Panel panelRight = new Panel();
            cellRight.Controls.Add(panelRight);
            panelRight.CssClass = "stiRight";

            //right space
            TableCell cellRightSpace = new TableCell();
            row.Cells.Add(cellRightSpace);
            //Добавляем ровное пространствj
            Panel panelRightSpace = new Panel();
            cellRightSpace.Controls.Add(panelRightSpace);
            panelRightSpace.CssClass = "stiRightSpace";

            // These attributes put the item and menu names into the markup. The WindowsXP theme
            // also gets the font color as a textColor attribute.
            this.Attributes.Add("itemName", this.itemName);
            this.Attributes.Add("menuName", this.menuName);
            this.Style[HtmlTextWriterStyle.Color] = StiMvcHelper.GetHtmlColor(this.options.ToolbarFontColor);
            if (options.Theme == StiTheme.WindowsXP) this.Attributes.Add("textColor", StiMvcHelper.GetHtmlColor(this.options.ToolbarFontColor));
 
            this.Controls.Add(table);

            StiJavascript script = new StiJavascript();
            script.Text = options.jsObject + "AddControl('" + this.ID + "', 'MenuItem')";
            this.Controls.Add(script);
        }

        /// <summary>
        /// Fields are assigned before CreateChildControls, which reads them. The ID is the viewer
        /// ID plus itemName, so item names must be unique within one viewer.
        /// </summary>
        public StiMenuItem(StiMvcViewerOptions options, string itemName, string menuName, string imageName, string caption, bool haveSubMenu)
        {
            this.options = options;
            this.itemName = itemName;
            this.menuName = menuName;
            this.imageName = imageName;
            this.caption = caption;
            this.haveSubMenu = haveSubMenu;

            this.ID = options.ViewerID + itemName;
            this.CssClass = "stiMenuItem";
            CreateChildControls();
        }
    }
}
