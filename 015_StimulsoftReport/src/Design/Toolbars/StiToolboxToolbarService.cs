/*
 * Builds and maintains the designer's vertical toolbox panel: one button per tool service, then
 * category buttons with drop-down menus of components, then quick buttons for components marked
 * PlaceOnToolbox, and a setup button. Init subscribes to the designer events. A build request
 * rebuilds only when the toolbox kind (report page or form) differs from the designer's current
 * ToolboxType, while Localize always rebuilds. A click on a component button or menu item resets
 * every tool, marks the choice, and switches the designer to its create tool with that component.
 * The lookup tables are recreated on each build and cleared by Dispose.
 */
#region Using directives

using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;


#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Provides the toolbox toolbar. 
	/// </summary>
	public class StiToolboxToolbarService : StiToolbarService
	{
		#region Fields
		/// <summary>
		/// Localized category name mapped to the ContextMenu that holds that category's component
		/// items; filled only for report pages.
		/// </summary>
		private Hashtable categories;
		/// <summary>
		/// Localized category name mapped to its category button, so each category gets one button.
		/// </summary>
		private Hashtable categoriesButton;
		/// <summary>
		/// Menu item mapped to the component it creates; read by tbToolbox_Click.
		/// </summary>
		private Hashtable menuItemsComponent;
		/// <summary>
		/// Category button mapped to its ContextMenu; OnCategory_Click shows it and ResetTools
		/// clears its check marks.
		/// </summary>
		private Hashtable buttonsContextMenu;
		StiMenuProvider menuProvider;

		private StiToolButton tbSetup;

		/// <summary>
		/// Tool-service images, with one entry per tool button that is actually added.
		/// </summary>
		private ImageList ilTools;
		/// <summary>
		/// Component images in the same order as the components counted during a build, plus the
		/// setup icon appended last.
		/// </summary>
		private ImageList ilToolbox;
		/// <summary>
		/// Three fixed category icons (bands, cross bands, components), followed by per-category
		/// images.
		/// </summary>
		private ImageList ilCategory;

		/// <summary>
		/// Every tool and category button created here, kept so Dispose can release them.
		/// </summary>
		private ArrayList buttons = new ArrayList();
		#endregion

	    /// <summary>
	    /// Gives the clone its own empty button list, so its buttons are not tracked or disposed
	    /// through the original's list.
	    /// </summary>
	    public override object Clone()
	    {
            StiToolboxToolbarService toolboxService = base.Clone() as StiToolboxToolbarService;
            toolboxService.buttons = new ArrayList();
            return toolboxService;
	    }

        #region Properies
        /// <summary>
		/// Gets local name of a service.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				return StiLocalization.Get("Toolbox", "title");
			}
		}

		public override int Position
		{
			get
			{
				return 9;
			}
		}
		#endregion

		/// <summary>
		/// Runs on designer refresh and only acts while the toolbar is visible: the panel is usable
		/// only when a report is loaded.
		/// </summary>
		private void Refresh(object sender, EventArgs e)
		{
			if (ToolBar != null && ToolBar.Visible)
			{
				Designer.pnToolbox.Enabled = this.Report != null;
			}
		}

		#region Handlers

		/// <summary>
		/// The sender must be a category button registered in buttonsContextMenu. Its menu opens
		/// beside the button, at x equal to the button's width and y 0.
		/// </summary>
		private void OnCategory_Click(object sender, EventArgs e)
		{
			ContextMenu cm = buttonsContextMenu[sender] as ContextMenu;
			cm.Show((Control)sender, new Point(((Control)sender).Width, 0));
		}

		private void OnResetingToolbox(object sender, EventArgs e)
		{
			ResetTools();
		}

		/// <summary>
		/// Switches to the select tool before dragging, then starts the drag with the component
		/// kept in the button's Tag.
		/// </summary>
		private void OnStartDragDrop(object sender, EventArgs e)
		{
			Designer.SelectTool.Activate();
			StiToolButton button = sender as StiToolButton;
			StiComponent comp = button.Tag as StiComponent;
			StiDesignerDragDrop.StartDragDrop(Designer, comp, button);
		}

		/// <summary>
		/// Handles both quick buttons and category menu items. Each click first resets all tools. A
		/// tag or mapped value that is a StiAction is only marked, while a component becomes the
		/// create tool's target and the create tool becomes current.
		/// </summary>
		private void tbToolbox_Click(object sender, EventArgs e)
		{
			ResetTools();

			StiToolButton button = sender as StiToolButton;
			if (button != null)
			{
				button.Pushed = true;
				if (!(button.Tag is StiAction))
				{
					Designer.CreateTool.ComponentForCreating = button.Tag as StiComponent;
					Designer.CurrentTool = Designer.CreateTool;
					Designer.CreateTool.Action = StiCreateAction.CreateComponent;

					button.Pushed = true;
					Designer.CreateTool.InvokeActivated(button, e);
				}
			}
			else
			{
				MenuItem item = sender as MenuItem;
				item.Checked = true;

				// For a menu item, the category button whose drop-down is the item's menu is also
				// shown as pushed.
				foreach (StiToolButton but in ToolBar.Controls)
				{
					if (but.DropDownMenu == item.GetContextMenu())
					{
						but.Pushed = true;
						break;
					}
				}
				
				object item0 = menuItemsComponent[item];

				if (!(item0 is StiAction))
				{
					Designer.CreateTool.ComponentForCreating = item0 as StiComponent;
					Designer.CurrentTool = Designer.CreateTool;
					Designer.CreateTool.Action = StiCreateAction.CreateComponent;

					Designer.CreateTool.InvokeActivated(button, e);
				}
			}
		}

		/// <summary>
		/// Setting ToolboxType to None after the dialog guarantees a mismatch in OnBuildingToolbox,
		/// so the next build request always rebuilds.
		/// </summary>
		private void tbSetup_Click(object sender, EventArgs e)
		{
			using (StiComponentsToolboxForm form = new StiComponentsToolboxForm())
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					Designer.ToolboxType = StiToolboxType.None;

					Designer.InvokeBuidingToolbox();
					Designer.Refresh();
				}
			}
		}

		/// <summary>
		/// Example: moving from a report page (ToolboxType Page) to a form page gives Form, which
		/// differs from Page, so the toolbox is rebuilt; staying on the same kind of page does
		/// nothing.
		/// </summary>
		private void OnBuildingToolbox(object s, EventArgs e)
		{
			StiToolboxType toolBoxType;
			if(IsForm())toolBoxType = StiToolboxType.Form;
			else toolBoxType = StiToolboxType.Page;

			if (toolBoxType != Designer.ToolboxType)
			{
				BuildingToolbox();
				Designer.ToolboxType = toolBoxType;
			}
		}

		/// <summary>
		/// With no report loaded the toolbox is treated as a report-page toolbox.
		/// </summary>
		private bool IsForm()
		{
			if (this.Report == null) return false;
			return this.Report.GetCurrentPage() is IStiForm;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Resets every tool service, unpushes every panel button and unchecks the items of its
		/// menu, if it has one. Buttons without a menu get null from the table and are skipped.
		/// </summary>
		public void ResetTools()
		{
			StiServiceContainer container = Designer.Services.GetServices(typeof(StiToolService));
			foreach (StiToolService service in container)service.Reset();

			foreach (StiToolButton button in Designer.pnToolbox.Controls)
			{
				button.Pushed = false;
				ContextMenu cm = buttonsContextMenu[button] as ContextMenu;
				if(cm != null)
				{
					foreach (MenuItem item in cm.MenuItems)
					{
						item.Checked = false;
					}
				}
			}
		}

		public static StiToolboxToolbarService GetService()
		{
			return GetService(null);
		}

		/// <summary>
		/// Searches the given designer's toolbar services, or the global configuration when
		/// designer is null, and returns the first one whose type is exactly this class, or null.
		/// </summary>
		public static StiToolboxToolbarService GetService(StiDesigner designer)
		{
			StiServiceContainer container = null;
			if (designer != null)
			{
				container = designer.Services.GetServices(typeof(StiToolbarService), false);
			}
			else
			{
				container = StiConfig.Services.GetServices(typeof(StiToolbarService), false);
			}

			foreach (StiToolbarService service in container)
			{
				if (service.GetType() == typeof(StiToolboxToolbarService))
					return service as StiToolboxToolbarService;
			}
			return null;
		}

		/// <summary>
		/// Building toolbox (Initializing).
		/// </summary>
		private void BuildingToolbox()
		{
			// A disabled service hides the panel and returns before anything is disposed or built.
			Designer.pnToolbox.Visible = this.ServiceEnabled;
			if(!this.ServiceEnabled)return;

			// The designer reference is saved before Dispose and assigned back afterwards, so the
			// rebuild still has it after the previous build's resources are released.
			StiDesigner des = Designer;
			
			Dispose();

			Designer = des;

			ilTools = new ImageList();
			ilTools.ColorDepth = ColorDepth.Depth32Bit;
			ilTools.ImageSize = new Size(16, 16);

			this.ToolBar = new StiToolBar();
			this.ToolBar.SuspendLayout();
			this.ToolBar.Size = new Size(198, 28);
			this.ToolBar.Text = StiLocalization.Get("Toolbox", "title");

			ArrayList indexesExcept = new ArrayList();
			ArrayList oldIndexes = new ArrayList();

			if (Designer != null)
			{
				StiServiceContainer container = Designer.Services.GetServices(typeof(StiToolService));
				StiService[] services = container.ToArray();
				Array.Sort(services, StiToolPositionComparer.Comparer);
						
				// i counts only the buttons that are added, so each ImageIndex matches its image's
				// position in ilTools. If the first service's attribute is disabled, i stays 0,
				// the next button also gets index 0, and its image is added at 0.
				int i = 0;
				foreach(StiToolService service in services)
				{
					service.Designer = Designer;
					StiToolButton button = new StiToolButton();
					button.Size = new Size(22, 22);
					button.ImageList = ilTools;
					button.ImageIndex = i;
					button.Dock = DockStyle.Left;

					button.Style = ToolBarButtonStyle.Separator;
					button.Style = ToolBarButtonStyle.PushButton;
					button.Tag = service;
							
					button.Click += new EventHandler(service.OnButtonClick);
					Designer.ToolTip.SetToolTip(button, StiHint.CreateHint(service.ServiceName + " [" + service.Shortcut.ToString() + "]"));

					service.Button = button;
					service.Button.Tag = service;

					// SelectTool and CreateTool are taken from whichever services are found here;
					// the checks below stop the build if either is missing.
					if (service is StiSelectToolService)Designer.SelectTool = service as StiSelectToolService;
					if (service is StiCreateToolService)Designer.CreateTool = service as StiCreateToolService;

					// On form pages only the select tool is shown.
					if (this.IsForm() && !(service is StiSelectToolService))
						button.Visible = false;
					
					StiToolboxAttribute[] attributes = service.GetType().GetCustomAttributes(typeof(StiToolboxAttribute), true) as StiToolboxAttribute[];
					if ((attributes != null)&&(attributes.Length > 0)&&(attributes[0].Enable))
					{
						Image image = Designer.GetImageType(service.GetType(), typeof(StiService));
						ilTools.Images.Add(image);

						buttons.Add(button);
						this.ToolBar.Controls.Add(button);
						// Each added button is moved to the front of the toolbar's controls.
						this.ToolBar.Controls.SetChildIndex(button, 0);
						i++;
					}
				}

				AddToolButtonSeparator();

				// A missing select or create tool is logged and then thrown, because later steps
				// call SelectTool and CreateTool.
				if (Designer.SelectTool == null)
				{
					string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiSelectToolService");
					StiLogService.Write(this.GetType(), str);
					throw new Exception(str);
				}

				if (Designer.CreateTool == null)
				{
					string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiCreateToolService");
					StiLogService.Write(this.GetType(), str);
					throw new Exception(str);
				}

				ilCategory = new ImageList();
				ilCategory.ColorDepth = ColorDepth.Depth32Bit;
				ilCategory.ImageSize = new Size(16, 16);
				// These three images are the fixed category indexes 0, 1 and 2 chosen below.
				ilCategory.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Components.catBands.gif"));
				ilCategory.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Components.catCrossBands.gif"));
				ilCategory.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.Components.catComponents.gif"));


				ilToolbox = new ImageList();
				ilToolbox.ColorDepth = ColorDepth.Depth32Bit;
				ilToolbox.ImageSize = new Size(16, 16);

				// i is reused as the position of the next component image in ilToolbox.
				i = 0;
				menuProvider = new StiMenuProvider();
				categories = new Hashtable(); 
				categoriesButton = new Hashtable();
				menuItemsComponent = new Hashtable();
				buttonsContextMenu = new Hashtable();

				container = StiConfig.Services.GetServices(typeof(StiComponent));
				services = container.ToArray();
				Array.Sort(services, StiComponentToolboxPositionComparer.Comparer);

				foreach(StiService service in services)
				{
					StiComponent comp = service as StiComponent;
					// Pages never appear in the toolbox, and report controls are left out on
					// report pages.
					if (!(comp is StiPage))
					{
						if (!this.IsForm() && comp is IStiReportControl)continue;

						StiToolboxAttribute[] attributes = comp.GetType().GetCustomAttributes(typeof(StiToolboxAttribute), true) as StiToolboxAttribute[];
						if ((attributes.Length > 0)&&(attributes[0].Enable))
						{
							Image image = Designer.GetImageType(comp.GetType(), typeof(StiComponent));
							ilToolbox.Images.Add(image);

							// Components marked PlaceOnToolbox also get their own button if they
							// suit the current page kind. The component and its image index go
							// into two parallel lists that are read together later.
							if (comp.PlaceOnToolbox)
							{
								if ((!this.IsForm() && !(comp is IStiReportControl)) || 
									(this.IsForm() && (comp is IStiReportControl)))
								{
									indexesExcept.Add(comp);
									oldIndexes.Add(i);
								}
							}

							// A category's button and menu are created with its first component.
							// Cross components, cross-tabs, their fields and tables use icon 1,
							// bands use 0, and everything else uses 2. For example, a table
							// category gets icon 1.
							string category = comp.LocalizedCategory;
							StiToolButton catButton = categoriesButton[category] as StiToolButton;
							if (catButton == null)
							{
								image = Designer.GetImageType(comp.GetType(), typeof(StiComponent), true);
								ilCategory.Images.Add(image);

								int catImageIndex = 2;
								if (comp.IsCross || (comp is IStiCrossTab) || (comp is IStiCrossTabField) || (comp is StiTable))
									catImageIndex = 1;
								else if(comp is StiBand)
									catImageIndex = 0;

								// Form pages get no category buttons or menus.
								if (!this.IsForm())
								{
									Add(ref catButton, ilCategory, catImageIndex, category, new EventHandler(OnCategory_Click));
									catButton.Style = ToolBarButtonStyle.ToggleButton;
									buttons.Add(catButton);

									categoriesButton[category] = catButton;						
									categories[category] = new ContextMenu();
									buttonsContextMenu[catButton] = categories[category];
								}
							}

							if (!this.IsForm())
							{
								ContextMenu cm = categories[category] as ContextMenu;
								MenuItem item = new MenuItem(comp.ServiceName, new EventHandler(tbToolbox_Click));
								menuItemsComponent[item] = comp;
								menuProvider.SetImageList(item, ilToolbox);
								menuProvider.SetImageIndex(item, i);
								menuProvider.SetDraw(item, true);
								cm.MenuItems.Add(item);
							}

							
							// i grows for every enabled component, whether or not it has its own
							// button, so it stays equal to that component's index in ilToolbox.
							i++;
						}
					}
				}

				// Appended last, so the setup button can use index Count - 1.
				ilToolbox.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Tools.ToolBox.bmp"));

				if (!this.IsForm())
				{
					AddToolButtonSeparator();
				}

				// p walks oldIndexes in step with indexesExcept, pairing each component with its
				// saved image index.
				int p = 0;
				
				foreach (StiComponent comp in indexesExcept)
				{
					StiToolButton tb = null;
					Add(ref tb, ilToolbox, (int)oldIndexes[p], comp.ServiceName, new EventHandler(tbToolbox_Click));
					tb.Tag = comp;
					tb.Style = ToolBarButtonStyle.PushButton;
					tb.StartDragDrop +=new EventHandler(OnStartDragDrop);
					tb.AllowDrop = true;
					p++;
				}

				if (!this.IsForm())
				{
					AddToolButtonSeparator();
					Add(ref tbSetup, ilToolbox, ilToolbox.Images.Count - 1, StiLocalization.Get("FormDesigner", "SetupToolbox"), new EventHandler(tbSetup_Click));
				}

				#region Tools By order
				// The toolbar's controls are copied to an array and moved into the designer panel,
				// docked to the top as 22-pixel buttons or 4-pixel separators.
				Control[] contrs = new Control[this.ToolBar.Controls.Count];
				this.ToolBar.Controls.CopyTo(contrs, 0);

				Designer.pnToolbox.SuspendLayout();
				Designer.pnToolbox.Controls.Clear();
                
				foreach (Control cont in contrs)
				{
					StiToolButton control = (StiToolButton)cont;
					control.Dock = DockStyle.Top;
					control.Height = 22;
					if (control.Style == ToolBarButtonStyle.Separator)
						control.Height = 4;
				}

				Designer.pnToolbox.Controls.AddRange(contrs);
				// The select tool is active by default after every rebuild.
				Designer.SelectTool.Activate();
				Designer.pnToolbox.ResumeLayout();
				#endregion
			}

			CreateToolButtons();

            this.Designer.pnToolbox.Enabled = this.Report != null;

            this.ToolBar.ResumeLayout();
		}

		/// <summary>
		/// Custom localization this service.
		/// </summary>
		public override void Localize()
		{
			base.Localize();
			// Always rebuilds, so all button texts and hints use the new language.
			BuildingToolbox();
		}

		/// <summary>
		/// Initializes the service.
		/// </summary>
		/// <param name="designer">Report form designer.</param>
		public override void Init(StiDesigner designer)
		{
			// Only subscribes here; building itself happens when the designer raises
			// BuidingToolbox.
			base.Init (designer);
			Designer.ResetingToolbox+= new EventHandler(OnResetingToolbox);
			Designer.BuidingToolbox += new EventHandler(OnBuildingToolbox);		
            Designer.RefreshDesigner += new EventHandler(Refresh);
		}

		/// <summary>
		/// Disposes the toolbox.
		/// </summary>
		public override void Dispose()
		{			
			// Clears and drops the lookup tables, disposes the image lists, setup button, menu
			// provider and every tracked button. The button list is emptied but kept, so the next
			// build can fill it again.
			base.Dispose ();
			if(categories != null)categories.Clear();
			if(categoriesButton != null)categoriesButton.Clear();
			if(menuItemsComponent != null)menuItemsComponent.Clear();
			if(buttonsContextMenu != null)buttonsContextMenu.Clear();

            categories = null;
            categoriesButton = null;
            menuItemsComponent = null;
            buttonsContextMenu = null;

            DisposeComponent(ilTools);
            ilTools = null;

            DisposeComponent(ilCategory);
            ilCategory = null;

            DisposeComponent(ilToolbox);
            ilToolbox = null;

            DisposeComponent(tbSetup);
            tbSetup = null;

            DisposeComponent(menuProvider);
            menuProvider = null;

            foreach (Control button in buttons)
            {
                DisposeComponent(button);
            }
			buttons.Clear();
		}
		#endregion
	}
}
