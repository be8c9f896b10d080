/*
 * A combo box drawn by the control itself that keeps its items, selection and item-drawing options
 * in an internal list box and shows that same list box inside a popup form built on demand. A
 * mouse down or a ShowDropDown call creates the popup if needed, raises DropDown, matches the list
 * selection to the current Text, sizes and places the popup under the control and shows it.
 * Closing the popup raises DropUp and disposes it, so each opening gets a fresh popup around the
 * same list box. Selection changes in the list box are written back into Text and raised again as
 * this control's own events, and setting Text selects the matching item. Most other properties
 * pass straight through to the list box or to the inherited text input.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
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
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override StiControlTheme? ControlTheme
        {
            get => base.ControlTheme;
            set
            {
                // Changes only when the value differs; an open popup gets the same theme, and a
                // popup created later copies it in CreatePopupForm.
                if (value != ControlTheme)
                {
                    base.ControlTheme = value;
                    if (DropDownBoxPopupForm != null)
                        DropDownBoxPopupForm.ControlTheme = value;
                }
            }
        }

        /// <summary>
        /// Holds the items and selection. The same instance is handed to every popup form, so items
        /// and selection survive when the popup is destroyed.
        /// </summary>
        protected StiListBoxInternal ListBox { get; set; } = new StiListBoxInternal();

        public StiComboBox()
        {
            // Both drawing events of the list box go to one handler that raises this control's
            // DrawItem, so one subscriber paints the popup rows.
            ListBox.CustomDrawItem += this.ListBox_DrawItem;
            ListBox.DrawItem += this.ListBox_DrawItem;
            ListBox.SelectedIndexChanged += this.ListBox_SelectedIndexChanged;
            ListBox.SelectedValueChanged += this.ListBox_SelectedValueChanged;
        }

        /// <summary>
        /// One-shot suppression flag: ShowDropDown clears it instead of opening the popup, and also
        /// clears it when the popup is already visible.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }

        [Category("Stimulsoft")]
        public event EventHandler DropDown;

        protected virtual void OnDropDown(EventArgs e)
        {
            DropDown?.Invoke(this, e);
        }

        public void InvokeDropDown(EventArgs e)
        {
            OnDropDown(e);
        }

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
        /// True only while ShowDropDown copies Text into the list selection, so the selection
        /// handlers neither rewrite Text nor raise events for that internal change.
        /// </summary>
        private bool lockListBoxSelection;

        [Category("Stimulsoft")]
        public event EventHandler SelectedValueChanged;

        [Category("Stimulsoft")]
        public event EventHandler SelectedIndexChanged;

        [Category("Stimulsoft")]
        public event DrawItemEventHandler DrawItem;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Repaints so PaintItem shows the new text when the text input is hidden.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            Graphics g = p.Graphics;

            // Order matters: the button and the item text are drawn over the background and
            // content, and the border goes on last so nothing covers it.
            PaintBackground(g);
            PaintContent(p);
            PaintDownButton(g);
            PaintItem(g);
            PaintBorder(g);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // In the null state, clicks do not focus the control or open the list.
            if (ShowNullState && IsNullState == true)
                return;

            Focus();
            // A DropDownList opens on a click anywhere; the editable styles open only when the
            // pointer is over the button.
            if (IsMouseOverButton == true || DropDownStyle == ComboBoxStyle.DropDownList)
                ShowDropDown();
        }

        public void ShowDropDown()
        {
            // Opens only when no popup exists or it is hidden; a second call while open just
            // clears LockPopupInvoke.
            if (DropDownBoxPopupForm == null || DropDownBoxPopupForm.Visible == false)
            {
                if (!LockPopupInvoke)
                {
                    if (DropDownBoxPopupForm == null)
                        CreatePopupForm();

                    // DropDown is raised before the selection is matched and the size measured, so
                    // handlers can still fill or change Items.
                    InvokeDropDown(EventArgs.Empty);

                    lockListBoxSelection = true;
                    // Matches the list selection to the current Text while the lock flag mutes the
                    // selection handlers.
                    ListBox.SelectedItem = Text;
                    lockListBoxSelection = false;

                    Rectangle controlBounds = RectangleToScreen(ClientRectangle);
                    Size itemsSize = DropDownBoxPopupForm.GetItemsSize(MaxDropDownItems);
                    // Width is at least the control width. Example: control 120, DropDownWidth 0
                    // and widest item 90 gives 120; DropDownWidth 200 gives 200.
                    int width = Math.Max(Width, DropDownWidth > 0 ? DropDownWidth.I() : itemsSize.Width);
                    // Height is the item height capped by DropDownHeight. Example: items 400 high
                    // with DropDownHeight 300 gives 300, and 150 high gives 150.
                    int height = itemsSize.Height > DropDownHeight.I() ? DropDownHeight.I() : itemsSize.Height;
                    // When the items do not fit, room is made for the scroll bar: a fixed DropDownWidth
                    // gets the scroll bar width added (200 becomes 200 plus the bar), and a measured
                    // width keeps the bar beside the widest item.
                    if (itemsSize.Height > height + DropDownBoxPopupForm.Padding.Top + DropDownBoxPopupForm.Padding.Bottom || Items.Count > MaxDropDownItems)
                        width = DropDownWidth > 0 ? width + SystemInformation.VerticalScrollBarWidth : Math.Max(width, itemsSize.Width + SystemInformation.VerticalScrollBarWidth);

                    // The popup is placed at the control's left edge, one scaled pixel below its
                    // bottom, and its height adds the popup's top and bottom padding to the list
                    // height.
                    DropDownBoxPopupForm.SetLocation(
                        controlBounds.Left,
                        controlBounds.Top + Height + StiScaleUI.I1,
                        width,
                        height + DropDownBoxPopupForm.Padding.Top + DropDownBoxPopupForm.Padding.Bottom);

                    DropDownBoxPopupForm.ShowPopupForm();
                }
                else LockPopupInvoke = false;
            }
            else LockPopupInvoke = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Repaints on every move so the button's hover background follows the pointer.
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A DropDownList has no text box to take focus, so the control itself takes it.
            if (DropDownStyle == ComboBoxStyle.DropDownList)
                Focus();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (Input != null)
            {
                // A disabled control hides the text box and PaintItem draws the text instead, so
                // visibility is recalculated here.
                Input.Visible = GetTextBoxVisibility();
                Invalidate();
            }
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Up and Down step the selection while staying in range. Example: index 0 with Up
            // stays 0; index -1 with three items and Down becomes 0; with no items nothing
            // changes.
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
            // Takes the list box's own text, and the event is raised with the internal list box as
            // sender, not this control.
            Text = ListBox.Text;
            SelectedValueChanged?.Invoke(sender, e);
        }

        protected virtual void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lockListBoxSelection) return;
            // With no selected item the text becomes empty.
            Text = SelectedItem != null ? SelectedItem.ToString() : "";
            SelectedIndexChanged?.Invoke(sender, e);
        }

        private void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItem?.Invoke(sender, e);
        }

        private void DropDownBoxPopupForm_ClosePopup(object sender, EventArgs e)
        {
            // Returns if the popup was already destroyed.
            if (DropDownBoxPopupForm == null)
                return;

            // DropUp is raised first, then the control repaints the button without its
            // dropped-down state, then the popup is disposed.
            InvokeDropUp(e);
            Invalidate();
            DestroyPopupForm();
        }

        /// <summary>
        /// These helpers let DrawItem subscribers paint backgrounds, images and text in the list
        /// box's own style.
        /// </summary>
        public void OnDrawItemBackground(DrawItemEventArgs e, Rectangle rect)
        {
            ListBox.OnDrawItemBackground(e, rect);
        }

        public Rectangle OnDrawItemImage(DrawItemEventArgs e, Rectangle rect)
        {
            return ListBox.OnDrawItemImage(e, rect);
        }

        protected void PaintItem(Graphics g)
        {
            // Paints only when the text input is hidden, that is for DropDownList or a disabled
            // control.
            if (Input.Visible)
                return;

            Rectangle rect = ClientRectangle;
            Rectangle buttonRect = GetDownButtonRect();
            // The item area excludes the button on the right.
            rect.Width -= buttonRect.Width;

            if (IsEnabled || ShowTextInDisabled)
            {
                if (DrawItem != null)
                {
                    // A DrawItem subscriber paints the closed box with the ComboBoxEdit state,
                    // plus HotLight when hovered with hover backgrounds on.
                    var state = DrawItemState.ComboBoxEdit;
                    if (IsMouseOver && AllowMouseOverBackground) state |= DrawItemState.HotLight;
                    DrawItem(
                        this,
                        new DrawItemEventArgs(g, Font, rect, SelectedIndex, state));
                }
                else
                {
                    // The default path insets the area by two scaled pixels, centres the text
                    // vertically and ends it with an ellipsis when it is too long.
                    rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                    TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
                    TextRenderer.DrawText(g, GetText(), Font, rect, GetForeground(), flags);
                }
            }
        }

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
        /// BeginUpdate and EndUpdate bracket bulk changes to Items on the list box.
        /// </summary>
        public void BeginUpdate()
        {
            ListBox.BeginUpdate();
        }

        public void EndUpdate()
        {
            ListBox.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (ListBox != null)
                {
                    // Unhooks the same four handlers hooked in the constructor, then destroys any
                    // popup.
                    ListBox.CustomDrawItem -= this.ListBox_DrawItem;
                    ListBox.DrawItem -= this.ListBox_DrawItem;
                    ListBox.SelectedIndexChanged -= this.ListBox_SelectedIndexChanged;
                    ListBox.SelectedValueChanged -= this.ListBox_SelectedValueChanged;
                }
                DestroyPopupForm();
            }
        }

        private void CreatePopupForm()
        {
            // The popup wraps the shared list box. SetUpPopupForm runs last, after the theme and
            // close handler are set.
            this.DropDownBoxPopupForm = new StiDropDownBoxPopupForm(this, ListBox);
            this.DropDownBoxPopupForm.ControlTheme = this.ControlTheme;
            this.DropDownBoxPopupForm.ClosePopup += new EventHandler(DropDownBoxPopupForm_ClosePopup);
            SetUpPopupForm();
        }

        private void DestroyPopupForm()
        {
            if (DropDownBoxPopupForm != null)
            {
                var prevPopupForm = DropDownBoxPopupForm;
                // The field is cleared before the old form is disposed, so DroppedDown reads false
                // and the close handler returns early during disposal.
                DropDownBoxPopupForm = null;
                prevPopupForm.ListBoxItems = null;
                prevPopupForm.ClosePopup -= new EventHandler(DropDownBoxPopupForm_ClosePopup);
                prevPopupForm.Dispose();
            }
        }

        /// <summary>
        /// Hook for derived controls, called once per newly created popup.
        /// </summary>
        protected virtual void SetUpPopupForm()
        {
        }

        public override Rectangle GetContentRect()
        {
            var rect = base.GetContentRect();
            // The content area leaves room for the drop-down button on the right.
            rect.Width -= StiUX.DefaultDropDownButtonWidth;
            return rect;
        }

        private string GetText()
        {
            // The casing is applied only to the drawn text; Text itself keeps its case.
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

        protected void PaintDownButton(Graphics g)
        {
            Rectangle rect = GetDownButtonRect();
            Color backColor = GetButtonBackground(IsMouseOverButton, DroppedDown);

            // The button is filled only for editable styles, because AllowMouseOverBackground is
            // true only for DropDownList.
            if (!AllowMouseOverBackground)
                StiDrawing.FillRectangle(g, backColor, rect);

            if (IsMouseOverButton || DroppedDown) rect.Height--;

            if (Image == null)
            {
                PaintDownArrow(g);
            }
            else
            {
                rect = GetDownButtonRect();
                // A custom image replaces the arrow and is centred in the button. Example: a
                // 20-wide button and a 16-wide image start 2 pixels in.
                Rectangle r = new Rectangle(rect.X + (rect.Width - Image.Width) / 2, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height);
                g.DrawImage(Image, r);
            }
        }

        protected virtual void PaintDownArrow(Graphics g)
        {
            Rectangle rect = GetDownButtonRect();

            // The smoothing mode is restored in finally, so later painting on the same Graphics is
            // unaffected.
            System.Drawing.Drawing2D.SmoothingMode prevSmoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // The arrow is a two-segment chevron centred in the button, from top left down to
                // bottom middle and up to top right.
                Rectangle arrowRect = new Rectangle(rect.X + (rect.Width - StiButtonHelper.ButtonWidth) / 2, rect.Y + (rect.Height - StiButtonHelper.ButtonHeight) / 2,
                    StiButtonHelper.ButtonWidth, StiButtonHelper.ButtonHeight);

                // A heavier stroke is used at a scale factor of 2 or more.
                float width = StiScaleUI.Factor >= 2 ? 1.6f : 1.4f;
                var enabledColor = ReadOnly ? StiUX.GetInputGlyphReadOnly(ControlTheme) : StiUX.GetInputGlyph(ControlTheme);
                var disabledColor = StiUX.GetInputGlyphDisabled(ControlTheme);
                // The glyph colour follows Enabled.
                Color color = Enabled ? enabledColor : disabledColor;

                using (Pen pen = new Pen(color, width))
                {
                    g.DrawLines(pen, new Point[]
                    {
                        new Point(arrowRect.X, arrowRect.Y),
                        new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Bottom),
                        new Point(arrowRect.Right, arrowRect.Y),
                    });
                }
            }
            finally
            {
                g.SmoothingMode = prevSmoothingMode;
            }
        }

        protected Rectangle GetDownButtonRect()
        {
            // The button sits at the right edge, inset one pixel from the right, top and bottom.
            // Example: Width 100 and button width 20 give X 79, Y 1, height Height minus 2.
            return new Rectangle(Width - StiUX.DefaultDropDownButtonWidth - 1, 1, StiUX.DefaultDropDownButtonWidth, Height - 2);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override bool ReadOnly { get => false; set { } }

        /// <summary>
        /// True only while a popup exists and is visible.
        /// </summary>
        public bool DroppedDown => DropDownBoxPopupForm != null && DropDownBoxPopupForm.Visible;

        /// <summary>
        /// Reads the live cursor position rather than event coordinates, so painting can use it
        /// too.
        /// </summary>
        private bool IsMouseOverButton => GetDownButtonRect().Contains(PointToClient(Cursor.Position));

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        public void SelectAll()
        {
            Input.SelectAll();
        }

        /// <summary>
        /// Performs the work of setting the specified bounds of this control.
        /// </summary>
        /// <param name="x">The new Left property value of the control.</param>
        /// <param name="y">The new Top property value of the control.</param>
        /// <param name="width">The new Width property value of the control.</param>
        /// <param name="height">The new Height property value of the control.</param>
        /// <param name="specified">A bitwise combination of the <see cref="T:System.Windows.Forms.BoundsSpecified"></see> values.</param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                // When docked to the left or right, the height fills the toolbar's dockable area,
                // else the parent's height minus its vertical padding. Example: parent 30 with
                // padding 2+2 gives 26.
                bool isDockTopMode = Dock == System.Windows.Forms.DockStyle.Left || Dock == System.Windows.Forms.DockStyle.Right;
                if (isDockTopMode)
                {
                    var toolStrip = Parent as StiToolBar;
                    if (toolStrip != null)
                    {
                        height = toolStrip.GetDockableRectangle().Height;
                    }
                    else
                    {
                        if (Parent != null)
                            height = Parent.Height - Parent.Padding.Top - Parent.Padding.Bottom;
                        else
                            height = GetDefaultBoxHeight();
                    }
                }
                else
                {
                    // Without left or right docking the requested height is replaced by the
                    // default box height.
                    height = GetDefaultBoxHeight();
                }
            }

            // With FixedHeight off the requested height passes through unchanged.
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected virtual int GetDefaultBoxHeight()
        {
            return StiUX.DefaultBoxHeight;
        }

        protected override bool GetTextBoxVisibility()
        {
            // The text box is shown only for editable styles on an enabled control; otherwise
            // PaintItem draws the text.
            return DropDownStyle != ComboBoxStyle.DropDownList && Enabled;
        }

        public List<object> GetItems()
        {
            // Returns a new list each call; later changes to Items do not show in it.
            return Items.Cast<object>().ToList();
        }

        #region Properties
        [Category("Stimulsoft")]
        [DefaultValue("")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string DisplayMember
        {
            get { return ListBox.DisplayMember; }
            set { ListBox.DisplayMember = value; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Also selects the matching item, which may raise SelectedIndexChanged and its
                // handler, which writes Text again from the selected item.
                ListBox.SelectedItem = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal StiDropDownBoxPopupForm DropDownBoxPopupForm { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int HotTrackingItemIndex
        {
            get
            {
                // Reads -1 while no popup exists; setting it then has no effect.
                return DropDownBoxPopupForm?.HotTrackingItemIndex ?? -1;
            }
            set
            {
                if (DropDownBoxPopupForm != null)
                    DropDownBoxPopupForm.HotTrackingItemIndex = value;
            }
        }

        /// <summary>
        /// Hover backgrounds are allowed only for DropDownList.
        /// </summary>
        public override bool AllowMouseOverBackground => DropDownStyle == ComboBoxStyle.DropDownList;

        /// <summary>
        /// Gets or sets the data source for this StiComboBox.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [AttributeProvider(typeof(IListSource))]
        public virtual object DataSource
        {
            get { return ListBox.DataSource; }
            set { ListBox.DataSource = value; }
        }

        /// <summary>
        /// Gets an object representing the collection of the items contained in this StiComboBox.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Stimulsoft")]
        [MergableProperty(false)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public virtual ListBox.ObjectCollection Items
        {
            get { return ListBox.Items; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> ToItems
        {
            get
            {
                // A new copy of the items on every read.
                return Items.Cast<object>().ToList();
            }
        }

        [DefaultValue(DrawMode.Normal)]
        public DrawMode DrawMode
        {
            // Only two states are kept: any mode other than Normal turns owner drawing on and
            // reads back as OwnerDrawFixed.
            get { return ListBox.IsOwnerDraw ? DrawMode.OwnerDrawFixed : DrawMode.Normal; }
            set { ListBox.IsOwnerDraw = value != DrawMode.Normal; }
        }

        /// <summary>
        /// Gets or sets the width of the drop-down portion of the combo box.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(0)]
        public int DropDownWidth { get; set; } = 0;

        /// <summary>
        /// Gets or sets the height of the drop-down portion of the combo box.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(300)]
        public int DropDownHeight { get; set; } = 300;

        /// <summary>
        /// Gets or sets the style of the StiComboBox.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(ComboBoxStyle.DropDown)]
        public virtual ComboBoxStyle DropDownStyle
        {
            get
            {
                return dropDownStyle;
            }
            set
            {
                // Changing the style shows or hides the text input at once.
                dropDownStyle = value;
                Input.Visible = GetTextBoxVisibility();
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of items to be shown in the drop-down portion of the StiComboBox.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(8)]
        public int MaxDropDownItems { get; set; } = 8;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedIndex
        {
            // Selection properties go straight to the list box, so setting them raises the list
            // box handlers and updates Text.
            get { return ListBox.SelectedIndex; }
            set { ListBox.SelectedIndex = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object SelectedItem
        {
            get { return ListBox.SelectedItem; }
            set { ListBox.SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object SelectedValue
        {
            get => ListBox.SelectedValue;
            set
            {
                // Also writes the value's string straight into the text input; null gives null
                // text.
                ListBox.SelectedValue = value;
                Input.Text = value?.ToString();
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Sorted
        {
            get => ListBox.Sorted;
            set => ListBox.Sorted = value;
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool FormattingEnabled
        {
            get => ListBox.FormattingEnabled;
            set => ListBox.FormattingEnabled = value;
        }

        /// <summary>
        /// Backing field for DropDownStyle; the default is the editable style.
        /// </summary>
        private ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDown;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image Image { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ItemHeight
        {
            get => ListBox.ItemHeight;
            set => ListBox.ItemHeight = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ImageList ImageList
        {
            get => ListBox.ImageList;
            set => ListBox.ImageList = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool OverrideItemHeight
        {
            get => ListBox.OverrideItemHeight;
            set => ListBox.OverrideItemHeight = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SelectedText
        {
            // The text properties from here on go straight to the inherited text input.
            get => Input.SelectedText;
            set => Input.SelectedText = value;
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool AcceptsTab
        {
            get => Input.AcceptsTab;
            set => Input.AcceptsTab = value;
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool AcceptsReturn
        {
            get => Input.AcceptsReturn;
            set => Input.AcceptsReturn = value;
        }

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool WordWrap
        {
            get => Input.WordWrap;
            set => Input.WordWrap = value;
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Multiline
        {
            get => Input.Multiline;
            set => Input.Multiline = value;
        }

        [Category("Stimulsoft")]
        [DefaultValue((char)0)]
        public char PasswordChar
        {
            get => Input.PasswordChar;
            set => Input.PasswordChar = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowTextInDisabled { get; set; }
        #endregion
    }
}
