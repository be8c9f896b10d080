/*
 * Builds a themed numeric spinner by hosting a NumericUpDown subclass (Input) as a child and
 * drawing its own up/down arrows, its border and, in read-only mode, the value text. Most public
 * properties pass straight through to Input, while Value clamps to Minimum and Maximum first.
 * Input's mouse, key, click and focus events are re-raised through this control's own On* methods,
 * and Dispose removes the same handlers. Layout flows through SetInputLocation, which runs on
 * construction, on resize, on Input resize and on ShowButtons changes; a mouse press on the
 * painted arrows calls Input.UpButton or DownButton.
 */
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiNumericUpDownBase : StiControlBase
    {
        #region Theme
        /// <summary>
        /// Skips the update while Input is not set; the colors come from StiUX for the current
        /// ControlTheme and replace any BackColor or ForeColor copied onto Input earlier.
        /// </summary>
        public override void RefreshThemeColors()
        {
            if (this.Input != null)
            {
                this.Input.BackColor = StiUX.GetInputBackground(this.ControlTheme);
                this.Input.ForeColor = StiUX.GetInputForeground(this.ControlTheme);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Inner spinner that keeps the value and does the text editing; it is created in the
        /// constructor, and this control disposes it.
        /// </summary>
        protected InternalNumericUpDownBox Input { get; set; }

        /// <summary>
        /// Color for the spin-button strip that Input paints over; null makes Input fall back to
        /// the theme's input background.
        /// </summary>
        protected Color? ButtonsAreaColor
        {
            get
            {
                return this.Input?.ButtonsAreaColor;
            }
            set
            {
                this.Input.ButtonsAreaColor = value;
            }
        }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Stimulsoft")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return this.Input.TextAlign;
            }
            set
            {
                this.Input.TextAlign = value;
            }
        }

        /// <summary>
        /// Reports focus when either this control or Input holds it, since keyboard focus normally
        /// sits in Input.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused => base.Focused || this.Input.Focused;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly => this.ReadOnly;

        /// <summary>
        /// Read-only mode hides Input entirely, and OnPaint draws the value as plain text instead;
        /// the setter acts only on a change and then repaints.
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
                if (this.Input.ReadOnly != value)
                {
                    this.Input.Visible = !value;
                    this.Input.ReadOnly = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// A change re-runs the layout of Input, because GetButtonWidth reserves space only while
        /// the buttons show.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool ShowButtons
        {
            get
            {
                return this.showButtons;
            }
            set
            {
                if (this.showButtons == value)
                {
                    return;
                }

                this.showButtons = value;
                this.SetInputLocation();
                this.Invalidate();
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(0)]
        public int DecimalPlaces
        {
            get
            {
                return this.Input.DecimalPlaces;
            }
            set
            {
                this.Input.DecimalPlaces = value;
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool ThousandsSeparator
        {
            get
            {
                return this.Input.ThousandsSeparator;
            }
            set
            {
                this.Input.ThousandsSeparator = value;
            }
        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public decimal Maximum
        {
            get
            {
                return this.Input.Maximum;
            }
            set
            {
                this.Input.Maximum = value;
            }
        }
        
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public decimal Minimum
        {
            get
            {
                return this.Input.Minimum;
            }
            set
            {
                this.Input.Minimum = value;
            }
        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public decimal Value
        {
            get
            {
                return this.Input.Value;
            }
            set
            {
                // Clamps before storing: with Minimum 0 and Maximum 10, setting 15 gives Min(15,
                // 10) = 10 and then Max(10, 0) = 10, while setting -3 gives -3 and then 0.
                value = Math.Min(value, this.Maximum);
                value = Math.Max(value, this.Minimum);
                this.Input.Value = value;
            }
        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public decimal Increment
        {
            get
            {
                return this.Input.Increment;
            }
            set
            {
                this.Input.Increment = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return this.Value.ToString();
            }
            set
            {
                // Unparsable text becomes zero, which then goes through the Value clamp, so "abc"
                // with Minimum 5 stores 5; parsing uses the current culture.
                this.Value = decimal.TryParse(value, out var d) ? d : decimal.Zero;
            }
        }
        #endregion

        #region Events
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Mirrors the color onto Input so the inner editor matches; a later RefreshThemeColors
            // call overwrites it.
            this.Input.BackColor = this.BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            this.Input.ForeColor = this.ForeColor;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Input stays visible only while the control is enabled and not read-only.
            this.Input.Visible = this.Enabled && !this.ReadOnly;
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus on the outer control is handed to Input and all its text is selected, so
            // typing replaces the value.
            this.Input.Focus();
            this.Input.SelectAllText();

            // Input_GotFocus already raised GotFocus when Input took the focus.
            if (!this.Input.Focused)
                base.OnGotFocus(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Input is placed before the base handler runs, so code reacting to SizeChanged sees
            // the new layout.
            this.SetInputLocation();

            base.OnSizeChanged(e);
        }
        #endregion

        #region Paint
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            this.PaintBackground(g);

            if (this.ReadOnly)
            {
                var textRect = this.GetContentRect();
                // In read-only mode Input is hidden, so the value text is drawn here: vertically
                // centered and left-aligned, in the content area narrowed by the system scroll bar
                // width.
                textRect.Width -= SystemInformation.VerticalScrollBarWidth;
                using (StringFormat sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;
                    using (SolidBrush sb = new SolidBrush(this.GetForeground()))
                    {
                        g.DrawString(this.GetValueString(), this.Font, sb, textRect, sf);
                    }
                }
            }

            this.PaintButtons(g);
            this.PaintBorder(g);
        }

        /// <summary>
        /// Virtual so derived controls can format the read-only text; this version uses
        /// Value.ToString() with the current culture.
        /// </summary>
        public virtual string GetValueString()
        {
            return this.Input.Value.ToString();
        }
        #endregion

        protected override void OnNullStateChanged(EventArgs e)
        {
            base.OnNullStateChanged(e);

            // Input is hidden while the control is in its null state.
            this.Input.Visible = !this.IsNullState;
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first; then every handler attached in the constructor is
            // detached, including the two on the inner text box, before Input itself is disposed.
            // Any exception during this is swallowed.
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    if (this.Input != null)
                    {
                        this.Input.MouseEnter -= this.Input_MouseEnter;
                        this.Input.MouseLeave -= this.Input_MouseLeave;
                        this.Input.MouseHover -= this.Input_MouseHover;
                        this.Input.MouseMove -= this.Input_MouseMove;
                        this.Input.MouseUp -= this.Input_MouseUp;
                        this.Input.MouseDown -= this.Input_MouseDown;
                        this.Input.GotFocus -= this.Input_GotFocus;
                        this.Input.LostFocus -= this.Input_LostFocus;
                        this.Input.SizeChanged -= this.Input_SizeChanged;
                        this.Input.ValueChanged -= this.Input_ValueChanged;
                        this.Input.KeyDown -= this.Input_KeyDown;
                        this.Input.KeyPress -= this.Input_KeyPress;
                        this.Input.KeyUp -= this.Input_KeyUp;
                        this.Input.Click -= this.Input_Click;
                        this.Input.DoubleClick -= this.Input_DoubleClick;

                        if (this.Input.InternalTextBox != null)
                        {
                            this.Input.InternalTextBox.MouseEnter -= this.Input_MouseEnter;
                            this.Input.InternalTextBox.MouseLeave -= this.Input_MouseLeave;
                        }

                        this.Input.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        #region Buttons
        /// <summary>
        /// Size of the arrow glyph drawn inside each button half, not the size of the button
        /// itself.
        /// </summary>
        private int buttonWidth = StiScaleUI.I6;
        private int buttonHeight = StiScaleUI.I3;
        private bool showButtons = true;
        /// <summary>
        /// Set on mouse down and cleared on mouse up; painting combines it with hover, so a button
        /// looks pressed only while the cursor is also over it.
        /// </summary>
        bool isPressed;        

        private void PaintButtons(Graphics g)
        {
            if (!this.ShowButtons)
            {
                return;
            }

            // Hover is worked out from the live cursor position on every paint and is never true
            // in read-only mode; only the hovered half gets a filled background, while both arrows
            // are always drawn.
            var upRect = this.GetUpButtonRect();
            var downRect = this.GetDownButtonRect();
            var p = this.PointToClient(Cursor.Position);

            var upOver = !this.IsReadOnly && upRect.Contains(p);
            var downOver = !this.IsReadOnly && downRect.Contains(p);

            if (upOver)
            {
                StiDrawing.FillRectangle(g, this.GetButtonBackground(upOver, this.isPressed), upRect);
            }

            if (downOver)
            {
                StiDrawing.FillRectangle(g, this.GetButtonBackground(downOver, this.isPressed), downRect);
            }

            this.DrawUpArrow(g, upOver, upOver && this.isPressed);
            this.DrawDownArrow(g, downOver, downOver && this.isPressed);
        }

        /// <summary>
        /// Top half of the buttons strip; an odd height drops the extra pixel, e.g. height 25 gives
        /// a half of 12.
        /// </summary>
        private Rectangle GetUpButtonRect()
        {
            var rect = this.GetButtonsRect();
            var h = rect.Height / 2;
            return new Rectangle(rect.X, rect.Y, rect.Width, h);
        }

        private Rectangle GetDownButtonRect()
        {
            var rect = this.GetButtonsRect();
            var h = rect.Height / 2;
            // The bottom half ends one pixel above the strip's bottom: for height 24, h is 12 and
            // Y is 24 - 12 - 1 = 11, so it covers rows 11 to 22.
            return new Rectangle(rect.X, rect.Bottom - h - 1, rect.Width, h);
        }

        private Rectangle GetButtonsRect()
        {
            // Full-height strip at the right edge, StiUX.DefaultDropDownButtonWidth wide and one
            // pixel in from the right. This strip drives painting and hit-testing, while
            // GetButtonWidth separately decides how much width Input gives up.
            var rect = new Rectangle(0, 0, this.Width, this.Height);
            rect.X = rect.Right - StiUX.DefaultDropDownButtonWidth - 1;
            rect.Width = StiUX.DefaultDropDownButtonWidth;

            return rect;
        }

        private void DrawUpArrow(Graphics g, bool isMouseOverButton, bool isButtonPressed)
        {
            var buttonRect = this.GetUpButtonRect();
            // The glyph box is centered in the button half; for example, a 20-wide button and an
            // 8-wide glyph give an X offset of (20 - 8) / 2 = 6, and Y is centered the same way.
            var arrowRect = new Rectangle(buttonRect.X + (buttonRect.Width - this.buttonWidth) / 2,
                buttonRect.Y + (buttonRect.Height - this.buttonHeight) / 2, this.buttonWidth, this.buttonHeight);

            var oldSmoothingMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // A thicker pen is used at scale factors of 2 or more; the previous smoothing mode
                // is restored in finally so later drawing on the same Graphics is unaffected.
                var penWidth = StiScaleUI.Factor >= 2 ? 1.6f : 1.4f;
                using (Pen pen = new Pen(this.GetButtonArrowColor(isMouseOverButton, isButtonPressed), penWidth))
                {
                    // Three points make an open chevron pointing up: bottom-left, top-center,
                    // bottom-right.
                    var points = new[]
                    {
                        new Point(arrowRect.X, arrowRect.Bottom),
                        new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Y),
                        new Point(arrowRect.Right, arrowRect.Bottom)
                    };
                    g.DrawLines(pen, points);
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        private void DrawDownArrow(Graphics g, bool isMouseOverButton, bool isButtonPressed)
        {
            var buttonRect = this.GetDownButtonRect();
            var arrowRect = new Rectangle(buttonRect.X + (buttonRect.Width - this.buttonWidth) / 2,
                buttonRect.Y + (buttonRect.Height - this.buttonHeight) / 2, this.buttonWidth, this.buttonHeight);

            var oldSmoothingMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var penWidth = StiScaleUI.Factor >= 2 ? 1.6f : 1.4f;
                using (Pen pen = new Pen(this.GetButtonArrowColor(isMouseOverButton, isButtonPressed), penWidth))
                {
                    // The same chevron flipped: top-left, bottom-center, top-right.
                    var points = new[]
                    {
                        new Point(arrowRect.X, arrowRect.Y),
                        new Point(arrowRect.X + arrowRect.Width / 2, arrowRect.Bottom),
                        new Point(arrowRect.Right, arrowRect.Y)
                    };
                    g.DrawLines(pen, points);
                }
            }
            finally
            {
                g.SmoothingMode = oldSmoothingMode;
            }
        }
        #endregion

        protected override void SetInputLocation()
        {
            try
            {
                this.SetNullStateCheckBoxLocation();

                // Input is offset from the content's left edge, narrowed by GetButtonWidth and
                // centered vertically: content Y 2, content height 20 and Input height 16 give Top
                // 2 + (20 - 16) / 2 = 4, moved to 5 when the scale factor is exactly 1. Any
                // exception leaves Input where it was.
                var rect = this.GetContentRect();
                this.Input.Left = rect.Left + StiScaleUI.I1;
                this.Input.Width = rect.Width - this.GetButtonWidth();
                this.Input.Top = rect.Y + (rect.Height - this.Input.Height) / 2;
                if (StiScaleUI.Factor == 1)
                {
                    this.Input.Top++;
                }
            }
            catch
            {
            }
        }

        protected virtual int GetButtonWidth()
        {
            // Zero when the buttons are hidden, so Input takes the full content width.
            if (!this.ShowButtons)
            {
                return 0;
            }

            return StiScaleUI.I(22);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only the flag is cleared; no repaint is requested here.
            this.isPressed = false;
        }

        /// <summary>
        /// A mouse press focuses the control when it lacks focus and steps the value once if it lands on a half of the
        /// buttons area. The repaint then shows the pressed state.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!this.Focused)
                this.Focus();

            this.isPressed = true;
            // Hit-testing uses the screen cursor rather than e.Location, because presses forwarded
            // from Input carry coordinates relative to Input.
            var p = this.PointToClient(Cursor.Position);
            if (!this.IsReadOnly && this.ShowButtons)
            {
                if (this.GetUpButtonRect().Contains(p))
                {
                    this.Input.UpButton();
                }

                if (this.GetDownButtonRect().Contains(p))
                {
                    this.Input.DownButton();
                }
            }

            this.Invalidate();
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
            // Repaints on every move so the hover highlight in PaintButtons follows the cursor.
            this.Invalidate();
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
        /// These Input_* forwarders re-raise Input's events through this control's On* methods, so
        /// subscribers to the outer control receive them; the event arguments, including mouse
        /// coordinates, are passed unchanged.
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

        protected virtual void Input_GotFocus(object sender, EventArgs e)
        {
            // Calls base.OnGotFocus rather than this.OnGotFocus, whose override would refocus
            // Input and reselect its text. Name and Tag are copied onto Input at this point.
            base.OnGotFocus(e);
            this.Input.Name = this.Name;
            this.Input.Tag = this.Tag;

            this.Invalidate();
        }

        protected virtual void Input_LostFocus(object sender, EventArgs e)
        {
            // Likewise raises LostFocus from the base directly, then repaints for the focus
            // change.
            base.OnLostFocus(e);
            this.Invalidate();
        }

        /// <summary>
        /// Empty here; derived classes can override it to react to value changes.
        /// </summary>
        protected virtual void Input_ValueChanged(object sender, EventArgs e)
        {
        }

        private void Input_SizeChanged(object sender, EventArgs e)
        {
            // A resize of Input itself re-runs layout so it stays centered.
            this.SetInputLocation();
            this.Invalidate();
        }

        protected virtual void Input_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
            // Hover turns on when the pointer enters either Input or its inner text box.
            this.IsMouseOver = true;

            this.Invalidate();
        }

        protected virtual void Input_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
            // Leaving Input keeps hover on if the pointer is still inside this control, for
            // example over the buttons strip.
            this.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));

            this.Invalidate();
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }

            // Assignments are ignored, so no background image can be set.
            set
            {
            }
        }

        #region Ctor
        public StiNumericUpDownBase()
        {
            // Input is created before Width and Height are set, because size changes run
            // SetInputLocation, which reads Input.
            this.Input = new InternalNumericUpDownBox(this);
            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;

            // Input has no border, so the outer control's painted border is the only one.
            this.Input.BorderStyle = BorderStyle.None;
            this.Input.MouseEnter += this.Input_MouseEnter;
            this.Input.MouseLeave += this.Input_MouseLeave;
            this.Input.MouseHover += this.Input_MouseHover;
            this.Input.MouseMove += this.Input_MouseMove;
            this.Input.MouseUp += this.Input_MouseUp;
            this.Input.MouseDown += this.Input_MouseDown;
            this.Input.GotFocus += this.Input_GotFocus;
            this.Input.LostFocus += this.Input_LostFocus;
            this.Input.SizeChanged += this.Input_SizeChanged;
            this.Input.ValueChanged += this.Input_ValueChanged;
            this.Input.KeyDown += this.Input_KeyDown;
            this.Input.KeyPress += this.Input_KeyPress;
            this.Input.KeyUp += this.Input_KeyUp;
            this.Input.Click += this.Input_Click;
            this.Input.DoubleClick += this.Input_DoubleClick;

            // The inner text box is found by reflection and may be null; when present, its enter
            // and leave events also drive hover, matching the handlers removed in Dispose.
            if (this.Input.InternalTextBox != null)
            {
                this.Input.InternalTextBox.MouseEnter += this.Input_MouseEnter;
                this.Input.InternalTextBox.MouseLeave += this.Input_MouseLeave;
            }

            this.Controls.Add(this.Input);

            this.SetInputLocation();
            // Theme colors are applied last, once Input exists and is placed.
            this.RefreshThemeColors();
        }
        #endregion

        /// <summary>
        /// NumericUpDown subclass used as the editor: it drops its first child control in the
        /// constructor and paints that strip itself, selects all text after each step, and copies
        /// its parent's Name and Tag.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalNumericUpDownBox : NumericUpDown
        {
            #region Methods
            internal void SelectAllText()
            {
                this.Select(0, this.Text.Length);
            }

            public override void UpButton()
            {
                base.UpButton();
                // Selecting all after a step lets the next keystroke replace the new value.
                this.SelectAllText();
            }

            public override void DownButton()
            {
                base.DownButton();
                this.SelectAllText();
            }

            protected override void WndProc(ref Message msg)
            {
                // For this one message, default processing runs first, and then the strip at the
                // right, SpinButtonsWidth wide and full height, is filled with ButtonsAreaColor
                // or, when that is null, the theme's input background. All other messages go
                // through the normal WndProc.
                if (msg.Msg == 0xF)
                {
                    this.DefWndProc(ref msg);

                    using (var g = Graphics.FromHwnd(this.Handle))
                    {
                        var rectangle = new Rectangle(this.Width - this.SpinButtonsWidth, 0, this.SpinButtonsWidth,
                            this.Height);

                        var color = this.ButtonsAreaColor ?? StiUX.GetInputBackground(this.ControlTheme);
                        StiDrawing.FillRectangle(g, color, rectangle);
                    }
                }
                else
                {
                    base.WndProc(ref msg);
                }
            }
            #endregion

            #region Properties
            /// <summary>
            /// Null when the parent does not implement IStiControlTheme.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiControlTheme? ControlTheme => (this.Parent as IStiControlTheme)?.ControlTheme;

            /// <summary>
            /// Reads the non-public instance property named TextBox through reflection; it returns
            /// null if that property is missing or is not a TextBox.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public TextBox InternalTextBox
            {
                get
                {
                    var type = this.GetType();
                    var prop = type?.GetProperty("TextBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    return prop?.GetValue(this) as TextBox;
                }
            }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public override ISite Site
            {
                get
                {
                    // Outside design mode and with a parent set, reading Site copies the parent's
                    // Name and Tag onto this box as a side effect.
                    if (this.DesignMode || this.ParentControl == null)
                    {
                        return base.Site;
                    }

                    this.Name = this.ParentControl.Name;
                    this.Tag = this.ParentControl.Tag;

                    return base.Site;
                }
            }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiNumericUpDownBase ParentControl { get; }

            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public Color? ButtonsAreaColor { get; set; }

            /// <summary>
            /// Defaults to 20; the constructor replaces it with the measured width of the removed
            /// child.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal int SpinButtonsWidth { get; set; } = 20;
            #endregion

            #region Events
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // Moving over Input updates the parent's hover flag and repaints the parent.
                this.ParentControl.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
                this.ParentControl.Invalidate();
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);

                if (this.InternalTextBox != null)
                {
                    // UpdateEditText rewrites the text from the current Value when focus leaves;
                    // this is skipped when the inner text box cannot be found.
                    this.UpdateEditText();
                }
            }
            #endregion

            #region Ctor
            public InternalNumericUpDownBox(StiNumericUpDownBase parentControl)
            {
                this.ParentControl = parentControl;

                // The first child's width plus StiScaleUI.I2 is recorded before that child is
                // removed, since it can no longer be measured here afterwards.
                this.SpinButtonsWidth = this.Controls[0].Width + StiScaleUI.I2;
                this.Controls.RemoveAt(0);
            }
            #endregion
        }
    }
}
