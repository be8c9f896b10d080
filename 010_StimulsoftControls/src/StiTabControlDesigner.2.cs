/*
 * Design-time support for StiTabControl. It offers an "Add Page" verb that adds a docked
 * StiTabPage as one undoable step. Clicks on tab titles select that page in the control and in the
 * designer's selection. Initialize must run first, because the other members read the cached
 * tabControl field. The designer grid is switched off.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Controls
{
    #region StiTabControlDesigner

    internal class StiTabControlDesigner : ParentControlDesigner
    {
        private DesignerVerb addControl;
        private StiTabControl tabControl;
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            this.tabControl = ((StiTabControl)(this.Control));
        }

    	private void OnAddControl(object sender, System.EventArgs e)
    	{
            var host = ((IDesignerHost)(GetService(typeof(IDesignerHost))));
            // Creating the page through the host gives it a site and a designer name. The
            // transaction groups creation and insertion into a single undo step.
            DesignerTransaction tm = host.CreateTransaction("Add Page");
            StiTabPage page = ((StiTabPage)(host.CreateComponent(typeof(StiTabPage))));
            this.tabControl.Controls.Add(page);
            page.Dock = DockStyle.Fill;
            this.tabControl.Invalidate();
            tm.Commit();
    	}

        protected override bool GetHitTest(System.Drawing.Point point)
        {
            System.Drawing.Point pt = this.tabControl.PointToClient(point);
            // Returning true passes mouse input over a tab title to the control itself. Clicks
            // elsewhere stay with the designer.
            return this.tabControl.GetTabPageAtPoint(pt) != null;
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on every read. It holds only the verb created in the
                // constructor.
                DesignerVerbCollection col = new DesignerVerbCollection(new DesignerVerb[] {
                    this.addControl});
                return col;
            }
        }

        protected override bool DrawGrid
        {
            get
            {
                return false;
            }
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == 513)
            {
                // Left mouse button down
                System.Drawing.Point p = tabControl.PointToClient(Cursor.Position);
                var thisPage = tabControl.GetTabPageAtPoint(p);            
                if (thisPage != null)
                {
                    // The selection service is also updated, so the designer selects the clicked
                    // page. The message still reaches the base handler afterwards.
                    tabControl.SelectedTab = (StiTabPage)thisPage;
                    var comp = new ArrayList { thisPage };
                    var selSrv = (ISelectionService)this.GetService(typeof(ISelectionService));
                    selSrv.SetSelectedComponents(comp);
                }    
            }
            base.WndProc(ref msg);
        }

        public StiTabControlDesigner()
        {
            this.addControl = new DesignerVerb("Add Page", new EventHandler(this.OnAddControl));
        }
    }
    #endregion
}
