/*
 * Shows the top-level nodes of a tree view as a flat, owner-painted list, with a close button
 * drawn on the row under the mouse. When there are no nodes it shows a drag-and-drop label.
 * GetNodeRect maps a node to its row from its index and the vertical scroll position. Painting,
 * the mouse-move hover check and IsCloseButtonClicked all use that same mapping, so drawing and
 * hit-testing agree. Scroll messages and hover changes trigger full repaints, horizontal scrolling
 * is disabled at window creation, and the border style is always None.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.CrossTab
{
    [ToolboxItem(false)]
    public class StiCrossTreeView : StiTreeView
    {
        public StiCrossTreeView()
        {
            // These styles let OnPaint and OnPaintBackground draw the whole control,
            // double-buffered and redrawn on resize.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.BorderStyle = BorderStyle.None;
            this.AllowDrop = true;
        }

        /// <summary>
        /// The node and close-button node under the mouse at the last move. OnMouseMove compares
        /// against them so it repaints only when either one changes.
        /// </summary>
        private TreeNode lastMouseOverNode = null;
        private TreeNode lastMouseOverCloseButtonNode = null;
        private const int WM_HSCROLL = 0x114;
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;
        private const int TVS_NOHSCROLL = 0x8000;

        #region Methods.Paint

        /// <summary>
        /// The row position is index × ItemHeight minus the scrolled rows × ItemHeight. For
        /// example, with ItemHeight 20, 3 rows scrolled and index 5, the row starts at Y = 100 − 60
        /// = 40. node.Index is the position within the parent, so the mapping matches the drawing
        /// only for nodes of this.Nodes.
        /// </summary>
        public Rectangle GetNodeRect(TreeNode node)
        {
            int scrollPos = this.ScrollPosition().Y * this.ItemHeight;
            var rect = new Rectangle(2, node.Index * this.ItemHeight - scrollPos, this.Width - 4, this.ItemHeight);
            if (IsVerticalScrollBarVisible)
            {
                rect.Width -= SystemInformation.VerticalScrollBarWidth;
                // With the vertical scrollbar shown, the row width excludes the bar and the last
                // row is shortened by 2.
                if (node.Index == this.Nodes.Count - 1)
                    rect.Height -= 2;
            }
            // The first row is moved down 2 px and shortened 2 px so it stays inside the 2 px
            // border inset.
            if (node.Index == 0)
            {
                rect.Y += 2;
                rect.Height -= 2;
            }
            return rect;
        }

        public Rectangle GetCloseButtonRect(Rectangle rect)
        {
            // The close button is a full-height strip of CloseButtonWidth at the right edge of the
            // row, 1 px in from it.
            return new Rectangle(rect.Right - StiListBoxPainter.CloseButtonWidth - 1, rect.Y, StiListBoxPainter.CloseButtonWidth, rect.Height);
        }

        public bool IsCloseButtonClicked(TreeNodeMouseClickEventArgs e)
        {
            // Only a left click counts. The hit test uses the current cursor position converted to
            // client coordinates, not the event's location.
            bool isLeftButton = (e.Button & MouseButtons.Left) != 0;
            if (!isLeftButton)
                return false;
            var rect = GetNodeRect(e.Node);
            var closeButtonRect = GetCloseButtonRect(rect);
            var point = this.PointToClient(Control.MousePosition);
            bool isButtonClicked = closeButtonRect.Contains(point);
            return isButtonClicked;
        }

        #endregion

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Sets the native style that removes the horizontal scrollbar.
                cp.Style |= TVS_NOHSCROLL;
                return cp;
            }
        }

        #region Properties

        private bool isDragOverFromDictionary = false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDragOverFromDictionary
        {
            get
            {
                return this.isDragOverFromDictionary;
            }
            set
            {
                // Repaints only on a real change. OnPaintBackground uses the flag to highlight the
                // drop area, but only when the list is empty.
                if (isDragOverFromDictionary != value)
                {
                    this.isDragOverFromDictionary = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                // Always reports None, and the setter ignores any value, so the borderless setting
                // from the constructor cannot be changed.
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
            base.WndProc(ref m);
            // The base call runs first so the scroll position is already updated. The full repaint
            // is needed because rows are placed from that position by custom code.
            if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL || m.Msg == WM_MOUSEWHEEL)
            {
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With no nodes, the label is drawn and the item loop below draws nothing.
            if (this.Nodes.Count == 0)
                StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Base.Localization.Loc.Get("Dashboard", "DragDropData"));
            OnPaintItems(e.Graphics);
        }

        private void OnPaintItems(Graphics g)
        {
            var gState = g.Save();
            try
            {
                // Clipping to the 2 px inset keeps rows scrolled partly out of view from drawing
                // over the border.
                g.SetClip(new Rectangle(2, 2, this.Width - 4, this.Height - 4));

                int scrollPos = this.ScrollPosition().Y * this.ItemHeight;
                // This running rectangle is passed in the event args, but OnDrawNode recomputes
                // the row with GetNodeRect.
                var rect = new Rectangle(2, -scrollPos, this.Width - 4, this.ItemHeight);
                if (IsVerticalScrollBarVisible)
                    rect.Width -= SystemInformation.VerticalScrollBarWidth;
                for (int index = 0; index < this.Nodes.Count; index++)
                {
                    OnDrawNode(new StiDrawTreeNodeEventArgs(g, this.Nodes[index], rect));
                    rect.Y += this.ItemHeight;
                }
            }
            finally
            {
                g.Restore(gState);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The default background is replaced by the painter's border. It is drawn in its
            // drag-over state only while empty and IsDragOverFromDictionary is set.
            StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Nodes.Count, this.Nodes.Count <= 0 && IsDragOverFromDictionary);
        }

        protected override void OnDrawNode(StiDrawTreeNodeEventArgs e)
        {
            var g = e.Graphics;

            var isSelected = e.Node.IsSelected;
            var isDisabled = false;
            var back = StiControlPaint.GetItemBackground(isSelected, isDisabled, this.Focused);

            var foreColor = StiControlPaint.GetItemForeground(isSelected, isDisabled, this.Focused);
            var rect = GetNodeRect(e.Node);

            StiButtonHelper.DrawButtonBackground(g, rect, back);

            // Single-line, vertically centred text that is cut with an ellipsis when it does not
            // fit the row.
            var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.Top | TextFormatFlags.VerticalCenter;
            var textIndent = StiScaleUI.I4;
            rect.X += textIndent;
            // X and Width change by the same amount, so rect.Right stays put. The close button
            // drawn from this rect therefore lines up with the one IsCloseButtonClicked tests.
            rect.Width -= textIndent;

            TextRenderer.DrawText(g, e.Node.Text, Font, rect, foreColor, flags);

            OnPaintCloseButton(e.Graphics, rect);
        }

        public void OnPaintCloseButton(Graphics g, Rectangle rect)
        {
            var mousePoint = this.PointToClient(Control.MousePosition);
            // Only the row containing the cursor gets a close button. Its hover test uses the
            // text-indented rect, so the leftmost indent of the row does not count.
            if (!rect.Contains(mousePoint))
                return;

            // The image is fetched and disposed on every paint of the hovered row.
            using (var closeImage = StiReportDesignImages.SystemParts.Remove(StiImageSize.Size16))
            {
                var closeButtonRect = GetCloseButtonRect(rect);
                // The image is centred in the full button area before that area is shrunk by 3
                // scaled px on each side for the background, so it stays centred over the smaller
                // highlight.
                var closeImageRect = new Rectangle(
                    closeButtonRect.X + (closeButtonRect.Width - closeImage.Width) / 2,
                    closeButtonRect.Y + (closeButtonRect.Height - closeImage.Height) / 2,
                    closeImage.Width,
                    closeImage.Height);

                bool isMouseOver = closeButtonRect.Contains(mousePoint);
                closeButtonRect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);
                var back = isMouseOver ? StiUX.ButtonBackgroundMouseOver : StiUX.ButtonBackground;
                StiButtonHelper.DrawButtonBackground(g, closeButtonRect, back);

                g.DrawImage(closeImage, closeImageRect);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Repainting after the mouse leaves removes the close button, since no row contains
            // the cursor any more.
            lastMouseOverNode = null;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TreeNode newHoveredCloseButton = null;
            
            var mousePoint = this.PointToClient(Control.MousePosition);
            var hoveredNode = this.GetNodeAt(mousePoint);
            if (hoveredNode != null)
            {
                var rect = GetNodeRect(hoveredNode);
                var closeButtonRect = GetCloseButtonRect(rect);
                if (closeButtonRect.Contains(mousePoint))
                {
                    newHoveredCloseButton = hoveredNode;
                }
            }
            
            // Repaints only when the hovered row or the hovered close button changes, not on every
            // mouse move.
            if (hoveredNode != lastMouseOverNode || newHoveredCloseButton != lastMouseOverCloseButtonNode)
            {
                this.Invalidate();
            }
            lastMouseOverNode = hoveredNode;
            lastMouseOverCloseButtonNode = newHoveredCloseButton;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the mouse ends any drag-over highlight.
            this.IsDragOverFromDictionary = false;
        }

    }
}
