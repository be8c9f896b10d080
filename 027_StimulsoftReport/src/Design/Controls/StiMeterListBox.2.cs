/*
 * An owner-drawn list box that takes a single meter value by drag and drop. Dropping a dictionary
 * data column, or an item dragged from another meter list, replaces the whole content with one
 * StiMeterItem. Clicking the close strip at the right edge clears the list. Hover, selection and
 * an active-list flag each trigger small invalidations that drive repainting. Items are renamed in
 * place: BeginEdit lays a StiMeterTextBox over the row, and OnAfterLabelEdit compares the result
 * with labelBeforeEdit. Changes made by the close strip, by drops and by renames are reported
 * through ElementsChanged.
 */
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Stimulsoft.Report.Design.Components;
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.Controls;

[ToolboxItem(false)]
public sealed class StiMeterListBox : ListBox
{
    #region Fields.static
    /// <summary>
    /// Width of the clickable close strip at the right edge. It is computed once, with the UI scale
    /// in effect when the type is first used.
    /// </summary>
    private static int DefaultCloseButtonWidth = StiScaleUI.I(32);
    #endregion

    #region Fields
    /// <summary>
    /// Text captured when an edit starts. It is compared with the final text to decide whether
    /// ElementsChanged fires.
    /// </summary>
    private string labelBeforeEdit;
    /// <summary>
    /// Item being renamed. The list selection is cleared during the edit, and EndEdit restores it
    /// from this field.
    /// </summary>
    private StiMeterItem itemEditing;
    /// <summary>
    /// Index of the row under the mouse, or -1 for none. Only this row draws a close button.
    /// </summary>
    private int hotTrackingIndex = -1;
    /// <summary>
    /// Last selected index seen, kept so the previously selected row can be repainted when the
    /// selection moves.
    /// </summary>
    private int currentSelectedIndex = -1;
    /// <summary>
    /// Point where the mouse was pressed. A drag starts only after the mouse leaves the system drag
    /// rectangle centered here.
    /// </summary>
    private Point dragOrigin;
    private bool isDragging;
    /// <summary>
    /// Marks this list as the active one among the meter lists on its form. It is set on focus or
    /// selection change and passed to the item color helpers.
    /// </summary>
    private bool isCurrentlySelected;
    private bool isCloseButtonOver;
    /// <summary>
    /// Also set while an item from another meter list is dragged over. It is passed to the border
    /// painter in OnPaint.
    /// </summary>
    private bool isDragOverFromDictionary;
    #endregion

    #region Properties
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiDesignerControl Designer { get; set; }
    #endregion

