/*
 * An owner-drawn WinForms list box that holds chart items for a chart editor. Users fill it by
 * dragging data columns from the dictionary or items from other such lists, reorder it with
 * Shift+Up/Down or by dragging, and remove rows with Delete or a close button shown on the hovered
 * row. OnPaint draws an empty-state hint and then every row through OnDrawItem, whose colours
 * depend on selection, hot tracking and whether this list is the active one among all lists under
 * Editor. AddItem and InsertItem record the owning list in item.List, and the drag handlers use it
 * to tell local drags from cross-list drags. Changes are reported through ElementsChanged,
 * ElementsDragDrop and ElementsConverting.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Images;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Report.Chart.Design
{
	[ToolboxItem(false)]
	public sealed class StiDataColumnListBox : ListBox
	{
		#region Events
		public event EventHandler ElementsConverting;

		public event StiElementChangedEventHandler ElementsChanged;

		public event EventHandler ElementsDragEnter;

		public event EventHandler ElementsDragDrop;

		public event EventHandler ElementsSelectedChanged;
		#endregion

		#region Fields
		/// <summary>
		/// Width in scaled pixels of the close-button strip at each row's right edge. Hit-testing,
		/// painting and InvalidateCloseButton all use this value.
		/// </summary>
		private static int DefaultCloseButtonWidth = StiScale.XXI(32);

		/// <summary>
		/// Index of the row under the mouse, or -1. RefreshHotTracking keeps it current, and
		/// OnDrawItem uses it for the hover colour and to show the close button only on that row.
		/// </summary>
		private int hotTrackingIndex = -1;

		/// <summary>
		/// Last selected index seen by OnSelectedIndexChanged, kept so the previously selected row
		/// can be repainted when the selection moves.
		/// </summary>
		private int currentSelectedIndex = -1;

		/// <summary>
		/// Win32 style index and vertical-scroll-bar style bit, read through GetWindowLong by
		/// IsVerticalScrollBarVisible.
		/// </summary>
		private const int GWL_STYLE = -16;

		private const int WS_VSCROLL = 0x200000;

		/// <summary>
		/// Scroll message that WndProc watches so the custom-painted rows are redrawn after
		/// scrolling.
		/// </summary>
		private const int WM_VSCROLL = 0x115;

		/// <summary>
		/// Mouse-down point; IsOutsideDragZone measures the start of a drag from here.
		/// </summary>
		private Point dragOrigin = default;

        /// <summary>
        /// Set once DoDragDrop starts so further mouse moves do not start a second drag. It is
        /// cleared on mouse up, drop and drag leave.
        /// </summary>
        private bool isDragging;

        private bool isCurrentlySelected;

        private bool isCloseButtonOver;

		/// <summary>
		/// Backing field for IsDragOverFromDictionary. When true, OnPaintBorder draws the dashed
		/// highlight border instead of the grey one.
		/// </summary>
		private bool isDragOverFromDictionary;
		#endregion

		#region Properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiDesignerControl Designer { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiChartEditorFormV2 Editor { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowImage { get; set; } = true;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowMultipleElements { get; set; } = true;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowDragItems { get; set; } = true;

		/// <summary>
		/// Marks this list as the active one among its sibling lists, repainting only when the
		/// value changes. OnDrawItem draws the selected row in highlight colours when true and in
		/// inactive-caption colours when false.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool IsCurrentlySelected
		{
			get
			{
				return this.isCurrentlySelected;
			}
			set
			{
				if (this.isCurrentlySelected != value)
				{
					this.isCurrentlySelected = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Tracks whether the mouse is inside the close-button strip. A change repaints only that
		/// strip, not the whole control.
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

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private bool IsDragOverFromDictionary
		{
			get
			{
				return this.isDragOverFromDictionary;
			}
			set
			{
				if (this.isDragOverFromDictionary != value)
				{
					this.isDragOverFromDictionary = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns null when the index is out of range or the row is not a StiChartItem. Setting an
		/// item that is not in the list gives IndexOf -1, which clears the selection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiChartItem SelectedChartItem
		{
			get
			{
				if (this.SelectedIndex < 0 || this.SelectedIndex >= this.Items.Count)
					return null;

				return this.Items[this.SelectedIndex] as StiChartItem;
			}
			set
			{
				this.SelectedIndex = value != null ? this.Items.IndexOf(value) : -1;
			}
		}

		/// <summary>
		/// Row height is fixed at 32 scaled pixels, and assignments are ignored.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int ItemHeight
		{
			get
			{
				return StiScale.YYI(32);
			}
			set
			{
				//do nothing
			}
		}

		/// <summary>
		/// Always reports owner-drawn fixed mode and ignores assignments, matching what the
		/// constructor sets on the base.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override DrawMode DrawMode
		{
			get
			{
				return DrawMode.OwnerDrawFixed;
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
				return BorderStyle.None;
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

		/// <summary>
		/// Reads the window style bits directly. Returns false before the handle exists, because
		/// reading Handle would otherwise force the handle to be created.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVerticalScrollBarVisible
		{
			get
			{
				if (!this.IsHandleCreated) return false;

				int flags = GetWindowLong(this.Handle, GWL_STYLE);
				return ((flags & WS_VSCROLL) != 0);
			}
		}

        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        #endregion

        #region Methods.override

        /// <summary>
        /// The previous row is invalidated before the base call and the new one after it, because
        /// OnPaint draws rows itself. ElementsSelectedChanged fires only when the selection is a
        /// chart item, and the list then claims the active state.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (this.currentSelectedIndex != -1 && this.currentSelectedIndex != this.SelectedIndex)
            {
				this.InvalidateItem(this.currentSelectedIndex);
            }

			base.OnSelectedIndexChanged(e);
			this.InvalidateItem(this.SelectedIndex);
			this.currentSelectedIndex = this.SelectedIndex;

			if (this.SelectedChartItem != null)
				this.ElementsSelectedChanged?.Invoke(this, e);

			this.ApplyCurrentlySelected();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Delete removes the selected item. Up and Down without Shift keep the normal list-box
			// navigation.
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
				this.DeleteItem();
			}

			if (e.KeyCode == Keys.Up && (Control.ModifierKeys & Keys.Shift) > 0)
			{
				e.Handled = true;
				this.MoveItemUp();
			}

			if (e.KeyCode == Keys.Down && (Control.ModifierKeys & Keys.Shift) > 0)
			{
				e.Handled = true;
				this.MoveItemDown();
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			this.ApplyCurrentlySelected();
		}

		/// <summary>
		/// Scrolling shifts the custom-painted rows, so the whole client area is invalidated.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			if (m.Msg == WM_VSCROLL)
				this.Invalidate();
		}

		/// <summary>
		/// With UserPaint set, the base list box does not draw its rows. This handler draws the
		/// empty-list hint and then each row.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			this.OnPaintLabel(e.Graphics);
			this.OnPaintItems(e.Graphics);
		}

		/// <summary>
		/// The white fill and the border are drawn here, so rows painted afterwards in OnPaint sit
		/// on top of them.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			this.OnPaintBorder(pevent.Graphics);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
            if (e.Index == -1)
				return;

			var g = e.Graphics;
			// Selection is taken from SelectedIndex rather than e.State, because OnPaintItems
			// always passes DrawItemState.Default.
			var isSelected = this.SelectedIndex == e.Index;
			var isHot = e.Index == this.hotTrackingIndex;

			#region Get colors and brushes

			var bgBrush = Color.White;
			var textColor = SystemColors.ControlText;

			// Branch order decides the colour. A selected row under the mouse gets the lightened
			// highlight even in an inactive list, since the first branch wins. An unselected hot
			// row gets the light blue, and every other row stays white.
			if (isSelected && isHot)
			{
				bgBrush = StiColorUtils.Light(SystemColors.MenuHighlight, 30);
				textColor = SystemColors.HighlightText;
			}
			else if (isSelected && this.IsCurrentlySelected)
			{
				bgBrush = SystemColors.MenuHighlight;
				textColor = SystemColors.HighlightText;
			}
			else if (isSelected && !this.IsCurrentlySelected)
			{
				bgBrush = SystemColors.InactiveCaption;
				textColor = SystemColors.InactiveCaptionText;
			}
			else if (isHot)
			{
				bgBrush = ColorTranslator.FromHtml("#ffe0ecff");
				textColor = SystemColors.ControlText;
			}
			#endregion

			#region Calculate some rects
			//Inflate rectangle
			var rect = e.Bounds;
			// Shrinks the row by 2 scaled pixels horizontally and 1 vertically to leave gaps. The
			// first row is moved down one more pixel so its fill does not cover the border line
			// drawn at the top.
			rect.Inflate(-StiScale.I2, -StiScale.I1);

			if (e.Index == 0)
			{
				rect.Y += 1;
				rect.Height -= 1;
			}
			#endregion

			#region Fill background
			using (var bgSb = new SolidBrush(bgBrush))
			{
				g.FillRectangle(bgSb, rect);

				#endregion

				#region Draw text
				var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
				// Text starts after a 24-scaled-pixel icon column when images are shown, otherwise
				// after 4.
				var leftMargin = (int)((this.AllowImage ? 24 : 4) * StiScale.X);

				rect.X += leftMargin;
				rect.Width -= leftMargin;

				var text = (this.Items[e.Index] as StiChartItem).ToString();

				// An item with blank text shows a localized placeholder in brackets.
				if (string.IsNullOrWhiteSpace(text))
					text = $"[{Loc.Get("Dashboard", "DataNotDefined")}]";

				TextRenderer.DrawText(g, text, this.Font, rect, textColor, flags);
                #endregion
            }

            #region Draw image
            if (this.AllowImage)
				this.OnPaintItemImage(e, isSelected);

			#endregion

			#region Draw close button
			// OnPaintCloseButton draws only when isHot is true, so the button appears on the
			// hovered row alone.
			this.OnPaintCloseButton(e, isHot);
			#endregion
		}
		#endregion

		#region Methods.paint
		/// <summary>
		/// During a drag from the dictionary, a 2-pixel dashed highlight is drawn inset. Otherwise
		/// a 1-pixel dark grey border is drawn, dashed while the list is empty to mark a drop
		/// target. Width-1 and Height-1 keep the 1-pixel outline inside the client area.
		/// </summary>
		private void OnPaintBorder(Graphics g)
		{
			g.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);

			if (this.IsDragOverFromDictionary)
			{
				using (var pen = new Pen(Color.FromArgb(200, StiElementConsts.Highlight.Color), 2))
				{
					pen.DashStyle = DashStyle.Dash;
					pen.Alignment = PenAlignment.Inset;

					g.DrawRectangle(pen, 0, 0, this.Width, this.Height);
				}
			}
			else
			{
				using (var pen = new Pen(Color.DarkGray, 1))
				{
					pen.DashStyle = this.Items.Count == 0 ? DashStyle.Dash : DashStyle.Solid;

					g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
				}
			}
		}

		/// <summary>
		/// Only an empty list shows the centred drag-and-drop hint, inset by 10 scaled pixels from
		/// each edge.
		/// </summary>
		private void OnPaintLabel(Graphics g)
		{
			if (this.Items.Count != 0)
				return;

			var rect = new Rectangle(0, 0, this.Width, this.Height);
			var text = Loc.Get("Dashboard", "DragDropDataFromDictionary");

			rect.Inflate(-StiScale.I10, -StiScale.I10);

			using (var format = new StringFormat())
			using (var font = StiElementConsts.DragDrop.Font.GetGdiFont())
			using (var sb = new SolidBrush(StiElementConsts.DragDrop.Font.Color))
			{
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Center;

				g.DrawString(text, font, sb, rect, format);
			}
		}

		/// <summary>
		/// Builds a DrawItemEventArgs from each row's rectangle and calls OnDrawItem directly, so
		/// every row is repainted on each paint.
		/// </summary>
		private void OnPaintItems(Graphics g)
		{
			for (int index = 0; index < this.Items.Count; index++)
			{
				var rect = this.GetItemRectangle(index);

				var e = new DrawItemEventArgs(g, this.Font, rect, index, DrawItemState.Default);
                OnDrawItem(e);
			}
		}

		/// <summary>
		/// The button rectangle spans DefaultCloseButtonWidth at the row's right edge, 1 pixel in
		/// from it. The icon is centred in that full rectangle before the background is inset by 3
		/// scaled pixels and filled light grey while the mouse is over it.
		/// </summary>
		private void OnPaintCloseButton(DrawItemEventArgs e, bool isHot)
		{
			if (!isHot)
				return;

			var g = e.Graphics;
			var bounds = new Rectangle(0, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

			using (var image = StiReportDesignImages.SystemParts.Remove(StiImageSize.Middle, false))
			{
				//draw btn
				var btnBounds = new Rectangle(bounds.Right - DefaultCloseButtonWidth - 1, bounds.Y, DefaultCloseButtonWidth, bounds.Height);

				if (e.Index == 0)
				{
					btnBounds.Y += 1;
					btnBounds.Height -= 1;
				}
				//draw image
				var imageBounds = new Rectangle(btnBounds.X + (btnBounds.Width - image.Width) / 2, btnBounds.Y + (btnBounds.Height - image.Height) / 2, image.Width, image.Height);

				btnBounds.Inflate(-StiScale.I3, -StiScale.I3);

				if (this.IsCloseButtonOver)
					g.FillRectangle(Brushes.LightGray, btnBounds);
				else
					g.FillRectangle(Brushes.White, btnBounds);

				g.DrawImage(image, imageBounds);
			}
		}

		/// <summary>
		/// The icon sits 3 scaled pixels from the left, centred vertically. GetImage creates a new
		/// image on each call, so it is disposed right after drawing.
		/// </summary>
		private void OnPaintItemImage(DrawItemEventArgs e, bool isSelected)
		{
			var g = e.Graphics;
			var bounds = new Rectangle(0, e.Bounds.Y, this.Width, e.Bounds.Height);

			var image = this.GetImage(this.Items[e.Index] as StiChartItem, isSelected);

			if (image == null) return;

			var imageBounds = new Rectangle(bounds.X + StiScale.I3, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);

			g.DrawImage(image, imageBounds);
			image.Dispose();
		}
		#endregion

		#region Methods.events
		/// <summary>
		/// Takes focus and records the drag origin. A click inside the close-button strip removes
		/// the row. If that row was selected, the selection moves to the next item, else to the
		/// previous one, else to none, and ElementsChanged then reports the removed item's data
		/// column. A click anywhere else selects the row.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.Focus();

			this.dragOrigin = e.Location;

			var item = this.GetItemAt(e.Location);

			if (item == null) 
				return;

			if (this.GetLeftFrameOfCloseButton() < e.X && this.GetRightFrameOfCloseButton() > e.X)
			{
				this.BeginUpdate();
                item.Text = item.Text;
				StiChartItem newItem = null;

				if (SelectedChartItem == item)
				{
					if (item.NextItem != null)
						newItem = item.NextItem;

					else if (item.PrevItem != null)
						newItem = item.PrevItem;
				}

				this.SelectedChartItem = newItem;
				this.Items.Remove(item);
				this.EndUpdate();

				ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(item?.Meter?.DataColumn));
			}
			else
			{
				this.SelectedChartItem = item;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			this.IsDragOverFromDictionary = false;
			this.isDragging = false;
			this.Invalidate();
		}

		/// <summary>
		/// Close-button hover depends only on the x position, so it applies to whichever row is
		/// hot. A drag of the selected item starts once the left button moves out of the system
		/// drag rectangle around the mouse-down point.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			this.IsCloseButtonOver = this.GetLeftFrameOfCloseButton() < e.X && e.X < this.GetRightFrameOfCloseButton();

			//for hot tracking
			this.RefreshHotTracking();

			// Drag check.
			if (this.AllowDragItems && !this.isDragging && e.Button == MouseButtons.Left && this.IsOutsideDragZone(e.Location) && this.SelectedItem != null)
            {
				this.isDragging = true;
				this.DoDragDrop(this.SelectedItem, DragDropEffects.Move);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			this.IsCloseButtonOver = false;

			//for hot tracking
			this.RefreshHotTracking();
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);

			//for hot tracking
			this.RefreshHotTracking();
		}

		/// <summary>
		/// A drop from the dictionary only raises ElementsDragDrop and leaves the adding to the
		/// handler. For a chart item, the target is the row that OnDragOver selected under the
		/// cursor. Dropping an item onto itself does nothing.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (this.Designer == null)
				return;

			this.isDragging = false;

			this.IsDragOverFromDictionary = false;

			//from dictionary check.
			if (e.Data.GetData(typeof(StiDictionaryControl)) != null && StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer))
			{
				this.ElementsDragDrop?.Invoke(this, EventArgs.Empty);
				return;
			}

			var item = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;
			if (item != null)
			{
				var compareItem = this.SelectedChartItem;

				if (item != compareItem)
				{
					this.BeginUpdate();

					var index = compareItem != null ? this.Items.IndexOf(compareItem) : -1;

					//remove from old list if not ctrl pressed
					var oldListBox = item.List;
					// Without Ctrl the item is removed from its source list, which makes the drop
					// a move. With Ctrl the source keeps it, which makes the drop a copy.
					if ((Control.ModifierKeys & Keys.Control) == 0)
                    {
						oldListBox.Items.Remove(item);
                    }

					//create new chart item and add into new list
					var chartItem = item.Clone() as StiChartItem;
					// The clone is inserted at the target row's index. Example: in [A,B,C],
					// dragging A onto C gives index 2, removal leaves [B,C], and insertion yields
					// [B,C,A']. Single-element lists, or drops with no target row, replace the
					// whole list with the clone.
					if (this.AllowMultipleElements && index != -1)
					{
						this.InsertItem(index, chartItem);
					}
					else
					{
						this.Items.Clear();
						this.AddItem(chartItem);
					}

					//report was notified about drop
					if (oldListBox != this)
						this.ElementsConverting?.Invoke(chartItem, e);

					this.SelectedChartItem = chartItem;

					this.EndUpdate();

					ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());
				}
			}
		}

		/// <summary>
		/// Returns early, leaving Effect untouched, when Designer is null. Dictionary data and
		/// items from another list are accepted as Move, highlight the border and raise
		/// ElementsDragEnter. Items from this list are accepted without the highlight, and anything
		/// else is refused.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragOver(e);

			if (this.Designer == null)
				return;

			//from dictionary check.
			if (e.Data.GetData(typeof(StiDictionaryControl)) != null && StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer))
			{
				e.Effect = DragDropEffects.Move;

				ElementsDragEnter?.Invoke(this, EventArgs.Empty);

				this.IsDragOverFromDictionary = true;

				return;
			}

			//from another list check.

			var item = e.Data.GetData(typeof(StiChartItem)) as StiChartItem;

			if (item != null && item.List != this)
			{
				e.Effect = DragDropEffects.Move;

				ElementsDragEnter?.Invoke(this, EventArgs.Empty);

				this.IsDragOverFromDictionary = true;

				return;
			}

			//local check.
			if (e.Data.GetData(typeof(StiChartItem)) is StiChartItem)
			{
				e.Effect = DragDropEffects.Move;
				return;
			}

			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Clears the drag state and repaints the control.
		/// </summary>
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);

			this.isDragging = false;
			this.isDragOverFromDictionary = false;

			this.Invalidate();
		}

		/// <summary>
		/// Selects the row under the cursor while dragging. OnDragDrop then uses that selection as
		/// the drop position.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);

			//select item if mouse cross it.
			var mouseLocation = this.PointToClient(Cursor.Position);
			var item = this.GetItemAt(mouseLocation);

			if (item != null)
				this.SelectedChartItem = item;
		}

		/// <summary>
		/// Finds every StiDataColumnListBox under Editor, clears their active flag and sets this
		/// one's. An empty list returns without changing any of them.
		/// </summary>
		private void ApplyCurrentlySelected()
		{
			if (this.Items.Count == 0)
				return;

			var all = this.GetAll(this.Editor, typeof(StiDataColumnListBox));

			all.Where(c => c != this).Cast<StiDataColumnListBox>().ToList().ForEach(c => c.IsCurrentlySelected = false);

			this.IsCurrentlySelected = true;
		}

		/// <summary>
		/// Recursively collects all descendants of control, children included, whose runtime type
		/// equals type exactly, so subclasses are not matched. A null control yields an empty list,
		/// and the result is evaluated lazily.
		/// </summary>
		public IEnumerable<Control> GetAll(Control control, Type type)
		{
			if (control == null)
				return new List<Control>();

			var controlChildList = control.Controls.Cast<Control>();

			return controlChildList.SelectMany(ctrl => GetAll(ctrl, type)).Concat(controlChildList).Where(c => c.GetType() == type);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Builds a rectangle of the system drag size centred on the mouse-down point. Example:
		/// with a 4x4 drag size and origin (100,50) the rectangle is (98,48,4,4), and (102,50) lies
		/// outside because Contains excludes the right edge.
		/// </summary>
		private bool IsOutsideDragZone(Point location)
		{
			// Compute drag rectangle.
			var dragWidth = SystemInformation.DragSize.Width;
			var dragHeight = SystemInformation.DragSize.Height;
			var dragRectangle = new Rectangle(dragOrigin.X - (dragWidth / 2), dragOrigin.Y - (dragHeight / 2), dragWidth, dragHeight);

			return !dragRectangle.Contains(location.X, location.Y);
		}

		/// <summary>
		/// Returns null when there is no item or no image. Otherwise it builds an image key from
		/// the enum name, adding a White prefix for selected rows. A value named SeriesX maps to
		/// Meters.Charts.X, or to Meters.Charts.WhiteX when the row is selected.
		/// </summary>
		private Image GetImage(StiChartItem item, bool isSelected)
		{
			if (item == null || !item.Image.HasValue) return null;

			var inverted = isSelected ? "White" : "";

			if (item.Image.ToString().StartsWith("Series"))
				return StiReportDesignImages.GetImage($"Meters.Charts.{inverted}{item.Image.ToString().Substring(6)}", StiImageSize.Middle, false);

			return StiReportDesignImages.GetImage($"Meters.{inverted}{item.Image}", StiImageSize.Middle, false);
		}

		/// <summary>
		/// The data column is read before removal so the deleting event can report it. The next
		/// item, else the previous one, becomes selected. Editor must be set, because
		/// RefreshElementView is called on it.
		/// </summary>
		public void DeleteItem()
		{
			if (this.SelectedChartItem == null)
				return;

			var dataColumn = this.SelectedChartItem?.Meter?.DataColumn;
			StiChartItem newItem = null;
			//select another item

			if (this.SelectedChartItem.NextItem != null)
				newItem = this.SelectedChartItem.NextItem;

			else if (this.SelectedChartItem.PrevItem != null)
				newItem = this.SelectedChartItem.PrevItem;

			this.BeginUpdate();
			this.Items.Remove(this.SelectedChartItem);
			this.SelectedChartItem = newItem;
			this.EndUpdate();

			ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(dataColumn));

			Editor.RefreshElementView();
		}

		/// <summary>
		/// Empties the list, reports clearing-all through ElementsChanged and refreshes the editor.
		/// </summary>
		public void Clear()
		{
			if (this.SelectedChartItem == null)
				return;

			this.BeginUpdate();
			this.Items.Clear();
			this.EndUpdate();

			ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateClearingAllArgs());

			Editor.RefreshElementView();
		}

		/// <summary>
		/// Holds Editor.LockRefresh during the move and refreshes the editor once at the end.
		/// Example: in [A,B,C] with C selected the result is [A,C,B] with C still selected. At
		/// index 0 nothing moves, but the events still fire.
		/// </summary>
		public void MoveItemUp()
		{
			try
            {
				this.BeginUpdate();
				Editor.LockRefresh = true;
				int index = this.Items.IndexOf(SelectedChartItem);
				if (index > 0)
				{
					var item = SelectedChartItem;
					this.Items.Remove(item);
					this.InsertItem(index - 1, item);
					SelectedChartItem = item;
				}
				Editor.LockRefresh = false;

				this.EndUpdate();

				ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());

				Editor.RefreshElementView();
			}
			catch
			{
			}
		}

		public void MoveItemDown()
		{
			// Records whether BeginUpdate has run without its matching EndUpdate, so the catch
			// block balances it only when needed.
			var updating = false;
			try
            {
				this.BeginUpdate();
				updating = true;
				Editor.LockRefresh = true;
				int index = this.Items.IndexOf(SelectedChartItem);
				// When nothing is selected, IndexOf returns -1 and nothing is moved. The catch
				// resets LockRefresh and ends BeginUpdate if an exception occurs on this path.
				if (index >= 0 && index < this.Items.Count - 1)
				{
					var item = SelectedChartItem;
					this.Items.Remove(item);
					this.InsertItem(index + 1, item);
					SelectedChartItem = item;
				}
				Editor.LockRefresh = false;

				this.EndUpdate();
				updating = false;

				ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateEmptyArgs());

				Editor.RefreshElementView();
			}
			catch
			{
				if (Editor != null)
					Editor.LockRefresh = false;

				if (updating)
					this.EndUpdate();
			}
		}

		/// <summary>
		/// Invalidates the close-button strip across the full height of the control, shifted left
		/// by the scroll bar width when the scroll bar is visible.
		/// </summary>
		private void InvalidateCloseButton()
		{
			var bounds = new Rectangle(this.Width - DefaultCloseButtonWidth - 1, 1, DefaultCloseButtonWidth, this.Height - 2);

			//skip vert scroll.
			if (this.IsVerticalScrollBarVisible)
				bounds.X -= SystemInformation.VerticalScrollBarWidth;

			this.Invalidate(bounds);
		}

		/// <summary>
		/// Hit-tests the current cursor position converted to client coordinates. Returns -1 when
		/// no row is there.
		/// </summary>
		public int GetItemIndexAt(Point p)
		{
			var mouseLocation = this.PointToClient(Cursor.Position);
			return this.IndexFromPoint(mouseLocation);
		}

		public StiChartItem GetItemAt(Point p)
		{
			int index = GetItemIndexAt(p);

			if (index == -1)
				return null;

			return this.Items[index] as StiChartItem;
		}

		public StiChartItem GetItemAtMouse()
		{
			return GetItemAt(this.PointToClient(Cursor.Position));
		}

		public List<StiChartItem> ToItems()
		{
			return this.Items.Cast<StiChartItem>().ToList();
		}

		public void SetSelectedItem(string text, StiDataColumn dataColumn)
		{
			if (this.SelectedChartItem == null)
				return;

			this.SelectedChartItem.Text = text;
			// Stores the column reference as a "Source.Column" string. For example, source Orders
			// with column Total gives "Orders.Total".
			this.SelectedChartItem.Meter.DataColumn = dataColumn.DataSource.Name + "." + dataColumn.Name;

			this.InvalidateItem(this.SelectedIndex);
		}

		public void SetSelectedImage(StiMeterItemImage image)
		{
			if (this.SelectedChartItem == null)
				return;

			this.SelectedChartItem.Image = image;

			this.Invalidate();
		}


		public StiChartItem FirstItem()
		{
			return Items.Cast<StiChartItem>().FirstOrDefault();
		}

		public StiChartItem LastItem()
		{
			return Items.Cast<StiChartItem>().LastOrDefault();
		}

		/// <summary>
		/// Recomputes the row under the cursor and, only when it changed, repaints the old and new
		/// hot rows.
		/// </summary>
		private void RefreshHotTracking()
		{
			var mouseLocation = this.PointToClient(Cursor.Position);
			var hotIndex = this.IndexFromPoint(mouseLocation);
			if (this.hotTrackingIndex == hotIndex)
				return;

			var prev = this.hotTrackingIndex;
			this.hotTrackingIndex = hotIndex;

			this.InvalidateItem(prev);
			this.InvalidateItem(this.hotTrackingIndex);
		}

		/// <summary>
		/// Ignores -1 and any index past the end, such as a row that was just removed.
		/// </summary>
		private void InvalidateItem(int index)
		{
			if (index == -1 || index >= this.Items.Count)
				return;

			this.Invalidate(this.GetItemRectangle(index));
		}

		/// <summary>
		/// Setting item.List first lets the drag code tell which list owns the item.
		/// </summary>
		public void InsertItem(int index, StiChartItem item)
		{
			item.List = this;
			this.Items.Insert(index, item);
		}

		/// <summary>
		/// Adds each meter with the same image, which defaults to Measure. A null sequence adds
		/// nothing.
		/// </summary>
		public void AddItems(IEnumerable<StiDataColumnMeter> meters, StiMeterItemImage image = StiMeterItemImage.Measure)
		{
			if (meters == null)
				return;

			foreach (var meter in meters)
				this.AddItem(meter, image);
		}

		/// <summary>
		/// A null meter returns null without adding anything. The item's text comes from
		/// meter.DataColumn.
		/// </summary>
		public StiChartItem AddItem(StiDataColumnMeter meter, StiMeterItemImage? image = null)
		{
			if (meter == null)
				return null;

			var item = new StiChartItem(meter.DataColumn, meter, image);
			this.AddItem(item);

			return item;
		}

		public bool ItemsEqualTo(StiDataColumnMeter meter)
        {
			return ItemsEqualTo(new List<StiDataColumnMeter>() { meter });
		}

		/// <summary>
		/// Compares meters by reference and in order. Example: items holding m1 and m2 match [m1,
		/// m2] but not [m2, m1], and a length mismatch or a null sequence gives false.
		/// </summary>
		public bool ItemsEqualTo(IEnumerable<StiDataColumnMeter> meters)
		{
			var metersList = meters?.ToList();

			if (metersList == null || metersList.Count != this.Items.Count)
				return false;

			for (int i = 0; i < this.Items.Count; i++)
			{
				if ((this.Items[i] as StiChartItem).Meter != metersList[i])
					return false;
			}

			return true;
		}


		public void AddItem(StiChartItem item)
		{
			item.List = this;
			this.Items.Add(item);
		}

		public void SelectFirstItem()
		{
			this.SelectedChartItem = FirstItem();
		}

		/// <summary>
		/// The close button occupies the rightmost DefaultCloseButtonWidth pixels left of any
		/// scroll bar. Example: at width 200 and scale 1 the strip is 168 to 200, and with a
		/// 17-pixel scroll bar it is 151 to 183. Callers compare with strict inequalities.
		/// </summary>
		private int GetRightFrameOfCloseButton()
        {
			return this.Width - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
		}

		private int GetLeftFrameOfCloseButton()
		{
			return this.Width - DefaultCloseButtonWidth - (this.IsVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0);
		}
		#endregion

		/// <summary>
		/// Turns on user painting with double buffering and full repaint on resize. Border style,
		/// draw mode and integral height are set on the base directly because the overrides ignore
		/// assignments, and AllowDrop enables the drag handlers.
		/// </summary>
		public StiDataColumnListBox()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);

			base.BorderStyle = BorderStyle.None;
			base.DrawMode = DrawMode.OwnerDrawFixed;
			base.IntegralHeight = false;

			this.AllowDrop = true;
		}
	}
}
