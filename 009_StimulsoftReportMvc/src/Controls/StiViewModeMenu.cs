/*
 * Defines the view mode menu with two entries, one page or whole report, captioned from the
 * "A_WebViewer" localization group.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Resources;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Mvc.Controls;

namespace Stimulsoft.Report.Mvc.Controls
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

        /// <summary>
        /// Each read returns a new list with new controls. The item names "ViewModeOnePage" and
        /// "ViewModeWholeReport" also become part of each item's ID and its itemName attribute.
        /// </summary>
        public override ArrayList Items
        {
            get
            {
                ArrayList items = new ArrayList();

                items.Add(new StiMenuItem(options, "ViewModeOnePage", this.MenuName, "MenuViewModeOnePage.gif",
                    Base.Localization.StiLocalization.Get("A_WebViewer", "OnePage"), false));

                items.Add(new StiMenuItem(options, "ViewModeWholeReport", this.MenuName, "MenuViewModeWholeReport.gif",
                    Base.Localization.StiLocalization.Get("A_WebViewer", "WholeReport"), false));

                return items;
            }
        }

        public StiViewModeMenu(StiMvcViewerOptions options)
            : base(options)
        {
        }
    }
}
