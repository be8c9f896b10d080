/*
 * Defines the viewer's view-mode drop-down menu, which offers two buttons, one page and whole
 * report, with captions looked up in the A_WebViewer localization section.
 */
using Stimulsoft.Base.Localization;
using System.Collections;

namespace Stimulsoft.Report.MvcMobile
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
                // A new list is built on each read of Items, so the captions come from whatever
                // localization is active at that moment.
                return new ArrayList
                {
                    new StiButton(options, "OnePage", "OnePage", StiLocalization.Get("A_WebViewer", "OnePage"), "", MenuName),
                    new StiButton(options, "WholeReport", "WholeReport", StiLocalization.Get("A_WebViewer", "WholeReport"), "", MenuName)
                };
            }
        }

        public StiViewModeMenu(StiMvcMobileViewerOptions options)
            : base(options)
        {
        }
    }
}
