/*
 * Shows a borderless, owner-drawn list box inside a popup form with a rounded, themed background
 * and border, and reports the item the user clicks or double-clicks through SelectedObject before
 * closing. The constructor takes the given list box, docks it to fill the form and wires its
 * click, draw and mouse handlers. DetachListBox removes it again and unwires them; it runs on
 * Dispose and when ListBoxItems is set to null. Mouse movement drives HotTrackingItemIndex, whose
 * setter repaints only the affected rows, which DrawItem then paints highlighted. GetItemsSize
 * works out a size from the item count and the measured text widths.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Popup form for showing ListBox.
    /// </summary>
    internal class StiDropDownBoxPopupForm : StiPopupForm
    {
        #region Variables
        private Container components;
        private StiListBoxInternal listBoxItems;
        /// <summary>
        /// -1 means no row is under the mouse; every other value is a list box item index.
        /// </summary>
        private int hotTrackingItemIndex = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating the application's control style.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public override StiControlTheme? ControlTheme
        {
            get
            {
                return base.ControlTheme;
            }
            set
            {
                // The theme is forwarded only when it changes, and only while a list box is
                // attached, since the field is null after ListBoxItems is set to null.
                if (base.ControlTheme != value)
                {
                    base.ControlTheme = value;

                    if (this.listBoxItems != null)
                        this.listBoxItems.ControlTheme = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets custom border color
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        internal Color? CustomBorderColor { get; set; }


        /// <summary>
        /// Gets or sets custom back color
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        internal Color? CustomBackColor { get; set; }

        /// <summary>
        /// Gets or sets the selected object of the popup form.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public object SelectedObject { get; set; }

        /// <summary>
        /// Gets or sets the hot tracking index of the popup form.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int HotTrackingItemIndex
        {
            get => this.hotTrackingItemIndex;
            set
            {
                // Setting the same index again does nothing, so repeated mouse moves over one row
                // cause no repaint.
                if (value != this.hotTrackingItemIndex)
                {
                    var prevCater = this.hotTrackingItemIndex;
                    this.hotTrackingItemIndex = value;

                    // Both the old and the new row are invalidated, and InvalidateItem ignores -1,
                    // so moving from no row (-1) to row 3 repaints only row 3, and leaving row 3
                    // repaints only row 3.
                    this.InvalidateItem(prevCater);
                    this.InvalidateItem(this.hotTrackingItemIndex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the list box items of the popup form.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public StiListBoxInternal ListBoxItems
        {
            get
            {
                return this.listBoxItems;
            }
            set
            {
                if (this.listBoxItems != value)
                {
                    // DetachListBox reads ListBoxItems, so it must run while the old list box is
                    // still in the field; assigning first would leave the old one wired and
                    // parented.
                    if (value == null)
                        this.DetachListBox();

                    this.listBoxItems = value;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes a new instance of the StiDropDownBoxPopupForm class.
        /// </summary>
        public StiDropDownBoxPopupForm(StiListBoxInternal listBox)
            : this(null, listBox) { }

        /// <summary>
        /// Initializes a new instance of the StiDropDownBoxPopupForm class.
        /// </summary>
        public StiDropDownBoxPopupForm(Control parentControl, StiListBoxInternal listBox)
            : base(parentControl)
        {
            this.SetStyle(ControlStyles.Selectable, false);

            // With a non-null list box the setter only stores it; a null argument would fail on
            // the next line.
            this.ListBoxItems = listBox;
            this.ListBoxItems.BorderStyle = BorderStyle.None;
            this.ListBoxItems.Dock = DockStyle.Fill;
            this.Controls.Add(this.ListBoxItems);

            this.InitializeComponent();
            // Without integral height the docked list box fills the padded area exactly, instead
            // of shrinking to a whole number of rows.
            this.ListBoxItems.IntegralHeight = false;

            // When the list box asks for it, its item height is replaced with the shared UX
            // default.
            if (listBox.OverrideItemHeight)
                this.ListBoxItems.ItemHeight = Stimulsoft.Base.Drawing.StiUX.DefaultItemHeight;

            // Owner drawing makes ListBoxItems_DrawItem responsible for painting every row.
            this.ListBoxItems.DrawMode = DrawMode.OwnerDrawVariable;


            this.ListBoxItems.DoubleClick += this.ListBoxItems_DoubleClick;
            this.ListBoxItems.Click += this.ListBoxItems_Click;
            this.ListBoxItems.DrawItem += this.ListBoxItems_DrawItem;
            this.ListBoxItems.MouseMove += new MouseEventHandler(this.ListBoxItems_MouseMove);
            this.ListBoxItems.MouseLeave += this.ListBoxItems_MouseLeave;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(250, 240);
            this.Name = "StiDropDownBoxPopupForm";
            this.Text = "StiDropDownBoxPopupForm";
            this.ResumeLayout(false);
        }

        private void ListBoxItems_DoubleClick(object sender, EventArgs e)
        {
            // SelectedObject is set before closing, so whoever reacts to the close can already
            // read the chosen item.
            this.SelectedObject = this.ListBoxItems.SelectedItem;
            this.ClosePopupForm();
        }

        private void ListBoxItems_Click(object sender, EventArgs e)
        {
            // A single click also commits the selection and closes, so the double-click handler
            // matters only when a click does not close the popup.
            this.SelectedObject = this.ListBoxItems.SelectedItem;
            this.ClosePopupForm();
        }

        private void ListBoxItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics gp = e.Graphics;
            Rectangle rect = e.Bounds;

            // Selected rows are painted one pixel narrower than their bounds.
            if ((e.State & DrawItemState.Selected) > 0)
                rect.Width--;

            DrawItemState state = e.State;
            // The list box text is the fallback for Index -1, which the list box passes when it
            // paints with no item.
            string txt = this.ListBoxItems.Text;

            if (e.Index != -1)
                txt = this.ListBoxItems.Items[e.Index].ToString();

            // The row under the mouse gets the HotLight state, so it is highlighted even when it
            // is not selected.
            if (this.HotTrackingItemIndex == e.Index)
                state |= DrawItemState.HotLight;

            // No image is drawn (null image, index -1), only text with the list box font and
            // colors.
            StiControlPaint.DrawItem(gp, rect, state, txt, null, -1, this.ListBoxItems.Font, 
                this.ListBoxItems.BackColor, this.ListBoxItems.ForeColor, this.ListBoxItems.RightToLeft);
        }

        /// <summary>
        /// Invalidates the item of the internal control.
        /// </summary>
        private void InvalidateItem(int index)
        {
            // Returns for a missing list box, for -1, and for indexes past the end, such as a hot
            // index kept after the items were cleared.
            if (this.ListBoxItems == null || index == -1 || index >= this.ListBoxItems.Items.Count)
                return;

            Rectangle rect = this.ListBoxItems.GetItemRectangle(index);
            this.ListBoxItems.Invalidate(rect);
        }

        private void ListBoxItems_MouseMove(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when no item lies under the point, which clears the hot
            // row through the setter.
            var index = this.ListBoxItems.IndexFromPoint(this.PointToClient(Cursor.Position));

            if (index != this.HotTrackingItemIndex)
                this.HotTrackingItemIndex = index;
        }

        private void ListBoxItems_MouseLeave(object sender, EventArgs e)
        {
            // Resetting to -1 keeps a row from staying highlighted after the mouse has left the
            // list.
            if (this.HotTrackingItemIndex != -1)
                this.HotTrackingItemIndex = -1; 
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var gp = e.Graphics;
            var rect = this.ClientRectangle;
            // The stroke width follows the scale factor, for example 2 at factor 1 and 3 at factor
            // 1.5.
            float penSize = 2 * (float)StiScale.Factor;

            // Custom colors, when set, take precedence over the theme colors.
            var backColor = this.CustomBackColor ?? StiUX.GetInputBackground(this.ControlTheme);
            var borderColor=this.CustomBorderColor ?? StiUX.GetInputBorder(this.ControlTheme);

            Stimulsoft.Base.Drawing.StiDrawing.FillRoundedRactangle(gp, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), backColor, penSize, true);
            // The border is inset by half a pixel and shrunk by one so the stroke stays inside the
            // client area.
            Stimulsoft.Base.Drawing.StiDrawing.DrawRoundedRactangle(gp, new RectangleF(rect.X + 0.5f, rect.Y + 0.5f, rect.Width - 1, rect.Height - 1), borderColor, penSize, true);
        }

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // Removing the list box from Controls before base.Dispose keeps the form from
                // disposing it as a child control and drops the handlers this form added.
                this.DetachListBox();
            }

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Sets the location of the popup form.
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        /// <param name="width">The given width.</param>
        /// <param name="height">The given height.</param>
        public override void SetLocation(int x, int y, int width, int height)
        {
            // After the base class places the form, padding of I2 on every side keeps the docked
            // list box inside the border painted by OnPaintBackground.
            base.SetLocation(x, y, width, height);

            this.DockPadding.Left = StiScaleUI.I2;
            this.DockPadding.Top = StiScaleUI.I2;
            this.DockPadding.Right = StiScaleUI.I2;
            this.DockPadding.Bottom = StiScaleUI.I2;
        }

        /// <summary>
        /// Adds a collection of items to the list box of the popup form.
        /// </summary>
        /// <param name="items">The collection of items to be added.</param>
        public void SetItems(ListBox.ObjectCollection items, object dataSource)
        {
            this.ListBoxItems.Items.Clear();
            // DataSource is assigned only after the items have been copied.
            this.ListBoxItems.Items.AddRange(items);
            this.ListBoxItems.DataSource = dataSource;
        }

        /// <summary>
        /// Returns the list box items size.
        /// </summary>
        /// <param name="maxDropDownItems">The maximum count of drop down items.</param>
        public Size GetItemsSize(int maxDropDownItems)
        {
            // An empty list gives zero width and one row of height, without the padding added
            // below.
            if (this.ListBoxItems.Items.Count == 0)
                return new Size(0, this.ListBoxItems.ItemHeight);

            var width = 0;
            maxDropDownItems = Math.Min(maxDropDownItems, this.ListBoxItems.Items.Count);
            // Height covers at most maxDropDownItems items. For example, 3 items of height 20 give 60, plus I2 on top
            // and bottom (64 when I2 is 2).
            var height = maxDropDownItems * this.ListBoxItems.ItemHeight;

            // Null items are skipped; each remaining item's text is measured in the list box font
            // and the widest one is kept.
            foreach (var item in this.ListBoxItems.Items.Cast<object>().Where(i => i != null))
            {
                var size = TextRenderer.MeasureText(item.ToString(), this.ListBoxItems.Font);
                width = Math.Max(width, size.Width);
            }

            // I10 is added to the widest text as a horizontal margin, and I2 twice to the height
            // for the top and bottom dock padding.
            return new Size(width + StiScaleUI.I10, height + StiScaleUI.I2 * 2);
        }

        /// <summary>
        /// Detaches internal list box.
        /// </summary>
        public void DetachListBox()
        {
            // The early return lets Dispose call this after ListBoxItems has been set to null.
            if (this.ListBoxItems == null)
                return;

            if (this.Controls.Contains(this.ListBoxItems))
                this.Controls.Remove(this.ListBoxItems);

            // Unsubscribing with new delegate instances works because delegates with the same
            // target and method compare equal.
            this.ListBoxItems.DoubleClick -= new EventHandler(this.ListBoxItems_DoubleClick);
            this.ListBoxItems.Click -= new EventHandler(this.ListBoxItems_Click);
            this.ListBoxItems.DrawItem -= new DrawItemEventHandler(this.ListBoxItems_DrawItem);
            this.ListBoxItems.MouseMove -= new MouseEventHandler(this.ListBoxItems_MouseMove);
            this.ListBoxItems.MouseLeave -= new EventHandler(this.ListBoxItems_MouseLeave);
        }
        #endregion
    }
}
