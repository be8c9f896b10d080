/*
 * A shared base for drop-down property editors. It supplies localized captions, an editor service
 * and a Cancel flag that derived EditValue implementations set. It also finds the component and
 * report behind a property grid context and owner-draws list items with mouse hot-tracking.
 * DoubleBufferedListBox is the list control those editors show: it hides the native vertical
 * scroll bar, paints its items through the editor's ListBox_DrawItem, and keeps a VScrollBarAdv in
 * step with TopIndex. HotTrackingIndex is written by the mouse handlers and read while items are
 * drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Base.Design
{
    public abstract class StiUITypeEditor : UITypeEditor
    {
        #region Classes
        /// <summary>
        /// Pairs display text with an index; ToString returns Text so a ListBox shows the text
        /// while the index stays available.
        /// </summary>
        protected class ListBoxItem
        {
            #region Properties
            public string Text { get; set; }

            public int Index { get; set; }
            #endregion

            #region Methods.override
            public override string ToString()
            {
                return Text;
            }
            #endregion

            #region Ctor
            public ListBoxItem(string text, int index)
            {
                Text = text;
                Index = index;
            }
            #endregion
        }
        #endregion

        #region Loc
        protected string LocFromDefaultState => Loc.GetReport("FromDefaultState");

        protected string LocFromCurrentState => Loc.GetReport("FromCurrentState");

        protected string LocExpression => Loc.GetMain("Expression");

        protected string LocDataBinding => Loc.GetMain("DataBinding");

        protected string LocEditExpression => Loc.Get("Dashboard", "EditExpression");

        protected string LocEditDataBinding => Loc.Get("Dashboard", "EditDataBinding");

        protected string LocInsertExpression => Loc.Get("FormRichTextEditor", "Insert");

        /// <summary>
        /// Joins two localized strings with a space between them.
        /// </summary>
        protected string LocRemoveDataBinding => Loc.Get("Buttons", "Remove") + " " + LocDataBinding;

        protected string LocBindToData => Loc.Get("Dashboard", "BindData");
        #endregion

        #region Methods
        /// <summary>
        /// StiBoolEditor sets this to true before opening its drop-down and clears it on a click,
        /// so closing without a click keeps the old value.
        /// </summary>
        protected bool Cancel { get; set; }

        protected IWindowsFormsEditorService Editor { get; set; }

        /// <summary>
        /// DropDown by default; derived editors override it to choose another style, which
        /// GetEditStyle reports.
        /// </summary>
        protected virtual UITypeEditorEditStyle EditStyle { get; } = UITypeEditorEditStyle.DropDown;
        #endregion

        #region Methods.virtual
        /// <summary>
        /// Uses the base style when there is no context or instance, so the property grid shows no
        /// button in that case.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null) return base.GetEditStyle(context);

            return EditStyle;
        }

        protected IWindowsFormsEditorService GetEditor(IServiceProvider provider)
        {
            return (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        }

        /// <summary>
        /// When several components are selected, the grid passes an array and only its first
        /// element is used.
        /// </summary>
        protected object GetComponent(ITypeDescriptorContext context)
        {
            if (context.Instance is Array selectedComponentsArray)
            {
                return selectedComponentsArray.GetValue(0);
            }

            return context.Instance;
        }

        /// <summary>
        /// The selected state comes from the draw flags and hot-tracking from comparing the item
        /// index with HotTrackingIndex; both go to StiControlPaint.
        /// </summary>
        protected Color GetItemForeground(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) != 0;
            bool hotTracking = e.Index == HotTrackingIndex;

            return StiControlPaint.GetItemForeground(selected, hotTracking);
        }

        protected Color GetItemBackground(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) != 0;
            bool hotTracking = e.Index == HotTrackingIndex;

            return StiControlPaint.GetItemBackground(selected, hotTracking);
        }

        /// <summary>
        /// Draws a horizontal line across the middle of the item, inset by I6 from the left and
        /// right edges.
        /// </summary>
        protected virtual void DrawSeparator(DrawItemEventArgs e)
        {
            var rect = e.Bounds;

            StiDrawing.DrawLine(e.Graphics,
                StiUX.Separator,
                rect.X + StiScaleUI.I6,
                rect.Y + rect.Height / 2,
                rect.Right - StiScaleUI.I6,
                rect.Y + rect.Height / 2);
        }

        protected virtual void DrawBackground(DrawItemEventArgs e)
        {
            var colorText = GetItemBackground(e);

            StiDrawing.FillRectangle(e.Graphics, colorText, e.Bounds);
        }

        /// <summary>
        /// Text is left-aligned, vertically centered, kept on one line and cut with an ellipsis
        /// when wider than the item; the font is created and disposed on each call.
        /// </summary>
        protected virtual void DrawText(DrawItemEventArgs e, string text)
        {
            if (text == null) return;

            var colorText = GetItemForeground(e);

            using (var font = new Font("Arial", 8))
            using (var frm = new StringFormat())
            using (var sb = new SolidBrush(colorText))
            {
                frm.Alignment = StringAlignment.Near;
                frm.LineAlignment = StringAlignment.Center;
                frm.FormatFlags = StringFormatFlags.NoWrap;
                frm.Trimming = StringTrimming.EllipsisCharacter;
                e.Graphics.DrawString(text, font, sb, e.Bounds, frm);
            }
        }

        /// <summary>
        /// Yields null when the sender is not a ListBox or the item is null, and DrawText then
        /// draws nothing.
        /// </summary>
        protected virtual string GetItemText(object sender, DrawItemEventArgs e) => (sender as ListBox)?.Items[e.Index]?.ToString();

        /// <summary>
        /// Takes the first selected object for multi-selection, using FirstOrDefault so an empty
        /// array gives null. It returns the element's report for an action UI, the component's
        /// report for a StiComponent, and null otherwise.
        /// </summary>
        protected virtual StiReport GetReport(ITypeDescriptorContext context)
        {
            var instance = context.Instance;

            if (instance is Array array)
            {
                instance = array.Cast<object>().FirstOrDefault();
            }

            if (instance is IStiActionUI instanceAction)
            {
                return instanceAction.Element?.Report;
            }

            return (instance as StiComponent)?.Report;
        }
        #endregion

        #region Methods
        protected int CellSize = StiScaleUI.XXI(14);

        protected int CellStep = StiScaleUI.I4;

        /// <summary>
        /// Fills the value box and centers a data image shrunk by I4 in each dimension; for
        /// example, a 20-pixel-wide box with a 12-pixel image starts the image 4 pixels in. The
        /// "Variable" image is used when the binding names a variable in the report dictionary,
        /// otherwise "Database".
        /// </summary>
        protected void PaintDataBindingValue(PaintValueEventArgs e)
        {
            if (e.Value == null) return;

            var bounds = e.Bounds;
            var g = e.Graphics;

            StiDrawing.FillRectangle(g, StiUX.ItemBackground, bounds);

            int imageWidth = StiDataImages.ImageWidth - StiScaleUI.I4;
            int imageHeight = StiDataImages.ImageHeight - StiScaleUI.I4;
            int imageX = bounds.X + (bounds.Width - imageWidth) / 2;
            int imageY = bounds.Y + (bounds.Height - imageHeight) / 2;
            var imageRect = new Rectangle(imageX, imageY, imageWidth, imageHeight);

            // Null when the instance is not a StiComponent, which always leads to the "Database"
            // image.
            var component = e.Context.Instance as StiComponent;
            string bindingValue = StiAppBindingHelper.GetBindingValue(component, e.Context.PropertyDescriptor.Name);
            string imageName = !string.IsNullOrEmpty(bindingValue) && component != null && component.Report?.Dictionary?.Variables?.Contains(bindingValue) == true
                ? "Variable"
                : "Database";

            g.DrawImage(StiDataImages.Get(imageName), imageRect);
        }
        #endregion

        #region Properties
        /// <summary>
        /// -1 means no item is under the mouse.
        /// </summary>
        protected int HotTrackingIndex { get; set; } = -1;
        #endregion

        #region Methods.EventHandler
        protected virtual void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            string text = GetItemText(sender, e);

            DrawBackground(e);
            DrawText(e, text);
        }

        protected virtual void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
        }

        protected virtual void ListBox_DoubleClick(object sender, EventArgs e)
        {
            Editor.CloseDropDown();
        }

        /// <summary>
        /// Clears hot-tracking and repaints so no item stays highlighted after the mouse leaves.
        /// </summary>
        protected virtual void ListBox_MouseLeave(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;

            HotTrackingIndex = -1;
            listBox.Invalidate();
        }

        /// <summary>
        /// IndexFromPoint gives -1 outside any item; the list repaints only when the hovered index
        /// changes.
        /// </summary>
        protected virtual void ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            var listBox = sender as ListBox;
            var index = listBox.IndexFromPoint(e.Location);

            if (HotTrackingIndex != index)
            {
                HotTrackingIndex = index;
                listBox.Invalidate();
            }
        }
        #endregion

        #region Members
        /// <summary>
        /// A list box that paints all of its items itself and replaces the native vertical scroll
        /// bar with a VScrollBarAdv child placed along its right edge.
        /// </summary>
        protected class DoubleBufferedListBox : ListBox
        {
            #region Fields
            /// <summary>
            /// Back-reference used so item drawing goes through the editor's virtual
            /// ListBox_DrawItem.
            /// </summary>
            private StiUITypeEditor editor;
            private VScrollBarAdv scrollBar;
            /// <summary>
            /// Set while code writes scrollBar.Value, so ScrollBar_ValueChanged does not feed the
            /// value back into SetTopIndex.
            /// </summary>
            private bool lockScrollBar;
            private const int SB_VERT = 1;
            private const int WS_VSCROLL = 0x00200000;
            #endregion

            #region Methods.Api
            [DllImport("user32.dll")]
            private static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);
            #endregion

            #region Properties.override
            /// <summary>
            /// Clearing WS_VSCROLL at window creation keeps the native vertical bar from being part
            /// of the control.
            /// </summary>
            protected override CreateParams CreateParams
            {
                get
                {
                    var cp = base.CreateParams;
                    cp.Style = cp.Style & ~WS_VSCROLL;
                    return cp;
                }
            }
            #endregion

            #region Methods.override
            /// <summary>
            /// Because UserPaint is set, this loop draws every item. Each rectangle comes from
            /// GetItemRectangle and is narrowed so it ends at the custom bar's left edge. The only
            /// states passed are Selected or Default.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                UpdateScrollBar();

                for (int index = 0; index < Items.Count; index++)
                {
                    var rect = GetItemRectangle(index);

                    if (scrollBar.Visible && rect.Right > scrollBar.Left)
                    {
                        rect.Width = Math.Max(0, scrollBar.Left - rect.Left);
                    }

                    var state = index == SelectedIndex ? DrawItemState.Selected : DrawItemState.Default;
                    OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, rect, index, state));
                }
            }

            /// <summary>
            /// Routes drawing to the editor so overrides in derived editors apply.
            /// </summary>
            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                editor.ListBox_DrawItem(this, e);
            }

            /// <summary>
            /// Clears with the item background color so areas below the last item match the items.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                pevent.Graphics.Clear(StiUX.ItemBackground);
            }

            /// <summary>
            /// The native bar can only be hidden once a window handle exists.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);

                HideSystemScrollBar();
                UpdateScrollBar();
            }

            protected override void OnSizeChanged(EventArgs e)
            {
                base.OnSizeChanged(e);

                UpdateScrollBar();
            }

            protected override void OnSelectedIndexChanged(EventArgs e)
            {
                base.OnSelectedIndexChanged(e);

                UpdateScrollBarValue();
            }

            /// <summary>
            /// Scrolls by the system wheel setting, at least one line; a positive delta moves up.
            /// With 3 lines per notch, a wheel-up moves TopIndex from 5 to 2. Base is not called,
            /// so no native scrolling happens. The bar repaint is deferred through BeginInvoke.
            /// </summary>
            protected override void OnMouseWheel(MouseEventArgs e)
            {
                UpdateScrollBar();

                int step = Math.Max(1, SystemInformation.MouseWheelScrollLines);
                int delta = e.Delta > 0 ? -step : step;

                SetTopIndex(TopIndex + delta);
                BeginInvoke(new Action(InvalidateScrollBar));
            }
            #endregion

            #region Methods.EventHandler
            /// <summary>
            /// Moves the list when the user drags or clicks the custom bar.
            /// </summary>
            private void ScrollBar_ValueChanged(object sender, EventArgs e)
            {
                if (lockScrollBar) return;

                SetTopIndex(scrollBar.Value);
            }
            #endregion

            #region Methods
            /// <summary>
            /// Counts only fully visible rows, at least 1; a 100-pixel client with 22-pixel items
            /// gives 4.
            /// </summary>
            private int GetVisibleItemCount()
            {
                return Math.Max(1, ClientSize.Height / ItemHeight);
            }

            /// <summary>
            /// Highest TopIndex that still fills the view; 10 items with 4 visible give 6.
            /// </summary>
            private int GetMaxTopIndex()
            {
                return Math.Max(0, Items.Count - GetVisibleItemCount());
            }

            /// <summary>
            /// Clamps to the range 0 to GetMaxTopIndex and does nothing for an empty list or an
            /// unchanged index.
            /// </summary>
            private void SetTopIndex(int value)
            {
                if (Items.Count == 0) return;

                value = Math.Max(0, Math.Min(value, GetMaxTopIndex()));
                if (TopIndex == value) return;

                TopIndex = value;
                UpdateScrollBarValue();
                Invalidate();
            }

            /// <summary>
            /// Returns early when called before the constructor has assigned scrollBar, or after
            /// disposal.
            /// </summary>
            private void UpdateScrollBar()
            {
                if (scrollBar == null || IsDisposed) return;

                HideSystemScrollBar();

                int visibleCount = GetVisibleItemCount();
                // The bar is shown only when there are more items than fit.
                bool visible = Items.Count > visibleCount;

                if (scrollBar.Visible != visible)
                {
                    scrollBar.Visible = visible;
                }

                if (!visible) return;

                // Places the bar along the right edge at full control height.
                var rect = new Rectangle(Width - scrollBar.Width, 0, scrollBar.Width, Height);
                if (scrollBar.Bounds != rect)
                {
                    scrollBar.Bounds = rect;
                }

                // When the bar is visible, this equals Items.Count - 1, because GetMaxTopIndex is
                // Items.Count - visibleCount; 10 items with 4 visible give 9, with LargeChange 4.
                int maximum = GetMaxTopIndex() + visibleCount - 1;
                // Each property is assigned only when it differs, which avoids needless updates on
                // every paint.
                if (scrollBar.Minimum != 0) scrollBar.Minimum = 0;
                if (scrollBar.Maximum != maximum) scrollBar.Maximum = maximum;
                if (scrollBar.LargeChange != visibleCount) scrollBar.LargeChange = visibleCount;
                if (scrollBar.SmallChange != 1) scrollBar.SmallChange = 1;

                // Child index 0 is the top of the z-order, so the bar stays above anything else in
                // Controls.
                if (Controls.GetChildIndex(scrollBar) != 0)
                {
                    scrollBar.BringToFront();
                }

                // After a resize or item change, pulls TopIndex back so the view does not end in
                // empty rows.
                if (TopIndex > GetMaxTopIndex())
                {
                    TopIndex = GetMaxTopIndex();
                }

                UpdateScrollBarValue();
            }

            private void UpdateScrollBarValue()
            {
                if (scrollBar == null || !scrollBar.Visible) return;

                lockScrollBar = true;
                // Clamped to the same range SetTopIndex allows, and written under the lock so the
                // change is not echoed back.
                scrollBar.Value = Math.Max(0, Math.Min(TopIndex, GetMaxTopIndex()));
                lockScrollBar = false;
            }

            private void HideSystemScrollBar()
            {
                if (IsHandleCreated)
                {
                    try
                    {
                        ShowScrollBar(Handle, SB_VERT, false);
                    }
                    catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                    {
                        // Without user32 (Mono) the list has no native bar to hide: WS_VSCROLL is cleared at creation.
                    }
                }
            }

            /// <summary>
            /// This runs later through BeginInvoke, so the bar may already be disposed or hidden by
            /// the time it runs.
            /// </summary>
            private void InvalidateScrollBar()
            {
                if (scrollBar == null || scrollBar.IsDisposed || !scrollBar.Visible) return;

                scrollBar.InvalidateCore();
                scrollBar.Invalidate();
            }
            #endregion

            #region Ctor
            /// <summary>
            /// UserPaint with double buffering lets OnPaint draw the whole surface without flicker.
            /// The scroll bar starts hidden until UpdateScrollBar decides whether the items need
            /// it.
            /// </summary>
            public DoubleBufferedListBox(StiUITypeEditor editor)
            {
                this.editor = editor;
                scrollBar = new VScrollBarAdv();
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                DoubleBuffered = true;
                BorderStyle = BorderStyle.None;
                DrawMode = DrawMode.OwnerDrawVariable;
                ItemHeight = StiUX.DefaultItemHeight;
                scrollBar.Visible = false;
                scrollBar.ValueChanged += ScrollBar_ValueChanged;
                Controls.Add(scrollBar);
            }
            #endregion
        }
        #endregion
    }
}
