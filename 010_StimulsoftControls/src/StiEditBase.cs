/*
 * Builds a single-line editor by hosting a borderless InternalTextBox, held in Input, inside a
 * themed control that paints its own background, content and border. The constructor wires Input's
 * mouse, key, click and focus events to this control's On* methods. Handlers and subclass
 * overrides therefore see input the same way whether it lands on the text box or on the
 * surrounding frame. Text travels both ways: OnTextChanged pushes the control's Text into Input,
 * and Input_TextChanged pushes it back. SetInputLocation keeps Input vertically centred in
 * GetContentRect and runs again whenever Input resizes or RightPadding changes. Input is shown
 * only while the control is enabled and TextBoxVisible is on, and it is hidden in null state after
 * a null-state change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    #region StiEditBase

    /// <summary>
    /// Editor for simple text boxes, etc.
    /// </summary>
    [ToolboxItem(false)]
    public class StiEditBase : StiControlBase
    {
        #region Members

        /// <summary>
        /// Backs TextBoxVisible. When it is false, Input is hidden and PaintContent draws the text
        /// itself through PaintText.
        /// </summary>
        private bool textBoxVisible = true;

        #endregion

        #region Methods.Theme
        /// <summary>
        /// Updates Foreground and Background colors.
        /// </summary>
        public override void RefreshThemeColors()
        {
            base.RefreshThemeColors();

            // Guarded because Input is only assigned in the constructor. Until then the colour
            // copy is skipped.
            if (Input != null)
            {
                Input.ForeColor = GetForeground();
                Input.BackColor = GetBackground();
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates new editor.
        /// </summary>
        public StiEditBase()
        {
            // Input is created before anything else so that every later step and member that
            // reaches through Input finds it set.
            this.Input = new InternalTextBox(this);

            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;
            // Input has no border of its own. The frame around it comes from the PaintBorder call
            // in this control's OnPaint.
            this.Input.BorderStyle = BorderStyle.None;

            // Each Input_* forwarder hooked here re-raises the event through this control's own
            // On* method, so listeners on this control also receive events that hit the text box.
            this.Input.MouseEnter += new System.EventHandler(this.Input_MouseEnter);
            this.Input.MouseLeave += new System.EventHandler(this.Input_MouseLeave);
            this.Input.MouseHover += new System.EventHandler(this.Input_MouseHover);
            this.Input.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Input_MouseMove);
            this.Input.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Input_MouseUp);
            this.Input.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Input_MouseDown);
            // These focus handlers raise GotFocus/LostFocus for this control and repaint it, so
            // focus styling follows the caret into Input.
            this.Input.GotFocus += new EventHandler(Input_GotFocus);
            this.Input.LostFocus += new EventHandler(Input_LostFocus);
            this.Input.SizeChanged += new EventHandler(Input_SizeChanged);
            this.Input.TextChanged += new EventHandler(Input_TextChanged);
            this.Input.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Input_KeyDown);
            this.Input.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
            this.Input.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Input_KeyUp);
            this.Input.Click += new EventHandler(this.Input_Click);
            this.Input.DoubleClick += new EventHandler(this.Input_DoubleClick);
            this.Input.VisibleChanged += new EventHandler(Input_VisibleChanged);

            // Input must be a child before SetInputLocation positions it inside GetContentRect.
            this.Controls.Add(this.Input);
            this.SetInputLocation();

            // Applies the theme's foreground and background to Input now that it exists.
            RefreshThemeColors();
        }

        #endregion

        #region Methods.Paint
        /// <summary>
        /// Paint order matters: the background first, then the text or ContentPaint output, and the
        /// border last so that it stays on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            this.PaintBackground(g);
            this.PaintContent(p);
            this.PaintBorder(g);
        }
        #endregion

        #region Methods.OverrideEvents
        /// <summary>
        /// Mirrors the new colour into Input so the embedded box matches the frame; the null check
        /// covers calls made before Input is assigned.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            if (this.Input != null)
            {
                this.Input.BackColor = this.BackColor;
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            if (this.Input != null)
            {
                this.Input.ForeColor = this.ForeColor;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (this.Input != null)
            {
                // Together with Input_TextChanged this forms a two-way sync. The round trip ends
                // because a WinForms Text setter given the text it already holds raises no further
                // TextChanged.
                this.Input.Text = this.Text;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (this.Input != null)
            {
                // Disabling hides Input (see GetTextBoxVisibility), and Invalidate repaints the
                // area it covered.
                this.Input.Visible = this.GetTextBoxVisibility();
                this.Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus is passed on to Input so that typing goes straight to the text box;
            // Input_GotFocus then raises GotFocus for this control.
            if (!this.Input.Focus())
                base.OnGotFocus(e);
        }

        /// <summary>
        /// These overrides only call base. The Input_* forwarders route text-box events here, so a
        /// subclass override, such as those in StiEditBoxBase, handles input from both surfaces in
        /// one place.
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
        #endregion

        #region Event handlers
        /// <summary>
        /// The event args are passed on unchanged, so mouse coordinates stay relative to Input, not
        /// to this control.
        /// </summary>
        private void Input_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void Input_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void Input_MouseHover(object sender, System.EventArgs e)
        {
            OnMouseHover(e);
        }

        private void Input_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        private void Input_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        private void Input_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void Input_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        private void Input_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void Input_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        /// <summary>
        /// Reapplies the current foreground and background whenever Input is shown or hidden.
        /// </summary>
        protected virtual void Input_VisibleChanged(object sender, System.EventArgs e)
        {
            Input.ForeColor = this.GetForeground();
            Input.BackColor = this.GetBackground();
        }
        #endregion

        #region InternalTextBox
        /// <summary>
        /// Internal textbox for StiEditor.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalTextBox : TextBox
        {
            /// <summary>
            /// Backing field for Hint; WndProc paints it while Text is empty.
            /// </summary>
            private string hint;

            #region Properties.Site
            public override System.ComponentModel.ISite Site
            {
                get
                {
                    // Each read of Site, outside design mode, copies the owning editor's Name and
                    // Tag onto this box as a side effect.
                    if (!this.DesignMode && this.ParentControl != null)
                    {
                        this.Name = this.ParentControl.Name;
                        this.Tag = this.ParentControl.Tag;
                    }
                    return base.Site;
                }
            }
            #endregion

            #region Properties
            /// <summary>
            /// The editor that created this box, set once in the constructor.
            /// </summary>
            public StiEditBase ParentControl { get; }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public Color? HintColor { get; set; }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public string Hint
            {
                get
                {
                    return this.hint;
                }
                set
                {
                    // Repaints only on a real change so that the hint overlay is redrawn with the
                    // new string.
                    if (this.hint != value)
                    {
                        this.hint = value;

                        Invalidate();
                    }
                }
            }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiControlTheme? ControlTheme
            {
                // Null when the parent does not implement IStiControlTheme; GetInputForegroundHint
                // then receives null.
                get { return (this.Parent as IStiControlTheme)?.ControlTheme; }
            }
            #endregion

            #region Methods.Code
            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);

                // Runs after base.WndProc so that the hint is drawn over what the text box has
                // just painted, but only for message 0xf.
                if (m.Msg == 0xf)
                {
                    // The hint appears only when the box is empty and a hint is set. Typing one
                    // character makes Text non-empty and suppresses it.
                    if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Hint)) return;

                    using (Graphics gr = CreateGraphics())
                    {
                        // An explicit HintColor wins; if it is null, the theme's hint colour is
                        // used.
                        Color color = this.HintColor ?? StiUX.GetInputForegroundHint(this.ControlTheme);
                        Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);

                        TextRenderer.DrawText(gr, this.hint, Font, rect, color, BackColor, TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    }
                }
            }
            #endregion

            #region Events
            /// <summary>
            /// Forces a repaint on every text change so the hint appears when the text becomes
            /// empty and vanishes when the first character is typed.
            /// </summary>
            private void This_TextChanged(object sender, System.EventArgs e)
            {
                Invalidate();
            }
            #endregion

            #region Constructors
            /// <summary>
            /// Creates new internal textbox for specified StiEditBase.
            /// </summary>
            /// <param name="parentControl">Parent StiEditBase.</param>
            public InternalTextBox(StiEditBase parentControl) : base()
            {
                this.ParentControl = parentControl;

                // Hooks this box's own TextChanged so hint visibility tracks the text.
                this.TextChanged += this.This_TextChanged;
            }
            #endregion
        }

        #endregion

        #region Events
        [Category("Stimulsoft")]
        public event PaintEventHandler ContentPaint;
        protected virtual void OnContentPaint(PaintEventArgs e)
        {
            // Subscribers draw extra content after PaintContent has handled the text, and before
            // the border is painted.
            this.ContentPaint?.Invoke(this, e);
        }

        public void InvokeContentPaint(PaintEventArgs e)
        {
            this.OnContentPaint(e);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Only overriden to hide property from property grid that causes errors
        /// </summary>
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            // The setter discards every value, so BackgroundImage always reports the base value.
            set { }
        }

        /// <summary>
        /// Protected and settable, so a subclass can swap the text box. Hint and HintColor then act
        /// only if the replacement is an InternalTextBox.
        /// </summary>
        protected TextBox Input { get; set; }

        #region Properties.Hint
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public string Hint
        {
            get
            {
                // Returns an empty string when Input is not an InternalTextBox; otherwise it
                // returns the stored hint, which may be null.
                return !(this.Input is InternalTextBox editor) ? string.Empty : editor.Hint;
            }
            set
            {
                if (this.Input is InternalTextBox editor)
                {
                    editor.Hint = value;
                }
            }
        }
        #endregion

        #region Properties.HintColor
        /// <summary>
        /// Null means no override, and WndProc falls back to the theme's hint colour.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color? HintColor
        {
            get
            {
                if (this.Input is InternalTextBox editor)
                {
                    return editor.HintColor;
                }

                return null;
            }
            set
            {
                if (this.Input is InternalTextBox editor)
                {
                    editor.HintColor = value;
                }
            }
        }
        #endregion

        [DefaultValue(CharacterCasing.Normal)]
        [Category("Stimulsoft")]
        public CharacterCasing CharacterCasing
        {
            get
            {
                // Delegates straight to Input without a null check, like the selection, MaxLength
                // and alignment properties below.
                return Input.CharacterCasing;
            }
            set
            {
                Input.CharacterCasing = value;
            }
        }

        /// <summary>
        /// Extra pixels removed from Input's width on the right, leaving room for content that
        /// subclasses draw there.
        /// </summary>
        int rightPadding = 0;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int RightPadding
        {
            get
            {
                return rightPadding;
            }
            set
            {
                if (rightPadding != value)
                {
                    rightPadding = value;

                    // Relayout only on change, since a different padding changes Input's width.
                    SetInputLocation();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionStart
        {
            get
            {
                return Input.SelectionStart;
            }
            set
            {
                Input.SelectionStart = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionLength
        {
            get
            {
                return Input.SelectionLength;
            }
            set
            {
                Input.SelectionLength = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SelectionText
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HideSelection
        {
            get
            {
                return Input.HideSelection;
            }
            set
            {
                Input.HideSelection = value;
            }
        }

        [DefaultValue(32767)]
        [Category("Stimulsoft")]
        public virtual int MaxLength
        {
            get
            {
                return Input.MaxLength;
            }
            set
            {
                Input.MaxLength = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused
        {
            get
            {
                // True when either this control or the embedded Input has focus, because
                // OnGotFocus hands focus to Input.
                return base.Focused || Input.Focused;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly
        {
            get
            {
                // Short-circuits to false while Input is null, so ReadOnly, which dereferences
                // Input, is never read before Input exists.
                return Input != null && this.ReadOnly;
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get
            {
                return Input.ReadOnly;
            }
            set
            {
                // Input's colours are reapplied from GetForeground and GetBackground so it picks
                // up whatever those return for the new read-only state.
                Input.ReadOnly = value;
                Input.ForeColor = this.GetForeground();
                Input.BackColor = this.GetBackground();

                this.Invalidate();
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return Input.TextAlign;
            }
            set
            {
                Input.TextAlign = value;
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        [Browsable(true)]
        public virtual bool TextBoxVisible
        {
            get
            {
                return textBoxVisible;
            }
            set
            {
                if (textBoxVisible != value)
                {
                    textBoxVisible = value;
                    // Visibility combines this flag with Enabled through GetTextBoxVisibility, and
                    // Invalidate lets PaintContent take over text drawing when Input is hidden.
                    Input.Visible = this.GetTextBoxVisibility();
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        protected override void OnNullStateChanged(EventArgs e)
        {
            base.OnNullStateChanged(e);
            // In null state Input is hidden regardless of Enabled or TextBoxVisible.
            Input.Visible = !IsNullState && this.GetTextBoxVisibility();
        }


        protected virtual void PaintContent(PaintEventArgs p)
        {
            // Text is drawn here only when Input is hidden by TextBoxVisible; otherwise the text
            // box paints it.
            if (!this.TextBoxVisible)
            {
                var g = p.Graphics;
                this.PaintText(g);
            }

            this.OnContentPaint(p);
        }

        protected virtual bool GetTextBoxVisibility()
        {
            // Subclasses override this to add conditions; Input is shown only when it returns
            // true.
            return Enabled && TextBoxVisible;
        }

        void PaintText(Graphics g)
        {
            int width = Width;

            g.Clear(GetBackground());
            var format = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            // Left alignment adds no flag, because TextFormatFlags.Default is zero and leaves the
            // text left-aligned.
            if (TextAlign == HorizontalAlignment.Left) format |= TextFormatFlags.Default;
            else if (TextAlign == HorizontalAlignment.Center) format |= TextFormatFlags.HorizontalCenter;
            else if (TextAlign == HorizontalAlignment.Right)
            {
                format |= TextFormatFlags.Right;
                // Right-aligned text is pulled in by two scroll-bar widths. For example, Width 100
                // with a 17-pixel scroll bar leaves width 66.
                width -= SystemInformation.VerticalScrollBarWidth * 2;
            }

            // The rectangle starts 2 pixels in and is one pixel narrower and shorter than the
            // computed size. In the example above it spans x 2 to 67.
            TextRenderer.DrawText(g, Text, Font, new Rectangle(2, 0, width - 1, Height - 1), GetForeground(), format);
        }

        public void Select(int start, int length)
        {
            this.Input.Select(start, length);
        }

        protected override void SetInputLocation()
        {
            try
            {
                // The null-state check box is placed before the content rectangle is read.
                this.SetNullStateCheckBoxLocation();

                var rect = this.GetContentRect();

                Input.Left = rect.Left + StiScaleUI.I1;
                Input.Width = rect.Width - StiScaleUI.I2 - RightPadding;
                // Centres Input vertically with integer division. For example, a content top of 2,
                // content height 24 and Input height 17 give Top = 2 + 7/2 = 5.
                Input.Top = rect.Top + (rect.Height - Input.Height) / 2;
            }
            catch
            {
                // Layout failures are swallowed; only debug builds stop on the assertion.
                Debug.Assert(false);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // After the base cleanup, the Input handlers wired in the constructor are removed one
            // by one and Input is disposed.
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    if (this.Input != null)
                    {
                        this.Input.MouseEnter -= new System.EventHandler(this.Input_MouseEnter);
                        this.Input.MouseLeave -= new System.EventHandler(this.Input_MouseLeave);
                        this.Input.GotFocus -= new System.EventHandler(this.Input_GotFocus);
                        this.Input.LostFocus -= new System.EventHandler(this.Input_LostFocus);
                        this.Input.SizeChanged -= new System.EventHandler(this.Input_SizeChanged);
                        this.Input.TextChanged -= new System.EventHandler(this.Input_TextChanged);
                        this.Input.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.Input_MouseUp);
                        this.Input.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.Input_MouseDown);
                        this.Input.MouseHover -= new System.EventHandler(this.Input_MouseHover);
                        this.Input.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.Input_MouseMove);
                        this.Input.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Input_KeyDown);
                        this.Input.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
                        this.Input.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.Input_KeyUp);
                        this.Input.Click -= new EventHandler(this.Input_Click);
                        this.Input.DoubleClick -= new EventHandler(this.Input_DoubleClick);
                        this.Input.VisibleChanged -= new EventHandler(Input_VisibleChanged);

                        this.Input.Dispose();
                    }
                }
                catch
                {
                    Debug.Assert(false);
                }
            }
        }

        protected virtual void Input_TextChanged(object sender, System.EventArgs e)
        {
            // Copies typed text into this control's Text, which raises this control's TextChanged;
            // OnTextChanged then writes the same text back, which ends the loop.
            this.Text = Input.Text;
        }

        protected virtual void Input_GotFocus(object sender, System.EventArgs e)
        {
            // Calls base.OnGotFocus directly, bypassing this class's OnGotFocus, which would
            // otherwise push focus back into Input.
            base.OnGotFocus(e);

            Input.Name = this.Name;
            Input.Tag = this.Tag;
            Invalidate();
        }

        protected virtual void Input_LostFocus(object sender, System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        private void Input_SizeChanged(object sender, System.EventArgs e)
        {
            SetInputLocation();
            Invalidate();
        }

        protected virtual void Input_MouseEnter(object sender, System.EventArgs e)
        {
            OnMouseEnter(e);

            this.IsMouseOver = true;
            Invalidate();
        }

        protected virtual void Input_MouseLeave(object sender, System.EventArgs e)
        {
            OnMouseLeave(e);

            // Leaving Input may still leave the cursor over this control's frame, so IsMouseOver
            // is recomputed from the cursor position instead of being cleared.
            this.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));

            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Up and Down are treated as input keys, so they reach the key handlers instead of
            // being used for dialog navigation.
            if (keyData == Keys.Up) return true;
            if (keyData == Keys.Down) return true;
            return base.IsInputKey(keyData);
        }
        #endregion
    }
}
