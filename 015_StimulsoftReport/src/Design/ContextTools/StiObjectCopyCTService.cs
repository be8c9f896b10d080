/*
 * Adds a Copy entry to the designer's context menu and sends its click to the main menu service's
 * copy action. CreateMenuItem works only when the designer has a standard toolbar service. It then
 * stores the designer, creates the item with its enabled state taken from the toolbar's copy
 * button, and attaches an icon through the menu provider. The click handler looks up the main menu
 * service through the stored designer, so it relies on CreateMenuItem having set that field first.
 * GetService finds the registered instance among the context-tool services by exact type.
 */
using System;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Toolbars;

using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.ContextTools
{
	[StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.Bmp.ContextTools.Copy.bmp")]
	public class StiObjectCopyCTService : StiCTService
	{
		#region Methods
		private void miObjectCopy_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService mainMenuService =
				StiMainMenuService.GetService(designer);

			// When the main menu service cannot be found, the message is both logged and shown to
			// the user, and nothing is copied.
			if (mainMenuService == null)
			{
				string pattern = StiLocalization.Get("Errors", "ServiceNotFound");
				string text	= string.Format(pattern, "StiMainMenuService");

				StiLogService.Write(this.GetType(), text);
				MessageBox.Show(text);
			}
			else
				mainMenuService.InvokeCopy();
		}
		
		public override Type GetInterfaceType()
		{
			return null;
		}

		public static StiObjectCopyCTService GetService()
		{
			StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiCTService), false);

			foreach (StiCTService service in services)
			{
				// This is an exact type comparison, so an instance of a subclass would not match.
				if (service.GetType() == typeof(StiObjectCopyCTService)) 
				{
					return service as StiObjectCopyCTService;
				}
			}
			return null;
		}

		public override void CreateMenuItem(StiDesigner designer)
		{
			StiStandardToolbarService toolbarService = StiStandardToolbarService.GetService(designer);

			// Without a toolbar service, no menu item is added and the designer field is left
			// unchanged.
			if (toolbarService != null)
			{
				this.designer = designer;

				component = component;

				ImageList imagesList = new ImageList();
				// In web mode the image list is left empty, with no size or depth set.
				if (!StiConfig.IsWeb)
				{
					imagesList.ColorDepth = ColorDepth.Depth32Bit;
					imagesList.ImageSize = new Size(16, 16);
					imagesList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.ContextTools.Copy.bmp"));
				}

				MenuItem menuItem = new MenuItem(StiLocalization.Get("MainMenu", "menuEditCopy"));
				// The enabled state is read once, when the item is created, from the toolbar's
				// copy button at that moment.
				menuItem.Enabled = toolbarService.CopyButtonEnabled;
				designer.cmDesigner.MenuItems.Add(menuItem);
				menuItem.Click += new System.EventHandler(this.miObjectCopy_Click);

				StiMenuProvider.AddMenuProviderToMenuItem(menuItem, designer.MenuProvider, imagesList, 0);
			}
		}
		#endregion
		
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
				return 22;
			}
		}
		#endregion
	}
}
