/*
 * Defines the zoom menu: six fixed percentages from 25% to 200%, a separator, then page height and
 * page width fitting entries with localized captions.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

namespace Stimulsoft.Report.Mvc.Controls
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
                ArrayList items = new ArrayList();

                // All percentage entries use SelectedItem.gif. StiMenuItem loads it from the theme
                // folder and starts it hidden, unlike the two fitting entries, whose icons show
                // normally.
                items.Add(new StiMenuItem(options, "Zoom25", this.MenuName, "SelectedItem.gif", "25%", false));
                items.Add(new StiMenuItem(options, "Zoom50", this.MenuName, "SelectedItem.gif", "50%", false));
                items.Add(new StiMenuItem(options, "Zoom75", this.MenuName, "SelectedItem.gif", "75%", false));
                items.Add(new StiMenuItem(options, "Zoom100", this.MenuName, "SelectedItem.gif", "100%", false));
                items.Add(new StiMenuItem(options, "Zoom150", this.MenuName, "SelectedItem.gif", "150%", false));
                items.Add(new StiMenuItem(options, "Zoom200", this.MenuName, "SelectedItem.gif", "200%", false));
                items.Add(new StiMenuSeparator());
                // StiMenuItem tests for the item names "ZoomOnePage" and "ZoomPageWidth" as
                // exceptions, so renaming them changes how their icons are loaded and shown.
                items.Add(new StiMenuItem(options, "ZoomOnePage", this.MenuName, "ZoomOnePage.gif",
                    Base.Localization.StiLocalization.Get("Zoom", "PageHeight"), false));
                items.Add(new StiMenuItem(options, "ZoomPageWidth", this.MenuName, "ZoomPageWidth.gif",
                    Base.Localization.StiLocalization.Get("Zoom", "PageWidth"), false));

                return items;
            }
        }

        public StiZoomMenu(StiMvcViewerOptions options) : base(options)
        {
        }
    }

}
