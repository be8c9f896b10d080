/*
 * Supplies the print drop-down named "PrintMenu": three buttons for printing to PDF, with preview
 * and without preview, each labelled with a localized text. The base StiMenu places them in this
 * order, one per table row, when it builds its children.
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
    internal class StiPrintMenu : StiMenu
    {
        public override string MenuName
        {
            get
            {
                return "PrintMenu";
            }
        }

        public override ArrayList Items
        {
            get
            {
                // A new list with new buttons is built on every read, and each button gets this
                // menu's name as its last argument.
                ArrayList arr = new ArrayList();

                arr.Add(new StiButton(this.viewer, "PrintPdf", "PrintPdf", StiLocalization.Get("A_WebViewer", "PrintToPdf"), "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "PrintWithPreview", "PrintWithoutPreview", StiLocalization.Get("A_WebViewer", "PrintWithPreview"), "", this.MenuName));
                arr.Add(new StiButton(this.viewer, "PrintWithoutPreview", "PrintWithPreview", StiLocalization.Get("A_WebViewer", "PrintWithoutPreview"), "", this.MenuName));

                return arr;
            }
        }

        public StiPrintMenu(StiMobileViewer viewer)
            : base(viewer)
        {
        }
    }
}
