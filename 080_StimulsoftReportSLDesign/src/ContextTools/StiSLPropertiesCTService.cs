/*
 * Supplies the Properties button of the context toolbar, shown for one or several selected
 * components. CreateMenuItem stores the designer control and builds the item, using the localized
 * panel caption as its tooltip. A click closes the popup, looks up the properties panel service
 * and calls PanelSelect on it. Any exception is shown through StiExceptionProvider instead of
 * propagating.
 */
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.SLDesign;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.SLDesign.ContextTools
{
    public class StiSLPropertiesCTService : StiSLCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Component | StiPageType.MultiSelectedComponents;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "Properties";
            }
        }

        public override int Position
        {
            get
            {
                // 101 is the highest Position among these services, above the text-format tool at
                // 100.
                return 101;
            }
        }

        public override bool ShowSeparator
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods
        private void menuItemClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.designer.contextMenu.ClosePopup();
                StiSLPropertiesPanelService service = StiSLPropertiesPanelService.GetService();
                // When no properties panel service is found, the click does nothing beyond closing
                // the popup.
                if (service != null)
                {
                    service.PanelSelect();
                }
            }
            catch (Exception exc)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(exc);
            }
        }

        public override Type GetInterfaceType()
        {
            return null;
        }

        public override Control CreateMenuItem(StiSLDesignerControl designerControl)
        {
            this.designer = designerControl;

            StiMenuItemEx item = new StiMenuItemEx()
            {
                Width = 24,
                Height = 24,
                Content = GetIcon("Properties.png")
            };
            // The tooltip uses the Panels section's Properties text rather than a MainMenu entry,
            // as the other buttons do.
            designerControl.tooltipService.SetSimpleToolTip(item, StiLocalization.Get("Panels", "Properties"), PlacementMode.Bottom);
            item.Click += new RoutedEventHandler(menuItemClick);

            return item;
        }
        #endregion
    }
}
