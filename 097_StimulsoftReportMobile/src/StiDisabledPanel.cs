#if MVC
using System.ComponentModel.DataAnnotations;
#endif
using System.Web;
#if !MONO
using System.Web.Script.Serialization;
#endif
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Mobile
{
    internal class StiDisabledPanel : Panel
    {
        #region Properties
        private StiMobileViewer viewer;
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.Style.Add("display", "none");
        }
        #endregion

        #region Constructor
        public StiDisabledPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
            this.ID = "DisabledPanel";
            this.CssClass = "stiDisabledPanel";
        }
        #endregion
    }
}
