using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiAboutPanel : Table
    {
        #region Fields
        /// <summary>
        /// Supplies the viewer ID and theme; set only by the constructor and read when the children
        /// are built.
        /// </summary>
        private StiMvcMobileViewerOptions options;
        #endregion


        #region Methods
        private string GetProductVersion()
        {
            var version = " ";

            var ver = System.Reflection.Assembly.GetAssembly(typeof(StiReport)).GetName().Version;
            version = string.Format("{0}{1}.{2}.{3} from {4}", version, ver.Major, ver.Minor, ver.Build, "7 December 2016");

            return version;
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // The ID is assigned here rather than in the constructor, so it only exists once the
            // children are built; the registration script at the end reads it.
            ID = options.ViewerID + "AboutPanel";
            CssClass = "stiAboutPanel";
            // The background image resource name is built from the theme, as
            // "Viewer.<theme>.About.png".
            Style.Add("background", "url(" + StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}.About.png", options.Theme.ToString())) + ")");
            Style.Add("top", "0px");
            // The panel starts hidden in the markup.
            Style.Add("display", "none");
            Style.Add("border-collapse", "separate");

            CellPadding = 0;
            CellSpacing = 0;

            // Any touch or mouse press on the panel hides it again.
            Attributes.Add("ontouchstart", "this.changeVisibleState(false)");
            Attributes.Add("onmousedown", "this.changeVisibleState(false)");

            var rowProductVersion = new TableRow();
            Rows.Add(rowProductVersion);
            var cellProductVersion = new TableCell();
            rowProductVersion.Cells.Add(cellProductVersion);
            var productVersionTable = new Table();
            productVersionTable.CellPadding = 0;
            productVersionTable.CellSpacing = 0;
            var productVersionRow = new TableRow();
            productVersionTable.Rows.Add(productVersionRow);
            var productVersionCell = new TableCell();
            productVersionRow.Cells.Add(productVersionCell);
            // The leading space returned by GetProductVersion is what separates "Version" from the
            // number.
            productVersionCell.Text = "Version " + GetProductVersion();
            productVersionCell.Style.Add("font-family", "Arial");
            productVersionCell.Style.Add("font-size", "10pt");
            productVersionCell.Style.Add("color", "#000000");
            productVersionCell.Style.Add("padding", "50px 20px 5px 25px");

            var productRow = new TableRow();
            productVersionTable.Rows.Add(productRow);
            var productCell = new TableCell();
            productRow.Cells.Add(productCell);
            productCell.Style.Add("font-family", "Arial");
            productCell.Style.Add("font-size", "10pt");
            productCell.Style.Add("color", "#000000");
            productCell.Style.Add("padding", "0px 20px 115px 25px");

            var copyrightRow = new TableRow();
            productVersionTable.Rows.Add(copyrightRow);
            var copyrightCell = new TableCell();
            copyrightRow.Cells.Add(copyrightCell);
            // The year comes from the server clock at render time.
            copyrightCell.Text = "Copyright 2003-" + System.DateTime.Now.Year.ToString() + " by Stimulsoft, All rights reserved.";
            copyrightCell.Style.Add("font-family", "Arial");
            copyrightCell.Style.Add("font-size", "10pt");
            copyrightCell.Style.Add("color", "#000000");
            copyrightCell.Style.Add("padding", "5px 20px 0px 25px");
            cellProductVersion.Controls.Add(productVersionTable);
            
            var mainTableRow = new TableRow();
            Rows.Add(mainTableRow);
            var mainTableCell = new TableCell();
            mainTableRow.Cells.Add(mainTableCell);
            var mainTable = new Table()
            {
                CellPadding = 0,
                CellSpacing = 0
            };
            // The handler sits on the whole second table, so a press anywhere in it opens the site
            // in a new window, not just on the link text.
            mainTable.Attributes.Add("onmousedown", "window.open('http://www.stimulsoft.example')");
            mainTable.Rows.Add(new TableRow());

            var siteCell = new TableCell();
            mainTable.Rows[0].Cells.Add(siteCell);
            siteCell.Style.Add("cursor", "pointer");
            siteCell.Style.Add("padding", "5px 20px 15px 25px");
            siteCell.Style.Add("font-family", "Arial");
            siteCell.Style.Add("font-size", "11pt");
            siteCell.Style.Add("color", "#0036f8");
            siteCell.Text = "www.stimulsoft.example";

            // The script is added to the first row's cell and uses the ID set above.
            var js = new StiJavascript();
            js.Text = "js" + options.ViewerID + ".AddControl('" + ID + "', 'AboutPanel')";

            cellProductVersion.Controls.Add(js);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();
            base.Render(writer);
        }
        #endregion

        /// <summary>
        /// Only stores the options; no markup is produced until render.
        /// </summary>
        public StiAboutPanel(StiMvcMobileViewerOptions options)
        {
            this.options = options;
        }
    }
}
