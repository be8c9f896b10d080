/*
 * Builds a combo box from a painted shell control that hosts a native WinForms ComboBox,
 * InternalComboBoxSystem, as its child Input. The shell paints its background, drop-down button
 * area and border, lays Input out inside its content rectangle, and re-raises Input's key, click,
 * hover and focus events as its own. The inner combo overrides WndProc so that, after native
 * painting, it draws its own button, text and border, reading style flags, hover state and colors
 * back from the parent shell. Hover-over-button state lives in the shell, and both controls
 * repaint their button rectangles when it changes.
 */
using System;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using KeyEventHandler = System.Windows.Forms.KeyEventHandler;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using KeyPressEventHandler = System.Windows.Forms.KeyPressEventHandler;
using KeyPressEventArgs = System.Windows.Forms.KeyPressEventArgs;


namespace Stimulsoft.Controls 
{
    [ToolboxItem(false)]
    public class StiComboBoxSystemBase : StiControlBase, IStiSurfaceBackground
    {
        #region Methods
        /// <summary>
        /// Copies the current theme's input colors onto the hosted combo; the null check guards any
        /// call made before the constructor assigns Input.
        /// </summary>
        public override void RefreshThemeColors()
        {
            if (this.Input != null)
            {
                this.Input.ForeColor = Stimulsoft.Base.Drawing.StiUX.InputForeground;
                this.Input.BackColor = Stimulsoft.Base.Drawing.StiUX.InputBackground;
            }
        }
        /// <summary>
        /// Returns whether the application renders with visual styles
        /// </summary>
        internal bool IsRenderWithVisualStyles => Application.RenderWithVisualStyles;

        /// <summary>
        /// Fixed at false, so each white-style branch in GetBackground, PaintDownButton,
        /// PaintDropDownButton and DrawDownArrow falls through to the themed colors.
        /// </summary>
        internal bool IsWhiteStyle => false;
        #endregion      
      
        #region Properties.Not Browsable
        private bool isMouseOverButton;
        /// <summary>
        /// Hover flag for the drop-down button, shared by the shell and the inner combo, whose own
        /// mouse handlers also set it. A change repaints only the button rectangle in each control,
        /// each measured in that control's own coordinates.
        /// </summary>
        private bool IsMouseOverButton
        {
            get { return this.isMouseOverButton; }
            set
            {
                if (this.isMouseOverButton != value)
                {
                    this.isMouseOverButton = value;
                    this.Invalidate(this.GetDownButtonRect());
                    this.Input.Invalidate(this.Input.GetDownButtonRect());
                }
            }
        }

