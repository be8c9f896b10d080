using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// A color button of the ribbon: its image is ColorIcon with a stripe of the chosen color under it.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorPickerItem : ColorPickerDropDown
    {
        #region Fields
        private Image colorIcon;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the icon drawn above the stripe of the chosen color.
        /// </summary>
        [DefaultValue(null)]
        public Image ColorIcon
        {
            get
            {
                return colorIcon;
            }
            set
            {
                colorIcon = value;
                UpdateImage();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draws the image of the button: the icon and, under it, the chosen color.
        /// </summary>
        private void UpdateImage()
        {
            if (colorIcon == null) return;

            var size = colorIcon.Size;
            var image = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(image))
            {
                g.DrawImage(colorIcon, 0, 0, size.Width, size.Height);
                var stripe = new Rectangle(0, size.Height - Math.Max(3, size.Height / 5), size.Width, Math.Max(3, size.Height / 5));
                if (!SelectedColor.IsEmpty)
                {
                    using (var brush = new SolidBrush(SelectedColor))
                        g.FillRectangle(brush, stripe);
                }
            }
            SelectedColorImageRectangle = new Rectangle(0, size.Height - Math.Max(3, size.Height / 5), size.Width, Math.Max(3, size.Height / 5));
            base.Image = image;
        }

        protected override void OnSelectedColorChanged(EventArgs e)
        {
            UpdateImage();
            base.OnSelectedColorChanged(e);
        }
        #endregion
    }
}
