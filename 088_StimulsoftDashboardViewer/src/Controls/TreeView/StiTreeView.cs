/*
 * An owner-drawn tree view. For each row it draws the background, expand arrow, check glyph and
 * text, using colors chosen by the selected and hot states. Check changes made by mouse or
 * keyboard go to StiTreeNode.Toggle, which spreads the three-way state. A left press is hit-tested
 * against the drawn check and arrow so they work where they are painted. When the native handle is
 * created, the tree view's extended style message asks for native double buffering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Helpers;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Stimulsoft.Dashboard.Viewer.Controls.TreeView
{
    [ToolboxItem(false)]
    public class StiTreeView : System.Windows.Forms.TreeView
    {
        #region Consts

        /// <summary>
        /// These are the Win32 tree-view message that sets extended styles (TV_FIRST + 44) and the
        /// flag for double buffering.
        /// </summary>
        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;

        #endregion

        #region Fields

        private StiControlColorCollection colors;

        #endregion

        #region Properties

        /// <summary>
        /// The setter links the collection back to this tree view and repaints; the value must not
        /// be null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => colors;
            set
            {
                if (value != colors)
                {
                    colors = value;
                    colors.Control = this;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Methods.Paint

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            var g = e.Graphics;
            // The row rectangle spans the full control width from x = 0, not e.Bounds, so the fill
            // covers the whole row. The arrow, check and text are then placed from e.Bounds.
            var rect = new Rectangle(0, e.Bounds.Y, Width, e.Bounds.Height);

            var selected = (e.State & TreeNodeStates.Selected) != 0;
            var hot = (e.State & TreeNodeStates.Hot) != 0;

            var foreColor = Colors.GetForeColor(selected, hot);
            var backColor = Colors.GetBackColor(selected, hot);
            var glyphColor = Colors.GetGlyphColor(selected, hot);

            StiDrawing.FillRectangle(g, backColor, rect);
            DrawExpandedState(g, e.Node, e.Bounds, glyphColor);
            // The backing square goes before the check glyph, so the glyph is drawn on top of it.
            DrawBackgroundCheck(g, backColor, glyphColor, e.Bounds);
            DrawCheck(g, e.Node, e.Bounds, glyphColor);
            DrawText(g, e.Node, e.Bounds, foreColor);

            // draw separator for special node "All"
            if (e.Node.Index == 0 && e.Node.Text == StiLocHelper.LocAll)
                StiDrawing.DrawLine(g, Colors.SeparatorColor, rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
        }

        private void DrawBackgroundCheck(Graphics g, Color backColor, Color glyphColor, Rectangle rectangle)
        {
            // Only a back color that is partly transparent gets a solid square behind the check.
            // It darkens the glyph color by 100 when that color is too light and otherwise
            // lightens it by 50, so the glyph stands out against it.
            if (backColor.A < 255)
            {
                var checkRect = GetCheckedRect(rectangle);
                var checkSize = StiCheckPainter.GetCheckSize();
                var rect = new RectangleD(checkRect.X + (checkRect.Width - checkSize) / 2, checkRect.Y + (checkRect.Height - checkSize) / 2, checkSize, checkSize).ToRectangle();
                var color = StiColorUtils.IsItTooLight(glyphColor)
                    ? StiColorUtils.Dark(glyphColor, 100)
                    : StiColorUtils.Light(glyphColor, 50);
                StiDrawing.FillRectangle(g, color, rect);
            }
        }

        #endregion

        #region Methods.Events

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            // Only user actions toggle the node. The Checked assignments made while states spread
            // raise AfterCheck with another action, so they do not call Toggle again.
            switch (e.Action)
            {
                case TreeViewAction.ByMouse:
                case TreeViewAction.ByKeyboard:
                    (e.Node as StiTreeNode)?.Toggle();
                    break;
            }
        }

        /// <summary>
        /// The node is selected on press, and presses outside any node are ignored. The base
        /// OnMouseDown raises MouseDown, on which Mono's tree view hit-tests its own narrower check and
        /// plus/minus areas, so a left press on the drawn check or arrow is handled here instead.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var node = GetNodeAt(e.Location);
            if (node == null)
                return;

            SelectedNode = node;
            // Mono passes OnDrawNode the node's bounds moved 3 right and 1 down.
            var bounds = node.Bounds;
            bounds.Offset(3, 1);
            // The same rectangle as the drawn check, worked out from the shifted bounds.
            var checkRect = GetCheckedRect(bounds);
            // A left press on the check runs the three-way Toggle. A left press on the arrow
            // square, placed as in DrawExpandedState, expands or collapses the node. Pressed
            // presses that are handled here do not reach base.OnMouseDown.
            if (e.Button == MouseButtons.Left && checkRect.Contains(e.Location))
                (node as StiTreeNode)?.Toggle();
            else if (e.Button == MouseButtons.Left && new Rectangle(checkRect.X - checkRect.Width - StiScaleUI.I2, checkRect.Y, GetCheckSize(), GetCheckSize()).Contains(e.Location))
                node.Toggle();
            else
                base.OnMouseDown(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // The double-buffer request is sent before the base handler runs.
            SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }

        #endregion

        #region Methods
        private void DrawText(Graphics g, TreeNode node, Rectangle rect, Color foreColor)
        {
            var textRect = GetTextRect(rect);
            // NoClipping lets the text run past the node's bounds instead of being cut off at
            // their edge.
            TextRenderer.DrawText(g, node.Text, Font, textRect, foreColor, TextFormatFlags.SingleLine | TextFormatFlags.NoClipping);
        }

        /// <summary>
        /// The glyph comes from StiTreeNode.State, not Checked, so an Indeterminate state can show.
        /// Nodes of other types and a tree without check boxes get no glyph.
        /// </summary>
        private void DrawCheck(Graphics g, TreeNode node, Rectangle rect, Color glyphColor)
        {
            if (!CheckBoxes)
                return;

            var checkRect = GetCheckedRect(rect);

            if (!(node is StiTreeNode))
                return;

            StiCheckPainter.PaintCheckBox(g, checkRect, (node as StiTreeNode).State, glyphColor, false);
        }

        /// <summary>
        /// An arrow is drawn only for nodes with children, in a check-sized square one check width
        /// plus I2 to the left of the check. If I2 and I4 were 2 and 4 and the centre were at (50,
        /// 20), the expanded arrow would point down through (46, 18), (50, 22) and (54, 18). The
        /// collapsed arrow points right instead.
        /// </summary>
        private void DrawExpandedState(Graphics g, TreeNode node, Rectangle rect, Color glyphColor)
        {
            if (node.Nodes.Count == 0)
                return;

            var checkRect = GetCheckedRect(rect);
            var size = GetCheckSize();
            var exRect = new Rectangle(checkRect.X - checkRect.Width - StiScaleUI.I2, checkRect.Y, size, size);
            int centerX = exRect.X + exRect.Width / 2;
            int centerY = exRect.Y + exRect.Height / 2;

            using var gp = new GraphicsPath();
            using var glyphBrush = new SolidBrush(glyphColor);

            var halfWidth = StiScaleUI.I2;
            var halfHeight = StiScaleUI.I4;
            if (node.IsExpanded)
            {
                gp.AddPolygon(new Point[]
                {
                    new Point(centerX - halfHeight, centerY - halfWidth),
                    new Point(centerX, centerY + halfWidth),
                    new Point(centerX + halfHeight, centerY - halfWidth)
                });
            }
            else
            {
                gp.AddPolygon(new Point[]
                {
                    new Point(centerX - halfWidth, centerY - halfHeight),
                    new Point(centerX + halfWidth, centerY),
                    new Point(centerX - halfWidth, centerY + halfHeight)
                });
            }

            // The smoothing mode is restored so the text drawn next is not antialiased.
            var mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillPath(glyphBrush, gp);
            g.SmoothingMode = mode;
        }

        private int GetCheckSize(float scale)
        {
            // 16 pixels times the scale, truncated and capped at 26: a scale of 1.5 gives 24, and
            // a scale of 2 gives 32, which is capped to 26.
            var size = (int)(16f * scale);
            return Math.Min(26, size);
        }

        private int GetCheckSize()
        {
            return GetCheckSize((float)StiScaleUI.Factor);
        }

        private Rectangle GetTextRect(Rectangle rect)
        {
            // The text is moved right by a scaled 9 pixels past the node's bounds.
            rect.X += StiScaleUI.XXI(9);
            return rect;
        }

        private Rectangle GetCheckedRect(Rectangle rect)
        {
            var size = GetCheckSize();
            // A check-sized square that ends I2 to the right of the node's left edge and is
            // centred vertically, less StiScaleUI.Y. For example, X = 40, height 24 and size 16,
            // with I2 = 2, give x = 26 and y = 4 - Y. Without check boxes the width is 0, so the
            // press test cannot hit it.
            var result = new Rectangle(rect.X - size + StiScaleUI.I2, rect.Y + (rect.Height - size) / 2 - (int)StiScaleUI.Y, size, size);
            if (!CheckBoxes)
                result.Width = 0;
            return result;
        }

        #endregion

        #region Methods.Win32

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        #endregion

        /// <summary>
        /// User painting is turned on only when the reported OS major version is below 6.
        /// OwnerDrawText leaves the rest to the native control while OnDrawNode paints each node.
        /// Lines are hidden and the item height is scaled.
        /// </summary>
        public StiTreeView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            if (Environment.OSVersion.Version.Major < 6)
                SetStyle(ControlStyles.UserPaint, true);

            Colors = new StiControlColorCollection(this);
            BorderStyle = BorderStyle.None;
            CheckBoxes = true;
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            FullRowSelect = true;
            HotTracking = true;
            HideSelection = false;
            ItemHeight = StiScaleUI.YYI(StiElementConsts.TreeView.ItemHeight);
            ShowLines = false;
            ShowNodeToolTips = true;
        }
    }
}
