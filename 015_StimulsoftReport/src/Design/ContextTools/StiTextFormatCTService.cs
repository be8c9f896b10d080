/*
 * Adds a text-format entry to the designer's context menu and handles its click. The entry appears
 * only when a selected component supports both text and text formatting. CreateMenuItem must run
 * first: it stores the designer and the first qualifying component in fields, and it wires
 * miTextFormat_Click to the new menu item. The click handler opens the format editor seeded from
 * the first IStiTextFormat selection. On OK it copies that format to every selected IStiTextFormat
 * component. GetService finds the registered instance of this service among the StiCTService
 * services.
 */
using System;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.ContextTools;
using Stimulsoft.Report.Design.Toolbars;

namespace Stimulsoft.Report.Design.ContextTools
{
	[StiServiceBitmapAttribute(typeof(StiCTService), "Stimulsoft.Report.Design.Bmp.ContextTools.Properties.bmp")]
	public class StiTextFormatCTService : Stimulsoft.Report.Design.ContextTools.StiCTService
	{
		#region Properties
        /// <summary>
        /// Gets a type of objects to which this context tools can be applied.
        /// </summary>
        public override StiPageType PageType 
        {
            get{return StiPageType.Page;}
        }

        /// <summary>
        /// Gets a name of group in which icon of context tools will be placed.
        /// </summary>
        public override string GroupCategory 
        {
            get{return "Text";}
        }

		/// <summary>
		/// Gets a positions of context tools in group.
		/// </summary>
		public override int Position
		{
			get {return 100;}
		}
		#endregion		

		#region Methods
		/// <summary>
		/// Relies on the designer field set by CreateMenuItem. The undo point is saved before the
		/// dialog opens, so it is recorded even when the user cancels.
		/// </summary>
		private void miTextFormat_Click(object sender, EventArgs e)
		{
            designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"));

            StiComponentsCollection comps = designer.GetSelected();
            StiComponent component1 = null;

            // The editor works on the first IStiTextFormat component in the selection, even when
            // more components are selected.
            foreach (StiComponent comp in comps)
            {
                if (comp is IStiTextFormat)
                {
                    component1 = comp;
                    break;
                }
            }

            using (Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditorForm editor = new Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditorForm(component1 as IStiTextFormat))
            {
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    foreach (StiComponent comp in comps)
                    {
                        // Each component, component1 included, gets its own clone rather than a
                        // shared reference, so later edits to one component's format do not reach
                        // the others.
                        if (comp is IStiTextFormat)
                            ((IStiTextFormat)comp).TextFormat = (Stimulsoft.Report.Components.TextFormats.StiFormatService)((IStiTextFormat)component1).TextFormat.Clone();
                    }

                    designer.Refresh();
                }
            }

            // The redraw runs whether or not the dialog was confirmed.
            designer.Builder.Redraw();
		}

        /// <summary>
        /// Gets an interface type which must be supported the component.
        /// </summary>
        /// <returns>Interface type.</returns>
        public override Type GetInterfaceType()
        {
            return typeof(IStiText);
        }

        public static StiTextFormatCTService GetService()
        {
            StiServiceContainer serviceContainer = StiConfig.Services.GetServices(typeof(StiCTService), false);

            foreach (StiCTService service in serviceContainer)
            {
                // The check compares exact types, so a subclass of this service is not returned.
                if (service.GetType() == typeof(StiTextFormatCTService)) return service as StiTextFormatCTService;
            }

            // Returns null when no instance of this exact type is registered.
            return null;
        }


		/// <summary>
		/// Creates menu item
		/// </summary>
		public override void CreateMenuItem(StiDesigner designer)
		{		            		            		    
			StiLayoutToolbarService service = StiLayoutToolbarService.GetService(designer);
		    // No menu item is added when the designer has no layout toolbar service.
		    if (service == null) return;

            this.designer = designer;

            // The menu item appears only when at least one selected component implements IStiText,
            // the same check as GetInterfaceType, and also IStiTextFormat.
            StiComponentsCollection comps = designer.GetSelected();
            // Cleared on every call, so a stale component from an earlier menu build is never
            // used.
            this.component = null;

            foreach (StiComponent comp in comps)
            {
                if (comp is IStiText && comp is IStiTextFormat)
                {
                    component = comp;
                    break;
                }
            }


            if (component != null)
            {

				ImageList imageList = new ImageList();
				// In web mode the list stays empty and the item is shown without an icon.
				if (!StiConfig.IsWeb)
				{
					imageList.ColorDepth = ColorDepth.Depth32Bit;
					imageList.ImageSize = new Size(16, 16);
					imageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.ContextTools.Properties.bmp"));
				}

				MenuItem menuItem = new MenuItem(StiLocalization.Get("MainMenu", "menuContextTextFormat"));
				designer.cmDesigner.MenuItems.Add(menuItem);
				menuItem.Click += new EventHandler(miTextFormat_Click);
				StiMenuProvider.AddMenuProviderToMenuItem(menuItem, designer.MenuProvider, imageList, 0);
			}

		}
		#endregion
	}
}
