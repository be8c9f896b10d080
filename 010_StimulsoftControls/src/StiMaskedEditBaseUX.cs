/*
 * Composite editor: a StiControlBaseUX hosting a borderless InternalMaskedTextBox that it treats
 * as part of itself. Selection, length, read-only and color members forward to the inner box, so
 * it must exist before they are used, and the constructor creates it first. Text is copied both
 * ways, the inner box's mouse, key and click events are re-raised through this control's On*
 * overrides, and its focus and hover changes update this control and repaint it. SetPosTextBox
 * fits the inner box into GetContentRect whenever either control resizes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;



namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiMaskedEditBaseUX : StiControlBaseUX
    {
        /// <summary>
        /// Pushes the theme colors into the inner box; the null check covers a call made before the
        /// constructor has assigned TextBox.
        /// </summary>
        public override void RefreshThemeColors()
        {
            base.RefreshThemeColors();

            if (this.TextBox != null)
            {
                this.TextBox.ForeColor = GetForeground();
                this.TextBox.BackColor = GetBackground();
            }
        }

        #region Properties
        /// <summary>
        /// Assigned once in the constructor; the forwarding members below dereference it without
        /// checks.
        /// </summary>
        protected MaskedTextBox TextBox { get; set; }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            // Assignments are discarded, so the control never shows a background image of its own.
            set
            {
            }
            get
            {
                return base.BackgroundImage;
            }
        }

        /// <summary>
        /// Selection members read and write the inner box directly; the selection state is held
        /// there, not here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionStart
        {
            set
            {
                this.TextBox.SelectionStart = value;
            }
            get
            {
                return this.TextBox.SelectionStart;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionLength
        {
            set
            {
                this.TextBox.SelectionLength = value;
            }
            get
            {
                return this.TextBox.SelectionLength;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SelectionText
        {
            set
            {
                this.TextBox.SelectedText = value;
            }
            get
            {
                return this.TextBox.SelectedText;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HideSelection
        {
            set
            {
                this.TextBox.HideSelection = value;
            }
            get
            {
                return this.TextBox.HideSelection;
            }
        }

        /// <summary>
        /// The value lives in the inner box; the attribute only tells the designer to treat 32767
        /// as the default.
        /// </summary>
        [DefaultValue(32767)]
        [Category("Behavior")]
        public virtual int MaxLength
        {
            set
            {
                this.TextBox.MaxLength = value;
            }
            get
            {
                return this.TextBox.MaxLength;
            }
        }

        /// <summary>
        /// Keyboard focus normally sits in the inner box, so its focus counts as focus of this
        /// control too.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused => base.Focused || (TextBox != null && TextBox.Focused);

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly => this.TextBox != null && this.ReadOnly;

        [Category("Behavior")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            set
            {
                // Colors are recomputed only after the flag is stored, so GetForeground and
                // GetBackground see the new read-only state if they consult it.
                this.TextBox.ReadOnly = value;
                this.TextBox.ForeColor = GetForeground();
                this.TextBox.BackColor = GetBackground();
                this.Invalidate();
            }
            get
            {
                return this.TextBox.ReadOnly;
            }
        }
        #endregion

        #region Methods.Service
        public void Select(int start, int length)
        {
            this.TextBox.Select(start, length);
        }

        /// <summary>
        /// Insets the inner box by StiScaleUI.I1 on the left, narrows it by StiScaleUI.I2 and
        /// centres it vertically. Any exception is swallowed, leaving the box where it was.
        /// </summary>
        protected virtual void SetPosTextBox()
        {
            try
            {
                Rectangle contentRect = GetContentRect();
                this.TextBox.Left = contentRect.Left + StiScaleUI.I1;
                this.TextBox.Width = contentRect.Width - StiScaleUI.I2;
                // Integer centring: content Top 2, Height 17 and a box 13 high give 2 + (17 - 13)
                // / 2 = 4; a box taller than the content starts above its top.
                this.TextBox.Top = contentRect.Top + (contentRect.Height - this.TextBox.Height) / 2;
            }
            catch
            {
            }
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// Copies this control's color into the inner box so both show the same background.
        /// </summary>
        protected override void OnBackColorChanged(System.EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (this.TextBox != null)
                this.TextBox.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(System.EventArgs e)
        {
            base.OnForeColorChanged(e);
            if (this.TextBox != null)
                this.TextBox.ForeColor = ForeColor;
        }

        /// <summary>
        /// Text is copied both ways: this pushes Text into the inner box, and TextBox_TextChanged
        /// copies edits back into Text.
        /// </summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (this.TextBox != null)
                this.TextBox.Text = Text;
        }

        /// <summary>
        /// The inner box is hidden while disabled, leaving the disabled look to this control's own
        /// painting, which Invalidate requests.
        /// </summary>
        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.TextBox != null)
            {
                TextBox.Visible = this.Enabled;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Moves focus into the inner box with the caret at the start and nothing selected, then
        /// raises GotFocus for this control.
        /// </summary>
        protected override void OnGotFocus(System.EventArgs e)
        {
            this.TextBox.Focus();
            this.TextBox.Select(0, 0);

            base.OnGotFocus(e);
        }

        /// <summary>
        /// The inner box is repositioned before the base raises SizeChanged, so handlers already
        /// see the new layout.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            SetPosTextBox();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// These overrides only call the base; they are the targets of the Invoke handlers below,
        /// so an override in a derived class sees events from both controls.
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
        /// Re-raises an inner box event as this control's own; the arguments pass unchanged, so
        /// mouse coordinates stay relative to the inner box.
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

        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            Text = this.TextBox.Text;
        }

        /// <summary>
        /// Calls base.OnGotFocus, not this class's override, which would refocus the inner box and
        /// reset its selection. Name and Tag are copied so code inspecting the focused inner box
        /// sees this control's values.
        /// </summary>
        private void TextBox_GotFocus(object sender, System.EventArgs e)
        {
            base.OnGotFocus(e);
            this.TextBox.Name = this.Name;
            this.TextBox.Tag = this.Tag;
            Invalidate();
        }

        private void TextBox_LostFocus(object sender, System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// A size change of the inner box needs re-centring in the content rectangle.
        /// </summary>
        private void TextBox_SizeChanged(object sender, System.EventArgs e)
        {
            SetPosTextBox();
            Invalidate();
        }

        private void TextBox_MouseEnter(object sender, System.EventArgs e)
        {
            this.IsMouseOver = true;
            Invalidate();
        }

        /// <summary>
        /// The pointer may leave the inner box yet still be over this control's frame, so hover
        /// state comes from the actual cursor position.
        /// </summary>
        private void TextBox_MouseLeave(object sender, System.EventArgs e)
        {
            this.IsMouseOver = this.ClientRectangle.Contains(PointToClient(Control.MousePosition));
            Invalidate();
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// TextBox is created first because the later steps use it, including the size assignments,
        /// which reach OnSizeChanged. The default size is 100×21, scaled by StiScaleUI.
        /// </summary>
        public StiMaskedEditBaseUX()
        {
            this.TextBox = new InternalMaskedTextBox(this);

            this.Width = StiScaleUI.I(100);
            this.Height = StiScaleUI.I(21);

            this.TextBox.BorderStyle = BorderStyle.None;

            // MouseEnter and MouseLeave each get two handlers, one updating hover state and one
            // re-raising the event, run in subscription order.
            this.TextBox.MouseEnter += new System.EventHandler(this.TextBox_MouseEnter);
            this.TextBox.MouseLeave += new System.EventHandler(this.TextBox_MouseLeave);
            this.TextBox.GotFocus += new System.EventHandler(this.TextBox_GotFocus);
            this.TextBox.LostFocus += new System.EventHandler(this.TextBox_LostFocus);
            this.TextBox.SizeChanged += new System.EventHandler(this.TextBox_SizeChanged);
            this.TextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);

            TextBox.MouseUp += this.InvokeMouseUp;
            TextBox.MouseDown += this.InvokeMouseDown;
            TextBox.MouseEnter += this.InvokeMouseEnter;
            TextBox.MouseHover += this.InvokeMouseHover;
            TextBox.MouseLeave += this.InvokeMouseLeave;
            TextBox.MouseMove += this.InvokeMouseMove;
            TextBox.KeyDown += this.InvokeKeyDown;
            TextBox.KeyPress += this.InvokeKeyPress;
            TextBox.KeyUp += this.InvokeKeyUp;
            TextBox.Click += this.InvokeClick;
            TextBox.DoubleClick += this.InvokeDoubleClick;

            // After the box becomes a child it is placed in the content rectangle, and theme
            // colors are applied last, once all other setup is done.
            this.Controls.Add(this.TextBox);

            SetPosTextBox();

            RefreshThemeColors();
        }
        #endregion

        #region Classes.InternalMaskedTextBox
        /// <summary>
        /// Inner editor that routes Shift+Tab relative to the outer control and copies the outer
        /// control's Name and Tag onto itself when its Site is read at run time.
        /// </summary>
        [ToolboxItem(false)]
        public class InternalMaskedTextBox : MaskedTextBox
        {
            #region Fields
            public StiMaskedEditBaseUX ParentControl { get; }
            #endregion

            #region Methods.Events
            /// <summary>
            /// Shift+Tab selects the control before the outer editor (found through Parent) in its
            /// form. Without a form, or for any other key, the default processing runs.
            /// </summary>
            protected override bool ProcessDialogKey(Keys keyData)
            {
                StiMaskedEditBaseUX parent = this.Parent as StiMaskedEditBaseUX;
                if (((keyData & Keys.KeyCode) == Keys.Tab) && ((ModifierKeys & Keys.Shift) != 0))
                {
                    Form form1 = parent.FindForm();
                    if (form1 != null)
                    {
                        form1.SelectNextControl(parent, false, true, true, true);
                        return true;
                    }
                }
                return base.ProcessDialogKey(keyData);
            }
            #endregion

            #region Methods
            /// <summary>
            /// At run time each read of Site first copies the outer control's Name and Tag onto
            /// this box; in design mode or without an outer control the site is returned untouched.
            /// </summary>
            public override System.ComponentModel.ISite Site
            {
                get
                {
                    if (this.DesignMode || this.ParentControl == null)
                        return base.Site;

                    this.Name = this.ParentControl.Name;
                    this.Tag = this.ParentControl.Tag;
                    return base.Site;
                }
            }
            #endregion

            #region Constructors
            public InternalMaskedTextBox(StiMaskedEditBaseUX parentControl)
            {
                this.ParentControl = parentControl;
            }
            #endregion
        }
        #endregion
    }
}
