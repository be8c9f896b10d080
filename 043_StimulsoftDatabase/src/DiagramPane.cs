/*
 * Hosts one union sub-query's diagram: a scrolling, double-buffered panel that contains data
 * source and link controls and paints the links of the sub-query's FromClause tree itself.
 * Painting and hit-testing both walk that tree recursively, so links inside nested groups are
 * drawn and clickable the same as top-level ones. Clicks, double-clicks and Delete go to the link
 * under the cursor or the focused link, and otherwise to the panel. Dropping a metadata tree node
 * adds that object at the drop point. FindPos chooses a free slot for a new data source control.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Data;
using System.ComponentModel;
using System;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    internal class DiagramPane : Panel
    {
        #region PublicProperties
        /// <summary>
        /// Both references are fixed at construction, and the query builder is taken from the tab.
        /// </summary>
        private QueryBuilder fQueryBuilder;
        private UnionSubQueryPanel fTab;

        public QueryBuilder QueryBuilder
        {
            get { return fQueryBuilder; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control FocusedControl
        {
            get { return fFocusedControl; }
            set { SetFocusedControl(value); }
        }
        #endregion
        /// <summary>
        /// Currently highlighted element, either a child control or a LinkControl; it is assigned
        /// only in SetFocusedControl.
        /// </summary>
        private Control fFocusedControl;

        #region Methods
        public DiagramPane(UnionSubQueryPanel tab)
        {
            fTab = tab;
            fQueryBuilder = fTab.QueryBuilder;
            SuspendLayout();
            // With AllPaintingInWmPaint and OptimizedDoubleBuffer, the links painted in OnPaint
            // are drawn off-screen first, which avoids flicker from the many Invalidate calls made
            // by child lists.
            SetStyle(
				ControlStyles.ContainerControl |
				ControlStyles.Selectable |
                ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);
            Text = "Query Builder Diagram Pane";
            // AllowDrop accepts tree-node drops, and AutoScroll with a 10-pixel margin extends the
            // scroll area around controls placed beyond the visible area.
            AllowDrop = true;
            AutoScroll = true;
            AutoScrollMargin = new Size(10, 10);
            AutoSize = false;
            ResumeLayout();
        }
        #endregion

        #region Events

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Paints this group's links, then recurses into every nested group so links at any depth
        /// are drawn; links whose controls are not yet created are skipped.
        /// </summary>
        private void PaintLinksOfDatasourceGroup(Graphics g, DatasourceGroup dg)
        {
            foreach (Link l in dg.Links)
            {
                if (l.ControlsCreated)
                    l.LinkControl.PaintLink(g);
            }
            foreach (DataSourceBase ds in dg.Items)
            {
                if (ds is DatasourceGroup)
                    PaintLinksOfDatasourceGroup(g, (DatasourceGroup)ds);
            }
        }
        /// <summary>
        /// Returns the first link whose control reports a hit at p, checking this group's own links
        /// before nested groups depth-first, or null when nothing is hit.
        /// </summary>
        private Link HitTestDatasourceLinks(Point p, DatasourceGroup dg)
        {
            Link l = null;
            foreach (Link l1 in dg.Links)
            {
                if (l1.LinkControl.HitTest(p))
                {
                    l = l1;
                    break;
                }
            }
            if (l == null)
            {
                foreach (DataSourceBase ds in dg.Items)
                {
                    if (ds is DatasourceGroup)
                    {
                        l = HitTestDatasourceLinks(p, (DatasourceGroup)ds);
                        if (l != null)
                            break;
                    }
                }
            }
            return l;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only links are painted here; child controls paint themselves.
            PaintLinksOfDatasourceGroup(e.Graphics, fTab.UnionSubQuery.FromClause);
        }
        protected override void OnLayout(LayoutEventArgs e)
        {
            // Each visible link control is realigned before layout runs, so links follow moved or
            // resized data source controls.
            foreach (Control c in Controls)
            {
                if (((c is LinkControl)) && (c.Visible))
                    ((LinkControl)c).AlignLink();
            }
            base.OnLayout(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Copy is offered only for tree nodes with a Tag; every other drag is refused.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(TreeNode)))
                if (((TreeNode)e.Data.GetData(typeof(TreeNode))).Tag != null)
                    e.Effect = DragDropEffects.Copy;
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            TreeNode node = null;
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                QueryBuilder.fMetadataTree.AddMetadataObjectFromNodeAt(node, PointToClient(new Point(e.X, e.Y)));
            }
            base.OnDragDrop(e);
        }

        private void SetFocusedControl(Control Value)
        {
            // While disposing, the reference is dropped without invalidating anything.
            if (Disposing)
            {
                fFocusedControl = null;
                return;
            }
            if (fFocusedControl != Value)
            {
                // The previously focused control is repainted; setting the same control again does
                // nothing.
                if (fFocusedControl != null)
                    fFocusedControl.Invalidate();
                Control OldFocusedControl = fFocusedControl;
                fFocusedControl = Value;
                if (OldFocusedControl != null)
                    OldFocusedControl.Invalidate();
            }
        }

        /// <summary>
        /// Scans columns left to right from x=10 and, in each column, walks y down past any data
        /// source control at exactly (x, y). It returns the column whose first free y is smallest,
        /// taking the leftmost on ties; if no column fits, both coordinates stay int.MaxValue.
        /// </summary>
        public Point FindPos(DataSourceControl c)
        {
            Point pos = new Point();
            int cnt;
            int x, y;
            int xDef = int.MaxValue, yDef = int.MaxValue;

            x = 10;

            int maxWidth = ClientSize.Width;

            int stepX = 10 + 50 + QueryBuilder.DefaultDiagramObjectWidth;
            int spaceY = 20;
            // Width falls back to the query builder's width, then to 800, and any width under 300
            // becomes 500.
            if (maxWidth == 0)
                maxWidth = QueryBuilder.ClientSize.Width;
            if (maxWidth == 0)
                maxWidth = 800;
            if (maxWidth < 300)
                maxWidth = 500;
            // For example, with a default width of 150 stepX is 210, so a 150-wide control in a
            // 500-wide pane tries x=10 and x=220, while x=430 fails because 430+150 exceeds 500.
            while (x + c.Width < maxWidth)
            {
                y = 10;
                bool bad;
                do
                {
                    bad = false;
                    for (cnt = 0; cnt < Controls.Count; cnt++)
                    {
                        if ((Controls[cnt] != c) && (Controls[cnt] is DataSourceControl))
                        {
                            // A slot counts as occupied only when a control's top-left corner
                            // equals (x, y) exactly.
                            if ((Controls[cnt].Top == y) && (Controls[cnt].Left == x))
                            {
                                y += Controls[cnt].Height + spaceY;
                                if (QueryBuilder.SnapDiagramObjects)
                                {
                                    if (QueryBuilder.SnapSize.Height != 0)
                                        y = y - y % QueryBuilder.SnapSize.Height;
                                }
                                bad = true;
                                break;
                            }
                        }
                    }
                } while (bad);
                if (y < yDef)
                {
                    xDef = x;
                    yDef = y;
                }
                x += stepX;
            }
            pos.X = xDef; pos.Y = yDef;
            return pos;
        }

        public virtual bool GetVScrollVisible()
        {
            return VScroll;
        }

        public virtual bool GetHScrollVisible()
        {
            return HScroll;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Link l = HitTestDatasourceLinks(e.Location, fTab.UnionSubQuery.FromClause);

            // A hit link takes focus and is highlighted, and the base handler is skipped.
            if (l != null)
            {
                Focus();
                FocusedControl = l.LinkControl;
                Invalidate();
            }
            else
            {
                FocusedControl = null;
                Focus();
                Invalidate();
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Link l = HitTestDatasourceLinks(e.Location, fTab.UnionSubQuery.FromClause);
            if (l != null)
            {
                if (e.Button == MouseButtons.Right)
                    l.LinkControl.GetPopupMenu().Show(l.LinkControl, PointToClient(MousePosition));
            }
            else
            {
                // Right release on empty space shows the sub-query's menu; on a link it shows the
                // link's own menu instead.
                if (e.Button == MouseButtons.Right)
                    fTab.UnionSubQuery.GetPopupMenuWA().Show(this, PointToClient(MousePosition));
                else
                    base.OnMouseUp(e);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Double-click opens the focused link's property dialog centred on the parent, then
            // repaints.
            if ((FocusedControl != null) && (FocusedControl is LinkControl))
            {
                ((LinkControl)FocusedControl).Link.EditProps(FormStartPosition.CenterParent);
                Invalidate();
            }

            base.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) && (FocusedControl != null))
                if (FocusedControl is LinkControl)
                {
                    // Disposing the link is wrapped in the query's BeginUpdate and EndUpdate, with
                    // EndUpdate in finally; the key is then kept from base handling.
                    QueryBuilder.Query.BeginUpdate();
                    try
                    {
                        ((LinkControl)FocusedControl).Link.Dispose();
                    }
                    finally
                    {
                        QueryBuilder.Query.EndUpdate();
                    }
                    return;
                }
            base.OnKeyDown(e);
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            // Whenever a child asks to be scrolled into view, the panel answers with the origin
            // (0,0).
            return new Point(0, 0);
        }
        #endregion
    }
}
