/*
 * Adds a Paste entry to the designer's context menu, but only when the designer has a standard
 * toolbar service. Clicking the entry looks up the main menu service and calls its paste command.
 * The properties place the entry in the "Object" group at position 23 for every page type. The
 * static GetService finds the registered instance of this exact class among the context-tool
 * services.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.ContextTools;

namespace Stimulsoft.Report.Design.ContextTools
{
	/// <summary>
	/// Registers the paste bitmap resource as this service's image under the StiCTService type.
	/// </summary>
	[StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.Bmp.ContextTools.Paste.bmp")]
	public class StiObjectPasteCTService : StiCTService
	{
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.All;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "Object";
            }
        }

        public override int Position
        {
            get
            {
                return 23;
            }
        }
        #endregion

        #region Handlers
		/// <summary>
		/// Looks the main menu service up at click time, using the designer stored by
		/// CreateMenuItem. If the service is missing, it logs a localized error, shows it in a
		/// message box and returns without pasting.
		/// </summary>
		private void miObjectPaste_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(designer);
            if (service == null)
            {
                string errorMessage = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(this.GetType(), errorMessage);
                System.Windows.Forms.MessageBox.Show(errorMessage);
                return;
            }
			service.InvokePaste();
		}
        #endregion

		public override Type GetInterfaceType()
		{
			return null;
		}


		/// <summary>
		/// Compares exact types, so a subclass of this service is not returned. Returns null when
		/// no matching service is registered.
		/// </summary>
		public static StiObjectPasteCTService GetService()
		{
			StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiCTService), false);
			foreach (StiCTService service in container)
			{
				if (service.GetType() == typeof(StiObjectPasteCTService))
					return service as StiObjectPasteCTService;
			}
			return null;
		}


		/// <summary>
		/// Does nothing unless the standard toolbar service exists. Otherwise it stores the
		/// designer first, because the click handler reads it later.
		/// </summary>
		public override void CreateMenuItem(StiDesigner designer)
		{
			StiStandardToolbarService service = StiStandardToolbarService.GetService(designer);
			if (service != null)
			{
				this.designer = designer;
			    this.component = component;

				ImageList imageList = new ImageList();
				// The bitmap is added only outside web mode. In web mode the image list stays
				// empty, although index 0 is still passed to the menu provider.
				if (!StiConfig.IsWeb)
				{
                    imageList.ColorDepth = ColorDepth.Depth32Bit;
					imageList.ImageSize = new Size(16, 16);
                    imageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.ContextTools.Paste.bmp"));
				}

				MenuItem miPaste = new MenuItem(StiLocalization.Get("MainMenu", "menuEditPaste"));
				// The enabled state is copied from the toolbar's PasteButtonEnabled once, when the
				// item is created.
				miPaste.Enabled = service.PasteButtonEnabled;
				designer.cmDesigner.MenuItems.Add(miPaste);
				miPaste.Click += new System.EventHandler(this.miObjectPaste_Click);

				StiMenuProvider.AddMenuProviderToMenuItem(miPaste, designer.MenuProvider, imageList, 0);
			}
        }
	}
}
