/*
 * Adds a Cut entry to the designer's context menu and passes its click on to the main menu
 * service. CreateMenuItem acts only when the standard toolbar service exists. It then stores the
 * designer, builds an icon list outside the web, copies the toolbar's cut-enabled state onto the
 * item and adds the item to the designer's cmDesigner menu. On click, the handler looks up the
 * main menu service for the stored designer and calls InvokeCut, or logs and shows a localized
 * error if that service is not found. GetService returns the registered instance of this type
 * among the StiCTService services.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using StiBase = Stimulsoft.Base;

namespace Stimulsoft.Report.Design.ContextTools
{
    /// <summary>
    /// Display Object Cut in context menu
    /// </summary>
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.Bmp.ContextTools.Cut.bmp")]
    public class StiObjectCutCTService : StiCTService
    {
        #region Properties

        /// <summary>
        /// Gets a page type, in which this service will be available
        /// </summary>
        public override Stimulsoft.Report.Components.StiPageType PageType
        {
            get 
            {
                // All makes the Cut entry available on every page type.
                return Stimulsoft.Report.Components.StiPageType.All;
            }
        }

        /// <summary>
        /// Gets a category, in which this item will be located
        /// </summary>
        public override string GroupCategory
        {
            get
            {
                return "Object";
            }
        }

        /// <summary>
        /// Gets a position of this item in the group
        /// </summary>
        public override int Position
        {
            get 
            {
                return 21;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Depends on this.designer, which CreateMenuItem sets before it attaches this handler.
        /// </summary>
        private void miObjectCut_Click(object sender, EventArgs e)
        {
            StiMainMenuService service = Stimulsoft.Report.Design.StiMainMenuService.GetService(this.designer);
            if (service == null)
            {
                // The localized error text is formatted with the name of the service that was not
                // found.
                string errorString = string.Format(StiBase.Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(GetType(), errorString);
                MessageBox.Show(errorString);
                return;
            }
            service.InvokeCut();
        }

        /// <summary>
        /// Gets the type of interface.
        /// </summary>
        /// <returns>Type of interface.</returns>
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Searches by exact type, so a subclass instance does not match, and returns null when
        /// none is registered.
        /// </summary>
        public static StiObjectCutCTService GetService()
        {
            StiBase.Services.StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiCTService), false);
            foreach (StiCTService servis in services)
            {
                if (servis.GetType() == typeof(StiObjectCutCTService))
                    return servis as StiObjectCutCTService;
            }
            return null;
        }

        public override void CreateMenuItem(StiDesigner designer)
        {
            Toolbars.StiStandardToolbarService buttonService = Toolbars.StiStandardToolbarService.GetService(designer);
			// Without the toolbar service no item is added and the designer is not stored.
			if (buttonService != null)
			{
				this.designer = designer;
				this.component = this.component;

				ImageList list = new ImageList();
				// On the web the image list stays empty, though index 0 is still passed to the
				// menu provider.
				if(!StiConfig.IsWeb)
				{
					list.ColorDepth = ColorDepth.Depth32Bit;
					list.ImageSize = new Size(16, 16);
					list.Images.Add(StiBase.Drawing.StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.ContextTools.Cut.bmp"));
				}

				MenuItem item = new MenuItem(StiBase.Localization.StiLocalization.Get("MainMenu", "menuEditCut"));
				// The enabled state is read once, when the menu is built, from the toolbar's Cut
				// button.
				item.Enabled = buttonService.CutButtonEnabled;
				this.designer.cmDesigner.MenuItems.Add(item);
				item.Click += new EventHandler(miObjectCut_Click);
				Stimulsoft.Controls.StiMenuProvider.AddMenuProviderToMenuItem(item, this.designer.MenuProvider, list, 0);
			}
        }
        #endregion
    }
}
