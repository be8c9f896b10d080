/*
 * Hosts the diagram for one union sub-query tab: data source windows and link controls are its
 * child controls, and it draws the links between them. Painting and hit-testing walk the FROM
 * clause's datasource groups recursively. Mouse, double-click and Delete handling act on the link
 * under the cursor or the focused link. Tree nodes dropped on it are added as metadata objects at
 * the drop point. FindPos picks a free grid slot for a new data source window, and GroupLabel
 * draws a caption with a rule line beside it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    internal class DiagramPane : Panel
    {
        #region Fields
        private QueryBuilder fQueryBuilder;
        /// <summary>
        /// The diagram item shown as focused, either a DataSourceControl or a LinkControl, or null;
        /// set it only through SetFocusedControl.
        /// </summary>
        private Control fFocusedControl;
        private UnionSubQueryPanel fTab;
        #endregion // Fields

        #region Properties
        public QueryBuilder QueryBuilder
        {
            get 
            {
                return fQueryBuilder; 
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control FocusedControl
        {
            get 
            {
                return fFocusedControl; 
            }
            set
            {
                SetFocusedControl(value);
            } 
        }
        #endregion // Properties

        public DiagramPane(UnionSubQueryPanel tab )
        {
            fTab = tab;
            fQueryBuilder = fTab.QueryBuilder;

            SuspendLayout();
            SetStyle(
                ControlStyles.ContainerControl |
                ControlStyles.Selectable |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);
            Text = "Query Builder Diagram Pane";
            AllowDrop = true;
            AutoScroll = true;
            AutoScrollMargin = new Size(10, 10);
            AutoSize = false;
            ResumeLayout();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel (e);
        }

        /// <summary>
        /// Draws the links of this group and then those of nested groups, depth-first; links whose
        /// controls are not yet created are skipped.
        /// </summary>
        private void PaintLinksOfDatasourceGroup(Graphics g, DatasourceGroup dg)
        {
            foreach (Link link in dg.Links)
                if (link.ControlsCreated)
                    link.LinkControl.PaintLink(g);
            foreach (DataSourceBase dsb in dg.Items)
                if (dsb is DatasourceGroup)
                    PaintLinksOfDatasourceGroup(g, (DatasourceGroup)dsb);
        }

        /// <summary>
        /// Returns the first link under p. This group's own links are tested before any nested
        /// group is searched.
        /// </summary>
        private Link HitTestDatasourceLinks(Point p, DatasourceGroup dg)
        {
            Link r = null;

            foreach (Link link in dg.Links)
                if (link.LinkControl.HitTest(p))
                {
                    r = link;
                    break;
                }

            if (r == null)
                foreach (DataSourceBase dsb in dg.Items)
                    if (dsb is DatasourceGroup)
                    {
                        r = HitTestDatasourceLinks(p, (DatasourceGroup)dsb);
                        if (r != null)
                            break;
                    }
            return r;
        }

        /// <summary>
        /// Only the links are drawn here; the data source windows are child controls and paint
        /// themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            PaintLinksOfDatasourceGroup(e.Graphics, fTab.UnionSubQuery.FromClause);
        }

        /// <summary>
        /// Runs after RequestAlign calls from data source windows, realigning each visible link
        /// control to its current field rectangles before the base layout.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            foreach (Control c in Controls)
                if (c is LinkControl && c.Visible)
                    ((LinkControl)c).AlignLink();
            base.OnLayout(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)(e.Data.GetData(typeof(TreeNode)));
                // Only tree nodes with a Tag are accepted for copying.
                if (node.Tag != null)
                    e.Effect = DragDropEffects.Copy;
            }
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            TreeNode node = null;
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                node = (TreeNode)(e.Data.GetData(typeof(TreeNode)));
                QueryBuilder.fMetadataTree.AddMetadataObjectFromNodeAt(node,
                    this.PointToClient(new Point(e.X, e.Y)));
            }
            base.OnDragDrop(e);
        }

        /// <summary>
        /// The previously focused control is invalidated so that it repaints without its focus
        /// highlight; during disposal the field is only cleared.
        /// </summary>
        private void SetFocusedControl(Control Value)
        {
            if (Disposing)
            {
                fFocusedControl = null;
                return;
            }

            if (fFocusedControl != Value)
            {
                if (fFocusedControl != null)
                    fFocusedControl.Invalidate();
                Control prev = fFocusedControl;
                fFocusedControl = Value;
                if (prev != null)
                    prev.Invalidate();
            }
        }

        /// <summary>
        /// Chooses a position for c. Columns start at x 10 and step by the default object width
        /// plus 60, as long as c still fits inside width r. In each column, cy starts at 10 and
        /// moves below any data source window sitting exactly at (cx, cy). The column with the
        /// smallest free cy wins, and the earliest column wins a tie. If no column fits, both
        /// coordinates stay int.MaxValue.
        /// </summary>
        public Point FindPos(DataSourceControl c)
        {
            Point res = new Point();
            int I;
            int cx, cy, maxY, yGap;

            maxY = int.MaxValue;
            int minY = int.MaxValue;
            cx = 10;
            int baseWidth = 60 + QueryBuilder.DefaultDiagramObjectWidth;
            yGap = 20;

            // The width falls back from the client width, to the query builder's width, to 800,
            // and any width under 300 becomes 500.
            int r = ClientSize.Width;
            if (r == 0)
                r = QueryBuilder.ClientSize.Width;
            if (r == 0)
                r = 800;
            if (r < 300)
                r = 500;
            while (cx + c.Width < r)
            {
                cy = 10;
                bool flgBreak;
                do
                {
                    flgBreak = false;
                    for (I = 0; I < Controls.Count; I++)
                        if (Controls[I] != c)
                            if (Controls[I] is DataSourceControl)
                                if (Controls[I].Top == cy && Controls[I].Left == cx)
                                {
                                    // Example: a 100 px window at y 10 pushes cy to 130, and with
                                    // a snap height of 16 it becomes 130 - 2 = 128. The scan then
                                    // restarts because another window may sit at the new cy.
                                    cy = cy + Controls[I].Height + yGap;
                                    if (QueryBuilder.SnapDiagramObjects)
                                    {
                                        if (QueryBuilder.SnapSize.Height != 0)
                                            cy -= cy % QueryBuilder.SnapSize.Height;
                                    }
                                    flgBreak = true;
                                    break;
                                }
                }
                while (flgBreak);
                if (cy < minY)
                {
                    // maxY holds the X of the best column so far and becomes res.X.
                    maxY = cx;
                    minY = cy;
                }
                cx = cx + baseWidth;
            }

            res.X = maxY;
            res.Y = minY;

            return res;
        }

        public virtual bool GetVScrollVisible() { return VScroll; }
        public virtual bool GetHScrollVisible() { return HScroll; }


        #region Mouse handling
        /// <summary>
        /// A press on a link focuses it, and the base handler is not called. Elsewhere the focus is
        /// cleared and the press goes to base.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Link link = HitTestDatasourceLinks(e.Location, fTab.UnionSubQuery.FromClause);
            if (link != null)
            {
                this.Focus();
                FocusedControl = link.LinkControl;
                Invalidate();
            }
            else
            {
                FocusedControl = null;
                this.Focus();
                Invalidate();
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// A right release on a link shows that link's menu, and a right release elsewhere shows
        /// the sub-query's menu. A left release on a link does nothing, while a left release
        /// elsewhere goes to base.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Link link = HitTestDatasourceLinks(e.Location, fTab.UnionSubQuery.FromClause);
            if (link != null)
            {
                if (e.Button == MouseButtons.Right)
                    link.LinkControl.GetPopupMenu().Show(link.LinkControl, this.PointToClient(Control.MousePosition));
            }
            else
                if (e.Button == MouseButtons.Right)
                    fTab.UnionSubQuery.GetPopupMenuWA().Show(this, this.PointToClient(Control.MousePosition));
                else
                    base.OnMouseUp(e);
        }
        #endregion // Mouse handling

        /// <summary>
        /// A double-click edits the link's properties only when a link is focused.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (FocusedControl != null)
                if (FocusedControl is LinkControl)
                {
                    ((LinkControl)FocusedControl).Link.EditProps(FormStartPosition.CenterParent);
                    Invalidate();
                }
            base.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete disposes the focused link inside a query update; other keys, including Delete
            // with no focused link, go to base.
            if (e.KeyCode == Keys.Delete && FocusedControl != null && FocusedControl is LinkControl)
            {
                QueryBuilder.Query.BeginUpdate();
                try
                {
                    ((LinkControl)FocusedControl).Link.Dispose();
                }
                finally
                {
                    QueryBuilder.Query.EndUpdate();
                }
            }
            else
                base.OnKeyDown(e);
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            // Prevent autoscrolling when user clicks on a DataSource header
            // or if user enters to a field in a control diagrammed in the diagram pane

            return new Point();
        }

    }

    /// <summary>
    /// A label that draws its text followed by a horizontal rule.
    /// </summary>
    [ToolboxItem(false)]
    class GroupLabel : Label
    {
        public GroupLabel()
        {
            AutoSize = false;
            TextAlign = ContentAlignment.MiddleLeft;
            ForeColor = System.Drawing.Color.CornflowerBlue;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var size = TextRenderer.MeasureText(Text, Font);
            // The rule starts 5 px after the measured text and ends 2 px before the right edge,
            // one pixel below the vertical middle. With 50 px of text, no padding and a height of
            // 20, it runs from (55, 11) to (Right - 2, 11).
            var p1 = new Point(
                ClientRectangle.Left + Padding.Left + size.Width + 5, ClientRectangle.Height / 2 + 1);
            var p2 = new Point(
                ClientRectangle.Right - 2, ClientRectangle.Height / 2 + 1);
            e.Graphics.DrawLine(System.Drawing.SystemPens.ControlDark, p1, p2);
        }
    }
}
