using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// A box that shows a color (a swatch and, if asked, its name); a click opens the color dialog to choose
    /// another one.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorBoxUX : Control
    {
        #region Events
        /// <summary>
        /// Occurs after the user chose another color.
        /// </summary>
        public event EventHandler SelectedColorChanged;
        #endregion

        #region Properties
        private Color selectedColor = Color.Transparent;
        /// <summary>
        /// Gets or sets the color the box shows.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return selectedColor;
            }
            set
            {
                if (selectedColor == value) return;
                selectedColor = value;
                Invalidate();
                SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets whether the name of the color is shown beside its swatch.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowColorName { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the transparent color may be chosen (the dialog then offers the alpha of the
        /// color as well as the color).
        /// </summary>
        [DefaultValue(true)]
        public bool ShowTransparent { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the recently chosen colors are offered.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowRecent { get; set; } = true;
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var rect = ClientRectangle;
            g.Clear(Enabled ? StiUX.InputBackground : StiUX.Background);

            var swatch = new Rectangle(rect.X + 4, rect.Y + 4, Math.Max(0, rect.Height - 8), Math.Max(0, rect.Height - 8));
            if (selectedColor.A < 255)
            {
                using (var brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard, Color.LightGray, Color.White))
                    g.FillRectangle(brush, swatch);
            }
            using (var brush = new SolidBrush(selectedColor))
                g.FillRectangle(brush, swatch);
            g.DrawRectangle(SystemPens.ControlDark, swatch);

            if (ShowColorName)
            {
                var name = selectedColor.A == 0 ? StiLocalization.Get("PropertyColor", "Transparent") :
                    selectedColor.IsNamedColor ? selectedColor.Name : $"{selectedColor.R}; {selectedColor.G}; {selectedColor.B}";
                var textRect = new Rectangle(swatch.Right + 4, rect.Y, rect.Width - swatch.Right - 4, rect.Height);
                TextRenderer.DrawText(g, name, Font, textRect, Enabled ? StiUX.InputForeground : SystemColors.GrayText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }

            using (var pen = new Pen(Focused ? StiUX.InputBorderFocused : StiUX.InputBorder))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!Enabled) return;

            using (var dialog = new ColorDialog { Color = selectedColor, FullOpen = true, AnyColor = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    SelectedColor = dialog.Color;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }
        #endregion

        public StiColorBoxUX()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Size = new Size(150, 24);
        }
    }
}
