/*
 * Gives StiTabulator its design-time behaviour. An "Add Page" verb creates a StiTabulatorPage
 * through the designer host, adds it to the tab control and docks it to fill. Left clicks on a tab
 * header select that page in both the control and the designer selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using Designer = System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections;

namespace Stimulsoft.Controls
{
	internal class StiTabulatorDesigner : ParentControlDesigner
	{
		#region Fields
		private DesignerVerb addControl;
		private StiTabulator tabControl;
		#endregion

		#region Methods
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			// The designed component must be a StiTabulator; any other type makes this cast throw.
			this.tabControl = (StiTabulator)this.Control;
		}
		
		private void OnAddControl(object sender, EventArgs e)
		{
			IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
			// The transaction groups the page creation and the add into one step that can be
			// undone, and it is completed by the Commit call below.
			DesignerTransaction t = host.CreateTransaction("Add Page");		
			
			// The page is created through the host so that the designer sites and tracks it.
			StiTabulatorPage page = (StiTabulatorPage)host.CreateComponent(typeof (StiTabulatorPage));
			this.tabControl.Controls.Add(page);

			page.Dock = DockStyle.Fill;
			this.tabControl.Invalidate();

			t.Commit();
		}
		#endregion
		
		#region Properties
		public override DesignerVerbCollection Verbs
		{
			get 
			{
				return new DesignerVerbCollection (new DesignerVerb[] {addControl});
			}
		}
		#endregion
		
		protected override void WndProc(ref Message msg)
		{
			if (msg.Msg == 0x201) //WM_LBUTTONDOWN
			{
				//Check if we are on tabs
				Point p = tabControl.PointToClient(Cursor.Position);
				
				StiTabulatorPage page = tabControl.GetTabPageAtPoint(p);
				
				if (page != null)
				{
                    tabControl.SelectedTab = page;				
					
					ArrayList arrayList = new ArrayList();
					arrayList.Add(page);
					ISelectionService selectionService = (ISelectionService)this.GetService (typeof(ISelectionService));
					// The clicked page becomes the selected component, so the property grid shows
					// that page.
					selectionService.SetSelectedComponents(arrayList);
				}
			}						
			base.WndProc (ref msg);
		}
		
		protected override bool GetHitTest(Point point)
		{
			StiTabulatorPage page = tabControl.GetTabPageAtPoint(tabControl.PointToClient(point));
			// Returning true passes mouse input at that point to the control, so clicks on tabs
			// work at design time.
			return (page != null);
		}
		
		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
		}	
		
		public StiTabulatorDesigner()
		{
			// The verb is created once here; Verbs wraps this same instance in a new collection on
			// each call.
			this.addControl = new DesignerVerb ("Add Page", new EventHandler (this.OnAddControl));
		}
	}
}
