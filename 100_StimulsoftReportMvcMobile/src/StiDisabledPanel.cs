/*
 * Creates a hidden panel whose ID is the viewer ID plus "DisabledPanel", with CSS class
 * stiDisabledPanel; the constructor sets both and then calls CreateChildControls, which only adds
 * display:none.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
{
    internal class StiDisabledPanel : Panel
    {
        #region Fields
        private StiMvcMobileViewerOptions options;
        #endregion

        #region

        protected override void CreateChildControls()
        {
            base.CreateChildControls();            
            Style.Add("display", "none");            
        }

        #endregion

        public StiDisabledPanel(StiMvcMobileViewerOptions options)
        {
            this.options = options;
            ID = options.ViewerID + "DisabledPanel";
            CssClass = "stiDisabledPanel";
            CreateChildControls();
        }                
    }
}
