/*
 * Owner-drawn checked list box for menus that fixes item height, draw mode, border and integral
 * height, ignoring any attempt to change them. OnPaint draws each item itself with its own hover
 * highlight. The item under the cursor is tracked in hotTrackingIndex, and only the rows whose
 * state changed are repainted. Colors follow the IsDarkMode of a direct StiContextMenu parent and
 * use the light set otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public class StiMenuCheckedListBox : CheckedListBox
    {
        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            // The getter always returns YYI(22) and the setter is empty, so assignments are
            // dropped.
            get
            {
                return Base.StiScaleUI.YYI(22);
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawMode DrawMode
        {
            get
            {
                return DrawMode.OwnerDrawFixed;
            }
            // The setter is empty; the getter always reports OwnerDrawFixed, which the constructor
            // also sets on the base.
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return BorderStyle.None;
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get
            {
                return false;
            }
            set { }
        }

        public bool IsDarkMode => Parent is StiContextMenu && (Parent as StiContextMenu).IsDarkMode;

        /// <summary>
        /// -1 means no row is under the cursor, matching what IndexFromPoint returns when no item
        /// is hit.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Last SelectedIndex seen, so the previously selected row can be repainted when the
        /// selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;
        private bool isCurrentlySelected = false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsCurrentlySelected
        {
            get
            {
                return this.isCurrentlySelected;
            }
            set
            {
                // Repaints only when the value actually changes.
                if (this.isCurrentlySelected != value)
                {
                    this.isCurrentlySelected = value;
                    Invalidate();
                }
            }
        }

        #endregion

        public StiMenuCheckedListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Not selectable and not a tab stop, so the list does not take keyboard focus on its
            // own.
            SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
            base.BorderStyle = BorderStyle.None;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;

            this.CheckOnClick = true;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Repaints the old row before the new one is recorded; skipped when nothing was
            // selected or the selection did not move.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
            {
                InvalidateItem(this.currentSelectedIndex);
            }

            base.OnSelectedIndexChanged(e);
            InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Every item is drawn with DrawItemState.Default, so selection is not shown; the hover
            // row comes from hotTrackingIndex inside OnDrawItem, and the background from
            // OnPaintBackground.
            for (int i = 0; i < this.Items.Count; i++)
            {
                var r = this.GetItemRectangle(i);
                OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, r, i, DrawItemState.Default));
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var backgroundColor = IsDarkMode ? StiColor.Get("2b2b2b") : StiColor.Get("ffffff");
            using (var brush = new SolidBrush(backgroundColor))
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            var g = e.Graphics;
            var size = StiCheckPainter.GetCheckSize();
            var isHot = e.Index == this.hotTrackingIndex;

            var textColor = IsDarkMode ? StiColor.Get("f8f8f8") : StiColor.Get("333333");
            var checkColor = IsDarkMode ? StiColor.Get("f8f8f8") : StiColor.Get("333333");
            var backgroundColor = IsDarkMode ? StiColor.Get("2b2b2b") : StiColor.Get("ffffff");
            if (isHot)
            {
                backgroundColor = IsDarkMode ? StiColor.Get("414141") : StiColor.Get("e2e2e2");
            }

            var itemBounds = e.Bounds;
            // Shrinks each row by 2 times StiScaleUI.X on the left and right and by StiScaleUI.Y
            // on the top and bottom, leaving a gap between highlight areas.
            itemBounds.Inflate((int)(-2 * Base.StiScaleUI.X), (int)(-1 * Base.StiScaleUI.Y));

            // The first row is shifted down and shortened by StiScaleUI.Y more, widening the gap
            // above it.
            if (e.Index == 0)
            {
                itemBounds.Y += (int)Base.StiScaleUI.Y;
                itemBounds.Height -= (int)Base.StiScaleUI.Y;
            }

            using (var format = new StringFormat())
            {
                StiDrawing.FillRectangle(g, backgroundColor, itemBounds);

                format.Alignment = StringAlignment.Near;
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;

                // Text begins after the check size plus I6 and is shifted down by StiScaleUI.Y;
                // long text is cut with an ellipsis instead of wrapping.
                Rectangle r = new Rectangle(itemBounds.X + size + Base.StiScaleUI.I6, (int)(itemBounds.Y + Base.StiScaleUI.Y), itemBounds.Width - size - Base.StiScaleUI.I6, itemBounds.Height);
                string innerText = this.Items[e.Index].ToString();
                StiDrawing.DrawString(g, innerText, this.Font, textColor, r, format);
            }

            var checkState = GetCheckState(GetItemCheckState(e.Index));
            // X is a fixed I4 from the control's left edge, not from itemBounds, and the box is
            // centered in the full, unshrunk row height.
            var checkRectangle = new Rectangle(Base.StiScaleUI.I4, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
            StiCheckPainter.PaintCheckBox(g, checkRectangle, checkState, checkColor, false);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RefreshHotTracking();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            RefreshHotTracking();
        }

        /// <summary>
        /// Called on mouse move, leave and hover. It reads the real cursor position, so after the
        /// cursor leaves the control the index becomes -1 and the old row loses its highlight.
        /// </summary>
        private void RefreshHotTracking()
        {
            var point = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPoint(point);

            // No repaint while the cursor stays on the same row.
            if (this.hotTrackingIndex == index)
                return;

            var previousIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            InvalidateItem(previousIndex);
            InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Ignores -1 and any index past the end, such as a stale hot index after items were
            // removed.
            if (index == -1 || index >= Items.Count)
                return;

            Invalidate(this.GetItemRectangle(index));
        }

        private StiCheckState GetCheckState(CheckState state)
        {
            // Indeterminate, and any other value, falls through to IndefiniteEnable.
            switch (state)
            {
                case CheckState.Unchecked: return StiCheckState.UncheckedEnable;
                case CheckState.Checked: return StiCheckState.CheckedEnable;
            }

            return StiCheckState.IndefiniteEnable;
        }
    }
}
