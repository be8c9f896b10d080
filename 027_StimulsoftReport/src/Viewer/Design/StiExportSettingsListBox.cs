/*
 * Lists export settings objects as rows, each drawn with its format icon and a display name, and
 * lets the user remove and reorder them. A row is removed with the Delete key or with the close
 * button drawn at the right edge of the hovered row. Shift+Up/Down reorders rows, and so does
 * drag-and-drop when AllowDragItems is set. Rows are painted by OnPaint through OnPaintItems and
 * OnDrawItem, while OnPaintBackground paints only the border. The handlers share hover, selection,
 * close-button and drag state held in fields. Each removal or reorder runs between BeginUpdate and
 * EndUpdate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Export;
using System.Drawing;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Viewer.Design
{
    public sealed class StiExportSettingsListBox : StiItemListBox
    {
        #region Fields

        /// <summary>
        /// Mouse-down location, used as the centre of the drag threshold rectangle in
        /// IsOutsideDragZone.
        /// </summary>
        private Point dragOrigin = new Point();
        /// <summary>
        /// Index of the row under the cursor, or -1; it drives the hover background and decides
        /// which row shows the close button.
        /// </summary>
        private int hotTrackingIndex = -1;

        #endregion

        #region Properties
        /// <summary>
        /// Last selected index seen by OnSelectedIndexChanged, kept so that the row losing the
        /// selection can be repainted.
        /// </summary>
        private int currentSelectedIndex = -1;

        /// <summary>
        /// Only gates starting a drag; drops are handled whenever they arrive, since the
        /// constructor sets AllowDrop.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragItems { get; set; }

        /// <summary>
        /// True while the cursor's X lies inside the close-button column; the row is not
        /// considered.
        /// </summary>
        private bool isCloseButtonOver = false;

        /// <summary>
        /// The setter repaints only on an actual change, so mouse moves within the same region
        /// cause no extra invalidation.
        /// </summary>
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
                    this.InvalidateCloseButton();
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the item is not an StiExportSettings; setting
        /// null or a value not in Items (IndexOf gives -1) clears the selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiExportSettings SelectedExportSettings
        {
            get
            {
                if (SelectedIndex < 0 || SelectedIndex >= Items.Count) return null;

                return Items[SelectedIndex] as StiExportSettings;
            }
            set
            {
                SelectedIndex = value == null ? -1 : Items.IndexOf(value);
            }
        }

        #endregion

        /// <summary>
        /// Repaints only the previously selected row and the new one instead of the whole control;
        /// InvalidateItem ignores -1.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if ((this.currentSelectedIndex != -1) && (this.currentSelectedIndex != this.SelectedIndex)) 
                this.InvalidateItem(this.currentSelectedIndex);			
			
            base.OnSelectedIndexChanged(e);
			
            this.InvalidateItem(this.SelectedIndex);
            this.currentSelectedIndex = this.SelectedIndex;
        }

        /// <summary>
        /// ModifierKeys reads the live keyboard state, so Shift must be held when the arrow key
        /// arrives.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                this.DeleteItem();
            }

            if ((e.KeyCode == Keys.Up) && ((ModifierKeys & Keys.Shift) > 0))
            {
                e.Handled = true;
                this.MoveItemUp();
            }

            if ((e.KeyCode == Keys.Down) && ((ModifierKeys & Keys.Shift) > 0))
            {
                e.Handled = true;
                this.MoveItemDown();
            }
        }

        /// <summary>
        /// Rows are drawn in OnPaint, so after any scroll-bar message the whole client area is
        /// invalidated to redraw the rows at their new offsets.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (StiListBoxPainter.IsVerticalScrollbar(m))
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// With no items the loop in OnPaintItems draws nothing, leaving only the localized label.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Items.Count == 0)
                StiListBoxPainter.PaintLabel(
                    e.Graphics,
                    ClientRectangle,
                    Loc.GetMain("NoElements")
                );

            OnPaintItems(e.Graphics);
        }

        /// <summary>
        /// Replaces the default background fill with the border; nothing else is drawn here.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {            
            StiListBoxPainter.PaintBorder(
                e.Graphics,
                ClientRectangle,
                Items.Count,
                false,
                false
            );
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 arrives for an empty list and has no item to draw.
            if (e.Index == -1) return;

            var g = e.Graphics;
            var isSelected = this.SelectedIndex == e.Index;
            var isMouseOver = e.Index == this.hotTrackingIndex;

            var bgrColor = StiControlPaint.GetItemBackground(isSelected, isMouseOver, this.Focused);              
            var foreColor = StiControlPaint.GetItemForeground(isSelected, isMouseOver, this.Focused);

            // Negative inflate shrinks the row by StiScaleUI.I2 on each side horizontally and
            // StiScaleUI.I1 vertically, leaving a gap between rounded backgrounds.
            var inflateValue = -StiScaleUI.I2;
            var rectInflate = e.Bounds;
            rectInflate.Inflate(inflateValue, -StiScaleUI.I1);

            // The first row's background starts one pixel lower while its bottom stays put,
            // because Y and Height change by the same amount.
            if (e.Index == 0)
            {
                rectInflate.Y++;
                rectInflate.Height--;
            }

            StiButtonHelper.DrawButtonBackground(g, rectInflate, bgrColor, StiUX.DefaultItemCornerRadius);

            var settings = Items[e.Index] as StiExportSettings;
            var image = StiImageExportHelper.GetImageFromSettings(settings);
            // The icon is vertically centred using the image's own height, e.g. a 20 px tall rect
            // and 16 px image give a 2 px top offset.
            var rect = new Rectangle(rectInflate.X + StiScaleUI.I2, rectInflate.Y + (rectInflate.Height - image.Height) / 2, StiScaleUI.I16, StiScaleUI.I16);
            g.DrawImage(image, rect);

            // Text starts StiScaleUI.I20 to the right, past the icon.
            rectInflate.X += StiScaleUI.I20;
            rectInflate.Width -= StiScaleUI.I20;
            
            var text = GetSettingsString(settings);

            using (var stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.LineAlignment = StringAlignment.Center;

                StiDrawing.DrawString(
                    g,
                    text,
                    this.Font,
                    foreColor,
                    rectInflate,
                    stringFormat);
            }

            if (isMouseOver)
            {
                rectInflate.Width -= StiListBoxPainter.CloseButtonWidth;
            }

            // The close button is painted only on the hovered row, across its full bounds, and
            // highlighted while the cursor is over its column.
            if (isMouseOver)
            {
                StiListBoxPainter.PaintCloseButton(
                    e.Graphics,
                    e.Bounds,
                    e.Index == 0,
                    this.IsCloseButtonOver
                );
            }
        }

        /// <summary>
        /// Type checks run in this order and the first match wins, so an object of several listed
        /// types gets the earlier label; anything unlisted shows its export format enum name.
        /// </summary>
        private static string GetSettingsString(StiExportSettings settings)
        {
            if (settings is IStiPdfExportSettings)
                return "PDF";

            if (settings is StiXpsExportSettings)
                return "XPS";

            if (settings is StiPowerPointExportSettings)
                return "Power Point";

            if (settings is IStiHtmlExportSettings)
                return "HTML";

            if (settings is StiTxtExportSettings)
                return "Text";

            if (settings is StiRtfExportSettings)
                return "RTF";

            if (settings is StiWordExportSettings)
                return "MS Word";

            if (settings is StiOdtExportSettings)
                return "Open Document Writer";

            if (settings is IStiExcelExportSettings)
                return "MS Excel";

            if (settings is StiOdsExportSettings)
                return "Open Document Calc";

            if (settings is IStiImageExportSettings)
                return "Image";

            if (settings is IStiDataExportSettings)
                return "Data";

            return settings.GetExportFormat().ToString();
        }

        /// <summary>
        /// Paints every row at its GetItemRectangle position with DrawItemState.Default; selection
        /// and hover come from the fields, not from the state flags.
        /// </summary>
        private void OnPaintItems(Graphics g)
        {            
            for (int index = 0; index < Items.Count; index++)
            {
                var itemRectangle = GetItemRectangle(index);
                OnDrawItem(new DrawItemEventArgs(g, this.Font, itemRectangle, index, DrawItemState.Default));
            }
        }

        /// <summary>
        /// Focus is taken so Delete and Shift+arrows reach OnKeyDown, and dragOrigin is recorded
        /// before any early return so a later move can measure the drag distance.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
		    this.dragOrigin = e.Location;
            // A click below the last row hits no item and changes nothing.
            var currentItem = GetItemAt(e.Location);
            if (currentItem == null)
                return;

            // Close button
            if (GetLeftFrameOfCloseButton() < e.X && GetRightFrameOfCloseButton() > e.X)
            {
                // The close-button test uses only X; GetItemAt has already picked the row, so the
                // clicked row is the one removed.
                BeginUpdate();
                var index = Items.IndexOf(currentItem);
                Items.Remove(currentItem);
                if (Items.Count > 0)
                {
                    // Removing the last row leaves index equal to the new Count, e.g. with 3 rows
                    // removing index 2 leaves Count 2, so index 1 is selected.
                    if (index >= Items.Count)
                    {
                        this.SelectedIndex = Items.Count - 1;
                    }
                    else 
                    {
                        this.SelectedIndex = 0;
                    }
                }
                EndUpdate();
                return;
            }

            // Item selected
            SelectedExportSettings = currentItem;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends any drag so the next press can start a new one.
            this.isDragging = false;
            Invalidate();
        }

        /// <summary>
        /// Set when DoDragDrop starts, so further moves during the same press don't start another;
        /// it is cleared on mouse up, drop and drag leave.
        /// </summary>
        private bool isDragging;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Close button
            this.IsCloseButtonOver = GetLeftFrameOfCloseButton() < e.X && e.X < GetRightFrameOfCloseButton();

            this.RefreshHotTracking();

            //Drag-Drop
            if (this.AllowDragItems && !this.isDragging && e.Button == MouseButtons.Left)
            {
                // A drag begins only once the pointer leaves the system drag rectangle around the
                // mouse-down point, so small jitters during a click don't start one.
                if (IsOutsideDragZone(e.Location) && SelectedItem != null)
                {
                    this.isDragging = true;
                    DoDragDrop(SelectedItem, DragDropEffects.Move);
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // The flag is cleared explicitly, because no further mouse move arrives to reset it
            // after the cursor leaves.
            IsCloseButtonOver = false;
            RefreshHotTracking();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            RefreshHotTracking();
        }

        /// <summary>
        /// The drop target is the current selection, which OnDragOver keeps on the row under the
        /// cursor.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            this.isDragging = false;

            var draggedItem = e.Data.GetData(typeof(StiExportSettings)) as StiExportSettings;
            if (draggedItem != null)
            {
                var mouseOverItem = SelectedExportSettings;
                if (draggedItem != mouseOverItem)
                {
                    BeginUpdate();
                    int mouseOverItemIndex = mouseOverItem != null 
                        ? Items.IndexOf(mouseOverItem)
                        : -1;
                    // The item is removed first and then inserted at the target's pre-removal
                    // index. Dragging A onto C in A,B,C,D gives B,C,A,D, and dragging D onto B
                    // gives A,D,B,C.
                    Items.Remove(draggedItem);
                    if (mouseOverItemIndex != -1)
                    {
                        Items.Insert(mouseOverItemIndex, draggedItem);
                    }

                    SelectedExportSettings = draggedItem;
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Only data carrying an StiExportSettings gets the Move effect; other data is refused.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragOver(e);

            var items = e.Data.GetData(typeof(StiExportSettings)) as StiExportSettings;
            if (items != null)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;        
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

            // Cursor.Position is in screen coordinates, hence PointToClient. Selecting the row
            // under the cursor both shows feedback and fixes the drop target; empty space keeps
            // the previous selection.
            var mouseOverItem = GetItemAt(PointToClient(Cursor.Position));
            if (mouseOverItem != null)
                SelectedExportSettings = mouseOverItem;
        }

        /// <summary>
        /// Builds a rectangle of the system drag size centred on dragOrigin. With a 4x4 size and
        /// origin (100,50) it spans X 98..101, so X 102 counts as outside.
        /// </summary>
        private bool IsOutsideDragZone(Point location)
        {
            var dropRangeWidth = SystemInformation.DragSize.Width;
            var dropRangeHeight = SystemInformation.DragSize.Height;

            var dragRect = new Rectangle(
                this.dragOrigin.X - dropRangeWidth / 2,
                this.dragOrigin.Y - dropRangeHeight / 2,
                dropRangeWidth,
                dropRangeHeight);

            return !dragRect.Contains(location);
        }

        /// <summary>
        /// The same index is reselected, so the following row takes the selection: deleting index 1
        /// of 4 selects the former index 2. If the last row was deleted, the new last row is
        /// selected.
        /// </summary>
        public void DeleteItem()
        {
            if (SelectedExportSettings == null) return;

            BeginUpdate();
            var index = SelectedIndex;
            Items.Remove(SelectedExportSettings);
            if (Items.Count > 0)
            {
                if (index >= Items.Count)
                {
                    this.SelectedIndex = Items.Count - 1;
                }
                else
                {
                    this.SelectedIndex = index;
                }
            }
            EndUpdate();
        }

        public void MoveItemUp()
        {
            try
            {
                BeginUpdate();
                var index = Items.IndexOf(SelectedExportSettings);
                // index > 0 excludes the top row and also -1 for no selection.
                if (index > 0)
                {
                    var settings = SelectedExportSettings;
                    Items.Remove(settings);
                    Items.Insert(index - 1, settings);
                    // Remove and Insert disturb the selection, so it is restored on the moved
                    // item.
                    SelectedExportSettings = settings;
                }
                EndUpdate();
            }
            catch
            {
            }
        }

        public void MoveItemDown()
        {
            try
            {
                BeginUpdate();
                var index = Items.IndexOf(SelectedExportSettings);
                // The last row cannot move down; index -1 (no selection) also fails this test.
                if (index >= 0 && index < Items.Count - 1)
                {
                    var settings = SelectedExportSettings;
                    Items.Remove(settings);
                    // After removal the item goes to index + 1. In A,B,C moving A gives B,C, then
                    // B,A,C.
                    Items.Insert(index + 1, settings);
                    SelectedExportSettings = settings;
                }
                EndUpdate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Invalidates the whole close-button column across all rows, since IsCloseButtonOver does
        /// not track a row. The column is moved left by the scroll-bar width when the scroll bar is
        /// shown.
        /// </summary>
        private void InvalidateCloseButton()
        {
            var closeButtonRect = new Rectangle(
                this.Width - StiListBoxPainter.CloseButtonWidth - 1,
                1,
                StiListBoxPainter.CloseButtonWidth,
                this.Height - 2);

            if (this.IsVerticalScrollBarVisible)
            {
                closeButtonRect.X -= SystemInformation.VerticalScrollBarWidth;
            }
            this.Invalidate(closeButtonRect);            
        }

        /// <summary>
        /// Expects client coordinates; IndexFromPoint does the hit test.
        /// </summary>
        public int GetItemIndexAt(Point p)
        {
            return this.IndexFromPoint(p);
        }

        /// <summary>
        /// Returns null for no hit, an out-of-range index or an item of another type.
        /// </summary>
        public StiExportSettings GetItemAt(Point p)
        {
            var index = GetItemIndexAt(p);
            if (index < 0 || index >= Items.Count) return null;

            return Items[index] as StiExportSettings;
        }

        /// <summary>
        /// Reads the cursor itself rather than event arguments, so it can serve leave and hover
        /// events, which carry no coordinates; only the old and new rows are repainted, and only on
        /// a change.
        /// </summary>
        private void RefreshHotTracking()
        {
            var point = PointToClient(Cursor.Position);
            var currentHotTrackingIndex = this.IndexFromPoint(point);
            if (this.hotTrackingIndex == currentHotTrackingIndex) return;

            var oldHotTrackingIndex = this.hotTrackingIndex;
            this.hotTrackingIndex = currentHotTrackingIndex;

            InvalidateItem(oldHotTrackingIndex);
            InvalidateItem(this.hotTrackingIndex);
        }

        private void InvalidateItem(int index)
        {
            // Skips -1 and indices left stale after a removal, such as a remembered hot row beyond
            // the new Count.
            if (index == -1 || index >= Items.Count) return;

            Invalidate(GetItemRectangle(index));
        }
        /// <summary>
        /// Right edge of the close-button column: the control width, less the scroll-bar width when
        /// it is visible.
        /// </summary>
        private int GetRightFrameOfCloseButton()
        {
            return this.Width
                    - (IsVerticalScrollBarVisible
                        ? SystemInformation.VerticalScrollBarWidth
                        : 0);
        }

        /// <summary>
        /// With Width 200, CloseButtonWidth 16 and a visible 17 px scroll bar, left is 167 and
        /// right is 183; the callers' strict comparisons accept X 168 to 182.
        /// </summary>
        private int GetLeftFrameOfCloseButton() 
        {
            return this.Width
                    - StiListBoxPainter.CloseButtonWidth
                    - (IsVerticalScrollBarVisible
                        ? SystemInformation.VerticalScrollBarWidth
                        : 0);
        }

        #region C-tor
        public StiExportSettingsListBox()
        {
            // Without AllowDrop no drag events reach OnDragEnter, OnDragOver or OnDragDrop.
            this.AllowDrop = true;
        }
        #endregion
    }
}
