/*
 * Supplies the zoom drop-down named "ZoomMenu": six fixed percentage buttons from 25% to 200%, a
 * separator, then localized page-height and page-width buttons. StiMenu renders these nine items
 * in the order listed, one per table row.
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
    internal class StiZoomMenu : StiMenu
    {
        public override string MenuName
        {
            get
            {
                return "ZoomMenu";
            }
        }

        public override ArrayList Items
        {
            get
            {
                ArrayList arr = new ArrayList();

                // All six percentage items share "ZoomCheck" as their second argument and differ
                // only in first argument and label, e.g. "Zoom150" with "150%".
                arr.Add(new StiButton(this.viewer, "Zoom25", "ZoomCheck", "25%", "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "Zoom50", "ZoomCheck", "50%", "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "Zoom75", "ZoomCheck", "75%", "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "Zoom100", "ZoomCheck", "100%", "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "Zoom150", "ZoomCheck", "150%", "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "Zoom200", "ZoomCheck", "200%", "", this.MenuName));

                // The only separator, which sets the fixed percentages apart from the two
                // localized options below.
                arr.Add(new StiMenuSeparator());

                // These two take their labels from localization, unlike the percentage labels
                // above, which are literal strings.
                arr.Add(new StiButton(this.viewer, "ZoomOnePage", "ZoomOnePage", StiLocalization.Get("Zoom", "PageHeight"), "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "ZoomPageWidth", "ZoomPageWidth", StiLocalization.Get("FormViewer", "ZoomPageWidth"), "", this.MenuName));

                return arr;
            }
        }

        public StiZoomMenu(StiMobileViewer viewer)
            : base(viewer)
        {
        }
    }
}
