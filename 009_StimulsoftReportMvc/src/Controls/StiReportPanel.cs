/*
 * Builds the panel that holds the report pages, places it below the toolbar and registers it with
 * the client viewer object.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report.Mvc;

namespace Stimulsoft.Report.Mvc.Controls
{
    internal class StiReportPanel : Panel
    {
        private StiMvcViewerOptions options;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // Default centers the pages; any other alignment is written as its enum member name in
            // lower case.
            if (options.PageAlignment == StiContentAlignment.Default) this.Style["text-align"] = "center";
            else this.Style["text-align"] = options.PageAlignment.ToString().ToLower();
            this.Style["overflow"] = options.ScrollbarsMode ? "auto" : "hidden";

            StiJavascript script = new StiJavascript();
            script.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'ReportPanel')";
            this.Controls.Add(script);
        }

        public StiReportPanel(StiMvcViewerOptions options)
        {
            this.options = options;
            this.ID = options.ViewerID + "ReportPanel";
            // The panel is absolute unless the height is a percentage with scrollbars off. For
            // example, a 100% height without scrollbars gives relative at top 0px, while a pixel
            // height with a visible toolbar gives absolute at 35px.
            this.Style.Add(HtmlTextWriterStyle.Position, ((options.Height.Type != UnitType.Percentage) || options.ScrollbarsMode) ? "absolute" : "relative");
            this.Style.Add(HtmlTextWriterStyle.Top, options.ToolbarVisible ? ((options.Height.Type != UnitType.Percentage) || options.ScrollbarsMode ? "35px" : "0px") : "0px");
            this.CssClass = "stiReportPanel";
            CreateChildControls();
        }
    }

}
