/*
 * Builds the panel that hosts the report pages. The constructor sets its ID, position and top
 * offset from the viewer options, then builds its children. This sets text alignment and overflow
 * and adds a script line calling AddControl on the object named "js" plus the viewer ID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiReportPanel : Panel
    {
        #region Fields
        private StiMvcMobileViewerOptions options;
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // Default becomes "center"; any other value uses the lowercased enum name, e.g. Right
            // gives "right".
            if (this.options.PageAlignment == StiContentAlignment.Default)
                this.Style["text-align"] = "center";

            else this.Style["text-align"] = this.options.PageAlignment.ToString().ToLower();

            this.Style["overflow"] = this.options.ScrollbarsMode ? "auto" : "hidden";

            StiJavascript jsObject = new StiJavascript();
            jsObject.Text = "js" + this.options.ViewerID + ".AddControl('" + this.ID + "', 'ReportPanel')";
            this.Controls.Add(jsObject);
        }

        public StiReportPanel(StiMvcMobileViewerOptions options)
        {
            this.options = options;
            this.ID = options.ViewerID + "ReportPanel";
            if (options.FullScreen)
            {
                this.Style.Add("position", "absolute");
                // The top offset leaves room for the toolbar: 65px when its shadow is shown, 58px
                // without it, and 0px when it is hidden.
                this.Style.Add("top", options.ToolbarVisible ? (options.ToolbarShadowVisible ? "65px" : "58px") : "0px");
            }
            else
            {
                // Outside full screen the panel is absolute unless the height is a percentage and
                // scrollbars are off; in that relative case top is always 0px, e.g. Height 100%
                // with ScrollbarsMode false.
                this.Style.Add("position", options.Height.Type != System.Web.UI.WebControls.UnitType.Percentage ||options.ScrollbarsMode ? "absolute" : "relative");
                this.Style.Add("top", options.ToolbarVisible ? (options.Height.Type != System.Web.UI.WebControls.UnitType.Percentage ||options.ScrollbarsMode ? (options.ToolbarShadowVisible ? "65px" : "58px") : "0px") : "0px");
                
            }
            this.CssClass = "stiReportPanel";

            // Called here, after options and ID are set, because CreateChildControls reads both.
            this.CreateChildControls();
        }
        #endregion
    }
}
