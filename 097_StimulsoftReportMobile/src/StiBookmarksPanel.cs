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
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Mobile
{
    internal class StiBookmarksPanel : Panel
    {
        #region Properties
        private StiMobileViewer viewer;
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            if (viewer.BookmarksTreeHeight == 0)
            {
                this.Style.Add("bottom", "5px");
            }
            else
            {
                this.Style.Add("height", viewer.BookmarksTreeHeight + "px");
            }

            for (int index = 0; index < 5; index++)
            {
                var shadow = new Panel();
                shadow.CssClass = "stiShadow";
                this.Controls.Add(shadow);
                shadow.Style.Add("right", "-" + index + "px");
                shadow.Style.Add("bottom", "-" + index + "px");
                shadow.Style.Add("left", index + "px");
                shadow.Style.Add("top", index + "px");
            }            

            var innerContainer = new Panel();
            innerContainer.ID = "BookmarksPanelContainer";
            innerContainer.CssClass = "stiBookmarksContainer";
            this.Controls.Add(innerContainer);
        }
        #endregion

        #region Constructor
        public StiBookmarksPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
            this.ID = "BookmarksPanel";
            this.CssClass = "stiBookmarksPanel";
            this.Style.Add("margin-top", viewer.ShowToolBar ? "68px" : "5px");
            this.Style.Add("display", "none");
        }
        #endregion
    }
}
