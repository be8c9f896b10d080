/*
 * Wraps the date-time input supplied by the base class as Input and adds a read-only mode and a
 * fixed height. Value, the date range, the format, the alignment and four events are forwarded
 * straight to Input, so this control keeps no copy of them. While ReadOnly is on, the key handlers
 * swallow editing keys and the ValueChanged handler writes back lastValue. lastValue is captured
 * when ReadOnly turns on and tracked on every change while it is off.
 */
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiDateTimePicker : StiDateTimePickerBase, ISupportInitialize
    {
        /// <summary>
        /// Initialization brackets from designer code are accepted and ignored.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        #region Fields
        /// <summary>
        /// lastValue is the value restored while read-only; revertingValue stops the write-back
        /// from re-entering Input_ValueChanged.
        /// </summary>
        private DateTime lastValue;
        private bool revertingValue;
        private bool readOnly;
        #endregion

        /// <summary>
        /// Keys let through in read-only mode: Tab, Escape, Home, End, Left, Right, and Ctrl with
        /// C, Insert or A. Up, Down, digits and Delete are suppressed, so the date cannot be
        /// stepped from the keyboard.
        /// </summary>
        private static bool IsAllowedKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
                return true;

            if (e.KeyCode == Keys.Escape)
                return true;

            if (e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
                return true;

            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                return true;

            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert || e.KeyCode == Keys.A)
                    return true;
            }

            return false;
        }
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // With FixedHeight on, which is the default, any requested height is replaced by the
            // theme box height, including designer and layout resizes.
            if (this.FixedHeight == true)
                height = StiUX.DefaultBoxHeight;

            base.SetBoundsCore(x, y, width, height, specified);
        }

        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                if (this.readOnly == value)
                    return;

                this.readOnly = value;

                // The value is snapshotted as read-only turns on, so later changes are reverted to
                // it.
                if (this.readOnly && this.Input != null)
                    this.lastValue = this.Input.Value;

                this.Invalidate();
            }
        }

        protected override bool IsReadOnly => this.readOnly;

        [Category("Stimulsoft")]
        [DefaultValue(System.Windows.Forms.HorizontalAlignment.Left)]
        public System.Windows.Forms.HorizontalAlignment TextAlign
        {
            get { return this.Input.TextAlign; }
            set { this.Input.TextAlign = value; }
        }

        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime Value
        {
            get
            {
                return this.Input.Value;
            }
            set
            {
                this.Input.Value = value;
            }
        }

        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime MinDate
        {
            get
            {
                return this.Input.MinDate;
            }
            set
            {
                this.Input.MinDate = value;
            }
        }

        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime MaxDate
        {
            get
            {
                return this.Input.MaxDate;
            }
            set
            {
                this.Input.MaxDate = value;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Windows.Forms.DateTimePickerFormat Format
        {
            get { return this.Input.Format; }
            set { this.Input.Format = value; }
        }

        [DefaultValue(null)]
        [Category("Stimulsoft")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string CustomFormat
        {
            get { return this.Input.CustomFormat; }
            set { this.Input.CustomFormat = value; }
        }

        [Category("Stimulsoft")]
        [DefaultValue(LeftRightAlignment.Left)]
        public LeftRightAlignment DropDownAlign
        {
            get { return this.Input.DropDownAlign; }
            set { this.Input.DropDownAlign = value; }
        }

        /// <summary>
        /// These accessors attach handlers directly to Input, so sender in those handlers is the
        /// inner control, not this picker.
        /// </summary>
        [Category("Stimulsoft")]
        public event EventHandler CloseUp
        {
            add { this.Input.CloseUp += value; }
            remove { this.Input.CloseUp -= value; }
        }

        [Category("Stimulsoft")]
        public event EventHandler DropDown
        {
            add { this.Input.DropDown += value; }
            remove { this.Input.DropDown -= value; }
        }

        [Category("Stimulsoft")]
        public event EventHandler ValueChanged
        {
            add { this.Input.ValueChanged += value; }
            remove { this.Input.ValueChanged -= value; }
        }

        [Category("Stimulsoft")]
        public event EventHandler TextChanged
        {
            add { this.Input.TextChanged += value; }
            remove { this.Input.TextChanged -= value; }
        }

        /// <summary>
        /// Handled together with SuppressKeyPress keeps the key from the native control and also
        /// cancels the KeyPress that would follow.
        /// </summary>
        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this.readOnly)
                return;

            if (StiDateTimePicker.IsAllowedKey(e))
                return;

            e.Handled = true;
            e.SuppressKeyPress = true;
        }
        private void Input_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters are blocked whenever read-only, whatever IsAllowedKey says.
            if (this.readOnly)
                e.Handled = true;
        }
        /// <summary>
        /// When editable, every change updates lastValue. When read-only, a change away from
        /// lastValue, for example from the calendar or from code setting Value, is undone by
        /// writing lastValue back. The nested ValueChanged returns early through revertingValue,
        /// and finally clears the flag even if the write throws. Subscribers added through
        /// ValueChanged share Input's event, so they see both the change and the revert.
        /// </summary>
        private void Input_ValueChanged(object sender, EventArgs e)
        {
            if (!this.readOnly)
            {
                this.lastValue = this.Input.Value;
                return;
            }

            if (this.revertingValue)
                return;

            if (this.Input.Value == this.lastValue)
                return;

            this.revertingValue = true;

            try
            {
                this.Input.Value = this.lastValue;
            }
            finally
            {
                this.revertingValue = false;
            }
        }

        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool FixedHeight { get; set; } = true;

        public StiDateTimePicker()
        {
            // Handlers are wired only if the base class created Input; lastValue starts as Input's
            // initial value.
            if (this.Input == null)
                return;

            this.lastValue = this.Input.Value;
            this.Input.KeyDown += Input_KeyDown;
            this.Input.KeyPress += Input_KeyPress;
            this.Input.ValueChanged += Input_ValueChanged;
        }
    }
}
