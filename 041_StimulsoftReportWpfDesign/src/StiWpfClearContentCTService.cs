/*
 * Offers a Clear Contents entry in the designer's context menu when the selection holds at least
 * one text-capable component, and passes the click on to the main menu service. CreateMenuItem
 * scans the selection for the first IStiText component and returns null when there is none. On
 * click, the handler looks up the main menu service for the stored designer. It then either calls
 * the service's clear action or, when the service cannot be found, logs a localized error and
 * shows it.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.ClearContent.png", null, 
        "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.ClearContent.png", null)]
    public class StiWpfClearContentCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Blank;

        public override string GroupCategory => "Tools";

        public override int Position => 201;
        #endregion

        #region Methods
        private void miClearContents_Click(object sender, System.EventArgs e)
        {
            // The service is looked up at click time, not when the menu is built, so a missing
            // service only shows up when the item is used.
            var service = StiWpfMainMenuService.GetService(designer);
            if (service == null)
            {
                // The localized template takes the missing service name as its only argument; the
                // same text goes to the log and to an error box owned by the designer's window.
                var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");

                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer), 
                    message, System.Windows.MessageBoxImage.Error);

                return;
            }

            service.InvokeClearContents();
        }

        public override System.Type GetInterfaceType()
        {
            return typeof(IStiText);
        }

        public static StiWpfClearContentCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfClearContentCTService)) as StiWpfClearContentCTService;
        }
        #endregion

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            var selected = designer.GetSelected();

            // Reset first, so a component from an earlier call never survives into a selection
            // that has no text component.
            component = null;
            foreach (var comp in selected)
            {
                if (comp is IStiText)
                {
                    component = comp;
                    break;
                }
            }

            if (component != null)
            {
                var itemClearContents = new StiMenuItem()
                {
                    Header = StiLocalization.Get("MainMenu", "menuEditClearContents").Replace("&", "_"),
                    Icon = StiControlsWpfImages.Editor.ClearContent().ToImage()
                };
                itemClearContents.Click += miClearContents_Click;

                return itemClearContents;
            }

            return null;
        }
    }
}
