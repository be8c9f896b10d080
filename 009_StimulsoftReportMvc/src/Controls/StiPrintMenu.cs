/*
 * Defines a print menu with three entries, each given this menu's name, an icon file and a caption
 * looked up in the "A_WebViewer" localization group.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

namespace Stimulsoft.Report.Mvc.Controls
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
        /// Every read builds a new list of new StiMenuItem controls. The base StiMenu constructor
        /// reads this through virtual dispatch, so it may rely only on options, which the base sets
        /// first.
        /// </summary>
        public override ArrayList Items
        {
            get
            {
                ArrayList items = new ArrayList();

                items.Add(new StiMenuItem(options, "PrintPdf", this.MenuName, "MenuPrintPdf.gif",
                    Base.Localization.StiLocalization.Get("A_WebViewer", "PrintToPdf"), false));

                items.Add(new StiMenuItem(options, "PrintWithPreview", this.MenuName, "MenuPrintWithoutPreview.gif",
                    Base.Localization.StiLocalization.Get("A_WebViewer", "PrintWithPreview"), false));

                items.Add(new StiMenuItem(options, "PrintWithoutPreview", this.MenuName, "MenuPrintWithPreview.gif",
                    Base.Localization.StiLocalization.Get("A_WebViewer", "PrintWithoutPreview"), false));
                return items;
            }
        }

        public StiPrintMenu(StiMvcViewerOptions options) : base(options)
        {
        }
    }

}
