using System;
#if MVC
using System.ComponentModel.DataAnnotations;
#endif
using System.Drawing;
using System.Web;
#if !MONO
using System.Web.Script.Serialization;
#endif
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Mobile
{
    internal class StiReportPanel : Panel
    {
        #region Properties
        private StiMobileViewer viewer;
        #endregion
                
        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            if (viewer.ContentAlignment == StiContentAlignment.Default)
                this.Style["text-align"] = "center";
            else
                this.Style["text-align"] = viewer.ContentAlignment.ToString().ToLower();
            this.Style["overflow"] = viewer.ScrollbarsMode ? "auto" : "hidden";            
        }
        #endregion

        #region Constructor
        public StiReportPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
            this.ID = "ReportPanel";

            if (viewer.FullScreen)
            {
                this.Style.Add("position", "absolute");
                this.Style.Add("top", viewer.ShowToolBar ? "65px" : "0px");
            }
            else
            {
                this.Style.Add("position", viewer.Height.Type != UnitType.Percentage || viewer.ScrollbarsMode ? "absolute" : "relative");
                this.Style.Add("top", viewer.ShowToolBar ? viewer.Height.Type != UnitType.Percentage || viewer.ScrollbarsMode ? "65px" : "0px" : "0px");
            }

            this.CssClass = "stiReportPanel";
            CreateChildControls();
        }
        #endregion
}
}