        /// <summary>
        /// The text is stored only in the hosted combo: the getter returns null when Input is
        /// missing, and a value set before Input exists is dropped.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return this.Input?.Text;
            }
            set
            {
                if (this.Input != null)
                    this.Input.Text = value;
            }
        }

        protected InternalComboBoxSystem Input { get; set; }
        #endregion

        #region Properties.Not Browsable.Override
        /// <summary>
        /// Reports focus when either the shell or the inner combo holds it, because OnGotFocus
        /// normally passes focus on to Input.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused => base.Focused || this.Input.Focused;

        #endregion

        #region Events.Override
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // Keeps the native combo's back color in step with the shell, replacing the theme
            // color from RefreshThemeColors until that method runs again.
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
            // Input is hidden while the control is disabled, so only the shell's own painting
            // shows; Invalidate redraws it in the new state.
            this.Input.Visible = Enabled;
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus is passed straight on to the inner combo, so keyboard input always goes to the
            // native control; Input_GotFocus then raises GotFocus for the shell.
            this.Input.Focus();

            // Raised here only when passing focus on failed, for example while Input is hidden or
            // disabled; otherwise Input_GotFocus has already raised it.
            if (!this.Input.Focused)
                base.OnGotFocus(e);            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Input is repositioned before the base handler runs, so SizeChanged subscribers
            // already see the new layout.
            this.SetInputLocation();
            
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            // Painting order matters: surface fill, then the rounded input background, then the
            // button area, then the border on top. A null SurfaceColor falls back to the theme
            // background.
            StiDrawing.FillRectangle(g, this.SurfaceColor ?? Stimulsoft.Base.Drawing.StiUX.Background, this.ClientRectangle);
            StiButtonHelper.DrawButtonBackground(g, this.ClientRectangle, this.GetBackground(), StiUX.DefaultInputBoxCornerRadius);
            this.PaintDownButton(g);
            this.PaintBorder(g);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover is recomputed from the live cursor position rather than from e, so enter and
            // move share one test.
            this.IsMouseOverButton = this.GetIsMouseOverButton();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.IsMouseOverButton = false;
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            this.IsMouseOverButton = this.GetIsMouseOverButton();
        }
        public override Color GetBackground()
        {
            if (!this.IsWhiteStyle)
                return base.GetBackground();

            if (!this.IsEnabled)
                return Stimulsoft.Base.Drawing.StiUX.InputBackgroundDisabled;

            return SystemColors.Window;
        }
        private bool GetIsMouseOverButton()
        {
            // Converts the screen cursor position into shell client coordinates and tests it
            // against the shell's button rectangle.
            return this.GetDownButtonRect().Contains(this.PointToClient(Cursor.Position));
        }
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then Input's handlers are detached and Input itself
            // disposed; any exception during this cleanup is swallowed, so Dispose does not throw
            // from here.
            base.Dispose(disposing); 
            
            if (disposing)
            {
                try
                {
                    if (this.Input != null)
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

        private void PaintDownButton(Graphics g)
        {
            Rectangle rect = this.GetDownButtonRect();
            // The button color depends on the hover flag. When AllowMouseOverBackground is set,
            // nothing is filled here and the button area keeps the background painted before it.
            Color color = this.GetButtonBackground(this.IsMouseOverButton, false);

            if (this.IsWhiteStyle && color == Stimulsoft.Base.Drawing.StiUX.InputBackground)
                color = SystemColors.Window;

            if (!this.AllowMouseOverBackground)
                StiDrawing.FillRectangle(g, color, rect);
        }

        private Rectangle GetDownButtonRect()
        {
            // Button strip at the right edge, inset 1 pixel at the top, right and bottom to leave
            // room for the border. Example: with Width 100 and a button width of 20 this gives X
            // 79, Y 1, width 20 and height Height - 2.
            return new Rectangle(this.Width - StiUX.DefaultDropDownButtonWidth - 1, 1, StiUX.DefaultDropDownButtonWidth, this.Height - 2);
        }

        /// <summary>
        /// Stretches Input across the content rectangle and centers it vertically, leaving its
        /// height to the native combo. Example: a content rectangle with Y 2 and Height 20 and an
        /// Input Height of 17 gives Top = 2 + 3 / 2 = 3 by integer division. Any exception is
        /// swallowed.
        /// </summary>
        protected override void SetInputLocation()
        {
            try
            {
                base.SetNullStateCheckBoxLocation();

                Rectangle rect = this.GetContentRect();
                this.Input.Left = rect.Left;
                this.Input.Width = rect.Width;
                this.Input.Top = rect.Y + (rect.Height - this.Input.Height) / 2;
            }
            catch { }

            return;
        }
        #endregion

        #region EventHandler
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A click on the shell outside Input still moves focus to the inner combo through
            // OnGotFocus.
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
        private void InvokeMouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }
        private void InvokeMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }
        private void Input_MouseHover(object sender, EventArgs e)
        {
            this.OnMouseHover(e);
        }
        /// <summary>
        /// Key, click and hover events from the inner combo are re-raised on the shell with the
        /// same args object, so setting e.Handled in a shell subscriber also affects how the native
        /// combo handles the key.
        /// </summary>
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
        private void Input_GotFocus(object sender, EventArgs e)
        {
            // Calls base.OnGotFocus directly because this class's override would try to focus
            // Input again. Copies the shell's Name and Tag onto Input and repaints for the focus
            // state.
            base.OnGotFocus(e);
            this.Input.Name = this.Name;
            this.Input.Tag = this.Tag;
            this.Invalidate();
        }
        private void Input_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
        private void Input_SizeChanged(object sender, EventArgs e)
        {
            // A change in the native combo's height, for example after a font change, needs Input
            // centered again.
            this.SetInputLocation();
            this.Invalidate();
        }
        private void Input_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
            // Entering Input counts as hovering the shell, since Input covers most of the shell's
            // area.
            this.IsMouseOver = true;
            this.Invalidate();
            this.Input.Invalidate();
        }
        private void Input_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
            // Leaving Input may land on the shell's own border or button area, so hover stays true
            // while the cursor is still inside the shell's client rectangle.
            this.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
            this.Invalidate();
            this.Input.Invalidate();
        }
        private void Input_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }
        #endregion

        #region Properties.Hide
        /// <summary>
        /// The setter ignores assigned images; the getter reports whatever base holds.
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
        #endregion

        #region Constructors
        public StiComboBoxSystemBase()
        {
            // Input is created first because the Width and Height assignments below raise
            // OnSizeChanged, which calls SetInputLocation and reads Input.
            this.Input = new InternalComboBoxSystem();

            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;

            #region Init InternalComboBoxSystem
            this.Input.MouseEnter += new EventHandler(Input_MouseEnter);
            this.Input.MouseLeave += new EventHandler(Input_MouseLeave);
            this.Input.MouseHover += new EventHandler(Input_MouseHover);
            this.Input.MouseHover += new EventHandler(Input_MouseHover);
            this.Input.GotFocus += new EventHandler(Input_GotFocus);
            this.Input.LostFocus += new EventHandler(Input_LostFocus);
            this.Input.SizeChanged += new EventHandler(Input_SizeChanged);
            this.Input.KeyDown += new KeyEventHandler(Input_KeyDown);
            this.Input.KeyPress += new KeyPressEventHandler(Input_KeyPress);
            this.Input.KeyUp += new KeyEventHandler(Input_KeyUp);
            this.Input.Click += new EventHandler(Input_Click);
            this.Input.DoubleClick += new EventHandler(Input_DoubleClick);
            // Input is added as a child before SetInputLocation, so its Left and Top are relative
            // to the shell.
            this.Controls.Add(this.Input);
            this.SetInputLocation();       
            #endregion           


            this.RefreshThemeColors();
        }
        #endregion

        #region InternalComboBoxSystem
        /// <summary>
        /// Native ComboBox subclass whose WndProc paints the button, text and border in theme
        /// colors over the native rendering. It expects to be parented by StiComboBoxSystemBase:
        /// ParentControl supplies style flags, hover state and colors, and is null under any other
        /// parent.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalComboBoxSystem : ComboBox
        {
            #region Fields
            private bool isDroppedDown = false;
            /// <summary>
            /// Counts repaints triggered by WM_SETCURSOR in the path without visual styles; it
            /// stops at 3 and is never reset.
            /// </summary>
            private int invalidateSince;
            #endregion

            #region Properties
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal bool IsDroppedDown
            {
                get
                {
                    return this.isDroppedDown;
                }
                set
                {
                    // Set from OnDropDown and OnDropDownClosed; a real change repaints the shell.
                    if (this.isDroppedDown != value)
                    {
                        this.isDroppedDown = value;
                        this.ParentControl?.Invalidate();
                    }
                }
            }

            public override System.ComponentModel.ISite Site
            {
                get
                {
                    // Outside design mode, reading Site copies the shell's Name and Tag onto the
                    // inner combo as a side effect.
                    if (this.DesignMode || this.ParentControl == null)
                        return base.Site;

                    this.Name = this.ParentControl.Name;
                    this.Tag = this.ParentControl.Tag;
                    return base.Site;
                }
            }

            /// <summary>
            /// Null until Input is added to a StiComboBoxSystemBase; the painting and mouse members
            /// below need it set.
            /// </summary>
            public StiComboBoxSystemBase ParentControl => Parent as StiComboBoxSystemBase;
            #endregion

            [DllImport("user32", EntryPoint = "GetWindowDC")]
            private static extern IntPtr GetWindowDC(IntPtr hWnd);

            [DllImport("user32", EntryPoint = "ReleaseDC")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            protected override void OnDropDown(EventArgs eventargs)
            {
                this.IsDroppedDown = true;
                base.OnDropDown(eventargs);
            }
            protected override void OnDropDownClosed(EventArgs eventargs)
            {
                this.IsDroppedDown = false;
                base.OnDropDownClosed(eventargs);
            }

            /// <summary>
            /// Native handling runs first in the paint case, so the custom drawing below ends up on
            /// top of it.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case
                    //WM_PAINT
                    0x000F
                    ://WM_PAINT:
                        base.WndProc(ref m);

                        // With visual styles: the text is redrawn over a cleared background
                        // (skipped while focused), the button is repainted, and the border is
                        // drawn only while focused. Without visual styles, only the button and
                        // border are drawn, through a window DC that also covers non-client
                        // pixels.
                        if (this.ParentControl.IsRenderWithVisualStyles)
                        {
                            using (Graphics g = Graphics.FromHwnd(this.Handle))
                            {
                                this.PaintText(g);
                                this.PaintDropDownButton(g);

                                if (this.Focused)
                                    this.PaintBorder(g);
                            }
                        }
                        else
                        {
                            try
                            {
                                IntPtr hdc = GetWindowDC(m.HWnd);
                                Graphics g = Graphics.FromHdc(hdc);

                                this.PaintDropDownButton(g);
                                this.PaintBorder(g);

                                ReleaseDC(m.HWnd, hdc);
                                g.Dispose();
                            }
                            catch { }
                        }
                        break;

                    // With visual styles the native frame is kept. Otherwise native non-client
                    // painting is replaced: the window DC is sent with message 0x14, a
                    // print-client message follows, then a message with the same value as the
                    // WM_PAINT case, then the border is drawn. Result 1 marks the message handled
                    // without calling base.
                    case
                    //WM_NCPAINT:
                    0x0085:
                        if (this.ParentControl.IsRenderWithVisualStyles)
                        {
                            base.WndProc(ref m);
                            return;
                        }

                        try
                        {
                            IntPtr hdc = GetWindowDC(m.HWnd);
                            Graphics g = Graphics.FromHdc(hdc);

                            InternalComboBoxSystem.SendMessage(this.Handle, 0x14, hdc, 0);
                            this.SendPrintClientMsg();
                            InternalComboBoxSystem.SendMessage(this.Handle, 0x0F, IntPtr.Zero, 0);
                            this.PaintBorder(g);
                            m.Result = (IntPtr)1;

                            ReleaseDC(m.HWnd, hdc);
                            g.Dispose();
                        }
                        catch { }
                        break;

                    // Without visual styles, the first three cursor messages each trigger a
                    // repaint; later ones do not, because invalidateSince is never reset.
                    case
                    0x0020: //Windows.Win32.PInvoke.WM_SETCURSOR:
                        base.WndProc(ref m);

                        if (!this.ParentControl.IsRenderWithVisualStyles && this.invalidateSince < 3)
                        {
                            this.Invalidate();
                            this.invalidateSince++;
                        }
                        break;

                    default:
                        base.WndProc(ref m);
                        break;
                }
            }
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // The inner combo's mouse events update the shell's hover flag.
                // GetIsMouseOverButton works in shell coordinates from the cursor position, so the
                // same test serves both controls.
                this.ParentControl.IsMouseOverButton = this.ParentControl.GetIsMouseOverButton();
            }
            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);

                this.ParentControl.IsMouseOverButton = false;
            }
            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);

                this.ParentControl.IsMouseOverButton = this.ParentControl.GetIsMouseOverButton();
            }

            #region Button
            [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, object lParam);

            /// <summary>
            /// Sends message 0x0318 with an HDC taken from CreateGraphics. The HDC is released
            /// before the Graphics is disposed, because GDI+ locks a Graphics while GetHdc is
            /// outstanding.
            /// </summary>
            private void SendPrintClientMsg()
            {
                Graphics gr = this.CreateGraphics();
                IntPtr hdc = gr.GetHdc();

                InternalComboBoxSystem.SendMessage(this.Handle, 0x0318, hdc, 0);

                gr.ReleaseHdc(hdc);
                gr.Dispose();
            }

            /// <summary>
            /// Sequential layout makes the struct marshal field by field for SendMessage; cbSize
            /// must hold its marshaled size before sending.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private struct DATETIMEPICKERINFO
            {
                public int cbSize;
                public RECT rcCheck;
                public int stateCheck;

                public RECT rcButton;
                public int stateButton;

                public IntPtr hwndEdit;
                public IntPtr hwndUD;
                public IntPtr hwndDropDown;
            }

            private struct RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
            }


            [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            private static extern IntPtr SendMessage(IntPtr hWnd, int
                msg, IntPtr wParam, ref DATETIMEPICKERINFO info);

            /// <summary>
            /// Without visual styles, the button width is taken as the system vertical scroll bar
            /// width. Otherwise message 0x100E fills the info struct, and the width is
            /// rcButton.Right minus rcButton.Left.
            /// </summary>
            internal int GetButtonWidth()
            {
                if (!this.ParentControl.IsRenderWithVisualStyles)
                    return SystemInformation.VerticalScrollBarWidth;

                DATETIMEPICKERINFO info = new DATETIMEPICKERINFO();
                info.cbSize = Marshal.SizeOf(info);
                InternalComboBoxSystem.SendMessage(this.Handle, 0x100E, IntPtr.Zero, ref info);

                return info.rcButton.Right - info.rcButton.Left; 
            }

            private void PaintDropDownButton(Graphics g)
            {
                // Paints in three layers. First, the native button area, with its width from
                // GetButtonWidth, is covered with the input background. Then the inner button
                // rectangle is filled with the hover-dependent color. Last, the arrow is drawn.
                int downButtonWidth = this.GetButtonWidth();
                Rectangle downButtonRect = new Rectangle(this.Width - downButtonWidth, 0, downButtonWidth, this.Height);
                var downButtonBackgroundColor = this.ParentControl.IsWhiteStyle ? SystemColors.Window : StiUX.InputBackground;
                StiDrawing.FillRectangle(g, downButtonBackgroundColor, downButtonRect);

                #region Draw inner button
                Color color = this.ParentControl.GetButtonBackground(this.ParentControl.IsMouseOverButton, false);

                if (this.ParentControl.IsWhiteStyle && color == Stimulsoft.Base.Drawing.StiUX.InputBackground)
                    color = SystemColors.Window;

                Rectangle rect = this.GetDownButtonRect();
                    
                StiDrawing.FillRectangle(g, color, rect);
                #endregion

                // The shell's button rectangle is shifted by Input's Left and Top so the arrow
                // lands where the shell draws its button. Example: X 79, Y 1 with Input at Left 2,
                // Top 3 gives X 77, Y -2.
                Rectangle rect1 = this.ParentControl.GetDownButtonRect();
                rect1.X -= this.Left;
                rect1.Y -= this.Top;
                this.DrawDownArrow(g, rect1);
            }
            private void DrawDownArrow(Graphics g, Rectangle rect)
            {
                // The glyph color depends on the read-only state; the dark-theme override applies
                // only when IsWhiteStyle is true.
                Color color = this.ParentControl.IsReadOnly ? StiUX.InputGlyphReadOnly : StiUX.InputGlyph;
                Color glyphDisabled = StiUX.InputGlyphDisabled;

                if (StiUX.IsDark && this.ParentControl.IsWhiteStyle)
                    color = this.ParentControl.IsMouseOverButton ? Color.White : SystemColors.WindowText;

                StiButtonHelper.DrawDownArrow(g, rect, this.ParentControl.IsEnabled, color, glyphDisabled, null);
            }
            #endregion

            internal Rectangle GetDownButtonRect()
            {
                // The width covers the part of the shell's button that overlaps Input: the button
                // width minus the gap between Input's right edge and the shell's right edge, plus
                // 1. Example: a button width of 20, shell Width 100 and Input Right 97 give 20 - 3
                // + 1 = 18, so X = Width - 18.
                int width = Stimulsoft.Base.Drawing.StiUX.DefaultDropDownButtonWidth - (ParentControl.Width - this.Right) + 1;
                return  new Rectangle(this.Width - width, 0, width, this.Height);
            }
            private void PaintText(Graphics g)
            {
                // While focused, the native edit text is left alone. Otherwise the area is cleared
                // with the shell's background and the text is redrawn vertically centered and
                // shifted left by x pixels; x is 3 when the scale factor is exactly 2.
                if (this.Focused)
                    return;

                g.Clear(ParentControl.GetBackground());

                TextFormatFlags format = TextFormatFlags.VerticalCenter;
                int x = StiScaleUI.I1;
                if (StiScaleUI.Factor == 2)
                    x = 3;
                TextRenderer.DrawText(g, this.Text, this.Font, new Rectangle(-x, 0, this.Width - 1, this.Height - 1), this.ParentControl.GetForeground(), format);
            }
            private void PaintBorder(Graphics g)
            {
                Rectangle rectElementBorder = this.GetDownButtonRect();
                // Draws a 1-pixel frame in the input background color around everything except the
                // button area. Example: Width 100 and a button width of 18 give a rectangle from
                // 0,0 with width 81 and height Height - 1.
                Rectangle rectBorder = new Rectangle(0, 0, this.Width - 1 - rectElementBorder.Width, this.Height - 1);
                Stimulsoft.Base.Drawing.StiDrawing.DrawRectangle(g, StiUX.InputBackground, rectBorder);
            }

            #region Constructors
            public InternalComboBoxSystem()
            {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.FlatStyle = FlatStyle.Flat;
            }
            #endregion
        }
        #endregion
    }

    #region StiComboBoxItem
    /// <summary>
    /// Item holder for combo lists: ToString returns Text, which a ComboBox shows for items when no
    /// DisplayMember is set, and Tag carries any attached object.
    /// </summary>
    public class StiComboBoxItem
    {
        public string Text { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
    #endregion
}
