/*
 * A WinForms list box that owner-draws StiUserFunctionReturnType entries with rounded backgrounds,
 * hover highlighting and colours that depend on whether this box is the active one. Selection
 * changes, focus and mouse clicks all run ApplyCurrentlySelected, which walks the Editor's control
 * tree and clears the active flag on every other instance, so only one such list box in that
 * editor shows active-selection colours at a time. Mouse movement keeps hotTrackingIndex current,
 * and only the affected rows are repainted. ElementsSelectedChanged is raised only when the new
 * selection resolves to a return-type item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Dictionary;

namespace Stimulsoft.Report.Dictionary.Design
{
    public sealed class StiUserFunctionReturnTypeColumnListBox : StiItemListBox
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiUserFunctionEditorForm Editor { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsCurrentlySelected
        {
            get => 
                this.isCurrentlySelected;
            set
            {
                // Repaints only on a real change, so ApplyCurrentlySelected can set the flag
                // repeatedly without causing extra redraws.
                if (this.isCurrentlySelected != value)
                {
                    this.isCurrentlySelected = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiUserFunctionReturnType SelectedReturnTypeItem
        {
            get
            {
                // Also returns null when the entry is not a StiUserFunctionReturnType, because of
                // the `as` cast.
                if ((this.SelectedIndex < 0) || (this.SelectedIndex >= this.Items.Count))
                    return null;

                return this.Items[this.SelectedIndex] as StiUserFunctionReturnType;
            }
            set
            {
                // IndexOf yields -1 for an item not in the list, so assigning an unknown item
                // clears the selection instead of throwing.
                this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
            }
        }
        #endregion

        #region Events
        public event EventHandler ElementsSelectedChanged;
        #endregion

        #region Variables
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Remembers the last selected row so that row can be repainted in unselected colours when
        /// the selection moves.
        /// </summary>
        private int currentSelectedIndex = -1;

        private bool isCurrentlySelected = false;
        #endregion

        #region Methods.override
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The previous row is invalidated before the base call, and the new row after it, so
            // both rows redraw with their updated colours; an index of -1 is ignored by
            // InvalidateItem.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
            {
                this.InvalidateItem(this.currentSelectedIndex);
            }

            base.OnSelectedIndexChanged(e);
            this.InvalidateItem(this.SelectedIndex);

            this.currentSelectedIndex = this.SelectedIndex;

            // Clearing the selection (index -1) raises the base SelectedIndexChanged but not
            // ElementsSelectedChanged.
            if (this.SelectedReturnTypeItem != null)
            {
                ElementsSelectedChanged?.Invoke(this, e);
            }

            this.ApplyCurrentlySelected();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.ApplyCurrentlySelected();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Scrolling moves every visible row, so the whole control is invalidated rather than
            // single items.
            if (StiListBoxPainter.IsVerticalScrollbar(m))
            {
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base list box painting is bypassed; every row is drawn here through OnDrawItem.
            this.OnPaintItems(e.Graphics);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count, false, false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The framework passes -1 when there is nothing to draw, for example in an empty list.
            if (e.Index == -1)
                return;

            var g = e.Graphics;

            var selected = e.Index == this.SelectedIndex;
            var hotTracking = e.Index == this.hotTrackingIndex;

            // The same selected or hot row gets different colours depending on whether this box
            // currently holds the active flag.
            var backColor = StiControlPaint.GetItemBackground(selected, hotTracking, this.IsCurrentlySelected);
            var foreColor = StiControlPaint.GetItemForeground(selected, hotTracking, this.IsCurrentlySelected);

            var rect = e.Bounds;
            rect.Inflate(-StiScale.I2, -StiScale.I1);
            // The first row is pushed down one pixel and shortened by one so its background does
            // not touch the top border.
            if (e.Index == 0)
            {
                rect.Y++;
                rect.Height--;
            }

            #region Draw background
            StiButtonHelper.DrawButtonBackground(g, rect, backColor, StiUX.DefaultItemCornerRadius);
            #endregion

            #region Draw text
            var format = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            // Left text padding scales with DPI; at a horizontal scale of 1.5 it is (int)(4 * 1.5)
            // = 6 pixels.
            var offset = (int)(4 * StiScale.X);
            rect.X += offset;
            rect.Width -= offset;

            var item = this.Items[e.Index] as StiUserFunctionReturnType;

            var text = item.ToString();
            TextRenderer.DrawText(g, text, this.Font, rect, foreColor, format);
            #endregion
        }

        private void OnPaintItems(Graphics g)
        {
            // Rows are drawn with DrawItemState.Default because OnDrawItem works out selection and
            // hover itself from SelectedIndex and hotTrackingIndex.
            for (var index = 0; index < this.Items.Count; index++)
            {
                var rect = this.GetItemRectangle(index);
                this.OnDrawItem(new DrawItemEventArgs(g, this.Font, rect, index, DrawItemState.Default));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus triggers OnGotFocus, which makes this box the active one even when the
            // clicked row was already selected.
            this.Focus();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.RefreshHotTracking();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.RefreshHotTracking();
        }
        #endregion      

        #region Helpers
        private void ApplyCurrentlySelected()
        {
            // An empty list never claims the active flag, so another box keeps its highlight.
            if (this.Items.Count == 0)
                return;

            // With a null Editor, GetAll returns an empty list, so only this box's own flag is
            // set.
            var items = this.GetAll(this.Editor, typeof(StiUserFunctionReturnTypeColumnListBox))
                .Where(c => c != this)
                .Cast<StiUserFunctionReturnTypeColumnListBox>();

            items.ToList()
                .ForEach(c => c.IsCurrentlySelected = false);

            this.IsCurrentlySelected = true;
        }

        public IEnumerable<System.Windows.Forms.Control> GetAll(Control control, Type type)
        {
            // The recursion stops at null and at controls without children. Descendants come
            // before direct children in the result, and the filter uses an exact type match, so
            // subclasses are excluded.
            if (control == null)
                return new List<System.Windows.Forms.Control>();

            var controls = control.Controls.Cast<System.Windows.Forms.Control>();
            return controls.SelectMany(ctrl => GetAll(ctrl, type))
                .Concat(controls)
                .Where(c => c.GetType() == type);
        }

        /// <summary>
        /// Gets an item index from the current mouse position.
        /// </summary>
        public int GetItemIndexAt(Point p)
        {
            var mp = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPoint(mp);

            return index;
        }

        public StiUserFunctionReturnType GetItemAt(Point p)
        {
            var index = this.GetItemIndexAt(p);
            if (index < 0 || index >= this.Items.Count)
                return null;

            return this.Items[index] as StiUserFunctionReturnType;
        }

        /// <summary>
        /// Gets an item from the current mouse position.
        /// </summary>
        public StiUserFunctionReturnType GetItemAtMouse()
        {
            return this.GetItemAt(this.PointToClient(Cursor.Position));
        }

        public List<StiUserFunctionReturnType> ToItems()
        {
            // Cast throws InvalidCastException if any entry is not a StiUserFunctionReturnType.
            return this.Items.Cast<StiUserFunctionReturnType>().ToList();
        }

        public StiUserFunctionReturnType FirstItem()
        {
            // Returns null for an empty list.
            return this.Items.Cast<StiUserFunctionReturnType>().FirstOrDefault();
        }

        private void RefreshHotTracking()
        {
            var mp = this.PointToClient(Cursor.Position);
            // IndexFromPoint returns -1 when the cursor is outside every row, which removes the
            // hover highlight after OnMouseLeave.
            var index = this.IndexFromPoint(mp);

            // Returning early skips repainting while the pointer stays on the same row.
            if (this.hotTrackingIndex == index)
                return;

            var oldHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            // Both the old and the new hover rows are invalidated so that the highlight moves
            // without repainting the entire list.
            this.InvalidateItem(oldHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Guards against -1 (no row) and against indexes left over after items were removed.
            if (index == -1 || index >= this.Items.Count)
                return;

            this.Invalidate(this.GetItemRectangle(index));
        }

        public void AddItem(StiUserFunctionReturnType item)
        {
            this.Items.Add(item);
        }

        public void SelectFirstItem()
        {
            // On an empty list FirstItem is null, so the selection is cleared.
            this.SelectedReturnTypeItem = this.FirstItem();
        }
        #endregion
    }
}
