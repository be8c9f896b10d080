/*
 * Owner-drawn tree view that paints its top-level nodes as flat full-width rows and shows a close
 * button on whichever row the cursor is over. GetNodeRect and GetCloseButtonRect supply the
 * geometry for both painting and hit-testing, so drawn buttons and clickable areas always agree.
 * Mouse movement and scroll messages trigger repaints because the hover button and the row
 * positions depend on the live cursor and scroll offset. IsDragOverFromDictionary is a
 * repaint-on-change flag that OnMouseUp clears.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Design.Images;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Stimulsoft.Report.Chart.Design
{
    [ToolboxItem(false)]
    public class StiChartTreeView : StiTreeView
    {
		#region Fields
        /// <summary>
        /// Node under the cursor at the last mouse move; OnMouseMove compares against it so it
        /// repaints only when the hovered row changes.
        /// </summary>
        private TreeNode lastMouseOverNode;
        /// <summary>
        /// Node whose close button was under the cursor at the last mouse move, or null; a change
        /// here also triggers a repaint.
        /// </summary>
        private TreeNode lastMouseOverCloseButtonNode;

        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;
        /// <summary>
        /// Tree view window style that removes the horizontal scrollbar; CreateParams adds it so
        /// the row widths here only have to allow for a vertical bar.
        /// </summary>
        private const int TVS_NOHSCROLL = 0x8000;
		#endregion

		#region Methods
		/// <summary>
		/// Row bounds in client coordinates, with the scroll offset treated as a row count.
		/// Example: ItemHeight 20, scroll 3, Index 5 gives Y = 100 - 60 = 40, width Width - 4, less
		/// the scrollbar width when that bar shows.
		/// </summary>
		public Rectangle GetNodeRect(TreeNode node)
        {
            var scrolledY = (this.ScrollPosition().Y * this.ItemHeight);

            var rect = new Rectangle(2, (node.Index * this.ItemHeight) - scrolledY, this.Width - 4, this.ItemHeight);
            if (this.IsVerticalScrollBarVisible)
            {
                rect.Width -= SystemInformation.VerticalScrollBarWidth;
                // With a vertical bar, the last row loses 2 pixels so it stays inside the 2-pixel
                // bottom margin that OnPaintItems clips to.
                if (node.Index == this.Nodes.Count - 1)
                {
                    rect.Height -= 2;
                }
            }
            // The first row moves down 2 pixels and shrinks by 2 so it clears the top margin of
            // the clip.
            if (node.Index == 0)
            {
                rect.Y += 2;
                rect.Height -= 2;
            }
            return rect;
        }

        /// <summary>
        /// The button fills the row's full height and sits 1 pixel in from its right edge.
        /// </summary>
        public Rectangle GetCloseButtonRect(Rectangle rect)
        {
            return new Rectangle(rect.Right - StiListBoxPainter.CloseButtonWidth - 1, rect.Y, StiListBoxPainter.CloseButtonWidth, rect.Height);
        }

        /// <summary>
        /// True only for a left-button click whose cursor lies inside the close button of the
        /// clicked node's row.
        /// </summary>
        public bool IsCloseButtonClicked(TreeNodeMouseClickEventArgs e)
        {
            if (!e.Button.HasFlag(MouseButtons.Left))
                return false;

            var rect = this.GetNodeRect(e.Node);
            var closeButtonRect = this.GetCloseButtonRect(rect);
            // Hit-tests the current cursor position rather than the click location in e.
            var mousePoint = this.PointToClient(Cursor.Position);
            return closeButtonRect.Contains(mousePoint);
        }
        #endregion

        #region Events
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.Style |= TVS_NOHSCROLL;
                return cp;
            }
        }
        #endregion

        #region Properties
        private bool isDragOverFromDictionary = false;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDragOverFromDictionary
        {
            get
            {
                return isDragOverFromDictionary;
            }
            set
            {
                // Invalidates only on a real change, so setting the same value repeatedly causes
                // no extra repaint.
                if (isDragOverFromDictionary != value)
                {
                    isDragOverFromDictionary = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return BorderStyle.None;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsVerticalScrollBarVisible => StiListBoxPainter.IsVerticalScrollbarVisible(this);
        #endregion

        protected override void WndProc(ref Message m)
        {
            // Rows are painted by this control, so after the default scroll or wheel handling the
            // whole surface is repainted at the new offset.
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL || m.Msg == WM_MOUSEWHEEL)
            {
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Background comes from OnPaintBackground; this pass draws only the rows.
            this.OnPaintItems(e.Graphics);
        }

        private void OnPaintItems(Graphics g)
        {
            var state = g.Save();
            try
            {
                // Keeps drawing inside a 2-pixel margin on every side.
                g.SetClip(new Rectangle(2, 2, Width - 4, Height - 4));
                var scrolledY = (this.ScrollPosition().Y * this.ItemHeight);
                var rect = new Rectangle(2, -scrolledY, this.Width - 4, this.ItemHeight);
                if (this.IsVerticalScrollBarVisible)
                {
                    rect.Width -= SystemInformation.VerticalScrollBarWidth;
                }
                // Walks only the top-level Nodes collection, one row per node.
                for (var index = 0; index < Nodes.Count; index++)
                {
                    this.OnDrawNode(new StiDrawTreeNodeEventArgs(g, Nodes[index], rect));
                    rect.Y += this.ItemHeight;
                }
            }
            finally
            {
                g.Restore(state);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(StiUX.InputBackground);
        }

        protected override void OnDrawNode(StiDrawTreeNodeEventArgs e)
        {
            var g = e.Graphics;
            var isFocused = e.Node.IsSelected;
            var isHot = false;
            // isHot is fixed at false, so the row background depends only on selection and on
            // whether the control has focus.
            var color = StiControlPaint.GetItemBackground(isFocused, isHot, this.Focused, false, false, StiUX.InputBackground);
            var foreColor = StiControlPaint.GetItemForeground(isFocused, isHot, this.Focused, null);
            var rect = this.GetNodeRect(e.Node);
            StiButtonHelper.DrawButtonBackground(g, rect, color);

            var textFormatFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

            var pad = StiScaleUI.I4;
            // Moving X right and shrinking Width by the same pad leaves the right edge where it
            // was, so the close button drawn from this rect matches the one hit-tested from
            // GetNodeRect.
            rect.X += pad;
            rect.Width -= pad;
            TextRenderer.DrawText(g, e.Node.Text, this.Font, rect, foreColor, textFormatFlags);

            // Drawn after the text so the button paints over any text under it.
            this.OnPaintCloseButton(e.Graphics, rect);
        }

        public void OnPaintCloseButton(Graphics g, Rectangle rect)
        {
            var mousePoint = this.PointToClient(Cursor.Position);
            // Nothing is drawn unless the cursor is inside this row, so at most one row shows a
            // button.
            if (!rect.Contains(mousePoint))
                return;

            using (var closeIcon = StiReportDesignImages.SystemParts.Remove(StiImageSize.Size16x16, false))
            {
                var closeButtonRect = this.GetCloseButtonRect(rect);
                var iconRect = new Rectangle(closeButtonRect.X + (closeButtonRect.Width - closeIcon.Width) / 2,
                    closeButtonRect.Y + (closeButtonRect.Height - closeIcon.Height) / 2,
                    closeIcon.Width,
                    closeIcon.Height);

                var hot = closeButtonRect.Contains(mousePoint);
                // The background is inset 3 scaled pixels per side; the icon stays centred in the
                // full button area.
                closeButtonRect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);
                var backgroungColor = hot ? StiUX.ButtonBackgroundMouseOver : StiUX.ButtonBackground;
                StiButtonHelper.DrawButtonBackground(g, closeButtonRect, backgroungColor);

                g.DrawImage(closeIcon, iconRect);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the hover state and repainting removes the close button once the cursor
            // leaves the control.
            this.lastMouseOverNode = null;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            TreeNode mouseOverCloseButtonNode = null;

            var mousePoint = this.PointToClient(Cursor.Position);
            var mouseOverNode = this.GetNodeAt(mousePoint);
            if (mouseOverNode != null)
            {
                var rect = this.GetNodeRect(mouseOverNode);
                var closeButtonRect = this.GetCloseButtonRect(rect);
                if (closeButtonRect.Contains(mousePoint))
                {
                    mouseOverCloseButtonNode = mouseOverNode;
                }
            }

            if (mouseOverNode != this.lastMouseOverNode || mouseOverCloseButtonNode != this.lastMouseOverCloseButtonNode)
            {
                this.Invalidate();
            }

            this.lastMouseOverNode = mouseOverNode;
            this.lastMouseOverCloseButtonNode = mouseOverCloseButtonNode;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any mouse release ends the dictionary drag-over state, which repaints through the
            // property setter.
            this.IsDragOverFromDictionary = false;
        }

        public StiChartTreeView()
        {
            // UserPaint sends all drawing through OnPaint; double buffering with
            // AllPaintingInWmPaint avoids flicker from the frequent hover and scroll
            // invalidations.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.BorderStyle = BorderStyle.None;

            // Accepts drops, which the IsDragOverFromDictionary state goes with.
            this.AllowDrop = true;
        }
    }
}
