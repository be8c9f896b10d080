/*
 * Frames an inner list box and lets it do the real work. StiListBox hosts a ListBoxInternal as a
 * child, keeps it sized to the content rectangle, and paints background, a content hook and border
 * around it. Mouse, key, focus and selection events from the inner list are relayed through this
 * control's own OnXxx members and events, so subscribers and subclasses see them on StiListBox.
 * Item, selection, fill and image properties forward to Input; many guard against a null Input and
 * return defaults. The constructor must create Input and attach its handlers before positioning it
 * and applying theme colors, and DisposeInput detaches the same set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Outer frame control; item storage, selection and item drawing live in the Input child, and
    /// this class mostly forwards to it and mirrors its state.
    /// </summary>
    [ToolboxItem(false)]
    public class StiListBox : StiControlBase
    {
        #region Input

        /// <summary>
        /// Concrete inner list that keeps a back-reference to the StiListBox that created it.
        /// </summary>
        [ToolboxItem(false)]
        public class ListBoxInternal : StiListBoxInternal
        {
            #region Properties
            /// <summary>
            /// Assigned once in the constructor and read by the Site getter to copy identity from
            /// the owner.
            /// </summary>
            public StiListBox ParentControl { get; }

            public override System.ComponentModel.ISite Site
            {
                get
                {
                    // Runs on every read of Site: when the inner list is not in design mode but
                    // the owner is sited in a designer, the owner's Name and Tag are copied onto
                    // it. The "?. == true" form makes a null owner or null owner site count as
                    // false.
                    if (!DesignMode && ParentControl?.DesignMode == true && ParentControl.Site?.DesignMode == true)
                    {
                        Name = ParentControl.Name;
                        Tag = ParentControl.Tag;
                    }

                    return base.Site;
                }
                set => base.Site = value;
            }
            #endregion Properties

            #region Methods
            public ListBoxInternal(StiListBox parentControl)
            {
                this.ParentControl = parentControl;
            }
            #endregion Methods
        }
        #endregion Input

        #region Methods.Theme
        public override StiControlTheme? ControlTheme
        {
            get => base.ControlTheme;
            set
            {
                // Input is null until the constructor body assigns it, so any call made while the
                // base constructor runs must skip the forward.
                base.ControlTheme = value;

                if (Input != null)
                    Input.ControlTheme = value;
            }
        }

        public override void RefreshThemeColors()
        {
            // Base colors are refreshed first, then the inner list receives its own refresh.
            base.RefreshThemeColors();

            Input?.RefreshThemeColors();
        }
        #endregion Methods.Theme

        #region Event
        /// <summary>
        /// Raised from Input_SelectedValueChanged with the inner list, not this control, as sender.
        /// </summary>
        [Category("Stimulsoft")]
        public event EventHandler SelectedValueChanged;

        /// <summary>
        /// Raised from Input_SelectedIndexChanged; the sender is the inner list.
        /// </summary>
        [Category("Stimulsoft")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Forwarded from the inner list's CustomDrawItem event; the sender is the inner list.
        /// </summary>
        [Category("Stimulsoft")]
        public event DrawItemEventHandler DrawItem;

        /// <summary>
        /// Raised during OnPaint between background and border painting, through PaintContent.
        /// </summary>
        [Category("Stimulsoft")]
        public event PaintEventHandler ContentPaint;

        protected virtual void OnContentPaint(PaintEventArgs e)
        {
            ContentPaint?.Invoke(this, e);
        }

        /// <summary>
        /// Public entry so code outside the class can raise ContentPaint with its own
        /// PaintEventArgs.
        /// </summary>
        public void InvokeContentPaint(PaintEventArgs e)
        {
            OnContentPaint(e);
        }
        #endregion Event

        #region Methods.override
        /// <summary>
        /// Order matters: background first, then content handlers, then the border last so nothing
        /// drawn in ContentPaint covers the frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            PaintBackground(g);
            PaintContent(p);
            PaintBorder(g);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // Keeps the child's color in step; with OverrideColors on, the BackColor getter
            // returns the fill color instead of the stored value.
            if (Input != null)
                Input.BackColor = this.BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            if (Input != null)
                Input.ForeColor = this.ForeColor;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Text is copied both ways: this handler pushes to Input, and Input_TextChanged copies
            // Input.Text back here.
            if (Input != null)
                Input.Text = this.Text;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (Input != null)
            {
                // The inner list is shown only while GetListBoxVisibility returns true, which by
                // default is Enabled; the repaint covers the area it leaves.
                Input.Visible = GetListBoxVisibility();
                Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus is moved straight to the inner list; Input is not null-checked here.
            Input.Focus();
            base.OnGotFocus(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Input is re-placed before base raises SizeChanged, so handlers already see the new
            // layout.
            SetInputLocation();

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// These overrides only call base; the Input_* handlers below call them, so a subclass
        /// overriding any of them also sees input that arrived on the inner list.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Relays inner-list input through this control's OnXxx; the event args pass unchanged, so
        /// mouse coordinates stay relative to the inner list, not to this control.
        /// </summary>
        private void Input_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        private void Input_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void Input_MouseHover(object sender, EventArgs e)
        {
            this.OnMouseHover(e);
        }

        private void Input_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void Input_KeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }

        private void Input_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.OnKeyPress(e);
        }

        private void Input_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void Input_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

        protected virtual void Input_SelectedValueChanged(object sender, EventArgs e)
        {
            // Subscribers are notified first, then Text is synced from the inner list.
            SelectedValueChanged?.Invoke(sender, e);

            this.Text = Input.Text;
        }

        protected virtual void Input_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndexChanged?.Invoke(sender, e);

            // Text becomes the selected item's ToString(), or "" when nothing is selected.
            this.Text = this.SelectedItem != null ? this.SelectedItem.ToString() : "";
        }

        private void Input_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawItem?.Invoke(sender, e);
        }

        private void Input_TextChanged(object sender, EventArgs e)
        {
            // Inner text change is mirrored onto this control, which raises this control's
            // TextChanged.
            this.Text = Input.Text;
        }

        private void Input_GotFocus(object sender, EventArgs e)
        {
            // Calls base directly, skipping this class's OnGotFocus, which would call
            // Input.Focus() again.
            base.OnGotFocus(e);

            // Name and Tag are copied down so code handed the inner list sees the owner's
            // identity.
            Input.Name = this.Name;
            Input.Tag = this.Tag;
            // Repaints the frame because Focused also counts Input.Focused.
            this.Invalidate();
        }

        private void Input_LostFocus(object sender, EventArgs e)
        {
            // Base is called directly, matching Input_GotFocus, so this control raises LostFocus
            // for the inner list.
            base.OnLostFocus(e);

            this.Invalidate();
        }

        private void Input_SizeChanged(object sender, EventArgs e)
        {
            // Whenever the inner list's size changes, this puts it back to the content rectangle
            // and repaints the frame.
            SetInputLocation();

            this.Invalidate();
        }

        private void Inpout_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
            // Entering the inner list counts as entering this control for hover painting.
            this.IsMouseOver = true;
            this.Invalidate();
        }

        private void Input_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
            // Leaving the inner list does not always mean leaving this control: if the cursor is
            // now on the surrounding border area it is still inside ClientRectangle, so
            // IsMouseOver stays true.
            this.IsMouseOver = this.ClientRectangle.Contains(PointToClient(Cursor.Position));
            this.Invalidate();
        }

        #endregion Methods.override

        #region Properties
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get => base.BackgroundImage;
            // Assignments are ignored; the property is also hidden from the property grid.
            set { }
        }

        /// <summary>
        /// Gets or sets the mechanism that is used to fill the background of this component.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Background)]
        public StiFill BackFill
        {
            get
            {
                // Without Input the default fill is reported; the setter below does not guard
                // against a null Input.
                if (Input == null)
                    return StiFill.Background;

                return Input.BackFill;
            }
            set
            {
                if (Input.BackFill != value)
                {
                    Input.BackFill = value;
                    // Repaints only when the fill actually changes.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RoundItemCorners property value is enabled.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool RoundItemCorners
        {
            get
            {
                // Forwarded to Input; false is reported and assignments are dropped while Input is
                // null.
                if (Input == null)
                    return false;

                return Input.RoundItemCorners;
            }
            set
            {
                if (Input != null)
                    Input.RoundItemCorners = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether item sorting is active.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Sorted
        {
            get
            {
                if (Input == null)
                    return false;

                return Input.Sorted;
            }
            set
            {
                if (Input != null)
                    Input.Sorted = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                // With OverrideColors on, the color is derived from BackFill and the setter below
                // discards values; the property is neither shown nor serialized by the designer.
                if (this.OverrideColors)
                    return StiFillHelper.GetColor(this.BackFill);

                return base.BackColor;
            }
            set
            {
                if (!this.OverrideColors)
                    base.BackColor = value;
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public ImageList ImageList
        {
            // Null while Input is null; assignments are dropped then.
            get => Input?.ImageList;
            set
            {
                if (Input != null)
                    Input.ImageList = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an additional empty image will be added to the left of each item.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool UseFirstImage
        {
            get
            {
                if (Input == null)
                    return false;

                return Input.UseFirstImage;
            }
            set
            {
                if (Input != null)
                    Input.UseFirstImage = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of an item in the list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ItemHeight
        {
            get
            {
                // Falls back to StiUX.DefaultItemHeight until Input exists.
                if (Input == null)
                    return StiUX.DefaultItemHeight;

                return Input.ItemHeight;
            }
            set
            {
                if (Input != null)
                    Input.ItemHeight = value;
            }
        }

        [Category("Stimulsoft")]
        public override BorderStyle BorderStyle
        {
            get => base.BorderStyle;
            set
            {
                // Only a real change re-places Input, since SetInputLocation recomputes its bounds
                // from GetContentRect.
                if (this.BorderStyle != value)
                {
                    base.BorderStyle = value;
                    SetInputLocation();
                }
            }
        }

        /// <summary>
        /// The hosted list all forwarding members go through; assigned in the constructor and
        /// released in DisposeInput.
        /// </summary>
        protected StiListBoxInternal Input { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused
        {
            get
            {
                // True when either this control or the inner list holds focus.
                return base.Focused || Input.Focused;
            }
        }
        #endregion Properties

        #region ListBox properties

        /// <summary>
        /// Gets or sets the index specifying the currently selected item.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            // Unlike the guarded properties above, the members in this region dereference Input
            // directly.
            get { return Input.SelectedIndex; }
            set { Input.SelectedIndex = value; }
        }

        /// <summary>
        /// Gets or sets currently selected item in the System.Windows.Forms.ListBox.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { return Input.SelectedItem; }
            set { Input.SelectedItem = value; }
        }

        /// <summary>
        /// Gets or sets the value of the member property specified by the System.Windows.Forms.ListControl.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get { return Input.SelectedValue; }
            set { Input.SelectedValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether formatting is applied to the System.Windows.Forms.ListControl.Text property.
        /// </summary>
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool FormattingEnabled
        {
            get { return Input.FormattingEnabled; }
            set { Input.FormattingEnabled = value; }
        }

        /// <summary>
        /// The items stored in this custom StiListBox
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, " +
            "Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Stimulsoft")]
        [MergableProperty(false)]
        public virtual ListBox.ObjectCollection Items
        {
            // Content serialization makes the designer write the collection's items rather than
            // the collection reference; the attribute-named editor edits them as strings.
            get { return Input.Items; }
        }

        /// <summary>
        /// gets or sets whether this StiListBox has OwnerDrawn items
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DrawMode DrawMode
        {
            get
            {
                // Reads back only Normal or OwnerDrawFixed: assigning OwnerDrawVariable sets
                // IsOwnerDraw to true, so the getter then returns OwnerDrawFixed.
                if (!Input.IsOwnerDraw)
                    return DrawMode.Normal;

                return DrawMode.OwnerDrawFixed;
            }
            set { Input.IsOwnerDraw = (value != DrawMode.Normal); }
        }

        /// <summary>
        /// returns the Index of the item at the given input point (ignores Scrolling!)
        /// </summary>
        /// <param name="pos">input point</param>
        /// <returns>integer: -1 or found valid index</returns>
        public int IndexFromPoint(Point pos)
        {
            // pos is passed unchanged, not converted from this control's coordinates to those of
            // Input.
            return Input.IndexFromPoint(pos);
        }

        /// <summary>
        /// return item rect (ignores Scrolling!)
        /// </summary>
        /// <param name="index">desired item index</param>
        /// <returns>item item if index is valid</returns>
        public Rectangle GetItemRectangle(int index)
        {
            // The index is passed unchanged to Input.GetItemRectangle.
            return Input.GetItemRectangle(index);
        }

        /// <summary>
        /// deselects all items / unselects the current selection
        /// </summary>
        public void ClearSelected()
        {
            Input.ClearSelected();
        }

        /// <summary>
        /// draws an items background within input e
        /// </summary>
        /// <param name="e">DrawItemEventArgs</param>
        /// <param name="rect">Target Rectangle</param>
        public void PaintItemBackground(DrawItemEventArgs e, Rectangle rect)
        {
            // Helpers for DrawItem handlers; each one draws through the inner list's own routines
            // and does nothing while Input is null.
            if (Input != null)
                Input.OnDrawItemBackground(e, rect);
        }

        /// <summary>
        /// draws an items text within input e with default font
        /// </summary>
        /// <param name="e">DrawItemEventArgs</param>
        /// <param name="rect">Target Rectangle</param>
        /// <param name="str">String to draw</param>
        public void PaintItemText(DrawItemEventArgs e, Rectangle rect, string str)
        {
            if (Input != null)
                Input.OnDrawItemText(e, rect, str);
        }

        /// <summary>
        /// draws an items text within input e with custom font
        /// </summary>
        /// <param name="e">DrawItemEventArgs</param>
        /// <param name="rect">Target Rectangle</param>
        /// <param name="font">Font to use</param>
        /// <param name="str">String to draw</param>
        public void PaintItemText(DrawItemEventArgs e, Rectangle rect, Font font, string str)
        {
            if (Input != null)
                Input.OnDrawItemText(e, rect, font, str);
        }

        /// <summary>
        /// draws an items text within input e with default header font
        /// </summary>
        /// <param name="e">DrawItemEventArgs</param>
        /// <param name="rect">Target Rectangle</param>
        /// <param name="str">String to draw</param>
        public void PaintHeader(DrawItemEventArgs e, Rectangle rect, string str)
        {
            if (Input != null)
                Input.OnDrawHeader(e, rect, str);
        }

        /// <summary>
        /// suppresses repainting the control until EndUpdate() is called
        /// </summary>
        public void BeginUpdate()
        {
            // Forwarded without a null check; pair with EndUpdate so repainting resumes.
            Input.BeginUpdate();
        }

        /// <summary>
        /// resumes repainting the control after a call to BeginUpdate()
        /// </summary>
        public void EndUpdate()
        {
            Input.EndUpdate();
        }
        #endregion ListBox properties

        #region Methods.virtual
        /// <summary>
        /// Default content painting only raises ContentPaint; subclasses can draw here instead.
        /// </summary>
        protected virtual void PaintContent(PaintEventArgs p)
        {
            OnContentPaint(p);
        }
        #endregion Methods.virtual

        #region ListBox methods

        protected virtual bool GetListBoxVisibility()
        {
            // Decides inner-list visibility in OnEnabledChanged; by default the list hides while
            // disabled.
            return Enabled;
        }
        #endregion ListBox methods

        #region Methods.override
        protected override void SetInputLocation()
        {
            // Any exception is swallowed, for example a NullReferenceException when a resize
            // reaches here before the constructor assigns Input, leaving the previous bounds.
            try
            {
                SetNullStateCheckBoxLocation();

                var controlRect = GetContentRect();

                // Each assignment that changes the size raises Input.SizeChanged, which calls back
                // into this method; the nested call sets the same target values, so it changes
                // nothing further.
                Input.Left = controlRect.Left;
                Input.Top = controlRect.Top;
                Input.Width = controlRect.Width;
                Input.Height = controlRect.Height;
            }
            catch
            {

            }
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs before the inner list is released.
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    // When called off the inner list's thread, DisposeInput is marshalled to it
                    // with Invoke; any exception during this is ignored.
                    if (Input.InvokeRequired)
                    {
                        Input.Invoke((MethodInvoker)(() =>
                        {
                            DisposeInput();
                        }));
                    }
                    else DisposeInput();
                }
                catch {}
            }
        }

        private void DisposeInput()
        {
            // Safe to reach with no Input.
            if (Input == null)
                return;

            // Detaches exactly the handlers the constructor attaches; a handler added there needs
            // a matching removal here.
            Input.MouseEnter -= Inpout_MouseEnter;
            Input.MouseLeave -= Input_MouseLeave;
            Input.MouseHover -= Input_MouseHover;
            Input.MouseMove -= Input_MouseMove;
            Input.MouseUp -= Input_MouseUp;
            Input.MouseDown -= Input_MouseDown;
            Input.GotFocus -= Input_GotFocus;
            Input.LostFocus -= Input_LostFocus;
            Input.SizeChanged -= Input_SizeChanged;
            Input.TextChanged -= Input_TextChanged;
            Input.KeyDown -= Input_KeyDown;
            Input.KeyPress -= Input_KeyPress;
            Input.KeyUp -= Input_KeyUp;
            Input.Click -= Input_Click;
            Input.DoubleClick -= Input_DoubleClick;
            Input.CustomDrawItem -= Input_DrawItem;
            Input.SelectedIndexChanged -= Input_SelectedIndexChanged;
            Input.SelectedValueChanged -= Input_SelectedValueChanged;
            Input.Dispose();
        }
        #endregion Methods.override

        #region Constructor
        public StiListBox()
        {
            // Input is created and wired before anything reads it, so the forwarding properties
            // work from here on.
            this.Input = new ListBoxInternal(this);

            this.Input.MouseEnter += Inpout_MouseEnter;
            this.Input.MouseLeave += Input_MouseLeave;
            this.Input.MouseHover += Input_MouseHover;
            this.Input.MouseMove += Input_MouseMove;
            this.Input.MouseUp += Input_MouseUp;
            this.Input.MouseDown += Input_MouseDown;
            this.Input.GotFocus += Input_GotFocus;
            this.Input.LostFocus += Input_LostFocus;
            this.Input.SizeChanged += Input_SizeChanged;
            this.Input.TextChanged += Input_TextChanged;
            this.Input.KeyDown += Input_KeyDown;
            this.Input.KeyPress += Input_KeyPress;
            this.Input.KeyUp += Input_KeyUp;
            this.Input.Click += Input_Click;
            this.Input.DoubleClick += Input_DoubleClick;
            this.Input.CustomDrawItem += Input_DrawItem;
            this.Input.SelectedIndexChanged += Input_SelectedIndexChanged;
            this.Input.SelectedValueChanged += Input_SelectedValueChanged;

            // Added as a child before positioning; theme colors are refreshed last so they reach
            // the existing inner list.
            this.Controls.Add(this.Input);
            this.SetInputLocation();
            this.RefreshThemeColors();
        }
        #endregion Constructor
    }
}
