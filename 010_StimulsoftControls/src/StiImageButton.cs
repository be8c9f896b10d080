using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A picture in a gallery of pictures: a click checks it (the gallery unchecks the others in
    /// CheckedChanged); with ShowFooter its text is written in a band under the picture.
    /// </summary>
    [ToolboxItem(false)]
    public class StiImageButton : Control
    {
        #region Properties
        private Image image;
        [DefaultValue(null)]
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                Invalidate();
            }
        }

        private bool showFooter;
        [DefaultValue(false)]
        public bool ShowFooter
        {
            get
            {
                return showFooter;
            }
            set
            {
                showFooter = value;
                Invalidate();
            }
        }

        private bool isChecked;
        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked == value) return;

                isChecked = value;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool isMouseOver;

        private int FooterHeight => ShowFooter ? Font.Height + 6 : 0;
        #endregion

        #region Events
        public event EventHandler CheckedChanged;
        #endregion

        #region Methods
        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseOver = false;
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var back = Checked ? StiUX.ButtonBackgroundChecked : isMouseOver ? StiUX.ButtonBackgroundMouseOver : BackColor;
            using (var brush = new SolidBrush(back))
                g.FillRectangle(brush, ClientRectangle);

            var imageRect = new Rectangle(4, 4, Width - 8, Height - 8 - FooterHeight);
            if (Image != null && imageRect.Width > 0 && imageRect.Height > 0)
            {
                // The picture keeps its proportions and stands in the middle of the area.
                var scale = Math.Min((float)imageRect.Width / Image.Width, (float)imageRect.Height / Image.Height);
                var width = (int)(Image.Width * scale);
                var height = (int)(Image.Height * scale);
                g.DrawImage(Image, imageRect.X + (imageRect.Width - width) / 2, imageRect.Y + (imageRect.Height - height) / 2, width, height);
            }

            if (ShowFooter)
            {
                var footerRect = new Rectangle(0, Height - FooterHeight, Width, FooterHeight);
                TextRenderer.DrawText(g, Text, Font, footerRect, StiUX.ButtonForeground,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }

            if (Checked || isMouseOver)
            {
                using (var pen = new Pen(Checked ? StiUX.ButtonBorderChecked : StiUX.ButtonBorder))
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
        #endregion

        public StiImageButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = StiUX.Background;
        }
    }
}
