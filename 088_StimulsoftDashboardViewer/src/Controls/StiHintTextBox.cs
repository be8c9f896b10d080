/*
 * Wraps a borderless inner text box in a control that paints its own background and border, and
 * shows a hint string while the box is empty. Colors, text, font and enabled state set on the
 * wrapper are pushed down to the inner box. The inner box's text changes, focus changes and mouse,
 * key and click events are raised again as the wrapper's own. The inner box is repositioned inside
 * a 2-pixel inset whenever either control resizes, and the hint is painted in the wrapper's
 * BorderColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;


namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiHintTextBox : Control
    {
        #region Properties
        #region Control Overrides

        /// <summary>
        /// Used both for the painted border and as the text color of the hint in the inner box.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Color BorderColor { get; set; } = Color.Transparent;
        


        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Skipped while TextBox is still unassigned.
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

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (TextBox != null)
            {
                // Pushing text down fires the inner TextChanged, which writes TextBox.Text back to
                // Text; the round trip ends because the value no longer changes.
                TextBox.Text = Text;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (TextBox != null)
            {
                // A disabled wrapper hides the inner box and repaints, so only its own background
                // and border remain visible.
                TextBox.Visible = Enabled;
                Invalidate();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            TextBox.Font = Font;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the wrapper is handed to the inner box, with the caret at the start
            // and nothing selected.
            TextBox.Focus();
            TextBox.Select(0, 0);
            base.OnGotFocus(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Recenters the inner box for the new size; the Width and Height assignments in the
            // constructor also pass through here.
            SetPosTextBox();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            var rect = new Rectangle(0, 0, Width, Height);
            StiDrawing.FillRectangle(g, BackColor, rect);
            // Width - 1 and Height - 1 keep the right and bottom edges inside the client area: at
            // 100 by 21 the border spans x 0 to 99 and y 0 to 20.
            StiDrawing.DrawRectangle(g, BorderColor, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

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

        #region Event Handlers

        /// <summary>
        /// These handlers re-raise the inner box's mouse, key and click events as the wrapper's
        /// events, so subscribers receive the wrapper as sender; mouse coordinates stay relative to
        /// the inner box.
        /// </summary>
        void InvokeMouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        void InvokeMouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        void InvokeMouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        void InvokeMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        void InvokeMouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        void InvokeMouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        void InvokeKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        void InvokeKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        void InvokeKeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        void InvokeClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        void InvokeDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Keeps the wrapper's Text in step with typing in the inner box.
            Text = TextBox.Text;
        }

        void TextBox_GotFocus(object sender, EventArgs e)
        {
            // Calls the base directly rather than the OnGotFocus override, which would refocus the
            // inner box. This raises the wrapper's GotFocus, then copies the wrapper's Name and
            // Tag onto the inner box.
            base.OnGotFocus(e);
            TextBox.Name = Name;
            TextBox.Tag = Tag;
            Invalidate();
        }

        void TextBox_LostFocus(object sender, EventArgs e)
        {
            // Raises the wrapper's LostFocus when the inner box loses focus.
            base.OnLostFocus(e);
            Invalidate();
        }

        void TextBox_SizeChanged(object sender, EventArgs e)
        {
            // The inner box's height can change on its own, for example after a font change, so
            // the box is centered again.
            SetPosTextBox();
            Invalidate();
        }
        #endregion

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            // Assignments are ignored; OnPaint fills only a solid BackColor.
            set
            {
            }
                
        }

        protected HintTextBox TextBox { get; set; }

        #endregion

        #region Hint
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused
        {
            get
            {
                // True when either the wrapper or the inner box holds focus, since focus given to
                // the wrapper moves to the inner box.
                return base.Focused || TextBox.Focused;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Hint
        {
            get
            {
                // The hint is stored only on the inner box, which paints it.
                return TextBox.Hint;
            }
            set
            {
                TextBox.Hint = value;
            }
        }
        #endregion

        #region Methods
        Rectangle GetContentRect()
        {
            // A 2-pixel inset on every side: a 100 by 21 control gives (2, 2, 96, 17).
            return new Rectangle(2, 2, Width - 4, Height - 4);
        }

        void SetPosTextBox()
        {
            try
            {
                var rect = GetContentRect();
                TextBox.Left = rect.Left + StiScaleUI.I1;
                TextBox.Width = rect.Width - StiScaleUI.I2;
                // Centers the box vertically in the content rectangle: with content height 17 and
                // box height 13, Top is 2 + (17 - 13) / 2 = 4.
                TextBox.Top = rect.Top + (rect.Height - TextBox.Height) / 2;
            }
            catch
            {
            }
        }
        #endregion
        #region ctor
        public StiHintTextBox()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Created before Width, Height and BackColor are set, because those assignments reach
            // overrides that read TextBox.
            TextBox = new HintTextBox(this);
            Width = StiScaleUI.I(100);
            Height = StiScaleUI.I(21);
            BackColor = Color.White;
            // The inner box has no border of its own; OnPaint draws the only one.
            TextBox.BorderStyle = BorderStyle.None;

            TextBox.GotFocus += TextBox_GotFocus;
            TextBox.LostFocus += TextBox_LostFocus;
            TextBox.SizeChanged += TextBox_SizeChanged;
            TextBox.TextChanged += TextBox_TextChanged;

            TextBox.MouseUp += InvokeMouseUp;
            TextBox.MouseDown += InvokeMouseDown;
            TextBox.MouseEnter += InvokeMouseEnter;
            TextBox.MouseHover += InvokeMouseHover;
            TextBox.MouseLeave += InvokeMouseLeave;
            TextBox.MouseMove += InvokeMouseMove;
            TextBox.KeyDown += InvokeKeyDown;
            TextBox.KeyPress += InvokeKeyPress;
            TextBox.KeyUp += InvokeKeyUp;
            TextBox.Click += InvokeClick;
            TextBox.DoubleClick += InvokeDoubleClick;

            Controls.Add(TextBox);
            SetPosTextBox();
        }
        #endregion

        #region class HintTextBox
        [ToolboxItem(false)]
        public class HintTextBox : TextBox
        {
            /// <summary>
            /// Whenever Site is read outside design mode, the wrapper's current Name and Tag are
            /// copied onto the inner box first.
            /// </summary>
            public override ISite Site
            {
                get
                {
                    if (DesignMode || ParentControl == null)
                    {
                        return base.Site;
                    }

                    Name = ParentControl.Name;
                    Tag = ParentControl.Tag;
                    return base.Site;
                }
                set
                {
                    base.Site = value;
                }
            }

            string hint;

            public StiHintTextBox ParentControl { get; }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public string Hint
            {
                get
                {
                    return hint;
                }
                set
                {
                    // Repaints only when the hint actually changes.
                    if (value != hint)
                    {
                        this.hint = value;
                        Invalidate();
                    }
                }
            }

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
                // After default handling of this message, the hint is drawn over the box, but only
                // while Text is empty and a hint is set.
                if (m.Msg == 0x000F)
                {
                    if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Hint))
                    {
                        return;
                    }
                    using (var graphics = CreateGraphics())
                    {
                        var rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
                        // The hint uses the wrapper's BorderColor as its text color and is
                        // vertically centered across the whole client rectangle.
                        TextRenderer.DrawText(graphics, Hint, Font, rect, ParentControl.BorderColor, BackColor, TextFormatFlags.VerticalCenter);
                    }
                }
            }

            void This_TextChanged(object sender, EventArgs e)
            {
                // Repaints on every text change, so the hint appears when the box empties and
                // disappears once text is typed.
                Invalidate();
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                var editor = ParentControl;
                // Shift+Tab moves focus backwards from the enclosing wrapper control, not from
                // this inner box.
                if (editor != null && ((int)keyData & 0xffff) == (int)Keys.Tab && ((int)ModifierKeys & 0x10000) > 0)
                {
                    // Handled only when the wrapper is on a form; otherwise the key falls through
                    // to default processing.
                    var frm = editor.FindForm();
                    if (frm != null)
                    {
                        // The arguments move backward, stop only at tab stops, include nested
                        // controls and wrap at the ends; returning true marks the key as consumed.
                        frm.SelectNextControl(editor, false, true, true, true);
                        return true;
                    }
                }
                return base.ProcessDialogKey(keyData);
            }

            public HintTextBox(StiHintTextBox parentControl)
            {
                // The parent is fixed here and read by Site, by hint painting and by Shift+Tab
                // handling.
                ParentControl = parentControl;
                TextChanged += This_TextChanged;
            }
        }
        #endregion
    }
}
