/*
 * Builds a numeric spin editor from a borderless NumericUpDown hosted as a child control. The
 * box's own spin buttons are removed, and the outer control paints the background, two arrow
 * buttons at its right edge and the border itself. The box's focus, size, text, mouse and key
 * events are routed back to the outer control, so callers see the outer control raise them and
 * focus and mouse-over state are kept in one place. Clicks on the painted buttons call the box's
 * UpButton and DownButton. When ReadOnly is set, the box is hidden and OnPaint draws its Value as
 * plain text. SetPosNumericBox redoes the layout whenever either control changes size.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiNumericUpDownBaseUX : StiControlBaseUX
    {
        #region Fields
        /// <summary>
        /// Set by any mouse-down and cleared by mouse-up. PaintButtons uses it for whichever button
        /// is under the cursor, so both buttons share one pressed state.
        /// </summary>
        private bool isPressed;
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing while NumericBox is still null. Otherwise the box takes the theme's input
        /// colors, which OnBackColorChanged and OnForeColorChanged overwrite later when the outer
        /// colors change.
        /// </summary>
        public override void RefreshThemeColors()
        {
            if (NumericBox != null)
            {
                NumericBox.BackColor = StiUX.InputBackground;
                NumericBox.ForeColor = StiUX.InputForeground;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// One pixel less than the system vertical scroll bar width, so a 17-pixel scroll bar gives
        /// a 16-pixel button strip.
        /// </summary>
        private int DropDownButtonWidth
        {
            get
            {
                return SystemInformation.VerticalScrollBarWidth - 1;
            }
        }

        /// <summary>
        /// The hosted editor, set once in the constructor. Every member here except
        /// RefreshThemeColors uses it without a null check.
        /// </summary>
        protected InternalNumericUpDownBox NumericBox { get; set; }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused
        {
            get
            {
                // Focus is passed on to the inner box, so the control counts as focused when
                // either it or the box holds focus.
                return base.Focused || NumericBox.Focused;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly
        {
            get
            {
                // Maps the base class's read-only test onto ReadOnly, which PaintButtons and
                // OnMouseDown use to turn off hover highlighting and clicks.
                return ReadOnly;
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public virtual bool ReadOnly
        {
            get
            {
                return NumericBox.ReadOnly;
            }
            set
            {
                // Acts only on a real change. The box is hidden while read-only so that OnPaint
                // can draw the value as text in its place, and Invalidate triggers that repaint.
                if (NumericBox.ReadOnly != value)
                {
                    NumericBox.Visible = !value;
                    NumericBox.ReadOnly = value;

                    Invalidate();
                }
            }
        }

        public int DecimalPlaces
        {
            get 
            {
                return NumericBox.DecimalPlaces;
            }
            set 
            {
                NumericBox.DecimalPlaces = value;
            }
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            // Assignments are ignored, so the control never shows a background image.
            set
            {
            }
        }
        #endregion

        #region Events override
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            NumericBox.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            NumericBox.ForeColor = ForeColor;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text is mirrored both ways: this pushes the outer Text into the box, and
            // NumericBox_TextChanged copies the box's text back.
            NumericBox.Text = Text;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The box is shown only when it can be edited. Otherwise only what OnPaint draws is
            // visible.
            NumericBox.Visible = Enabled && !ReadOnly;
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus is handed on to the inner box with the caret at the start and nothing
            // selected; NumericBox_GotFocus then raises GotFocus, which is raised here only when
            // the box cannot take the focus.
            NumericBox.Focus();
            NumericBox.Select(0, 0);
            if (!NumericBox.Focused)
                base.OnGotFocus(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The box is repositioned before SizeChanged is raised, so handlers already see the
            // new layout.
            SetPosNumericBox();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            var rect = new Rectangle(0, 0, Width, Height);

            // Order matters: background first, then the read-only value text, then the buttons and
            // the border over them.
            StiDrawing.FillRectangle(g, GetBackground(), rect);

            if (ReadOnly)
            {
                var textRect = rect;
                // Read-only text stays clear of the button strip because a full scroll bar width
                // is removed on the right. It is drawn left-aligned and vertically centred, using
                // Value's default ToString.
                textRect.Width -= SystemInformation.VerticalScrollBarWidth;

                using (var format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;

                    using (var brush = new SolidBrush(GetForeground()))
                    {
                        g.DrawString(NumericBox.Value.ToString(), Font, brush, textRect, format);
                    }
                }
            }

            PaintButtons(g);
            PaintBorder(g, rect);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            NumericBox.Dispose();
        }

        #region PaintButtons
        private void PaintButtons(Graphics g)
        {
            var upButtonRect = GetUpButtonRect();
            var downButtonRect = GetDownButtonRect();

            // Hover is judged from the cursor position at paint time, not from a mouse event,
            // which is why OnMouseMove invalidates on every move. In read-only mode no button is
            // highlighted.
            var mousePos = PointToClient(Cursor.Position);
            bool isMouseOverUpButton = !IsReadOnly && upButtonRect.Contains(mousePos);
            bool isMouseOverDownButton = !IsReadOnly && downButtonRect.Contains(mousePos);

            if (isMouseOverUpButton)
            {
                StiDrawing.FillRectangle(g, GetButtonBackground(isMouseOverUpButton, isPressed), upButtonRect);

                // In dark themes a hovered button that is not pressed gets a translucent accent
                // layer (alpha 50) over its background.
                if (isMouseOverUpButton && !isPressed && StiUX.IsDark)
                    StiDrawing.FillRectangle(g, StiUX.Accent.ChangeAlpha(50), upButtonRect);

                StiDrawing.DrawRectangle(g, GetBorderColor(isMouseOverUpButton, isPressed), upButtonRect);
            }

            if (isMouseOverDownButton)
            {
                StiDrawing.FillRectangle(g, GetButtonBackground(isMouseOverDownButton, isPressed), downButtonRect);

                if (isMouseOverDownButton && !isPressed && StiUX.IsDark)
                    StiDrawing.FillRectangle(g, StiUX.Accent.ChangeAlpha(50), downButtonRect);

                StiDrawing.DrawRectangle(g, GetBorderColor(isMouseOverDownButton, isPressed), downButtonRect);
            }

            // The arrows are drawn whether or not a button is highlighted.
            DrawUpArrow(g);
            DrawDownArrow(g);
        }

        /// <summary>
        /// Size of the arrow glyph drawn inside each button, not of the button itself.
        /// </summary>
        private int buttonWidth = StiScaleUI.I6;
        private int buttonHeight = StiScaleUI.I3;

        private Rectangle GetUpButtonRect()
        {
            var buttonsRect = GetButtonsRect();
            // Each button takes half the strip height, rounded down.
            var height = buttonsRect.Height / 2;

            return new Rectangle(buttonsRect.X, buttonsRect.Y, buttonsRect.Width, height);
        }

        private Rectangle GetDownButtonRect()
        {
            var buttonsRect = GetButtonsRect();
            var height = buttonsRect.Height / 2;

            // The down button ends one pixel above the strip's bottom. For Height 21 the half
            // height is 10, so the up button covers rows 0–9 and the down button starts at 21 - 10
            // - 1 = 10, covering rows 10–19.
            return new Rectangle(buttonsRect.X, buttonsRect.Bottom - height - 1, buttonsRect.Width, height);
        }

        private Rectangle GetButtonsRect()
        {
            var clientRect = new Rectangle(0, 0, Width, Height);

            // A full-height strip one pixel in from the right edge. For Width 100 and a 16-pixel
            // DropDownButtonWidth, X = 100 - 16 - 1 = 83.
            clientRect.X = clientRect.Right - DropDownButtonWidth - 1;
            clientRect.Width = DropDownButtonWidth;

            return clientRect;
        }

        private void DrawUpArrow(Graphics g)
        {
            var buttonRect = GetUpButtonRect();
            // The glyph rectangle is centred in the button. Integer division puts any odd leftover
            // pixel to the right and bottom.
            var rect = new Rectangle(buttonRect.X + (buttonRect.Width - buttonWidth) / 2, buttonRect.Y + (buttonRect.Height - buttonHeight) / 2, buttonWidth, buttonHeight);

            // The caller's smoothing mode is saved and restored in finally, so the shared Graphics
            // is left as it was found even if drawing throws.
            var smoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // A thicker pen is used at scale factor 2 and above.
                var width = Base.StiScale.Factor >= 2 ? 1.6f : 1.4f;

                using (var pen = new Pen(GetGlyphColor(), width))
                {
                    // An open caret through bottom-left, top-centre and bottom-right.
                    var points = new Point[] { new Point(rect.X, rect.Bottom), new Point(rect.X + rect.Width / 2, rect.Y), new Point(rect.Right, rect.Bottom) };

                    g.DrawLines(pen, points);
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }

        private void DrawDownArrow(Graphics g)
        {
            var buttonRect = GetDownButtonRect();
            var rect = new Rectangle(buttonRect.X + (buttonRect.Width - buttonWidth) / 2, buttonRect.Y + (buttonRect.Height - buttonHeight) / 2, buttonWidth, buttonHeight);

            var smoothingMode = g.SmoothingMode;

            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                var width = Base.StiScale.Factor >= 2 ? 1.6f : 1.4f;

                using (var pen = new Pen(GetGlyphColor(), width))
                {
                    // The same caret flipped: top-left, bottom-centre, top-right.
                    var points = new Point[] { new Point(rect.X, rect.Y), new Point(rect.X + rect.Width / 2, rect.Bottom), new Point(rect.Right, rect.Y) };

                    g.DrawLines(pen, points);
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }
        #endregion
        #endregion

        #region Methods
        protected virtual void SetPosNumericBox()
        {
            // Any exception during layout is swallowed, and the box stays where it was.
            try
            {
                // The box gets a small left inset and gives up StiScaleUI.I(22) of width for the
                // button strip. It is then centred vertically on the control's Height: with Height
                // 21 and a box height of 15, Top is rect.Y + 3.
                var rect = GetContentRect();

                NumericBox.Left = rect.Left + Base.StiScaleUI.I1;
                NumericBox.Width = rect.Width - StiScaleUI.I(22);

                NumericBox.Top = rect.Y + (Height - NumericBox.Height) / 2;
            }
            catch
            {
            }
        }
        #endregion

        #region Events
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            isPressed = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The control takes focus first when it lacks it, so that OnGotFocus moves focus on
            // to the inner box before the value changes.
            if (!Focused)
                Focus();

            // Pressed is set on any click, even outside the buttons. The value changes only when
            // the control is editable and the cursor, read at this moment, lies in one of the
            // button rectangles.
            isPressed = true;

            var mousePos = PointToClient(Cursor.Position);

            if (!IsReadOnly)
            {
                if (GetUpButtonRect().Contains(mousePos))
                {
                    NumericBox.UpButton();
                }

                if (GetDownButtonRect().Contains(mousePos))
                {
                    NumericBox.DownButton();
                }
            }

            // Repaints so the pressed look shows at once.
            Invalidate();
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

            // Every move repaints, so the hover highlight follows the cursor.
            Invalidate();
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
        /// These handlers pass the inner box's events to the outer control's On* methods, so
        /// subscribers to the outer control receive them. The args are passed unchanged, so mouse
        /// coordinates stay relative to the inner box.
        /// </summary>
        private void InvokeMouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void InvokeMouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void InvokeMouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void InvokeMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void InvokeMouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        private void InvokeMouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        private void InvokeKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        private void InvokeKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void InvokeKeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        private void InvokeClick(object sender, System.EventArgs e)
        {
            OnClick(e);
        }

        private void InvokeDoubleClick(object sender, System.EventArgs e)
        {
            OnDoubleClick(e);
        }

        private void NumericBox_TextChanged(object sender, System.EventArgs e)
        {
            // Edits in the box reach the outer Text here, which in turn runs OnTextChanged.
            this.Text = NumericBox.Text;
        }

        private void NumericBox_GotFocus(object sender, System.EventArgs e)
        {
            // Raises GotFocus on the outer control once the box really has focus. It then copies
            // Name and Tag onto the box and repaints for the focused look.
            base.OnGotFocus(e);
            NumericBox.Name = Name;
            NumericBox.Tag = Tag;
            Invalidate();
        }

        private void NumericBox_LostFocus(object sender, EventArgs e)
        {
            // Losing focus in the box raises LostFocus on the outer control.
            base.OnLostFocus(e);
            Invalidate();
        }

        private void NumericBox_SizeChanged(object sender, System.EventArgs e)
        {
            // The box's own height feeds the vertical centring, so any change to its size reruns
            // the layout.
            SetPosNumericBox();
            Invalidate();
        }

        private void NumericBox_MouseEnter(object sender, System.EventArgs e)
        {
            IsMouseOver = true;
            Invalidate();
        }

        private void NumericBox_MouseLeave(object sender, System.EventArgs e)
        {
            // Moving from the box to another part of the control, such as the button strip, keeps
            // IsMouseOver true. It becomes false only when the cursor is outside the whole client
            // area.
            IsMouseOver = ClientRectangle.Contains(PointToClient(Cursor.Position));
            Invalidate();
        }
        #endregion

        #region Constructor
        public StiNumericUpDownBaseUX()
        {
            // The box is created before Width and Height are set, because a size change runs
            // OnSizeChanged, which lays out the box.
            NumericBox = new InternalNumericUpDownBox(this);

            Width = StiScaleUI.I(100);
            Height = StiScaleUI.I(21);

            NumericBox.BorderStyle = BorderStyle.None;

            // These handlers keep hover and focus state on the outer control. MouseEnter and
            // MouseLeave are also forwarded below as outer events.
            NumericBox.MouseEnter += NumericBox_MouseEnter;
            NumericBox.MouseLeave += NumericBox_MouseLeave;
            NumericBox.GotFocus += NumericBox_GotFocus;
            NumericBox.LostFocus += NumericBox_LostFocus;
            NumericBox.SizeChanged += NumericBox_SizeChanged;
            NumericBox.TextChanged += NumericBox_TextChanged;

            NumericBox.MouseUp += InvokeMouseUp;
            NumericBox.MouseDown += InvokeMouseDown;
            NumericBox.MouseEnter += InvokeMouseEnter;
            NumericBox.MouseHover += InvokeMouseHover;
            NumericBox.MouseLeave += InvokeMouseLeave;
            NumericBox.MouseMove += InvokeMouseMove;
            NumericBox.KeyDown += InvokeKeyDown;
            NumericBox.KeyPress += InvokeKeyPress;
            NumericBox.KeyUp += InvokeKeyUp;
            NumericBox.Click += InvokeClick;
            NumericBox.DoubleClick += InvokeDoubleClick;

            // The editing TextBox inside the box covers most of its area, so hover tracking is
            // attached to it as well when reflection finds it.
            if (NumericBox.InternalTextBox != null)
            {
                NumericBox.InternalTextBox.MouseEnter += NumericBox_MouseEnter;
                NumericBox.InternalTextBox.MouseLeave += NumericBox_MouseLeave;
            }

            // The box is added as a child before the final layout and theme colors are applied.
            this.Controls.Add(NumericBox);

            SetPosNumericBox();
            RefreshThemeColors();
        }
        #endregion

        /// <summary>
        /// A NumericUpDown without its native spin buttons. The outer control draws replacements.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalNumericUpDownBox : NumericUpDown
        {
            protected override bool ProcessDialogKey(Keys keyData)
            {
                var parentControl = this.Parent as StiNumericUpDownBaseUX;

                // Shift+Tab selects backward starting from the outer control, so focus leaves the
                // composite control instead of returning to it. Without a form, default handling
                // applies.
                if ((keyData & Keys.KeyCode) == Keys.Tab && ((ModifierKeys & Keys.Shift) > 0))
                {
                    var form = parentControl.FindForm();

                    if (form != null)
                    {
                        form.SelectNextControl(parentControl, false, true, true, true);
                        return true;
                    }
                }

                return base.ProcessDialogKey(keyData);
            }

            protected override void WndProc(ref Message msg)
            {
                const int WM_PAINT = 0xF;

                if (msg.Msg == WM_PAINT)
                {
                    // Default painting runs first. Then the strip SpinButtonsWidth wide at the
                    // right edge, where the removed buttons were, is filled with the input
                    // background.
                    this.DefWndProc(ref msg);

                    using (var g = Graphics.FromHwnd(this.Handle))
                    {
                        var rectSpinButtons = new Rectangle(this.Width - SpinButtonsWidth, 0, SpinButtonsWidth, this.Height);
                        StiDrawing.FillRectangle(g, StiUX.InputBackground, rectSpinButtons);
                    }
                }
                else
                {
                    base.WndProc(ref msg);
                }
            }

            public TextBox InternalTextBox
            {
                get
                {
                    // Reads the non-public TextBox property by reflection. Yields null when the
                    // property is not found or its value is not a TextBox.
                    var control = this.GetType()?.GetProperty("TextBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(this);

                    return control as TextBox;
                }
            }

            public override ISite Site
            {
                get
                {
                    // Each read of Site outside design mode copies the outer control's Name and
                    // Tag onto the box.
                    if (!this.DesignMode && ParentControl != null)
                    {
                        this.Name = ParentControl.Name;
                        this.Tag = ParentControl.Tag;
                    }

                    return base.Site;
                }
            }

            public StiNumericUpDownBaseUX ParentControl { get; }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // Moving over the box sets the outer hover state from the cursor's position within
                // the box.
                ParentControl.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
                ParentControl.Invalidate();
            }

            /// <summary>
            /// Used only until the constructor measures the real width.
            /// </summary>
            internal int SpinButtonsWidth { get; set; } = 20;

            public InternalNumericUpDownBox(StiNumericUpDownBaseUX parentControl)
            {
                this.ParentControl = parentControl;

                // Treats the first child control as the native spin buttons: its width plus
                // StiScaleUI.I2 is kept for the WndProc fill, and then that child is removed.
                this.SpinButtonsWidth = this.Controls[0].Width + StiScaleUI.I2;
                this.Controls.RemoveAt(0);
            }
        }
    }
}
