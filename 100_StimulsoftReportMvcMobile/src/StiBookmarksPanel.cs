/*
 * Builds the hidden bookmarks panel from five offset shadow layers, an empty container and a
 * script that registers the panel with the viewer's client object. Unlike most panels here, the
 * ID, class and styles are set in the constructor, which then calls CreateChildControls itself, so
 * the children exist right after construction.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiBookmarksPanel : Panel
    {
        #region Fields
        private StiMvcMobileViewerOptions options;
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();            

            // Each layer is offset by its index in pixels; index 2 gives top and left 2px and
            // right and bottom -2px.
            for (int index = 0; index < 5; index++)
            {
                var panel = new Panel();
                panel.CssClass = "stiShadow";
                Controls.Add(panel);
                panel.Style.Add("right", "-" + index.ToString() + "px");
                panel.Style.Add("bottom", "-" + index.ToString() + "px");
                panel.Style.Add("left", index.ToString() + "px");
                panel.Style.Add("top", index.ToString() + "px");
            }

            // The container's ID is derived from the panel ID, so the constructor must set ID
            // before building the children.
            var cont = new Panel()
            {
                ID = ID + "Container",
                CssClass = "stiBookmarksContainer"
            };

            Controls.Add(cont);

            var js = new StiJavascript();
            js.Text = "js" + options.ViewerID + ".AddControl('" + ID + "', 'BookmarksPanel')";
            Controls.Add(js);
        }
        #endregion

        public StiBookmarksPanel(StiMvcMobileViewerOptions options)
        {
            this.options = options;

            ID = options.ViewerID + "BookmarksPanel";
            CssClass = "stiBookmarksPanel";
            // Top margin: a visible toolbar with shadow gives 68px, a visible toolbar without
            // shadow 63px, and a hidden toolbar 5px.
            Style.Add("margin-top", options.ToolbarVisible ?
                (options.ToolbarShadowVisible ? "68px" : "63px") : "5px");
            Style.Add("display", "none");

            CreateChildControls();
        }
    }
}
