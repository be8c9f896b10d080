/*
 * Design-time support for StiTabControl. It offers an "Add Page" verb that creates a docked
 * StiTabPage inside a designer transaction. It also turns clicks on tab titles into selecting that
 * page both in the control and in the designer's selection. Initialize must run before GetHitTest
 * or WndProc, because it stores the tabControl they both use.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Controls
{
    #region StiTabControlDesigner
    internal class StiTabControlDesigner : ParentControlDesigner
    {
        private const int WM_LBUTTONDOWN = 0x0201;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            tabControl = (StiTabControl)Control;
        }

        private void OnAddControl(object sender, EventArgs e)
        {
            var host = (IDesignerHost)GetService(typeof(IDesignerHost));
            // The transaction groups creating, adding and docking the page into one designer
            // change.
            var transaction = host.CreateTransaction("Add Page");

            var tpage = (StiTabPage)host.CreateComponent(typeof(StiTabPage));
            tabControl.Controls.Add(tpage);
            tpage.Dock = DockStyle.Fill;
            tabControl.Invalidate();

            transaction.Commit();
        }

        #region Methods.override
        /// <summary>
        /// A true result passes mouse input over a tab title to the control rather than the design
        /// surface. The point arrives in screen coordinates, which is why it is converted to client
        /// coordinates first.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            return tabControl.GetTabPageAtPoint(tabControl.PointToClient(point)) != null;
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_LBUTTONDOWN)
            {
                // The cursor's screen position is used and converted to client coordinates, rather
                // than reading the coordinates carried by the message.
                Point mousePoint = Cursor.Position;
                mousePoint = tabControl.PointToClient(mousePoint);
                StiTabPage page = tabControl.GetTabPageAtPoint(mousePoint);
                if (page != null)
                {
                    tabControl.SelectedTab = page;
                    ArrayList comp = new ArrayList { page };
                    ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
                    selectionService.SetSelectedComponents(comp);
                }
            }
            // The base handler runs for every message, including clicks already handled above, so
            // default designer behaviour is kept.
            base.WndProc(ref msg);
        }
        #endregion

        #region Properties.override
        /// <summary>
        /// A new collection is built on each access, but it always holds the same single verb
        /// instance.
        /// </summary>
        public override DesignerVerbCollection Verbs =>
                      new DesignerVerbCollection(new DesignerVerb[] { addControl });

        protected override bool DrawGrid => false;
        #endregion

        public StiTabControlDesigner()
        {
            addControl = new DesignerVerb("Add Page", OnAddControl);
        }

        private DesignerVerb addControl;
        private StiTabControl tabControl;
    }
    #endregion
}
