/*
 * Renders a popup menu of large component buttons laid out in a grid, three per row for the
 * cross-band menu and four per row otherwise. Each entry of the two-column buttons array becomes
 * one StiBigButton. Render writes a hidden, absolutely positioned table whose ID is the menu name
 * and whose header text is chosen from that name.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Page = System.Web.UI.Page;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
	#region Class StiComponentsMenu
	internal class StiComponentsMenu : TableCell
	{
		#region Fields
        private StiMobileDesigner designer;
        private string nameMenu = string.Empty;
        /// <summary>
        /// One entry per button, two strings each, both passed to StiBigButton; the loop takes the
        /// entry count as Length / 2, which assumes exactly two columns.
        /// </summary>
        private string[,] buttons;
        #endregion
		
		#region Methods
        private void CreateControls()
        {   
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Style.Add("-moz-border-radius", "5px");
            table.Style.Add("-webkit-border-radius", "5px");
            table.Style.Add("border-collapse", "separate");
            
            TableRow row = null;

            // A new row starts whenever index is a multiple of columns; with 4 columns, indices 0,
            // 4 and 8 open rows, so 10 buttons fill rows of 4, 4 and 2.
            int columns = this.nameMenu != "MenuCrossBands" ? 4 : 3;
            for (int index = 0; index < buttons.Length / 2; index++)
            {
                StiBigButton button = new StiBigButton(designer, buttons[index, 0], buttons[index, 1]);

                if (index % columns == 0)
                {
                    row = new TableRow();
                    table.Rows.Add(row);
                }

                TableCell cell1 = new TableCell();
                cell1.CssClass = "StiBigButtonBorder";
                // These named buttons get a 5px bottom-right corner radius, and the three below a
                // bottom-left one, matching the table's 5px radius.
                if (buttons[index, 0] == "StiChart" || buttons[index, 0] == "StiOverlayBand" || buttons[index, 0] == "StiCrossDataBand")
                {
                    cell1.Style.Add("-moz-border-radius", "0px 0px 5px 0px");
                    cell1.Style.Add("-webkit-border-radius", "0px 0px 5px 0px");
                }
                if (buttons[index, 0] == "StiCrossHeaderBand" || buttons[index, 0] == "StiCheckBox" || buttons[index, 0] == "StiHierarchicalBand")
                {
                    cell1.Style.Add("-moz-border-radius", "0px 0px 0px 5px");
                    cell1.Style.Add("-webkit-border-radius", "0px 0px 0px 5px");
                }
                row.Cells.Add(cell1);
                
                cell1.Controls.Add(button);
            }

            this.Controls.Add(table);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string header = string.Empty;
            // Any menu name other than the three listed leaves the header empty.
            switch (this.nameMenu)
            {
                case "MenuComponents":
                    header =  StiLocalization.Get("Report", "Components");
                    break;

                case "MenuBands":
                    header = StiLocalization.Get("Report", "Bands");
                    break;

                case "MenuCrossBands":
                    header = StiLocalization.Get("Report", "CrossBands");
                    break;
            }
            
            // Hidden and absolutely positioned; the table ID is the menu name, and base.Render
            // writes the grid cell into the second row.
            writer.Write(string.Format("<table cellpadding=\"0\" cellspacing=\"0\" id=\"{0}\" style=\"display: none; position: absolute; border-collapse: separate;\" class=\"StiMenu\">", this.nameMenu));
            writer.Write(string.Format("<tr><td class=\"StiMenuHeader\">{0}</td></tr>", header));
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr></table>");
        }
		#endregion
		
        #region StiComponentsMenu.Ctor
        public StiComponentsMenu(StiMobileDesigner designer, string nameMenu, string[,] buttons)
		{
            this.designer = designer;
            this.nameMenu = nameMenu;
            this.buttons = buttons;
		}
		#endregion
	}
	#endregion
}
