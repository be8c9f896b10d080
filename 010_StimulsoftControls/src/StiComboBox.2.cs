/*
 * A Windows Forms combo box that draws itself. Typing goes through the inherited Input text box.
 * Items, selection and data binding go to an internal StiListBoxInternal held in ListBox. A mouse
 * press on the drop-down button, or anywhere in DropDownList style, creates a
 * StiDropDownBoxPopupForm around that same list box, sizes it and shows it below the control. The
 * popup's ClosePopup event raises DropUp and disposes the popup, so a popup exists only while it
 * is open. List selection changes copy the item text into Text, and setting Text selects the
 * matching item; lockListBoxSelection stops that copy-back while the popup is opening.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiComboBox : StiEditBase, IStiPopupParentControl
    {
        #region Events

        /// <summary>
        /// Raised after the popup form is created but before the list is synced to Text and
        /// measured, so items a handler adds here count toward the popup size.
        /// </summary>
        [Category("Stimulsoft")]
        public new event EventHandler DropDown;

        protected virtual void OnDropDown(EventArgs e)
        {
            DropDown?.Invoke(this, e);
        }

        public void InvokeDropDown(EventArgs e)
        {
            OnDropDown(e);
        }

        /// <summary>
        /// Raised from the popup's ClosePopup handler, before the popup form is disposed.
        /// </summary>
        [Category("Stimulsoft")]
        public event EventHandler DropUp;

        protected virtual void OnDropUp(EventArgs e)
        {
            DropUp?.Invoke(this, e);
        }

        public void InvokeDropUp(EventArgs e)
        {
            OnDropUp(e);
        }

        /// <summary>
        /// Re-raised from the list box handler with the list box as sender, not this control.
        /// </summary>
        [Category("Stimulsoft")]
        public new event EventHandler SelectedValueChanged;

        [Category("Stimulsoft")]
        public new event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Used both for list rows (through ListBox_DrawItem) and for the closed-box item in
        /// PaintItem; when it has no handlers, PaintItem draws plain text instead.
        /// </summary>
        [Category("Stimulsoft")]
        public new event DrawItemEventHandler DrawItem;

        #endregion

        #region Properties

        /// <summary>
        /// When true, SetBoundsCore replaces any requested height with a computed one.
        /// </summary>
        [DefaultValue(true), Category("Stimulsoft")]
        public bool FixedHeight { get; set; } = true;

        /// <summary>
        /// Upper limit on the list height, in unscaled pixels; it is scaled with StiScaleUI.I when
        /// the popup opens.
        /// </summary>
        [DefaultValue(300), Category("Stimulsoft")]
        public int DropDownHeight { get; set; } = 300;

        /// <summary>
        /// Zero means the popup width comes from the measured items; in either case the popup is
        /// never narrower than the control.
        /// </summary>
        [DefaultValue(0), Category("Stimulsoft")]
        public int DropDownWidth { get; set; } = 0;

        /// <summary>
        /// Passed to GetItemsSize to bound how many rows are measured for the popup height.
        /// </summary>
        [DefaultValue(8), Category("Stimulsoft")]
        public int MaxDropDownItems { get; set; } = 8;

        private ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDown;
        [DefaultValue(ComboBoxStyle.DropDown), Category("Stimulsoft")]
        public virtual ComboBoxStyle DropDownStyle
        {
            get
            {
                return dropDownStyle;
            }
            // Changing the style also updates Input visibility, because DropDownList hides the
            // text box and PaintItem then draws the text.
            set
            {
                dropDownStyle = value;
                Input.Visible = GetTextBoxVisibility();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override StiControlTheme? ControlTheme
        {
            get
            {
                return base.ControlTheme;
            }
            // An open popup gets the new theme at once; a popup created later copies it in
            // CreatePopupForm.
            set
            {
                if (base.ControlTheme != value)
                {
                    base.ControlTheme = value;

                    if (DropDownBoxPopupForm != null)
                    {
                        DropDownBoxPopupForm.ControlTheme = value;
                    }
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                return ListBox.SelectedIndex;
            }
            set
            {
                ListBox.SelectedIndex = value;
            }
        }

        /// <summary>
        /// The single backing list for items, selection, formatting and binding; the same instance
        /// is handed to every popup form.
        /// </summary>
        protected StiListBoxInternal ListBox { get; set; } = new StiListBoxInternal();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get
            {
                return ListBox.SelectedItem;
            }
            set
            {
                ListBox.SelectedItem = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get
            {
                return ListBox.SelectedValue;
            }
            // Besides selecting the value, the setter writes its string form into the text box.
            set
            {
                ListBox.SelectedValue = value;
                Input.Text = value?.ToString();
            }
        }

        [Category("Stimulsoft"), DefaultValue(false)]
        public bool Sorted
        {
            get
            {
                return ListBox.Sorted;
            }
            set
            {
                ListBox.Sorted = value;
            }
        }

        [Category("Stimulsoft"), DefaultValue(false)]
        public new bool FormattingEnabled
        {
            get
            {
                return ListBox.FormattingEnabled;
            }
            set
            {
                ListBox.FormattingEnabled = value;
            }
        }

        /// <summary>
        /// When set, this image is drawn centred in the drop-down button in place of the arrow.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image
        {
            get;
            set;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ItemHeight
        {
            get
            {
                return ListBox.ItemHeight;
            }
            set
            {
                ListBox.ItemHeight = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageList ImageList
        {
            get
            {
                return ListBox.ImageList;
            }
            set
            {
                ListBox.ImageList = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool OverrideItemHeight
        {
            get
            {
                return ListBox.OverrideItemHeight;
            }
            set
            {
                ListBox.OverrideItemHeight = value;
            }
        }

        /// <summary>
        /// Non-null only between CreatePopupForm and DestroyPopupForm, i.e. while a popup is open.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDropDownBoxPopupForm DropDownBoxPopupForm
        {
            get;
            set;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotTrackingItemIndex
        {
            // Reads -1 and ignores writes when no popup is open.
            get
            {
                if (DropDownBoxPopupForm == null) return -1;
                return DropDownBoxPopupForm.HotTrackingItemIndex;
            }
            set
            {
                if (DropDownBoxPopupForm != null)
                {
                    DropDownBoxPopupForm.HotTrackingItemIndex = value;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            get
            {
                return Input.SelectedText;
            }
            set
            {
                Input.SelectedText = value;
            }
        }

        [DefaultValue(false), Category("Stimulsoft")]
        public bool AcceptsTab
        {
            get
            {
                return Input.AcceptsTab;
            }
            set
            {
                Input.AcceptsTab = value;
            }
        }

        [DefaultValue(false), Category("Stimulsoft")]
        public bool AcceptsReturn
        {
            get
            {
                return Input.AcceptsReturn;
            }
            set
            {
                Input.AcceptsReturn = value;
            }
        }

        [DefaultValue(true), Category("Stimulsoft")]
        public bool WordWrap
        {
            get
            {
                return Input.WordWrap;
            }
            set
            {
                Input.WordWrap = value;
            }
        }

        [DefaultValue(false), Category("Stimulsoft")]
        public bool Multiline
        {
            get
            {
                return Input.Multiline;
            }
            set
            {
                Input.Multiline = value;
            }
        }

        [DefaultValue('\0'), Category("Stimulsoft")]
        public char PasswordChar
        {
            get
            {
                return Input.PasswordChar;
            }
            set
            {
                Input.PasswordChar = value;
            }
        }

        /// <summary>
        /// True only while OnMouseDown selects the item matching Text, so the list handlers neither
        /// write Text back nor raise selection events.
        /// </summary>
        private bool lockListBoxSelection;
        /// <summary>
        /// One-shot suppression: a press that would open the popup does nothing while this is true,
        /// and that press resets it to false.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }

        /// <summary>
        /// Lets PaintItem draw the text while the control is disabled.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowTextInDisabled { get; set; }

        #endregion

        #region BaseType Properties
        /// <summary>
        /// Any non-Normal mode turns on owner draw, and owner draw always reads back as
        /// OwnerDrawFixed, so OwnerDrawVariable does not round-trip.
        /// </summary>
        [DefaultValue(DrawMode.Normal)]
        public new DrawMode DrawMode
        {
            get
            {
                return ListBox.IsOwnerDraw ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
            }
            set
            {
                ListBox.IsOwnerDraw = value != DrawMode.Normal;
            }
        }
        #endregion

        #region Properties.Overrided
        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Setting Text also selects the list item equal to the new string, which keeps the
            // list in step with typed or assigned text.
            set
            {
                base.Text = value;
                ListBox.SelectedItem = value;
            }
        }
        #endregion

        #region Properties.Hidden
        /// <summary>
        /// Always false and the setter does nothing, so PaintDownArrow always takes the
        /// non-read-only glyph.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ReadOnly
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

        #region Properties.ReadOnly
        public bool DroppedDown
        {
            get
            {
                return DropDownBoxPopupForm != null && DropDownBoxPopupForm.Visible;
            }
        }
        #endregion

        #region Properties.Internal
        /// <summary>
        /// Tests the current cursor position rather than an event's coordinates, so it can be
        /// queried from painting code.
        /// </summary>
        private bool IsMouseOverButton
        {
            get
            {
                return GetDownButtonRect().Contains(PointToClient(Cursor.Position));
            }
        }
        #endregion

        /// <summary>
        /// True only in DropDownList style; it then adds HotLight to the owner-draw state and skips
        /// the separate button fill.
        /// </summary>
        public override bool AllowMouseOverBackground
        {
            get
            {
                return DropDownStyle == ComboBoxStyle.DropDownList;
            }
        }

        /// <summary>
        /// Copies the current theme, subscribes to ClosePopup, then calls the SetUpPopupForm hook
        /// so subclasses can adjust the new form.
        /// </summary>
        private void CreatePopupForm()
        {
            DropDownBoxPopupForm = new StiDropDownBoxPopupForm(this, ListBox);
            DropDownBoxPopupForm.ControlTheme = ControlTheme;
            DropDownBoxPopupForm.ClosePopup += DropDownBoxPopupForm_ClosePopup;
            SetUpPopupForm();
        }

        /// <summary>
        /// The property is cleared before disposal, so any ClosePopup raised while disposing finds
        /// it null and returns; the popup's ListBoxItems is cleared and the handler detached before
        /// Dispose.
        /// </summary>
        private void DestroyPopupForm()
        {
            if (DropDownBoxPopupForm == null) return;
            var dropDownBoxPopupForm = DropDownBoxPopupForm;
            DropDownBoxPopupForm = null;
            dropDownBoxPopupForm.ListBoxItems = null;
            dropDownBoxPopupForm.ClosePopup -= DropDownBoxPopupForm_ClosePopup;
            dropDownBoxPopupForm.Dispose();
        }

        protected virtual void SetUpPopupForm()
        {
        }

        /// <summary>
        /// Narrows the content area by the drop-down button width so text never runs under the
        /// button.
        /// </summary>
        public override Rectangle GetContentRect()
        {
            var rect = base.GetContentRect();
            rect.Width -= StiUX.DefaultDropDownButtonWidth;

            return rect;
        }

        /// <summary>
        /// Both CustomDrawItem and DrawItem from the list box are routed to the same handler, which
        /// forwards to this control's DrawItem.
        /// </summary>
        public StiComboBox()
        {
            ListBox.CustomDrawItem += new DrawItemEventHandler(ListBox_DrawItem);
            ListBox.DrawItem += new DrawItemEventHandler(ListBox_DrawItem);
            ListBox.SelectedIndexChanged += new EventHandler(ListBox_SelectedIndexChanged);
            ListBox.SelectedValueChanged += new EventHandler(ListBox_SelectedValueChanged);
        }
        
        /// <summary>
        /// Applies CharacterCasing to the painted text, which is needed when the text box is hidden
        /// and its own casing does not show.
        /// </summary>
        private string GetText()
        {
            switch (CharacterCasing)
            {
                case CharacterCasing.Upper:
                    return Text.ToUpper();

                case CharacterCasing.Lower:
                    return Text.ToLower();

                default:
                    return Text;
            }
        }

        /// <summary>
        /// PaintItem draws Text directly, so a text change needs a repaint.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Layer order matters: the item text is drawn after the button and the border last, on top
        /// of everything.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            PaintBackground(g);
            PaintContent(p);
            PaintDownButton(g);
            PaintItem(g);
            PaintBorder(g);
        }

        /// <summary>
        /// Nothing happens, not even focus, for a control showing its null state; an already open
        /// popup is not reopened.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (ShowNullState && IsNullState) return;

            Focus();

            if (IsMouseOverButton || DropDownStyle == ComboBoxStyle.DropDownList)
            {
                if (DropDownBoxPopupForm == null || !DropDownBoxPopupForm.Visible)
                {
                    if (!LockPopupInvoke)
                    {
                        if (DropDownBoxPopupForm == null)
                        {
                            CreatePopupForm();
                        }

                        InvokeDropDown(EventArgs.Empty);

                        //Select item for ListBox
                        lockListBoxSelection = true;
                        // Selects the item equal to the current text under the lock, so opening
                        // the popup does not change Text or raise events.
                        ListBox.SelectedItem = Text;
                        lockListBoxSelection = false;

                        var screenRect = RectangleToScreen(ClientRectangle);
                        var itemsSize = DropDownBoxPopupForm.GetItemsSize(MaxDropDownItems);
                        // Example: Width 120, DropDownWidth 0 and items measured at 200×400 give
                        // width max(120, 200) = 200; with DropDownWidth 150 at scale 1 it would be
                        // max(120, 150) = 150.
                        var popupWidth = Math.Max(Width, DropDownWidth > 0 ? StiScaleUI.I(DropDownWidth) : itemsSize.Width);
                        // The list height is the measured height capped by the scaled
                        // DropDownHeight: 400 measured with a cap of 300 gives 300.
                        var popupHeight = itemsSize.Height > StiScaleUI.I(DropDownHeight) ? StiScaleUI.I(DropDownHeight) : itemsSize.Height;
                        // With an explicit DropDownWidth, room for a vertical scroll bar is added
                        // when the measured height exceeds the capped height plus padding; for 400
                        // > 300 + padding, width 150 grows by the system scroll bar width.
                        if ((itemsSize.Height > popupHeight + DropDownBoxPopupForm.Padding.Top + DropDownBoxPopupForm.Padding.Bottom) && DropDownWidth > 0)
                        {
                            popupWidth += SystemInformation.VerticalScrollBarWidth;
                        }

                        // Placed at the control's left edge, one scaled pixel below its bottom;
                        // the form height adds the popup's vertical padding to the list height.
                        DropDownBoxPopupForm.SetLocation(
                            screenRect.Left,
                            screenRect.Top + Height + StiScaleUI.I1,
                            popupWidth,
                            popupHeight + DropDownBoxPopupForm.Padding.Top + DropDownBoxPopupForm.Padding.Bottom);
                        DropDownBoxPopupForm.ShowPopupForm();

                        // Returning here skips the LockPopupInvoke reset below.
                        return;
                    }
                }

                LockPopupInvoke = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Repaints on every move so the button's hover background follows the cursor.
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                Focus();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Input may still be null here, so visibility is only updated once the text box
            // exists.
            if (Input != null)
            {
                Input.Visible = GetTextBoxVisibility();
                Invalidate();
            }
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Only a bare Up or Down key matches, since KeyData includes modifiers; the step stops
            // at the ends. Example: with index -1 and three items Down selects 0; with no items
            // Down does nothing because -1 < -1 is false.
            if (e.KeyData == Keys.Up)
            {
                if (SelectedIndex > 0) SelectedIndex--;
            }
            else if (e.KeyData == Keys.Down)
            {
                if (SelectedIndex < Items.Count - 1) SelectedIndex++;
            }
        }

        private void ListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (lockListBoxSelection) return;

            // Setting Text here also re-selects the matching item through the Text setter.
            Text = ListBox.Text;

            SelectedValueChanged?.Invoke(sender, e);
        }

        protected virtual void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lockListBoxSelection) return;

            // A null selection clears the text; subclasses can override this mapping.
            Text = SelectedItem != null ? SelectedItem.ToString() : "";

            SelectedIndexChanged?.Invoke(sender, e);
        }

        private void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (DrawItem != null)
            {
                DrawItem(sender, e);
            }
        }

        private void DropDownBoxPopupForm_ClosePopup(object sender, EventArgs e)
        {
            // Ignores close notifications that arrive after the popup has been destroyed.
            if (DropDownBoxPopupForm == null) return;

            InvokeDropUp(e);
            Invalidate();

            DestroyPopupForm();
        }

        public void OnDrawItemBackground(DrawItemEventArgs e, Rectangle rect)
        {
            ListBox.OnDrawItemBackground(e, rect);
        }

        public Rectangle OnDrawItemImage(DrawItemEventArgs e, Rectangle rect)
        {
            return ListBox.OnDrawItemImage(e, rect);
        }

        /// <summary>
        /// Draws the selected item only when the text box is hidden (DropDownList style or
        /// disabled), in the area left of the button. Handlers get ComboBoxEdit state, plus
        /// HotLight under hover in DropDownList style, and SelectedIndex, which may be -1.
        /// </summary>
        protected void PaintItem(Graphics g)
        {
            if (Input.Visible) return;

            var itemRect = ClientRectangle;
            var downButtonRect = GetDownButtonRect();
            itemRect.Width -= downButtonRect.Width;

            if (IsEnabled || ShowTextInDisabled)
            {
                if (DrawItem != null)
                {
                    var state = DrawItemState.ComboBoxEdit;
                    if (IsMouseOver && AllowMouseOverBackground) state = state | DrawItemState.HotLight;

                    DrawItem(this, new DrawItemEventArgs(g, Font, itemRect, SelectedIndex, state));
                }
                else
                {
                    // The default drawing insets the rect by two scaled pixels and truncates with
                    // an ellipsis, centred vertically.
                    itemRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                    var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                    TextRenderer.DrawText(g, GetText(), Font, itemRect, GetForeground(), flags);
                }
            }
        }

        /// <summary>
        /// These four helpers expose the list box drawing routines so DrawItem handlers can paint
        /// rows and the closed box in the list's style.
        /// </summary>
        public void PaintItemBackground(DrawItemEventArgs e, Rectangle rect)
        {
            ListBox?.OnDrawItemBackground(e, rect);
        }

        public void PaintItemBackground(Graphics g, DrawItemState state, Rectangle rect)
        {
            ListBox?.OnDrawItemBackground(g, state, rect);
        }

        public void PaintItemText(DrawItemEventArgs e, Rectangle rect, string str)
        {
            ListBox?.OnDrawItemText(e, rect, str);
        }

        public void PaintItemText(DrawItemEventArgs e, Rectangle rect, Font font, string str)
        {
            ListBox?.OnDrawItemText(e, rect, font, str);
        }

        /// <summary>
        /// Paired with EndUpdate; both forward to the list box, which holds the update state.
        /// </summary>
        public void BeginUpdate()
        {
            ListBox.BeginUpdate();
        }

        public void EndUpdate()
        {
            ListBox.EndUpdate();
        }


        /// <summary>
        /// The base is disposed first; the list box handlers are then detached and any open popup
        /// is destroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (ListBox != null)
                {
                    ListBox.CustomDrawItem -= ListBox_DrawItem;
                    ListBox.DrawItem -= ListBox_DrawItem;
                    ListBox.SelectedIndexChanged -= ListBox_SelectedIndexChanged;
                    ListBox.SelectedValueChanged -= ListBox_SelectedValueChanged;
                }

                DestroyPopupForm();
            }
        }

        protected void PaintDownButton(Graphics g)
        {
            var downButtonRect = GetDownButtonRect();
            var downbuttonColor = GetButtonBackground(IsMouseOverButton, DroppedDown);
            // The button background is filled only outside DropDownList style, where the whole
            // control carries the hover background instead.
            if (!AllowMouseOverBackground)
                StiDrawing.FillRectangle(g, downbuttonColor, downButtonRect);

            if (IsMouseOverButton || DroppedDown)
            {
                downButtonRect.Height--;
            }

            if (Image == null)
            {
                PaintDownArrow(g);
            }
            else
            {
                // The image is centred in the full button rectangle; an image larger than the
                // button gets negative offsets and spreads over its edges.
                downButtonRect = GetDownButtonRect();
                var imageRect = new Rectangle(
                    downButtonRect.X + (downButtonRect.Width - Image.Width) / 2,
                    downButtonRect.Y + (downButtonRect.Height - Image.Height) / 2,
                    Image.Width,
                    Image.Height);
                g.DrawImage(Image, imageRect);
            }
        }

        /// <summary>
        /// Draws a chevron (two lines meeting at the bottom centre) of the StiButtonHelper size,
        /// centred in the button; the pen is thicker at scale factors of 2 or more, and the
        /// previous smoothing mode is restored even if drawing throws.
        /// </summary>
        protected virtual void PaintDownArrow(Graphics g)
        {
            var rect = GetDownButtonRect();

            var oldSmoothingMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                var polygonRect = new Rectangle(
                    rect.X + (rect.Width - StiButtonHelper.ButtonWidth) / 2,
                    rect.Y + (rect.Height - StiButtonHelper.ButtonHeight) / 2,
                    StiButtonHelper.ButtonWidth,
                    StiButtonHelper.ButtonHeight);
                var penWidth = StiScaleUI.Factor >= 2d ? 1.6f : 1.4f;
                var glyph1 = ReadOnly ? StiUX.GetInputGlyphReadOnly(ControlTheme) : StiUX.GetInputGlyph(ControlTheme);
                var glyph2 = StiUX.GetInputGlyphDisabled(ControlTheme);
                var buttonColor = Enabled ? glyph1 : glyph2;
                using (var pen = new Pen(buttonColor, penWidth))
                {
                    g.DrawLines(pen, new Point[] {
                        new Point(polygonRect.X, polygonRect.Y),
                        new Point(polygonRect.X + polygonRect.Width / 2, polygonRect.Bottom),
                        new Point(polygonRect.Right, polygonRect.Y) });
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// The button sits one pixel inside the right, top and bottom edges. Example: for a 120×24
        /// control and button width W it is at X = 119 − W, Y = 1, W wide and 22 high.
        /// </summary>
        protected Rectangle GetDownButtonRect()
        {
            return new Rectangle(Width - StiUX.DefaultDropDownButtonWidth - 1, 1, StiUX.DefaultDropDownButtonWidth, Height - 2);
        }

        public void SelectAll()
        {
            Input.SelectAll();
        }

        /// <summary>
        /// With FixedHeight, a control docked left or right takes the dockable height of a
        /// StiToolBar parent, or the parent's height minus its vertical padding; without a parent,
        /// and in every other dock state, it takes GetDefaultBoxHeight.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                var isDock = this.Dock == DockStyle.Left || this.Dock == DockStyle.Right;

                if (isDock)
                {
                    var toolBar = this.Parent as StiToolBar;
                    if (toolBar != null)
                        height = toolBar.GetDockableRectangle().Height;
                    else
                    {
                        if (isDock && this.Parent != null)
                            height = this.Parent.Height - this.Parent.Padding.Top - this.Parent.Padding.Bottom;
                        else
                            height = GetDefaultBoxHeight();
                    }
                }
                else
                {
                    height = GetDefaultBoxHeight();
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Override point for subclasses that need a different fixed height.
        /// </summary>
        protected virtual int GetDefaultBoxHeight()
        {
            return StiUX.DefaultBoxHeight;
        }

        /// <summary>
        /// The text box is shown only for an editable style on an enabled control; otherwise
        /// PaintItem draws the text.
        /// </summary>
        protected override bool GetTextBoxVisibility()
        {
            return this.DropDownStyle != ComboBoxStyle.DropDownList && this.Enabled;
        }

        /// <summary>
        /// Returns a new list copied from Items, so changing it does not change the combo box.
        /// </summary>
        public List<object> GetItems()
        {
            return Items.Cast<object>().ToList();
        }

        [Category("Stimulsoft"), DefaultValue(""),
        Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)),
        TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string DisplayMember
        {
            get
            {
                return ListBox.DisplayMember;
            }
            set
            {
                ListBox.DisplayMember = value;
            }
        }

        /// <summary>
        /// Binding goes to the shared list box, so items, SelectedValue and DisplayMember all come
        /// from it.
        /// </summary>
        [Category("Stimulsoft"), DefaultValue(null)]
        [AttributeProvider(typeof(IListSource)), RefreshProperties(RefreshProperties.Repaint)]
        public virtual object DataSource
        {
            get
            {
                return ListBox.DataSource;
            }
            set
            {
                ListBox.DataSource = value;
            }
        }

        [Category("Stimulsoft"), MergableProperty(false)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ListBox.ObjectCollection Items
        {
            get
            {
                return ListBox.Items;
            }
        }

        /// <summary>
        /// Same snapshot copy as GetItems, exposed as a property.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> ToItems
        {
            get
            {
                return Items.Cast<object>().ToList();
            }
        }
    }
}
