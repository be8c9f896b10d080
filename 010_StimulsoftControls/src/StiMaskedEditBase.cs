/*
 * Wraps a borderless MaskedTextBox inside a themed outer control. The inner box, Input, is created
 * in the constructor, and its mouse, key and click events are routed into the outer control's own
 * overrides so handlers on the outer control receive them. Text is mirrored in both directions:
 * outer color changes are pushed down to the inner box. Selection, length and read-only state are
 * read straight from Input. SetInputLocation keeps Input inside the content rect, and it is re-run
 * on resize and whenever RightPadding changes. Dispose unhooks every handler that the constructor
 * attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiMaskedEditBase : StiControlBase
    {
        #region IStiThemedControl
        /// <summary>
        /// Re-applies theme foreground and background to Input; also called after Enabled or
        /// ReadOnly change so the inner box matches.
        /// </summary>
        public override void RefreshThemeColors()
        {
            base.RefreshThemeColors();

            if (this.Input != null)
            {
                this.Input.ForeColor = this.GetForeground();
                this.Input.BackColor = this.GetBackground();
            }
        }
        #endregion

        #region Events overrides
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            if (this.Input != null)
            {
                this.Input.BackColor = this.BackColor;
            }
        }
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            if (this.Input != null)
            {
                this.Input.ForeColor = this.ForeColor;
            }
        }
        /// <summary>
        /// Pushes the outer Text into Input; Input_TextChanged copies the other way, so either side
        /// can be set.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (this.Input != null)
            {
                this.Input.Text = this.Text;
            }
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (this.Input != null)
            {
                // The inner box is hidden while the control is disabled.
                this.Input.Visible = this.Enabled;
                this.Invalidate();
            }

            this.RefreshThemeColors();
        }
        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the outer control is passed to Input with all text selected.
            this.Input.Focus();
            this.Input.SelectAll();

            base.OnGotFocus(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // Re-lays out Input before the base size handling runs.
            this.SetInputLocation();

            base.OnSizeChanged(e);
        }
        /// <summary>
        /// These overrides only call the base; the Input_* handlers below call them so the outer
        /// control raises the inner box's events as its own.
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
        #endregion

        #region Handlers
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

        private void Input_TextChanged(object sender, EventArgs e)
        {
            this.Text = this.Input.Text;
        }

        private void Input_GotFocus(object sender, EventArgs e)
        {
            // Calls base.OnGotFocus rather than this.OnGotFocus, because the override would call
            // Input.Focus again. Name and Tag are copied onto Input at this point.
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
            this.SetInputLocation();
            this.Invalidate();
        }

        private void Input_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
            this.IsMouseOver = true;
            this.Invalidate();
        }

        private void Input_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
            // Leaving Input while still over the outer control's border area keeps the hover state
            // on.
            this.IsMouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
            this.Invalidate();
        }
        #endregion

        #region Properties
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

        /// <summary>
        /// Created once in the constructor and assumed non-null by the selection, MaxLength and
        /// ReadOnly members.
        /// </summary>
        protected MaskedTextBox Input { get; set; }

        private int rightPadding;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int RightPadding
        {
            get
            {
                return this.rightPadding;
            }
            set
            {
                if (this.rightPadding != value)
                {
                    this.rightPadding = value;
                    this.SetInputLocation();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionStart
        {
            get
            {
                return this.Input.SelectionStart;
            }
            set
            {
                this.Input.SelectionStart = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionLength
        {
            get
            {
                return this.Input.SelectionLength;
            }
            set
            {
                this.Input.SelectionLength = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SelectionText
        {
            get
            {
                return this.Input.SelectedText;
            }
            set
            {
                this.Input.SelectedText = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HideSelection
        {
            get
            {
                return this.Input.HideSelection;
            }
            set
            {
                this.Input.HideSelection = value;
            }
        }

        [DefaultValue(32767)]
        [Category("Stimulsoft")]
        public virtual int MaxLength
        {
            get
            {
                return this.Input.MaxLength;
            }
            set
            {
                this.Input.MaxLength = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Focused 
        {
            get
            {
                // Reports focus when either the outer control or the inner box has it.
                return base.Focused || (this.Input != null && this.Input.Focused);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override bool IsReadOnly
        {
            get
            {
                // False while Input does not exist, so it can be read safely during construction.
                return this.Input != null && this.ReadOnly;
            }
        }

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
                // Changing read-only state also refreshes Input's colors, since the theme colors
                // can depend on it.
                this.Input.ReadOnly = value;
                this.Input.ForeColor = this.GetForeground();
                this.Input.BackColor = this.GetBackground();
                this.Invalidate();
            }
        }
        #endregion

        #region Methods
        protected override void OnNullStateChanged(EventArgs e)
        {
            base.OnNullStateChanged(e);
            // Input is hidden while the control is in its null state.
            Input.Visible = !this.IsNullState;
        }
        public void Select(int start, int length)
        {
            this.Input.Select(start, length);
        }

        /// <summary>
        /// Places Input one I1 in from the content's left, narrows it by I2 plus RightPadding, and
        /// centres it vertically. For example, a content rect at top 2 with height 20 and an Input
        /// height of 16 gives Top = 2 + (20 − 16) / 2 = 4. The null-state check box is positioned
        /// first.
        /// </summary>
        protected override void SetInputLocation()
        {
            try
            {
                this.SetNullStateCheckBoxLocation();
                var rect = this.GetContentRect();
                this.Input.Left = rect.Left + StiScaleUI.I1;
                this.Input.Width = rect.Width - StiScaleUI.I2 - this.RightPadding;
                this.Input.Top = rect.Top + (rect.Height - this.Input.Height) / 2;
            }
            catch
            {
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    if (this.Input != null)
                    {
                        // Each handler attached in the constructor is removed before Input is
                        // disposed.
                        this.Input.MouseEnter -= new EventHandler(this.Input_MouseEnter);
                        this.Input.MouseLeave -= new EventHandler(this.Input_MouseLeave);
                        this.Input.MouseHover -= new EventHandler(this.Input_MouseHover);
                        this.Input.MouseMove -= new MouseEventHandler(this.Input_MouseMove);
                        this.Input.MouseUp -= new MouseEventHandler(this.Input_MouseUp);
                        this.Input.MouseDown -= new MouseEventHandler(this.Input_MouseDown);
                        this.Input.GotFocus -= new EventHandler(this.Input_GotFocus);
                        this.Input.LostFocus -= new EventHandler(this.Input_LostFocus);
                        this.Input.SizeChanged -= new EventHandler(this.Input_SizeChanged);
                        this.Input.TextChanged -= new EventHandler(this.Input_TextChanged);
                        this.Input.KeyDown -= new KeyEventHandler(this.Input_KeyDown);
                        this.Input.KeyPress -= new KeyPressEventHandler(this.Input_KeyPress);
                        this.Input.KeyUp -= new KeyEventHandler(this.Input_KeyUp);
                        this.Input.Click -= new EventHandler(this.Input_Click);
                        this.Input.DoubleClick -= new EventHandler(this.Input_DoubleClick);
                        this.Input.Dispose();
                    }
                }
                catch
                {
                }
            }
        }
        public StiMaskedEditBase()
        {
            // Input is created before Width and Height are set, because size changes raise
            // OnSizeChanged, which lays out Input.
            this.Input = new InternalMaskedTextBox(this);
            this.Width = StiScaleUI.I(100);
            this.Height = StiUX.DefaultBoxHeight;
            this.Input.BorderStyle = BorderStyle.None;
            this.Input.MouseEnter += new EventHandler(this.Input_MouseEnter);
            this.Input.MouseLeave += new EventHandler(this.Input_MouseLeave);
            this.Input.MouseHover += new EventHandler(this.Input_MouseHover);
            this.Input.MouseMove += new MouseEventHandler(this.Input_MouseMove);
            this.Input.MouseUp += new MouseEventHandler(this.Input_MouseUp);
            this.Input.MouseDown += new MouseEventHandler(this.Input_MouseDown);
            this.Input.GotFocus += new EventHandler(this.Input_GotFocus);
            this.Input.LostFocus += new EventHandler(this.Input_LostFocus);
            this.Input.SizeChanged += new EventHandler(this.Input_SizeChanged);
            this.Input.TextChanged += new EventHandler(this.Input_TextChanged);
            this.Input.KeyDown += new KeyEventHandler(this.Input_KeyDown);
            this.Input.KeyPress += new KeyPressEventHandler(this.Input_KeyPress);
            this.Input.KeyUp += new KeyEventHandler(this.Input_KeyUp);
            this.Input.Click += new EventHandler(this.Input_Click);
            this.Input.DoubleClick += new EventHandler(this.Input_DoubleClick);
            this.Controls.Add(this.Input);
            this.SetInputLocation();
            this.RefreshThemeColors();
        }
        [ToolboxItem(false)]
        public class InternalMaskedTextBox : MaskedTextBox
        {
            /// <summary>
            /// Outside design mode, every read of Site copies the parent's Name and Tag onto this
            /// box first, so code that inspects the inner box sees the outer control's identity.
            /// </summary>
            public override ISite Site
            {
                get
                {
                    if (this.DesignMode || this.ParentControl == null)
                    {
                        return base.Site;
                    }

                    this.Name = this.ParentControl.Name;
                    this.Tag = this.ParentControl.Tag;

                    return base.Site;
                }
            }

            public StiMaskedEditBase ParentControl { get; }

            public InternalMaskedTextBox(StiMaskedEditBase parentControl)
            {
                this.ParentControl = parentControl;
            }
        }
    }
}
