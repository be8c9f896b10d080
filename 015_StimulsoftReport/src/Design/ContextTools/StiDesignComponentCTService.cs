/*
 * Adds a Design entry to the designer's context menu on report pages, which opens the
 * component-specific designer for the first selected component. CreateMenuItem stores the designer
 * and that component for the click handler, so it must run before any click. The click saves an
 * undo step, runs the component designer and redraws the builder. GetService looks up the
 * registered instance of this service type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DockingManager.Enums;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Events;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Design.ContextTools
{
	[StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.Bmp.ContextTools.Design.bmp")]
	public class StiDesignComponentCTService : StiCTService
	{
		#region Properties
		public override StiPageType PageType 
		{
			get 
			{
				return StiPageType.Page;
			}
		}

		public override string GroupCategory
		{
			get
			{
				return "Design";
			}
		}

		public override int Position
		{
			get
			{
				return 0;
			}
		}
		#endregion
		
		#region EventHandler
		private void miDesignComponent_Click(object sender, EventArgs e)
		{
			// Undo state is saved before the component designer changes the component, so the edit
			// can be undone.
			designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"));
			
			// The component designer is looked up by the stored component's runtime type.
			StiComponentDesigner componentDesigner = StiComponentDesigner.GetComponentDesigner(designer, this.component.GetType());
			componentDesigner.Design(this.component);

			designer.Builder.Redraw();
		}
	
		#endregion
		
		#region Methods
		public override Type GetInterfaceType()
		{
			return typeof(IStiComponentDesigner);
		}

        public static StiDesignComponentCTService GetService()
        {
            // Returns the first registered service whose exact type is this class, or null if none
            // is registered.
            StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiCTService), false);

            foreach (StiCTService service in container)
            {
                if (service.GetType() == typeof(StiDesignComponentCTService))return service as StiDesignComponentCTService;
            }
            return null;
        }
		
		public override void CreateMenuItem(StiDesigner designer)
		{
			this.designer = designer;

			StiComponentsCollection selectedComponents = designer.GetSelected();
			// With nothing selected no item is added; with several selected, only the first is
			// designed.
			if (selectedComponents.Count > 0)
			{
				this.component = selectedComponents[0];

				ImageList imageListForContextMenu = new ImageList();

                // Under web builds the image list is left empty and unsized.
                if (!StiConfig.IsWeb)
                {    
				    imageListForContextMenu.ColorDepth = ColorDepth.Depth32Bit;
				    imageListForContextMenu.ImageSize = new Size(16, 16);
				    imageListForContextMenu.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.ContextTools.Design.bmp"));
                }

				MenuItem miDesignComponent = new MenuItem(StiLocalization.Get("MainMenu", "menuContextDesign"));
				designer.cmDesigner.MenuItems.Add(miDesignComponent);
				miDesignComponent.Click += new EventHandler(this.miDesignComponent_Click);
				StiMenuProvider.AddMenuProviderToMenuItem(miDesignComponent, designer.MenuProvider, imageListForContextMenu, 0);
			}
		}
		#endregion
	}
}
