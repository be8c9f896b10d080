using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// A box for text to search: shows a hint while empty, a button that searches and a button
    /// that clears the text, and turns red when the search finds nothing (IsErrored).
    /// </summary>
    [ToolboxItem(false)]
    public class StiSearchBox : Control
    {
        #region Fields
        private readonly TextBox textBox;
        private readonly Button buttonSearch;
        private readonly Button buttonRemove;
        private string hint = string.Empty;
        private bool isErrored;
        private BorderStyle borderStyle = BorderStyle.FixedSingle;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the search button is clicked.
        /// </summary>
        public event EventHandler ButtonClick;

        /// <summary>
        /// Occurs when the button that clears the text is clicked.
        /// </summary>
        public event EventHandler RemoveButtonClick;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the hint shown while the box is empty.
        /// </summary>
        [DefaultValue("")]
        public string Hint
        {
            get
            {
                return hint;
            }
            set
            {
                hint = value ?? string.Empty;
                Invalidate(true);
            }
        }

        /// <summary>
        /// Gets or sets whether the text is shown as not found.
        /// </summary>
        [DefaultValue(false)]
        public bool IsErrored
        {
            get
            {
                return isErrored;
            }
            set
            {
                isErrored = value;
                textBox.ForeColor = value ? Color.Red : SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Gets or sets whether the box keeps the height of one line of text.
        /// </summary>
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        [DefaultValue(BorderStyle.FixedSingle)]
        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;
                Invalidate();
            }
        }

        public override string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value ?? string.Empty;
            }
        }
        #endregion

        #region Methods
        public new bool Focus()
        {
            return textBox.Focus();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var border = borderStyle == BorderStyle.None ? 0 : 1;
            var height = FixedHeight ? textBox.PreferredHeight : Math.Max(textBox.PreferredHeight, ClientSize.Height - border * 2);
            var buttonSize = Math.Max(16, ClientSize.Height - border * 2);
            buttonSearch.Bounds = new Rectangle(ClientSize.Width - border - buttonSize, border, buttonSize, buttonSize);
            buttonRemove.Bounds = new Rectangle(buttonSearch.Left - buttonSize, border, buttonSize, buttonSize);
            buttonRemove.Visible = textBox.TextLength > 0;
            var right = buttonRemove.Visible ? buttonRemove.Left : buttonSearch.Left;
            textBox.Bounds = new Rectangle(border + 2, border + Math.Max(0, (ClientSize.Height - border * 2 - height) / 2), Math.Max(1, right - border - 4), height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderStyle != BorderStyle.None)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }

        private void TextBox_Paint(object sender, EventArgs e)
        {
            if (textBox.TextLength > 0 || textBox.Focused || string.IsNullOrEmpty(hint)) return;
            using (var g = textBox.CreateGraphics())
                TextRenderer.DrawText(g, hint, textBox.Font, textBox.ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
        #endregion

        public StiSearchBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;

            textBox = new TextBox { BorderStyle = BorderStyle.None };
            textBox.TextChanged += (s, e) =>
            {
                PerformLayout();
                OnTextChanged(e);
            };
            textBox.KeyDown += (s, e) => OnKeyDown(e);
            textBox.LostFocus += TextBox_Paint;
            textBox.Invalidated += (s, e) => BeginInvokePaintHint();

            buttonSearch = new Button { FlatStyle = FlatStyle.Flat, Text = "\u2315", TabStop = false };
            buttonSearch.FlatAppearance.BorderSize = 0;
            buttonSearch.Click += (s, e) => ButtonClick?.Invoke(this, e);

            buttonRemove = new Button { FlatStyle = FlatStyle.Flat, Text = "\u00d7", TabStop = false, Visible = false };
            buttonRemove.FlatAppearance.BorderSize = 0;
            buttonRemove.Click += (s, e) =>
            {
                textBox.Text = string.Empty;
                RemoveButtonClick?.Invoke(this, e);
            };

            Controls.Add(textBox);
            Controls.Add(buttonRemove);
            Controls.Add(buttonSearch);
            Height = StiScaleUI.I(24);
        }

        private void BeginInvokePaintHint()
        {
            if (textBox.IsHandleCreated) textBox.BeginInvoke(new MethodInvoker(() => TextBox_Paint(textBox, EventArgs.Empty)));
        }
    }
}
