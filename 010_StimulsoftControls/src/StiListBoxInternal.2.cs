/*
 * A Windows Forms list box that paints all of its items itself. OnPaint draws each item whose
 * rectangle meets the clip area by calling OnDrawItem. OnDrawItem draws a background, then either
 * a StiFontItem or an optional ImageList image followed by text. Each item's look comes from a
 * DrawItemState built by GetItemState from the hot-tracked index, the selected index and Enabled.
 * Mouse and selection handlers update those indices and invalidate only the affected item
 * rectangles. When OverrideColors is true, colors come from ControlTheme and BackFill, and the
 * native scrollbar is given a light or dark theme once the window handle exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiListBoxInternal : ListBox, IStiControlTheme, IStiVisualThemeControl
    {
        #region Fields
        /// <summary>
        /// A null theme makes ApplyScrollBarTheme follow the global StiUX.IsDark setting.
        /// </summary>
        private StiControlTheme? controlTheme;
        private Color? controlAccentColor;
        /// <summary>
        /// Index of the item under the cursor, or -1 for none; GetItemState adds HotLight to the
        /// item with this index.
        /// </summary>
        private int hotTrackingIndex = -1;
        /// <summary>
        /// The last selection seen by OnSelectedIndexChanged, kept so the previously selected item
        /// can be repainted without its highlight.
        /// </summary>
        private int currentSelectedIndex = -1;
        private bool overrideItemHeight = false;
        private ImageList imageList = null;
        private bool useFirstImage;
        /// <summary>
        /// While true, the ForeColor and BackColor getters return theme colors instead of stored
        /// values, and text drawing passes null instead of ForeColor to StiControlPaint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool OverrideColors { get; set; } = true;

        private bool isMouseOver = false;

        /// <summary>
        /// Used by ApplyScrollBarTheme to switch the native scrollbar between the dark and light
        /// Explorer visual styles.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern int SetWindowTheme(IntPtr handle, string subAppName, string subIdList);
        #endregion

        #region IStiControlTheme.ControlTheme
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // Refreshing only on a real change avoids recoloring when the same theme is
                // assigned again.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.RefreshThemeColors();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return this.controlAccentColor;
            }
            set
            {
                if (this.controlAccentColor != value)
                {
                    this.controlAccentColor = value;
                    this.RefreshThemeColors();
                }
            }
        }

        public virtual void RefreshThemeColors()
        {
            // Both values are written into the base properties, so they still apply if
            // OverrideColors is later turned off.
            this.ForeColor = StiUX.GetInputForeground(this.ControlTheme);
            this.BackColor = StiFillHelper.GetColor(BackFill, ControlTheme);
            // Does nothing before the handle exists, so OnHandleCreated calls it again.
            this.ApplyScrollBarTheme();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised by OnDrawItem in place of all built-in item painting, but only while IsOwnerDraw
        /// is true.
        /// </summary>
        public event DrawItemEventHandler CustomDrawItem;
        #endregion

        #region Properties.Hide
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            get
            {
                // While overriding, the getter reports StiUX.DefaultItemHeight and the setter
                // drops writes, so callers cannot change the row height.
                if (this.OverrideItemHeight)
                    return StiUX.DefaultItemHeight;
                return base.ItemHeight;
            }
            set
            {
                if (!this.OverrideItemHeight)
                    base.ItemHeight = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OverrideItemHeight
        {
            get
            {
                return this.overrideItemHeight;
            }
            set
            {
                if (this.overrideItemHeight != value)
                {
                    this.overrideItemHeight = value;
                    // Turning the override on pushes the default height into the base; turning it
                    // off leaves the current base height as it is.
                    this.UpdateItemHeight();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawMode DrawMode
        {
            get
            {
                // Always owner-drawn fixed; the constructor sets the base value, and writes
                // through this property are ignored.
                return System.Windows.Forms.DrawMode.OwnerDrawFixed;
            }
            set
            {
                //do nothing
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                // Declared with new, so writes through a ListBox-typed reference still reach the
                // base property.
                return System.Windows.Forms.BorderStyle.None;
            }
            set
            {
                //do nothing
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IntegralHeight
        {
            get
            {
                return false;
            }
            set
            {
                //do nothing
            }
        }


        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public ImageList ImageList
        {
            get
            {
                return imageList;
            }
            set
            {
                if (this.imageList != value)
                {
                    this.imageList = value;

                    // A change of images moves the text offset, so the whole list is repainted.
                    Invalidate();
                }
            }
        }


        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool UseFirstImage
        {
            get
            {
                return useFirstImage;
            }
            set
            {
                if (useFirstImage != value)
                {
                    useFirstImage = value;
                    
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsMouseOver
        {
            get
            {
                return this.isMouseOver;
            }
            set
            {
                if (this.isMouseOver != value)
                {
                    this.isMouseOver = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Properties.Hide
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                // Returns the theme item foreground, whatever value was stored through the setter.
                if (this.OverrideColors)
                    return StiUX.ItemForeground;
                else
                    return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                if (this.OverrideColors)
                    return StiFillHelper.GetColor(BackFill, ControlTheme);
                else
                    return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion

        #region Fields
        private StiFill backFill = StiFill.InputBackground;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFill BackFill
        {
            get
            {
                return this.backFill;
            }
            set
            {
                if (this.backFill != value)
                {
                    this.backFill = value;
                    // Writes the new fill color into the base BackColor so it stays in step when
                    // OverrideColors is false.
                    this.BackColor = StiFillHelper.GetColor(BackFill, ControlTheme);
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Fields
        private bool roundItemCorners = true;
        #endregion

        #region Properties
        [Category("Stimulsoft")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RoundItemCorners
        {
            get
            {
                return this.roundItemCorners;
            }
            set
            {
                if (this.roundItemCorners != value)
                {
                    this.roundItemCorners = value;

                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Properties.Hide
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsOwnerDraw { get; set; }
        #endregion

        #region Methods
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Invalidates the old item so its highlight is cleared. Example: moving the selection
            // from 2 to 5 invalidates item 2, then item 5, then stores 5. A value of -1 on either
            // side is skipped by InvalidateItem.
            if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
                this.InvalidateItem(this.currentSelectedIndex);

            base.OnSelectedIndexChanged(e);
            this.InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The constructor runs before the handle exists, so the item height and scrollbar
            // theme are applied again here.
            this.UpdateItemHeight();
            this.ApplyScrollBarTheme();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Reapplies the default row height after a font change, in case the base recalculated
            // it from the new font.
            this.UpdateItemHeight();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Custom drawing takes priority and runs even for index -1, so handlers must check
            // e.Index themselves.
            if (this.CustomDrawItem != null && this.IsOwnerDraw)
            {
                this.CustomDrawItem(this, e);
                return;
            }

            if (e.Index == -1)
                return;

            var rect = e.Bounds;
            // Shrinking the rectangle by 1 pixel on each side leaves a 2-pixel gap between the
            // rounded backgrounds of adjacent items.
            if (this.RoundItemCorners)
                rect.Inflate(-1, -1);

            this.OnDrawItemBackground(e, rect);

            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                // Insets the content by StiScaleUI.I4 from the left edge of the background.
                rect.X += StiScaleUI.I4;
                rect.Width -= StiScaleUI.I4;

                object item = this.Items[e.Index];
                // Font items draw themselves and never get an ImageList image.
                if (item is StiFontItem fontItem)
                {
                    this.OnDrawFontItemText(e, rect, fontItem);
                    return;
                }

                // Returns the text rectangle moved past the drawn image, or unchanged when no
                // image applies.
                rect = this.OnDrawItemImage(e, rect);
                this.OnDrawItemText(e, rect, item.ToString());
            }
        }

        public virtual void OnDrawItemBackground(DrawItemEventArgs e, Rectangle rect)
        {
            var state = this.GetItemState(e);
            var g = e.Graphics;

            this.OnDrawItemBackground(g, state, rect);
        }

        public virtual void OnDrawItemBackground(Graphics g, DrawItemState state, Rectangle rect)
        {
            // The color is chosen from the item state (hot, selected, disabled) against the
            // control's BackColor.
            var color = StiControlPaint.GetItemBackground(state, this.BackColor);
            if (this.RoundItemCorners)
            {
                StiButtonHelper.DrawButtonBackground(g, rect, color, StiUX.DefaultItemCornerRadius);
                return;
            }

            StiDrawing.FillRectangle(g, color, rect);
        }

        public virtual Rectangle OnDrawItemImage(DrawItemEventArgs e, Rectangle rect)
        {
            // With UseFirstImage, every item shows image 0; otherwise the image index equals the
            // item index.
            var index = this.UseFirstImage
                ? 0 //has no index, use first image
                : e.Index;

            // If there is no image list or no image at that index, the rectangle comes back
            // unchanged and the text keeps its left inset.
            if (this.ImageList == null || index < 0 || index >= this.imageList.Images.Count)
                return rect;

            // Centres the image vertically. Example: for a 24-pixel row and a 16-pixel image, the
            // top is rect.Y + (24 - 16) / 2 = rect.Y + 4.
            var rectImage = new Rectangle(
                rect.X + 1,
                rect.Y + ((rect.Height - this.imageList.ImageSize.Height) / 2),
                this.imageList.ImageSize.Width,
                this.imageList.ImageSize.Height);

            this.imageList.Draw(e.Graphics, rectImage.X, rectImage.Y, rectImage.Width, rectImage.Height, index);

            // The text moves right by the image width plus StiScaleUI.I2. Example: a 16-pixel
            // image moves it by 16 + I2.
            var gap = this.imageList.ImageSize.Width + StiScaleUI.I2;

            rect.X += gap;
            rect.Width -= gap;

            return rect;
        }

        public virtual void OnDrawItemText(DrawItemEventArgs e, Rectangle rect, string str)
        {
            this.OnDrawItemText(e, rect, this.Font, str);
        }

        public virtual void OnDrawItemText(DrawItemEventArgs e, Rectangle rect, Font font, string str)
        {
            DrawItemState state = this.GetItemState(e);

            // One line only, vertically centred, cut with an ellipsis when too wide.
            var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            // Passing null lets StiControlPaint pick the color from the state alone; otherwise the
            // stored ForeColor is passed.
            var color = StiControlPaint.GetItemForeground(state, this.OverrideColors ? null : (Color?)this.ForeColor);

            TextRenderer.DrawText(e.Graphics, str, font, rect, color, flags);
        }

        /// <summary>
        /// Draws a line in a bold copy of the control font, created and disposed on each call, with
        /// the same colors and flags as item text.
        /// </summary>
        public virtual void OnDrawHeader(DrawItemEventArgs e, Rectangle rect, string str)
        {
            DrawItemState state = this.GetItemState(e);
            var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            using (Font font = new Font(this.Font, FontStyle.Bold))
            {
                var color = StiControlPaint.GetItemForeground(state, this.OverrideColors ? null : (Color?)this.ForeColor);

                TextRenderer.DrawText(e.Graphics, str, font, rect, color, flags);
            }
        }

        internal virtual void OnDrawFontItemText(DrawItemEventArgs e, Rectangle rect, StiFontItem item)
        {
            DrawItemState state = this.GetItemState(e);
            
            // Same color rule as plain text, handed to the font item's own Draw method.
            var color = StiControlPaint.GetItemForeground(state, this.OverrideColors ? null : (Color?)this.ForeColor);

            item.Draw(e.Graphics, rect, color);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Hot tracking reads the current cursor position itself rather than using e.Location.
            RefreshHotTracking();
            // A change of IsMouseOver invalidates the whole control.
            this.IsMouseOver = this.ClientRectangle.Contains(e.Location);            
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Re-runs hot tracking so the highlight follows the cursor as it leaves the control.
            RefreshHotTracking();
            this.IsMouseOver = false;
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            RefreshHotTracking();
        }


        protected override void WndProc(ref Message m)
        {
            // Because the control paints itself, the whole client area is repainted after each
            // vertical scroll message so the items shown match the new scroll position.
            base.WndProc(ref m);

            var WM_VSCROLL = 0x115;
            if (m.Msg == WM_VSCROLL)
                this.Invalidate();  
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Items are laid out top to bottom. Once at least one item has been drawn, the first
            // later item outside the clip area ends the loop. Example: with a clip over items 3–5,
            // items 0–2 are skipped, 3–5 are drawn, and the loop stops at 6.
            var updated = false;

            for (int i = 0; i < this.Items.Count; i++)
            {
                var bounds = this.GetItemRectangle(i);

                if (bounds.IntersectsWith(e.ClipRectangle))
                {
                    this.OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, bounds, i, this.GetItemState(i)));
                    updated = true;
                    continue;
                }

                if (updated)
                    break;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Fills the entire client area, including the space below the last item, with the
            // state-dependent background.
            StiDrawing.FillRectangle(e.Graphics, this.GetBackground(), this.ClientRectangle);
        }

        internal DrawItemState GetItemState(DrawItemEventArgs e)
        {
            return this.GetItemState(e.Index);
        }

        /// <summary>
        /// Flags are combined. Example: a hot, selected item in a disabled control gets HotLight |
        /// Selected | Disabled.
        /// </summary>
        private DrawItemState GetItemState(int index)
        {
            var state = DrawItemState.None;

            if (this.hotTrackingIndex == index)
                state |= DrawItemState.HotLight;

            if (this.SelectedIndex == index)
                state |= DrawItemState.Selected;

            if (!this.Enabled)
                state |= DrawItemState.Disabled;

            return state;
        }

        /// <summary>
        /// The disabled background applies only while OverrideColors is true; otherwise BackColor
        /// is used in every state.
        /// </summary>
        protected virtual Color GetBackground()
        {
            if (this.OverrideColors)
            {
                if (!this.Enabled)
                    return StiUX.GetInputBackgroundDisabled(this.ControlTheme);
                else
                    return StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
            }
            else
                return this.BackColor;
        }

        /// <summary>
        /// Draws every item with DrawItemState.Default, ignoring hot-tracking and selection, and
        /// without a clip test.
        /// </summary>
        private void PaintItems(Graphics g)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                var bounds = this.GetItemRectangle(i);

                this.OnDrawItem(new DrawItemEventArgs(g, this.Font, bounds, i, DrawItemState.Default));
            }
        }

        /// <summary>
        /// Skips -1 and indices past the end, such as a stale index left after items were removed.
        /// </summary>
        private void InvalidateItem(int index)
        {
            if ((index == -1) || (index >= this.Items.Count))
                return;

            var bounds = this.GetItemRectangle(index);

            this.Invalidate(bounds);
        }

        private void RefreshHotTracking()
        {
            // Cursor.Position is in screen coordinates and is converted to client coordinates
            // first.
            var pt = this.PointToClient(Cursor.Position);
            var index = this.IndexFromPointV2(pt);

            if (this.hotTrackingIndex == index)
                return; //without changes

            // Both the old and the new hot items are invalidated, so one loses its highlight and
            // the other gains it.
            var prevHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = index;

            this.InvalidateItem(prevHotTrackingIndex);
            this.InvalidateItem(this.hotTrackingIndex);
        }

        private void ApplyScrollBarTheme()
        {
            if (!IsHandleCreated)
                return;

            // Dark when the theme is explicitly Dark, or when no theme is set and StiUX reports a
            // dark UI.
            var dark = ControlTheme == StiControlTheme.Dark || (ControlTheme == null && StiUX.IsDark);
            SetWindowTheme(Handle, dark ? "DarkMode_Explorer" : "Explorer", null);
        }

        private void UpdateItemHeight()
        {
            // Writes only when the value differs, so repeated calls do not set the base height
            // again.
            if (this.OverrideItemHeight && base.ItemHeight != StiUX.DefaultItemHeight)
                base.ItemHeight = StiUX.DefaultItemHeight;
        }

        /// <summary>
        /// Returns -1 unless IndexFromPoint gives an index in range and pos.Y lies within that
        /// item's rectangle, with Bottom included.
        /// </summary>
        protected int IndexFromPointV2(Point pos)
        {
            var index = this.IndexFromPoint(pos);
            if (index < 0 || index >= this.Items.Count)
                return -1;

            var rect = this.GetItemRectangle(index);

            if (pos.Y < rect.Y || pos.Y > rect.Bottom)
                return -1;

            return index;
        }
        #endregion

        public StiListBoxInternal()
        {
            // UserPaint sends painting to OnPaint and OnPaintBackground, AllPaintingInWmPaint
            // keeps the background in the same paint pass, and double buffering draws off screen
            // before the result is shown.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            // Goes through base because the overriding and hiding properties of this class ignore
            // writes.
            base.BorderStyle = System.Windows.Forms.BorderStyle.None;
            base.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            base.IntegralHeight = false;
            // Setting this to true runs UpdateItemHeight, which sets the base height to
            // StiUX.DefaultItemHeight.
            this.OverrideItemHeight = true;

            // Sets the initial theme colors; the scrollbar part waits until the handle exists.
            this.RefreshThemeColors();
        }
    }
}
