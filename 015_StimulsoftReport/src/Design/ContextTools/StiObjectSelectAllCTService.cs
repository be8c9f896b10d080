/*
 * Adds a select-all command to the report designer's context menu and, when it is clicked, hands
 * the request to the main-menu service. CreateMenuItem has to run before any click, because it
 * stores the designer that the click handler uses to find that service. GetService returns the
 * registered instance from the context-tool services.
 */
#region Using directives

using System;
using System.Drawing;
using Stimulsoft.Report.Components;
using System.Windows.Forms;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Design.ContextTools
{
	[StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.Bmp.ContextTools.SelectAll.bmp")]
	public class StiObjectSelectAllCTService : StiCTService
	{
		#region Enumeration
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
				return "SelectAll";
			}
		}

		public override int Position
		{
			get
			{
				return 25;
			}
		}
		#endregion	

		#region Event handlers
		private void miObjectSelectAll_Click(object sender, EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(designer);
			// If the main-menu service cannot be found, the message is written to the log and
			// shown to the user, and nothing is selected.
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);				
				MessageBox.Show(str);
				return;
			}
			
			service.InvokeSelectAll();
		}
		#endregion
				
		#region Methods
		public override Type GetInterfaceType()
		{
			return null;
		}

		public static StiObjectSelectAllCTService GetService()
		{
			// Only context-tool services are searched. The comparison is on the exact type, so an
			// instance of a subclass would not match. The first match is returned, or null if
			// there is none.
			StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiCTService), false);			
			foreach (StiCTService item in services)
			{
				if (item.GetType() == typeof(StiObjectSelectAllCTService)) 
					return item as StiObjectSelectAllCTService;
			}
			return null;
		}

		public override void CreateMenuItem(StiDesigner designer)
		{
			// Kept for miObjectSelectAll_Click, which looks up the main-menu service through this
			// designer.
			this.designer = designer;

			ImageList il = new ImageList();
			// When StiConfig.IsWeb is true, the list stays empty, but it is still passed below
			// with image index 0.
			if (!StiConfig.IsWeb)
			{
				il.ColorDepth = ColorDepth.Depth32Bit;
				il.ImageSize = new Size(16, 16);
				il.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.ContextTools.SelectAll.bmp"));
			}

			MenuItem mi;

			mi = new MenuItem(StiLocalization.Get("MainMenu", "menuEditSelectAll"));
			designer.cmDesigner.MenuItems.Add(mi);			
			mi.Click += new EventHandler(miObjectSelectAll_Click);
			StiMenuProvider.AddMenuProviderToMenuItem(mi, designer.MenuProvider, il, 0);

		}
		#endregion
	}
}
