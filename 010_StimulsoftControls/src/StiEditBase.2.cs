/*
 * Builds an editor from an outer control and a borderless inner text box, Input, which the
 * constructor creates, subscribes to and adds as a child. Input's mouse, key and click events are
 * forwarded to the outer control's own On* methods, so handlers attached to the outer control
 * receive them. Colors, text, read-only state and visibility are pushed down to Input, and Input's
 * text is copied back into Text. OnPaint draws background, content and border in that order, and
 * when TextBoxVisible is off PaintContent draws the text itself. SetInputLocation fits Input into
 * the content rectangle, and the nested InternalTextBox paints a hint over an empty box.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Design;

#endregion

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Represents the class for the base control implementation of stimulsoft controls.
    /// </summary>
    [ToolboxItem(false)]
    public class StiEditBase : StiControlBase
    {
        #region Methods.ThemeImpl
        public override void RefreshThemeColors()
        {
            base.RefreshThemeColors();

            // The null check lets this run before Input has been assigned.
            if (this.Input != null)
            {
                this.Input.ForeColor = this.GetForeground();
                this.Input.BackColor = this.GetBackground();
            }
        }
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            // The border is painted last so it lies over the background and over anything
            // PaintContent or ContentPaint handlers draw.
            PaintBackground(g);
            PaintContent(p);
            PaintBorder(g);
        }

        /// <summary>
        /// Outer color changes are copied onto Input so the embedded box matches its host.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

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

            // Pushes Text into Input. Input_TextChanged copies Input.Text back, so the two stay in
            // step whichever side changes.
            if (Input != null)
                Input.Text = Text;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (Input != null)
            {
                // Disabling hides Input, because GetTextBoxVisibility requires Enabled, and then
                // repaints.
                Input.Visible = GetTextBoxVisibility();
                Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the outer control is handed to Input. The event is raised here only
            // if Input does not take focus; when it does, Input_GotFocus raises it instead.
            if (!Input.Focus())
                base.OnGotFocus(e);
        }

        /// <summary>
        /// These overrides only call base. The Input_ handlers below call them so that events on
        /// Input are raised as events of this control.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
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

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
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

        private void Input_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void Input_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void Input_MouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        private void Input_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        private void Input_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void Input_KeyPress(object sender, KeyPressEventArgs e)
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

        protected virtual void Input_VisibleChanged(object sender, EventArgs e)
        {
            // Colors are reapplied whenever Input is shown or hidden.
            Input.ForeColor = GetForeground();
            Input.BackColor = GetBackground();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Up and Down count as input keys, so they reach OnKeyDown and the forwarded key
            // events instead of being handled as dialog navigation keys.
            if (keyData == Keys.Up)
                return true;

            if (keyData == Keys.Down)
                return true;

            return base.IsInputKey(keyData);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the custom control repaints.
        /// </summary>
        [Category("Stimulsoft")]
        public event PaintEventHandler ContentPaint;

        /// <summary>
        /// Raises the PaintContent event.
        /// </summary>
        protected virtual void OnContentPaint(PaintEventArgs e)
        {
            ContentPaint?.Invoke(this, e);
        }

        /// <summary>
        /// Enables other classes to raise the eventf, while maintaining inheritance rules.
        /// </summary>
        public void InvokeContentPaint(PaintEventArgs e)
        {
            OnContentPaint(e);
        }

        protected virtual void Input_TextChanged(object sender, EventArgs e)
        {
            // Typed text is copied into Text, which raises OnTextChanged and writes the same text
            // back to Input.
            Text = Input.Text;
        }

        protected virtual void Input_GotFocus(object sender, EventArgs e)
        {
            // Calls base.OnGotFocus rather than the override, which would try to refocus Input.
            // Name and Tag are copied onto Input so code that inspects the focused box sees this
            // control's values.
            base.OnGotFocus(e);
            Input.Name = this.Name;
            Input.Tag = this.Tag;
            Invalidate();
        }

        protected virtual void Input_LostFocus(object sender, EventArgs e)
        {
            // Raises LostFocus for this control when Input loses focus, then repaints.
            base.OnLostFocus(e);
            Invalidate();
        }

        private void Input_SizeChanged(object sender, EventArgs e)
        {
            // Input is re-placed whenever its size changes, for example when its height changes.
            SetInputLocation();
            Invalidate();
        }

        protected virtual void Input_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
            // Marks the control as hovered as soon as the pointer enters Input.
            IsMouseOver = true;
            Invalidate();
        }

        protected virtual void Input_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
            // Leaving Input does not always mean leaving the control, because the pointer may be
            // on the outer area around Input. Hover is therefore recomputed from the cursor
            // position.
            IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
            Invalidate();
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public override System.Drawing.Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            // The setter ignores the value, so no background image can be set.
            set
            {
            }
        }

        /// <summary>
        /// The embedded text box. Most text properties below read and write it directly, with no
        /// null check.
        /// </summary>
        protected TextBox Input { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Color? HintColor
        {
            get
            {
                var input = this.Input as InternalTextBox;

                // Null when Input is not an InternalTextBox or when no hint color is set.
                return input?.HintColor;
            }
            set
            {
                if (this.Input is InternalTextBox input)
                {
                    input.HintColor = value;
                }
            }
        }

        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public string Hint
        {
            get
            {
                if (!(this.Input is InternalTextBox input))
                {
                    // Without an InternalTextBox there is no hint, so the getter reports an empty
                    // string and the setter drops the value.
                    return string.Empty;
                }

                return input.Hint;
            }
            set
            {
                if (this.Input is InternalTextBox input)
                {
                    input.Hint = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the TextBox control modifies the case of characters as they are typed.
        /// </summary>
        [DefaultValue(CharacterCasing.Normal)]
        [Category("Stimulsoft")]
        public CharacterCasing CharacterCasing
        {
            get
            {
                return Input.CharacterCasing;
            }
            set
            {
                this.Input.CharacterCasing = value;
            }
        }

        private int rightPadding = 0;

        /// <summary>
        /// Gets or sets right padding for text.
        /// </summary>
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
                // Only a change re-runs SetInputLocation, which narrows Input by this many pixels
                // on the right.
                if (rightPadding != value)
                {
                    rightPadding = value;
                    SetInputLocation();
                }
            }
        }

        /// <summary>
        /// Gets or sets the starting point of text selected in the edit control.
        /// </summary> 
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

        /// <summary>
        /// Gets or sets the number of characters selected in the edit control.
        /// </summary> 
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

        /// <summary>
        /// Gets or sets the currently selected text in the edit control.
        /// </summary> 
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


        /// <summary>
        /// Hides the selection when the control loses focus.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the maximum number of characters the user can type in the text box control. 
        /// </summary>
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
                // True when either the outer control or the embedded box has focus; focus normally
                // ends up in the box.
                return base.Focused || this.Input.Focused;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly
        {
            get
            {
                // False while Input is null, so this can be read before the text box exists.
                return (this.Input != null) && this.ReadOnly;
            }
        }

        /// <summary>
        /// Indicates that the text editor cannot be changed
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get
            {
                return this.Input.ReadOnly;
            }
            set
            {
                // Colors are recomputed after the flag changes, and then the control repaints.
                this.Input.ReadOnly = value;
                this.Input.ForeColor = GetForeground();
                this.Input.BackColor = GetBackground();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets how text is aligned in the TextBox control.
        /// </summary>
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


        private bool textBoxVisible = true;
        /// <summary>
        /// Indicates that the text editor is visible.
        /// </summary>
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
                // Input is shown only when Enabled and TextBoxVisible both allow it.
                if (textBoxVisible != value)
                {
                    textBoxVisible = value;
                    Input.Visible = GetTextBoxVisibility();
                    Invalidate();
                }
            }
        }


        #endregion

        #region Method
        protected override void OnNullStateChanged(EventArgs e)
        {
            base.OnNullStateChanged(e);
            // The null state hides Input; otherwise Enabled and TextBoxVisible decide.
            this.Input.Visible = !IsNullState && GetTextBoxVisibility();
        }

        protected virtual void PaintContent(PaintEventArgs p)
        {
            // When TextBoxVisible is off, the text is drawn directly; ContentPaint handlers run in
            // both cases.
            if (!TextBoxVisible)
            {
                var g = p.Graphics;
                PaintText(g);
            }

            OnContentPaint(p);
        }

        protected virtual bool GetTextBoxVisibility()
        {
            // Used by the Enabled, TextBoxVisible and null-state paths to decide Input.Visible.
            return this.Enabled && TextBoxVisible;
        }

        private void PaintText(Graphics g)
        {
            var width = this.Width;

            // The whole surface is cleared to the background color before the text is drawn.
            g.Clear(GetBackground());

            var textFormatFlags = TextFormatFlags.VerticalCenter;

            // Left alignment keeps the default flags.
            if (this.TextAlign == HorizontalAlignment.Left)
            {
                textFormatFlags |= TextFormatFlags.Default;
            }
            else if (this.TextAlign == HorizontalAlignment.Center)
            {
                textFormatFlags |= TextFormatFlags.HorizontalCenter;
            }
            else if (this.TextAlign == HorizontalAlignment.Right)
            {
                textFormatFlags |= TextFormatFlags.Right;
                // Right-aligned text has two scroll bar widths taken off its area; for example, a
                // width of 200 with 17-pixel scroll bars leaves 166.
                width -= (SystemInformation.VerticalScrollBarWidth * 2);
            }

            // Text starts 2 pixels from the left and is centered vertically within the control
            // height.
            TextRenderer.DrawText(g, Text, Font, new Rectangle(2, 0, width - 1, Height - 1), GetForeground(), textFormatFlags);
        }

        /// <summary>
        /// Selects a range of text in the control.
        /// </summary>
        /// <param name="start">The position of the first character in the current text selection within the text box. </param>
        /// <param name="length">The number of characters to select.</param>
        public void Select(int start, int length)
        {
            Input.Select(start, length);
        }

        protected override void SetInputLocation()
        {
            try
            {
                // The null-state check box is placed first, then Input is fitted into the content
                // rectangle.
                SetNullStateCheckBoxLocation();

                var contentRect = GetContentRect();

                // Example: a content rectangle at left 4, width 100 and height 22, with I1 = 1, I2
                // = 2, RightPadding 20 and an Input height of 16, gives Input left 5, width 78 and
                // a top offset of 3.
                Input.Left = contentRect.Left + StiScaleUI.I1;
                Input.Width = contentRect.Width - StiScaleUI.I2 - RightPadding;
                Input.Top = contentRect.Top + (contentRect.Height - Input.Height) / 2;
            }
            catch
            {
                // Layout exceptions are swallowed; in debug builds the assertion stops here.
                Debug.Assert(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    // Every handler added in the constructor is removed here. Each -= builds a new
                    // delegate, which still removes the subscription because delegates compare by
                    // target and method. Input is disposed only after that.
                    if (this.Input != null)
                    {
                        Input.MouseEnter -= new EventHandler(Input_MouseEnter);
                        Input.MouseLeave -= new EventHandler(Input_MouseLeave);
                        Input.GotFocus -= new EventHandler(Input_GotFocus);
                        Input.LostFocus -= new EventHandler(Input_LostFocus);
                        Input.SizeChanged -= new EventHandler(Input_SizeChanged);
                        Input.TextChanged -= new EventHandler(Input_TextChanged);
                        Input.MouseUp -= new MouseEventHandler(Input_MouseUp);
                        Input.MouseDown -= new MouseEventHandler(Input_MouseDown);
                        Input.MouseHover -= new EventHandler(Input_MouseHover);
                        Input.MouseMove -= new MouseEventHandler(Input_MouseMove);
                        Input.KeyDown -= new KeyEventHandler(Input_KeyDown);
                        Input.KeyPress -= new KeyPressEventHandler(Input_KeyPress);
                        Input.KeyUp -= new KeyEventHandler(Input_KeyUp);
                        Input.Click -= new EventHandler(Input_Click);
                        Input.DoubleClick -= new EventHandler(Input_DoubleClick);
                        Input.VisibleChanged -= new EventHandler(Input_VisibleChanged);
                        Input.Dispose();
                    }
                }
                catch
                {
                    Debug.Assert(false);
                }
            }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// Class for the base control implementation of stimulsoft controls.
        /// </summary>
        public StiEditBase()
        {
            // Input is created before anything else because most members of this class use it
            // without a null check.
            Input = new InternalTextBox(this);
            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;

            // Borderless, because the outer control paints the border.
            Input.BorderStyle = BorderStyle.None;
            Input.MouseEnter += new EventHandler(Input_MouseEnter);
            Input.MouseLeave += new EventHandler(Input_MouseLeave);
            Input.MouseHover += new EventHandler(Input_MouseHover);
            Input.MouseMove += new MouseEventHandler(Input_MouseMove);
            Input.MouseUp += new MouseEventHandler(Input_MouseUp);
            Input.MouseDown += new MouseEventHandler(Input_MouseDown);
            Input.GotFocus += new EventHandler(Input_GotFocus);
            Input.LostFocus += new EventHandler(Input_LostFocus);
            Input.SizeChanged += new EventHandler(Input_SizeChanged);
            Input.TextChanged += new EventHandler(Input_TextChanged);
            Input.KeyDown += new KeyEventHandler(Input_KeyDown);
            Input.KeyPress += new KeyPressEventHandler(Input_KeyPress);
            Input.KeyUp += new KeyEventHandler(Input_KeyUp);
            Input.Click += new EventHandler(Input_Click);
            Input.DoubleClick += new EventHandler(Input_DoubleClick);
            Input.VisibleChanged += new EventHandler(Input_VisibleChanged);

            // Layout and theme colors are applied only after Input is subscribed and added as a
            // child.
            this.Controls.Add(Input);

            SetInputLocation();
            RefreshThemeColors();
        }

        /// <summary>
        /// A text box that knows its StiEditBase owner and paints a hint while it holds no text.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalTextBox : TextBox
        {
            private string hint;

            /// <summary>
            /// The theme comes from the parent when it implements IStiControlTheme; otherwise it is
            /// null.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiControlTheme? ControlTheme => (this.Parent as IStiControlTheme)?.ControlTheme;

            public override ISite Site
            {
                get
                {
                    // Outside design mode, each read of Site refreshes Name and Tag from the
                    // owning editor, so the box reports the same identity as its owner.
                    if (this.DesignMode || ParentControl == null)
                    {
                        return base.Site;
                    }

                    Name = ParentControl.Name;
                    Tag = ParentControl.Tag;

                    return base.Site;
                }
            }

            public StiEditBase ParentControl { get; }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public Color? HintColor { get; set; }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public string Hint
            {
                get => hint;
                set
                {
                    if (hint != value)
                    {
                        hint = value;
                        // Repaints so the new hint is shown.
                        Invalidate();
                    }
                }
            }

            protected override void WndProc(ref Message m)
            {
                // The hint is drawn after the normal paint has finished, on top of it.
                base.WndProc(ref m);

                // WM_PAINT
                if (m.Msg == 0x0F)
                {
                    // No hint is drawn when the box has text or there is no hint to show.
                    if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Hint))
                    {
                        return;
                    }

                    using (var g = CreateGraphics())
                    {
                        // The hint color falls back to the theme's hint foreground.
                        var textColor = this.HintColor ?? StiUX.GetInputForegroundHint(ControlTheme);
                        var textRect = new Rectangle(
                            ClientRectangle.X,
                            ClientRectangle.Y,
                            ClientRectangle.Width,
                            ClientRectangle.Height);

                        // The hint is drawn on the box's own back color, vertically centered
                        // across the whole client area.
                        TextRenderer.DrawText(
                            g,
                            Hint,
                            Font,
                            textRect,
                            textColor,
                            BackColor,
                            TextFormatFlags.VerticalCenter);
                    }
                }
            }

            private void This_TextChanged(object sender, EventArgs e)
            {
                // Repaints on every text change, so the hint appears when the box is emptied and
                // disappears with the first character.
                Invalidate();
            }

            public InternalTextBox(StiEditBase parentControl)
            {
                // The owner is fixed at construction and is read by Site.
                ParentControl = parentControl;
                TextChanged += This_TextChanged;
            }
        }
        #endregion
    }
}
