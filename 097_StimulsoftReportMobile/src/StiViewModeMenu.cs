/*
 * Supplies the view-mode drop-down named "ViewModeMenu": two buttons, one page and whole report,
 * labelled with the same localized texts that the toolbar's view-mode button stores as attributes.
 * StiMenu renders them in this order.
 */
#region Using
using System.Collections;
using System.Security.Permissions;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report.Mobile
{
    internal class StiViewModeMenu : StiMenu
    {
        public override string MenuName
        {
            get
            {
                return "ViewModeMenu";
            }
        }

        public override ArrayList Items
        {
            get
            {
                // A fresh list with new buttons on every read, which StiMenu's rendering loop
                // reads again for each item.
                ArrayList arr = new ArrayList();

                arr.Add(new StiButton(viewer, "OnePage", "OnePage", StiLocalization.Get("A_WebViewer", "OnePage"), "", this.MenuName));
                arr.Add(new StiButton(viewer, "WholeReport", "WholeReport", StiLocalization.Get("A_WebViewer", "WholeReport"), "", this.MenuName));

                return arr;
            }
        }

        public StiViewModeMenu(StiMobileViewer viewer)
            : base(viewer)
        {
        }
    }
}
