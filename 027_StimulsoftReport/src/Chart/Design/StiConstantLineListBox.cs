/*
 * An owner-painted designer list of StiConstantLines items that draws each row as its axis value,
 * title and a sample stroke, and shows a close button on the row under the cursor. Users can
 * delete rows with Delete or that button, move them with Ctrl+Up/Down, and reorder them by
 * dragging. Mouse moves update hotTrackingIndex and the close-button hover flag, and each change
 * repaints only the affected rectangles. Dragging uses dragOrigin and isDragging: a drag starts
 * once the pointer leaves the system drag rectangle around the press point. On drop, the item is
 * moved to the index of the row that OnDragOver last selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Chart.Design;

public sealed class StiConstantLineListBox : StiItemListBox
{
    #region Fields
    /// <summary>
    /// Location of the last mouse press; IsOutsideDragZone centers the system drag rectangle on it.
    /// </summary>
    private Point dragOrigin;
    /// <summary>
    /// Blocks a second DoDragDrop while one is active; it is cleared on mouse up, drop and drag
    /// leave.
    /// </summary>
    private bool isDragging;

    /// <summary>
    /// Index of the row under the cursor, or -1 when none; it decides which row gets the hover
    /// background and close button.
    /// </summary>
    private int hotTrackingIndex = -1;
    /// <summary>
    /// Selection seen by the last OnSelectedIndexChanged, kept so that row can be repainted when
    /// the selection moves away.
    /// </summary>
    private int currentSelectedIndex = -1;
    private bool isCloseButtonOver;
    #endregion

    #region Properties
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    private bool IsCloseButtonOver
    {
        get
        {
            return isCloseButtonOver;
        }
        set
        {
            // Repaints only on a real change, because the setter runs on every mouse move.
            if (isCloseButtonOver != value)
            {
                isCloseButtonOver = value;
                InvalidateCloseButton();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiConstantLines SelectedConstantLine
    {
        get
        {
            if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
                return null;

            return this.Items[this.SelectedIndex] as StiConstantLines;
        }
        set
        {
            // IndexOf gives -1 for an item not in the list, which clears the selection.
            this.SelectedIndex = value != null ?
                this.Items.IndexOf(value) :
                -1;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowDragItems { get; set; } = true;
    #endregion

    #region Handlers
    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        // Both the previous and the new row are invalidated, since both change background.
        if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
        {
            InvalidateItem(this.currentSelectedIndex);
        }

        base.OnSelectedIndexChanged(e);

        InvalidateItem(this.SelectedIndex);
        this.currentSelectedIndex = this.SelectedIndex;
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        if (e.KeyCode == Keys.Delete)
        {
            e.Handled = true;
            this.DeleteItem();
        }

        // Control.ModifierKeys reads the live keyboard state, so Ctrl must be held when the arrow
        // key is handled.
        if ((e.KeyCode == Keys.Up) && ((Control.ModifierKeys & Keys.Control) > 0))
        {
            e.Handled = true;
            MoveItemUp();
        }

        if ((e.KeyCode == Keys.Down) && ((Control.ModifierKeys & Keys.Control) > 0))
        {
            e.Handled = true;
            MoveItemDown();
        }
    }

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);

        // Scrolling shifts every row, so the whole control is repainted.
        if (StiListBoxPainter.IsVerticalScrollbar(m))
        {
            this.Invalidate();
        }
    }

    #region OnPaint
    protected override void OnPaint(PaintEventArgs e)
    {
        // With no items, a localized placeholder label is painted and the item loop below draws
        // nothing.
        if (this.Items.Count == 0)
        {
            StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Base.Localization.Loc.GetMain("NoElements"));
        }

        // Rows are painted directly by calling OnDrawItem for each item, not only through the list
        // box's own draw-item calls.
        OnPaintItems(e.Graphics);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // The default background fill is replaced by the painter's border, which takes the item
        // count into account.
        StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count, false, false);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        if (e.Index == -1)
            return;

        var line = this.Items[e.Index] as StiConstantLines;
        if (line == null) return;

        var g = e.Graphics;
        bool item_selected = this.SelectedIndex == e.Index;
        bool item_hottracking = e.Index == this.hotTrackingIndex;

        #region Paint Line Colors
        // A transparent line color falls back to DimGray so the sample stroke stays visible;
        // hidden lines are drawn light gray.
        var colorLine = line.LineColor == Color.Transparent ? Color.DimGray : line.LineColor;
        var colorLineLabel = colorLine;
        if (!line.Visible)
        {
            colorLine = Color.LightGray;
        }
        if (!line.TitleVisible || !line.Visible)
        {
            colorLineLabel = Color.LightGray;
        }
        #endregion

        var backgroundColor = StiControlPaint.GetItemBackground(item_selected, item_hottracking, this.Focused);
        var foregroundColor = StiControlPaint.GetItemForeground(item_selected, item_hottracking, this.Focused);

        var rect = e.Bounds;
        // The row shrinks by StiScaleUI.I2 on each side horizontally and by I1 vertically. The
        // first row is then pushed down one pixel and shortened by one, matching the first-row
        // flag passed to PaintCloseButton.
        rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);
        if (e.Index == 0)
        {
            rect.Y++;
            rect.Height--;
        }
        StiButtonHelper.DrawButtonBackground(g, rect, backgroundColor, StiUX.DefaultItemCornerRadius);

        // The hovered row is narrowed by the close-button width so that the title and stroke stop
        // short of the button.
        if (item_hottracking)
        {
            rect.Width -= StiListBoxPainter.CloseButtonWidth;
        }

        OnPaintAxisTitle(g, line, foregroundColor, rect);
        OnPaintAxisValue(line, g, foregroundColor, rect);
        OnPaintConstantLine(g, line, colorLine, rect);

        #region CloseButton
        if (item_hottracking)
        {
            StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, this.IsCloseButtonOver);
        }
        #endregion
    }

    /// <summary>
    /// Measures AxisValue with the list font, or returns Size.Empty for null or blank text. Each of
    /// the three row painters calls this, and Empty means no horizontal offset.
    /// </summary>
    private Size GetAxisValueSize(StiConstantLines line)
    {
        if (!string.IsNullOrWhiteSpace(line.AxisValue))
        {
            return TextRenderer.MeasureText(line.AxisValue, this.Font);
        }
        return Size.Empty;
    }

    private void OnPaintConstantLine(Graphics g, StiConstantLines line, Color lineColor, Rectangle rect)
    {
        // The stroke starts after the axis value text.
        var axisValueSize = GetAxisValueSize(line);
        if (!axisValueSize.IsEmpty)
        {
            rect.X += axisValueSize.Width;
            rect.Width -= axisValueSize.Width;
        }

        // The pen width is clamped between 1 and the row height. For example, LineWidth 0.5
        // becomes 1, and 40 on a 20-pixel row becomes 20.
        var lineWidth = Math.Max(line.LineWidth, 1f);
        if (lineWidth > rect.Height)
        {
            lineWidth = rect.Height;
        }

        using (var pen = new Pen(lineColor, lineWidth))
        {
            pen.DashStyle = StiPenUtils.GetPenStyle(line.LineStyle);

            g.DrawLine(
                pen,
                rect.X + StiScaleUI.I4,
                rect.Y + rect.Height / 2,
                rect.Right - StiScaleUI.I4,
                rect.Y + rect.Height / 2);
        }
    }

    private void OnPaintAxisValue(StiConstantLines line, Graphics g, Color foreground, Rectangle rect)
    {
        var axisValueSize = GetAxisValueSize(line);
        if (axisValueSize.IsEmpty)
            return;

        const TextFormatFlags textFormatFlags = TextFormatFlags.Left
          | TextFormatFlags.EndEllipsis
          | TextFormatFlags.SingleLine
          | TextFormatFlags.VerticalCenter;

        // Centers the value vertically in its own measured box. For example, a row height of 20
        // and a text height of 14 give a Y offset of 3.
        var textRect = new Rectangle(rect.X, rect.Y + ((rect.Height - axisValueSize.Height) / 2), axisValueSize.Width, axisValueSize.Height);
        TextRenderer.DrawText(g, line.AxisValue, this.Font, textRect, foreground, textFormatFlags);
    }

    private void OnPaintAxisTitle(Graphics g, StiConstantLines line, Color foreground, Rectangle rect)
    {
        const TextFormatFlags textFormatFlags = TextFormatFlags.Left
          | TextFormatFlags.EndEllipsis
          | TextFormatFlags.SingleLine
          | TextFormatFlags.VerticalCenter;

        var axisValueSize = GetAxisValueSize(line);
        var rectTitle = rect;
        rectTitle.X += StiScaleUI.I4;
        rectTitle.Width -= StiScaleUI.I4;

        // Top positions keep the upper half of the row and bottom positions the lower half. With a
        // height of 20, top uses Y..Y+10 and bottom uses Y+10..Y+20. Any other position keeps the
        // full height.
        switch (line.Position)
        {
            case StiConstantLines.StiTextPosition.LeftTop:
            case StiConstantLines.StiTextPosition.RightTop:
            case StiConstantLines.StiTextPosition.CenterTop:
                rectTitle.Height /= 2;
                break;

            case StiConstantLines.StiTextPosition.LeftBottom:
            case StiConstantLines.StiTextPosition.RightBottom:
            case StiConstantLines.StiTextPosition.CenterBottom:
                rectTitle.Height /= 2;
                rectTitle.Y += rectTitle.Height;
                break;
        }

        var textFormatTitle = textFormatFlags;
        // TextFormatFlags.Left is zero, so OR-ing in HorizontalCenter or Right effectively
        // replaces the left alignment.
        switch (line.Position)
        {
            case StiConstantLines.StiTextPosition.LeftBottom:
            case StiConstantLines.StiTextPosition.LeftTop:
                textFormatTitle |= TextFormatFlags.Left;
                break;

            case StiConstantLines.StiTextPosition.CenterBottom:
            case StiConstantLines.StiTextPosition.CenterTop:
                textFormatTitle |= TextFormatFlags.HorizontalCenter;
                break;

            case StiConstantLines.StiTextPosition.RightBottom:
            case StiConstantLines.StiTextPosition.RightTop:
                textFormatTitle |= TextFormatFlags.Right;
                break;
        }

        if (!axisValueSize.IsEmpty)
        {
            rectTitle.X += axisValueSize.Width;
            rectTitle.Width -= axisValueSize.Width;
        }

        // With AllowApplyStyle, the title uses the list's font instead of the line's own font.
        var font = line.AllowApplyStyle ? this.Font : line.Font;
        // A blank title shows the localized constant-line name in parentheses.
        var text = string.IsNullOrWhiteSpace(line.Text) ? "(" + Base.Localization.Loc.Get("Chart", "ConstantLine") + ")" : line.Text;
        TextRenderer.DrawText(g, text, font, rectTitle, foreground, textFormatTitle);
    }

    private void OnPaintItems(Graphics g)
    {
        for (var i = 0; i < this.Items.Count; i++)
        {
            var rect = GetItemRectangle(i);
            // The state is always Default; selection and hover are taken from SelectedIndex and
            // hotTrackingIndex instead.
            OnDrawItem(new DrawItemEventArgs(g, this.Font, rect, i, DrawItemState.Default));
        }
    }
    #endregion

    #region OnMouse
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // Focus is taken so that Delete and Ctrl+arrow keys reach OnKeyDown.
        this.Focus();

        this.dragOrigin = e.Location;

        var line = GetItemAt(e.Location);
        if (line == null) return;

        // The close-button hit test checks X only, so a press anywhere in that right-hand strip of
        // an item removes that item.
        if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
        {
            this.BeginUpdate();

            line.Text = line.Text;

            var indexSelected = this.Items.IndexOf(line);

            this.Items.Remove(line);
            // After removal, the last item is selected if the removed index is now past the end;
            // otherwise the first item is selected. For example, removing index 2 of 3 selects 1,
            // and removing index 1 of 3 selects 0.
            if (this.Items.Count > 0)
            {
                if (indexSelected >= this.Items.Count)
                    this.SelectedIndex = this.Items.Count - 1;
                else
                    this.SelectedIndex = 0;
            }

            this.EndUpdate();
        }
        else
        {
            this.SelectedConstantLine = line;
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);

        this.isDragging = false;

        Invalidate();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        // Hover is judged by the same X-only strip as the close-button click test.
        IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();
        RefreshHotTracking();

        // A drag begins only for a left-button move beyond the drag rectangle, with an item
        // selected and no drag already running.
        if (this.AllowDragItems
            && !this.isDragging
            && e.Button == MouseButtons.Left
            && IsOutsideDragZone(e.Location)
            && this.SelectedItem != null)
        {
            this.isDragging = true;
            DoDragDrop(this.SelectedItem, DragDropEffects.Move);
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        IsCloseButtonOver = false;
        RefreshHotTracking();
    }

    protected override void OnMouseHover(EventArgs e)
    {
        base.OnMouseHover(e);

        RefreshHotTracking();
    }
    #endregion

    #region OnDrag
    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);

        this.isDragging = false;

        // OnDragOver keeps the selection on the row under the cursor, so selectedLine is the drop
        // target, and its index is taken before removal. For example, dragging A onto C in A,B,C,D
        // takes index 2, removes A to give B,C,D, then inserts to give B,C,A,D.
        var line = e.Data.GetData(typeof(StiConstantLines)) as StiConstantLines;
        if (line != null)
        {
            var selectedLine = this.SelectedConstantLine;
            if (line != selectedLine)
            {
                this.BeginUpdate();

                var indexSelected = selectedLine != null ? this.Items.IndexOf(selectedLine) : -1;
                this.Items.Remove(line);
                if (indexSelected != -1)
                {
                    this.Items.Insert(indexSelected, line);
                }

                this.SelectedConstantLine = line;

                this.EndUpdate();
            }
        }
    }

    protected override void OnDragEnter(DragEventArgs e)
    {
        base.OnDragOver(e);

        // Only StiConstantLines data is accepted, and only as a move.
        var line = e.Data.GetData(typeof(StiConstantLines)) as StiConstantLines;
        if (line != null)
        {
            e.Effect = DragDropEffects.Move;
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    protected override void OnDragLeave(EventArgs e)
    {
        base.OnDragLeave(e);

        this.isDragging = false;
        Invalidate();
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        base.OnDragOver(e);

        // Cursor.Position is converted to client coordinates, which makes the row under the
        // pointer the selection during the drag.
        var line = GetItemAt(this.PointToClient(Cursor.Position));
        if (line != null)
            this.SelectedConstantLine = line;
    }

    /// <summary>
    /// The drag rectangle uses SystemInformation.DragSize centered on dragOrigin; any point outside
    /// it counts as a drag.
    /// </summary>
    private bool IsOutsideDragZone(Point location)
    {
        var dragWidth = SystemInformation.DragSize.Width;
        var dragHeight = SystemInformation.DragSize.Height;

        var dragRect = new Rectangle(
          this.dragOrigin.X - (dragWidth / 2),
          this.dragOrigin.Y - (dragHeight / 2),
          dragWidth,
          dragHeight);

        return !dragRect.Contains(location);
    }
    #endregion
    #endregion

    public void DeleteItem()
    {
        // The same index is reselected, so the following item slides into place. If the deleted
        // item was last, the new last item is selected: deleting index 3 of 4 selects 2.
        if (this.SelectedConstantLine == null) return;

        this.BeginUpdate();

        var index = this.SelectedIndex;
        this.Items.Remove(this.SelectedConstantLine);
        if (this.Items.Count > 0)
        {
            if (index >= this.Items.Count)
                this.SelectedIndex = this.Items.Count - 1;
            else
                this.SelectedIndex = index;
        }

        this.EndUpdate();
    }

    public void MoveItemUp()
    {
        try
        {
            this.BeginUpdate();

            // Nothing moves for the first item or when nothing is selected, since IndexOf then
            // gives 0 or -1. After the remove and insert, the moved item is selected again.
            var index = this.Items.IndexOf(this.SelectedConstantLine);
            if (index > 0)
            {
                var line = this.SelectedConstantLine;
                this.Items.Remove(line);
                this.Items.Insert(index - 1, line);
                this.SelectedConstantLine = line;
            }

            this.EndUpdate();
        }
        catch
        {
        }
    }

    public void MoveItemDown()
    {
        try
        {
            this.BeginUpdate();

            var index = this.Items.IndexOf(this.SelectedConstantLine);
            // When nothing is selected, IndexOf returns -1 and nothing is moved.
            if (index >= 0 && index < this.Items.Count - 1)
            {
                var line = this.SelectedConstantLine;
                this.Items.Remove(line);
                this.Items.Insert(index + 1, line);
                this.SelectedConstantLine = line;
            }
        }
        catch
        {
        }
        finally
        {
            this.EndUpdate();
        }
    }

    private void InvalidateCloseButton()
    {
        // A full-height strip at the right edge of the control, shifted left by the scrollbar
        // width when the scrollbar is visible.
        var rectCloseButton = new Rectangle(this.Width - StiListBoxPainter.CloseButtonWidth - 1, 1, StiListBoxPainter.CloseButtonWidth, this.Height - 2);
        if (this.IsVerticalScrollBarVisible)
        {
            rectCloseButton.X -= SystemInformation.VerticalScrollBarWidth;
        }

        Invalidate(rectCloseButton);
    }

    public int GetItemIndexAt(Point p)
    {
        return this.IndexFromPoint(p);
    }

    public StiConstantLines GetItemAt(Point p)
    {
        var index = GetItemIndexAt(p);
        if (index < 0 || index >= this.Items.Count) return null;
        return this.Items[index] as StiConstantLines;
    }

    private void RefreshHotTracking()
    {
        // Reads the live cursor position rather than event arguments, so it also works from
        // OnMouseLeave and OnMouseHover; only the old and new rows are repainted.
        var p = this.PointToClient(Cursor.Position);
        var hotItem = this.IndexFromPoint(p);
        if (this.hotTrackingIndex == hotItem)
            return;

        int oldHotTrackingItem = this.hotTrackingIndex;
        this.hotTrackingIndex = hotItem;

        // Invalidate the previously hot-tracked item (to unhighlight it),                       
        InvalidateItem(oldHotTrackingItem);

        // and Invalidate the currently hot-tracked item (to highlight it).
        InvalidateItem(this.hotTrackingIndex);
    }

    private void InvalidateItem(int index)
    {
        // A -1 index, or an index left over after items were removed, is skipped.
        if (index == -1 || index >= this.Items.Count) return;
        Invalidate(this.GetItemRectangle(index));
    }

    private int GetRightFrameOfCloseButton()
    {
        // Together with the left edge, this bounds the close-button strip. For example, Width 200,
        // CloseButtonWidth 20 and a 17-pixel scrollbar give X values strictly between 163 and 183.
        return this.Width - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
    }

    private int GetLeftFrameOfCloseButton()
    {
        return this.Width - StiListBoxPainter.CloseButtonWidth - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
    }

    public StiConstantLineListBox()
    {
        // Dropping must be enabled for drag reordering to receive its own drops.
        this.AllowDrop = true;
    }
}
