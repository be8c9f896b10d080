/*
 * A combo box drawn on top of StiEditBaseUX, with a private StiListBoxUX that holds the items, the
 * selection and any data binding. A popup form hosting that list is created on a mouse down and
 * detached again when it closes. The list's selection events are relayed through this control's
 * own events and copied into Text. Most properties forward to the list box or to the inherited
 * TextBox. Painting always draws the drop-down button. When the text box is hidden (DropDownList
 * style or disabled), painting also draws the text itself or hands the drawing to DrawItem
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiComboBoxUX : StiEditBaseUX, IStiPopupParentControl
    {
        #region IStiPopupParentControl
        /// <summary>
        /// When set, the next press that would open the popup does nothing, and OnMouseDown then
        /// clears the flag, so it suppresses one opening only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }

        [Category("Behavior")]
        public event EventHandler DropDown;
        protected virtual void OnDropDown(EventArgs e)
        {
            DropDown?.Invoke(this, e);
        }
        /// <summary>
        /// Public wrapper so code outside the class can raise DropDown through the overridable
        /// OnDropDown.
        /// </summary>
        public void InvokeDropDown(EventArgs e)
        {
            this.OnDropDown(e);
        }

        [Category("Behavior")]
        public event EventHandler DropUp;
        protected virtual void OnDropUp(EventArgs e)
        {
            DropUp?.Invoke(this, e);
        }
        public void InvokeDropUp(EventArgs e)
        {
            this.OnDropUp(e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Height limit in unscaled pixels; it is passed through StiScaleUI.I each time the popup
        /// opens.
        /// </summary>
        private int dropDownHeight = 300;
        /// <summary>
        /// Zero means the popup width comes from the measured items; any positive value replaces
        /// that measurement.
        /// </summary>
        private int dropDownWidth = 0;
        /// <summary>
        /// Passed to GetItemsSize when the popup opens; more items than this also counts as a
        /// scrolling list when the popup width is set.
        /// </summary>
        private int maxDropDownItems = 8;
        private ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDown;
        /// <summary>
        /// When true, SetBoundsCore forces the height to 21 scaled pixels.
        /// </summary>
        private bool fixedHeight = true;        
				
		/// <summary>
		/// These hide the inherited events and are raised from the list box handlers, so
		/// subscribers receive the list box as sender.
		/// </summary>
		public new event EventHandler SelectedValueChanged;
        public new event EventHandler SelectedIndexChanged;
        public new event DrawItemEventHandler DrawItem;

        /// <summary>
        /// The text may be painted by OnPaint rather than shown by the TextBox, so every change
        /// needs a repaint.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);
            var g = p.Graphics;
            this.DrawDownButton(g);

            // A visible TextBox shows the text itself; painting the text only happens when
            // GetTextBoxVisibility hid it.
            if (TextBox.Visible)
                return;

            var rect = this.ClientRectangle;
            var dropDownButtonRect = this.GetDownButtonRect();
            // Example: a 120×21 client area with a 16-pixel button leaves 104×21, and the inset
            // turns this into 100×17 at (2,2).
            rect.Width -= dropDownButtonRect.Width;
            rect.Inflate(-2, -2);

            // A DrawItem subscriber replaces the default text drawing completely; it gets the
            // selected index and Selected state while focused.
            if (this.DrawItem != null)
                this.DrawItem.Invoke(this, new DrawItemEventArgs(g, this.Font, rect, this.SelectedIndex, this.Focused 
                    ? DrawItemState.Selected 
                    : DrawItemState.None));

            else
            {
                if (this.IsEnabled)
                {
                    using (var fmt = new StringFormat())
                    {
                        fmt.LineAlignment = StringAlignment.Center;
                        fmt.FormatFlags = StringFormatFlags.NoWrap;
                        fmt.Trimming = StringTrimming.EllipsisCharacter;
                        using (var b = new SolidBrush(this.GetForeground()))
                            g.DrawString(this.Text, this.Font, b, rect, fmt);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The control takes focus first so the border and button repaint as focused before the
            // popup appears.
            this.Focus();
            // The popup opens on a press over the button, or on a press anywhere when the style is
            // DropDownList.
            if (this.IsMouseOverButton || this.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                if (this.DropDownBoxPopupForm == null || !this.DropDownBoxPopupForm.Visible)
                {
                    if (!this.LockPopupInvoke)
                    {
                        // The popup is built again after every close, because DestroyPopupForm
                        // clears the reference.
                        if (this.DropDownBoxPopupForm == null)
                            this.CreatePopupForm();

                        this.InvokeDropDown(EventArgs.Empty);
                        // Preselects the list entry equal to the current text, so the open list
                        // shows the current value.
                        this.ListBox.SelectedItem = this.Text;
                        var rect1 = this.RectangleToScreen(this.ClientRectangle);
                        var popupSize = this.DropDownBoxPopupForm.GetItemsSize(this.MaxDropDownItems);
                        // Example: control 120 wide, DropDownWidth 0, items 150 wide gives 150. If
                        // the list scrolls, with a 17-pixel scroll bar the width becomes 167.
                        int maxDropDownWidth = Math.Max(this.Width, (this.DropDownWidth > 0 ? this.DropDownWidth : popupSize.Width));
                        int maxDropDownHeight = popupSize.Height > StiScaleUI.I(this.DropDownHeight) ? StiScaleUI.I(DropDownHeight) : popupSize.Height;
                        // A list that scrolls keeps its scroll bar beside the items, not over them.
                        if (popupSize.Height > maxDropDownHeight || this.Items.Count > this.MaxDropDownItems)
                            maxDropDownWidth = Math.Max(maxDropDownWidth, (this.DropDownWidth > 0 ? this.DropDownWidth : popupSize.Width) + SystemInformation.VerticalScrollBarWidth);
                        // Places the popup at the control's left edge, one scaled pixel below its
                        // bottom.
                        this.DropDownBoxPopupForm.SetLocation(rect1.Left, rect1.Top + this.Height + StiScaleUI.I1, maxDropDownWidth, maxDropDownHeight + DropDownBoxPopupForm.Padding.Left + DropDownBoxPopupForm.Padding.Right);
                        this.DropDownBoxPopupForm.ShowPopupForm();
                        this.InvokeDropDown(EventArgs.Empty);
                        return;
                    }
                }
                // Reached when the popup was already open or opening was locked; either way the
                // one-shot lock is cleared.
                this.LockPopupInvoke = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                this.Focus();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The null check guards the call when the TextBox is not yet available; visibility
            // then follows the new Enabled state.
            if (TextBox != null)
            {
                TextBox.Visible = this.GetTextBoxVisibility();
                this.Invalidate();
            }
        }

        /// <summary>
        /// After relaying the event, the list box's display text becomes this control's Text.
        /// </summary>
        void ListBoxItems_SelectedValueChanged(object sender, EventArgs e)
        {
            this.SelectedValueChanged?.Invoke(sender, e);
            this.Text = this.ListBox.Text;
        }

        void ListBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectedIndexChanged?.Invoke(sender, e);
            // With no selection the text is cleared to an empty string rather than left stale.
            this.Text = SelectedItem != null ? SelectedItem.ToString() : "";
        }

        void ListBoxItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            this.DrawItem?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises DropUp, repaints so the button leaves its dropped state, and detaches the popup
        /// so the next press builds a fresh one.
        /// </summary>
        void DropDownBoxPopupForm_ClosePopup(object sender, EventArgs e)
        {
            var popup = this.DropDownBoxPopupForm;
            if (popup == null)
                return;

            this.InvokeDropUp(e);           
            this.Invalidate();
            this.DestroyPopupForm();
        }
        #endregion

        #region Methods
        /// <summary>
        /// ListBox is created by its property initializer before this body runs, so its events can
        /// be hooked here.
        /// </summary>
        public StiComboBoxUX()
        {
            this.ListBox.DrawItem += new DrawItemEventHandler(this.ListBoxItems_DrawItem);
            this.ListBox.SelectedIndexChanged += new EventHandler(this.ListBoxItems_SelectedIndexChanged);
            this.ListBox.SelectedValueChanged += new EventHandler(this.ListBoxItems_SelectedValueChanged);
        }

        /// <summary>
        /// Forwards to the list box to batch item changes. Call it paired with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            this.ListBox.BeginUpdate();
        }

        public void EndUpdate()
        {
            this.ListBox.EndUpdate();
        }

        /// <summary>
        /// Unhooks the list box handlers and detaches any open popup after the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (this.ListBox != null)
            {
                this.ListBox.DrawItem -= new DrawItemEventHandler(this.ListBoxItems_DrawItem);
                this.ListBox.SelectedIndexChanged -= new EventHandler(this.ListBoxItems_SelectedIndexChanged);
                this.ListBox.SelectedValueChanged -= new EventHandler(this.ListBoxItems_SelectedValueChanged);
            }
            this.DestroyPopupForm();
        }

        private void CreatePopupForm()
        {
            this.DropDownBoxPopupForm = new StiDropDownBoxPopupFormUX(this, this.ListBox);
            this.DropDownBoxPopupForm.ClosePopup += new EventHandler(this.DropDownBoxPopupForm_ClosePopup);
        }

        /// <summary>
        /// Clears the popup's list reference and its close handler, then drops the field. After
        /// this, DroppedDown is false and HotTrackingItemIndex reads -1.
        /// </summary>
        private void DestroyPopupForm()
        {
            var popup = this.DropDownBoxPopupForm;
            if (popup == null)
                return;

            popup.ListBoxItems = null;
            popup.ClosePopup -= new EventHandler(this.DropDownBoxPopupForm_ClosePopup);
            this.DropDownBoxPopupForm = null;
        }

        /// <summary>
        /// Narrows the base content area by the button width, so content laid out by the base class
        /// leaves room for the button.
        /// </summary>
        protected override Rectangle GetContentRect()
        {
            var rect = base.GetContentRect();
            rect.Width -= DropDownButtonWidth;
            return rect;
        }

        protected override void PaintBorder(Graphics g, Rectangle rect)
        {
            // The border is highlighted while the mouse is over the control or it has focus.
            StiControlPaint.DrawBorder(g, rect, IsMouseOver || Focused, this.Enabled, true);
        }

        /// <summary>
        /// Fills the button background by its hover and dropped state. Under the dark theme it adds
        /// an accent tint while hovered and closed, and a left separator line while hovered or
        /// open. It then draws either the default arrow or the Image.
        /// </summary>
        private void DrawDownButton(Graphics g)
        {
            var rect = GetDownButtonRect();
            var bgColor = GetButtonBackground(IsMouseOverButton, DroppedDown);
            var borderColor = GetBorderColor(IsMouseOverButton, DroppedDown);

            StiDrawing.FillRectangle(g, bgColor, rect);

            if (IsMouseOverButton || (IsMouseOver && AllowMouseOverBackground))
            {
                if (!DroppedDown && StiUX.IsDark)
                    StiDrawing.FillRectangle(g, StiUX.Accent.ChangeAlpha(50), rect);
            }

            if (IsMouseOverButton || DroppedDown)
            {
                // Shrinking the height keeps the separator line's end inside the button area.
                rect.Height--;
                StiDrawing.DrawLine(g, borderColor, rect.X, rect.Y, rect.X, rect.Bottom);
            }

            if (this.Image == null)
                DrawDownArrow(g);

            else
            {
                // The rectangle is re-read because its height was reduced above. Example: a 16×19
                // button and a 12×12 image give an offset of (2,3).
                rect = GetDownButtonRect();
                var rectImg = new Rectangle(rect.X + (rect.Width - Image.Width) / 2, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height);
                g.DrawImage(Image, rectImg);
            }
        }

        private void DrawDownArrow(Graphics g)
        {
            var btnRect = GetDownButtonRect();
            StiButtonHelper.DrawDownArrow(g, btnRect, this.IsEnabled, this.IsReadOnly);
        }

        private Rectangle GetDownButtonRect()
        {
            // The button sits flush right with a 1-pixel inset on the right, top and bottom.
            // Example: width 120 and a 16-pixel button give x = 103.
            return new Rectangle(Width - DropDownButtonWidth - 1, 1, DropDownButtonWidth, Height - 2);
        }

        public void SelectAll()
        {
            TextBox.SelectAll();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Only the height is overridden; position, width and the specified flags pass through
            // unchanged.
            if (this.FixedHeight)
                height = StiScaleUI.I(21);

            base.SetBoundsCore(x, y, width, height, specified);
        }

        bool GetTextBoxVisibility()
        {
            // The text box is shown only in an editable style while enabled; otherwise OnPaint
            // draws the text.
            return this.DropDownStyle != ComboBoxStyle.DropDownList && this.Enabled;
        }

        public List<object> GetItems()
        {
            // Returns a new list copied from Items, so changing the returned list does not change
            // the combo box.
            return this.Items.Cast<object>().ToList();
        }

        #endregion

        #region Properties

        [DefaultValue("")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        #region DisplayMember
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
        #endregion
        #region ReadOnly
        /// <summary>
        /// Always reports false and ignores assignments.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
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
        #region DroppedDown
        bool DroppedDown
        {
            get
            {
                // True only while a popup exists and is visible; this drives the button's pressed
                // look.
                return this.DropDownBoxPopupForm != null && DropDownBoxPopupForm.Visible;
            }
        }
        #endregion
        #region IsMouseOverButton
        bool IsMouseOverButton
        {
            get
            {
                // Reads the live cursor position, so it also works outside mouse events, for
                // example during painting.
                return this.GetDownButtonRect().Contains(this.PointToClient(Cursor.Position));
            }
        }
        #endregion
        #region DataSource
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DataSource
        {
            get
            {
                return this.ListBox.DataSource;
            }
            set
            {
                this.ListBox.DataSource = value;
            }
        }
        #endregion
        #region Items
        /// <summary>
        /// Exposes the list box's collection directly, and the designer serializes its contents.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        [MergableProperty(false)]
        public virtual ListBox.ObjectCollection Items
        {
            get
            {
                return ListBox.Items;
            }
        }
        #endregion
        #region DrawMode
        [DefaultValue(DrawMode.Normal)]
        public virtual DrawMode DrawMode
        {
            get
            {
                return ListBox.DrawMode;
            }
            set
            {
                ListBox.DrawMode = value;
            }
        }
        #endregion
        #region DropDownWidth
        [DefaultValue(0)]
        public int DropDownWidth
        {
            get { return dropDownWidth; }
            set { dropDownWidth = value; }
        }
        #endregion
        #region DropDownStyle
        [Category("Appearance")]
        [DefaultValue(ComboBoxStyle.DropDown)]
        public ComboBoxStyle DropDownStyle
        {
            get { return this.dropDownStyle; }
            // Changing the style immediately shows or hides the TextBox to match.
            set
            {
                this.dropDownStyle = value;
                this.TextBox.Visible = GetTextBoxVisibility();
            }
        }
        #endregion
        #region SelectedIndex
        [DefaultValue(false)]
        public int SelectedIndex
        {
            get { return ListBox.SelectedIndex; }
            set { ListBox.SelectedIndex = value; }
        }
        #endregion
        #region SelectedItem
        [DefaultValue(false)]
        public object SelectedItem
        {
            get { return ListBox.SelectedItem; }
            set { ListBox.SelectedItem = value; }
        }
        #endregion
        #region SelectedValue
        [DefaultValue(false)]
        public object SelectedValue
        {
            get { return ListBox.SelectedValue; }
            // Also writes the value's text into the TextBox; a null value clears it.
            set 
            { 
                ListBox.SelectedValue = value;
                this.TextBox.Text = value != null ? value.ToString() : null;
            }
        }
        #endregion
        #region Sorted
        [DefaultValue(false)]
        public bool Sorted
        {
            get { return ListBox.Sorted; }
            set { ListBox.Sorted = value; }
        }
        #endregion
        #region FormattingEnabled
        [DefaultValue(false)]
        public bool FormattingEnabled
        {
            get { return ListBox.FormattingEnabled; }
            set { ListBox.FormattingEnabled = value; }
        }
        #endregion
        #region Image
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image { get; set; }
        #endregion
        /// <summary>
        /// The button is one pixel narrower than the system scroll bar, for example 16 pixels when
        /// the scroll bar is 17.
        /// </summary>
        int DropDownButtonWidth
        {
            get
            {
                return SystemInformation.VerticalScrollBarWidth - 1;
            }
        }
        /// <summary>
        /// Holds all items and selection state; the popup form receives this same instance when it
        /// is created.
        /// </summary>
        private StiListBoxUX ListBox { get; set; } = new StiListBoxUX();
        [DefaultValue(300)]
        public int DropDownHeight
        {
            get { return dropDownHeight; }
            set { dropDownHeight = value; }
        }
        /// <summary>
        /// Null except between the press that opens the popup and its close.
        /// </summary>
        internal StiDropDownBoxPopupFormUX DropDownBoxPopupForm { get; set; }
        #region HotTrackingItemIndex
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotTrackingItemIndex
        {
            // Without an open popup this reads -1, and assignments are ignored.
            get
            {
                if (this.DropDownBoxPopupForm == null)
                    return -1;

                return this.DropDownBoxPopupForm.HotTrackingItemIndex;
            }
            set
            {
                if (this.DropDownBoxPopupForm == null)
                    return;

                this.DropDownBoxPopupForm.HotTrackingItemIndex = value;
            }
        }
        #endregion
        [DefaultValue(8)]
        public int MaxDropDownItems
        {
            get { return maxDropDownItems; }
            set { maxDropDownItems = value; }
        }
        #region SelectedText
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            get
            {
                return TextBox.SelectedText;
            }
            set
            {
                TextBox.SelectedText = value;
            }
        }
        #endregion
        #region TextAlign
        [Category("Appearance")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get { return this.TextBox.TextAlign; }
            set { this.TextBox.TextAlign = value; }
        }
        #endregion
        #region AcceptsTab
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AcceptsTab
        {
            get { return TextBox.AcceptsTab; }
            set { TextBox.AcceptsTab = value; }
        }
        #endregion
        #region AcceptsReturn
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AcceptsReturn
        {
            get { return TextBox.AcceptsReturn; }
            set { TextBox.AcceptsReturn = value; }
        }
        #endregion
        #region WordWrap
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool WordWrap
        {
            get { return TextBox.WordWrap; }
            set { TextBox.WordWrap = value; }
        }
        #endregion
        #region Multiline
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool Multiline
        {
            get { return TextBox.Multiline; }
            set { TextBox.Multiline = value; }
        }
        #endregion
        #region PasswordChar
        [Category("CatBehavior")]
        [DefaultValue('\0')]
        public char PasswordChar
        {
            get { return TextBox.PasswordChar; }
            set { TextBox.PasswordChar = value; }
        }
        #endregion
        [DefaultValue(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FixedHeight
        {
            get { return fixedHeight; }
            set { fixedHeight = value; }
        }
        /// <summary>
        /// Enables the hover tint on the whole button in DropDownList style only, as used in
        /// DrawDownButton.
        /// </summary>
        protected override bool AllowMouseOverBackground
        {
            get
            {
                return this.DropDownStyle == ComboBoxStyle.DropDownList;
            }
        }
        #endregion
    }
}
