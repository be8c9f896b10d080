/*
 * Provides a WinForms list box that paints every row itself, with theme-driven colors, rounded
 * highlight backgrounds, optional images and hot tracking of the row under the cursor. Theme,
 * accent and fill setters feed RefreshThemeColors, which writes the base colors and, once a window
 * handle exists, pushes a light or dark scroll bar theme to the native window. OnPaint walks the
 * rows that intersect the clip rectangle and sends each through OnDrawItem, which draws the
 * background, then the image, then the text. GetItemState rebuilds each row's hover, selection and
 * disabled flags from fields. Mouse and selection handlers keep hotTrackingIndex and
 * currentSelectedIndex current and invalidate only the rows whose state changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls;

/// <summary> 
/// ListBox with support theme.
/// </summary>
[ToolboxItem(false)]
public class StiListBoxInternal : ListBox, IStiControlTheme, IStiVisualThemeControl
{
    #region IStiControlTheme

    /// <summary>
    /// Null means no explicit theme; ApplyScrollBarTheme then falls back to the global StiUX.IsDark
    /// setting.
    /// </summary>
    private StiControlTheme? controlTheme;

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
            if (this.controlTheme != value)
            {
                this.controlTheme = value;
                // Reapplies colors and the scroll bar theme only on a real change, so assigning
                // the same theme again does no repaint work.
                this.RefreshThemeColors();
            }
        }
    }

    private Color? controlAccentColor;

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
                // Changing the accent runs the same full refresh as a theme change.
                this.RefreshThemeColors();
            }
        }
    }

    /// <summary>
    /// Writes through base so the stored colors stay in sync with the theme; while OverrideColors
    /// is true the ForeColor and BackColor getters below still compute their own values.
    /// </summary>
    public virtual void RefreshThemeColors()
    {
        base.ForeColor = StiUX.GetInputForeground(this.ControlTheme);
        base.BackColor = StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
        this.ApplyScrollBarTheme();
    }

    #endregion

    /// <summary>
    /// Used instead of the normal drawing path only when IsOwnerDraw is also true; the handler must
    /// then paint the whole row, background included.
    /// </summary>
    public event DrawItemEventHandler CustomDrawItem;

    /// <summary>
    /// Gets or sets the height of an item in the ListBox.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int ItemHeight
    {
        get
        {
            // While the override is on, callers always read the shared default height and their
            // writes are dropped, so rows keep a uniform size.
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

    private bool overrideItemHeight;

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
                // Turning the override on resizes the rows at once; turning it off leaves
                // base.ItemHeight at the default until a caller assigns a new height.
                this.UpdateItemHeight();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating how to draw the items in the ListBox.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override DrawMode DrawMode
    {
        get
        {
            // Always reports OwnerDrawFixed and ignores writes, because OnPaint and OnDrawItem
            // assume fixed-height rows drawn by this class.
            return DrawMode.OwnerDrawFixed;
        }
        set
        { }
    }

    /// <summary> 
    /// Gets or sets the border style for the ListBox.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new BorderStyle BorderStyle
    {
        get
        {
            // Hides the base property so callers cannot add a border; the constructor sets the
            // real base value once.
            return BorderStyle.None;
        }
        set
        { }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new bool IntegralHeight
    {
        get
        {
            // Pinned to false so the control can be sized freely without snapping to whole rows.
            return false;
        }
        set
        { }
    }

    /// <summary>
    /// Gets or sets an image list used to draw images next to each item.
    /// </summary>
    [Category("Stimulsoft")]
    [DefaultValue(null)]
    public ImageList ImageList
    {
        get
        {
            return this.imageList;
        }
        set
        {
            if (this.imageList != value)
            {
                this.imageList = value;
                // Repaints so rows pick up the new images at once.
                this.Invalidate();
            }
        }
    }

    private ImageList imageList;

    /// <summary>
    /// Gets or sets use the first image or the image corresponding to the item index.
    /// </summary>
    [Category("Stimulsoft")]
    [DefaultValue(false)]
    public bool UseFirstImage
    {
        get
        {
            return this.useFirstImage;
        }
        set
        {
            if (this.useFirstImage != value)
            {
                this.useFirstImage = value;
                // When true every row shows image 0; when false row N shows image N, and rows past
                // the end of the list get no image.
                this.Invalidate();
            }
        }
    }

    private bool useFirstImage;

    /// <summary>
    /// Gets a value indicating whether the mouse is currently over the list box.
    /// </summary>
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
                // Invalidates the whole control whenever the cursor enters or leaves the client
                // area.
                this.Invalidate();
            }
        }
    }

    private bool isMouseOver;
    /// <summary>
    /// Index of the row under the cursor, or -1 when the cursor is over no row.
    /// </summary>
    private int hotTrackingIndex = -1;
    /// <summary>
    /// Last selected index this control has repainted for, kept so the old row can be redrawn
    /// without its highlight when the selection moves.
    /// </summary>
    private int currentSelectedIndex = -1;

    /// <summary>
    /// Gets or sets the foreground color of the ListBox.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
        get
        {
            // While OverrideColors is on, the theme's item foreground is returned whatever was
            // assigned.
            if (this.OverrideColors)
                return StiUX.ItemForeground;

            return base.ForeColor;
        }
        set
        {
            base.ForeColor = value;
        }
    }

    /// <summary>
    /// Gets or sets the background color for the ListBox.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get
        {
            // Computed from BackFill and the current theme on each read, so it tracks theme
            // changes without a stored value.
            if (this.OverrideColors)
                return StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
            
            return base.BackColor;
        }
        set
        {
            base.BackColor = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool OverrideColors { get; set; } = true;

    /// <summary>
    /// Default fill is the input background, matching other input controls.
    /// </summary>
    private StiFill backFill = StiFill.InputBackground;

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
                // Also stores the resolved color in the base so the native list matches before the
                // next paint.
                base.BackColor = StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
                this.Invalidate();
            }
        }
    }

    /// <summary>
    /// Defaults to rounded corners; OnDrawItem shrinks each row by one pixel when this is on.
    /// </summary>
    private bool roundItemCorners = true;

    /// <summary>
    /// Gets or sets whether to round corners of items.
    /// </summary>
    [Browsable(false)]
    [Category("Stimulsoft")]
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

    /// <summary> 
    /// Creates a new StiListBoxInternal.
    /// </summary>
    public StiListBoxInternal()
    {
        // UserPaint together with AllPaintingInWmPaint routes all painting through OnPaint and
        // OnPaintBackground, and double buffering avoids flicker when rows repaint.
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(ControlStyles.UserPaint, true);

        // Writes the base value directly because the new BorderStyle property ignores writes.
        base.BorderStyle = BorderStyle.None;
        
        base.DrawMode = DrawMode.OwnerDrawFixed;
        base.IntegralHeight = false;
        // The setter changes the flag from false to true, which applies the default item height in
        // UpdateItemHeight.
        this.OverrideItemHeight = true;
        this.RefreshThemeColors();
    }

    /// <summary>
    /// Gets or sets a value that indicates whether OwnerDraw mode is enabled.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool IsOwnerDraw { get; set; }

    /// <summary> 
    /// Raises the System.Windows.Forms.ListBox.SelectedIndexChanged event.
    /// </summary>
    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        // Redraws the previously selected row first so its highlight is cleared; the check skips
        // this when nothing was selected or the index did not change.
        if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
            this.InvalidateItem(this.currentSelectedIndex);

        base.OnSelectedIndexChanged(e);
        this.InvalidateItem(this.SelectedIndex);
        // Stored only after both rows are invalidated, so the comparison above always sees the
        // previous selection.
        this.currentSelectedIndex = this.SelectedIndex;
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.HandleCreated event.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);

        // Item height and scroll bar theme need a native window, so they are applied again once it
        // exists.
        this.UpdateItemHeight();
        this.ApplyScrollBarTheme();
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.FontChanged event.
    /// </summary>
    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        this.UpdateItemHeight();
    }

    /// <summary>
    /// Draws an item of the ListBox.
    /// </summary>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        // Owner drawing needs both a subscriber and IsOwnerDraw; in that case the handler also
        // gets index -1 calls, which the built-in path skips.
        if (this.CustomDrawItem != null && this.IsOwnerDraw)
        {
            this.CustomDrawItem(this, e);
            return;
        }
        else if (e.Index == -1)
        {
            return;
        }

        var rect = e.Bounds;

        // Shrinks the row by one pixel per side so rounded backgrounds of neighbouring rows do not
        // touch: bounds 0,0,100,24 become 1,1,98,22.
        if (this.RoundItemCorners)
            rect.Inflate(-1, -1);

        this.OnDrawItemBackground(e, rect);

        // The background is painted before this range check, so an out-of-range index still gets a
        // background but no content.
        if ((e.Index >= 0) && (e.Index < this.Items.Count))
        {
            // Indents content by StiScaleUI.I4 from the row's left edge while keeping its right
            // edge.
            rect.X += StiScaleUI.I4;
            rect.Width -= StiScaleUI.I4;

            var item = this.Items[e.Index];
            // Font items draw their own preview and never get an image from the image list.
            if (item is StiFontItem fontItem)
            {
                this.OnDrawFontItemText(e, rect, fontItem);
            }
            else
            {
                // Text starts after the image, if one was drawn.
                rect = this.OnDrawItemImage(e, rect);
                this.OnDrawItemText(e, rect, item.ToString());
            }
        }
    }

    /// <summary>
    /// Draw background.
    /// </summary>
    public virtual void OnDrawItemBackground(DrawItemEventArgs e, Rectangle rect)
    {
        var state = this.GetItemState(e);
        var g = e.Graphics;

        // The Graphics overload lets subclasses paint a row background without a
        // DrawItemEventArgs.
        this.OnDrawItemBackground(g, state, rect);
    }

    /// <summary>
    /// Draw background.
    /// </summary>
    public virtual void OnDrawItemBackground(Graphics g, DrawItemState state, Rectangle rect)
    {
        // The row color comes from the state flags and the control's BackColor, so hover and
        // selection backgrounds follow the theme.
        var backColor = StiControlPaint.GetItemBackground(state, this.BackColor);
        
        if (this.RoundItemCorners)
        {
            StiButtonHelper.DrawButtonBackground(g, rect, backColor, StiUX.DefaultItemCornerRadius);
            return;
        }
        
        StiDrawing.FillRectangle(g, backColor, rect);
    }

    /// <summary>
    /// Draw image.
    /// </summary>
    public virtual Rectangle OnDrawItemImage(DrawItemEventArgs e, Rectangle rect)
    {
        // Picks image 0 or the image matching the row index; if the image list is missing or the
        // index is outside it, the rectangle comes back unchanged.
        var index = this.UseFirstImage ? 0 : e.Index;

        if (this.ImageList == null ||
            index < 0 ||
            index >= this.imageList.Images.Count)
            return rect;

        // Centres the image vertically: a 24-pixel row with a 16-pixel image puts its top 4 pixels
        // below the row top.
        var imageRect = new Rectangle(
            rect.X + 1,
            rect.Y + (rect.Height - this.imageList.ImageSize.Height) / 2,
            this.imageList.ImageSize.Width,
            this.imageList.ImageSize.Height);

        this.imageList.Draw(
            e.Graphics,
            imageRect.X,
            imageRect.Y,
            imageRect.Width,
            imageRect.Height,
            index);

        // Returns the rectangle moved right past the image plus a StiScaleUI.I2 gap, e.g. a
        // 16-pixel image shifts text by 16 + I2.
        var add = this.imageList.ImageSize.Width + StiScaleUI.I2;

        rect.X += add;
        rect.Width -= add;

        return rect;
    }

    /// <summary>
    /// Draw item text.
    /// </summary>
    public virtual void OnDrawItemText(DrawItemEventArgs e, Rectangle rect, string str)
    {
        this.OnDrawItemText(e, rect, this.Font, str);
    }

    /// <summary> 
    /// Draw item text.
    /// </summary>
    public virtual void OnDrawItemText(DrawItemEventArgs e, Rectangle rect, Font font, string str)
    {
        var state = this.GetItemState(e);

        // Keeps text on one line and trims it with an ellipsis when it is wider than the row.
        var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
        
        // With OverrideColors on, null lets StiControlPaint pick the themed color for the state;
        // otherwise the control's ForeColor is used.
        var foreColor = StiControlPaint.GetItemForeground(state, this.OverrideColors ? null : (Color?)this.ForeColor);
		TextRenderer.DrawText(e.Graphics, str, font, rect, foreColor, flags);
    }

    /// <summary>
    /// Draw header.
    /// </summary>
    public virtual void OnDrawHeader(DrawItemEventArgs e, Rectangle rect, string str)
    {
        var state = this.GetItemState(e);
        var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
        // The bold font is created for each call and disposed right after drawing.
        using (var textFont = new Font(this.Font, FontStyle.Bold)) 
        {
            var foreColor = StiControlPaint.GetItemForeground(state, this.OverrideColors ? null : (Color?)this.ForeColor);
            TextRenderer.DrawText(e.Graphics, str, textFont, rect, foreColor, flags);
        }
    }

    internal virtual void OnDrawFontItemText(DrawItemEventArgs e, Rectangle rect, StiFontItem item)
    {
        var state = this.GetItemState(e);
        var foreColor = StiControlPaint.GetItemForeground(state, this.OverrideColors ? null : (Color?)this.ForeColor);

        // The item draws itself with the state-dependent color resolved above.
        item.Draw(e.Graphics, rect, foreColor);
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.MouseMove event.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        // Hot tracking reads the cursor position itself, so the same call serves move, leave and
        // hover events.
        this.RefreshHotTracking();

        // Set after hot tracking so hovering state and the hovered row are both current before the
        // next paint.
        this.IsMouseOver = this.ClientRectangle.Contains(e.Location);
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.MouseLeave event.
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        // Recomputes the hovered row from the cursor's current position rather than clearing it
        // outright.
        this.RefreshHotTracking();

        this.IsMouseOver = false;
    }

    protected override void OnMouseHover(EventArgs e)
    {
        base.OnMouseHover(e);
        this.RefreshHotTracking();
    }

    protected override void WndProc(ref Message m)
    {
        // Runs the base handler first so scrolling has finished before the full repaint.
        base.WndProc(ref m);

        const int WM_VSCROLL = 0x0115;

        if (m.Msg == WM_VSCROLL)
        {
            // After a vertical scroll the whole client area is repainted so every row is drawn at
            // its new position.
            this.Invalidate();
        }
    }

    /// <summary> 
    /// Paints the ListBox.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        var paintMode = false;

        // Rows lie top to bottom in index order, so once a row has been drawn the first
        // non-intersecting row ends the visible run and the loop stops; with a clip over rows 3 to
        // 5, rows 0 to 2 are skipped, 3 to 5 drawn, and row 6 ends the loop.
        for (int i = 0; i < this.Items.Count; i++)
        {
            var itemRect = this.GetItemRectangle(i);
            if (itemRect.IntersectsWith(e.ClipRectangle))
            {
                this.OnDrawItem(new DrawItemEventArgs(e.Graphics, this.Font, itemRect, i, this.GetItemState(i)));
                paintMode = true;
            }
            else if (paintMode)
                break;
        }
    }

    /// <summary>
    /// Paints the background of the ListBox.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Fills the whole client area, including space below the last row, with the state-aware
        // background.
        StiDrawing.FillRectangle(e.Graphics, this.GetBackground(), this.ClientRectangle);
    }

    #region Helpers

    internal DrawItemState GetItemState(DrawItemEventArgs e)
    {
        return this.GetItemState(e.Index);
    }

    private DrawItemState GetItemState(int index)
    {
        // Flags combine: the hovered row that is also selected gets HotLight and Selected, and
        // every row also gets Disabled while the control is disabled.
        var state = DrawItemState.None;

        if (this.hotTrackingIndex == index)
            state |= DrawItemState.HotLight;

        if (this.SelectedIndex == index)
            state |= DrawItemState.Selected;

        if (!this.Enabled)
            state |= DrawItemState.Disabled;

        return state;
    }

    protected virtual Color GetBackground()
    {
        if (this.OverrideColors)
        {
            // Disabled controls use the theme's disabled input color in place of the fill.
            if (!this.Enabled)
                return StiUX.GetInputBackgroundDisabled(this.ControlTheme);

            return StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
        }

        return this.BackColor;
    }

    private void PaintItems(Graphics g)
    {
        for (int i = 0; i < this.Items.Count; i++)
        {
            var itemRect = this.GetItemRectangle(i);
            // Passes DrawItemState.Default, but the drawing helpers rebuild the state from the
            // index, so hover and selection still show.
            this.OnDrawItem(new DrawItemEventArgs(g, this.Font, itemRect, i, DrawItemState.Default));
        }
    }

    private void InvalidateItem(int index)
    {
        // Ignores -1 and indexes beyond the current item count, so a stored index stays safe to
        // pass after items are removed.
        if (index == -1)
            return;

        if (index >= this.Items.Count)
            return;

        var rect = this.GetItemRectangle(index);
        this.Invalidate(rect);
    }

    private void RefreshHotTracking()
    {
        // Uses the global cursor position because MouseLeave and MouseHover supply no location.
        var pos = this.PointToClient(Cursor.Position);
        var index = this.IndexFromPointV2(pos);

        if (this.hotTrackingIndex == index)
            return;

        var oldIndex = this.hotTrackingIndex;
        this.hotTrackingIndex = index;

        // Both the old and the new row are redrawn so the hover highlight moves without repainting
        // the whole list.
        this.InvalidateItem(oldIndex);
        this.InvalidateItem(this.hotTrackingIndex);
    }

    private void ApplyScrollBarTheme()
    {
        // Without a handle there is no window to theme; OnHandleCreated calls this again later.
        if (!this.IsHandleCreated)
            return;

        // Dark scroll bars are used for an explicit Dark theme, or when no theme is set and the
        // global UX is dark.
        var isDark =
            this.ControlTheme == StiControlTheme.Dark ||
            (!this.ControlTheme.HasValue && StiUX.IsDark);

        try
        {
            // A null sub-ID list applies the named theme class to the window's scroll bars as a
            // whole.
            SetWindowTheme(
                this.Handle,
                isDark ? "DarkMode_Explorer" : "Explorer",
                null);
        }
        catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
        {
            // Without uxtheme (Mono) the list keeps the runtime's own scroll bars.
        }
    }

    private void UpdateItemHeight()
    {
        if (this.OverrideItemHeight)
        {
            // Assigns only when the height differs, so repeated calls from font or handle changes
            // do not reset the list needlessly.
            if (base.ItemHeight != StiUX.DefaultItemHeight)
                base.ItemHeight = StiUX.DefaultItemHeight;
        }
    }

    [DllImport("uxtheme.dll", CharSet = CharSet.Unicode, ExactSpelling = false)]
    private static extern int SetWindowTheme(
        IntPtr hwnd,
        string pszSubAppName,
        string pszSubIdList);

    /// <summary>
    /// Returns -1 both when the base lookup gives no valid index and when the point's Y falls
    /// outside that row.
    /// </summary>
    protected int IndexFromPointV2(Point pos)
    {
        var idx = this.IndexFromPoint(pos);
        if (idx < 0 || idx >= this.Items.Count)
            return -1;

        // With 20-pixel rows, row 2 spans Y 40 to 60; a point at Y 65 yields -1, and Y 60 is still
        // accepted because the bottom check is inclusive.
        var bounds = this.GetItemRectangle(idx);

        // Если точка не внутри высоты строки — значит ниже/выше реальных строк (пусто)
        if (pos.Y < bounds.Y || pos.Y > bounds.Bottom)
            return -1;

        return idx;
    }
    #endregion
}
