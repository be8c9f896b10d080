using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A box that shows a color (a swatch and its name); its button opens the color dialog, and the
    /// color chosen there becomes SelectedColor and raises SelectedIndexChanged.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorBox : StiButtonEditBase
    {
        #region Properties
        private Color selectedColor = Color.Transparent;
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
                Text = value.IsNamedColor ? value.Name : $"{value.R}, {value.G}, {value.B}";
                Invalidate();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region Methods
        protected override void OnButtonClick(EventArgs e)
        {
            base.OnButtonClick(e);

            using (var dialog = new ColorDialog { Color = SelectedColor, FullOpen = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SelectedColor = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);

            // The swatch stands at the left of the text.
            var content = base.GetContentRect();
            var swatch = new Rectangle(content.X + 2, content.Y + (content.Height - 12) / 2, 12, 12);
            using (var brush = new SolidBrush(SelectedColor))
                p.Graphics.FillRectangle(brush, swatch);
            p.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
        }

        public override Rectangle GetContentRect()
        {
            var rect = base.GetContentRect();
            return new Rectangle(rect.X + 16, rect.Y, Math.Max(0, rect.Width - 16), rect.Height);
        }
        #endregion

        public StiColorBox()
        {
            ReadOnly = true;
            Text = SelectedColor.Name;
        }
    }
}
