/*
 * Builds a themed single-line edit from a borderless inner TextBox placed inside the painted frame
 * of StiControlBaseUX. The inner box's mouse, key and click events are forwarded to this control's
 * own On* methods, so handlers attached to the outer control fire as if it received the input. Its
 * text is copied to this control's Text and back, and its focus, hover, size and read-only state
 * feed back into painting. SetPosTextBox keeps the box inside the content rectangle and centered
 * vertically whenever either control is resized. While the box is empty, InternalTextBox draws the
 * Hint text over it after each paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiEditBaseUX : StiControlBaseUX
    {
        /// <summary>
        /// TextBox is null when the base constructor calls this, since the box is created later in
        /// this class's constructor; that constructor calls it again once the box exists.
        /// </summary>
        public override void RefreshThemeColors()
        {
            base.RefreshThemeColors();

            if (TextBox != null)
            {
                TextBox.ForeColor = GetForeground();
                TextBox.BackColor = GetBackground();
            }
        }

        #region Fields

        [ToolboxItem(false)]
        public class InternalTextBox : TextBox
        {
            #region Methods.override
            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Shift+Tab starts the backward search from the outer edit rather than from the
                // inner box, so the two are stepped over as one stop; without a form, the key gets
                // the default handling.
                var edit = Parent as StiEditBaseUX;

                /// see http://support.microsoft.com/kb/324501
                if (((keyData & Keys.KeyCode) == Keys.Tab) && ((ModifierKeys & Keys.Shift) > 0))
                {
                    var form = edit.FindForm();

                    if (form != null)
                    {
                        form.SelectNextControl(edit, false, true, true, true);
                        return true;
                    }                    
                }

                return base.ProcessDialogKey(keyData);
            }

            public override System.ComponentModel.ISite Site
            {
                get
                {
                    // Reading Site outside design mode copies the outer control's Name and Tag
                    // onto the box, so the inner box carries the same identity.
                    if (!DesignMode && ParentControl != null)
                    {
                        Name = ParentControl.Name;
                        Tag = ParentControl.Tag;
                    }

                    return base.Site;
                }
            }

            protected override void WndProc(ref Message m)
            {
                // The hint is drawn after the default painting so it is not painted over. It
                // appears only while Text is empty and a hint is set, centered vertically in the
                // client area in the hint color.
                base.WndProc(ref m);

                if (m.Msg == 0x000F)// WM_PAINT 
                {
                    if (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint))
                    {
                        using (var g = CreateGraphics())
                        {
                            var hintRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
                            TextRenderer.DrawText(g, Hint, Font, hintRectangle, StiUX.InputForegroundHint, BackColor, TextFormatFlags.VerticalCenter);
                        }
                    }
                }
            }
            #endregion

            #region Constructor
            public InternalTextBox(StiEditBaseUX parentControl)
            {
                ParentControl = parentControl;

                // Text changes repaint the box, so the hint disappears with the first typed
                // character and returns when the box is emptied.
                this.TextChanged += This_TextChanged;
            }
            #endregion

            #region Properties
            public StiEditBaseUX ParentControl { get; }

            private string hint;
            public string Hint
            {
                get { return hint; }
                set
                {
                    // Repaints so a new hint shows at once.
                    hint = value;
                    Invalidate();
                }
            }
            #endregion

            #region Events
            private void This_TextChanged(object sender, EventArgs e)
            {
                Invalidate();
            }
            #endregion
        }
        #endregion

        #region Properties
        /// <summary>
        /// Derived controls may replace the box; Hint then works only if the replacement is an
        /// InternalTextBox.
        /// </summary>
        protected TextBox TextBox { get; set; }


        [DefaultValue(null)]
        public string Hint
        {
            get
            {
                // Without an InternalTextBox, the getter returns an empty string and the setter
                // does nothing.
                return TextBox is InternalTextBox internalTextBox ? internalTextBox.Hint : string.Empty;
            }
            set
            {
                if (TextBox is InternalTextBox internalTextBox)
                {
                    internalTextBox.Hint = value;
                }
            }
        }
        #endregion

        #region Methods.override
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            if (TextBox != null)
            {
                // The outer BackColor and ForeColor getters already apply the theme, so the inner
                // box follows the same colors.
                TextBox.BackColor = this.BackColor;
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            if (TextBox != null)
            {
                TextBox.ForeColor = this.ForeColor;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (TextBox != null)
            {
                // Together with TextBox_TextChanged, this keeps the two Text values equal in both
                // directions.
                TextBox.Text = this.Text;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (TextBox != null)
            {
                // A disabled edit hides the inner box entirely, so only the painted frame with the
                // disabled background shows.
                TextBox.Visible = this.Enabled;
                Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus moves to the inner box with the caret at the start and nothing selected;
            // TextBox_GotFocus then runs the base handler, which runs here only when the box
            // cannot take the focus.
            TextBox.Focus();
            TextBox.Select(0, 0);

            if (!TextBox.Focused)
                base.OnGotFocus(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The box is placed before SizeChanged is raised, so handlers see it already in
            // position.
            SetPosTextBox();

            base.OnSizeChanged(e);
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
            
        #region Events
        /// <summary>
        /// Each Invoke* handler re-raises an inner-box event through this control's own On* method,
        /// so subscribers of the outer control receive it; the On* overrides above only call the
        /// base.
        /// </summary>
        private void InvokeMouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        private void InvokeMouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void InvokeMouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        private void InvokeMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void InvokeMouseHover(object sender, EventArgs e)
        {
            this.OnMouseHover(e);
        }

        private void InvokeMouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        private void InvokeKeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void InvokeKeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }

        private void InvokeKeyPress(object sender, KeyPressEventArgs e)
        {
            this.OnKeyPress(e);
        }

        private void InvokeClick(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void InvokeDoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.Text = TextBox.Text;
        }

        private void TextBox_GotFocus(object sender, EventArgs e)
        {
            // This calls StiControlBaseUX.OnGotFocus directly, skipping this class's override,
            // which would move focus to the box again.
            base.OnGotFocus(e);
            
            // Name and Tag are copied on each focus, so they match the outer control.
            TextBox.Name = this.Name;
            TextBox.Tag = this.Tag;
            this.Invalidate();
        }

        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            // As with focus, the base is called so the outer control raises LostFocus for the
            // inner box and repaints the border.
            base.OnLostFocus(e);
            Invalidate();
        }
        
        private void TextBox_SizeChanged(object sender, EventArgs e)
        {
            // A font change alters a single-line box's own height, so it is centered again.
            SetPosTextBox();
            Invalidate();
        }

        private void TextBox_MouseEnter(object sender, EventArgs e)
        {
            // The outer control gets MouseLeave when the cursor moves onto its child box, so hover
            // is set again here.
            IsMouseOver = true;
            Invalidate();
        }

        private void TextBox_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the box onto the surrounding frame keeps the hover state; leaving the whole
            // control clears it.
            IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
            Invalidate();
        }
        #endregion

        #region Methods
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionStart
        {
            get
            {
                return TextBox.SelectionStart;
            }
            set
            {
                TextBox.SelectionStart = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionLength
        {
            get
            {
                return TextBox.SelectionLength;
            }
            set
            {
                TextBox.SelectionLength = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SelectionText
        {
            get
            {
                return TextBox.SelectedText;
            }
            set
            {
                TextBox.SelectedText = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HideSelection
        {
            get
            {
                return TextBox.HideSelection;
            }
            set
            {
                TextBox.HideSelection = value;
            }
        }

        /// <summary>
        /// The default of 32767 matches the standard TextBox limit.
        /// </summary>
        [DefaultValue(32767)]
        [Category("Behavior")]
        public virtual int MaxLength
        {
            get
            {
                return TextBox.MaxLength;
            }
            set
            {
                TextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Reports focus when either this control or its inner box has it, which the border
        /// highlight in PaintBorder relies on.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused => base.Focused || TextBox.Focused;

        /// <summary>
        /// Guarded because ReadOnly reads the inner box directly and would throw while TextBox is
        /// null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly => TextBox != null && ReadOnly;

        [Category("Behavior")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get
            {
                return TextBox.ReadOnly;
            }
            set
            {
                TextBox.ReadOnly = value;

                // Read-only changes the results of GetForeground and GetBackground, so the inner
                // box's colors are refreshed here.
                TextBox.ForeColor = GetForeground();
                TextBox.BackColor = GetBackground();

                Invalidate();
            }
        }
        
        public void Select(int start, int length)
        {
            TextBox.Select(start, length);
        }
        #endregion

        #region Methods.Content.Align
        protected virtual void SetPosTextBox()
        {
            try
            {
                // Centers the box vertically in the content rectangle. For a 100 by 21 control the
                // rectangle is (2, 2, 96, 17), so a box 13 high gets Top 2 + (17 - 13) / 2 = 4.
                // Horizontally, it is inset by I1 on the left and narrowed by I2. Exceptions from
                // the layout are swallowed.
                var rect = GetContentRect();

                TextBox.Left = rect.Left + StiScaleUI.I1;
                TextBox.Width = rect.Width - StiScaleUI.I2;

                TextBox.Top = rect.Top + (rect.Height - TextBox.Height) / 2;
            }
            catch {}
        }
        #endregion
        
        #region Constructor
        public StiEditBaseUX()
            : base()
        {
            TextBox = new InternalTextBox(this);

            // Setting the size raises OnSizeChanged, which already positions the box; it is
            // positioned again after being added to Controls.
            Width = StiScaleUI.I(100);
            Height = StiScaleUI.I(21);
            TextBox.BorderStyle = BorderStyle.None;

            // MouseEnter and MouseLeave get two handlers each: one tracks hover for painting, and
            // the other forwards the event.
            TextBox.MouseEnter += TextBox_MouseEnter;
            TextBox.MouseLeave += TextBox_MouseLeave;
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

            this.Controls.Add(TextBox);

            SetPosTextBox();

            RefreshThemeColors();
        }
        #endregion
    }
}
