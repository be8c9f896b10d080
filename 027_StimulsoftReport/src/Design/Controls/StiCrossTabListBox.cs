using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The list of one kind of fields (rows, columns or summaries) of the pivot grid designer: a row a field, with the
    /// icon of its data column and a close mark that removes it. A data column dragged from the dictionary is told to the
    /// form (ElementsDragEnter, ElementsDragDrop), which makes the field and adds it; a field dragged to another place of
    /// the list moves there. Every change of the fields raises ElementsChanged.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class StiCrossTabListBox : ListBox
    {
        #region Fields
        private const int CloseWidth = 24;
        private Point dragOrigin;
        private StiCrossTabItem dragItem;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerControl Designer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiPivotGridDesignerForm Editor { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCrossTabItem SelectedMeterItem
        {
            get
            {
                return SelectedItem as StiCrossTabItem;
            }
            set
            {
                if (value == null) ClearSelected();
                else SelectedItem = value;
            }
        }
        #endregion

        #region Events
        public event EventHandler ElementsChanged;

        public event EventHandler ElementsDragEnter;

        public event EventHandler ElementsDragDrop;

        public event EventHandler ElementsSelectedChanged;
        #endregion

        #region Methods
        public static Bitmap GetImage(StiDataColumn column)
        {
            return StiDataImages.GetImageFromColumn(column) as Bitmap;
        }

        public void AddItem(StiCrossTabItem item)
        {
            item.List = this;
            Items.Add(item);
            ElementsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void InsertItem(int index, StiCrossTabItem item)
        {
            item.List = this;
            Items.Insert(index, item);
            ElementsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveItem(StiCrossTabItem item)
        {
            Items.Remove(item);
            item.List = null;
            ElementsChanged?.Invoke(this, EventArgs.Empty);
        }

        public StiCrossTabItem GetItemAtMouse()
        {
            return GetItemAt(PointToClient(Cursor.Position));
        }

        private StiCrossTabItem GetItemAt(Point point)
        {
            int index = IndexFromPoint(point);
            if (index < 0 || index >= Items.Count || !GetItemRectangle(index).Contains(point)) return null;
            return Items[index] as StiCrossTabItem;
        }

        private Rectangle GetCloseRect(Rectangle itemRect)
        {
            return new Rectangle(itemRect.Right - CloseWidth, itemRect.Y, CloseWidth, itemRect.Height);
        }
        #endregion

        #region Methods.override
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) return;
            var item = Items[e.Index] as StiCrossTabItem;
            var rect = e.Bounds;
            bool selected = (e.State & DrawItemState.Selected) > 0;

            using (var brush = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
                e.Graphics.FillRectangle(brush, rect);

            var textRect = new Rectangle(rect.X + 4, rect.Y, rect.Width - 8 - CloseWidth, rect.Height);
            if (item?.Icon != null)
            {
                e.Graphics.DrawImage(item.Icon, rect.X + 4, rect.Y + (rect.Height - 16) / 2, 16, 16);
                textRect.X += 20;
                textRect.Width -= 20;
            }

            var foreColor = selected ? SystemColors.HighlightText : ForeColor;
            TextRenderer.DrawText(e.Graphics, item?.ToString(), Font, textRect, foreColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(e.Graphics, "×", Font, GetCloseRect(rect), foreColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ElementsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && SelectedMeterItem != null)
                RemoveItem(SelectedMeterItem);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragItem = null;
            var item = GetItemAt(e.Location);
            if (item == null || e.Button != MouseButtons.Left) return;

            if (GetCloseRect(GetItemRectangle(Items.IndexOf(item))).Contains(e.Location))
            {
                RemoveItem(item);
                return;
            }
            dragItem = item;
            dragOrigin = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragItem == null || e.Button != MouseButtons.Left) return;

            var size = SystemInformation.DragSize;
            if (Math.Abs(e.X - dragOrigin.X) > size.Width || Math.Abs(e.Y - dragOrigin.Y) > size.Height)
            {
                var item = dragItem;
                dragItem = null;
                DoDragDrop(item, DragDropEffects.Move);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragItem = null;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            if (e.Data.GetData(typeof(StiDictionaryControl)) != null && StiDragDropColumnHelper.IsDataColumnDragged(Designer))
            {
                e.Effect = DragDropEffects.Move;
                ElementsDragEnter?.Invoke(this, EventArgs.Empty);
            }
            else if (e.Data.GetData(typeof(StiCrossTabItem)) is StiCrossTabItem item && item.List == this)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            if (e.Data.GetData(typeof(StiCrossTabItem)) is StiCrossTabItem item && item.List == this)
            {
                var target = GetItemAtMouse();
                if (target == null || target == item) return;

                Items.Remove(item);
                Items.Insert(Items.IndexOf(target), item);
                SelectedMeterItem = item;
                ElementsChanged?.Invoke(this, EventArgs.Empty);
            }
            else
                ElementsDragDrop?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiCrossTabListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 29;
            IntegralHeight = false;
            BorderStyle = BorderStyle.FixedSingle;
        }
    }
}
