/*
 * Hosts a caller-supplied list box inside a popup and turns a click on a row into SelectedObject
 * before the popup closes. The constructor docks the list, switches it to owner drawing and
 * subscribes to its click, draw and mouse events. DetachListBox removes those same subscriptions
 * and takes the list out of Controls; it runs on Dispose and when ListBoxItems is set to null.
 * Mouse movement keeps HotTrackingItemIndex in step, each change repaints only the old and new
 * rows, and ListBoxItems_DrawItem paints the hot row with a hot-light flag. OnPaintBackground
 * draws a rounded frame, and SetLocation pads the list so it sits inside that frame.
 */
using Stimulsoft.Controls.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    internal class StiDropDownBoxPopupForm : StiPopupForm
    {
        #region Fields
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The list box passed to the constructor; every handler below reads it through
        /// ListBoxItems.
        /// </summary>
        private StiListBoxInternal listBoxItems;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override StiControlTheme? ControlTheme
        {
            get
            {
                return base.ControlTheme;
            }
            set
            {
                // A changed theme is forwarded to the hosted list so both paint with the same
                // theme. The null check covers the time after ListBoxItems has been set to null.
                if (value != this.ControlTheme)
                {
                    base.ControlTheme = value;
                    if (this.listBoxItems != null)
                    {
                        this.listBoxItems.ControlTheme = value;
                    }
                }
            }
        }
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color? CustomBorderColor { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color? CustomBackColor { get; set; }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotTrackingItemIndex
        {
            get
            {
                return this.hotTrackingItemIndex;
            }
            set
            {
                // Only a real change repaints. The previous and new rows are both invalidated so
                // the old highlight is erased and the new one drawn; for example, moving from row
                // 2 to row 3 repaints just those two rectangles.
                if (value != this.hotTrackingItemIndex)
                {
                    int previousItemIndex = this.hotTrackingItemIndex;
                    this.hotTrackingItemIndex = value;
                    this.InvalidateItem(previousItemIndex);
                    this.InvalidateItem(this.hotTrackingItemIndex);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiListBoxInternal ListBoxItems
        {
            get
            {
                return this.listBoxItems;
            }
            set
            {
                if (!ReferenceEquals(this.listBoxItems, value))
                {
                    // Setting null first detaches the current list, removing its handlers and
                    // taking it out of Controls. A non-null value only replaces the reference.
                    if (value == null)
                    {
                        this.DetachListBox();
                    }
                    this.listBoxItems = value;
                }
            }
        }
        #endregion

        #region Methods.EventHandlers
        /// <summary>
        /// Click and double click both take the list's current SelectedItem and close the popup, so
        /// a single click already completes a choice.
        /// </summary>
        private void ListBoxItems_DoubleClick(object sender, EventArgs e)
        {
            this.SelectedObject = this.ListBoxItems.SelectedItem;
            this.ClosePopupForm();
        }

        private void ListBoxItems_Click(object sender, EventArgs e)
        {
            this.SelectedObject = this.ListBoxItems.SelectedItem;
            this.ClosePopupForm();
        }

        private void ListBoxItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            var graphics = e.Graphics;
            var bounds = e.Bounds;

            // A selected row is drawn one pixel narrower than its bounds.
            if (((int)e.State & (int)DrawItemState.Selected) > 0)
            {
                bounds.Width--;
            }

            var state = e.State;
            var itemName = this.ListBoxItems.Text;

            // Index -1 means there is no item to draw, so the list box's own Text is drawn
            // instead.
            if (e.Index != -1)
            {
                itemName = this.ListBoxItems.Items[e.Index].ToString();
            }

            // HotLight is added to the row under the mouse so StiControlPaint.DrawItem renders the
            // hover highlight together with any selected or focused state already in e.State.
            if (this.HotTrackingItemIndex == e.Index)
            {
                state |= DrawItemState.HotLight;
            }

            StiControlPaint.DrawItem(
                graphics,
                bounds,
                state,
                itemName,
                null,
                -1,
                this.ListBoxItems.Font,
                this.ListBoxItems.BackColor,
                this.ListBoxItems.ForeColor,
                this.ListBoxItems.RightToLeft);
        }

        private void InvalidateItem(int index)
        {
            // Rejects -1 (no hot row) and indexes past the end, which GetItemRectangle would not
            // accept, e.g. a hot index left over after the items were replaced by a shorter list.
            if (this.ListBoxItems == null || index == -1 ||
                index >= this.ListBoxItems.Items.Count)
            {
                return;
            }

            var rect = this.ListBoxItems.GetItemRectangle(index);

            this.ListBoxItems.Invalidate(rect);
        }

        private void ListBoxItems_MouseMove(object sender, MouseEventArgs e)
        {
            // Maps the screen cursor position to a row; IndexFromPoint returns -1
            // (ListBox.NoMatches) when the point is over no row, which clears hot tracking.
            var hotTrackingIndex = this.ListBoxItems.IndexFromPoint(
                this.PointToClient(Cursor.Position));

            if (hotTrackingIndex != this.HotTrackingItemIndex)
            {
                this.HotTrackingItemIndex = hotTrackingIndex;
            }
        }

        private void ListBoxItems_MouseLeave(object sender, EventArgs e)
        {
            // Clears hot tracking when the mouse leaves the list so no row keeps a hover
            // highlight.
            if (this.HotTrackingItemIndex != -1)
            {
                this.HotTrackingItemIndex = -1;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var rectangle = this.ClientRectangle;
            // Corner radius of 2 pixels, multiplied by the display scale factor.
            var radius = 2f * StiScale.Factor;
            // Custom colors take priority; otherwise the theme's input background and border
            // colors are used.
            var backColor = this.CustomBackColor ?? StiUX.GetInputBackground(this.ControlTheme);
            var borderColor = this.CustomBorderColor ?? StiUX.GetInputBorder(this.ControlTheme);

            StiDrawing.FillRoundedRactangle(
                graphics,
                new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height),
                backColor,
                radius,
                true);

            // The border rectangle is shifted half a pixel and shrunk by one, so a one-pixel line
            // is centered on pixel rows and the right and bottom edges stay inside the client
            // area.
            StiDrawing.DrawRoundedRactangle(
                graphics,
                new RectangleF(rectangle.X + 0.5f, rectangle.Y + 0.5f, rectangle.Width - 1, rectangle.Height - 1),
                borderColor,
                radius,
                true);
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching runs before base.Dispose, which disposes child controls. Because the
                // list box has already been removed, it is not disposed with the popup and no
                // longer calls back into it.
                this.components?.Dispose();
                this.DetachListBox();
            }
            base.Dispose(disposing);
        }

        public override void SetLocation(int x, int y, int width, int height)
        {
            // After positioning, all four sides are padded by 2 scaled pixels so the docked list
            // sits inside the border drawn by OnPaintBackground.
            base.SetLocation(x, y, width, height);
            this.DockPadding.Left = StiScaleUI.I2;
            this.DockPadding.Top = StiScaleUI.I2;
            this.DockPadding.Right = StiScaleUI.I2;
            this.DockPadding.Bottom = StiScaleUI.I2;
        }

        public void SetItems(ListBox.ObjectCollection items, object dataSource)
        {
            // The given items are copied in first, and DataSource is assigned after them.
            this.ListBoxItems.Items.Clear();
            this.ListBoxItems.Items.AddRange(items);
            this.ListBoxItems.DataSource = dataSource;
        }

        /// <summary>
        /// Width is the widest item text plus 10 scaled pixels. Height is at most maxDropDownItems rows plus 2 scaled
        /// pixels top and bottom, e.g. 5 rows of 20 px with I2 = 2 give 104. An empty list returns
        /// width 0 and one row height.
        /// </summary>
        public Size GetItemsSize(int maxDropDownItems)
        {
            if (this.ListBoxItems.Items.Count == 0)
            {
                return new Size(0, this.ListBoxItems.ItemHeight);
            }

            int maxWidth = 0;

            // Never reserves more rows than there are items; for example, a limit of 8 with 3
            // items gives a height of 3 rows.
            maxDropDownItems = Math.Min(maxDropDownItems, this.ListBoxItems.Items.Count);

            int itemsHeight = maxDropDownItems * this.ListBoxItems.ItemHeight;

            // Width is measured over every non-null item, not only the rows that fit, so a long
            // item further down still widens the popup.
            foreach (var item in this.ListBoxItems.Items.Cast<object>().Where(i => i != null))
            {
                var text = item.ToString();
                var itemSize = TextRenderer.MeasureText(text, this.ListBoxItems.Font);

                maxWidth = Math.Max(maxWidth, itemSize.Width);
            }

            return new Size(maxWidth + StiScaleUI.I10, itemsHeight + StiScaleUI.I2 * 2);
        }

        public void DetachListBox()
        {
            // Does nothing when no list is attached. Removal and the -= unsubscriptions have no
            // effect if they were already done.
            if (this.ListBoxItems == null)
            {
                return;
            }

            if (this.Controls.Contains(this.ListBoxItems))
            {
                this.Controls.Remove(this.ListBoxItems);
            }

            this.ListBoxItems.DoubleClick -= this.ListBoxItems_DoubleClick;
            this.ListBoxItems.Click -= this.ListBoxItems_Click;
            this.ListBoxItems.DrawItem -= this.ListBoxItems_DrawItem;
            this.ListBoxItems.MouseMove -= this.ListBoxItems_MouseMove;
            this.ListBoxItems.MouseLeave -= this.ListBoxItems_MouseLeave;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Creates the popup with no parent control.
        /// </summary>
        public StiDropDownBoxPopupForm(StiListBoxInternal listBox)
            : this(null, listBox)
        {
        }

        /// <summary>
        /// -1 means no row is hot-tracked.
        /// </summary>
        private int hotTrackingItemIndex = -1;

        public StiDropDownBoxPopupForm(Control parentControl, StiListBoxInternal listBox)
            : base(parentControl)
        {
            // The popup itself cannot take focus.
            this.SetStyle(ControlStyles.Selectable, false);

            // The list is attached, made borderless, docked and added to Controls before
            // InitializeComponent sets the form's size and colors.
            this.ListBoxItems = listBox;
            this.ListBoxItems.BorderStyle = BorderStyle.None;
            this.ListBoxItems.Dock = DockStyle.Fill;
            this.Controls.Add(this.ListBoxItems);

            this.InitializeComponent();

            // With IntegralHeight off, the docked list fills the popup exactly instead of
            // shrinking to a whole number of rows.
            this.ListBoxItems.IntegralHeight = false;

            // When the list asks for it, its row height is replaced with the shared default, which
            // GetItemsSize then uses to size the popup.
            if (listBox.OverrideItemHeight)
            {
                this.ListBoxItems.ItemHeight = StiUX.DefaultItemHeight;
            }

            // Owner drawing is needed for the DrawItem handler to be raised.
            this.ListBoxItems.DrawMode = DrawMode.OwnerDrawVariable;
            this.ListBoxItems.DoubleClick += this.ListBoxItems_DoubleClick;
            this.ListBoxItems.Click += this.ListBoxItems_Click;
            this.ListBoxItems.DrawItem += this.ListBoxItems_DrawItem;
            this.ListBoxItems.MouseMove += this.ListBoxItems_MouseMove;
            this.ListBoxItems.MouseLeave += this.ListBoxItems_MouseLeave;
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StiDropDownBoxPopupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(250, 240);
            this.Name = "StiDropDownBoxPopupForm";
            this.Text = "StiDropDownBoxPopupForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
