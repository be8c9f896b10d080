/*
 * Supplies the print menu's name and its three buttons (print to PDF, with preview, without
 * preview), each with a localized caption, no tooltip and this menu's name, which makes StiButton
 * style them as menu items.
 */
using System.Collections;
using Stimulsoft.Base.Localization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.MvcMobile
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

        /// <summary>
        /// Each read builds a new list of new StiButton instances, so separate reads never share
        /// controls.
        /// </summary>
        public override System.Collections.ArrayList Items
        {
            get
            {
                var items = new ArrayList();
                items.Add(new StiButton(options, "PrintPdf", "PrintPdf", StiLocalization.Get("A_WebViewer", "PrintToPdf"), string.Empty, MenuName));
                items.Add(new StiButton(options, "PrintWithPreview", "PrintWithoutPreview", StiLocalization.Get("A_WebViewer", "PrintWithPreview"), string.Empty, MenuName));
                items.Add(new StiButton(options, "PrintWithoutPreview", "PrintWithPreview", StiLocalization.Get("A_WebViewer", "PrintWithoutPreview"), string.Empty, MenuName));
                return items;
            }
        }

        public StiPrintMenu(StiMvcMobileViewerOptions options)
            : base(options)
        {
        }
    }
}
