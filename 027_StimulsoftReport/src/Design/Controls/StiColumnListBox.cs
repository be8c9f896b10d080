/*
 * Owner-draws a themed list box that can number the items in the order the user selected them,
 * keeping that order in the nested StiNumberingHelper. A selection change first updates the
 * helper, then repaints only the rows whose look changed. Hot tracking follows the mouse the same
 * way, repainting only the row left and the row entered. On focus or selection, each other
 * StiColumnListBox of exactly this type on the same form loses its IsCurrentlySelected flag, and
 * this one gains it. That flag changes the item colors, so only one such list on a form looks
 * active.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public sealed class StiColumnListBox : ListBox
    {
        #region Fields
        /// <summary>
        /// Created in the constructor, before any selection change can reach
        /// OnSelectedIndexChanged, which uses it without a null check.
        /// </summary>
        private StiNumberingHelper numberingHelper;

        /// <summary>
        /// Index of the row under the mouse, or -1 when none; compared with each new hit test so
        /// only changed rows are repainted.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// Selection index from the previous change, kept so the row that lost selection can be
        /// repainted.
        /// </summary>
        private int currentSelectedIndex = -1;

        /// <summary>
        /// True for the one StiColumnListBox on the form last focused or selected with items
        /// present; passed to the item color helpers.
        /// </summary>
        private bool isCurrentlySelected;
        #endregion

        #region Properties        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            // The getter always returns the theme color, so a value passed to the setter reaches
            // base.ForeColor but is never returned here.
            get { return StiUX.InputForeground; }
            set { base.ForeColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return StiUX.InputBackground; }
            set { base.BackColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsCurrentlySelected
        {
            get
            {
                return isCurrentlySelected;
            }
            set
            {
                // Repaints only on an actual change, so clearing the flag on many sibling lists
                // does not repaint those that were already clear.
                if (isCurrentlySelected != value)
                {
                    isCurrentlySelected = value;

                    Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool DrawSelectedNumber { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            // Row height is fixed at the UI-scaled value, and the empty setter ignores any
            // assignment.
            get { return StiScaleUI.I20; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawMode DrawMode
        {
            // Owner drawing is fixed; the empty setter means the constructor must set
            // base.DrawMode directly.
            get { return DrawMode.OwnerDrawFixed; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BorderStyle BorderStyle
        {
            get { return BorderStyle.FixedSingle; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IntegralHeight
        {
            get { return false; }
            set { }
        }
        #endregion

        #region Methods.Overrides
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Must run before the repaints below, because OnDrawItem reads selection numbers from
            // the helper.
            numberingHelper.Update();

            // Repaints the row that lost selection; -1 means nothing was selected before.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
                InvalidateItem(this.currentSelectedIndex);

            base.OnSelectedIndexChanged(e);

            InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;

            // Selecting a row also marks this list as the active one among its siblings on the
            // form.
            ApplyCurrentlySelected();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            ApplyCurrentlySelected();
        }

        /// <summary>
        /// Left empty so no base background is painted.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 arrives when there is no item to draw, for example with an empty list.
            if (e.Index == -1)
                return;

            Graphics g = e.Graphics;

            // Tests membership in SelectedIndices rather than SelectedIndex, so every row of a
            // multi-selection is drawn as selected.
            bool isSelected = this.SelectedIndices.IndexOf(e.Index) != -1;
            bool isHot = e.Index == this.hotTrackingIndex;

            Color back = StiControlPaint.GetItemBackground(isSelected, isHot, IsCurrentlySelected);
            Color fore = StiControlPaint.GetItemForeground(isSelected, isHot, IsCurrentlySelected);

            var rect = e.Bounds;
            // Shrinks the row by 2 scaled pixels on each side and 1 at top and bottom, leaving
            // gaps between the item backgrounds.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            // The first row is moved down 1 pixel and made 1 pixel shorter, so it clears the top
            // edge of the control.
            if (e.Index == 0)
            {
                rect.Y++;
                rect.Height--;
            }

            if (e.Index < Items.Count)
            {
                StiButtonHelper.DrawButtonBackground(g, rect, back);

                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                TextRenderer.DrawText(g, Items[e.Index].ToString(), this.Font, rect, fore, flags);

                if (this.DrawSelectedNumber)
                {
                    // Returns the item's 0-based position in selection order, or -1 if it is not
                    // selected; the +1 below displays it 1-based.
                    int number = numberingHelper.GetSelectedIndex(e.Index);

                    if (number != -1)
                    {
                        number++;

                        // Same rectangle as the item text but right-aligned, so the number sits at
                        // the right end of the row.
                        flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Right | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                        TextRenderer.DrawText(g, number.ToString(), this.Font, rect, fore, flags);
                    }
                }
            }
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

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            // Repaints the whole list, not just one row.
            Invalidate();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the selected items as strings, in selection order rather than list order. Each
        /// item is cast to string, so the items must be strings. Indexes past the end of Items
        /// become null and are then filtered out.
        /// </summary>
        public string[] GetSelectedItems()
        {
            var indexes = this.numberingHelper.Items;

            var result = new string[indexes.Length];

            for (int index = 0; index < indexes.Length; index++)
                result[index] = indexes[index] < this.Items.Count ? (string)this.Items[indexes[index]] : null;

            return result.Where(r => r != null).ToArray();
        }

        private void ApplyCurrentlySelected()
        {
            // With no items there is nothing to show as active, so sibling flags stay unchanged.
            if (Items.Count == 0)
                return;

            // Searches the whole form, or only this control's children when it is not on a form.
            var items = GetAll(this.FindForm() ?? (Control)this, typeof(StiColumnListBox))
                .Where(c => c != this)
                .Cast<StiColumnListBox>();

            items.ToList().ForEach(c => c.IsCurrentlySelected = false);

            IsCurrentlySelected = true;
        }

        /// <summary>
        /// Recursively collects every descendant of control, excluding control itself, whose
        /// runtime type equals type exactly; subclasses do not match.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();

            return controls.SelectMany(ctrl => GetAll(ctrl, type))
                .Concat(controls)
                .Where(c => c.GetType() == type);
        }

        public int GetItemIndexAt(Point p)
        {
            var clientPoint = this.PointToClient(Cursor.Position);

            return this.IndexFromPoint(clientPoint);
        }

        /// <summary>
        /// Returns null when no row is hit, or when the hit item is not a StiMeterItem.
        /// </summary>
        public StiMeterItem GetItemAt(Point p)
        {
            int itemNumber = GetItemIndexAt(p);
            if (itemNumber < 0 || itemNumber >= Items.Count)
                return null;

            return Items[itemNumber] as StiMeterItem;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hit-tests the current cursor position rather than an event point, so it works from
        /// mouse-leave and hover events too.
        /// </summary>
        private void RefreshHotTracking()
        {
            var clientPoint = this.PointToClient(Cursor.Position);
            int newIndex = this.IndexFromPoint(clientPoint);

            if (this.hotTrackingIndex == newIndex)
                return;

            int oldIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = newIndex;

            // InvalidateItem ignores -1, so leaving the list or entering it from outside repaints
            // just one row.
            InvalidateItem(oldIndex);
            InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // -1 means no row; indexes past the end can remain after items are removed.
            if (index == -1 || index >= this.Items.Count)
                return;

            Invalidate(GetItemRectangle(index));
        }
        #endregion

        #region Ctor
        public StiColumnListBox()
        {
            // Double buffering and repaint-on-resize are on because the control paints all of its
            // own content.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            base.BorderStyle = BorderStyle.None;
            // Set through base because the overrides above have empty setters.
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;

            numberingHelper = new StiNumberingHelper(this);

            base.BackColor = StiUX.InputBackground;
        }
        #endregion

        #region NumberingHelper
        /// <summary>
        /// Keeps the selected indexes in the order they were selected, so each can be shown with
        /// its selection number.
        /// </summary>
        private class StiNumberingHelper
        {
            private readonly List<int> items = new List<int>();
            private readonly StiColumnListBox listBox;

            public StiNumberingHelper(StiColumnListBox listBox)
            {
                this.listBox = listBox;
            }

            public int[] Items
            {
                get
                {
                    // Returns a copy, so callers cannot change the stored order.
                    return this.items.ToArray();
                }
            }

            public int GetSelectedIndex(int itemNumber)
            {
                // Returns the position in selection order, for example items [3, 1] give 0 for
                // index 3 and 1 for index 1.
                if (this.items.Contains(itemNumber))
                    return this.items.IndexOf(itemNumber);

                return -1;
            }

            public void Update()
            {
                var indexes = this.listBox.SelectedIndices;

                // No selection clears the order.
                if (indexes.Count == 0)
                {
                    this.items.Clear();
                    return;
                }

                // A single selection resets the order to just that index, even if it was already
                // in the list.
                if (indexes.Count == 1)
                {
                    this.items.Clear();
                    this.items.Add(indexes[0]);
                    return;
                }

                // Walks backward so RemoveAt does not shift entries still to be checked, dropping
                // indexes that were deselected while the rest keep their order.
                for (int index = this.items.Count - 1; index >= 0; index--)
                {
                    var item = this.items[index];
                    if (!indexes.Contains(item))
                        this.items.RemoveAt(index);
                }

                // Newly selected indexes are appended in SelectedIndices order, for example [3]
                // followed by selecting 1 with 3 still selected gives [3, 1].
                foreach (int index in indexes)
                {
                    if (!this.items.Contains(index))
                        this.items.Add(index);
                }
            }
        }

        #endregion
    }
}
