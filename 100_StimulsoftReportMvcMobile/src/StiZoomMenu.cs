/*
 * Defines the viewer's zoom drop-down menu: six fixed percentage buttons from 25% to 200%, a
 * separator, then two fit modes for page height and page width. The fixed steps share the same
 * ZoomCheck value as their third argument, while each fit mode has its own; only the fit-mode
 * captions are localized.
 */
using System.Collections;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MvcMobile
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
                // Each read of Items creates new button objects, and every button passes MenuName
                // so it carries this menu's name.
                return new ArrayList
                {
                    new StiButton(options, "Zoom25", "ZoomCheck", "25%", "", MenuName),
                    new StiButton(options, "Zoom50", "ZoomCheck", "50%", "", MenuName),
                    new StiButton(options, "Zoom75", "ZoomCheck", "75%", "", MenuName),
                    new StiButton(options, "Zoom100", "ZoomCheck", "100%", "", MenuName),
                    new StiButton(options, "Zoom150", "ZoomCheck", "150%", "", MenuName),
                    new StiButton(options, "Zoom200", "ZoomCheck", "200%", "", MenuName),
                    new StiMenuSeparator(),
                    new StiButton(options, "ZoomOnePage", "ZoomOnePage", StiLocalization.Get("Zoom", "PageHeight"), "", MenuName),
                    new StiButton(options, "ZoomPageWidth", "ZoomPageWidth", StiLocalization.Get("FormViewer", "ZoomPageWidth"), "", MenuName)
                };
            }
        }

        public StiZoomMenu(StiMvcMobileViewerOptions options)
            : base(options)
        {
        }
    }
}
