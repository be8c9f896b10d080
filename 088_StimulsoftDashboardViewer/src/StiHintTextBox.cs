/*
 * A composite single-line input. An outer control paints its own background and one-pixel border,
 * and hosts a borderless inner TextBox placed inside it that does the editing. When the inner box
 * holds no text, it draws a hint string over itself after its normal painting, using the outer
 * control's BorderColor. Text is kept in step between the two controls, while colors, font and
 * enabled state are pushed from the outer control to the inner one. The inner box's mouse, key and
 * click events are re-raised as the outer control's own, and layout is recomputed whenever either
 * control resizes.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Dashboard.Viewer
{
    [ToolboxItem(false)]
    public class StiHintTextBox : Control
    {
        #region HintTextBox
        /// <summary>
        /// Inner editing box. It keeps a reference to its wrapper so it can take the hint color
        /// from it and move Shift+Tab navigation onto it.
        /// </summary>
        [ToolboxItem(false)]
        public class HintTextBox : TextBox
        {
            #region Properties
            /// <summary>
            /// Gets the site of the control. (редирект на родителя)
            /// </summary>
            public override ISite Site
            {
                // Outside design mode, and when a wrapper exists, each read of Site copies the
                // wrapper's Name and Tag onto this box. Both branches return the base site as it
                // is.
                get
                {
                    if (!DesignMode && (ParentControl != null))
                    {
                        Name = ParentControl.Name;
                        Tag = ParentControl.Tag;
                        return base.Site;
                    }
                    return base.Site;
                }
            }

            /// <summary>
            /// Assigned once in the constructor. It must be non-null whenever a hint is drawn,
            /// because WndProc reads its BorderColor; ProcessDialogKey tolerates null.
            /// </summary>
            public StiHintTextBox ParentControl { get; }

            private string hint;
            public string Hint
            {
                get
                {
                    return hint;
                }
                set
                {
                    // Invalidates only on a real change, so assigning the same hint again causes
                    // no repaint. The repaint lets WndProc draw or drop the hint.
                    if (value != hint)
                    {
                        hint = value;
                        Invalidate();
                    }
                }
            }
            #endregion

            protected override void WndProc(ref Message m)
            {
                // The base procedure paints first, so the hint is laid over the normal painting
                // rather than replacing it.
                base.WndProc(ref m);

                // Only this one message code triggers the hint overlay; every other message passes
                // through after base handling.
                if (m.Msg == 0x000F)
                {
                    // Any text hides the hint. For example, after typing "a" the next pass returns
                    // here and the hint is no longer drawn.
                    if (!string.IsNullOrEmpty(Text))
                        return;

                    if (string.IsNullOrEmpty(Hint)) return;

                    using (var graphics = CreateGraphics())
                    {
                        var rect = new Rectangle(
                            ClientRectangle.X, 
                            ClientRectangle.Y, 
                            ClientRectangle.Width, 
                            ClientRectangle.Height);

                        // The hint uses the wrapper's BorderColor as its foreground and this box's
                        // BackColor behind it.
                        TextRenderer.DrawText(graphics, Hint, Font, rect, ParentControl.BorderColor, BackColor, TextFormatFlags.VerticalCenter);
                    }
                }

            }

            /// <summary>
            /// Repaints on each text change, so the hint appears when the box becomes empty and
            /// disappears with the first character.
            /// </summary>
            private void This_TextChanged(object sender, EventArgs e)
            {
                Invalidate();
            }

            /// <summary>
            /// Shift+Tab moves focus backwards from the enclosing wrapper control instead of from this
            /// inner box, so focus leaves the composite control rather than landing on its wrapper.
            /// </summary>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                var edit = ParentControl;

                // Keys.KeyCode strips modifier bits from keyData, while Shift is read from the
                // live ModifierKeys state.
                if (((keyData & Keys.KeyCode) == Keys.Tab) && ((ModifierKeys & Keys.Shift) > 0))
                {
                    var form = edit?.FindForm();
                    if (form != null)
                    {
                        // Arguments are backward, tab stops only, nested, wrap. Returning true
                        // marks the key as handled, so the base class does not move focus a second
                        // time.
                        form.SelectNextControl(edit, false, true, true, true);
                        return true;
                    }
                }

                // Any other key, or a wrapper with no form, gets default dialog-key processing.
                return base.ProcessDialogKey(keyData);
            }

            public HintTextBox(StiHintTextBox parentControl)
            {
                this.ParentControl = parentControl;
                this.TextChanged += This_TextChanged;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden from the property grid, and assignments are ignored; the getter still returns the
        /// base value.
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
        /// Created in the constructor. The change handlers below check it for null, while Focused,
        /// OnFontChanged and OnGotFocus assume it exists.
        /// </summary>
        protected HintTextBox TextBox { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused => base.Focused || TextBox.Focused;

        public string Hint
        {
            get
            {
                return TextBox.Hint;
            }
            set
            {
                TextBox.Hint = value;
            }
        }

        /// <summary>
        /// Also supplies the hint color in HintTextBox.WndProc; defaults to Transparent.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Color BorderColor { get; set; } = Color.Transparent;
        #endregion

        #region Methods
        /// <summary>
        /// Insets the client area by 2 px on each side; a 100x21 control gives (2, 2, 96, 17).
        /// </summary>
        private Rectangle GetContentRect()
        {
            return new Rectangle(2, 2, Width - 4, Height - 4);
        }

        private void SetPosTextBox()
        {
            // Any exception while positioning is ignored, leaving the previous layout in place.
            try
            {
                var contentRect = GetContentRect();
                this.TextBox.Left = contentRect.Left + StiScaleUI.I1;
                this.TextBox.Width = contentRect.Width - StiScaleUI.I2;
                // Centers the box vertically using its own height. With a content height of 17 and
                // a box height of 13, Top = 2 + (17 - 13) / 2 = 4.
                this.TextBox.Top = contentRect.Top + (contentRect.Height - this.TextBox.Height) / 2;
            }
            catch
            {
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Color changes are mirrored to the inner box so it blends into the painted background.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            if (TextBox != null)
            {
                TextBox.BackColor = BackColor;
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            if (TextBox != null)
            {
                TextBox.ForeColor = ForeColor;
            }
        }

        /// <summary>
        /// Setting the inner Text raises its TextChanged, which writes back to this.Text. This
        /// stops at once, because setting the same text again raises no further change.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (TextBox != null)
            {
                TextBox.Text = Text;
            }
        }

        /// <summary>
        /// When disabled, the inner box is hidden entirely, leaving only the painted background and
        /// border.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (TextBox != null)
            {
                TextBox.Visible = this.Enabled;
                Invalidate();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            TextBox.Font = Font;
        }

        /// <summary>
        /// Focus given to the wrapper moves to the inner box, with the caret at the start and
        /// nothing selected.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            TextBox.Focus();
            TextBox.Select(0, 0);
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Repositions before the base raises SizeChanged, so subscribers see the final layout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            SetPosTextBox();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// base.OnPaint is not called, so the Paint event is not raised for this control. The
        /// border uses Width - 1 and Height - 1 so the right and bottom lines fall inside the
        /// client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            var rect = new Rectangle(0, 0, Width, Height);
            StiDrawing.FillRectangle(g, BackColor, rect);
            StiDrawing.DrawRectangle(g, BorderColor, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        /// <summary>
        /// These pass-throughs are the targets of the Invoke forwarders below, so one override sees
        /// events from both the wrapper and the inner box.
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
        /// Re-raises inner-box events as the wrapper's own. The args pass through unchanged, so
        /// mouse coordinates stay relative to the inner box, not the wrapper.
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

        private void InvokeClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void InvokeDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        /// <summary>
        /// Keeps the wrapper's Text in step with typing; see OnTextChanged for why this does not
        /// loop.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.Text = TextBox.Text;
        }

        /// <summary>
        /// Calls base.OnGotFocus directly, bypassing this class's override, so the wrapper's
        /// GotFocus event fires without refocusing the inner box.
        /// </summary>
        private void TextBox_GotFocus(object sender, EventArgs e)
        {
            base.OnGotFocus(e);
            TextBox.Name = Name;
            TextBox.Tag = Tag;
            Invalidate();
        }

        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Re-centers the inner box whenever its size changes.
        /// </summary>
        private void TextBox_SizeChanged(object sender, EventArgs e)
        {
            SetPosTextBox();
            Invalidate();
        }
        #endregion

        public StiHintTextBox()
        {
            // ResizeRedraw repaints the border on every resize, and double buffering reduces
            // flicker.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // Created before Width, Height and BackColor are set, so the change handlers those
            // assignments trigger can forward to it.
            this.TextBox = new HintTextBox(this);

            Width = StiScaleUI.I(100);
            Height = StiScaleUI.I(21);
            BackColor = Color.White;
            // Borderless, so only the wrapper's painted border shows.
            TextBox.BorderStyle = BorderStyle.None;

            TextBox.GotFocus += TextBox_GotFocus;
            TextBox.LostFocus += TextBox_LostFocus;
            TextBox.SizeChanged += TextBox_SizeChanged;
            TextBox.TextChanged += TextBox_TextChanged;
            TextBox.MouseUp += new MouseEventHandler(this.InvokeMouseUp);
            TextBox.MouseDown += new MouseEventHandler(this.InvokeMouseDown);
            TextBox.MouseEnter += new EventHandler(this.InvokeMouseEnter);
            TextBox.MouseHover += new EventHandler(this.InvokeMouseHover);
            TextBox.MouseLeave += new EventHandler(this.InvokeMouseLeave);
            TextBox.MouseMove += new MouseEventHandler(this.InvokeMouseMove);
            TextBox.KeyDown += new KeyEventHandler(this.InvokeKeyDown);
            TextBox.KeyPress += new KeyPressEventHandler(this.InvokeKeyPress);
            TextBox.KeyUp += new KeyEventHandler(this.InvokeKeyUp);
            TextBox.Click += new EventHandler(this.InvokeClick);
            TextBox.DoubleClick += new EventHandler(this.InvokeDoubleClick);

            Controls.Add(TextBox);
            // Positioned once more after being added, with all sizes set.
            SetPosTextBox();
        }
    }
}
