/*
 * Builds a themed date picker from a wrapper control that hosts a nested native DateTimePicker
 * subclass. The wrapper paints the background and the drop-down button area, centres the inner
 * picker in its content rectangle, and copies colours, enabled state, text and focus onto it. The
 * inner picker's mouse, key, click and focus events are routed to the wrapper's own handlers, so
 * callers deal with one control. The inner picker takes over window painting to draw its text,
 * button and border in theme colours. It reads the wrapper's hover, focus and drop-down state
 * through Parent, so it only works while the wrapper is its parent.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Drawing.Drawing2D;
using System.Resources;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Controls
{
	#region InternalDateTimePicker
	[ToolboxItem(false)]
    public class StiDateTimePickerBase : StiControlBase, IStiSurfaceBackground
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #region Methods.HasTheme
        /// <summary>
        /// Applies the theme's input colours to the inner picker, and does nothing while Input has
        /// not been created yet.
        /// </summary>
        public override void RefreshThemeColors()
        {
            if (Input != null)
            {
                Input.ForeColor = StiUX.GetInputForeground(ControlTheme);
                Input.BackColor = StiUX.GetInputBackground(ControlTheme);
            }
        }
        #endregion

		#region Fields
		/// <summary>
		/// True while the cursor is over the drop-down button strip. It is set both from the
		/// wrapper's mouse events and from the inner picker's.
		/// </summary>
		private bool isMouseOverButton;
        #endregion Fields

		#region Properties
		/// <summary>
		/// The flag is stored on the inner picker, which uses it when it paints its part of the
		/// button. The wrapper repaints only when the value actually changes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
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

        internal bool IsRenderWithVisualStyles
        {
            get
            {
                return Application.RenderWithVisualStyles;
            }
        }

        /// <summary>
        /// True when either control has focus, or when visual styles are off. In that case the
        /// background and button use the plain window colour instead of the themed input
        /// background.
        /// </summary>
        internal bool IsWhiteStyle
        {
            get
            {
                return this.Focused || !this.IsRenderWithVisualStyles;
            }
        }

        private bool IsMouseOverButton
        {
            get
            {
                return this.isMouseOverButton;
            }
            // The button is drawn partly by the wrapper and partly by the inner picker where the
            // two overlap. Both regions are invalidated so the hover colour changes everywhere at
            // once.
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
        /// Text is read from and written to the inner picker. It yields null, and ignores
        /// assignments, while Input is missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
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

        protected InternalDateTimePicker Input
        {
            get;
            set;
        }

        /// <summary>
        /// Also counts focus on the inner picker. That keeps IsWhiteStyle and the painted state
        /// correct while the user is typing in the picker.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused
        {
            get
            {
                return base.Focused || this.Input.Focused;
            }
        }
        #endregion

		#region Methods.Property
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged (e);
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
			this.Invalidate();
		}
		#endregion
		
		#region Methodss.Events
		/// <summary>
		/// Focus given to the wrapper is passed on at once to the inner picker, which does the
		/// actual editing.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			Input.Focus();
			base.OnGotFocus (e);
		}

        protected override void OnSizeChanged(EventArgs e)
		{
			// The inner picker is repositioned before the base raises SizeChanged, so handlers see
			// the new layout.
			this.SetInputLocation();
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Paint order matters: surface fill first, then the rounded input background, then the
		/// button strip, then the border on top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs p)
		{
			Graphics g = p.Graphics;

            StiDrawing.FillRectangle(g, this.SurfaceColor ?? StiUX.GetBackground(this.ControlTheme), this.ClientRectangle);
            StiButtonHelper.DrawButtonBackground(g, this.ClientRectangle, this.GetBackground(), StiUX.DefaultInputBoxCornerRadius);

            if (this.ShowDropDownButton)
				this.PaintDownButton(g);

			this.PaintBorder(g);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Recomputed on every move, because the cursor can cross the button edge without
			// leaving the control.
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

        protected override void OnNullStateChanged(EventArgs e)
        {
            base.OnNullStateChanged(e);
            // In the null state the inner picker is hidden, leaving only the wrapper's painted box
            // and the null-state check box.
            this.Input.Visible = !this.IsNullState;
        }

        /// <summary>
        /// Without the white style, the base background is used. With it, a disabled control gets
        /// the theme's disabled input colour and an enabled one gets the system window colour.
        /// </summary>
        public override Color GetBackground()
        {
            if (!this.IsWhiteStyle)
                return base.GetBackground();

            if (!this.IsEnabled)
                return StiUX.GetInputBackgroundDisabled(this.ControlTheme);
            else
                return SystemColors.Window;
        }

        private bool GetIsMouseOverButton()
		{
			// Converts the screen cursor position into wrapper coordinates and tests it against
			// the button strip.
			return this.GetDownButtonRect().Contains(this.PointToClient(Cursor.Position));
		}

        /// <summary>
        /// After base disposal, the handlers attached in the constructor are detached and the inner
        /// picker is disposed. Exceptions raised during this cleanup are swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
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
				catch
                {
                }
			}
		}
		#endregion
		
		#region customize
		private void PaintDownButton(Graphics g)
		{
			var rect = this.GetDownButtonRect();
			// The colour depends on hover and on whether the inner picker's calendar is open.
			var backColor = this.GetButtonBackground(this.IsMouseOverButton, this.Input.DroppedDown);

            // A button colour equal to the normal input background is swapped for the window
            // colour, so the button blends with a white-style box.
            if (this.IsWhiteStyle && backColor == StiUX.GetInputBackground(this.ControlTheme))
                backColor = SystemColors.Window;

            if (!this.AllowMouseOverBackground)
                StiDrawing.FillRectangle(g, backColor, rect);
        }

        /// <summary>
        /// A strip of DefaultDropDownButtonWidth against the right edge, inset 1 pixel top, right
        /// and bottom. For example, with a button width of 20, a 100×24 control gives (79, 1, 20,
        /// 22).
        /// </summary>
        private Rectangle GetDownButtonRect()
		{
			return new Rectangle(
                this.Width - StiUX.DefaultDropDownButtonWidth - 1, 
                1, 
                StiUX.DefaultDropDownButtonWidth, 
                this.Height - 2);
		}
		
		/// <summary>
		/// Places the null-state check box first, then fits the inner picker to the remaining
		/// content rectangle and centres it vertically. For example, a content rectangle at Y 1
		/// with height 22 and an input 20 high gives Top = 1 + (22 − 20) / 2 = 2. Any exception is
		/// swallowed, since this runs from size events.
		/// </summary>
		protected override void SetInputLocation()
		{
			try
			{
                this.SetNullStateCheckBoxLocation();

                var contentRect = GetContentRect();
                this.Input.Left = contentRect.Left;
                this.Input.Width = contentRect.Width;
                this.Input.Top = contentRect.Y + (contentRect.Height - this.Input.Height) / 2;
            }
			catch
			{
			}
		}
		#endregion

		#region Methods.Events
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// A click on the wrapper's border or padding moves focus, and OnGotFocus then hands it
			// to the inner picker.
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

        /// <summary>
        /// These handlers re-raise the inner picker's events as the wrapper's own, so code
        /// subscribed to the wrapper receives them.
        /// </summary>
        private void Input_MouseHover(object sender, EventArgs e)
		{
            this.OnMouseHover(e);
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

		/// <summary>
		/// Calls base.OnGotFocus rather than this.OnGotFocus, because the latter would call
		/// Input.Focus again. Name and Tag are copied onto the inner picker, and the whole box
		/// repaints so the focused colours appear.
		/// </summary>
		private void Input_GotFocus(object sender, EventArgs e)
		{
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

		/// <summary>
		/// The inner picker can resize itself, for example after a font change, so it is re-centred
		/// and the frame repainted.
		/// </summary>
		private void Input_SizeChanged(object sender, EventArgs e)
		{
			this.SetInputLocation();
			this.Invalidate();
		}

		private void Input_MouseEnter(object sender, EventArgs e)
		{
            this.OnMouseEnter(e);

            // Entering the inner picker still counts as being over the wrapper, so the hover look
            // covers the whole box.
            this.IsMouseOver = true;
			this.Invalidate();
			this.Input.Invalidate();
		}

		private void Input_MouseLeave(object sender, EventArgs e)
		{
            this.OnMouseLeave(e);

            // Leaving the inner picker may leave the cursor on the wrapper's border or button
            // area, so hover is recomputed from the cursor position instead of being cleared.
            this.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
			this.Invalidate();
			this.Input.Invalidate();
        }

		private void Input_MouseMove(object sender, MouseEventArgs e)
		{
            this.OnMouseMove(e);
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            // Assignments are discarded, so the wrapper never shows a background image over its
            // painted surface.
            set
            {
            }
        }
        #endregion

        #region Constructors
        public StiDateTimePickerBase()
        {
            // Input is created before Width and Height are set, because those trigger
            // OnSizeChanged, which positions Input.
            this.Input = new InternalDateTimePicker();

            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;

            this.Input.MouseEnter += Input_MouseEnter;
			this.Input.MouseLeave += Input_MouseLeave;
			this.Input.MouseHover += Input_MouseHover;
			this.Input.MouseHover += Input_MouseHover;
			this.Input.GotFocus += Input_GotFocus;
			this.Input.LostFocus += Input_LostFocus;
			this.Input.SizeChanged += Input_SizeChanged;
			this.Input.KeyDown += Input_KeyDown;
			this.Input.KeyPress += Input_KeyPress;
			this.Input.KeyUp += Input_KeyUp;
			this.Input.Click += Input_Click;
			this.Input.DoubleClick += Input_DoubleClick;
			
			// Input must be added as a child before the final layout pass. Its ParentControl and
			// ControlTheme are read through Parent.
			Controls.Add(this.Input);

			this.SetInputLocation();
            this.RefreshThemeColors();
        }
        #endregion

        [ToolboxItem(false)]
        public class InternalDateTimePicker : DateTimePicker
        {
            [DllImport("user32.dll", EntryPoint = "SendMessageA")]
            private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, object lParam);

            [DllImport("user32.dll", EntryPoint = "SendMessage")]
            private static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, ref DATETIMEPICKERINFO info);

            [DllImport("user32", EntryPoint = "GetWindowDC")]
            private static extern IntPtr GetWindowDC(IntPtr hWnd);

            [DllImport("user32", EntryPoint = "ReleaseDC")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            private HorizontalAlignment textAlign;

            /// <summary>
            /// Filled in by the native control when passed by reference. Only the drop-down button
            /// rectangle, rcButton, is read. cbSize must be set to the structure size before the
            /// call.
            /// </summary>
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

            private bool droppedDown;
            /// <summary>
            /// The null-state check box theme saved on focus, restored when focus is lost.
            /// </summary>
            private StiControlTheme? savedControlTheme = null;
            /// <summary>
            /// Counts the extra repaints made from cursor messages while the calendar is open,
            /// capped at three. The counter only ever increases here.
            /// </summary>
            private int invalidateSince;

            #region Methods.Events
            protected override void OnDropDown(EventArgs eventargs)
            {
                // DroppedDown is set before the base raises the event, so the wrapper's repaint
                // already sees the open state.
                this.DroppedDown = true;
                base.OnDropDown(eventargs);
            }

            protected override void OnCloseUp(EventArgs eventargs)
            {
                this.DroppedDown = false;
                base.OnCloseUp(eventargs);
            }

            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    // With visual styles, the base paints first and then text, button and focus
                    // border are drawn over the client area. Without them, a window DC covering
                    // the non-client area is used, and only the button and border are redrawn.
                    case 0x000F:
                        {
                            base.WndProc(ref m);
                            if (this.ParentControl.IsRenderWithVisualStyles)
                            {
                                using (var g = Graphics.FromHwnd(this.Handle))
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
                                    var hDC = StiDateTimePickerBase.InternalDateTimePicker.GetWindowDC(m.HWnd);
                                    var g = Graphics.FromHdc(hDC);
                                    this.PaintDropDownButton(g);
                                    this.PaintBorder(g);
                                    StiDateTimePickerBase.InternalDateTimePicker.ReleaseDC(m.HWnd, hDC);
                                    g.Dispose();
                                }
                                catch
                                {
                                }
                            }
                        }
                        break;

                    // Visual-styles mode keeps default handling. Otherwise it erases and repaints
                    // the client content through the window DC, draws the border, and sets Result
                    // to 1 so the message counts as handled.
                    case 0x0085:
                        {
                            if (this.ParentControl.IsRenderWithVisualStyles)
                            {
                                base.WndProc(ref m);
                                return;
                            }

                            try
                            {
                                var hDC = StiDateTimePickerBase.InternalDateTimePicker.GetWindowDC(m.HWnd);
                                var g = Graphics.FromHdc(hDC);
                                StiDateTimePickerBase.InternalDateTimePicker.SendMessage(Handle, 0x0014, hDC, 0);
                                this.SendPrintClientMsg();
                                StiDateTimePickerBase.InternalDateTimePicker.SendMessage(this.Handle, 0x000F, IntPtr.Zero, 0);
                                this.PaintBorder(g);
                                m.Result = (IntPtr)1;
                                StiDateTimePickerBase.InternalDateTimePicker.ReleaseDC(m.HWnd, hDC);
                                g.Dispose();
                            }
                            catch
                            {
                            }
                        }
                        break;

                    case 0x0020:
                        {
                            base.WndProc(ref m);
                            // Only without visual styles and only while the calendar is open,
                            // repaints a limited number of times.
                            if (!this.ParentControl.IsRenderWithVisualStyles && this.DroppedDown && this.invalidateSince < 3)
                            {
                                this.Invalidate();
                                this.invalidateSince++;
                            }
                        }
                        break;

                    default:
                        {
                            base.WndProc(ref m);
                        }
                        break;
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                // Hover is stored on the wrapper, so moving over the overlapping button area
                // updates both controls' paint.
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

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);

                var parent = this.Parent as StiDateTimePickerBase;
                if (parent?.NullStateCheckBox != null)
                {
                    // While focused, the check box is switched to the Windows10 theme. Its
                    // previous theme is kept for OnLostFocus.
                    this.savedControlTheme = parent.NullStateCheckBox.ControlTheme;
                    parent.NullStateCheckBox.ControlTheme = StiControlTheme.Windows10;
                }
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);

                var parent = this.Parent as StiDateTimePickerBase;
                if (parent?.NullStateCheckBox != null)
                {
                    // Restores whatever was saved on the last focus. If focus is lost without a
                    // prior gain, this assigns null.
                    parent.NullStateCheckBox.ControlTheme = this.savedControlTheme;
                }
            }
            #endregion

            #region Methods
            private void SendPrintClientMsg()
            {
                // Sends a print request carrying a client-area DC so the control renders its
                // content into it. The DC is released before the Graphics is disposed.
                var graphics = this.CreateGraphics();
                var hDC = graphics.GetHdc();
                StiDateTimePickerBase.InternalDateTimePicker.SendMessage(this.Handle, 0x0318, hDC, 0);
                graphics.ReleaseHdc(hDC);
                graphics.Dispose();
            }

            /// <summary>
            /// Without visual styles, the width of the native button is taken as the vertical
            /// scroll bar width. With them, the native control reports the button rectangle and its
            /// width is Right − Left.
            /// </summary>
            internal int GetButtonWidth()
            {
                if (!this.ParentControl.IsRenderWithVisualStyles)
                {
                    return SystemInformation.VerticalScrollBarWidth;
                }
                else
                {
                    var dateTimePickerInfo = new DATETIMEPICKERINFO
                    {
                        cbSize = Marshal.SizeOf(typeof(DATETIMEPICKERINFO))
                    };

                    StiDateTimePickerBase.InternalDateTimePicker.SendMessage(this.Handle, 0x100E, IntPtr.Zero, ref dateTimePickerInfo);
                    return dateTimePickerInfo.rcButton.Right - dateTimePickerInfo.rcButton.Left;
                }
            }

            private void PaintDropDownButton(Graphics g)
            {
                var width = this.GetButtonWidth();
                // First the whole native button area is covered with the input background, hiding
                // the native button.
                var rect = new Rectangle(this.Width - width, 0, width, this.Height);
                var backColor = this.ParentControl.Enabled ? StiUX.GetInputBackground(this.ControlTheme) : StiUX.GetInputBackgroundDisabled(this.ControlTheme);

                var backColorFill = this.ParentControl.IsWhiteStyle ? SystemColors.Window : backColor;
                StiDrawing.FillRectangle(g, backColorFill, rect);

                // Hover and pressed colours only apply while the button is shown, so a hidden
                // button keeps its resting colour.
                var fillColor = this.ParentControl.GetButtonBackground(this.ParentControl.IsMouseOverButton && this.ShowDropDownButton, this.DroppedDown && this.ShowDropDownButton);

                if (this.ParentControl.IsWhiteStyle && fillColor == backColor)
                    fillColor = SystemColors.Window;

                var r = this.GetDownButtonRect();
                StiDrawing.FillRectangle(g, fillColor, r);

                if (!this.ShowDropDownButton)
                    return;

                // The wrapper's button rectangle is in wrapper coordinates. Subtracting this
                // control's Left and Top moves it into local ones, so with X 79 and Left 3 the
                // arrow is drawn at X 76.
                var rectDownButton = this.ParentControl.GetDownButtonRect();
                rectDownButton.X -= this.Left;
                rectDownButton.Y -= this.Top;

                this.DrawDownArrow(g, rectDownButton);
            }

            private void DrawDownArrow(Graphics g, Rectangle rect)
            {
                // A read-only parent uses the read-only glyph colour. A disabled parent draws the
                // arrow in the disabled colour.
                var glyphColor = this.ParentControl.IsReadOnly ? StiUX.GetInputGlyphReadOnly(this.ControlTheme) : StiUX.GetInputGlyph(this.ControlTheme);
                var disabledColor = StiUX.GetInputGlyphDisabled(this.ControlTheme);

                StiButtonHelper.DrawDownArrow(g, rect, this.ParentControl.IsEnabled, glyphColor, disabledColor, null);
            }

            internal Rectangle GetDownButtonRect()
            {
                // Only the part of the wrapper's button strip that lies over this control. For
                // example, a button width of 20, parent width 100 and Right 98 give 20 − 2 + 1 =
                // 19 pixels at the right edge.
                var width = StiUX.DefaultDropDownButtonWidth - (this.ParentControl.Width - this.Right) + 1;
                return new Rectangle(this.Width - width, 0, width, this.Height);
            }

            private void PaintText(Graphics g)
            {
                // While focused, the native text is left alone so editing and field highlighting
                // stay visible.
                if (this.Focused)
                    return;

                var textWidth = this.Width;
                // Clearing with the wrapper's background hides the native text before it is
                // redrawn in the themed foreground.
                g.Clear(this.ParentControl.GetBackground());

                var flags = TextFormatFlags.VerticalCenter;
                if (this.TextAlign == HorizontalAlignment.Left)
                    flags |= TextFormatFlags.Default;
                else if (this.TextAlign == HorizontalAlignment.Center)
                    flags |= TextFormatFlags.HorizontalCenter;
                else if (this.TextAlign == HorizontalAlignment.Right)
                {
                    flags |= TextFormatFlags.Right;
                    // Right-aligned text stops before the button. With a 17-pixel scroll bar
                    // width, 34 pixels are trimmed from the right.
                    textWidth -= (SystemInformation.VerticalScrollBarWidth * 2);
                }

                // The text is shifted left by one scaled unit, or by 3 pixels at a scale factor of
                // 2, to line up with the native text position.
                int correctLeft = StiScaleUI.I1;
                if (StiScaleUI.Factor == 2)
                    correctLeft = 3;

                TextRenderer.DrawText(g, this.Text, this.Font, new Rectangle(-correctLeft, 0, textWidth - 1, this.Height - 1), this.ParentControl.GetForeground(), flags);
            }

            private void PaintBorder(Graphics g)
            {
                var borderColor = SystemColors.Window;
                var buttonRect = this.GetDownButtonRect();
                // Drawn in the window colour over the left part only, covering the native border
                // without touching the button strip.
                var borderRect = new Rectangle(0, 0, this.Width - 1 - buttonRect.Width, this.Height - 1);

                StiDrawing.DrawRectangle(g, borderColor, borderRect);
            }
            #endregion

            #region Properties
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

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiControlTheme? ControlTheme => (this.Parent as IStiControlTheme)?.ControlTheme;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal bool ShowDropDownButton { get; set; } = true;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal bool DroppedDown
            {
                get
                {
                    return this.droppedDown;
                }
                set
                {
                    if (this.droppedDown != value)
                    {
                        this.droppedDown = value;
                        // The wrapper repaints so its part of the button shows the pressed or
                        // released colour.
                        this.ParentControl?.Invalidate();
                    }
                }
            }

            public override ISite Site
            {
                get
                {
                    // At run time, each read of Site copies Name and Tag from the wrapper. In
                    // design mode, or without a wrapper, it returns the site unchanged.
                    if (this.DesignMode || this.ParentControl == null)
                        return base.Site;

                    this.Name = this.ParentControl.Name;
                    this.Tag = this.ParentControl.Tag;

                    return base.Site;
                }
            }

            public StiDateTimePickerBase ParentControl
            {
                get
                {
                    return this.Parent as StiDateTimePickerBase;
                }
            }
            #endregion

            #region Constructors
            public InternalDateTimePicker()
            {
                // Painting happens only in the paint message and is double-buffered, which reduces
                // flicker from the overlaid drawing.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            }
            #endregion
        }
    }
    #endregion
}
