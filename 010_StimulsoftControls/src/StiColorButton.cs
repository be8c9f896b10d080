using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Toolbar button of a color (the older toolbars and condition editors): it shows the picture
    /// of its image list and index with a bar of SelectedColor under it; a click opens the color
    /// dialog, and the color chosen there becomes SelectedColor and raises SelectedIndexChanged.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorButton : StiToolButton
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
                Invalidate();
            }
        }

        private ImageList imageList;
        [DefaultValue(null)]
        public ImageList ImageList
        {
            get
            {
                return imageList;
            }
            set
            {
                imageList = value;
                UpdateImage();
            }
        }

        private int imageIndex = -1;
        [DefaultValue(-1)]
        public int ImageIndex
        {
            get
            {
                return imageIndex;
            }
            set
            {
                imageIndex = value;
                UpdateImage();
            }
        }
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region Methods
        private void UpdateImage()
        {
            if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
                Image = imageList.Images[imageIndex];
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            using (var dialog = new ColorDialog { Color = SelectedColor, FullOpen = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                SelectedColor = dialog.Color;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The bar of the color lies under the picture.
            var bar = new Rectangle(4, Height - 6, Math.Max(0, Width - 8), 3);
            using (var brush = new SolidBrush(SelectedColor))
                e.Graphics.FillRectangle(brush, bar);
        }
        #endregion
    }
}
