/*
 * Hosts a StiListBoxUX in a popup form as a drop-down list. The constructor docks the list box,
 * switches it to owner drawing and hooks its click, draw and mouse events. A click or double-click
 * copies the selected item into SelectedObject and closes the popup, leaving the choice there.
 * Mouse movement keeps HotTrackingItemIndex on the row under the cursor and repaints only the rows
 * that change, and DrawItem paints that row as selected. GetItemsSize measures the items, and
 * DetachListBox or Dispose unhook the handlers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    internal class StiDropDownBoxPopupFormUX : StiPopupForm
    {
        #region Fields
        private Container components;
        /// <summary>
        /// -1 means no row is hot-tracked, the same value ListBox.IndexFromPoint returns when the
        /// cursor is over no item.
        /// </summary>
        private int hotTrackingItemIndex = -1;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotTrackingItemIndex
        {
            get
            {
                return hotTrackingItemIndex;
            }
            set
            {
                // Both the old and the new row are repainted, so the highlight moves without
                // redrawing the whole list; going from 2 to 3 invalidates just those two rows.
                if (value != hotTrackingItemIndex)
                {
                    var oldidx = hotTrackingItemIndex;
                    hotTrackingItemIndex = value;
                    InvalidateItem(oldidx);
                    InvalidateItem(hotTrackingItemIndex);
                }
            }
        }


        private StiListBoxUX listBoxItems;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiListBoxUX ListBoxItems
        {
            get
            {
                return listBoxItems;
            }
            set
            {
                if (listBoxItems != value)
                {
                    // Handlers are unhooked before the field is cleared, because DetachListBox
                    // reads ListBoxItems and would find nothing afterwards. Handlers are only
                    // attached in the constructor.
                    if (value == null)
                        DetachListBox();

                    listBoxItems = value;
                }
            }
        }
        #endregion

        #region EventHandler
        private void ListBoxItems_DoubleClick(object sender, EventArgs e)
        {
            // Copies the list box's current selection as the result, then closes the popup.
            SelectedObject = ListBoxItems.SelectedItem;
            ClosePopupForm();
        }

        private void ListBoxItems_Click(object sender, EventArgs e)
        {
            SelectedObject = ListBoxItems.SelectedItem;
            ClosePopupForm();
        }

        private void ListBoxItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            var g = e.Graphics;
            var rect = e.Bounds;

            if ((e.State & DrawItemState.Selected) > 0)
            {
                rect.Width--;
            }

            var state = e.State;
            string text = ListBoxItems.Text;

            // For index -1 (no item), the list box's own Text is drawn.
            if (e.Index != -1)
            {
                text = ListBoxItems.Items[e.Index].ToString();
            }

            // The hot-tracked row is drawn as selected, so hover and selection look the same.
            if (this.HotTrackingItemIndex == e.Index)
            {
                state |= DrawItemState.Selected;
            }

            StiControlPaint.DrawItem(
                g,
                rect,
                state,
                text,
                null,
                -1,
                ListBoxItems.Font,
                ListBoxItems.BackColor,
                ListBoxItems.ForeColor,
                ListBoxItems.RightToLeft);
        }

        private void InvalidateItem(int index)
        {
            // Ignores -1, indexes past the item count, and a detached list box.
            if (ListBoxItems == null || index == -1 || index >= ListBoxItems.Items.Count)
                return;

            var rect = ListBoxItems.GetItemRectangle(index);
            ListBoxItems.Invalidate(rect);
        }

        private void ListBoxItems_MouseMove(object sender, MouseEventArgs e)
        {
            // The cursor is converted to this form's client coordinates, not the list box's; a
            // point over no item yields -1 and clears the hot row.
            var idx = ListBoxItems.IndexFromPoint(PointToClient(Cursor.Position));
            if (idx != this.HotTrackingItemIndex)
            {
                this.HotTrackingItemIndex = idx;
            }
        }

        private void ListBoxItems_MouseLeave(object sender, EventArgs e)
        {
            // Clears hot tracking when the cursor leaves the list, repainting the last hot row.
            if (this.HotTrackingItemIndex != -1)
            {
                this.HotTrackingItemIndex = -1;
            }
        }
        #endregion

        #region Methods.override
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            var rect = this.ClientRectangle;

            // Fills the whole client area with the input background and draws the border one pixel
            // inside the right and bottom edges, so it stays visible.
            StiDrawing.FillRectangle(g, StiUX.InputBackground, rect.X, rect.Y, rect.Width, rect.Height);
            StiDrawing.DrawRectangle(g, StiUX.InputBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are unhooked here too, so the list box no longer calls into a disposed
                // popup.
                components?.Dispose();

                DetachListBox();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        public override void SetLocation(int x, int y, int width, int height)
        {
            base.SetLocation(x, y, width, height);

            // Padding of StiScaleUI.I2 on each side keeps the docked list box off the edges, so
            // the border painted in OnPaint stays visible.
            this.DockPadding.Left = StiScaleUI.I2;
            this.DockPadding.Top = StiScaleUI.I2;
            this.DockPadding.Right = StiScaleUI.I2;
            this.DockPadding.Bottom = StiScaleUI.I2;
        }

        public void SetItems(ListBox.ObjectCollection items, object dataSource)
        {
            // The existing items are removed first, so repeated calls do not pile up entries.
            ListBoxItems.Items.Clear();
            ListBoxItems.Items.AddRange(items);
            ListBoxItems.DataSource = dataSource;
        }

        /// <summary>
        /// Width is the widest non-null item text and height is at most maxDropDownItems items at ItemHeight, each plus
        /// StiScaleUI.I4. For example, 5 items at ItemHeight 21 give 105 before the padding is
        /// added.
        /// </summary>
        public Size GetItemsSize(int maxDropDownItems)
        {
            int width = 0;
            // Clamping to the item count makes an empty list yield a height of 0, giving a size of
            // just the I4 padding in each direction.
            maxDropDownItems = Math.Min(maxDropDownItems, this.ListBoxItems.Items.Count);
            int height = maxDropDownItems * ListBoxItems.ItemHeight;

            foreach (var item in ListBoxItems.Items.Cast<object>().Where(i => i != null))
            {
                var size = TextRenderer.MeasureText(item.ToString(), ListBoxItems.Font);
                width = Math.Max(width, size.Width);
            }
            return new Size(width + StiScaleUI.I4, height + StiScaleUI.I4);
        }


        public void DetachListBox()
        {
            if (ListBoxItems == null)
                return;

            ListBoxItems.DoubleClick -= new EventHandler(this.ListBoxItems_DoubleClick);
            ListBoxItems.Click -= new EventHandler(this.ListBoxItems_Click);
            ListBoxItems.DrawItem -= new DrawItemEventHandler(this.ListBoxItems_DrawItem);
            ListBoxItems.MouseMove -= new MouseEventHandler(this.ListBoxItems_MouseMove);
            ListBoxItems.MouseLeave -= new EventHandler(this.ListBoxItems_MouseLeave);
        }
        #endregion

        #region Constructor
        public StiDropDownBoxPopupFormUX(StiListBoxUX listBox)
            : this(null, listBox)
        {
        }

        public StiDropDownBoxPopupFormUX(Control parentControl, StiListBoxUX listBox)
            : base(parentControl)
        {
            // The popup form itself cannot be selected as a focus target.
            this.SetStyle(ControlStyles.Selectable, false);
            // The list box fills the popup and draws no border of its own; the frame comes from
            // OnPaint.
            this.ListBoxItems = listBox;
            this.ListBoxItems.BorderStyle = BorderStyle.None;
            this.ListBoxItems.Dock = DockStyle.Fill;
            
            this.Controls.Add(this.ListBoxItems);

            InitializeComponent();

            // Turning off IntegralHeight lets the box take any height instead of a whole number of
            // rows; OwnerDrawVariable routes each row through ListBoxItems_DrawItem.
            this.ListBoxItems.IntegralHeight = false;
            this.ListBoxItems.ItemHeight = StiScaleUI.I(21);
            this.ListBoxItems.DrawMode = DrawMode.OwnerDrawVariable;
            // The five handlers attached here are the same ones DetachListBox removes.
            this.ListBoxItems.DoubleClick += new EventHandler(this.ListBoxItems_DoubleClick);
            this.ListBoxItems.Click += new EventHandler(this.ListBoxItems_Click);
            this.ListBoxItems.DrawItem += new DrawItemEventHandler(this.ListBoxItems_DrawItem);
            this.ListBoxItems.MouseMove += new MouseEventHandler(this.ListBoxItems_MouseMove);
            this.ListBoxItems.MouseLeave += new EventHandler(this.ListBoxItems_MouseLeave);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StiDropDownBoxPopupFormUX
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(250, 240);
            this.Name = "StiDropDownBoxPopupForm";
            this.Text = "StiDropDownBoxPopupForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