    #region Properties.Smart
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowDragItems { get; set; } = true;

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
            if (isCurrentlySelected != value)
            {
                isCurrentlySelected = value;
                this.Invalidate();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    private bool IsCloseButtonOver
    {
        get
        {
            return this.isCloseButtonOver;
        }
        set
        {
            if (this.isCloseButtonOver != value)
            {
                this.isCloseButtonOver = value;
                InvalidateCloseButton();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    private bool IsDragOverFromDictionary
    {
        get
        {
            return isDragOverFromDictionary;
        }
        set
        {
            if (isDragOverFromDictionary != value)
            {
                isDragOverFromDictionary = value;
                this.Invalidate();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiMeterItem SelectedMeterItem
    {
        get
        {
            // Guards against -1 (no selection) and stale indexes. An entry that is not a
            // StiMeterItem also yields null through as.
            if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
                return null;

            return this.Items[this.SelectedIndex] as StiMeterItem;
        }
        set
        {
            // An item that is not in the list gives IndexOf -1, which clears the selection.
            this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int ItemHeight
    {
        // Fixed at 32 scaled pixels. The setter ignores writes, so rows never change height.
        get
        {
            return StiScaleUI.I(32);
        }
        set
        {
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override DrawMode DrawMode
    {
        get
        {
            // Always owner-drawn. The constructor sets the base value, and this setter discards
            // any other value.
            return DrawMode.OwnerDrawFixed;
        }
        set
        {
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new BorderStyle BorderStyle
    {
        // Hides the base property. The constructor sets the real border through base, and OnPaint
        // draws the visible one with the painter.
        get
        {
            return BorderStyle.None;
        }
        set
        {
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
        }
    }
    #endregion

    #region Events
    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        // Repaints the previously selected row before the base raises the event, so its highlight
        // is removed.
        if (currentSelectedIndex != -1 && currentSelectedIndex != this.SelectedIndex)
        {
            this.InvalidateItem(currentSelectedIndex);
        }

        base.OnSelectedIndexChanged(e);

        // InvalidateItem ignores -1, so clearing the selection repaints only the old row.
        this.InvalidateItem(this.SelectedIndex);
        currentSelectedIndex = this.SelectedIndex;

        // Selecting in this list makes it the active one and clears the flag on the other meter
        // lists of the form.
        this.ApplyCurrentlySelected();
    }

    internal void OnBeforeLabelEdit(string text)
    {
        this.labelBeforeEdit = text;
    }

    internal void OnAfterLabelEdit(string newText)
    {
        // Unchanged text raises nothing.
        if (labelBeforeEdit == newText)
            return;

        this.ElementsChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    #region Events.Override
    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        // F2 or Enter starts renaming the selected item. Handled marks the key as consumed.
        if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
        {
            e.Handled = true;
            BeginEdit();
        }
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        this.ApplyCurrentlySelected();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // With UserPaint set, the control draws everything itself: the border first, then the
        // placeholder text when empty, then each row.
        StiListBoxPainter.PaintBorder(e.Graphics, this.ClientRectangle, this.Items.Count, this.IsDragOverFromDictionary, false);

        if (Items.Count == 0)
            StiListBoxPainter.PaintLabel(e.Graphics, this.ClientRectangle, Loc.Get("Dashboard", "DragDropDataFromDictionary"));

        OnPaintItems(e.Graphics);
    }

    /// <summary>
    /// Left empty so the background is not cleared separately before OnPaint draws the whole
    /// control.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        // An index of -1 means there is no row to draw.
        if (e.Index == -1) return;
        var graph = e.Graphics;

        bool isSelected = SelectedIndex == e.Index;
        bool isHot = e.Index == hotTrackingIndex;

        // The colors depend on three flags: whether the row is selected, whether it is hovered,
        // and whether this list is the active one.
        var background = StiControlPaint.GetItemBackground(isSelected, isHot, IsCurrentlySelected);
        var foreground = StiControlPaint.GetItemForeground(isSelected, isHot, IsCurrentlySelected);

        var rect = e.Bounds;
        // Rows are inset two scaled pixels at the sides and one at top and bottom. The first row
        // also starts one pixel lower and one pixel shorter, so its top clears the control's top
        // edge.
        rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

        if (e.Index == 0)
        {
            rect.Y += 1;
            rect.Height -= 1;
        }

        StiDrawing.FillRectangle(graph, background, rect);

        System.Windows.Forms.TextFormatFlags flags = TextFormatFlags.VerticalCenter;
        flags |= TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
        // Draws ToString, which for StiMeterItem is Text, on one vertically centered line with an
        // ellipsis if it is cut.
        TextRenderer.DrawText(graph, this.Items[e.Index].ToString(), this.Font, rect, foreground, flags);

        // The close button appears only on the hovered row. It is drawn on the full row bounds,
        // not on the inset rectangle.
        if (isHot)
            StiListBoxPainter.PaintCloseButton(e.Graphics, e.Bounds, e.Index == 0, this.IsCloseButtonOver);
    }

    void OnPaintItems(Graphics g)
    {
        // Rows are drawn here by calling OnDrawItem with each row's rectangle and the default
        // state.
        for (int index = 0; index < Items.Count; index++)
        {
            Rectangle itemrect = this.GetItemRectangle(index);
            OnDrawItem(new DrawItemEventArgs(g, this.Font, itemrect, index, DrawItemState.Default));
        }
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        base.OnMouseDoubleClick(e);
        // A double-click on the close strip, or with nothing selected, does not start an edit.
        if (SelectedMeterItem == null)
        {
            return;
        }
        if (IsCloseButtonOver)
        {
            return;
        }
        BeginEdit();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Recorded before any check, so IsOutsideDragZone always measures from this press.
        dragOrigin = e.Location;

        // The row is found from the cursor position. A press below the last row finds none and
        // does nothing more.
        StiMeterItem item = GetItemAt(e.Location);
        if (item == null)
            return;

        // A press on a row within the rightmost DefaultCloseButtonWidth pixels removes all items
        // and reports the change without selecting. With Width 200 and a strip of 32, this covers
        // x from 169 to 199.
        if (Width - DefaultCloseButtonWidth < e.X && Width>e.X)
        {
            Items.Clear();
            this.ElementsChanged?.Invoke(this, e);
            return;
        }

        this.SelectedMeterItem = item;
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // Ends any drag state on release, wherever the drop happened.
        IsDragOverFromDictionary = false;
        isDragging = false;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        // Uses the same strip test as OnMouseDown. The setter repaints only the strip, and only
        // when the state flips.
        IsCloseButtonOver = Width - DefaultCloseButtonWidth < e.X && e.X < Width;

        RefreshHotTracking();

        // Starts a drag only once per press, and only when the left button is held, the pointer
        // has left the drag rectangle, an item is selected and dragging is allowed. DoDragDrop
        // blocks until the drag ends.
        if (AllowDragItems && !isDragging && e.Button == MouseButtons.Left && IsOutsideDragZone(e.Location) && SelectedItem != null)
        {
            isDragging = true;
            DoDragDrop(SelectedItem, DragDropEffects.Move);
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        // Leaving the control drops the close-button hover and recomputes the hot row from the
        // cursor.
        IsCloseButtonOver = false;
        RefreshHotTracking();
    }

    protected override void OnMouseHover(EventArgs e)
    {
        base.OnMouseHover(e);
        RefreshHotTracking();
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);
        isDragging = false;
        this.IsDragOverFromDictionary = false;

        // A dictionary drag carries the column as "{name}" in StiDesignerDragDrop.DragText, and
        // the braces are stripped, so "{Orders.Amount}" gives "Orders.Amount".
        object dragObj = e.Data.GetData(typeof(StiDictionaryControl));
        if (dragObj != null && StiDesignerDragDrop.DragText != null &&
            StiDesignerDragDrop.DragText.StartsWith("{") && StiDesignerDragDrop.DragText.EndsWith("}"))
        {
            string columnName = StiDesignerDragDrop.DragText.Substring(1, StiDesignerDragDrop.DragText.Length - 2);
            // Only a name that resolves to a data column in the report dictionary is accepted. The
            // list is then replaced by a single new item.
            var sc = StiDataColumn.GetDataColumnFromColumnName(this.Designer.Report.Dictionary, columnName, true);
            if (sc != null)
            {
                var item = new StiMeterItem(columnName);
                Items.Clear();
                AddItem(item);
                this.ElementsChanged?.Invoke(this, e);
                return;
            }
        }

        // Otherwise an item dragged from a meter list moves here. It leaves its source list, this
        // list is cleared, and it becomes the only item and the selected one. Dropping the item
        // that is already selected changes nothing.
        StiMeterItem dragItem = e.Data.GetData(typeof(StiMeterItem)) as StiMeterItem;

        if (dragItem != null)
        {
            StiMeterItem existItem = this.SelectedMeterItem;
            if (dragItem != existItem)
            {
                // BeginUpdate and EndUpdate batch the remove, clear and add steps into one
                // repaint.
                this.BeginUpdate();

                int oldIndex = existItem == null ? -1 : this.Items.IndexOf(existItem);

                var list = dragItem.List;
                list.Items.Remove(dragItem);
                Items.Clear();
                AddItem(dragItem);
                SelectedMeterItem = dragItem;
                this.EndUpdate();
                this.ElementsChanged?.Invoke(this, e);
            }
        }
    }

    protected override void OnDragEnter(DragEventArgs e)
    {
        base.OnDragEnter(e);

        // Column or table drags from the dictionary, and items from another meter list, get Move
        // plus the drop-over flag. An item from this list gets Move without the flag, and anything
        // else is refused.
        object dragObj = e.Data.GetData(typeof(StiDictionaryControl));
        if (dragObj != null && StiDragDropColumnHelper.IsDataColumnOrTableElementDragged(this.Designer))
        {
            e.Effect = DragDropEffects.Move;
            this.IsDragOverFromDictionary = true;
            return;
        }
        var itemList = e.Data.GetData(typeof(StiMeterItem)) as StiMeterItem;
        if (itemList != null)
        {
            if (itemList.List != this)
            {
                e.Effect = DragDropEffects.Move;
                this.IsDragOverFromDictionary = true;
                return;
            }
        }

        StiMeterItem dragItem = e.Data.GetData(typeof(StiMeterItem)) as StiMeterItem;
        if (dragItem != null)
        {
            e.Effect = DragDropEffects.Move;
            return;
        }

        e.Effect = DragDropEffects.None;
    }

    protected override void OnDragLeave(EventArgs e)
    {
        base.OnDragLeave(e);
        // The field is set directly and the whole control is repainted, which has the same result
        // as the property setter.
        isDragging = false;
        isDragOverFromDictionary = false;
        this.Invalidate();
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        base.OnDragOver(e);

        // While dragging, the row under the cursor is selected and repainted as the hover target.
        var pt = PointToClient(Cursor.Position);
        StiMeterItem item = GetItemAt(pt);
        if (item != null)
        {
            SelectedMeterItem = item;
        }
    }
    #endregion

    #region Methods.smart
    void ApplyCurrentlySelected()
    {
        // An empty list never becomes the active one and leaves the other lists' flags untouched.
        if (Items.Count == 0)
            return;

        // Form-wide search by exact type; a list not yet on a form searches only itself.
        var listAll = this.GetAll(this.FindForm() ?? (Control)this, typeof(StiMeterListBox)).Where(c => c != this).Cast<StiMeterListBox>();
        listAll.ToList().ForEach(c => c.IsCurrentlySelected = false);

        this.IsCurrentlySelected = true;
    }

    public IEnumerable<Control> GetAll(Control control, Type type)
    {
        // Recurses into every child first, then adds the direct children, and keeps only controls
        // whose exact type matches. The starting control itself is not included.
        var controls = control.Controls.Cast<Control>();

        return controls.SelectMany(ctrl => GetAll(ctrl, type))
                                  .Concat(controls)
                                  .Where(c => c.GetType() == type);
    }

    bool IsOutsideDragZone(Point location)
    {
        // Builds a DragSize rectangle centered on dragOrigin. With a 4x4 size and origin (10,10)
        // it covers (8,8) to (11,11), so reaching x = 12 counts as outside.
        var size = SystemInformation.DragSize;
        var rect = new Rectangle(dragOrigin.X - size.Width / 2, dragOrigin.Y - size.Height / 2, size.Width, size.Height);
        return !rect.Contains(location);
    }

    public void BeginEdit()
    {
        if (SelectedMeterItem == null)
        {
            return;
        }
        // The selection is cleared so the row draws unselected under the text box. EndEdit
        // restores it.
        itemEditing = this.SelectedMeterItem;
        this.SelectedMeterItem = null;

        // The box skips 26 scaled pixels at the left and the close strip at the right. At scale 1,
        // a 200-pixel-wide row gives x = 3 + 26 = 29 and width 194 - 62 = 132.
        Rectangle rect = GetItemRectangle(Items.IndexOf(itemEditing));
        rect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);
        rect.X += StiScaleUI.I(26);
        rect.Width -= StiScaleUI.I(30) + DefaultCloseButtonWidth;

        OnBeforeLabelEdit(itemEditing.Text);

        var textBox = new StiMeterTextBox
        {
            Text = itemEditing.Text,
            Left = rect.X,
            Width = rect.Width,
            Height = rect.Height,
        };
        // Centers the box using the height it actually has after sizing, which a single-line text
        // box may adjust to fit its font.
        textBox.Top = rect.Y + (rect.Height - textBox.Height) / 2;
        // Losing focus commits the edit: the text is checked for a change, the box is removed and
        // the selection is restored.
        textBox.Leave += (object sender, EventArgs e) =>
        {
            OnAfterLabelEdit(textBox.Text);

            Controls.Remove(textBox);
            EndEdit();
        };

        Controls.Add(textBox);
        // Puts the caret at the start with no text selected.
        textBox.Select(0, 0);
        textBox.Focus();
    }

    internal void EndEdit()
    {
        // Reselects the item saved by BeginEdit. If that item has left the list, IndexOf gives -1
        // and nothing is selected.
        this.SelectedMeterItem = itemEditing;
    }

    /// <summary>
    /// Raised after the close strip clears the list, after an accepted drop, and after a rename
    /// that changed the text.
    /// </summary>
    public event EventHandler ElementsChanged;

    void InvalidateCloseButton()
    {
        // Invalidates the right-hand strip, one pixel inside the top and bottom edges.
        this.Invalidate(new Rectangle(this.Width - DefaultCloseButtonWidth - 1, 1, DefaultCloseButtonWidth, this.Height - 2));
    }

    public int GetItemIndexAt(Point p)
    {
        // The index comes from the live cursor position in client coordinates. IndexFromPoint
        // returns -1 (ListBox.NoMatches) when no row is there.
        Point pt = this.PointToClient(Cursor.Position);
        int index = this.IndexFromPoint(pt);
        return index;
    }

    public StiMeterItem GetItemAt(Point p)
    {
        int index = GetItemIndexAt(p);

        // Also rejects indexes past the end, returning null.
        if (index < 0 || index >= this.Items.Count)
        {
            return null;
        }

        return this.Items[index] as StiMeterItem;
    }

    void RefreshHotTracking()
    {
        var point = PointToClient(Cursor.Position);
        var index = IndexFromPoint(point);

        // Nothing is repainted while the mouse stays on the same row.
        if (hotTrackingIndex == index)
            return;

        var oldIndex = hotTrackingIndex;
        hotTrackingIndex = index;

        // Repaints both the row losing hover and the row gaining it. InvalidateItem skips -1.
        InvalidateItem(oldIndex);
        InvalidateItem(hotTrackingIndex);
    }

    void InvalidateItem(int index)
    {
        if (index == -1 || index >= this.Items.Count)
            return;

        Invalidate(this.GetItemRectangle(index));
    }


    public void AddItem(StiMeterItem item)
    {
        // Setting this back-reference lets the item find its neighbours, and lets a drop into
        // another list remove it from this one.
        item.List = this;
        this.Items.Add(item);
    }
    #endregion

    #region Constructors
    public StiMeterListBox()
    {
        // Double buffering with user painting means OnPaint draws the whole control, and a resize
        // repaints everything.
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.UserPaint, true);

        // Base values are set directly because the overriding properties ignore writes.
        base.BorderStyle = BorderStyle.None;
        base.DrawMode = DrawMode.OwnerDrawFixed;
        base.IntegralHeight = false;

        // Drag events fire only when AllowDrop is true.
        AllowDrop = true;
    }
    #endregion
}
