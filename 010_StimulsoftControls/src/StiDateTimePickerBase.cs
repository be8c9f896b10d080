/*
 * Builds a date picker control that wraps a native WinForms DateTimePicker (Input) inside a themed
 * host and paints its own background, drop-down button and border around it. The host forwards
 * colors, enabled state, text and the drop-down flag to Input, and re-raises Input's mouse, key,
 * click and focus events as its own. Input paints over the native control after each WM_PAINT and
 * WM_NCPAINT, and asks the host for colors, hover state and button geometry through ParentControl.
 * Hover and drop-down state are shared: each side invalidates the other when they change, so both
 * halves of the button repaint together.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Host control: the drop-down button area is painted partly by the host in OnPaint and partly
    /// by Input in its WM_PAINT handling.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDateTimePickerBase : StiControlBase, IStiSurfaceBackground
    {
        /// <summary>
        /// Input can be null, so the colors are applied only once the inner picker exists.
        /// </summary>
        public override void RefreshThemeColors()
        {
            if (Input != null)
            {
                Input.ForeColor = StiUX.GetInputForeground(ControlTheme);
                Input.BackColor = StiUX.GetInputBackground(ControlTheme);
            }
        }

        #region InternalDateTimePicker
        /// <summary>
        /// Native picker hosted as Input; it expects a StiDateTimePickerBase as its Parent, because
        /// most painting and mouse code reads ParentControl without a null check.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalDateTimePicker : DateTimePicker
        {
            #region ImportDll
            /// <summary>
            /// Used with an integer 0 as lParam to send erase, print-client and paint messages to
            /// this window.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "SendMessageA")]
            private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, object lParam);

            /// <summary>
            /// Overload that passes the structure by reference so the native control can fill it
            /// for DTM_GETDATETIMEPICKERINFO.
            /// </summary>
            [DllImport("user32.dll")]
            private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, 
                ref DATETIMEPICKERINFO info);

            /// <summary>
            /// The window DC covers the whole window, including the non-client frame, which is why
            /// it is used for the border and button drawing without visual styles.
            /// </summary>
            [DllImport("user32")]
            private static extern IntPtr GetWindowDC(IntPtr hWnd);

            [DllImport("user32")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            private const int WM_SETCURSOR = 0x0020;
            #endregion

            #region DATETIMEPICKERINFO
            /// <summary>
            /// Mirrors the Win32 DATETIMEPICKERINFO layout; field order and sizes must match the
            /// native structure, because it is filled in place by SendMessage.
            /// </summary>
            private struct DATETIMEPICKERINFO
            {
                public int cbSize;
                public StiDateTimePickerBase.InternalDateTimePicker.RECT rcCheck;
                public int stateCheck;
                public StiDateTimePickerBase.InternalDateTimePicker.RECT rcButton;
                public int stateButton;
                public IntPtr hwndEdit;
                public IntPtr hwndUD;
                public IntPtr hwndDropDown;
            }
            #endregion

            #region RECT
            /// <summary>
            /// Win32 RECT with edges in pixels; the width is Right - Left.
            /// </summary>
            private struct RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
            }
            #endregion

            #region Methods
            /// <summary>
            /// DroppedDown is kept in step with the native drop-down so painting can show the
            /// pressed button; its setter also repaints the host.
            /// </summary>
            protected override void OnDropDown(EventArgs eventargs)
            {
                DroppedDown = true;
                base.OnDropDown(eventargs);
            }

            protected override void OnCloseUp(EventArgs eventargs)
            {
                DroppedDown = false;
                base.OnCloseUp(eventargs);
            }

            /// <summary>
            /// Lets native painting run, then draws the themed text, button and border over it; the
            /// drawing path depends on whether the host renders with visual styles.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case Win32.WM_PAINT:
                        {
                            // The native paint runs first, so the overlay drawn below is not
                            // painted over.
                            base.WndProc(ref m);
                            if (ParentControl.IsRenderWithVisualStyles)
                            {
                                using (Graphics g = Graphics.FromHwnd(Handle))
                                {
                                    // Order matters: the text clears the whole surface, the button
                                    // is drawn after it, and the focus border comes last.
                                    PaintText(g);
                                    PaintDropDownButton(g);
                                    if (Focused)
                                        PaintBorder(g);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Without visual styles the button and border go through the
                                    // window DC; any drawing failure is swallowed and the native
                                    // paint is left as it is.
                                    IntPtr hdc2 = StiDateTimePickerBase.InternalDateTimePicker.GetWindowDC(m.HWnd);
                                    Graphics newg = Graphics.FromHdc(hdc2);
                                    PaintDropDownButton(newg);
                                    PaintBorder(newg);
                                    StiDateTimePickerBase.InternalDateTimePicker.ReleaseDC(m.HWnd, hdc2);
                                    newg.Dispose();
                                }
                                catch
                                {
                                }
                            }
                        }
                        break;

                    // Without visual styles the native frame is replaced: erase with the window
                    // DC, render the client area, repaint, then draw the border last so it lies on
                    // top. Result 1 marks the message handled; where no window DC is had (Mono has
                    // no user32), base handles the message, or the control is never repainted.
                    case Win32.WM_NCPAINT:
                        {
                            if (ParentControl.IsRenderWithVisualStyles)
                            {
                                base.WndProc(ref m);
                            }
                            else
                            {
                                try
                                {
                                    IntPtr hdc = StiDateTimePickerBase.InternalDateTimePicker.GetWindowDC(m.HWnd);
                                    Graphics g = Graphics.FromHdc(hdc);
                                    SendMessage(Handle, Win32.WM_ERASEBKGND, hdc, 0);
                                    this.SendPrintClientMsg();
                                    SendMessage(Handle, Win32.WM_PAINT, IntPtr.Zero, 0);
                                    this.PaintBorder(g);
                                    m.Result = (IntPtr)(1);
                                    StiDateTimePickerBase.InternalDateTimePicker.ReleaseDC(m.HWnd, hdc);
                                    g.Dispose();
                                }
                                catch
                                {
                                    base.WndProc(ref m);
                                }
                            }
                            // Returning here skips the shared break path. Each branch has already
                            // called base where it must.
                            return;
                        }

                    // The base handling always runs first; the repaint below is only added while
                    // the calendar is open without visual styles.
                    case WM_SETCURSOR:
                        {
                            base.WndProc(ref m);
                            if (!ParentControl.IsRenderWithVisualStyles)
                            {
                                // The counter limits these forced repaints to three; after that,
                                // cursor messages are handled by base alone.
                                if (DroppedDown && invalidateSince < 3)
                                {
                                    Invalidate();
                                    invalidateSince++;
                                    return;
                                }
                            }
                        }
                        break;

                    default:
                        base.WndProc(ref m);
                        break;
                }
            }

            /// <summary>
            /// The hit-test uses the host's button rectangle in host coordinates, so it gives the
            /// same answer whichever control raised the mouse event.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                ParentControl.IsMouseOverButton = ParentControl.GetIsMouseOverButton();
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                ParentControl.IsMouseOverButton = false;
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                ParentControl.IsMouseOverButton = ParentControl.GetIsMouseOverButton();
            }

            /// <summary>
            /// While Input has focus the null-state checkbox is switched to the Light theme,
            /// matching the window-colored background the host's GetBackground returns when
            /// focused; the previous theme is kept for OnLostFocus.
            /// </summary>
            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);

                if (Parent is StiDateTimePickerBase parent && parent.NullStateCheckBox != null)
                {
                    savedControlTheme = parent.NullStateCheckBox.ControlTheme;
                    parent.NullStateCheckBox.ControlTheme = StiControlTheme.Light;
                }
            }

            /// <summary>
            /// Restores the theme saved on focus; if focus was never gained, savedControlTheme is
            /// still null.
            /// </summary>
            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);

                if (Parent is StiDateTimePickerBase parent && parent.NullStateCheckBox != null)
                {
                    parent.NullStateCheckBox.ControlTheme = savedControlTheme;
                }
            }

            /// <summary>
            /// Makes the native control render its client area into a DC from CreateGraphics; the
            /// HDC is released before the Graphics is disposed.
            /// </summary>
            private void SendPrintClientMsg()
            {
                Graphics g = CreateGraphics();
                IntPtr hdc = g.GetHdc();
                SendMessage(Handle, Win32.WM_PRINTCLIENT, hdc, 0);
                g.ReleaseHdc(hdc);
                g.Dispose();
            }

            /// <summary>
            /// Without visual styles the width is taken to be the system scrollbar width; with
            /// visual styles the native control is asked for its real button rectangle.
            /// </summary>
            internal int GetButtonWidth()
            {
                if (!ParentControl.IsRenderWithVisualStyles)
                    return SystemInformation.VerticalScrollBarWidth;

                StiDateTimePickerBase.InternalDateTimePicker.DATETIMEPICKERINFO info;
                info = new StiDateTimePickerBase.InternalDateTimePicker.DATETIMEPICKERINFO();
                // cbSize must hold the structure's marshalled size before the message is sent, so
                // the native side knows which layout it is filling.
                info.cbSize = Marshal.SizeOf(info);
                SendMessage(Handle, Win32.DTM_GETDATETIMEPICKERINFO, IntPtr.Zero, ref info);

                return info.rcButton.Right - info.rcButton.Left;
            }

            /// <summary>
            /// First covers the full native button strip with the input background (or Window in
            /// white style), then fills the narrower themed button rectangle with the hover or
            /// pressed color, and finally draws the arrow.
            /// </summary>
            private void PaintDropDownButton(Graphics g)
            {
                int width = this.GetButtonWidth();

                Rectangle r = new Rectangle(Width - width, 0, width, Height);
                Color buttonBorderBrush = ParentControl.Enabled ? StiUX.GetInputBackground(ControlTheme) : StiUX.GetInputBackgroundDisabled(ControlTheme);

                var backColor = ParentControl.IsWhiteStyle ? SystemColors.Window : buttonBorderBrush;
                StiDrawing.FillRectangle(g, backColor, r);

                // Hover and pressed are only shown while the button is visible; in white style,
                // the plain input background is replaced by Window so the button blends into the
                // field.
                var n = ParentControl.GetButtonBackground(ParentControl.IsMouseOverButton && ShowDropDownButton, DroppedDown && ShowDropDownButton);
                if (ParentControl.IsWhiteStyle && n == buttonBorderBrush)
                    n = SystemColors.Window;

                var downRect = GetDownButtonRect();
                StiDrawing.FillRectangle(g, n, downRect);

                if (ShowDropDownButton)
                {
                    // The host computes the arrow rectangle in its own coordinates; subtracting
                    // Input's Left and Top moves it into Input's coordinates.
                    var arrowRect = ParentControl.GetDownButtonRect();
                    arrowRect.X -= Left;
                    arrowRect.Y -= Top;

                    DrawDownArrow(g, arrowRect);
                }
            }

            /// <summary>
            /// A read-only host gets the read-only glyph color; the disabled color is handed over
            /// separately and chosen from IsEnabled inside the helper.
            /// </summary>
            private void DrawDownArrow(Graphics g, Rectangle rect)
            {
                var fore = this.ParentControl.IsReadOnly ? StiUX.GetInputGlyphReadOnly(ControlTheme) : StiUX.GetInputGlyph(ControlTheme);
                var foreDisabled = StiUX.GetInputGlyphDisabled(ControlTheme);

                StiButtonHelper.DrawDownArrow(g, rect, ParentControl.IsEnabled, fore, foreDisabled, null);
            }

            /// <summary>
            /// The themed button width is reduced by the gap between Input's right edge and the
            /// host's right edge, plus one pixel. For example, with a default width of 20, host
            /// width 100 and Input.Right 97: 20 - 3 + 1 = 18, giving a rectangle starting at Width
            /// - 18.
            /// </summary>
            internal Rectangle GetDownButtonRect()
            {
                var width = StiUX.DefaultDropDownButtonWidth - (ParentControl.Width - Right) + 1;

                var r = new Rectangle(Width - width, 0, width, Height);

                return r;
            }

            /// <summary>
            /// Draws the date text over a cleared background with the host's colors; this is
            /// skipped while focused so the native edit fields stay visible.
            /// </summary>
            private void PaintText(Graphics g)
            {
                if (Focused) return;

                int width = Width;

                g.Clear(ParentControl.GetBackground());

                TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                if (this.TextAlign == HorizontalAlignment.Left)
                    flags |= TextFormatFlags.Left;

                else if (this.TextAlign == HorizontalAlignment.Center)
                    flags |= TextFormatFlags.HorizontalCenter;

                else if (this.TextAlign == HorizontalAlignment.Right)
                {
                    flags |= TextFormatFlags.Right;
                    // With right alignment the text box is narrowed by two scrollbar widths, so
                    // the text does not run under the drop-down button.
                    width -= SystemInformation.VerticalScrollBarWidth * 2;
                }

                // The text rectangle starts at a negative x by this indent: one scaled unit
                // normally, and 3 pixels at a scale factor of 2.
                var indent = StiScaleUI.I1;
                if (StiScaleUI.Factor == 2)
                    indent = 3;

                TextRenderer.DrawText(g, Text, Font, new Rectangle(-indent, 0, width - 1, Height - 1), ParentControl.GetForeground(), flags);
            }

            /// <summary>
            /// Draws a Window-colored rectangle around the text part only, ending just left of the
            /// themed button rectangle, which covers the native edge there.
            /// </summary>
            private void PaintBorder(Graphics g)
            {
                var foreColor = SystemColors.Window;
                var rectButton = GetDownButtonRect();
                var rectText = new Rectangle(0, 0, Width - 1 - rectButton.Width, Height - 1);

                Stimulsoft.Base.Drawing.StiDrawing.DrawRectangle(g, foreColor, rectText);
            }
            #endregion

            #region Properties
            /// <summary>
            /// Used only by PaintText; changing it invalidates the control so the overlay is
            /// redrawn with the new alignment.
            /// </summary>
            private HorizontalAlignment textAlign = HorizontalAlignment.Left;
            [Category("Stimulsoft")]
            [DefaultValue(HorizontalAlignment.Left)]
            public HorizontalAlignment TextAlign
            {
                get
                {
                    return this.textAlign;
                }
                set
                {
                    if (value != this.textAlign)
                    {
                        this.textAlign = value;
                        this.Invalidate();
                    }
                }
            }

            
            /// <summary>
            /// Null when the parent does not implement IStiControlTheme; the StiUX color lookups
            /// then receive a null theme.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiControlTheme? ControlTheme => (Parent as IStiControlTheme)?.ControlTheme;

            
            /// <summary>
            /// Set through the host's ShowDropDownButton; when false, no hover or pressed state is
            /// shown and no arrow is drawn.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal bool ShowDropDownButton { get; set; } = true;
                    
            /// <summary>
            /// The setter repaints the host only on a real change, because the host's
            /// PaintDownButton reads this flag to draw the pressed state.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal bool DroppedDown
            {
                get => droppedDown;
                set
                {
                    if (droppedDown != value)
                    {
                        droppedDown = value;
                        ParentControl?.Invalidate();
                    }
                }
            }
            #endregion

            /// <summary>
            /// Outside design mode, each read of Site copies the host's Name and Tag onto the inner
            /// picker.
            /// </summary>
            public override ISite Site
            {
                get
                {
                    if (DesignMode || ParentControl == null)
                        return base.Site;

                    Name = ParentControl.Name;
                    Tag = ParentControl.Tag;

                    return base.Site;
                }
            }

            /// <summary>
            /// Null when Input is not hosted by a StiDateTimePickerBase.
            /// </summary>
            public StiDateTimePickerBase ParentControl => Parent as StiDateTimePickerBase;

            #region Fields
            private bool droppedDown;
            /// <summary>
            /// Theme of the null-state checkbox from before Input got focus; stays null until the
            /// first focus.
            /// </summary>
            StiControlTheme? savedControlTheme;
            #endregion

            #region Fields
            /// <summary>
            /// Counts the forced repaints done in WM_SETCURSOR.
            /// </summary>
            private int invalidateSince;
            #endregion

            #region Constructor
            /// <summary>
            /// Double buffering reduces flicker from the repeated invalidations done on hover and
            /// while the calendar is open.
            /// </summary>
            public InternalDateTimePicker()
            {
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            }
            #endregion
        }
        #endregion

        #region Fields
        private bool isMouseOverButton = false;
        #endregion

        #region Properties
        /// <summary>
        /// Stored on Input, which reads it while painting; the host is invalidated because its own
        /// PaintDownButton also depends on it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public bool ShowDropDownButton
        {
            get 
            {
                return Input.ShowDropDownButton;
            }
            set
            {
                if (Input.ShowDropDownButton != value)
                {
                    Input.ShowDropDownButton = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Properties
        internal bool IsRenderWithVisualStyles => Application.RenderWithVisualStyles;

        /// <summary>
        /// White style applies while the host or Input has focus, or whenever visual styles are
        /// off, and makes the backgrounds use SystemColors.Window.
        /// </summary>
        internal bool IsWhiteStyle => Focused || !IsRenderWithVisualStyles;

        /// <summary>
        /// A change invalidates the button rectangle of both controls, because the button is drawn
        /// partly by the host and partly by Input.
        /// </summary>
        private bool IsMouseOverButton
        {
            get
            {
                return isMouseOverButton;
            }
            set
            {
                if (isMouseOverButton != value)
                {
                    isMouseOverButton = value;
                    Invalidate(GetDownButtonRect());
                    Input.Invalidate(Input.GetDownButtonRect());
                }
            }
        }
        #endregion

        /// <summary>
        /// Text lives in Input; reading returns null and writing is ignored while Input is null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return Input?.Text;
            }
            set
            {
                if (Input != null)
                {
                    Input.Text = value;
                }
            }
        }

        protected InternalDateTimePicker Input { get; set; }

        /// <summary>
        /// True when either the host or the inner picker has focus, so the white style and focus
        /// border follow focus inside Input.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused
        {
            get
            {
                return base.Focused || Input.Focused;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private extern static IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #region Methods
        #region Events
        /// <summary>
        /// Colors and the enabled state are pushed down to Input so the native control matches the
        /// host.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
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
            this.Input.Enabled = this.Enabled;
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus is passed to Input, whose GotFocus handler raises the host's GotFocus; the host
            // raises it itself only when Input cannot take the focus.
            this.Input.Focus();
            if (!this.Input.Focused)
                base.OnGotFocus(e);
        }

        /// <summary>
        /// Input is repositioned before base raises SizeChanged, so handlers already see the new
        /// layout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            this.SetInputLocation();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Painting order: flat surface color over the whole client area, then the rounded input
        /// background, then the button fill, then the border last so it stays on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            Graphics g = p.Graphics;

            Base.Drawing.StiDrawing.FillRectangle(g, this.SurfaceColor ?? StiUX.GetBackground(ControlTheme), this.ClientRectangle);
            StiButtonHelper.DrawButtonBackground(g, this.ClientRectangle, GetBackground(), StiUX.DefaultInputBoxCornerRadius);

            if (ShowDropDownButton)
                PaintDownButton(g);

            PaintBorder(g);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            IsMouseOverButton = GetIsMouseOverButton();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsMouseOverButton = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            IsMouseOverButton = GetIsMouseOverButton();
        }

        /// <summary>
        /// In the null state the date picker is hidden, leaving only the host's own painting and
        /// the null-state checkbox visible.
        /// </summary>
        protected override void OnNullStateChanged(EventArgs e)
        {
            base.OnNullStateChanged(e);
            Input.Visible = !IsNullState;
        }
        #endregion

        /// <summary>
        /// The setter discards the value, so the base background image never changes through this
        /// property.
        /// </summary>
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
            }
        }

        /// <summary>
        /// In white style, a disabled control gets the disabled input background and an enabled one
        /// gets SystemColors.Window; outside white style, the base background is used.
        /// </summary>
        public override Color GetBackground()
        {
            if (!IsWhiteStyle) return base.GetBackground();
            if (!this.IsEnabled)
                return Base.Drawing.StiUX.GetInputBackgroundDisabled(ControlTheme);

            return SystemColors.Window;

        }

        #region Methods
        /// <summary>
        /// The screen cursor position is mapped into host coordinates and tested against the host's
        /// button rectangle.
        /// </summary>
        private bool GetIsMouseOverButton()
        {
            return GetDownButtonRect().Contains(PointToClient(Cursor.Position));
        }

        /// <summary>
        /// After base disposal, the handlers added in the constructor are removed and Input is
        /// disposed; any exception during this step is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    if (Input != null)
                    {
                        this.Input.MouseEnter -= Input_MouseEnter;
                        this.Input.MouseLeave -= Input_MouseLeave;
                        this.Input.MouseHover -= Input_MouseHover;
                        this.Input.MouseHover -= Input_MouseHover;
                        this.Input.GotFocus -= Input_GotFocus;
                        this.Input.LostFocus -= Input_LostFocus;                        
                        this.Input.SizeChanged -= Input_SizeChanged;
                        this.Input.KeyDown -= Input_KeyDown;
                        this.Input.KeyPress -= Input_KeyPress;
                        this.Input.KeyUp -= Input_KeyUp;
                        this.Input.Click -= Input_Click;
                        this.Input.DoubleClick -= Input_DoubleClick;

                        this.Input.Dispose();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the button area with the hover or pressed color, or with Window in white style,
        /// and only when AllowMouseOverBackground is false.
        /// </summary>
        private void PaintDownButton(Graphics g)
        {
            Rectangle r = GetDownButtonRect();

            var buttonBorderBrush = GetButtonBackground(IsMouseOverButton, Input.DroppedDown);
            if (IsWhiteStyle && buttonBorderBrush == StiUX.GetInputBackground(ControlTheme))
                buttonBorderBrush = SystemColors.Window;

            if (!AllowMouseOverBackground)
                Base.Drawing.StiDrawing.FillRectangle(g, buttonBorderBrush, r);
        }

        /// <summary>
        /// Fixed-width button inset by one pixel at the top, bottom and right for the border. For
        /// example, with Width 100 and a button width of 20, the x range is 79 to 98.
        /// </summary>
        private Rectangle GetDownButtonRect()
        {
            return new Rectangle(Width - StiUX.DefaultDropDownButtonWidth - 1, 1, StiUX.DefaultDropDownButtonWidth, Height - 2);
        }

        /// <summary>
        /// The null-state checkbox is placed before the content rectangle is read; any layout
        /// failure is swallowed.
        /// </summary>
        protected override void SetInputLocation()
        {
            try
            {
                SetNullStateCheckBoxLocation();

                var rect = GetContentRect();

                Input.Left = rect.Left;
                Input.Width = rect.Width;
                // Input is centered vertically in the content rectangle, rounding down: Y 2,
                // height 20 and Input height 16 give Top 4.
                Input.Top = rect.Y + (rect.Height - Input.Height) / 2;
            }
            catch { }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Focusing the host passes focus on to Input through OnGotFocus.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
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

        #region Handlers
        private void InvokeMouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void InvokeMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void Input_MouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        /// <summary>
        /// Input's events are re-raised as the host's own, so code subscribed to the host receives
        /// them.
        /// </summary>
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

        /// <summary>
        /// base.OnGotFocus raises the host's GotFocus without going through the override, which
        /// would move focus to Input again.
        /// </summary>
        private void Input_GotFocus(object sender, EventArgs e)
        {
            base.OnGotFocus(e);

            // Input takes on the host's Name and Tag each time it gets focus, as the Site getter
            // also does.
            Input.Name = Name;
            Input.Tag = Tag;

            Invalidate();
        }

        private void Input_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        private void Input_SizeChanged(object sender, EventArgs e)
        {
            SetInputLocation();
            Invalidate();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Entering Input counts as entering the host; both controls are repainted for the hover
        /// state.
        /// </summary>
        private void Input_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
            IsMouseOver = true;
            Invalidate();
            Input.Invalidate();
        }

        private void Input_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);

            // Leaving Input keeps IsMouseOver true when the cursor is still inside the host, for
            // example over its border or button area.
            IsMouseOver = ClientRectangle.Contains(PointToClient(Cursor.Position));
            Invalidate();
            Input.Invalidate();
        }

        private void Input_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Input is created first because the Width and Height setters below trigger OnSizeChanged,
        /// which positions Input.
        /// </summary>
        public StiDateTimePickerBase()
        {
            this.Input = new InternalDateTimePicker();
            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;

            #region Handlers
            this.Input.MouseEnter += this.Input_MouseEnter;
            this.Input.MouseLeave += this.Input_MouseLeave;
            this.Input.MouseHover += this.Input_MouseHover;
            this.Input.MouseHover += this.Input_MouseHover;
            this.Input.GotFocus += this.Input_GotFocus;
            this.Input.LostFocus += this.Input_LostFocus;            
            this.Input.SizeChanged += this.Input_SizeChanged;
            this.Input.KeyDown += this.Input_KeyDown;
            this.Input.KeyPress += this.Input_KeyPress;
            this.Input.KeyUp += this.Input_KeyUp;
            this.Input.Click += this.Input_Click;
            this.Input.DoubleClick += this.Input_DoubleClick;
            #endregion

            // Input becomes a child of the host here, which makes ParentControl non-null; the
            // location and theme colors are then applied.
            this.Controls.Add(this.Input);
            this.SetInputLocation();

            RefreshThemeColors();
        }
        #endregion
    }
}
