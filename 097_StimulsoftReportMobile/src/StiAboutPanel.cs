using System;
#if MVC
using System.ComponentModel.DataAnnotations;
#endif
using System.Web;
#if !MONO
using System.Web.Script.Serialization;
#endif
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
#if NETSTANDARD
using Microsoft.Extensions.Primitives;
#else
#endif
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Mobile
{
    internal class StiAboutPanel : Table
    {
        #region Properties
        private StiMobileViewer viewer;
        #endregion

        #region Methods
        private string GetProductVersion()
        {
            string productVersion = " ";

            Assembly assembly = Assembly.GetAssembly(typeof(Stimulsoft.Report.StiReport));
            Version version = assembly.GetName().Version;
            productVersion = string.Format("{0}{1}.{2}.{3} from {4}", productVersion, version.Major.ToString(), version.Minor.ToString(), version.Build.ToString(), "12 July 2013");

            return productVersion;
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.ID = "AboutPanel";
            this.CssClass = "stiAboutPanel";
            this.Style.Add("top", "0px");
            this.Style.Add("display", "none");
            this.Style.Add("border-collapse", "separate");
            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.Attributes.Add("ontouchstart", "this.changeVisibleState(false)");
            this.Attributes.Add("onmousedown", "this.changeVisibleState(false)");

            var mainRow = new TableRow();
            this.Rows.Add(mainRow);
            var mainCell = new TableCell();
            mainRow.Cells.Add(mainCell);
            var innerTable = new Table();
            innerTable.CellPadding = 0;
            innerTable.CellSpacing = 0;

            var row1 = new TableRow();
            innerTable.Rows.Add(row1);
            var cell1 = new TableCell();
            row1.Cells.Add(cell1);
            cell1.Text = "Version " + GetProductVersion();
            cell1.Style.Add("font-family", "Arial");
            cell1.Style.Add("font-size", "10pt");
            cell1.Style.Add("color", "#000000");
            cell1.Style.Add("padding", "50px 20px 5px 25px");

            var row1_2 = new TableRow();
            innerTable.Rows.Add(row1_2);
            var cell1_2 = new TableCell();
            row1_2.Cells.Add(cell1_2);
            cell1_2.Style.Add("font-family", "Arial");
            cell1_2.Style.Add("font-size", "10pt");
            cell1_2.Style.Add("color", "#000000");
            cell1_2.Style.Add("padding", "0px 20px 115px 25px");			

            var row3 = new TableRow();
            innerTable.Rows.Add(row3);
            var cell3 = new TableCell();
            row3.Cells.Add(cell3);
            cell3.Text = "Copyright 2003-" + DateTime.Now.Year.ToString() + " by Stimulsoft, All rights reserved.";
            cell3.Style.Add("font-family", "Arial");
            cell3.Style.Add("font-size", "10pt");
            cell3.Style.Add("color", "#000000");
            cell3.Style.Add("padding", "0 20px 0px 25px");
           
            mainCell.Controls.Add(innerTable);

            var row4 = new TableRow();
            this.Rows.Add(row4);
            var cell4 = new TableCell();
            row4.Cells.Add(cell4);            

            var site = new Table();
            site.CellPadding = 0;
            site.CellSpacing = 0;
            site.Attributes.Add("onmousedown", "window.open('http://www.stimulsoft.com')");
            var siteRow = new TableRow();
            site.Rows.Add(siteRow);
            var siteCell = new TableCell();
            site.Rows[0].Cells.Add(siteCell);
            siteCell.Style.Add("cursor", "pointer");
            siteCell.Style.Add("padding", "5px 20px 15px 25px");
            siteCell.Style.Add("font-family", "Arial");
            siteCell.Style.Add("font-size", "11pt");
            siteCell.Style.Add("color", "#0036f8");
            siteCell.Text = "www.stimulsoft.com";
        }
        #endregion

        #region Constructor
        public StiAboutPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
